/*
 * A WPF user control that shows a company record's list of Tol/Ig periods from its alternative
 * parameters in a grid, and lets the user add, edit and delete them. The constructor loads the
 * company record through the data provider and copies its periods into an observable collection.
 * It then exposes that collection's default view for binding. After a confirmed popup or a
 * confirmed delete, the period list in the record is rebuilt from the collection, serialized back
 * into the record and stored with BcegMuv.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace berdotnet.torzsek
{
    /// <summary>
    /// NemSzakkepz ablak
    /// </summary>
    public partial class wind_nemszakkepz : UserControl, INotifyPropertyChanged
    {
        private ICollectionView m_NemSzakkepzView = null;
        private ObservableCollection<NemKellSzakkepzesiAdat> m_NemSzakkepzs;
        /// <summary>
        /// Holds 0 when no company record existed at load and 1 otherwise. It is passed to BcegMuv
        /// as the operation mode and is set to 1 after each successful save.
        /// </summary>
        private short m_ujadat = 0;
        private berdataprovider dbclient = null;


        /// <summary>
        /// Editable wrapper around the loaded or newly created company record. Before every save,
        /// its CegAltpar.NemkellSzakkepzesi list is overwritten with the contents of
        /// m_NemSzakkepzs.
        /// </summary>
        private EditableBcegRecord m_BcegRecord;
        

        /// <summary>
        /// NemSzakkepz adatablak ctor.
        /// </summary>
        public wind_nemszakkepz(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            this.dbclient = DBClient;
            m_NemSzakkepzs = new ObservableCollection<NemKellSzakkepzesiAdat>();
            LoadDataToGrid();
        }


        /// <summary>
        /// ICollectionView típusú, a képzések aktuális listája.
        /// </summary>
        public ICollectionView NemSzakkepzRecords
        {
            get { return m_NemSzakkepzView; }
            // Both names are raised because VanNemSzakk has no notification of its own and depends
            // on the same collection.
            set
            {
                m_NemSzakkepzView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NemSzakkepzRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNemSzakk"));
                }
            }
        }


        /// <summary>
        /// True only when at least one period is in the collection. Bindings learn of changes only
        /// through the events raised together with NemSzakkepzRecords.
        /// </summary>
        public bool VanNemSzakk
        {
            get { if (m_NemSzakkepzs == null) return false;
                else return m_NemSzakkepzs.Count > 0;
            }
        }

        private void LoadDataToGrid()
        {
            // Clearing first keeps a repeated load from duplicating rows.
            m_NemSzakkepzs.Clear();
            Bceg record = dbclient.GetBcegAdat();
            // With no stored record, an empty wrapper is built and the mode stays 0.
            if (record == null)
            {
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = 0;
            }
            else
            {
                
                m_BcegRecord = new EditableBcegRecord(dbclient, record);
                m_ujadat = 1;
            }
            // Copies each Tol/Ig pair into a new object, so the grid items are separate instances
            // from the record's list until the first save replaces that list with them.
            foreach (var item in m_BcegRecord.CegAltpar.NemkellSzakkepzesi)
            {
                var idoszak = new NemKellSzakkepzesiAdat()
                {
                    NemSzakkepz_Tol = item.NemSzakkepz_Tol,
                    NemSzakkepz_Ig = item.NemSzakkepz_Ig,
                   
                };

                m_NemSzakkepzs.Add(idoszak);
            }

            // The default view is shared by everything bound to this collection. Selecting the
            // first row gives the modify and delete buttons a current item; with no rows the
            // current item is null.
            NemSzakkepzRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_NemSzakkepzs);
            NemSzakkepzRecords.Refresh();

            NemSzakkepzRecords.MoveCurrentToFirst();
        }


        /// <summary>
        /// NemSzakkepz új adat gombra kattintás eseménykezelő
        /// </summary>
        private void UjButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh empty period is passed and UjIntervall is set to true, so the closed handler
            // appends the result instead of refreshing.
            var NemSzakkepzPopup = new NemkellSzakkepzPopup(dbclient,new NemKellSzakkepzesiAdat());
            NemSzakkepzPopup.Owner = Window.GetWindow(this);
            NemSzakkepzPopup.WindowTitle = "Nem kell szakképzési hozzájárulást fizetni";
            NemSzakkepzPopup.UjIntervall = true;
            NemSzakkepzPopup.Closed += SzakkepzPopup_Closed;
            NemSzakkepzPopup.ShowDialog();
        }

        /// <summary>
        /// NemSzakkepz módosítás gombra kattintás eseménykezelő
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
           


            // The selected instance itself is handed to the popup, so edits made there change the
            // grid item directly and show after the Refresh in the closed handler.
            var NemSzakkepzPopup = new NemkellSzakkepzPopup(dbclient,(NemKellSzakkepzesiAdat)m_NemSzakkepzView.CurrentItem);
            NemSzakkepzPopup.Owner = Window.GetWindow(this);
            NemSzakkepzPopup.WindowTitle = "Nem kell szakképzési hozzájárulást fizetni";
            NemSzakkepzPopup.UjIntervall = false;
            NemSzakkepzPopup.Closed += SzakkepzPopup_Closed;
            NemSzakkepzPopup.ShowDialog();

        }

        /// <summary>
        ///NemSzakkepz popup ablak Close event eseménykezelője.
        /// </summary>
        private void SzakkepzPopup_Closed(object sender, EventArgs e)
        {
            var NemSzakkepzPopup = sender as NemkellSzakkepzPopup;
            if (NemSzakkepzPopup != null)
            {
                // Detaching here releases this control's reference from the closed popup.
                NemSzakkepzPopup.Closed -= SzakkepzPopup_Closed;
                // DialogResult is nullable, so only an explicit true leads to a save; any other
                // close skips the store step.
                if (NemSzakkepzPopup.DialogResult.HasValue && NemSzakkepzPopup.DialogResult.Value)
                {
                    string message;
                    if (NemSzakkepzPopup.UjIntervall)
                    {
                        var newRecord = NemSzakkepzPopup.NemkellSzakkepzesiRecord;
                       
                        m_NemSzakkepzs.Add(newRecord);
                        // Selects the added row so it is current for a following edit or delete.
                        NemSzakkepzRecords.MoveCurrentTo(newRecord);
                    }
                    else
                    {
                        NemSzakkepzRecords.Refresh();
                       
                    }

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("NemSzakkepzRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanNemSzakk"));
                    }
                    // After this rebuild, the record's list holds the same instances as the grid.
                    m_BcegRecord.CegAltpar.NemkellSzakkepzesi.Clear();
                    foreach(NemKellSzakkepzesiAdat na in m_NemSzakkepzs)
                    {
                        m_BcegRecord.CegAltpar.NemkellSzakkepzesi.Add(na);

                    }
                    // The alternative parameters are stored as serialized text in cegaltpar, so
                    // they must be re-serialized after every list change.
                    m_BcegRecord.Record.cegaltpar = dbclient.CegAltParameterXmlbe(m_BcegRecord.CegAltpar);
                    message = string.Empty;
                    if (!dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref message))
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + message, "Hiba",
                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                        // On failure the collection keeps the added or edited period, while
                        // m_ujadat stays unchanged.
                        return;
                    }
                    else
                        m_ujadat = 1; //utána biztos mindenképp muvelettel kell elvegeztetni.

                }
            }
        }

        /// <summary>
        /// NemSzakkepz törlés gombra kattintás eseménykezelő
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                var record = (NemKellSzakkepzesiAdat)m_NemSzakkepzView.CurrentItem;
                
                string message = string.Empty;
                // The row is removed before saving, so it stays gone from the grid even if BcegMuv
                // fails.
                m_NemSzakkepzs.Remove(record);
                m_BcegRecord.CegAltpar.NemkellSzakkepzesi.Clear();
                foreach (NemKellSzakkepzesiAdat na in m_NemSzakkepzs)
                {
                    m_BcegRecord.CegAltpar.NemkellSzakkepzesi.Add(na);
                }
                m_BcegRecord.Record.cegaltpar = dbclient.CegAltParameterXmlbe(m_BcegRecord.CegAltpar);
                if (!dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref message))
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + message, "Hiba",
                                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                    m_ujadat = 1; //utána biztos mindenképp muvelettel kell elvegeztetni.
               
                // These notifications are raised whether the save succeeded or not.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NemSzakkepzRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNemSzakk"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
