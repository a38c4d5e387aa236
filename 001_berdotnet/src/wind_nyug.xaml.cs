/*
 * A WPF user control that lists private pension fund records, finds one by name prefix, opens a
 * modal NyugPopup to add or edit a record, and deletes the current record through the data
 * provider. The provider passed to the constructor fills m_Nyugs, an observable collection of
 * EditableNyugdijPenztarRecord wrappers. The grid works through that collection's default view,
 * sorted by NyugNev. Edit, refresh and delete act on the view's current item, which search and
 * reload move. When rows are added, removed or reloaded, change notices for NyugRecords and
 * VanNyug keep the bindings in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_nyug : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Created once and then only cleared and refilled, so the default view taken from it stays
        /// the same object.
        /// </summary>
        private ObservableCollection<EditableNyugdijPenztarRecord> m_Nyugs;
        private ICollectionView m_NyugsView = null;
        private string m_Keresett = string.Empty;
        private berdataprovider dbclient = null;

        #region Constructor
        public wind_nyug(berdataprovider DBClient)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
            dbclient = DBClient;
            // Created before the first load, since LoadDataToGrid begins by clearing it and needs
            // dbclient already set.
            m_Nyugs = new ObservableCollection<EditableNyugdijPenztarRecord>();
            LoadDataToGrid(null); 
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting it also announces VanNyug, because a new load may change the row count. When no
        /// one is listening yet, as during construction, nothing is raised.
        /// </summary>
        public ICollectionView NyugRecords
        {
            get { return m_NyugsView; }
            set
            {
                m_NyugsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NyugRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNyug"));
                }
            }
        }

        /// <summary>
        /// True only when at least one record is loaded. It has no notice of its own and is
        /// re-announced wherever rows are added, removed or reloaded.
        /// </summary>
        public bool VanNyug
        {
            get
            {
                if (m_Nyugs == null) return false;
                return m_Nyugs.Count > 0;
            }
        }

        /// <summary>
        /// Új and Töröl are shown only when prgvar.IsMinovels holds. Módosít is always shown.
        /// </summary>
        public Visibility Minovels
        {
            // Read from the global flag on each get. No change notice is raised for it, so a
            // change in the flag shows only when a binding reads it again.
            get
            {
                if (prgvar.IsMinovels)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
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
                return "Keresés a magánnyugdíjpénztár nevére";
            }
        }
        #endregion


        /// <summary>
        /// Rebuilds the list from the provider and tries to keep aktrec current, matching by
        /// nyug_hivkod rather than by reference because every row is a fresh wrapper. With null, or
        /// when the code is no longer found, the first row in sort order becomes current.
        /// </summary>
        private void LoadDataToGrid(EditableNyugdijPenztarRecord aktrec)
        {
            m_Nyugs.Clear();

            List<Nyug> ny = dbclient.GetAllNyug(); 

            foreach (Nyug nyug in ny)
            {
                EditableNyugdijPenztarRecord erec = new EditableNyugdijPenztarRecord(dbclient, nyug);
                m_Nyugs.Add(erec);
            }
            // GetDefaultView returns the one default view WPF keeps for this collection, so each
            // reload hands back the same view; the setter still raises the change notices.
            NyugRecords = CollectionViewSource.GetDefaultView(m_Nyugs);
            SetOrder();
            NyugRecords.Refresh();
            if (aktrec == null) NyugRecords.MoveCurrentToFirst();
            else
            {
                bool tal = false;
                foreach (EditableNyugdijPenztarRecord rec in NyugRecords)
                {
                    if (rec.Record.nyug_hivkod == aktrec.Record.nyug_hivkod)
                    {
                        NyugRecords.MoveCurrentTo(rec);
                        tal = true;
                        break;
                    }
                }
                if (!tal) NyugRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Clears first so repeated loads do not stack duplicate sort keys on the shared view.
        /// </summary>
        private void SetOrder()
        {
            NyugRecords.SortDescriptions.Clear();
            NyugRecords.SortDescriptions.Add(new SortDescription("NyugNev", ListSortDirection.Ascending));
        }


        private void UjNyugButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh, empty record goes to the popup, and UjNyug marks it as new so
            // NyugPopup_Closed adds it to the list rather than only refreshing.
            NyugPopup bpp = new NyugPopup(dbclient, new EditableNyugdijPenztarRecord(dbclient));
            bpp.Owner = Window.GetWindow(this);
            bpp.WindowTitle = "Új magánnyugdíjpénztár";
            bpp.NyugRecord.UjNyug = true;

            // Subscribed per popup and removed again in the handler, so each closed window lets go
            // of this control.
            bpp.Closed += NyugPopup_Closed;
            bpp.ShowDialog();
        }

        private void NyugPopup_Closed(object sender, EventArgs e)
        {
            NyugPopup bpp = sender as NyugPopup;
            if (bpp != null)
            {
                bpp.Closed -= NyugPopup_Closed;
                // Only an explicit true result counts; a false or null result leaves the list
                // untouched.
                if (bpp.DialogResult.HasValue && bpp.DialogResult.Value == true)
                {
                    if (bpp.NyugRecord.UjNyug)
                    {
                        // The popup's Record is wrapped anew and added to m_Nyugs. The sorted view
                        // places it by NyugNev without a reload, and it then becomes current.
                        EditableNyugdijPenztarRecord anyug = new EditableNyugdijPenztarRecord(dbclient, bpp.NyugRecord.Record);
                        m_Nyugs.Add(anyug);
                        NyugRecords.MoveCurrentTo(anyug);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("NyugRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanNyug"));
                        }
                    }
                    else
                    {
                        // An edited record is already in the list, so Refresh only re-sorts the
                        // view in case its name changed.
                        NyugRecords.Refresh();
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The current row itself is passed, so the popup works on the same wrapper the grid
            // shows.
            NyugPopup bpp = new NyugPopup(dbclient, (EditableNyugdijPenztarRecord)m_NyugsView.CurrentItem);
            bpp.Owner = Window.GetWindow(this);
            bpp.WindowTitle = "Magánnyugdíjpénztár adatainak módosítása";
            bpp.NyugRecord.UjNyug = false;

            bpp.Closed += NyugPopup_Closed;
            bpp.ShowDialog();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Case-insensitive prefix search: input "ab" matches "Abc" because Substring(0, 2)
            // gives "Ab". With a shorter name such as "A", only Substring(0, 1) = "A" is compared
            // with "AB", so there is no match. The first hit in sorted order becomes current, and
            // empty input keeps the current row.
            string bevitt = (sender as TextBox).Text;
            if (bevitt != "")
            {
                foreach (EditableNyugdijPenztarRecord rec in NyugRecords)
                {
                    if (rec.NyugNev.Substring(0, Math.Min(bevitt.Length, rec.NyugNev.Length)).ToUpper() == bevitt.ToUpper())
                    {
                        NyugRecords.MoveCurrentTo(rec);
                        NyugListDataGrid.ScrollIntoView(NyugListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is remembered before the reload so LoadDataToGrid can select it
            // again.
            EditableNyugdijPenztarRecord aktrec = (EditableNyugdijPenztarRecord)m_NyugsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The provider is called first, and the wrapper leaves m_Nyugs only after the
                // provider reports success.
                EditableNyugdijPenztarRecord nyugrec = (EditableNyugdijPenztarRecord)m_NyugsView.CurrentItem;

                string hiba = string.Empty;
                // Operation code 2 is used here for delete. On failure, hiba carries the message
                // shown to the user, and the row stays in the list.
                if (!dbclient.NyugMuv(nyugrec.Record, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }


                // Removing from the collection updates the view; VanNyug is re-announced because
                // the list may now be empty.
                m_Nyugs.Remove(nyugrec);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NyugRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNyug"));
                }
            }
        }
        
    }
}
