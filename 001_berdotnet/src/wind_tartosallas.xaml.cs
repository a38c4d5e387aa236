/*
 * Shows one set of records for the id passed to the constructor in a grid, and lets the user
 * create, edit, delete and reload them through the data provider `dbclient`. The control is its
 * own binding source. Every reload goes through LoadDataToGrid, which refills one shared
 * collection and picks the record the edit form binds to. Before a save or delete, it asks the
 * provider which `Szfej` runs the change touches and lists their dates in a confirmation. After
 * the change succeeds, it marks each of those runs and writes it back. The first affected date is
 * kept in ElsoModositandoIdoadatDatum for callers to read afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_tartosallas : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Created once in the constructor and only cleared and refilled afterwards, so the default
        /// collection view obtained from it stays tied to the same instance.
        /// </summary>
        ObservableCollection<EditableTartosallasRecord> m_Tartosallass;

        private ICollectionView m_TartosallasView = null;

        private int m_DolgAlkId = 0;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Net count of validation errors currently reported by bindings inside the control.
        /// Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        private EditableTartosallasRecord m_TartosallasRecord = null;

        private DateTime? m_ElsoModositandoIdoadatDatum = null;


        public wind_tartosallas(berdataprovider DBClient, int DolgAlkId)
        {
            InitializeComponent();
            // The control binds to its own properties, so XAML bindings such as TartosallasRecords
            // and RogzitoLatszik resolve against this instance.
            this.DataContext = this;
         
            dbclient = DBClient;
            m_Tartosallass = new ObservableCollection<EditableTartosallasRecord>();
            m_DolgAlkId = DolgAlkId;

            // This must come after dbclient and m_Tartosallass are assigned, because
            // LoadDataToGrid clears the collection and queries the provider.
            LoadDataToGrid(DolgAlkId, null);

        }

        public ICollectionView TartosallasRecords
        {
            get
            {
                return m_TartosallasView;
            }
            set
            {
                m_TartosallasView = value;
                // VanTartosallas and RogzitoLatszik are computed from the collection and have no
                // setters, so a new view is the point where their bindings are told to re-read.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TartosallasRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanTartosallas"));
                    PropertyChanged(this, new PropertyChangedEventArgs("TartosallasRecord"));
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));                    
                }
            }
        }

        /// <summary>
        /// This is reset to null at the start of every save and delete, then set from the first
        /// affected run in list order or from the provider's lookup. No change notification is
        /// raised for it.
        /// </summary>
        public DateTime? ElsoModositandoIdoadatDatum
        {
            get
            {
                return m_ElsoModositandoIdoadatDatum;
            }
        }

        public EditableTartosallasRecord TartosallasRecord
        {
            get
            {
                return m_TartosallasRecord;
            }
            set
            {
                // Skipping identical assignments avoids re-raising the notification when
                // SelectionChanged and LoadDataToGrid both set the same current item.
                if (m_TartosallasRecord == value)
                    return;

                m_TartosallasRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TartosallasRecord"));
                }
            }
        }

        public bool VanTartosallas
        {
            get
            {
                if (m_Tartosallass == null)
                    return false;
                else
                    return m_Tartosallass.Count > 0;
            }
        }

        /// <summary>
        /// The edit panel stays visible while the grid has rows, and also while an empty grid has a
        /// new record being entered.
        /// </summary>
        public bool RogzitoLatszik
        {
            get
            {
                // LoadDataToGrid assigns a record after each reload, either the current row or an
                // empty new one, but the record can be null while the grid is being rebuilt.
                return VanTartosallas || (m_TartosallasRecord != null && m_TartosallasRecord.InEditMode);
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void UjTartosallasButton_Click(object sender, RoutedEventArgs e)
        {
            // A detached record built from the provider and the stored id. It is not added to the
            // grid collection until a save succeeds and the grid reloads.
            TartosallasRecord = new EditableTartosallasRecord(dbclient, m_DolgAlkId);
            TartosallasRecord.UjTartosallas = true;
            TartosallasRecord.InEditMode = true;
            TartosallasRecord.BeginEdit();
            // The return value is discarded.
            TartosallasRecord.IsValid();

            // The record setter notifies only TartosallasRecord, and InEditMode changes after it,
            // so RogzitoLatszik has to be raised here.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (TartosallasRecords.CurrentItem != null)
            {
                // The grid's own item is edited in place. BeginEdit lets MegsemButton or a
                // declined save call CancelEdit on this same object.
                TartosallasRecord = (EditableTartosallasRecord)TartosallasRecords.CurrentItem;
                TartosallasRecord.UjTartosallas = false;
                TartosallasRecord.InEditMode = true;
                TartosallasRecord.BeginEdit();

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            m_ElsoModositandoIdoadatDatum = null;
            // The affected runs are looked up from the current grid row before any dialog, so the
            // dates shown in the confirmation match the row being deleted.
            List<Szfej> lstSzfej = dbclient.VanSzfejTartosAllashoz(((EditableTartosallasRecord)m_TartosallasView.CurrentItem).Record);

            bool bFolytat = true;
            // The first dialog appears only when runs are affected, and declining it skips the
            // second one. With no affected runs, only the plain confirmation is shown.
            if (lstSzfej != null && lstSzfej.Count > 0)
            {
                string sHivKezd = string.Empty;
                foreach (Szfej l in lstSzfej)
                {
                    if (sHivKezd != string.Empty)
                        sHivKezd += ",";
                    // Dates are joined with commas in yyyy.MM.dd form; two runs produce
                    // "first,second" with no spaces.
                    sHivKezd += l.fej_datum.ToString("yyyy.MM.dd");

                }
                bFolytat = (MessageBox.Show("A tartós állásidő adatok törlése befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine + sHivKezd + Environment.NewLine + "Amennyiben törli a tartós állásidő adatokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK);
            }

            if (bFolytat)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    bool bHiba = false;

                    // The delete uses the grid's current item, the same row the affected runs
                    // above were looked up from.
                    EditableTartosallasRecord xTartosallasRecord = (EditableTartosallasRecord)m_TartosallasView.CurrentItem;
                    string sError = string.Empty;

                    // If the delete itself fails, no run is touched and the grid is not reloaded.
                    if (!dbclient.TartosallasMuv(xTartosallasRecord.Record, 2, ref sError))
                    {
                        bHiba = true;
                    }
                    else
                    {
                        if (lstSzfej != null && lstSzfej.Count > 0)
                        {                            
                            foreach (Szfej l in lstSzfej)
                            {
                                // Only the first run's date in list order is kept, whether or not
                                // that is the earliest.
                                if (!m_ElsoModositandoIdoadatDatum.HasValue)
                                {
                                    m_ElsoModositandoIdoadatDatum = l.fej_datum;
                                }

                                l.fej_hibasszamfejt = 2;
                                // The first failing write stops the loop, so later runs keep their
                                // old value and sError holds the provider's message.
                                if (!dbclient.SzfejMuv(l, 1, ref sError))
                                {
                                    bHiba = true;
                                    break;
                                }
                            }
                        }

                        // The reload happens even if a run update failed. Passing null moves the
                        // selection to the first remaining row.
                        LoadDataToGrid(m_DolgAlkId, null);
                    }
                    if (bHiba == true)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + sError, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableTartosallasRecord xTartosallasRecord = (EditableTartosallasRecord)m_TartosallasView.CurrentItem;
            // The current row is passed so the reload can select the row with the same tall_id
            // again.
            LoadDataToGrid(m_DolgAlkId, xTartosallasRecord);

        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            m_ElsoModositandoIdoadatDatum = null;
            string sError = string.Empty;
            bool bHiba = false;
            List<Szfej> lstSzfej = null;
            // A new record is checked on its own. An edited one also passes Cache to the
            // two-argument overload.
            if (m_TartosallasRecord.UjTartosallas)
            {
                lstSzfej = dbclient.VanSzfejTartosAllashoz(m_TartosallasRecord.Record);
            }
            else
            {
                lstSzfej = dbclient.VanSzfejTartosAllashoz(m_TartosallasRecord.Cache, m_TartosallasRecord.Record);
            }

            bool bFolytat = true;
            if (lstSzfej != null && lstSzfej.Count > 0)
            {
                string sHivKezd = string.Empty;
                foreach (Szfej l in lstSzfej)
                {
                    if (sHivKezd != string.Empty)
                        sHivKezd += ",";
                    sHivKezd += l.fej_datum.ToString("yyyy.MM.dd");

                }
                bFolytat = (MessageBox.Show("A tartós álláidő adatok Ön által végre hajtott módosítása befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine + sHivKezd + Environment.NewLine + "Amennyiben letárolja a módosításokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK);
            }
            else
            {
                // When no run is affected, the provider is asked for a date instead. A non-null
                // date only triggers a warning, and bFolytat stays true, so the save still goes
                // ahead.
                if (m_TartosallasRecord.UjTartosallas)
                {
                    m_ElsoModositandoIdoadatDatum = dbclient.VanIdoadatTartosallashoz(m_TartosallasRecord.Record);
                }
                else
                {
                    m_ElsoModositandoIdoadatDatum = dbclient.VanIdoadatTartosAllashoz(m_TartosallasRecord.Cache, m_TartosallasRecord.Record);
                }

                if (m_ElsoModositandoIdoadatDatum != null)
                {
                    MessageBox.Show("A tartós állásidő adatok Ön által végre hajtott módosítása befolyásolja az időadatokat, miután letárolta a tartós állásidő adatokat, kérem korrigálja az időadatokat is.", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }

            if (bFolytat)
            {                
                // The operation type follows UjTartosallas, so one handler serves both creating
                // and modifying.
                if (dbclient.TartosallasMuv(m_TartosallasRecord.Record, m_TartosallasRecord.UjTartosallas == true ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sError))
                {
                    // This loop runs only when affected runs were found. In the warning-only case,
                    // the date set above is left unchanged.
                    if (lstSzfej != null && lstSzfej.Count > 0)
                    {                        
                        foreach (Szfej l in lstSzfej)
                        {
                            if (!m_ElsoModositandoIdoadatDatum.HasValue)
                            {
                                m_ElsoModositandoIdoadatDatum = l.fej_datum;
                            }
                            l.fej_hibasszamfejt = 2;
                            if (!dbclient.SzfejMuv(l, 1, ref sError))
                            {
                                bHiba = true;
                                break;
                            }
                        }
                    }
                    // Edit mode is closed before the reload. The reload then reselects by tall_id
                    // and falls back to the first row if no row has the same tall_id.
                    m_TartosallasRecord.InEditMode = false;
                    m_TartosallasRecord.EndEdit();

                    LoadDataToGrid(m_DolgAlkId, m_TartosallasRecord);

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                    }
                }
                else
                {
                    // A failed save leaves the record in edit mode, so the user can correct it and
                    // save again or cancel.
                    bHiba = true;
                }
                if (bHiba == false)
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + sError, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            else
            {
                // Declining the confirmation reverts the record through CancelEdit, the same path
                // MegsemButton takes.
                m_TartosallasRecord.InEditMode = false;
                m_TartosallasRecord.CancelEdit();

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }       

        private void TartosallasDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the form's record in step with the view's current item. This can assign null
            // while the collection is being cleared.
            TartosallasRecord = (EditableTartosallasRecord)TartosallasRecords.CurrentItem;
        }

        private void LoadDataToGrid(int DolgAlkId, EditableTartosallasRecord aktrec)
        {
            // Clearing first means the grid is empty while the provider query runs.
            m_Tartosallass.Clear();
            List<Tartosalla> lstTartosalla = dbclient.GetTartosallForDolgAlk(DolgAlkId);

            foreach (Tartosalla tartosall in lstTartosalla)
            {
                EditableTartosallasRecord xTartosall = new EditableTartosallasRecord(dbclient, tartosall);
                m_Tartosallass.Add(xTartosall);

            }

            // For an unchanged collection the default view is the same object. Assigning it still
            // goes through the setter, so the dependent properties are notified after every
            // reload.
            TartosallasRecords = CollectionViewSource.GetDefaultView(m_Tartosallass);
            TartosallasRecords.Refresh();

            if (aktrec == null)
                TartosallasRecords.MoveCurrentToFirst();
            else
            {
                bool Talalt = false;
                foreach (EditableTartosallasRecord x in TartosallasRecords)
                {
                    // Matching is by tall_id, because the reload builds new wrapper objects and
                    // aktrec is never among them.
                    if (x.Record.tall_id == aktrec.Record.tall_id)
                    {
                        TartosallasRecords.MoveCurrentTo(x);
                        Talalt = true;
                        break;
                    }
                }

                if (!Talalt)
                    TartosallasRecords.MoveCurrentToFirst();
            }

            if ((EditableTartosallasRecord)TartosallasRecords.CurrentItem != null)
            {
                TartosallasRecord = (EditableTartosallasRecord)TartosallasRecords.CurrentItem;
            }
            else
            {
                // With no rows, the form gets a blank record bound to the stored id. It is not in
                // edit mode, so RogzitoLatszik is false until UjTartosallasButton is used.
                TartosallasRecord = new EditableTartosallasRecord(dbclient, m_DolgAlkId);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // For a new record this discards an object that was never added to the grid. For an
            // edited row, it reverts the grid item itself.
            m_TartosallasRecord.InEditMode = false;
            m_TartosallasRecord.CancelEdit();

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // An exact comparison, so Alt combined with Shift or Ctrl does not match. While Alt is
            // held, WPF reports the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // RaiseEvent does not check IsEnabled, so each shortcut checks it before
                        // reusing the button's Click handler. Alt+T also requires Tarolhat, so no
                        // save runs while validation errors are present.
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;

                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;

                    case Key.J:
                        if (UjTartosallasButton.IsEnabled)
                            UjTartosallasButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjTartosallasButton));
                        break;

                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;

                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;


                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each reported error adds one and each removal subtracts one. For example, two
            // invalid fields give 2, and fixing one leaves 1, so Tarolhat stays false until both
            // are fixed.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
