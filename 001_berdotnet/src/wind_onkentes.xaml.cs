/*
 * A WPF user control that lists voluntary fund records, optionally narrowed to one fund type, with
 * name-prefix search and a modal OnkentesPopup for adding or editing. OnkentTip is the type filter
 * passed to the provider on each load. OnkentesTipusComboTolt fills the choice list with an
 * all-types entry of Kod 0 ahead of the types from prgvar, and a change of selection reloads the
 * grid. Records are kept as EditableOnkentesRecord wrappers in m_Onkentesek and shown through its
 * default view, sorted by type and then by name. Edit and refresh act on the view's current item,
 * which reloads try to keep by OnkentesAzon.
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
    public partial class wind_onkentes : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<EditableOnkentesRecord> m_Onkentesek;
        private ICollectionView m_OnkentesView = null;
        private berdataprovider dbclient = null;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// Choice list for the type combo. It is a plain List, so new entries are not announced to
        /// bindings that have already read OnkentesTipusok.
        /// </summary>
        private List<KodTablaClass> m_OnkentesTipusok = new List<KodTablaClass>();
        /// <summary>
        /// Type filter passed to GetAllOnkentes; 0 corresponds to the all-types entry built in
        /// OnkentesTipusComboTolt.
        /// </summary>
        private short m_OnkentTip;

        #region Constructor
        public wind_onkentes(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            // The filter starts at 0 so the first load uses the all-types code.
            OnkentTip = 0;
            dbclient = DBClient;
            // Created before the first load, since LoadDataToGrid begins by clearing it and needs
            // dbclient already set.
            m_Onkentesek = new ObservableCollection<EditableOnkentesRecord>();
            LoadDataToGrid(null);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting it also announces VanOnkentes, because a new load may change the row count.
        /// </summary>
        public ICollectionView OnkentesRecords
        {
            get { return m_OnkentesView; }
            set
            {
                m_OnkentesView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OnkentesRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanOnkentes"));
                }
            }
        }

        public bool VanOnkentes
        {
            get
            {
                if (m_Onkentesek == null) return false;
                return m_Onkentesek.Count > 0;
            }
        }

        public List<KodTablaClass> OnkentesTipusok
        {
            get
            {
                return m_OnkentesTipusok;
            }
        }
        /// <summary>
        /// Setting it raises a notice but does not reload. Reloading happens in
        /// OnkentesTipusCombo_SelectionChanged or OnkentesPopup_Closed.
        /// </summary>
        public short OnkentTip
        {
            get
            {
                return m_OnkentTip;
            }
            set
            {
                m_OnkentTip = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OnkentTip"));
                }
            }
        }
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
        public string KeresSzoveg
        {
            get
            {
                return "Keresés a pénztár nevére";
            }
        }
        #endregion


        /// <summary>
        /// Sorts by OnkentesTipus, then by OnkentesNev within a type. It clears first so repeated
        /// loads do not stack sort keys on the shared default view.
        /// </summary>
        private void SetOrder()
        {
            OnkentesRecords.SortDescriptions.Clear();
            OnkentesRecords.SortDescriptions.Add(new SortDescription("OnkentesTipus", ListSortDirection.Ascending));
            OnkentesRecords.SortDescriptions.Add(new SortDescription("OnkentesNev", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Reloads only the records of the current OnkentTip and tries to keep aktrec current by
        /// matching OnkentesAzon, since the reloaded rows are new wrappers. With null, or if the
        /// record is not among the filtered rows, the first row in sort order becomes current.
        /// </summary>
        private void LoadDataToGrid(EditableOnkentesRecord aktrec)
        {
            m_Onkentesek.Clear();
            List<Onkente> onkentesek = dbclient.GetAllOnkentes(OnkentTip);
            foreach (Onkente onk in onkentesek)
            {
                EditableOnkentesRecord edrec = new EditableOnkentesRecord(dbclient, onk);
                m_Onkentesek.Add(edrec);
            }
            // GetDefaultView hands back the same view for the same collection on each reload, so
            // the sort set below stays attached to it.
            OnkentesRecords = CollectionViewSource.GetDefaultView(m_Onkentesek);
            OnkentesRecords.Refresh();
            // Adding the sort descriptions re-sorts the view, so the first row chosen below is the
            // first in type and name order.
            SetOrder();
            if (aktrec == null) OnkentesRecords.MoveCurrentToFirst();
            else
            {
                bool tal = false;
                foreach (EditableOnkentesRecord rec in OnkentesRecords)
                {
                    if (rec.OnkentesAzon == aktrec.OnkentesAzon)
                    {
                        OnkentesRecords.MoveCurrentTo(rec);
                        tal = true;
                        break;
                    }
                }
                if (!tal) OnkentesRecords.MoveCurrentToFirst();
            }
        }

        private void UjOnkentesButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty record goes to the popup, and UjOnkentes tells OnkentesPopup_Closed to
            // reload rather than only refresh.
            OnkentesPopup bpp = new OnkentesPopup(dbclient, new EditableOnkentesRecord(dbclient));
            bpp.Owner = Window.GetWindow(this);
            bpp.WindowTitle = "Új önkéntes pénztár";
            bpp.OnkentesRecord.UjOnkentes = true;

            // The handler removes itself on close, so each popup is subscribed only once.
            bpp.Closed += OnkentesPopup_Closed;
            bpp.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The current row is passed, so the popup edits the same wrapper the grid shows.
            OnkentesPopup bpp = new OnkentesPopup(dbclient, (EditableOnkentesRecord)m_OnkentesView.CurrentItem);
            bpp.Owner = Window.GetWindow(this);
            bpp.WindowTitle = "Önkéntes pénztár módosítás";
            bpp.OnkentesRecord.UjOnkentes = false;

            bpp.Closed += OnkentesPopup_Closed;
            bpp.ShowDialog();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Case-insensitive prefix match in sorted order: input "ab" matches "Abc" because
            // Substring(0, 2) is "Ab". A name shorter than the input is compared only up to its
            // own length, so "A" against "AB" fails. Empty input leaves the current row as it is.
            string bevitt = (sender as TextBox).Text;
            if (bevitt != "")
            {
                foreach (EditableOnkentesRecord rec in OnkentesRecords)
                {
                    if (rec.OnkentesNev.Substring(0, Math.Min(bevitt.Length, rec.OnkentesNev.Length)).ToUpper() == bevitt.ToUpper())
                    {
                        OnkentesRecords.MoveCurrentTo(rec);
                        OnkentesListDataGrid.ScrollIntoView(OnkentesListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Kept before reloading so the same record, if it is still in the filtered list, is
            // selected again.
            EditableOnkentesRecord aktrec = (EditableOnkentesRecord)m_OnkentesView.CurrentItem;
            LoadDataToGrid(aktrec);
        }


        private void OnkentesPopup_Closed(object sender, EventArgs e)
        {
            OnkentesPopup bpp = sender as OnkentesPopup;
            if (bpp != null)
            {
                bpp.Closed -= OnkentesPopup_Closed;
                // Only an explicit true result acts; a false or null result leaves the list as it
                // is.
                if (bpp.DialogResult.HasValue && bpp.DialogResult.Value == true)
                {
                    if (bpp.OnkentesRecord.UjOnkentes)
                    {
                        EditableOnkentesRecord aonk = new EditableOnkentesRecord(dbclient, bpp.OnkentesRecord.Record);
                        // With a type filter active, the filter switches to the new record's type
                        // so the reload uses the type the record belongs to. With 0, the filter is
                        // left as it is.
                        if (OnkentTip != 0)
                        {
                            OnkentTip = aonk.OnkentesTipus;
                        }
                        // A full reload rather than an Add re-applies the type filter, and passing
                        // aonk makes the new record current through its OnkentesAzon.
                        LoadDataToGrid(aonk);
                        // aonk is not an element of the reloaded collection, so moving to it would
                        // clear the current position. The record is already current through the
                        // match on OnkentesAzon in LoadDataToGrid.
                        if (OnkentesRecords.Contains(aonk)) OnkentesRecords.MoveCurrentTo(aonk);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("OnkentesRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanOnkentes"));
                        }
                    }
                    else
                    {
                        // An edit keeps the wrapper in the list, so Refresh re-sorts it in case
                        // its type or name changed.
                        OnkentesRecords.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the type list with the all-types entry of Kod 0 first, then each type from
        /// prgvar.OnkentesTipusok, and resets the filter to 0. It does not reload the grid and
        /// always returns true.
        /// </summary>
        public bool OnkentesTipusComboTolt()
        {
            KodTablaClass elemk = new KodTablaClass() { Kod = 0, Nev = "Összes önkéntes pénztár típus" };
            m_OnkentesTipusok.Clear();
            m_OnkentesTipusok.Add(elemk);
            foreach (KodTablaClass kt in prgvar.OnkentesTipusok)
            {
                m_OnkentesTipusok.Add(kt);
            }
            OnkentTip = 0;
            return true;
        }
        private void OnkentesTipusCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads with whatever OnkentTip now holds and makes the first row current instead of
            // the previously selected one.
            LoadDataToGrid(null);
        }
        

    }
}
