/*
 * Shows a chosen letiltás record of a dolgozó, and two small modal edit dialogs. LetiltasWindow
 * loads the record's felbont rows from berdataprovider into a sorted view. A tree on the left
 * picks which edit panel goes into the st container. The selected felbont row and the tree item
 * name together decide which panel is built. Each popup calls BeginEdit on its record when it
 * opens. Tarol saves through berdataprovider and ends the edit only on success, while Megsem
 * cancels it. Both popups count validation errors, and Tarolhat stays false until that count is
 * back to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using NumericTextBox;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for LetiltasWindow.xaml
    /// </summary>
    public partial class LetiltasWindow : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = null;
        private EditableDolgozoRecord m_DolgozoRecord = null;

        /// <summary>
        /// Backing list for the grid. It is created once in the constructor and refilled in place
        /// by LoadDataToGrid, so the same default view keeps serving it.
        /// </summary>
        private ObservableCollection<EditableDolgLetiltFelbontRecord> m_LetiltFelbonts = null;
        private EditableDolgLetiltFelbontRecord m_LetiltFelbontRecord = null;
        /// <summary>
        /// Name of the tree item whose panel is shown. Window_Loaded uses it to preselect a node,
        /// treeView_SelectedItemChanged overwrites it, and EditAblakHozzaAd switches on it.
        /// </summary>
        public string akttreeitem = "T0100";
        private EditableDolgLetiltRecord m_DolgLetiltRecord = null;
        private bool m_Edital = false;

        private berdataprovider dbclient = null;

        private ICollectionView m_LetiltFelbontsView = null;

        public LetiltasWindow(berdataprovider DBClient, EditableDolgozoRecord DolgRec, EditableDolgLetiltRecord KivalDolgLetilt)
        {           
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_DolgLetiltRecord = KivalDolgLetilt;
            m_DolgozoRecord = DolgRec;

            // Must exist before LoadDataToGrid runs, because that method starts by calling Clear
            // on it.
            m_LetiltFelbonts = new ObservableCollection<EditableDolgLetiltFelbontRecord>();
            LoadDataToGrid(m_DolgLetiltRecord.DolgKod, m_DolgLetiltRecord.DLetiltAzon, null);
            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Searches only two levels of the tree: top-level items and their direct children. A
            // match among the children selects the child and expands its parent so it is visible.
            foreach (TreeViewItem item in treeView.Items)
            {
                if (item.Name == akttreeitem)
                {
                    item.IsSelected = true;
                    item.IsExpanded = true;
                }
                else
                {
                    foreach (TreeViewItem item2 in item.Items)
                    {
                        if (item2.Name == akttreeitem)
                        {
                            item2.IsSelected = true;
                            item.IsExpanded = true;
                        }
                    }
                }

            }


            treeView.Focus();
        }

     
        public EditableDolgozoRecord DolgozoRecord
        {
            get { return m_DolgozoRecord; }
            set {
                m_DolgozoRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }
        public EditableDolgLetiltRecord DolgLetiltRecord
        {
            get { return m_DolgLetiltRecord; }
            set
            {
                m_DolgLetiltRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltRecord"));
            }
        }

        public EditableDolgLetiltFelbontRecord LetiltFelbontRecord
        {
            get { return m_LetiltFelbontRecord; }
            set
            {
                // Skipping identical assignments avoids raising PropertyChanged again when the
                // grid reports the row that is already current.
                if (m_LetiltFelbontRecord == value) return;
                m_LetiltFelbontRecord = value;
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltFelbontRecord"));                   
                }
            }
        }

        /// <summary>
        /// True only when at least one felbont row is loaded. LetiltFelbontRecords raises its
        /// change notification, because both are replaced together.
        /// </summary>
        public bool VanFelbont
        {
            get { if (m_LetiltFelbonts == null) return false; else return m_LetiltFelbonts.Count > 0; }
        }

        public ICollectionView LetiltFelbontRecords
        {
            get { return m_LetiltFelbontsView; }
            set {
                m_LetiltFelbontsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltFelbontRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanFelbont"));
                }
            }

        }

        public bool Edital
        {
            get { return m_Edital; }
            set { 
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
                }
            }
        }

        /// <summary>
        /// Refills the grid from the database and restores the current row. If aktrec is given, the
        /// row with the same FelbontAzon becomes current. Otherwise, or if that row no longer
        /// exists, the first row in FelbontSorrend order becomes current. For example, with rows
        /// sorted as 1, 2, 3 and aktrec pointing at the row removed in the meantime, the view falls
        /// back to row 1.
        /// </summary>
        private void LoadDataToGrid(int DolgKod, int LetiltAzon, EditableDolgLetiltFelbontRecord aktrec)
        {
            m_LetiltFelbonts.Clear();
            List<DolgLetiltFelbont> list = dbclient.GetLetiltFelbontForDolgLetilt(DolgKod, LetiltAzon);
            foreach (DolgLetiltFelbont item in list)
            {
                // Each database item is wrapped in an editable record that also holds the data
                // provider.
                EditableDolgLetiltFelbontRecord rec = new EditableDolgLetiltFelbontRecord(dbclient, item);
                m_LetiltFelbonts.Add(rec);
            }
            // GetDefaultView returns the same view object for the same collection. The sort
            // descriptions are therefore cleared before adding, so repeated loads do not stack
            // duplicate sort keys.
            LetiltFelbontRecords = CollectionViewSource.GetDefaultView(m_LetiltFelbonts);
            LetiltFelbontRecords.SortDescriptions.Clear();
            LetiltFelbontRecords.SortDescriptions.Add(new SortDescription("FelbontSorrend", ListSortDirection.Ascending));
            LetiltFelbontRecords.Refresh();
            if (aktrec == null)
                LetiltFelbontRecords.MoveCurrentToFirst();
            else
            {
                bool found = false;
                // Matching is by FelbontAzon rather than by reference, because the reload created
                // new record objects.
                foreach (EditableDolgLetiltFelbontRecord item in LetiltFelbontRecords)
                    if (item.FelbontAzon == aktrec.FelbontAzon)
                    {
                        LetiltFelbontRecords.MoveCurrentTo(item);
                        found = true;
                        break;
                    }
                if (!found)
                    LetiltFelbontRecords.MoveCurrentToFirst();
            }
        }

        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The wait cursor override is disposed when the block ends, including when panel
            // construction throws.
            using (new StackedCursorOverride(Cursors.Wait))
            {
                st.Children.Clear();
                // The tree's selected item is taken as a TreeViewItem, and its Name becomes the
                // key for the panel switch.
                akttreeitem = ((TreeViewItem)(sender as TreeView).SelectedItem).Name;
                EditAblakHozzaAd();
            }
        }

        /// <summary>
        /// Rebuilds the single edit panel in st. Existing children are disposed first if they
        /// implement IDisposable, and then removed.
        /// </summary>
        private void EditAblakHozzaAd()
        {
            if (st.Children != null && st.Children.Count > 0)
                foreach (var item in st.Children)
                {
                    if (item is IDisposable)
                        (item as IDisposable).Dispose();
                }
            st.Children.Clear();

            // For T0100 and T0300 a panel is added only when a felbont row is selected, since
            // those panels receive that row. T0400 needs only DolgKod and DLetiltAzon. Any other
            // name leaves st empty.
            switch (akttreeitem)
            {
                case "T0100":                    
                    if (m_LetiltFelbontRecord != null)
                    {
                        wind_dolglevontletilt wind = new wind_dolglevontletilt(dbclient, this.m_DolgLetiltRecord, m_LetiltFelbontRecord);
                        st.Children.Add(wind);
                    }
                    break;
                case "T0300":
                    if (m_LetiltFelbontRecord != null)
                    {
                        wind_dolgletiltmasutt wind = new wind_dolgletiltmasutt(dbclient, this.m_DolgLetiltRecord, m_LetiltFelbontRecord);
                        st.Children.Add(wind);
                    }
                    break;
                case "T0400":
                    wind_dolgletiltszunet wind2 = new wind_dolgletiltszunet(dbclient, this.m_DolgLetiltRecord.DolgKod, m_DolgLetiltRecord.DLetiltAzon);
                    st.Children.Add(wind2);
                    break;

            }

        
        }

        /// <summary>
        /// The current item of the view becomes LetiltFelbontRecord. If the view has no current
        /// item, the previous record stays. The panel is then rebuilt so it works on the newly
        /// selected row.
        /// </summary>
        private void LetiltFelbontDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LetiltFelbontRecords != null)
            {
                if (LetiltFelbontRecords.CurrentItem != null)
                    LetiltFelbontRecord = (EditableDolgLetiltFelbontRecord)LetiltFelbontRecords.CurrentItem;
            }
            EditAblakHozzaAd();
        }
    }

    

    /// <summary>
    /// LevontLetiltErtekModiPopup ablak logikája
    /// </summary>
    public partial class LevontLetiltErtekModiPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Propertyk hívandó esemény, ami jelzi egy változónak az értékének megváltozását
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;

       
        /// <summary>
        /// Ablakcím
        /// </summary>
        private string m_WindowTitle = "";
        /// <summary>
        /// Dolgozó levonás/letiltás kezelésre használt rekord
        /// </summary>
        private EditableDolgLevontLetiltRecord m_DolgLevontLetiltRecord;
        /// <summary>
        /// Hibás input mezők száma
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Az adatbázis elérés
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Value of LevontLetilt captured before editing starts. TarolButton_Click compares it with
        /// the edited value to decide whether anything needs saving.
        /// </summary>
        private decimal? m_eredetilevont = 0;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="DBClient">Az adatbázis elérés</param>
        /// <param name="levontrec">Dolgozó levonás/letiltás rekord</param>
        public LevontLetiltErtekModiPopup(berdataprovider DBClient, EditableDolgLevontLetiltRecord levontrec)
        {            
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_DolgLevontLetiltRecord = levontrec;

            // Captured before BeginEdit so it holds the value as it was when the dialog opened.
            m_eredetilevont = levontrec.LevontLetilt;
            // The record stays in edit mode until Tarol succeeds (EndEdit) or Megsem is pressed
            // (CancelEdit), so a failed save can still be retried or undone.
            m_DolgLevontLetiltRecord.BeginEdit();
        }

        /// <summary>
        /// Ablakcím
        /// </summary>
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Tárolható-e az adat - nem volt hibás adat megadva
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public decimal? EredetiLevont
        {
            get { return m_eredetilevont; }
        }

        /// <summary>
        /// Dolgozó levonás/letiltás kezelésre használt rekord
        /// </summary>
        public EditableDolgLevontLetiltRecord DolgLevontLetiltRecord
        {
            get { return m_DolgLevontLetiltRecord; }
            set { 
                m_DolgLevontLetiltRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgLevontLetiltRecord"));
            }
        }        

        /// <summary>
        /// Ablak beviteli mezőiben létrejövő hibák figyelése
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>Ha létrejön ilyen hiba, a hibák számának inkrementálása /esetleg dekremeltálása/</remarks>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added errors increment the counter and removed errors decrement it. For example, two
            // invalid fields give 2, fixing one gives 1, and Tarolhat becomes true only at 0.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
      
        /// <summary>
        /// Runs the record's own IsValid check as well as the binding-error counter.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgLevontLetiltRecord.IsValid())
            {
                string errmess = string.Empty;
                // Lifted nullable comparison: null against null counts as unchanged, and null
                // against a value counts as changed. For example, original 5000 and edited 5000
                // skip the database call, while 5000 to 6000 sets LevontFajta to 1 and calls
                // DolgLevontLetiltMuv with operation 1.
                if (m_eredetilevont != DolgLevontLetiltRecord.LevontLetilt) {
                    DolgLevontLetiltRecord.LevontFajta = 1;

                    // On failure errmess receives the provider's message, which is appended to the
                    // error box. The dialog stays open and the record stays in edit mode.
                    if (dbclient.DolgLevontLetiltMuv(DolgLevontLetiltRecord.Record, 1, ref errmess))
                    {
                        this.DolgLevontLetiltRecord.EndEdit();
                        this.DialogResult = true;
                    }
                    else
                    { 
                        MessageBox.Show(this,"Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

                else {
                    // nem változott levonás
                    this.DolgLevontLetiltRecord.EndEdit();
                    this.DialogResult = true;
                }
            }
            else
            {
                MessageBox.Show(this,"Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Mégse gomb eseménykezelés
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {            
            // Reverts the record to its state at BeginEdit, then closes the dialog with a false
            // result.
            this.DolgLevontLetiltRecord.CancelEdit();            
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The comparison requires exactly Alt, so combinations such as Ctrl+Alt do not match.
            // While Alt is held, WPF reports the letter in SystemKey instead of Key.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        // Raising Click directly goes through the same handler as a mouse click.
                        // It is raised only while Tarolhat is true, which matches the state of the
                        // button.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case System.Windows.Input.Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets a left mouse press that no child handles drag the whole window.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

    }

    /// <summary>
    /// Nyilatk25Popup ablak logikája - 2025-ös nyilatkozat modális dialógus
    /// </summary>
    public partial class Nyilatk25Popup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = null;

        private EditableNyilatk25Record m_NyilatkRecord = null;
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;

        private berdataprovider dbclient = null;

        /// <summary>
        /// The record goes through the property setter and then enters edit mode. Tarol or Megsem
        /// must close that edit.
        /// </summary>
        public Nyilatk25Popup(berdataprovider DBClient, EditableNyilatk25Record nyilatkrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            NyilatkRecord = nyilatkrec;
            NyilatkRecord.BeginEdit();
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableNyilatk25Record NyilatkRecord
        {
            get { return m_NyilatkRecord; }
            set
            {
                m_NyilatkRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("NyilatkRecord"));
            }
        }

        /// <summary>
        /// Same Alt+T / Alt+S shortcuts as LevontLetiltErtekModiPopup. Here Alt+S raises the Megsem
        /// click without checking whether the button is enabled.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        /// <summary>
        /// Counts currently active binding validation errors. Tarolhat is true only when the count
        /// is zero.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (NyilatkRecord.IsValid())
            {
                string errmess = string.Empty;
                // UjNyilatk picks the operation code: MuvType.Rogzites for a new record and
                // MuvType.Modositas otherwise. Both are cast to short for Nyilatk25Muv.
                if (dbclient.Nyilatk25Muv(NyilatkRecord.Record, NyilatkRecord.UjNyilatk ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errmess))
                {
                    // EndEdit runs only after the provider reports success. A failed save keeps
                    // the edit open for correction or cancel.
                    this.NyilatkRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Restores the values held at BeginEdit, so edits made in the dialog are discarded.
            this.NyilatkRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }
    }
}
