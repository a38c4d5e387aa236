/*
 * A WPF user control that lists, adds, edits and deletes records for one id given to the
 * constructor, working through the data provider. LoadDataToGrid refills the shared
 * ObservableCollection, publishes it through the default collection view, restores the current row
 * and sets KoltsteritRecord, the record the buttons act on. The button handlers call BeginEdit on
 * that record, save or delete it with KoltsteritMuv and then reload. They raise PropertyChanged by
 * hand so that bindings read RogzitoLatszik again. Binding validation errors are counted to
 * compute Tarolhat, and Alt key shortcuts raise the same Click events as the buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class wind_koltsterit : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Default view over m_Koltsterits. It is assigned again through the KoltsteritRecords
        /// setter on every reload.
        /// </summary>
        ICollectionView m_KoltsteritsView = null;
        private int m_DolgAlkId = 0;
        /// <summary>
        /// Created once in the constructor and cleared, not replaced, on each reload, so the same
        /// instance always backs the view.
        /// </summary>
        ObservableCollection<EditableKoltsegTeritesRecord> m_Koltsterits;
        berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Count of binding validation errors now active. Validation_Error adds one for each Added
        /// action and subtracts one for any other action.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// dbclient and m_Koltsterits must be assigned before LoadDataToGrid, because it uses both.
        /// DataContext is set to this so the XAML bindings resolve against this control's
        /// properties.
        /// </summary>
        public wind_koltsterit(berdataprovider DBClient, int DolgAlkId)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_Koltsterits = new ObservableCollection<EditableKoltsegTeritesRecord>();
            m_DolgAlkId = DolgAlkId;
            LoadDataToGrid(DolgAlkId, null);
            // The currency list is filled only when VanDevizas is true. Otherwise the column is
            // collapsed and Devizak stays empty.
            if (VanDevizas)
            {
                DevizaColumn.Visibility = Visibility.Visible;
                DevizaComboTolt();
            }
            else
            {
                DevizaColumn.Visibility = Visibility.Collapsed;
            }
        }

        #region Saját publikus

        public ICollectionView KoltsteritRecords
        {
            get { return m_KoltsteritsView; }
            // The setter has no equality check. Each reload therefore announces the view again,
            // together with the three properties that depend on the collection or on the current
            // record.
            set
            {
                m_KoltsteritsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KoltsteritRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKoltsterit"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KoltsteritRecord"));
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }
        public bool VanDevizas
        {
            // True only when the setting equals exactly 1. Any other value hides the currency
            // column.
            get { return prgvar.CegAltPar.VanDevizasDolgozo == 1; }
        }
        
        public bool RogzitoLatszik
        {
            get
            {
                // LoadDataToGrid assigns a record, either the current row or a blank one, but the
                // record is null while the grid is rebuilt.
                return VanKoltsterit || (m_KoltsteritRecord != null && m_KoltsteritRecord.InEditMode);
            }
        }

        public EditableKoltsegTeritesRecord KoltsteritRecord
        {
            get { return m_KoltsteritRecord; }
            set
            {
                // Compares references, so selecting the same record again raises no notification.
                if (m_KoltsteritRecord == value) return;
                m_KoltsteritRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KoltsteritRecord"));
                }
            }
        }


        public bool VanKoltsterit
        {
            get
            {
                if (m_Koltsterits == null)
                    return false;
                return m_Koltsterits.Count > 0;
            }
        }

        /// <summary>
        /// True only while no validation error is active. The Alt+T shortcut checks it before it
        /// saves.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        #endregion
        #region Saját privát

        private void KoltsteritDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps KoltsteritRecord in step with the view's current row.
            KoltsteritRecord = (EditableKoltsegTeritesRecord)KoltsteritRecords.CurrentItem;
        }

        private void UjKoltsteritButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is built from the id, not from a row, and is not added to
            // m_Koltsterits. It appears in the grid only after a successful save reloads the list.
            KoltsteritRecord = new EditableKoltsegTeritesRecord(dbclient, m_DolgAlkId);
            KoltsteritRecord.UjKoltsegTerites = true;
            KoltsteritRecord.InEditMode = true;
            KoltsteritRecord.BeginEdit();
            KoltsteritRecord.IsValid();

            // RogzitoLatszik depends on InEditMode, and setting InEditMode raises nothing here, so
            // the notification is raised by hand.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // When the view has no current item, for example on an empty list, the click does
            // nothing.
            if (KoltsteritRecords.CurrentItem != null)
            {
                KoltsteritRecord = (EditableKoltsegTeritesRecord)KoltsteritRecords.CurrentItem;
                KoltsteritRecord.UjKoltsegTerites = false;
                KoltsteritRecord.InEditMode = true;
                KoltsteritRecord.BeginEdit();
                KoltsteritRecord.IsValid();

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (KoltsteritRecords.CurrentItem != null)
            {
                KoltsteritRecord = (EditableKoltsegTeritesRecord)KoltsteritRecords.CurrentItem;
                if ((MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK))
                {
                    bool torzsHiba = false;
                    string hibaStr = string.Empty;
                    // Operation code 2 is passed for deletion, while TarolButton_Click passes 0 or
                    // 1. hibaStr receives the provider's error text. The list is reloaded only
                    // after success, and passing null makes the first row current.
                    if (!dbclient.KoltsteritMuv(KoltsteritRecord.Record, 2, ref hibaStr))
                    {
                        torzsHiba = true;
                    }
                    else
                    {
                        LoadDataToGrid(m_DolgAlkId, null);
                    }
                    if (torzsHiba)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibaStr, "Hiba",
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                // Raised whether or not the user confirmed the deletion.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing the current item lets the reload reselect the row with the same kolts_azon.
            // If there is no match, the first row is chosen.
            EditableKoltsegTeritesRecord akt = (EditableKoltsegTeritesRecord)m_KoltsteritsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, akt);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string err = string.Empty;
            // Passes 0 when UjKoltsterit set UjKoltsegTerites to true, and 1 when Modosit cleared
            // it.
            if (dbclient.KoltsteritMuv(m_KoltsteritRecord.Record, m_KoltsteritRecord.UjKoltsegTerites ? ((short)(0)) : (short)1, ref err))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {                
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);                   
                // On failure the method returns early, so the record stays in edit mode and the
                // user can correct it and save again.
                return;
            }
            // Edit mode ends only after a successful save. The reload then reselects the record
            // by its id.
            m_KoltsteritRecord.InEditMode = false;
            m_KoltsteritRecord.EndEdit();
            LoadDataToGrid(m_DolgAlkId, m_KoltsteritRecord);
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // CancelEdit runs on the record itself. A new record from UjKoltsterit remains
            // KoltsteritRecord, but it was never in the list.
            m_KoltsteritRecord.InEditMode = false;
            m_KoltsteritRecord.CancelEdit();
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        /// <summary>
        /// Filled only by DevizaComboTolt. Items are appended and never cleared.
        /// </summary>
        List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();
        public List<KodTablaStringClass> Devizak { get { return m_Devizak; } }
        public void DevizaComboTolt()
        {
            List<BDevizaTip> lista = dbclient.GetAllDevizaTip();
            if (lista != null)
                if (lista.Count > 0)
                {
                    foreach (BDevizaTip a in lista)
                    {
                        // Kod holds devrovnev, and Nev shows both values. For example, devnev "X"
                        // with devrovnev "Y" gives Nev "X (Y)".
                        m_Devizak.Add(new KodTablaStringClass()
                        {
                            Kod = a.devrovnev,
                            Nev = a.devnev + " (" + a.devrovnev + ")"
                        });
                    }
                }
        }

        private EditableKoltsegTeritesRecord m_KoltsteritRecord = null;
        private void LoadDataToGrid(int DolgAlkId, EditableKoltsegTeritesRecord aktrec)
        {
            // Clearing instead of creating a new collection keeps the existing view's source in
            // place.
            m_Koltsterits.Clear();
            List<Koltsterit> lista = dbclient.GetKoltsteritForDolgAlk(DolgAlkId);

            foreach (Koltsterit a in lista)
            {
                EditableKoltsegTeritesRecord ekoltsrec = new EditableKoltsegTeritesRecord(dbclient, a);
                m_Koltsterits.Add(ekoltsrec);
            }


            // GetDefaultView returns the same view each time for the same collection, so this
            // assignment mainly raises the notifications again. Refresh makes the view reread the
            // refilled collection.
            KoltsteritRecords = CollectionViewSource.GetDefaultView(m_Koltsterits);
            KoltsteritRecords.Refresh();

            // Example: saving the record with kolts_azon 5 reloads the list and makes the row with
            // kolts_azon 5 current. If no row has that id, the first row is used instead.
            if (aktrec == null)
                KoltsteritRecords.MoveCurrentToFirst();
            else
            {
                bool voltEgyezo = false;
                foreach (EditableKoltsegTeritesRecord kolts in KoltsteritRecords)
                {
                    if (kolts.Record.kolts_azon == aktrec.Record.kolts_azon)
                    {
                        KoltsteritRecords.MoveCurrentTo(kolts);
                        voltEgyezo = true;
                        break;
                    }
                }
                if (!voltEgyezo)
                    KoltsteritRecords.MoveCurrentToFirst();
            }

            // On an empty list CurrentItem is null, so a blank record built from the id is
            // assigned. This keeps KoltsteritRecord set after each load.
            if ((EditableKoltsegTeritesRecord)KoltsteritRecords.CurrentItem != null)
            {
                KoltsteritRecord = (EditableKoltsegTeritesRecord)KoltsteritRecords.CurrentItem;
            }
            else
            {
                KoltsteritRecord = new EditableKoltsegTeritesRecord(dbclient, m_DolgAlkId);
            }
        }
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations arrive as Key.System, so the real key is read from SystemKey. The
            // modifiers must be exactly Alt, not Alt combined with another modifier.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        //Tárolás
                        if (TarolButton.IsEnabled)
                        {
                            // Unlike a plain button click, the shortcut also requires Tarolhat,
                            // meaning no active validation errors.
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        //Megsem
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        //Újkoltségtérítés
                        if (UjKoltsteritButton.IsEnabled)
                            UjKoltsteritButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, UjKoltsteritButton));
                        break;
                    case Key.M:
                        //Módosítás
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        //Törlés
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, TorolButton));
                        break;
                }
        }


        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Any action other than Added is treated as a removal. Tarolhat is then announced
            // again so that bindings pick up the new error count.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #endregion
    }
}
