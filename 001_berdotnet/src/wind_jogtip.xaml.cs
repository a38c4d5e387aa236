/*
 * Loads Jogtip records from the berdataprovider into a grid sorted by JogtipMegnev and lets the
 * user add, modify, view, delete, search and reload them. The constructor stores the provider and
 * calls LoadDataToGrid, which fills the ObservableCollection m_Jogtips and exposes its default
 * collection view as JogtipRecords. The control is its own DataContext, so JogtipRecords and
 * VanJogtip reach the XAML through PropertyChanged. Button handlers act on the view's current
 * item: deletion calls JogtipMuv directly, while add and modify open a modal JogtipPopup whose
 * Closed handler merges a confirmed result back into the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace berdotnet
{
    public partial class wind_jogtip : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Backing list of wrapped records; the grid reaches it only through m_JogtipsView, which
        /// holds the sort order and the current item.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EditableJogtipRecord> m_Jogtips;
        /// <summary>
        /// Default view over m_Jogtips, assigned in LoadDataToGrid; it stays null until the
        /// constructor's first load finishes.
        /// </summary>
        private System.ComponentModel.ICollectionView m_JogtipsView = null;

        /// <summary>
        /// Provider passed to the constructor; it is used for loading and deleting, and it is
        /// handed to every popup and record wrapper.
        /// </summary>
        private berdataprovider dbclient=null;

        private string m_Keresett = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_jogtip(berdataprovider DBClient)
        {
            InitializeComponent();
            // Binding to itself lets the XAML reach this control's properties directly.
            this.DataContext = this;
            dbclient = DBClient;
            // The collection must exist before LoadDataToGrid runs, because that method only
            // clears and refills it.
            m_Jogtips = new System.Collections.ObjectModel.ObservableCollection<EditableJogtipRecord>();
            LoadDataToGrid(null);
        }



        public ICollectionView JogtipRecords
        {
            get { return m_JogtipsView; }
            // VanJogtip is announced as well, because a newly assigned view usually comes with a
            // changed item count.
            set
            {
                m_JogtipsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogtipRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanJogtip"));
                }
            }
        }

        /// <summary>
        /// True only when at least one record is loaded; bindings recheck it on the notifications
        /// raised by the JogtipRecords setter, by deletion and by adding.
        /// </summary>
        public bool VanJogtip
        {
            get
            {
                if (m_Jogtips == null) return false;
                else
                    return m_Jogtips.Count > 0;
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

        /// <summary>
        /// Reports the program-wide prgvar.IsMinovels flag for binding.
        /// </summary>
        public bool Minovels
        {
            get
            {
                return prgvar.IsMinovels;
            }
        }

        public string KeresSzoveg
        {
            get
            {
                return "Keresés a kilépés módra";
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
           
            if (System.Windows.MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The collection entry is removed only after JogtipMuv reports success, so a
                // failed delete leaves the grid unchanged.
                EditableJogtipRecord delrec = (EditableJogtipRecord)m_JogtipsView.CurrentItem;
                if (!dbclient.JogtipMuv(delrec.Record, (int)dbMuveletek.torles))
                {
                    System.Windows.MessageBox.Show("Hiba történt törlés közben!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                {
                    // Removing the item from the observable collection also updates the view; the
                    // notifications let VanJogtip bindings recheck the count.
                    m_Jogtips.Remove(delrec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("JogtipRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanJogtip"));
                    }
                }
            }
        }

        private void UjJogtipButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh wrapper is passed for a new entry, and UjJogtip marks it as new so that
            // JogtipPopup_Closed appends it to the list.
            JogtipPopup newwindow = new JogtipPopup(dbclient, new EditableJogtipRecord(dbclient));
            newwindow.Owner = Window.GetWindow(this);
            newwindow.WindowTitle = "Új jogcím megjelenés típus";
            newwindow.JogtipRecord.UjJogtip = true;
            newwindow.Closed += JogtipPopup_Closed;
            newwindow.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The existing wrapper is passed, so on a confirmed close the handler only refreshes
            // the view.
            JogtipPopup newwindow = new JogtipPopup(dbclient, (EditableJogtipRecord)m_JogtipsView.CurrentItem);
            newwindow.Owner = Window.GetWindow(this);
            newwindow.WindowTitle = "Jogcím megjelenés típus módosítás";
            newwindow.JogtipRecord.UjJogtip = false;
            newwindow.Closed += JogtipPopup_Closed;
            newwindow.ShowDialog();
        }

        void JogtipPopup_Closed(object sender, EventArgs e)
        {

            // Shared by the add and modify popups. It unsubscribes first, so each popup triggers
            // this handler once.
            JogtipPopup jogtipPopup = sender as JogtipPopup;
            if (jogtipPopup != null)
            {
                jogtipPopup.Closed -= JogtipPopup_Closed;

                // Only an explicit true result is merged; false or no result changes nothing.
                if ((jogtipPopup.DialogResult.HasValue) && (jogtipPopup.DialogResult.Value))
                {
                    if (jogtipPopup.JogtipRecord.UjJogtip)
                    {
                        // The popup's Record is wrapped anew and appended, and moving the current
                        // item to it selects the added row.
                        EditableJogtipRecord ujrek = new EditableJogtipRecord(dbclient, jogtipPopup.JogtipRecord.Record);

                        m_Jogtips.Add(ujrek);

                        this.JogtipRecords.MoveCurrentTo(ujrek);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("JogtipRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanJogtip"));
                        }
                    }
                    else
                    {
                        // A modified wrapper is already in the list, so Refresh only re-sorts and
                        // redraws it, placing a changed JogtipMegnev in order.
                        this.JogtipRecords.Refresh();

                    }

                }
            }
        }


        /// <summary>
        /// Case-insensitive prefix search in sorted order, where the first match becomes current.
        /// Example: for text "ab", the first two characters of each name are upper-cased and
        /// compared, so "ABC" and "abd" both match and the first one in sort order wins. A name
        /// shorter than the text is compared whole and cannot match. Empty text leaves the
        /// selection as it is.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresendo = (sender as System.Windows.Controls.TextBox).Text;
            if (keresendo == "") return;
            foreach (EditableJogtipRecord rec in this.JogtipRecords)
            {
                if (rec.JogtipMegnev.Substring(0, Math.Min(keresendo.Length, rec.JogtipMegnev.Length)).ToUpper() == keresendo.ToUpper())
                {
                    this.JogtipRecords.MoveCurrentTo(rec);
                    // Scrolls to the grid's SelectedItem, which the current-item move above has
                    // just changed.
                    JogtipListDataGrid.ScrollIntoView(JogtipListDataGrid.SelectedItem);
                    break;
                }
            }

        }

        /// <summary>
        /// Every wrapper is recreated, so the previous current row is found again by jogtip_kod
        /// rather than by object identity. A null aktrec or a code that is no longer present
        /// selects the first row.
        /// </summary>
        private void LoadDataToGrid(EditableJogtipRecord aktrec)
        {

            m_Jogtips.Clear();

            List<Jogtip> jogtipok = dbclient.GetAllJogtip();

            foreach (Jogtip jogtip in jogtipok)
            {
                EditableJogtipRecord rekord = new EditableJogtipRecord(dbclient, jogtip);
                m_Jogtips.Add(rekord);
            }
            // Assigning the view raises the JogtipRecords and VanJogtip notifications for the
            // reloaded list.
            this.JogtipRecords = ((CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(m_Jogtips));
            // The sort is applied before a row is chosen, so MoveCurrentToFirst picks the
            // alphabetically first JogtipMegnev.
            SetOrder();
            this.JogtipRecords.Refresh();

            if (aktrec == null)
                this.JogtipRecords.MoveCurrentToFirst();
            else
            {
                bool megvan = false;
                foreach (EditableJogtipRecord tmprow in this.JogtipRecords)
                {
                    if (tmprow.Record.jogtip_kod == aktrec.Record.jogtip_kod)
                    {
                        this.JogtipRecords.MoveCurrentTo(tmprow);
                        megvan = true;
                        break;
                    }
                }
                if (!megvan)
                    this.JogtipRecords.MoveCurrentToFirst();
            }

        }

        /// <summary>
        /// The list is cleared before the key is added, so repeated reloads never stack duplicate
        /// sort keys.
        /// </summary>
        private void SetOrder()
        {
            this.JogtipRecords.SortDescriptions.Clear();
            this.JogtipRecords.SortDescriptions.Add(new SortDescription("JogtipMegnev", ListSortDirection.Ascending));
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Remembers the current row so that the reload can select it again.
            EditableJogtipRecord aktrek = (EditableJogtipRecord)m_JogtipsView.CurrentItem;
            LoadDataToGrid(aktrek);
        }

        private void MegnezButton_Click(object sender, RoutedEventArgs e)
        {

            // Opens the popup for viewing only. No Closed handler is attached, so nothing is
            // merged back after the popup closes.
            JogtipPopup newwindow = new JogtipPopup(dbclient, (EditableJogtipRecord)m_JogtipsView.CurrentItem);
            newwindow.Owner = Window.GetWindow(this);
            newwindow.WindowTitle = "Jogcím megjelenés típus megtekintése";
            newwindow.JogtipRecord.UjJogtip = false;
            newwindow.ShowDialog();
        }
    }
}
