/*
 * Shows the caller's MarkableSzabadsagTipusRecord collection in a movable window for bulk marking
 * and quick lookup. Sorrend, picked from the two-entry Sorrendek list, drives three things at
 * once: the view's sort key (SzabtipAzon for 0, SzabtipMegnev for 1), the field matched by the
 * type-ahead search, and the prompt text in KeresSzoveg. The constructor takes the collection's
 * default view and sorts it by the current Sorrend, and changing the order combo calls SetOrder
 * again. Marks are written straight into the caller's records through SzabtipKijelolt.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for SzabtipKijelPopup.xaml
    /// </summary>
    public partial class SzabtipKijelPopup : Window,INotifyPropertyChanged
    {
        /// <summary>
        /// Held by reference, so marking changes the caller's records.
        /// </summary>
        private ObservableCollection<MarkableSzabadsagTipusRecord> m_Szabtips;
        private string m_WindowTitle = "";
        public event PropertyChangedEventHandler PropertyChanged;

        private ICollectionView m_SzabtipsView = null;
        /// <summary>
        /// Sort and search mode; only 0 and 1 have any effect.
        /// </summary>
        private short m_Sorrend = 0;


        public SzabtipKijelPopup(ObservableCollection<MarkableSzabadsagTipusRecord> SzabadsagTipusok)
        {
            InitializeComponent();
            this.DataContext = this;
            m_Szabtips = SzabadsagTipusok;
            // SetOrder needs this view in place before it can add sort keys.
            SzabtipKijelRecords = CollectionViewSource.GetDefaultView(m_Szabtips);

            SetOrder();
        }

        public ICollectionView SzabtipKijelRecords
        {
            get
            {
                return (m_SzabtipsView);
            }

            set
            {
                m_SzabtipsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabtipKijelRecords"));
                    // VanSzabtip depends on the collection, so it is announced again whenever the
                    // view is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzabtip"));
                }
            }
        }

        public string WindowTitle
        {
            get
            {
                return (m_WindowTitle);
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }


        public bool VanSzabtip
        {
            get
            {
                if (m_Szabtips == null) return false;
                else
                    return m_Szabtips.Count > 0;
            }
        }

        /// <summary>
        /// Static, so one list of order choices is shared by every instance; its Kod values 0 and 1
        /// match the cases in KeresSzoveg, the search and SetOrder.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){Kod = 0, Nev = "Szabadság típus" }
            ,new KodTablaClass(){Kod = 1, Nev = "Szabadság típus megnevezése" }
        };

        public short Sorrend
        {
            get
            {
                return (m_Sorrend);
            }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg is computed from m_Sorrend, so the prompt must be re-read
                    // whenever the order changes.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }

            }
        }
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return(m_Sorrendek);
            }
        }

        private string m_Keresett = String.Empty;

        public string Keresett
        {
            get
            {
                return (m_Keresett);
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

        public String KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a szabadság típusra";
                    case 1:
                        return "Keresés aszabadság típus megnevezésére";
                    default:
                        // Codes other than 0 and 1 give an empty prompt.
                        return "";
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            String Keres = (sender as TextBox).Text;

            if (Keres != "")
            { // találat keresése
                // The field compared is the same one the view is sorted by, so the first match
                // found is also the first in display order.
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (MarkableSzabadsagTipusRecord record in SzabtipKijelRecords)
                        {
                            // Case-insensitive prefix test on SzabtipAzon: for the text "sz" and
                            // an identifier "SZB1", the cut substring is "SZ" and matches. An
                            // identifier shorter than the text never matches.
                            if (record.SzabtipAzon.Substring(0, Math.Min(Keres.Length, record.SzabtipAzon.Length)).ToUpper() == Keres.ToUpper())
                            {
                                SzabtipKijelRecords.MoveCurrentTo(record);
                                this.SzabtipKijelListDataGrid.ScrollIntoView(this.SzabtipKijelListDataGrid.SelectedItem);
                                // This break leaves only the foreach; the break after the loop
                                // ends the switch case.
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (MarkableSzabadsagTipusRecord record in SzabtipKijelRecords)
                        {
                            // Same prefix test, applied to SzabtipMegnev.
                            if (record.SzabtipMegnev.Substring(0, Math.Min(Keres.Length, record.SzabtipMegnev.Length)).ToUpper() == Keres.ToUpper())
                            {
                                SzabtipKijelRecords.MoveCurrentTo(record);
                                this.SzabtipKijelListDataGrid.ScrollIntoView(this.SzabtipKijelListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }

            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses m_Sorrend, so the binding to Sorrend must already have stored the new code.
            SetOrder();
        }

        private void SetOrder()
        {
            // Any code other than 0 or 1 leaves the existing sort untouched.
            switch (m_Sorrend)
            {
                case 0:
                    // Clearing before adding keeps exactly one sort key on the view.
                    SzabtipKijelRecords.SortDescriptions.Clear();
                    SzabtipKijelRecords.SortDescriptions.Add(new SortDescription("SzabtipAzon", ListSortDirection.Ascending));
                    break;
                case 1:
                    SzabtipKijelRecords.SortDescriptions.Clear();
                    SzabtipKijelRecords.SortDescriptions.Add(new SortDescription("SzabtipMegnev", ListSortDirection.Ascending));
                    break;
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // This window sets no filter, so every record the view holds is marked.
            foreach (MarkableSzabadsagTipusRecord record in SzabtipKijelRecords)
            {
                record.SzabtipKijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableSzabadsagTipusRecord record in SzabtipKijelRecords)
            {
                record.SzabtipKijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the window be dragged by pressing the left mouse button anywhere on it.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

    }
}
