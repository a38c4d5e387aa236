/*
 * Lists the rows of one employee's payroll record for a given date and version, lets the user
 * re-sort them, jump to the first row matching typed text, and edit a row's note in a popup. The
 * constructor loads the rows at once: version 0 fetches the current data, any other value an
 * earlier version. The rows are wrapped as EditableSzamsorRecord and exposed through
 * SzamsorRecords, the default view that the grid binds to. The Sorrend value drives both the sort
 * key chosen in SetOrder and the field the search box compares against. When the note popup
 * closes, the current row's Megjegyzes flag is updated from it and the view is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace berdotnet
{
    public partial class SzamfejtElozmenyMegnez : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        public event PropertyChangedEventHandler PropertyChanged;

        berdataprovider dbclient = null;

        private ObservableCollection<EditableSzamsorRecord> m_Szamsors;
        private ICollectionView m_SzamsorsView = null;

        private int m_DolgAlkId = 0;
        private int m_Verzio = 0;
        private DateTime m_FejDatum;

        /// <summary>
        /// Holds a Kod value from m_Sorrendek: 0 sorts by JogSorrend, 1 by JogcimKod and 2 by
        /// JogcimMegnev.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;

        /// <summary>
        /// Static, so every instance of the window shares the same three entries, and their Kod
        /// values match the cases in SetOrder and KeresSzoveg.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Rögzítési sorrend" },
            new KodTablaClass { Kod = 1, Nev = "Jogcímkód" },
            new KodTablaClass { Kod = 2, Nev = "Megnevezés" }
        };

        public SzamfejtElozmenyMegnez(berdataprovider DBClient, int dolgalkid, DateTime fejdat, int verzio)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;

            m_Szamsors = new ObservableCollection<EditableSzamsorRecord>();
            m_DolgAlkId = dolgalkid;
            m_FejDatum = fejdat;
            m_Verzio = verzio;

            // Runs in the constructor, so the grid has data before the Loaded event fires.
            LoadDataToGrid(dolgalkid, fejdat, verzio);
        }

        public System.ComponentModel.ICollectionView SzamsorRecords
        {
            get { return m_SzamsorsView; }
            set
            {
                m_SzamsorsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzamsorRecords"));
                }
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, which in WPF only works when it was opened
            // with ShowDialog.
            DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Left-clicking on any part of the window that does not handle the event itself starts
            // a window drag.
            MouseLeftButtonDown += (a, b) => this.DragMove();
        }

        private void LoadDataToGrid(int DolgAlkId, DateTime FejDat, int Verzio)
        {
            // Clearing first keeps a repeated load from appending duplicates.
            m_Szamsors.Clear();

            List<SzamsorMegjelAdat> szamsors;

            // Version 0 selects the current data; any other number asks for that earlier version.
            if (Verzio == 0)
            {
                szamsors = dbclient.GetSzamsorAktualis(DolgAlkId, FejDat);
            }
            else
            {
                szamsors = dbclient.GetSzamsorElozo(DolgAlkId, FejDat, Verzio);
            }

            foreach (SzamsorMegjelAdat curRow in szamsors)
            {
                EditableSzamsorRecord sz = new EditableSzamsorRecord(dbclient, curRow);
                m_Szamsors.Add(sz);
            }

            // Because CurrentItem is null on an empty result, callers below check it before use.
            SzamsorRecords = CollectionViewSource.GetDefaultView(m_Szamsors);
            SzamsorRecords.Refresh();
            SzamsorRecords.MoveCurrentToFirst();
        }

        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg is computed from m_Sorrend, so its binding must be told to
                    // re-read whenever the order changes.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }
        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }
        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }
        public string KeresSzoveg
        {
            get
            {
                // Orders 0 and 1 both search on the code, but they return different label texts.
                switch (m_Sorrend)
                {
                    case 0:
                        return "Jogcím kódra";

                    case 1:
                        return "Keresés a jogcím kódra";

                    case 2:
                        return "Keresés a megnevezésre";

                    default: return "";
                }
            }
        }

        #region Events
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string srch = (sender as TextBox).Text;

            // An empty search box leaves the current row where it is.
            if (srch != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                    case 1:
                        // The view is walked in its current sort order, so the first match depends
                        // on the chosen Sorrend.
                        foreach (EditableSzamsorRecord curRec in SzamsorRecords)
                        {
                            // This is a case-insensitive prefix test: with "ab" typed, code
                            // "ABC12" gives "AB", which matches, while a shorter code "A" gives
                            // just "A" and does not match "AB".
                            if (curRec.JogcimKod.Substring(0, Math.Min(srch.Length, curRec.JogcimKod.Length)).ToUpper() == srch.ToUpper())
                            {
                                SzamsorRecords.MoveCurrentTo(curRec);
                                SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem);
                                // The inner break stops at the first match, and the break after
                                // the loop leaves the switch.
                                break;
                            }
                        }
                        break;

                    case 2:
                        foreach (EditableSzamsorRecord curRec in SzamsorRecords)
                        {
                            if (curRec.JogcimMegnev.Substring(0, Math.Min(srch.Length, curRec.JogcimMegnev.Length)).ToUpper() == srch.ToUpper())
                            {
                                SzamsorRecords.MoveCurrentTo(curRec);
                                SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Clearing the sort descriptions before adding one keeps a single sort key; a Sorrend
        /// outside 0 to 2 leaves the existing sort untouched.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    SzamsorRecords.SortDescriptions.Clear();
                    SzamsorRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
                    break;

                case 1:
                    SzamsorRecords.SortDescriptions.Clear();
                    SzamsorRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
                    break;

                case 2:
                    SzamsorRecords.SortDescriptions.Clear();
                    SzamsorRecords.SortDescriptions.Add(new SortDescription("JogcimMegnev", ListSortDirection.Ascending));
                    break;
            }

            // Removing the filter makes every row visible, whatever its JogcimIsLathato value.
            SzamsorRecords.Filter = null;

            // Keeps the selected row on screen after the rows are reordered.
            if (SzamsorRecords.CurrentItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorRecords.CurrentItem);
        }

        /// <summary>
        /// Filter predicate that accepts only EditableSzamsorRecord items whose JogcimIsLathato is
        /// true and rejects any other object.
        /// </summary>
        private bool SzurtFilterRecords(object obj)
        {
            EditableSzamsorRecord rekord = obj as EditableSzamsorRecord;

            return rekord != null && rekord.JogcimIsLathato;
        }

        /// <summary>
        /// The note popup is opened modally for the current row, using its employee id, date and
        /// code; with no current row, nothing happens.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (SzamsorRecords.CurrentItem != null)
            {
                EditableSzamsorRecord oRec = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;

                SzamsorMegjegyzesPopup mpop = new SzamsorMegjegyzesPopup(dbclient, oRec.DolgAlkId, oRec.FejDatum, oRec.JogcimKod);
                // Subscribed before ShowDialog so the handler runs when the modal popup closes.
                mpop.Closed += new EventHandler(Mpop_Closed);
                mpop.WindowTitle = oRec.JogcimMegnev + " megjegyzés";
                mpop.ShowDialog();
            }
        }

        private void Mpop_Closed(object sender, EventArgs e)
        {
            SzamsorMegjegyzesPopup mpop = sender as SzamsorMegjegyzesPopup;

            if (mpop != null)
            {
                // Removing a new delegate instance still unsubscribes, because delegates compare
                // equal by target and method.
                mpop.Closed -= new EventHandler(Mpop_Closed);

                // ShowDialog blocks input to this window while the popup is open, so the current
                // item is still the row the note was edited for.
                if (SzamsorRecords.CurrentItem != null)
                {
                    ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Megjegyzes = (short)(mpop.VanMegj ? 1 : 0);
                    // Refresh makes the grid re-read the changed Megjegyzes value.
                    SzamsorRecords.Refresh();
                }
            }
        }
    }
}
