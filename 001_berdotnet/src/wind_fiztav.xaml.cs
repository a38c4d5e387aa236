/*
 * Lists paid-absence types in a WPF user control, with sorting, type-ahead search, add, edit and
 * delete through a popup, and a reload button that keeps the selection. m_Sorrend is the one
 * setting that chooses both the sort key used by SetOrder and the field matched by the search
 * handler. The backing collection m_Fiztavs is wrapped in its default view, FiztavRecords, which
 * the grid and all the record handlers work through. After adding or deleting, the collection is
 * changed in place and notifications are raised by hand. A full reload from the database happens
 * only in the constructor and in FrissitButton_Click.
 */
using BerKifejezesKiertekelo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using System.Data.Entity;
using System.Data.Entity.Validation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_fiztav.xaml
    /// </summary>
    public partial class wind_fiztav : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        private ObservableCollection<EditableFiztavTipRecord> m_Fiztavs;

        private System.ComponentModel.ICollectionView m_FiztavsView = null;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Starts at 1, so the list is first sorted by FiztavAzon. The values 0 and 1 match the Kod
        /// values in m_Sorrendek. Any other value leaves the sort unchanged and KeresSzoveg empty.
        /// </summary>
        private short m_Sorrend = 1;

        /// <summary>
        /// Only stored and notified. The search handler reads the text box directly, not this
        /// field.
        /// </summary>
        private string m_Keresett = string.Empty;

        public wind_fiztav(berdataprovider DBClient)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;

            m_Fiztavs = new ObservableCollection<EditableFiztavTipRecord>();

            // Inside LoadDataToGrid, FiztavRecords is assigned before SetOrder runs, since
            // SetOrder works on that view.
            LoadDataToGrid(null);
        }


        /// <summary>
        /// A new view can change the row count, so VanFiztav and Torolheto are raised along with
        /// FiztavRecords.
        /// </summary>
        public System.ComponentModel.ICollectionView FiztavRecords
        {
            get { return m_FiztavsView; }
            set
            {
                m_FiztavsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("FiztavRecords"));
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("VanFiztav"));
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        public bool VanFiztav
        {
            get
            {
                if (m_Fiztavs == null) return false;
                else
                    return (m_Fiztavs.Count > 0);
            }
        }

        /// <summary>
        /// Returns false in every case, so whatever binds to it always reads false.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Torolheto is raised again on each selection change so its bindings re-read it.
        /// </summary>
        private void FiztavTipListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
        }

        private void UjFiztavButton_Click(object sender, RoutedEventArgs e)
        {
            FiztavTipPopup popup = new FiztavTipPopup(dbclient, new EditableFiztavTipRecord(dbclient));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új fizetett távollét típus";
            popup.FiztavRecord.UjFiztavTip = true;
            popup.Closed += new EventHandler(FiztavTipPopup_Closed);
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            FiztavTipPopup popup = new FiztavTipPopup(dbclient, (EditableFiztavTipRecord)m_FiztavsView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Fizetett távollét típus módosítás";
            popup.FiztavRecord.UjFiztavTip = false;
            popup.Closed += new EventHandler(FiztavTipPopup_Closed);
            popup.ShowDialog();
        }

        /// <summary>
        /// Same close pattern as the recipient list: the handler is detached, a cancel is ignored,
        /// an added record is appended and an edited one is refreshed.
        /// </summary>
        private void FiztavTipPopup_Closed(object sender, EventArgs e)
        {
            FiztavTipPopup popup = sender as FiztavTipPopup;
            if (popup != null)
            {
                popup.Closed -= FiztavTipPopup_Closed;
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.FiztavRecord.UjFiztavTip)
                    {
                        EditableFiztavTipRecord uj = new EditableFiztavTipRecord(dbclient, popup.FiztavRecord.Record);
                        m_Fiztavs.Add(uj);
                        // With a sort description active, the view places the added item in sorted
                        // position, and MoveCurrentTo selects it there.
                        FiztavRecords.MoveCurrentTo(uj);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("FiztavRecords"));
                            PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("VanFiztav"));
                            PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // Refresh re-sorts the view, because an edit may have changed the sort key
                        // and so the row's position.
                        FiztavRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableFiztavTipRecord fiztav = (EditableFiztavTipRecord)m_FiztavsView.CurrentItem;
                string hiba = string.Empty;
                // The record is passed with operation 2, and the row is dropped from the list only
                // if the call succeeds.
                if (!dbclient.FiztavTipMuv(fiztav.Record, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Fiztavs.Remove(fiztav);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("FiztavRecords"));
                        PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("VanFiztav"));
                    }
                }
            }
        }

        public new event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter does not re-sort. Sorting is reapplied by the combo's selection handler.
        /// KeresSzoveg is raised because the search label depends on this value.
        /// </summary>
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// One static list shared by all instances. Each Kod must match a case in SetOrder,
        /// KeresSzoveg and the search handler.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass()
            {
                Kod = 0, Nev = "Megnevezés"
            },

            new KodTablaClass()
            {
                Kod = 1, Nev = "Fizetett távollét típus azonosító"              
            }
        };

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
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
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        /// <summary>
        /// Gives the search hint for the current order, and an empty string for any unmatched
        /// value.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a fizetett távollét típus megnevezésére";
                    case 1:
                        return "Keresés a fizetett távvollét típus kódra";
                }
                return "";
            }
        }

        /// <summary>
        /// Type-ahead search: the first row in current view order whose chosen field starts with
        /// the typed text, ignoring case, becomes current and is scrolled into view. Empty text
        /// moves nothing. For example, typing "ab" against "Abc" compares "AB" with "AB" and
        /// matches.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = ((TextBox)sender).Text;


            if (keres != "")
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableFiztavTipRecord fiztav in FiztavRecords)
                        {
                            // Math.Min keeps Substring in range when the text is longer than the
                            // field. With "ab" against "A", it compares "A" with "AB" and does not
                            // match.
                            if (fiztav.FiztavMegnev.Substring(0, Math.Min(keres.Length, fiztav.FiztavMegnev.Length)).ToUpper() == keres.ToUpper())
                            {
                                FiztavRecords.MoveCurrentTo(fiztav);
                                FiztavTipListDataGrid.ScrollIntoView(FiztavTipListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableFiztavTipRecord fiztavp in FiztavRecords)
                        {
                            if (fiztavp.FiztavAzon.Substring(0, Math.Min(keres.Length, fiztavp.FiztavAzon.Length)).ToUpper() == keres.ToUpper())
                            {
                                FiztavRecords.MoveCurrentTo(fiztavp);
                                FiztavTipListDataGrid.ScrollIntoView(FiztavTipListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
        }

        /// <summary>
        /// Reapplies the sort from the current value of m_Sorrend.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Rebuilds the rows from the database, sorts them and then selects a row. A null aktrec
        /// selects the first row. Otherwise the row with the same FiztavAzon is selected, falling
        /// back to the first row if it is gone.
        /// </summary>
        private void LoadDataToGrid(EditableFiztavTipRecord aktrec)
        {
            m_Fiztavs.Clear();

            List<FiztavTip> Fiztavok = dbclient.GetAllFiztavTip();

            foreach (FiztavTip Fiztav in Fiztavok)
            {
                EditableFiztavTipRecord uj = new EditableFiztavTipRecord(dbclient, Fiztav);
                m_Fiztavs.Add(uj);
            }
            
            FiztavRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Fiztavs);

            // The sort is applied before the current row is chosen, so MoveCurrentToFirst picks
            // the first row in sorted order.
            SetOrder();

            FiztavRecords.Refresh();

            if (aktrec == null)
                FiztavRecords.MoveCurrentToFirst();
            else
            {
                bool kinn = false;

                foreach (EditableFiztavTipRecord rec in FiztavRecords)
                {
                    if (rec.FiztavAzon == aktrec.FiztavAzon)
                    {
                        FiztavRecords.MoveCurrentTo(rec);
                        kinn = true;
                        break;
                    }
                }
                if (!kinn)
                    FiztavRecords.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    // Clearing first keeps a single sort key, so switching order does not stack
                    // descriptions.
                    FiztavRecords.SortDescriptions.Clear();
                    FiztavRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("FiztavMegnev", System.ComponentModel.ListSortDirection.Ascending));
                    break;
                case 1:
                    FiztavRecords.SortDescriptions.Clear();
                    FiztavRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("FiztavAzon", System.ComponentModel.ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// Visible only when prgvar.IsMinovels is true. Otherwise the element is collapsed and
        /// takes no space.
        /// </summary>
        public System.Windows.Visibility Minovels
        {
            get
            {
                if (prgvar.IsMinovels)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current wrapper is passed to the reload, which discards it but uses its
            // FiztavAzon to select the same type again.
            EditableFiztavTipRecord fiztav = (EditableFiztavTipRecord)m_FiztavsView.CurrentItem;
            LoadDataToGrid(fiztav);
        }
    }
}
