/*
 * Shows site records from the data provider in a grid and lets the user add, edit, delete, search
 * and reload them. Each record is wrapped in an EditableTelephelyRecord and kept in one
 * ObservableCollection, and that collection's default view is exposed as TRecords for binding. The
 * view's current item is what edit, delete, search and reload act on. Add and edit open a modal
 * TelephelyPopup, and its Closed handler merges the result back into the list. Bound UI stays in
 * step because the control is its own DataContext and raises change notices for TRecords and
 * VanTelephely after every list change.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows;
using System.Windows.Documents;

namespace berdotnet
{
    public partial class wind_telephely : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// LoadDataToGrid clears and refills this same instance rather than replacing it, so every
        /// handler works against one list.
        /// </summary>
        private ObservableCollection<EditableTelephelyRecord> m_Telephelys;
        // The data view.
        private ICollectionView m_TelephelysView = null;
        /// <summary>
        /// Set once in the constructor; every load, in-use check and delete goes through it.
        /// </summary>
        private berdataprovider dbclient = null;
        private string m_Keresett = string.Empty;



        public wind_telephely(berdataprovider DBClient)
        {
            // Required to initialize variables
            InitializeComponent();
            
            // Lets the XAML bind straight to TRecords, VanTelephely, Keresett and KeresSzoveg on
            // this control.
            this.DataContext = this;
            dbclient = DBClient;
            m_Telephelys = new ObservableCollection<EditableTelephelyRecord>();

            // The collection must exist before this call because LoadDataToGrid clears it first;
            // null means select the first row.
            LoadDataToGrid(null);
        }




        /// <summary>
        /// The setter also announces VanTelephely, because a new view can change whether any row
        /// exists.
        /// </summary>
        public ICollectionView TRecords
        {
            get
            {
                return m_TelephelysView;
            }
            set
            {
                m_TelephelysView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanTelephely"));
                }
            }
        }

        /// <summary>
        /// A derived value with no setter, so code that adds or removes records must raise its
        /// change notice itself.
        /// </summary>
        public bool VanTelephely 
        {
            get 
            {
                if (m_Telephelys == null) return false;
                else return m_Telephelys.Count > 0;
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

        public string KeresSzoveg { get { return "Keresés a telephely nevére"; } }


        private void UjTelephelyButton_Click(object sender, RoutedEventArgs e)
        {
            TelephelyPopup popup = new TelephelyPopup(dbclient, new EditableTelephelyRecord(dbclient));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új telephely";
            
            // True routes the result to the add branch of TelephelyPopup_Closed.
            popup.TelephelyRecord.UjTelephely = true;
            popup.Closed += new EventHandler(TelephelyPopup_Closed);
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the listed object itself, so edits made in the popup land on the row; with no
            // current row the cast yields null and is passed on unchanged.
            TelephelyPopup popup = new TelephelyPopup(dbclient, (EditableTelephelyRecord)m_TelephelysView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Telephely módosítása";
            popup.TelephelyRecord.UjTelephely = false;

            popup.Closed += new EventHandler(TelephelyPopup_Closed);
            popup.ShowDialog();
        }

        private void TelephelyPopup_Closed(object sender, EventArgs e)
        {
            TelephelyPopup popup = sender as TelephelyPopup;
            if (popup != null)
            {
                // disconnecting the Closed event listener
                popup.Closed -= TelephelyPopup_Closed;

                // A null or false DialogResult, as on cancel, leaves the list untouched.
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {

                    if (popup.TelephelyRecord.UjTelephely)
                    {
                        // Wraps the popup's Record in a fresh object instead of adding the popup's
                        // own record.
                        EditableTelephelyRecord trec = new EditableTelephelyRecord(dbclient, popup.TelephelyRecord.Record);
                        // a dataContext-be kerülő objektum EditableTelephelyRecord-ból legyen
                        m_Telephelys.Add(trec);
                        TRecords.MoveCurrentTo(trec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("TRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanTelephely"));
                        }
                    }
                    else
                    {
                        // The edited object is already in the list, so a refresh is enough to
                        // redraw it.
                        TRecords.Refresh();
                    }
                   
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {

                EditableTelephelyRecord m_trec = (EditableTelephelyRecord)m_TelephelysView.CurrentItem;
               
                // The in-use check comes first, so a site reported as used is never passed to the
                // delete call.
                if (dbclient.TelephelyHasznalt(m_trec.TelephelyId))
                {
                    MessageBox.Show("A telephely nem törölhető mert már használva volt a dolgozók munkavégzés helyének meghatározásakor!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    string errstring = string.Empty;
                    // A nonzero result counts as failure, and the provider fills errstring; the
                    // list is left as it was.
                    if (dbclient.TelephelyMuv(m_trec.Record, 2, ref errstring) != 0)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // Removed locally only after the provider call succeeds, so grid and
                        // database stay aligned.
                        m_Telephelys.Remove(m_trec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("TRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanTelephely"));
                        }
                    }
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Case-insensitive prefix search: "bud" against "Budapest" compares "BUD" with "BUD"
            // and selects it, while a name "Bu" gives "BU" and fails. The first match in view
            // order wins, and empty text keeps the current selection.
            string keresett = (sender as TextBox).Text;
            if (keresett != "")
            {
                foreach (EditableTelephelyRecord mrec in TRecords)
                {

                    if (mrec.TelephelyNev.Substring(0, Math.Min(keresett.Length, mrec.TelephelyNev.Length)).ToUpper() == keresett.ToUpper())
                    {
                        TRecords.MoveCurrentTo(mrec);
                        TelephelyListDataGrid.ScrollIntoView(TelephelyListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every wrapper from the provider, so aktrec is matched by TelephelyId rather
        /// than by reference, since the old object is no longer in the list.
        /// </summary>
        private void LoadDataToGrid(EditableTelephelyRecord aktrec)
        {
            m_Telephelys.Clear();

            System.Collections.Generic.List<Telephely> recs = dbclient.GetAllTelephely();
            foreach (Telephely rec in recs)
            {
                EditableTelephelyRecord mrec = new EditableTelephelyRecord(dbclient, rec);
                m_Telephelys.Add(mrec);
            }
            // Assigning through the property raises the TRecords and VanTelephely notices.
            TRecords = CollectionViewSource.GetDefaultView(m_Telephelys);

            TRecords.Refresh();
            if (aktrec == null) TRecords.MoveCurrentToFirst();
            else
            {
                bool megtalalva = false;
                foreach (EditableTelephelyRecord mrec in TRecords)
                {
                    if (mrec.TelephelyId == aktrec.TelephelyId)
                    {
                        TRecords.MoveCurrentTo(mrec);
                        megtalalva = true;
                        break;
                    }
                }

                // If the previously selected site is gone after reload, selection falls back to
                // the first row.
                if (!megtalalva)
                    TRecords.MoveCurrentToFirst();
            }
        }
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current item is captured before LoadDataToGrid clears the collection.
            EditableTelephelyRecord aktrec = (EditableTelephelyRecord)m_TelephelysView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

    }
}
