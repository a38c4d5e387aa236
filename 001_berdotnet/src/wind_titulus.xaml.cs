/*
 * Shows titulus records in a sortable, searchable grid and drives their creation, editing and
 * deletion, with two modal edit windows for Feor and Idokod records alongside. The list control
 * fills an observable collection from dbclient.GetAllTitulus and wraps it in the default
 * collection view. It sorts that view by the chosen column and treats the view's current item as
 * the row that edit, delete and refresh act on. New and changed titulus records go through a
 * TitulusPopup dialog, whose Closed handler either adds the returned record or refreshes the view.
 * Both popups call BeginEdit on open, then EndEdit after a successful database call or CancelEdit
 * on cancel, and they count binding validation errors to decide Tarolhat.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Data;
using System.Xml.Linq;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Titulusok karbantartása
    /// </summary>
    public partial class wind_titulus : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        #region Declaration Section
        /// <summary>
        /// A lekérdezés eredménye lesz tárolva a változóba
        /// </summary>
        private ObservableCollection<EditableTitulusRecord> m_Tituluss;

        /// <summary>
        /// A DataGrid forrása erre a tulajdonságra jön létre
        /// </summary>
        private ICollectionView m_TitulusView = null;

        /// <summary>
        /// The Kod values 0 and 1 are the same codes that KeresSzoveg, SetOrder and
        /// KeresTextBox_TextChanged switch on. Being static, this list is shared by every
        /// wind_titulus instance.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Titulus" },
            new KodTablaClass() { Kod = 1, Nev = "Titulus jelentése" }
        };

        /// <summary>
        /// Supplied by the constructor; used for loading and deleting, and handed on to the popups
        /// and to each EditableTitulusRecord.
        /// </summary>
        berdataprovider dbclient = null;

        private string m_Keresett = string.Empty;
        /// <summary>
        /// A value of 0 sorts and searches by TitulusNev and 1 by TitulusJelentes. Any other value
        /// leaves the current sort as it is, makes the search do nothing and gives an empty
        /// KeresSzoveg.
        /// </summary>
        private short m_Sorrend = 0;
        #endregion

        #region Construction and Destruction
        public wind_titulus(berdataprovider DBClient)
        {
            InitializeComponent();

            // Makes the XAML bindings resolve against this control's own properties.
            this.DataContext = this;

            dbclient = DBClient;

            // Must exist before LoadDataToGrid runs, because that method clears it first.
            m_Tituluss = new ObservableCollection<EditableTitulusRecord>();

            // A null argument makes the load select the first row in sort order.
            LoadDataToGrid(null);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The setter also raises VanTitulus and Torolheto, because both are computed from the
        /// collection and the view's current item rather than stored.
        /// </summary>
        public ICollectionView TitulusRecords
        {
            get { return m_TitulusView; }
            set
            {
                m_TitulusView = value;
                if (PropertyChanged != null) 
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TitulusRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanTitulus"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        public bool VanTitulus
        {
            get
            {
                if (m_Tituluss == null) return false;
                return m_Tituluss.Count > 0;
            }
        }

        /// <summary>
        /// True only when the list has rows and the view has a current item. It reads
        /// m_TitulusView, which the constructor's LoadDataToGrid call assigns.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Tituluss == null) return false;
                if (m_Tituluss.Count > 0)
                {
                    if (m_TitulusView.CurrentItem != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Keresés és rendezés sorrendje
        /// </summary>
        public short Sorrend
        {
            get { return m_Sorrend; }
            // Raises KeresSzoveg because the search label depends on this value. The sort is not
            // reapplied here; that happens in sorrendCombo_SelectionChanged.
            set 
            { 
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// Only stored and announced; the search itself reads the text box's Text in
        /// KeresTextBox_TextChanged.
        /// </summary>
        public string Keresett
        {
            get 
            { 
                return m_Keresett; 
            }
            set 
            { 
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        /// <summary>
        /// Label text for the search box, chosen by m_Sorrend.
        /// </summary>
        public string KeresSzoveg
        {
            get 
            {
                switch (m_Sorrend)
	            {
                    case 0:
                        return "Keresés a titulusra";
                    case 1:
                        return "Keresés a titulus jelentésére";
	            }
                return "";
            }
        }
        #endregion

        #region Public Event

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region EventHandler

        /// <summary>
        /// UjTitulus = true tells TitulusPopup_Closed to add the result as a new row instead of
        /// only refreshing the view.
        /// </summary>
        private void UjTitulusButton_Click(object sender, RoutedEventArgs e)
        {
            TitulusPopup popup = new TitulusPopup(dbclient, new EditableTitulusRecord(dbclient));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új titulus";
            popup.TitulusRecord.UjTitulus = true;
            popup.Closed += new System.EventHandler(TitulusPopup_Closed);
            popup.ShowDialog();
        }

        /// <summary>
        /// Passes the view's current item itself, so values saved in the popup show on that same
        /// row once the view is refreshed.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            TitulusPopup popup = new TitulusPopup(dbclient, (EditableTitulusRecord)m_TitulusView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Titulus módosítás";
            popup.TitulusRecord.UjTitulus = false;
            popup.Closed += new System.EventHandler(TitulusPopup_Closed);
            popup.ShowDialog();
        }

        /// <summary>
        /// Unsubscribes so the popup holds no handler after closing. Nothing changes unless
        /// DialogResult is true.
        /// </summary>
        private void TitulusPopup_Closed(object sender, EventArgs e)
        {
            TitulusPopup popup = sender as TitulusPopup;
            if (popup != null)
            {
                popup.Closed -= new EventHandler(TitulusPopup_Closed);
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.TitulusRecord.UjTitulus)
                    {
                        // Builds a new EditableTitulusRecord around the popup's Record, adds it
                        // and makes it current; its position follows the active sort.
                        EditableTitulusRecord rec = new EditableTitulusRecord(dbclient,popup.TitulusRecord.Record);
                        m_Tituluss.Add(rec);
                        TitulusRecords.MoveCurrentTo(rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("TitulusRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanTitulus"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // An edited record is already in the collection, so a refresh is enough to
                        // redisplay it and re-sort it.
                        TitulusRecords.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes after an OK/Cancel confirmation. The local collection is changed only when the
        /// database call reports success, and the list is not reloaded.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableTitulusRecord rec = (EditableTitulusRecord)m_TitulusView.CurrentItem;
                string s = string.Empty;
                // On failure, s receives the error text by ref, and it is appended to the message
                // shown.
                if (!dbclient.TitulusMuv(rec.Record,2,ref s))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + s, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Tituluss.Remove(rec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("TitulusRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanTitulus"));
                        PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                    }
                }
            }
        }

        /// <summary>
        /// Incremental search: it walks the view in sort order and selects the first record whose
        /// chosen field starts with the typed text, ignoring case through ToUpper. Example: typing
        /// "dr" against TitulusNev "Dr." compares Substring(0, Min(2, 3)) = "Dr", giving "DR" =
        /// "DR", so that row becomes current. When the field is shorter than the text, only the
        /// whole field is compared, and it cannot equal the longer text. An empty text leaves the
        /// selection unchanged.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string szoveg = ((TextBox)sender).Text;
            if (szoveg != "")
            {
                switch (m_Sorrend)
	            {
                    case 0:
                        foreach (EditableTitulusRecord rec in TitulusRecords)
                        {
                            if (rec.TitulusNev.Substring(0,Math.Min(szoveg.Length, rec.TitulusNev.Length)).ToUpper() == szoveg.ToUpper())
                            {
                                TitulusRecords.MoveCurrentTo(rec);
                                // Scrolls to the grid's SelectedItem, so it reaches the match only
                                // when the grid selection follows the view's current item.
                                TitulusListDataGrid.ScrollIntoView(TitulusListDataGrid.SelectedItem);
                                break;
                            }
                        }
                    break;
                    case 1:
                        foreach (EditableTitulusRecord rec in TitulusRecords)
                        {
                            if (rec.TitulusJelentes.Substring(0, Math.Min(szoveg.Length,rec.TitulusJelentes.Length)).ToUpper() == szoveg.ToUpper())
                            {
                                TitulusRecords.MoveCurrentTo(rec);
                                TitulusListDataGrid.ScrollIntoView(TitulusListDataGrid.SelectedItem);
                                break;
                            }
                        }
                    break;
		        }
            }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Adatok behúzása a táblából és csokorba szervezése
        /// </summary>
        private void LoadDataToGrid(EditableTitulusRecord aktrec)
        {
            // Refills the same collection instance, so GetDefaultView returns the same view object
            // on each reload.
            m_Tituluss.Clear();
            List<Titulus> lst = dbclient.GetAllTitulus();
            foreach (Titulus rec in lst)
            {
                EditableTitulusRecord newrec = new EditableTitulusRecord(dbclient, rec);
                m_Tituluss.Add(newrec);
            }

            // Assigning through the property raises the notifications for TitulusRecords,
            // VanTitulus and Torolheto.
            TitulusRecords = CollectionViewSource.GetDefaultView(m_Tituluss);
            // The sort is applied before a current item is chosen, so "first" means first in sort
            // order.
            SetOrder();
            TitulusRecords.Refresh();

            if (aktrec == null) TitulusRecords.MoveCurrentToFirst();
            else
            {
                // The previous selection is found again by TitulusNev alone; with duplicate names
                // the first one in sort order wins. If the name is gone, the first row is selected
                // instead.
                bool talalt = false;
                foreach (EditableTitulusRecord rec in TitulusRecords)
                {
                    if (rec.TitulusNev == aktrec.TitulusNev)
                    {
                        TitulusRecords.MoveCurrentTo(rec);
                        talalt = true;
                        break;
                    }
                }
                if (!talalt) TitulusRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Rendezés állítása...
        /// </summary>
        private void SetOrder()
        {
            // Replaces any earlier sort description with a single ascending one; other m_Sorrend
            // values keep the previous sort.
            switch (m_Sorrend)
            {
                case 0:
                    TitulusRecords.SortDescriptions.Clear();
                    TitulusRecords.SortDescriptions.Add(new SortDescription("TitulusNev", ListSortDirection.Ascending));
                    break;
                case 1:
                    TitulusRecords.SortDescriptions.Clear();
                    TitulusRecords.SortDescriptions.Add(new SortDescription("TitulusJelentes", ListSortDirection.Ascending));
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Re-sorts only; the search text is not run again against the new order.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // May be null when no row is current; LoadDataToGrid then selects the first row.
            EditableTitulusRecord rec = (EditableTitulusRecord)m_TitulusView.CurrentItem;
            LoadDataToGrid(rec);
        }

    }

    public partial class FeorPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        #region Declaration section

      
        /// <summary>
        /// Edited in place: BeginEdit on open, EndEdit after a successful save, CancelEdit on
        /// cancel.
        /// </summary>
        private EditableFeorRecord m_FeorRecord;

        private string m_WindowTitle = "";
        /// <summary>
        /// Number of active binding validation errors. Added increments it and any other action
        /// decrements it; zero means Tarolhat.
        /// </summary>
        private int m_ErrorCount = 0;
        
        berdataprovider dbclient = null;

        /// <summary>
        /// With 0 the record is saved through FeorMuv; any other value saves a copy through
        /// Feor93Muv.
        /// </summary>
        private short m_tipus = 0;
        #endregion

        #region Construction and Destruction

        /// <summary>
        /// feorrec must be non-null, since BeginEdit is called on it straight away.
        /// </summary>
        public FeorPopup(berdataprovider DBClient,EditableFeorRecord feorrec, short tipus)
        {
            InitializeComponent();

            this.DataContext = this;
            dbclient = DBClient;
            m_tipus = tipus;
            FeorRecord = feorrec;
            FeorRecord.BeginEdit();
        }
        #endregion

        #region Public Properties
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set 
            { 
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get 
            {
                return m_ErrorCount == 0;
            }
        }

        public EditableFeorRecord FeorRecord
        {
            get { return m_FeorRecord; }
            set
            {
                m_FeorRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FeorRecord"));
            }
        }
        #endregion

        #region Public Event

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // UjFeor chooses between the Rogzites and Modositas operation codes for either
            // database call.
            if (FeorRecord.IsValid())
            {
                string s = string.Empty;
                bool result;
                if (m_tipus == 0) result = dbclient.FeorMuv(FeorRecord.Record, FeorRecord.UjFeor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref s);
                else
                {
                    // Only feor_kod, feor_megnev and feor_haszn are carried into the Feor passed
                    // to Feor93Muv.
                    Feor rec = new Feor()
                    {
                        feor_kod = FeorRecord.Record.feor_kod,
                        feor_megnev = FeorRecord.Record.feor_megnev,
                        feor_haszn = FeorRecord.Record.feor_haszn
                    };
                    result = dbclient.Feor93Muv(rec, FeorRecord.UjFeor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref s);
                }
                
                // Setting DialogResult closes the modal window and gives the caller true. On
                // failure the window stays open so the data can be corrected.
                if (result)
                {
                    FeorRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + s, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Restores the values from before BeginEdit, then closes the window with a false
            // result.
            FeorRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Wired to binding validation errors so that Tarolhat tracks whether any error is still
        /// shown.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the letter in SystemKey rather than Key. Alt+T raises
            // the same Click as the save button, and only when Tarolhat is true.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (this.Tarolhat)
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Attached after load, so that a left button press anywhere on the window surface
            // drags the window.
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }
        #endregion
    }

    public partial class IdokodPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        #region Declaration section
        /// <summary>
        /// Edited in place between BeginEdit in the constructor and EndEdit or CancelEdit.
        /// </summary>
        private EditableIdokodRecord m_IdokodRecord;

        private string m_WindowTitle = "";
        /// <summary>
        /// Counts the errors currently reported by Validation_Error; Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        
        berdataprovider dbclient = null;
        #endregion

        #region Construction and Destruction
   
        /// <summary>
        /// idokodrec must be non-null, since BeginEdit is called on it immediately.
        /// </summary>
        public IdokodPopup(berdataprovider DBClient, EditableIdokodRecord idokodrec)
        {
            InitializeComponent();

            this.DataContext = this;
            dbclient = DBClient;
            IdokodRecord = idokodrec;
            IdokodRecord.BeginEdit();
        }
        #endregion

        #region Public Properties
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set 
            { 
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get 
            {
                return m_ErrorCount == 0;
            }
        }

        public EditableIdokodRecord IdokodRecord
        {
            get { return m_IdokodRecord; }
            set
            {
                m_IdokodRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IdokodRecord"));
            }
        }
        #endregion

        #region Public Event

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region EventHandler

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (IdokodRecord.IsValid())
            {
                string s = string.Empty;
                // UjIdokod picks Rogzites for a new record and Modositas otherwise. s carries any
                // error text back for the message.
                if (dbclient.IdokodMuv(IdokodRecord.Record, IdokodRecord.UjIdokod ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref s))
                {
                    IdokodRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + s, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rolls the record back to its state at BeginEdit before closing with a false result.
            IdokodRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Each Added error increments the count and any other action decrements it;
        /// PropertyChanged for Tarolhat is raised either way.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // The letter arrives in SystemKey because Alt is held; T saves through the
                // button's own Click path only when Tarolhat is true.
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (this.Tarolhat)
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets a left button press on the window surface drag the window.
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }
        #endregion
    }
}
