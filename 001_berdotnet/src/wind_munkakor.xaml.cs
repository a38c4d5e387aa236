/*
 * Shows records from dbclient.GetAllMunkakor as a searchable WPF user control that is its own
 * DataContext. Each record is wrapped as an EditableMunkakorRecord in an observable collection and
 * shown through that collection's default view. The sort key comes from Sorrend, chosen from the
 * static Sorrendek list: 0 sorts by MunkakorMegnev and 1 by MunkakorKod. The same value picks the
 * field the search box matches against and the prompt in KeresSzoveg. New and edited records go
 * through a modal MunkakorPopup. Deletion calls MunkakorMuv with 2, and the refresh button reloads
 * the data while keeping the current row by MunkakorKod.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace berdotnet
{
    public partial class wind_munkakor : UserControl, INotifyPropertyChanged
    {
        #region private

        /// <summary>
        /// Created in the constructor and rebuilt in place by LoadDataToGrid, so the default view
        /// stays tied to the same collection.
        /// </summary>
        private ObservableCollection<EditableMunkakorRecord> m_Munkakors;
        private ICollectionView m_MunkakorsView = null;

        #endregion
        #region public

        /// <summary>
        /// MunkakorsView
        /// </summary>
        public ICollectionView MunkakorRecords
        {
            get { return m_MunkakorsView; }
            set
            {
                // VanMunkakor and Torolheto depend on the collection and this view, so they are
                // raised together with it.
                m_MunkakorsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkakorRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanMunkakor"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }
        /// <summary>
        /// Minovels
        /// </summary>
        public Visibility Minovels
        {
            get
            {
                // Gives a Visibility so the XAML can bind it directly, showing or collapsing
                // elements from the global prgvar flag.
                if (prgvar.IsMinovels) return Visibility.Visible;
                else return Visibility.Collapsed;

            }
        }

        /// <summary>
        /// VanMunkakor
        /// </summary>
        public bool VanMunkakor
        {
            get
            {
                if (m_Munkakors == null) return false;
                return m_Munkakors.Count > 0;
            }
        }

        public bool Torolheto
        {
            get
            {
                // True whenever the list is not empty and the view has a current item; no
                // per-record condition is checked.
                if (m_Munkakors == null) return false;
                if (m_Munkakors.Count > 0)
                {
                    if (m_MunkakorsView.CurrentItem != null)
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
        /// One static list shared by every instance; its Kod values 0 and 1 are the values that
        /// SetOrder, KeresSzoveg and KeresTextBox_TextChanged switch on.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
            {
                new KodTablaClass
                {
                    Kod = 0,
                    Nev = "Megnevezés"
                },
                new KodTablaClass
                {
                    Kod = 1,
                    Nev = "Munkaköri besorolás kódja"
                }
            };
        /// <summary>
        /// Starts at 0, so the first load sorts by MunkakorMegnev.
        /// </summary>
        private short m_Sorrend = 0;

        /// <summary>
        /// Sorrend
        /// </summary>
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                // Only stores and notifies; the view is re-sorted when
                // sorrendCombo_SelectionChanged calls SetOrder, which reads m_Sorrend. KeresSzoveg
                // is raised because its text depends on the value.
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// Sorrendek
        /// </summary>
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
            }
        }


        private string m_Keresett = string.Empty;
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
                // Any value other than 0 or 1 gives an empty prompt.
                switch (m_Sorrend)
                {
                    case 0:
                        {
                            return "Keresés a munkaköri besorolás megnevezésére";
                        }
                    case 1:
                        {
                            return "Keresés munkaköri besorolás kódra";
                        }
                }
                return "";
            }
        }



        #endregion
        #region ctor

        /// <summary>
        /// Munkakors
        /// </summary>
        /// <param name="DBClient"></param>
        public wind_munkakor(berdataprovider DBClient)
        {
            // dbclient and the collection must exist before LoadDataToGrid, which clears the
            // collection and queries dbclient.
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_Munkakors = new ObservableCollection<EditableMunkakorRecord>();
            LoadDataToGrid(null);
        }

        #endregion
        #region methods
        /// <summary>
        /// Rebuilds the collection from the database, sorts it, and restores the current row by
        /// MunkakorKod; with a null or missing aktrec it moves to the first row, and with an empty
        /// list there is no current item.
        /// </summary>
        private void LoadDataToGrid(EditableMunkakorRecord aktrec)
        {
            m_Munkakors.Clear();
            List<Munkakor> records = dbclient.GetAllMunkakor();
            foreach (Munkakor record in records)
            {
                EditableMunkakorRecord editRecord = new EditableMunkakorRecord(dbclient, record);
                m_Munkakors.Add(editRecord);
            }
            // Assigned through the property so its change notifications fire on every load.
            MunkakorRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Munkakors);
            SetOrder();
            MunkakorRecords.Refresh();
            if (aktrec == null) MunkakorRecords.MoveCurrentToFirst();
            else
            {
                bool vanilyen = false;
                foreach (EditableMunkakorRecord item in MunkakorRecords)
                {
                    if (item.MunkakorKod == aktrec.MunkakorKod)
                    {
                        MunkakorRecords.MoveCurrentTo(item);
                        vanilyen = true;
                        break;
                    }
                }
                if (!vanilyen) MunkakorRecords.MoveCurrentToFirst();
            }

        }

        private void SetOrder()
        {
            // Any other value leaves the existing sort descriptions in place.
            switch (m_Sorrend)
            {
                case 0:
                    {
                        MunkakorRecords.SortDescriptions.Clear();
                        MunkakorRecords.SortDescriptions.Add(new SortDescription("MunkakorMegnev", ListSortDirection.Ascending));
                        break;
                    }
                case 1:
                    {
                        MunkakorRecords.SortDescriptions.Clear();
                        MunkakorRecords.SortDescriptions.Add(new SortDescription("MunkakorKod", ListSortDirection.Ascending));
                        break;
                    }
            }
        }
        #endregion
        #region eventhandlers
        private void MunkakorListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Torolheto follows the current item, so it is raised on every grid selection change.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }
        /// <summary>
        /// UjMunkakorButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UjMunkakorButton_Click(object sender, RoutedEventArgs e)
        {
            // új rekord
            MunkakorPopup win = new MunkakorPopup(dbclient, new EditableMunkakorRecord(dbclient));
            // The modal popup is owned by the hosting window; ShowDialog returns after
            // MunkakorPopup_Closed has run.
            win.Owner = Window.GetWindow(this);
            win.WindowTitle = "Új munkaköri besorolás";
            // Tells MunkakorPopup_Closed to add a new row rather than refresh.
            win.MunkakorRecord.UjMunkakor = true;
            win.Closed += MunkakorPopup_Closed;
            win.ShowDialog();
        }


        /// <summary>
        /// ModositButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // szerkesztés
            if (m_MunkakorsView.CurrentItem != null)
            {
                MunkakorPopup win = new MunkakorPopup(dbclient, (EditableMunkakorRecord)m_MunkakorsView.CurrentItem);
                win.Owner = Window.GetWindow(this);
                win.WindowTitle = "Munkaköri besorolás módosítása";
                win.MunkakorRecord.UjMunkakor = false;
                win.Closed += MunkakorPopup_Closed;
                win.ShowDialog();
            }
        }

        /// <summary>
        /// MunkakorPopup_Closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MunkakorPopup_Closed(object sender, EventArgs e)
        {
            // Acts only when the dialog ended with DialogResult true. A new record is wrapped from
            // the popup's Record, added and made current; an edited one is already in the
            // collection, so the view is only refreshed to re-sort it.
            MunkakorPopup Munkakor = sender as MunkakorPopup;

            if (Munkakor != null)
            {
                // Unsubscribes so the closed popup is not kept referenced through this handler.
                Munkakor.Closed -= MunkakorPopup_Closed;

                if (Munkakor.DialogResult.HasValue && Munkakor.DialogResult.Value)
                {
                    if (Munkakor.MunkakorRecord.UjMunkakor)
                    {
                        EditableMunkakorRecord MunkakorRecord = new EditableMunkakorRecord(dbclient, Munkakor.MunkakorRecord.Record);
                        m_Munkakors.Add(MunkakorRecord);
                        MunkakorRecords.MoveCurrentTo(MunkakorRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("MunkakorRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanMunkakor"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        MunkakorRecords.Refresh();
                    }
                }

            }
        }


        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Guards against deleting with no current row before asking for confirmation.
            if (m_MunkakorsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableMunkakorRecord aktrec = (EditableMunkakorRecord)m_MunkakorsView.CurrentItem;
                    string errmess = string.Empty;
                    // Passes 2 with the current record; on a false result errmess is shown and the
                    // collection is left as it is.
                    if (!dbclient.MunkakorMuv(aktrec.Record, 2, ref errmess))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine +
                              errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // az adatbázis objektumot ki kell venni a gyűjteményből
                        m_Munkakors.Remove(aktrec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("MunkakorRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanMunkakor"));
                        }
                    }
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text does nothing; otherwise the field searched follows the current sort
            // order, so the first match is also the first in display order.
            string Keres = (sender as TextBox).Text;
            if (Keres != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        {
                            foreach (EditableMunkakorRecord item in MunkakorRecords)
                            {
                                // Case-insensitive prefix test on the name: the first min(text
                                // length, name length) characters are compared in upper case, so a
                                // name shorter than the text never matches.
                                if (item.MunkakorMegnev.Substring(0, Math.Min(Keres.Length, item.MunkakorMegnev.Length)).ToUpper() == Keres.ToUpper())

                                {
                                    MunkakorRecords.MoveCurrentTo(item);
                                    MunkakorListDataGrid.ScrollIntoView(MunkakorListDataGrid.SelectedItem);
                                    // This break only leaves the foreach; the break below leaves
                                    // the switch.
                                    break;
                                }
                            }
                            break;
                        }
                    case 1:
                        {
                            foreach (EditableMunkakorRecord item in MunkakorRecords)
                            {
                                // Same prefix test on the code. For example, with codes "110" and
                                // "123" in order and text "12", "11" fails and "12" matches, so
                                // "123" becomes current.
                                if (item.MunkakorKod.Substring(0, Math.Min(Keres.Length, item.MunkakorKod.Length)).ToUpper() == Keres.ToUpper())

                                {
                                    MunkakorRecords.MoveCurrentTo(item);
                                    // Scrolls the grid to its SelectedItem after the view's
                                    // current item has moved.
                                    MunkakorListDataGrid.ScrollIntoView(MunkakorListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }

                }
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-applies the sort for the value now held in m_Sorrend.
            SetOrder();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Captured before the reload because LoadDataToGrid clears the collection; the row is
            // then found again by MunkakorKod.
            EditableMunkakorRecord aktrec = (EditableMunkakorRecord)m_MunkakorsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

        #endregion

        /// <summary>
        /// Set in the constructor body, which runs after this null initializer.
        /// </summary>
        berdataprovider dbclient = null;

        // Declare the PropertyChanged event
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
