/*
 * Lists each employee's pension-period check data from the data provider, sorted by name, and lets
 * the user search, edit, delete and reload. LoadDataToGrid refills one observable collection and
 * exposes its default view as DolgNyugRecords. The view's current item drives every action.
 * Editing builds an editable period record from the current row and opens a modal popup. Its
 * Closed handler copies the saved values back into the same row and asks the provider for a fresh
 * message. Deleting removes the stored period and the registration number in two separate provider
 * calls, then recomputes the message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace berdotnet
{
    public partial class NyugdijIdoszakEllenoriz : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        string m_WindowTitle = "";
        berdataprovider dbclient = null;
        /// <summary>
        /// Backing collection for the grid; it is cleared and refilled in place, never replaced.
        /// </summary>
        ObservableCollection<NyugdijasEllenorzoAdat> m_DolgNyugdijIdoszakok;
        ICollectionView m_DolgNyugView = null;
        /// <summary>
        /// Row being worked on, set by loading, editing and deleting; DolgNyugPopup_Closed writes
        /// into it, which works because ShowDialog is modal and the row cannot change while the
        /// popup is open.
        /// </summary>
        NyugdijasEllenorzoAdat aktrec;
        string m_KeresettDolgozo = string.Empty;
        
        public NyugdijIdoszakEllenoriz(berdataprovider DBClient)
        {
            InitializeComponent();

            this.DataContext = this;
            dbclient = DBClient;

            m_DolgNyugdijIdoszakok = new ObservableCollection<NyugdijasEllenorzoAdat>();

            LoadDataToGrid();
        }

        #region Methods

        private void SetOrder()
        {
            // Clearing first keeps repeated loads from FrissitButton from stacking a second
            // identical name sort.
            DolgNyugRecords.SortDescriptions.Clear();

            DolgNyugRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("DolgozoNev",
                System.ComponentModel.ListSortDirection.Ascending));
        }

        private void LoadDataToGrid()
        {
            m_DolgNyugdijIdoszakok.Clear();
 
            List<NyugdijasEllenorzoAdat> tmpList = dbclient.GetDolgNyugdijasEllenorzo();

            foreach (NyugdijasEllenorzoAdat item in tmpList)
            {
                m_DolgNyugdijIdoszakok.Add(item);
   
            }



            // Assigning through the property raises PropertyChanged, so the bindings re-read the
            // view after each load.
            DolgNyugRecords = CollectionViewSource.GetDefaultView(m_DolgNyugdijIdoszakok);
            SetOrder();


            DolgNyugRecords.Refresh();

            DolgNyugRecords.MoveCurrentToFirst();
            // The first row in name order becomes current; with an empty result CurrentItem, and
            // so aktrec, is null.
            aktrec = (NyugdijasEllenorzoAdat)m_DolgNyugView.CurrentItem;
        
        }


        #endregion

        
        #region Public properties
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public ICollectionView DolgNyugRecords
        {
            get
            {
                return m_DolgNyugView;
            }
            set
            {
                m_DolgNyugView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgNyugRecords"));
                }
            }
        }

        #endregion

        #region Event handlers

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public string KeresettDolgozo
        {
            get
            {
                return m_KeresettDolgozo;
            }
            set
            {
                m_KeresettDolgozo = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }

        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string tmpKeresettDolgozo = (sender as TextBox).Text;
             
            // Empty text leaves the current row where it is.
            if (tmpKeresettDolgozo != "")
            {

                foreach (NyugdijasEllenorzoAdat item in DolgNyugRecords)
                {
                    // Case-insensitive prefix match: typing "ko" cuts "Kovács" to "Ko", both
                    // become "KO" and match; text longer than the name, e.g. "Kovácsné", compares
                    // the whole name and fails.
                    if (item.DolgozoNev.Substring(0, Math.Min(tmpKeresettDolgozo.Length, item.DolgozoNev.Length)).ToUpper() == tmpKeresettDolgozo.ToUpper())
                    {
                        // The loop walks the sorted view, so the first name in alphabetical order
                        // that matches becomes current.
                        DolgNyugRecords.MoveCurrentTo(item);

                        // After moving the current item, the grid is scrolled to its selected
                        // item.
                        NyugdijasDataGrid.ScrollIntoView(NyugdijasDataGrid.SelectedItem);

                        break;
                    }
                }

            }
            
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // With no current row the button does nothing.
            if (m_DolgNyugView.CurrentItem != null)
            {
                aktrec = (NyugdijasEllenorzoAdat)m_DolgNyugView.CurrentItem;

                EditableDolgozoNyugdijidoszakRecord tmpDnyRec;

                // A null NyugId means no period is stored yet, so a new editable record is made
                // from the employee code alone.
                if (aktrec.NyugId == null)
                {
                    tmpDnyRec = new EditableDolgozoNyugdijidoszakRecord(dbclient,aktrec.DolgKod);
                }
                else
                {
                    // An existing period is rebuilt from the row's fields; the DateTime cast
                    // requires DnyNaptol to be set whenever NyugId is.
                    Dolgnyug tmpRec = new Dolgnyug();
                    tmpRec.dolg_kod = aktrec.DolgKod;
                    tmpRec.dny_id = (int)aktrec.NyugId;
                    tmpRec.dny_naptol = (DateTime)aktrec.DnyNaptol;
                    tmpRec.dny_napig = aktrec.DnyNapig;
                    tmpRec.dny_statusz = aktrec.NyugdijasStatusz;

                    tmpDnyRec = new EditableDolgozoNyugdijidoszakRecord(dbclient, tmpRec);
                }

                DolgNyugPopup tmpPopup = new DolgNyugPopup(dbclient,tmpDnyRec);

                tmpPopup.Owner = Window.GetWindow(this);
                tmpPopup.WindowTitle = "Nyugdíjas időszak módosítása";
                // Tells the popup whether it is creating a new period or changing an existing one.
                tmpPopup.DolgnyugRecord.UjDolgnyug = (aktrec.NyugId == null) ;
                // Subscribed before the modal ShowDialog call, so the handler runs as soon as the
                // popup closes.
                tmpPopup.Closed += new EventHandler(DolgNyugPopup_Closed);
                tmpPopup.ShowDialog();
            }
        }

        private void DolgNyugPopup_Closed(object sender, EventArgs e)
        {
            DolgNyugPopup tmpFilter = sender as DolgNyugPopup;

            if (tmpFilter != null)
            {
                // Unsubscribing keeps the closed popup from holding a reference back to this
                // window.
                tmpFilter.Closed -= new EventHandler(DolgNyugPopup_Closed);

                // Only an explicit true result updates the row; cancelling or closing otherwise
                // leaves the row as it was.
                if (tmpFilter.DialogResult.HasValue && tmpFilter.DialogResult.Value)
                {
                    
                    aktrec.NyugdijasStatusz = tmpFilter.DolgnyugRecord.NyugdijasStatusz;
                    // The id is taken from the popup's underlying record, so a newly stored period
                    // is linked to the row here.
                    aktrec.NyugId = tmpFilter.DolgnyugRecord.Record.dny_id;
                    aktrec.NyugTorzsSzam = tmpFilter.DolgnyugRecord.NyugTorzsSzam;
                    aktrec.DnyNaptol = tmpFilter.DolgnyugRecord.DnyNaptol;
                    aktrec.DnyNapig = tmpFilter.DolgnyugRecord.DnyNapig;
                    // The row's message is recomputed by the provider from the updated values.
                    aktrec.Uzenet = dbclient.NyugdijasIdoszakUzenet(aktrec);
                    
                     
                }

                
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgNyugView.CurrentItem != null)
            {

                MessageBoxResult tmpValasz = MessageBox.Show("Biztosan törölni szeretné a dolgozóhoz rögzített összes nyugdíjas adatot? ", "Kérdés", MessageBoxButton.OKCancel);

                if (tmpValasz == MessageBoxResult.OK)
                {
                    aktrec = (NyugdijasEllenorzoAdat)m_DolgNyugView.CurrentItem;

                    string tmpErrStr = string.Empty;


                    // Only a row with a stored period (id neither null nor 0) calls the provider;
                    // the row is reset to no period, status 0 with null dates and id, only if that
                    // delete reports success.
                    if (aktrec.NyugId != null && aktrec.NyugId != 0)
                    {
                        Dolgnyug tmpRec = new Dolgnyug();
                        tmpRec.dolg_kod = aktrec.DolgKod;
                        tmpRec.dny_id = (int)aktrec.NyugId;
                        tmpRec.dny_naptol = (DateTime)aktrec.DnyNaptol;
                        tmpRec.dny_napig = aktrec.DnyNapig;
                        tmpRec.dny_statusz = aktrec.NyugdijasStatusz;
                        
                        if (!dbclient.DolgNyugMuv(tmpRec, (short)DolgNyugMuvelet.Torol, ref tmpErrStr))
                        {
                            MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + tmpErrStr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                        
                        }
                        else
                        {
                            aktrec.NyugdijasStatusz = (short)0;
                            aktrec.DnyNaptol = null;
                            aktrec.DnyNapig = null;
                            aktrec.NyugId = null;
                        }
                    }

                    // This step is separate from the period delete and runs even when that delete
                    // failed; storing an empty string for the employee clears the registration
                    // number.
                    if (!string.IsNullOrWhiteSpace(aktrec.NyugTorzsSzam) )
                    {
                        if (!dbclient.NyugTorzsSzamTarol(aktrec.DolgKod, string.Empty, ref tmpErrStr))
                        {
                            MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + tmpErrStr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);

                        }
                        else
                        {
                            aktrec.NyugTorzsSzam = string.Empty;
                        }
                    }



                    // The message is recomputed whatever the outcome of the two steps above.
                    aktrec.Uzenet = dbclient.NyugdijasIdoszakUzenet(aktrec);
  
                }

            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads every row from the provider and makes the first row current again.
            LoadDataToGrid();
        }

        #endregion






    }
}
