/*
 * Shows BDevizaTip records and, for the one currently selected, its BSzfejArfolyam records. Each
 * list is held in an ObservableCollection of editable wrappers and exposed through its default
 * collection view. LoadDataToGrid fills the BDevizaTip list and then calls LoadDataToArfolyamGrid
 * for the current record's DevrovNev; selecting another row repeats that second load. New and
 * modified entries go through DevizaPopup or ArfolyamPopup dialogs, whose Closed handlers update
 * the collections, while deletions call the provider directly. A BDevizaTip is not deleted while
 * the provider reports BSzfejArfolyam records for it, and a BSzfejArfolyam cannot be changed or
 * deleted once SzfejDatumExists returns true for its FejDatum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
namespace berdotnet
{
    public partial class wind_devarfolyam : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Records for the upper grid; their count drives VanDeviza.
        /// </summary>
        private ObservableCollection<EditableBDevizaTipRecord> m_Devizas;
        /// <summary>
        /// Holds only the records of the currently selected DevrovNev; it is cleared and refilled
        /// on every selection change, so it never mixes DevrovNev values.
        /// </summary>
        private ObservableCollection<EditableBSzfejArfolyamRecord> m_Arfolyams;

        public event PropertyChangedEventHandler PropertyChanged;


        private berdataprovider dbclient = null;
        private ICollectionView m_DevizasView = null;
        private ICollectionView m_ArfolyamsView = null;

        public wind_devarfolyam(berdataprovider DBClient)
        {
            this.InitializeComponent();            
            // XAML bindings resolve against this control's own properties.
            this.DataContext = this;
            dbclient = DBClient;
            m_Devizas = new ObservableCollection<EditableBDevizaTipRecord>();            
            m_Arfolyams = new ObservableCollection<EditableBSzfejArfolyamRecord>();
            LoadDataToGrid(null);
        }           

        public ICollectionView DevizaRecords
        {
            get
            {
                return m_DevizasView;
            }
            set
            {
                m_DevizasView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("DevizaRecords"));
                    // VanDeviza and VanArfolyam depend only on collection counts, so each is
                    // raised together with its view property.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("VanDeviza"));
                }
            }
        }

        public ICollectionView ArfolyamRecords
        {
            get
            {
                return m_ArfolyamsView;
            }
            set
            {
                m_ArfolyamsView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("ArfolyamRecords"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("VanArfolyam"));
                }
            }
        }

        public bool VanDeviza
        {
            get
            {
                if (m_Devizas == null) return false;
                
                return m_Devizas.Count > 0;
            }
        }

        public bool VanArfolyam
        {
            get
            {
                if (m_Arfolyams == null) return false;

                return m_Arfolyams.Count > 0;
            }
        }

        /// <summary>
        /// Reloads the BDevizaTip list and makes current the record whose DevrovNev equals aktrec's
        /// (the first one on null or no match), then loads its BSzfejArfolyam records. This view
        /// has no sort, so rows keep the provider's order.
        /// </summary>
        private void LoadDataToGrid(EditableBDevizaTipRecord aktrec)
        {
            m_Devizas.Clear();
            List<BDevizaTip> devizak = dbclient.GetAllDevizaTip();
            foreach (BDevizaTip b in devizak)
            {
                EditableBDevizaTipRecord ecr = new EditableBDevizaTipRecord(dbclient,b);                                               
                m_Devizas.Add(ecr);
            }
            // GetDefaultView returns the same view for the same collection, so this mostly raises
            // notifications for the bindings.
            DevizaRecords = CollectionViewSource.GetDefaultView(m_Devizas);
            DevizaRecords.Refresh();
            if(aktrec == null)
                DevizaRecords.MoveCurrentToFirst();
            else
            {
                bool talalt = false;
                foreach (EditableBDevizaTipRecord ecr in DevizaRecords)
                {
                    if (ecr.DevrovNev == aktrec.DevrovNev)
                    {
                        DevizaRecords.MoveCurrentTo(ecr);
                        talalt = true;
                        break;
                    }
                }
                if (!talalt)
                    DevizaRecords.MoveCurrentToFirst();
            }
            // With an empty list nothing is current, and the lower list is not reloaded.
            EditableBDevizaTipRecord akt = (EditableBDevizaTipRecord)DevizaRecords.CurrentItem;
            if(akt != null)
            {
                LoadDataToArfolyamGrid(akt.DevrovNev);
            } 
        }
     
        /// <summary>
        /// Replaces the lower list with the provider's records for dev and makes the first one
        /// current. If dev has none, the list ends empty, VanArfolyam becomes false and nothing is
        /// current.
        /// </summary>
        private void LoadDataToArfolyamGrid(string dev)
        {
            m_Arfolyams.Clear();
            List<BSzfejArfolyam> arfolyamok = dbclient.GetAllArfolyamForDev(dev);            
            foreach (BSzfejArfolyam a in arfolyamok)
            {
                EditableBSzfejArfolyamRecord ecr = new EditableBSzfejArfolyamRecord(dbclient, a);                
                m_Arfolyams.Add(ecr);
            }
            ArfolyamRecords = CollectionViewSource.GetDefaultView(m_Arfolyams);            
            ArfolyamRecords.Refresh();
            ArfolyamRecords.MoveCurrentToFirst();
        }

        /// <summary>
        /// Reads the selection from the view's current item, so the lower list follows whichever
        /// record is current; when none is, the lower list stays as it was.
        /// </summary>
        private void DevizaDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EditableBDevizaTipRecord ecr = (EditableBDevizaTipRecord)m_DevizasView.CurrentItem;
            if (ecr != null)
            {
                LoadDataToArfolyamGrid(ecr.DevrovNev);
            }
        }

        private void UjDevButton_Click(object sender, RoutedEventArgs e)
        {

            // UjDevizaTip tells DevizaPopup_Closed to add a record rather than only refresh.
            DevizaPopup vp = new DevizaPopup(dbclient, new EditableBDevizaTipRecord(dbclient));
            vp.Owner = Window.GetWindow(this);
            vp.WindowTitle = "Új deviza típus";
            vp.DevizaRecord.UjDevizaTip = true;
            vp.Closed += DevizaPopup_Closed;
            vp.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DevizasView.CurrentItem != null)
            {
                DevizaPopup vp = new DevizaPopup(dbclient,(EditableBDevizaTipRecord)m_DevizasView.CurrentItem);
                vp.Owner = Window.GetWindow(this);
                vp.WindowTitle = "Deviza módosítás";
                vp.DevizaRecord.UjDevizaTip = false;
                vp.Closed += DevizaPopup_Closed;
                vp.ShowDialog();
            }
        }

        /// <summary>
        /// Acts only when the dialog returned true. A new record is wrapped afresh from the popup's
        /// Record, added and made current; after an edit, Refresh redraws the view. Detaching the
        /// handler leaves the popup with no reference back to this control.
        /// </summary>
        private void DevizaPopup_Closed(object sender, EventArgs e)
        {
            DevizaPopup devprop = sender as DevizaPopup;
            if (devprop != null)
            {
                devprop.Closed -= DevizaPopup_Closed;

                if (devprop.DialogResult.HasValue && devprop.DialogResult.Value)
                {
                    if (devprop.DevizaRecord.UjDevizaTip)
                    {
                        EditableBDevizaTipRecord ecr = new EditableBDevizaTipRecord(dbclient,devprop.DevizaRecord.Record);                        
                        this.m_Devizas.Add(ecr);
                        this.DevizaRecords.MoveCurrentTo(ecr);
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("DevizaRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanDeviza"));
                        }
                    }
                    else
                    {
                        this.DevizaRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableBDevizaTipRecord ecr = (EditableBDevizaTipRecord)m_DevizasView.CurrentItem;
            
            if (ecr != null)
            {
                // Checked before asking for confirmation, so a record that still has
                // BSzfejArfolyam records is never offered for deletion.
                if(dbclient.VanArfolyamDevizahoz(ecr.DevrovNev))
                {
                    MessageBox.Show("Az deviza típus nem törölhető mert már van árfolyam rögzítve hozzá!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {                                                            
                    string hiba = string.Empty;
                    // The provider returns false on failure and puts its message in hiba for the
                    // error box; the row is removed from the collection only on success.
                    if (!dbclient.BDevizaTipMuv(ecr.Record, 2, ref hiba))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" +Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        m_Devizas.Remove(ecr);
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("DevizaRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanDeviza"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads everything from the provider. Passing the current record keeps the same
        /// DevrovNev selected, even though every record object is rebuilt.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableBDevizaTipRecord ecr = (EditableBDevizaTipRecord)m_DevizasView.CurrentItem;
            LoadDataToGrid(ecr);
        }

        private void UjArfolyamButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is tied to the selected BDevizaTip by copying its DevrovNev before
            // the dialog opens.
            ArfolyamPopup vp = new ArfolyamPopup(dbclient, new EditableBSzfejArfolyamRecord(dbclient));
            vp.ArfolyamRecord.DevrovNev = ((EditableBDevizaTipRecord)m_DevizasView.CurrentItem).DevrovNev;            
            vp.Owner = Window.GetWindow(this);
            vp.WindowTitle = "Új árfolyam megadása";
            vp.ArfolyamRecord.UjArfolyam = true;
            vp.Closed += wind_ArfolyamPopup_Closed;
            vp.ShowDialog();
        }

        private void ArfolyamModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ArfolyamsView.CurrentItem != null)
            {                
                EditableBSzfejArfolyamRecord ecr = (EditableBSzfejArfolyamRecord)m_ArfolyamsView.CurrentItem;
                // When SzfejDatumExists is true for this FejDatum, modification stops here with an
                // error before any dialog opens.
                if (dbclient.SzfejDatumExists(ecr.FejDatum))
                {
                    MessageBox.Show("Ezzel a dátummal már készült számfejtés a deviza árfolyam nem módosítható!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                ArfolyamPopup vp = new ArfolyamPopup(dbclient,ecr);
                vp.Owner = Window.GetWindow(this);
                vp.WindowTitle = "Árfolyam módosítása";
                vp.ArfolyamRecord.UjArfolyam = false;
                vp.Closed += wind_ArfolyamPopup_Closed;
                vp.ShowDialog();
            }
        }

        private void wind_ArfolyamPopup_Closed(object sender, EventArgs e)
        {
            ArfolyamPopup arfolyamprop = sender as ArfolyamPopup;
            if (arfolyamprop != null)
            {
                arfolyamprop.Closed -= wind_ArfolyamPopup_Closed;

                // Only new records are handled: the popup's own ArfolyamRecord object is added as
                // it is, unlike new BDevizaTip records, which get a fresh wrapper. An edited
                // record leaves the list untouched.
                if (arfolyamprop.DialogResult.HasValue && arfolyamprop.DialogResult.Value)
                {
                    if (arfolyamprop.ArfolyamRecord.UjArfolyam)
                    {                        
                        this.m_Arfolyams.Add(arfolyamprop.ArfolyamRecord);
                        this.PropertyChanged(this, new PropertyChangedEventArgs("VanArfolyam"));
                    }                    
                }
            }
        }

        private void ArfolyamTorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ArfolyamsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {                    
                    EditableBSzfejArfolyamRecord ecr = (EditableBSzfejArfolyamRecord)m_ArfolyamsView.CurrentItem;
                    // The same FejDatum check as for modifying, made here after the user has
                    // confirmed.
                    if (dbclient.SzfejDatumExists(ecr.FejDatum))
                    {
                        MessageBox.Show("Ezzel a dátummal már készült számfejtés a deviza árfolyam nem törölhető!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    string hiba = string.Empty;
                    if (!dbclient.BSzfejArfolyamMuv(ecr.Record, 2, ref hiba))
                    {                                                                          
                        MessageBox.Show("Hiba történt törlés közben!" +Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);                        
                    }
                    else
                    {                                              
                        // Instead of the row being removed, the whole lower list for the deleted
                        // record's DevrovNev is reloaded from the provider.
                        LoadDataToArfolyamGrid(ecr.DevrovNev);
                    }
                }
            }
        }

        
    }
}
