/*
 * Lists the NaptarElter deviation records stored for the period prgvar.Aktidoszak_id and lets the
 * user add, modify or delete them. LoadDataToGrid wraps each stored deviation in an
 * EditableNaptarRecord, exposes the collection through its default view and picks the current row.
 * Adding and modifying go through a modal PopupNaptarElter, whose Closed handler either adds the
 * new row or refreshes the view. Deleting removes the deviation through the data provider, marks
 * each Szfej returned for it with fej_hibasszamfejt 9, and then drops the row.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.Generic;

namespace berdotnet
{
    public partial class wind_naptarelter : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Period used to load the deviations, copied from prgvar.Aktidoszak_id when the control is
        /// created, so later changes to that value are not picked up.
        /// </summary>
        private int m_Ev=prgvar.Aktidoszak_id;
        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;
        private ObservableCollection<EditableNaptarRecord> m_Naptars;
        /// <summary>
        /// Default collection view over m_Naptars; its current item is the row the modify and
        /// delete buttons act on.
        /// </summary>
        private ICollectionView m_NaptarsView=null;

        /// <summary>
        /// Set during a delete to the fej_datum of the first Szfej, in list order, that gets
        /// marked; reset to null at the start of each delete.
        /// </summary>
        private DateTime? m_ElsoModositandoIdoadatDatum=null;

        public wind_naptarelter(berdataprovider DBClient)
        {
            this.InitializeComponent();
            this.DataContext = this;      

            dbclient = DBClient;
            m_Naptars = new ObservableCollection<EditableNaptarRecord>();

            // Passing null makes the first loaded row current.
            LoadDataToGrid(null);
        }
        public ICollectionView NaptarRecords
        {
            get { return m_NaptarsView; }
            set
            {
                m_NaptarsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NaptarRecords"));
                    // VanNaptar is announced with the view because both change when the list is
                    // loaded or its size changes.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNaptar"));
                }
            }
        }
        public bool VanNaptar
        {
            get
            {
                if (m_Naptars == null) return false;
                return m_Naptars.Count > 0;
            }
        }
        /// <summary>
        /// Reloads the deviations for m_Ev and restores the current row: the row whose Datum equals
        /// aktrec.Datum when one is given and still present, otherwise the first row.
        /// </summary>
        private void LoadDataToGrid(EditableNaptarRecord aktrec)
        {
            m_Naptars.Clear();
            List<NaptarElter> recs = dbclient.GetAllNaptarElter(m_Ev);
            foreach (NaptarElter rec in recs)
            {
                // Only the date and the day type are copied into a new Naptar, so each row carries
                // just those two values.
                EditableNaptarRecord enr = new EditableNaptarRecord(new Naptar { datum = rec.datum, naptipus = rec.naptipus });
                m_Naptars.Add(enr);
            }
            // Assigning through the property raises the change notifications for the view and for
            // VanNaptar.
            NaptarRecords = CollectionViewSource.GetDefaultView(m_Naptars);
            NaptarRecords.Refresh();

            if (aktrec == null) NaptarRecords.MoveCurrentToFirst();
            else
            { 
                bool vanmarrolo=false;
                foreach (EditableNaptarRecord rec in NaptarRecords)
                {
                    if (rec.Datum == aktrec.Datum)
                    {
                      NaptarRecords.MoveCurrentTo(rec);
                      vanmarrolo = true;
                      break;  
                    }
                }
                if (!vanmarrolo) NaptarRecords.MoveCurrentToFirst();
            }
            
        }

        private void UjNaptarSorButton_Click(object sender, RoutedEventArgs e)
        {
            // A new deviation starts with today's date and day type 0; the popup's third argument
            // is true here and false when modifying.
            EditableNaptarRecord record=new EditableNaptarRecord(dbclient);
            record.Datum=DateTime.Today;
            record.NapTipus = 0;

            PopupNaptarElter napielt=new PopupNaptarElter(dbclient, record,true);
            napielt.Owner = Window.GetWindow(this);
            napielt.WindowTitle = "Új törvényes munkaidő naptártól eltérés";
            napielt.Closed += NaptarElterPopup_Closed;
            napielt.ShowDialog();

        }
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no row is current, as on an empty list.
            if (m_NaptarsView.CurrentItem != null)
            {
                PopupNaptarElter napielt = new PopupNaptarElter(dbclient, (EditableNaptarRecord)m_NaptarsView.CurrentItem, false);
                napielt.Owner = Window.GetWindow(this);
                napielt.WindowTitle = "Törvényes munkaidő naptártól való eltérés módosítása";
                napielt.Closed += NaptarElterPopup_Closed;
                napielt.ShowDialog();
            }
        }
        private void NaptarElterPopup_Closed(object sender, System.EventArgs e)
        {
            var popup = sender as PopupNaptarElter;
            if (popup != null)
            {
                popup.Closed -= NaptarElterPopup_Closed;
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    // A new deviation is added as a fresh EditableNaptarRecord around the popup's
                    // record and made current; an edit only refreshes the view so that changed
                    // values are shown again.
                    if (popup.UjNap)
                    {
                        EditableNaptarRecord nrec = new EditableNaptarRecord(popup.NapRecord.Record);
                        m_Naptars.Add(nrec);
                        NaptarRecords.MoveCurrentTo(nrec);

                        
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("NaptarRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanNaptar"));
                        }
                    }
                    else
                    {
                        NaptarRecords.Refresh();
                    }
                }
            }
        }
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_NaptarsView.CurrentItem != null)
            {
                EditableNaptarRecord rec = (EditableNaptarRecord)m_NaptarsView.CurrentItem;
                m_ElsoModositandoIdoadatDatum=null;

                // Fetches the Szfej records affected by this deviation; their distinct fej_datum
                // values are listed in the warning, joined with commas in yyyy.MM.dd form.
                List<Szfej> szfejek=dbclient.VanSzfejNaptarElterhez(rec.Record);
                bool tovabbmegy=true;
                IEnumerable<DateTime> modudatumok=(from sz in szfejek select sz.fej_datum).ToList().Distinct();
                // The extra warning appears only when affected Szfej records exist; choosing
                // Cancel sets tovabbmegy to false, and nothing is deleted.
                if (szfejek != null && szfejek.Count>0)
                { 
                    string modudatumok2 = string.Empty;
                    foreach (DateTime datumbol in modudatumok)
                    {
                        if (modudatumok2 != string.Empty) modudatumok2 += ",";
                        modudatumok2 += datumbol.ToString("yyyy.MM.dd");
                    }
                    tovabbmegy = MessageBox.Show("A Törvényes munkaidőnaptártól való eltérés adatok törlése befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine + modudatumok2 + Environment.NewLine + "Amennyiben törli a munkaidőnaptártól eltérés adatokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
                }

                if (tovabbmegy)
                {
                    // A second, general confirmation is asked in every case that reaches this
                    // point.
                    if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        bool voltahiba=false;
                        string mit=string.Empty;
                        // Deletes the deviation through NaptarElterMuv using a NaptarElter rebuilt
                        // from the row's date and type; mit is passed by ref, and its content is
                        // shown in the error box.
                        if (!dbclient.NaptarElterMuv(new NaptarElter(){datum=rec.Record.datum,naptipus=rec.Record.naptipus}, 2, ref mit))
                        {
                            voltahiba = true;
                        }
                        else
                        {
                            // After a successful delete, each affected Szfej gets
                            // fej_hibasszamfejt 9 and is saved with SzfejMuv; the loop stops at
                            // the first failed save, leaving the rest unmarked.
                            if (szfejek!=null && szfejek.Count>0)
                            { 
                                foreach(var sz in szfejek)
                                {
                                    if (!m_ElsoModositandoIdoadatDatum.HasValue)
                                    {
                                        m_ElsoModositandoIdoadatDatum = sz.fej_datum;
                                    }
                                    sz.fej_hibasszamfejt= 9;
                                    if (!dbclient.SzfejMuv(sz, 1, ref mit))
                                    {
                                        voltahiba = true;
                                        break;
                                    }
                                }
                            }
                            // The row leaves the list once the deviation itself is deleted, even
                            // when marking a Szfej failed.
                            m_Naptars.Remove(rec);
                    
                            if (PropertyChanged != null)
                            {
                                PropertyChanged(this, new PropertyChangedEventArgs("NaptarRecords"));
                                PropertyChanged(this, new PropertyChangedEventArgs("VanNaptar"));
                            }
                        }
                        // A failure in the delete or in any Szfej save shows the error box with
                        // mit; otherwise a success message is shown.
                        if (voltahiba)
                        {
                            MessageBox.Show("Hiba történt törlés közben!"+Environment.NewLine+mit, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
            }
        }
    }
}
