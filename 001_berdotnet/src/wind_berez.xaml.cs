/*
 * Lists EditableBerezRecord items sorted by BerezMegnev. New and changed items go through a modal
 * BerezPopup; deletion goes straight through dbclient. The Torolheto and Modosithat flags come
 * from the current item and are announced again on each selection change. Typing in the search box
 * jumps to the first name that starts with the typed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
 
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_berez.xaml
    /// </summary>
    public partial class wind_berez : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Cleared and refilled by LoadDataToGrid, and also changed directly after a dialog adds an
        /// item or a delete removes one.
        /// </summary>
        ObservableCollection<EditableBerezRecord> m_Berezs;
        private ICollectionView m_BerezsView = null;
        private berdataprovider dbclient = null;

        public wind_berez(berdataprovider DBClient)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Berezs = new ObservableCollection<EditableBerezRecord>();
            LoadDataToGrid(null);
        }

        public ICollectionView BerezRecords
        {
            get { return m_BerezsView; }
            set
            {
                m_BerezsView = value;
 
                // Announces the flags too, since they depend on the view and its current item.
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("BerezRecords")); PropertyChanged(this, new PropertyChangedEventArgs("VanBerez")); PropertyChanged(this, new PropertyChangedEventArgs("Torolheto")); }
            }
        }

        public bool VanBerez
        {
            get
            {
                if (m_Berezs == null) return false;
                else return m_Berezs.Count > 0;
            }
        }

        /// <summary>
        /// True only when a current item exists and its BerezHasznalt is not 1; e.g. 0 gives true,
        /// while 1 or an empty list gives false.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Berezs == null) return false;
                else
                {
                    if (m_Berezs.Count > 0)
                    {
                        if (m_BerezsView.CurrentItem != null)
                        {
                            if (((EditableBerezRecord)m_BerezsView.CurrentItem).BerezHasznalt == 1) return false;
                            else return true;
                        }
                        else { return false; }
                    }
                    else { return false; }
                }
            }
        }
        
        public string KeresSzoveg
        {
            get
            {
                return ("Keresés a bérezés módra");
            }
        }

        /// <summary>
        /// Stored with notification; the search handler reads the TextBox text directly instead.
        /// </summary>
        private string m_Keresett = string.Empty;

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

       
        
        private void UjBerezButton_Click(object sender, RoutedEventArgs e)
        {
            // Owner ties the dialog to the hosting window; ShowDialog blocks, and
            // BerezPopup_Closed processes the outcome.
            BerezPopup datablPopup = new BerezPopup(dbclient, new EditableBerezRecord(dbclient));
            datablPopup.Owner = Window.GetWindow(this);
            datablPopup.WindowTitle = "Új bérezés mód";
            datablPopup.BerezRecord.UjBerez = true;
            datablPopup.Closed += new EventHandler(BerezPopup_Closed);
            datablPopup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current grid object itself, so after the dialog the handler only needs to
            // refresh the view.
            BerezPopup datablPopup = new BerezPopup(dbclient, (EditableBerezRecord)m_BerezsView.CurrentItem);
            datablPopup.Owner = Window.GetWindow(this);
            datablPopup.WindowTitle = "Bérezés mód módosítás";
            datablPopup.BerezRecord.UjBerez = false;
            datablPopup.Closed += new EventHandler(BerezPopup_Closed);
            datablPopup.ShowDialog();

        }

        public bool Modosithat
        {
            get
            {
                // When prgvar.IsMinovels is set, every row can be edited; otherwise only codes of
                // 1000 and above can, so code 999 is locked and 1000 is open.
                if (prgvar.IsMinovels) return true;
                else if (m_BerezsView.CurrentItem != null)
                {
                    return ((EditableBerezRecord)m_BerezsView.CurrentItem).BerezKod >= 1000;
                }
                else
                { return false; }
            }
        }

        private void BerezPopup_Closed(object sender, EventArgs e)
        {

            // Get a reference to the dialog box.
            BerezPopup datablPopup = sender as BerezPopup;

            if (datablPopup != null)
            {
                // Unsubscribe from the Closed event.
                datablPopup.Closed -= new EventHandler(BerezPopup_Closed);

                // DialogResult is nullable; only an explicit true continues, and false or null
                // leaves the list as it was.
                if (datablPopup.DialogResult.HasValue && datablPopup.DialogResult.Value)
                {
                    if (datablPopup.BerezRecord.UjBerez)
                    {

                        // A new wrapper around the dialog's Record is appended, and the sorted
                        // view places it by name before it is made current.
                        EditableBerezRecord ebvm = new EditableBerezRecord(dbclient, datablPopup.BerezRecord.Record);
                        m_Berezs.Add(ebvm);
                        BerezRecords.MoveCurrentTo(ebvm);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BerezRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanBerez"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // Refresh re-sorts the view and re-reads the row that was edited in place.
                        BerezRecords.Refresh();
                    }
                }

            }

        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableBerezRecord berez = (EditableBerezRecord)m_BerezsView.CurrentItem;
                string szHiba = string.Empty;
                // Passes code 2; on success the item is removed locally without a reload.
                if (!dbclient.BerezMuv(berez.Record, 2,ref szHiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + szHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Berezs.Remove(berez);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("BerezRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanBerez"));
                    }
                }
            }
        }




        private void BerezListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes re-evaluate both flags that depend on the current item.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
            PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Case-insensitive prefix match: each name is cut to the typed length, e.g. "ab"
            // matches "Abc", but "abcd" does not match "Abc" because "ABC" differs from "ABCD".
            // The view is walked in sort order, so the first hit by name wins, and empty text does
            // nothing.
            string keres = (sender as TextBox).Text;
            if (keres != "")
            {
                foreach (EditableBerezRecord bv in BerezRecords)
                {
                    if (bv.BerezMegnev.Substring(0, Math.Min(keres.Length, bv.BerezMegnev.Length)).ToUpper() == keres.ToUpper())
                    {
                        BerezRecords.MoveCurrentTo(bv);
                        BerezListDataGrid.ScrollIntoView(BerezListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void SetOrder()
        {
            // Cleared first so that repeated loads do not stack the same sort.
            BerezRecords.SortDescriptions.Clear();
            BerezRecords.SortDescriptions.Add(new SortDescription("BerezMegnev", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Rebuilds every wrapper from GetAllBerez and finds the previous row again by berez_kod,
        /// because the old objects are discarded; if there is no match, the first row becomes
        /// current.
        /// </summary>
        private void LoadDataToGrid(EditableBerezRecord aktrec)
        {
            m_Berezs.Clear();
            List<Berez> lst = dbclient.GetAllBerez();
            foreach (Berez item in lst)
            {
                EditableBerezRecord ebr = new EditableBerezRecord(dbclient, item);
                m_Berezs.Add(ebr);
            }

            BerezRecords = CollectionViewSource.GetDefaultView(m_Berezs);
            SetOrder();
            BerezRecords.Refresh();

            if (aktrec == null) BerezRecords.MoveCurrentToFirst();
            else
            {
                bool vanilyen = false;
                foreach (EditableBerezRecord rec in BerezRecords)
                {
                    if (rec.Record.berez_kod == aktrec.Record.berez_kod)
                    {
                        BerezRecords.MoveCurrentTo(rec); vanilyen = true;
                        break;
                    }
                }
                if (!vanilyen) BerezRecords.MoveCurrentToFirst();
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Remembered so the reload can reselect it.
            EditableBerezRecord aktrec = (EditableBerezRecord)m_BerezsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }
     }
}
