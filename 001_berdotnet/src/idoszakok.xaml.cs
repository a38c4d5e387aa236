/*
 * Shows the periods returned by GetAllIdoszakCegben as EditableIdoszakRecord items behind an
 * ICollectionView, and lets the user open a new year. LoadDataToGrid refills one shared
 * ObservableCollection from the data provider and then repositions the current item. It runs in
 * the constructor and again after the year-opening dialog closes with success. Before that reload,
 * the close handler refreshes parameters. In demo mode it reads a stored parameter set only when
 * that set is newer than the period's version and matches prgvar.DemoParameterDatum. Outside demo
 * mode it downloads them from the server unless prgvar.IsMinovels is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for idoszakok.xaml
    /// </summary>
    public partial class idoszakok : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The view exposed to bindings; reassigned on every reload through IdoszakRecords.
        /// </summary>
        private ICollectionView m_IdoszaksView = null;
        /// <summary>
        /// One collection instance for the control's lifetime; LoadDataToGrid clears and refills it
        /// instead of replacing it.
        /// </summary>
        private ObservableCollection<EditableIdoszakRecord> m_Idoszaks;
        private berdataprovider dbclient = null;

        public idoszakok(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            // Must exist before LoadDataToGrid, which starts by clearing it; passing null makes
            // the first record current.
            m_Idoszaks = new ObservableCollection<EditableIdoszakRecord>();
            LoadDataToGrid(null);
        }

        // Implement INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;

        public ICollectionView IdoszakRecords
        {
            get { return m_IdoszaksView; }
            set
            {
                m_IdoszaksView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoszakRecords"));
                    // VanIdoszak is raised here because it is computed from the collection count
                    // and has no setter to signal its own changes.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanIdoszak"));
                }
            }
        }

        public bool VanIdoszak
        {
            // False both for a null collection and for an empty one, e.g. when the provider
            // returns no periods.
            get { return m_Idoszaks == null ? false : m_Idoszaks.Count > 0; }
        }


        private void LoadDataToGrid(EditableIdoszakRecord aktrec)
        {
            m_Idoszaks.Clear();
            List<Idoszak_ber> idoszakok = dbclient.GetAllIdoszakCegben();

            foreach (Idoszak_ber it in idoszakok)
            {
                // Each period from the provider is wrapped together with the data provider, so the
                // rebuilt list holds new record objects every time.
                EditableIdoszakRecord irec = new EditableIdoszakRecord(this.dbclient, it);
 
                m_Idoszaks.Add(irec);
            }

            // GetDefaultView returns the default view WPF keeps for this collection instance, so
            // later loads get the same view back; the assignment still raises PropertyChanged for
            // IdoszakRecords and VanIdoszak.
            IdoszakRecords = CollectionViewSource.GetDefaultView(m_Idoszaks);
            IdoszakRecords.Refresh();

            // Move the record pointer to the current record, if it is in the view	
            if (aktrec == null)
                IdoszakRecords.MoveCurrentToFirst();
            else
            {
                // Records are matched by IdoszakAzonosito rather than by reference because the
                // reload created new objects; the first match wins, and if none matches the first
                // item becomes current.
                bool van = false;
                foreach (EditableIdoszakRecord rec in IdoszakRecords)
                {
                    if (rec.IdoszakAzonosito == aktrec.IdoszakAzonosito)
                    {
                        IdoszakRecords.MoveCurrentTo(rec);
                        van = true;
                        break;
                    }
                }
                if (!van)
                    IdoszakRecords.MoveCurrentToFirst();
            }
        }

        private void IdoszakokPopup_Closed(object sender, EventArgs e)
        {
            // A sender of any other type is ignored.
            IdoszakokPopup win = sender as IdoszakokPopup;
            if (win != null)
            {
                // Unsubscribed first so the closed dialog no longer holds a reference to this
                // control's handler.
                win.Closed -= IdoszakokPopup_Closed;

                // DialogResult is a nullable bool, so only an explicit true triggers the parameter
                // update and reload; false or null does nothing.
                if (win.DialogResult == true)
                {
                    string ret_msg = string.Empty;
                    // ha demó paraméterek vannak, akkor ellenőrizzük, hogy az internetes paraméter nem újabb
                    if (prgvar.IsDemo)
                    {
                        // With Aktidoszak_id 0 the version checks are skipped entirely, but the
                        // list is still reloaded below.
                        if (prgvar.Aktidoszak_id != 0)
                        {
                            IdoszakParameter idf = dbclient.GetFrissitDatFromIdoszak(prgvar.Aktidoszak_id);
                            // alap paraméterek ellenőrzése
                            sablon sab = dbclient.GetAlapParSablon();
                            if (sab != null)
                            {
                                // A stored set is read only when two things hold: the period's
                                // recorded version is below the set's version, and the set's
                                // version equals prgvar.DemoParameterDatum. If either test fails,
                                // the set is left alone.
                                if (idf.AlapParVerzio < sab.verzio)
                                {
                                    // tárolt verzió a demó
                                    if (sab.verzio == prgvar.DemoParameterDatum)
                                    {
                                        if (!dbclient.AlapParamBeolvas(sab, prgvar.Aktidoszak_id, ref ret_msg))
                                        {
                                            // ha sikertelen a beolvasás, akkor csak üzenet megy
                                            MessageBox.Show(ret_msg);
                                        }
                                    }
                                }
                            }
                            // bér paraméterek ellenőrzése
                            sab = dbclient.GetBerParSablon(prgvar.Aktidoszak_id);
                            // The same two-step version test applies to the set fetched for the
                            // active period by GetBerParSablon; a failure here shows a titled
                            // error box instead of a plain message.
                            if (sab != null)
                            {
                                if (idf.BerParVerzio < sab.verzio)
                                {
                                    // tárolt verzió a demó
                                    if (sab.verzio == prgvar.DemoParameterDatum)
                                    {
                                        if (!dbclient.BerParamBeolvas(sab, ref ret_msg))
                                        {
                                            MessageBox.Show("Hiba történt a bérparaméterek frissítése közben!" + System.Environment.NewLine + ret_msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    { // nem demó paraméterek
                        // Outside demo mode, IsMinovels installs download nothing; failed
                        // downloads show a message but do not stop the reload.
                        if (!prgvar.IsMinovels)
                        {
                            // One set is downloaded for the active period and the other for the
                            // current calendar year from DateTime.Now, so the two years can
                            // differ. Both calls share ret_msg.
                            if (!dbclient.DownloadBerParFromServer(prgvar.Aktidoszak_id, ref ret_msg))
                            {
                                // ha sikertelen a beolvasás, akkor csak üzenet megy
                                MessageBox.Show(ret_msg);
                            }
                            if (!dbclient.DownloadAlapParFromServer(DateTime.Now.Year, ref ret_msg))
                            {
                                // ha sikertelen a beolvasás, akkor csak üzenet megy
                                MessageBox.Show(ret_msg);
                            }
                        }
                    }
                    // Reloaded with null, so the first record in the view becomes current.
                    LoadDataToGrid(null);
                }
            }
        }

        private void UjEv_Click(object sender, RoutedEventArgs e)
        {
            // With no active period (id 0) the new year is today's year, otherwise the following
            // one; e.g. Aktidoszak_id 2023 gives 2024.
            int ujev = prgvar.Aktidoszak_id == 0 ? DateTime.Today.Year : prgvar.Aktidoszak_id + 1;

            IdoszakokPopup dlg = new IdoszakokPopup(this.dbclient, (short)ujev);
            // Owner ties the dialog to the window that hosts this control.
            dlg.Owner = Window.GetWindow(this);
            dlg.WindowTitle = "Évnyitás";
            // Subscribed before ShowDialog, which blocks until the dialog closes; subscribing
            // afterwards would miss Closed and skip the reload.
            dlg.Closed += IdoszakokPopup_Closed;
            // hívjuk
            dlg.ShowDialog();
        }
    }
}
