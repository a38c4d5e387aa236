/*
 * Lists the Korkedv code records in a grid and lets the user sort them, jump to a record by typing
 * a prefix, and add, edit or delete records through a modal KorkedvPopup. LoadDataToGrid fills the
 * observable list m_Korkedvs from the data provider and exposes its default collection view as
 * KorkedvRecords. Every other member reads or moves that view's current item. The control is its
 * own DataContext, so the derived flags VanKorkedv and Torolheto refresh in the UI only when
 * PropertyChanged is raised for them after each change to the list or the selection. Popups report
 * back through their Closed event, which appends new records or refreshes the view for edited
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_korkedv.xaml
    /// Korkedvezmeny kod editor
    /// </summary>
    public partial class wind_korkedv : UserControl, INotifyPropertyChanged
    {
        // DB access
        private berdataprovider dbclient = null;
        /// <summary>
        /// Backing list for the grid's view. LoadDataToGrid clears and refills it, the popup
        /// handler appends to it and a successful delete removes from it.
        /// </summary>
        private ObservableCollection<EditableKorkedvRecord> m_Korkedvs;
        /// <summary>
        /// Collection view over m_Korkedvs. It carries the sort order and the current item that
        /// every handler in this class works on.
        /// </summary>
        private ICollectionView m_KorkedvsView = null;
        public ICollectionView KorkedvRecords
        {
            get { return m_KorkedvsView; }
            // Setting the view also announces the two flags, since both are computed from the list
            // and its current item.
            set
            {
                m_KorkedvsView = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KorkedvRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKorkedv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }
        /// <summary>
        /// Collapsed unless prgvar.IsMinovels is true. No change notice is raised for it in this
        /// class, so it is read when the binding is first made.
        /// </summary>
        public Visibility Minovels
        {
            get
            {
                if (prgvar.IsMinovels) return Visibility.Visible; else return Visibility.Collapsed;
            }
        }
        public bool VanKorkedv
        {
            get
            {

                // Guards the time before the constructor has created the list.
                if (m_Korkedvs == null) return false;
                else return m_Korkedvs.Count > 0;
            }
        }
        /// <summary>
        /// A record may be deleted only when one is current and its KorkedvHasznalt is not 1. For
        /// example, a current record with KorkedvHasznalt 0 gives true and one with 1 gives false;
        /// an empty list or no current item gives false.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Korkedvs == null)
                    return false;
                else
                {
                    if (m_Korkedvs.Count > 0)
                    {
                        if (m_KorkedvsView.CurrentItem != null)
                        {
                            if (((EditableKorkedvRecord)m_KorkedvsView.CurrentItem).KorkedvHasznalt == (Int16)1)
                                return false;
                            else
                                return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
            }
        }
        /// <summary>
        /// Selects the sort and search field: 0 uses KorkedvMegnev and 1 uses KorkedvKod. It starts
        /// at 1.
        /// </summary>
        private Int16 m_Sorrend = 1;
        public Int16 Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                m_Sorrend = value;
                // KeresSzoveg is announced too, because its prompt is chosen from this value. The
                // view is re-sorted separately by sorrendCombo_SelectionChanged.
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// Shared choice list for the order combo. Each Kod matches a case in SetOrder, KeresSzoveg
        /// and the search handler.
        /// </summary>
        static private ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
       {
           new KodTablaClass(){ Kod = 0, Nev = "Megnevezés" },
           new KodTablaClass(){ Kod = 1, Nev = "Korkedvezmény kód" }
       };
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
            }
        }

        /// <summary>
        /// The search handler reads the text from the TextBox it receives, not from this property.
        /// </summary>
        private string m_Keresett = String.Empty;
        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                m_Keresett = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a megnevezésére";
                    case 1:
                        return "Keresés a korkedvezmény kódra";
                }
                // Any order value other than 0 or 1 gives an empty prompt.
                return "";
            }
        }

        public wind_korkedv(berdataprovider DBClient)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
            dbclient = DBClient;

            // The list must exist before LoadDataToGrid runs, because that method clears and fills
            // it and then makes the first record current.
            m_Korkedvs = new ObservableCollection<EditableKorkedvRecord>();
            LoadDataToGrid(null);
        }

        private void UjKorkedvButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh record is set with UjKorkedv true so that the Closed handler knows to append
            // it rather than only refresh.
            KorkedvPopup p = new KorkedvPopup(dbclient,new EditableKorkedvRecord(dbclient));
            p.Owner = Window.GetWindow(this);
            p.WindowTitle = "Új korkedvezmény kód";
            p.KorkedvRecord.UjKorkedv = true;
            p.Closed += new EventHandler(KorkedvPopup_Closed);
            p.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record object is handed to the popup, so edits land on the item already
            // in the list.
            KorkedvPopup p = new KorkedvPopup(dbclient, (EditableKorkedvRecord)m_KorkedvsView.CurrentItem);
            p.Owner = Window.GetWindow(this);
            p.WindowTitle = "Korkedvezmény kód módosítás";
            p.KorkedvRecord.UjKorkedv = false;
            p.Closed += new EventHandler(KorkedvPopup_Closed);
            p.ShowDialog();
        }

        private void KorkedvPopup_Closed(object sender, EventArgs e)
        {
            KorkedvPopup p = sender as KorkedvPopup;

            if (p != null)
            {
                // The handler is detached first. Removing a new delegate built from the same
                // method and target matches the one added.
                p.Closed -= new EventHandler(KorkedvPopup_Closed);
                // Only a true DialogResult changes the list; a cancelled or closed dialog leaves
                // it as is.
                if (p.DialogResult.HasValue && p.DialogResult.Value)
                {
                    if (p.KorkedvRecord.UjKorkedv)
                    {
                        // The saved data is wrapped in a new editable record, added and made
                        // current so the new row becomes the selected one.
                        EditableKorkedvRecord r = new EditableKorkedvRecord(dbclient, p.KorkedvRecord.Record);
                        m_Korkedvs.Add(r);
                        KorkedvRecords.MoveCurrentTo(r);
                        if (null != PropertyChanged)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KorkedvRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKorkedv"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // The edited item is already in the list, so a refresh re-sorts it into
                        // place under its possibly changed name or code.
                        KorkedvRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableKorkedvRecord r = (EditableKorkedvRecord)m_KorkedvsView.CurrentItem;

                string hiba = string.Empty;
                // KorkedvMuv is called with 2 and fills hiba on failure. The row is removed only
                // when the call returns true; otherwise hiba is shown.
                if (!dbclient.KorkedvMuv(r.Record, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    m_Korkedvs.Remove(r);
                    if (null != PropertyChanged)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("KorkedvRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanKorkedv"));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void KorkedvListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new selection changes the current item, so whether it can be deleted is announced
            // again.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Moves to the first record in view order whose field starts with the typed text,
            // ignoring case. An empty box does not move the position.
            string keresett = (sender as TextBox).Text;
            if (keresett != "")
            {
                switch (m_Sorrend)
                {
                    case 0:     // Megnevezés
                        foreach (EditableKorkedvRecord k in KorkedvRecords)
                        {
                            // Only as many leading characters as were typed are compared. For
                            // example, "ab" matches "ABC" because "AB" equals "AB"; a shorter
                            // field such as "A" is compared whole against "AB" and does not match.
                            if (k.KorkedvMegnev.Substring(0, Math.Min(keresett.Length, k.KorkedvMegnev.Length)).ToUpper() == keresett.ToUpper())
                            {
                                KorkedvRecords.MoveCurrentTo(k);
                                KorkedvListDataGrid.ScrollIntoView(KorkedvListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:     // Korkedvezmény kód
                        foreach (EditableKorkedvRecord k in KorkedvRecords)
                        {
                            if (k.KorkedvKod.Substring(0, Math.Min(keresett.Length, k.KorkedvKod.Length)).ToUpper() == keresett.ToUpper())
                            {
                                KorkedvRecords.MoveCurrentTo(k);
                                KorkedvListDataGrid.ScrollIntoView(KorkedvListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reloads every record and restores the position. The record whose KorkedvKod equals
        /// aktrec's becomes current, or the first record if aktrec is null or its code is gone.
        /// </summary>
        private void LoadDataToGrid(EditableKorkedvRecord aktrec)
        {
            m_Korkedvs.Clear();
            List<Korkedv> records = dbclient.GetAllKorkedv();
            foreach (Korkedv item in records)
            {
                EditableKorkedvRecord ek = new EditableKorkedvRecord(dbclient, item);
                m_Korkedvs.Add(ek);
            }
            // Assigning through the property raises the change notices for the grid and both
            // flags.
            KorkedvRecords = CollectionViewSource.GetDefaultView(m_Korkedvs);
            // Sorting is applied before the current item is set, so "first" means first in the
            // chosen order.
            SetOrder();
            KorkedvRecords.Refresh();

            // Az aktualis helyre visszatenni a mutatot
            if (aktrec == null)
                KorkedvRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                foreach (EditableKorkedvRecord r in KorkedvRecords)
                {
                    if (r.KorkedvKod == aktrec.KorkedvKod)
                    {
                        KorkedvRecords.MoveCurrentTo(r);
                        volt = true;
                        break;
                    }
                }
                if (!volt) KorkedvRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Replaces any sort with one ascending key chosen by m_Sorrend. Other values leave the
        /// existing sort untouched.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    KorkedvRecords.SortDescriptions.Clear();
                    KorkedvRecords.SortDescriptions.Add(new SortDescription("KorkedvMegnev", ListSortDirection.Ascending));
                    break;
                case 1:
                    KorkedvRecords.SortDescriptions.Clear();
                    KorkedvRecords.SortDescriptions.Add(new SortDescription("KorkedvKod", ListSortDirection.Ascending));
                    break;
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is passed so that the reload can put the user back on the same
            // code.
            EditableKorkedvRecord r = (EditableKorkedvRecord)m_KorkedvsView.CurrentItem;
            LoadDataToGrid(r);
        }
    }
}
