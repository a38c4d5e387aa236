/*
 * Shows a list of invoices, lets the user tick rows, and stores the ticked ones as KATA invoices,
 * first creating the issuer record for a tax number when none exists. The constructor copies the
 * list into an observable collection and exposes its default view; with the window as DataContext,
 * property setters raise PropertyChanged. For each ticked row, storing looks up or inserts the
 * issuer, inserts the invoice, then adds a settlement record for cash-paid invoices. The select
 * and reset buttons set or clear Kijelolt, and select-all skips rows already marked Tarolva.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using static System.Net.Mime.MediaTypeNames;

namespace berdotnet
{
    public partial class OnlineSzamlaMutatPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private ObservableCollection<OnlineSzamlaAdatok> m_Szamlak;
        private berdataprovider dbclient = null;
        private ICollectionView m_SzamlakView = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public OnlineSzamlaMutatPopup(berdataprovider DBClient,List<OnlineSzamlaAdatok> szamlak)
        {
            InitializeComponent();
            DataContext = this;
            dbclient=DBClient;

            m_Szamlak = new ObservableCollection<OnlineSzamlaAdatok>();
            foreach (OnlineSzamlaAdatok record in szamlak)
            {
                m_Szamlak.Add(record);
            }

            SzamlaRecords = CollectionViewSource.GetDefaultView(m_Szamlak);
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public ICollectionView SzamlaRecords
        {
            get { return m_SzamlakView; }
            set
            {
                m_SzamlakView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzamlaRecords"));
                }
            }
        }

        private void LetarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Counts ticked rows in the source collection; zero shows an error and nothing is
            // stored.
            int kijelsorsz = m_Szamlak.Where(b => b.Kijelolt).Count();
            if (kijelsorsz == 0) MessageBox.Show("Nincs egyetlen sor sem kijelölve ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            else
            {
                MessageBoxResult messresult = MessageBox.Show("Biztosan szeretné tárolni a számlákat? ", "Kérdés", MessageBoxButton.OKCancel);

                if (messresult == MessageBoxResult.OK)
                {
                    string err1 = string.Empty;

                    // Rows are walked through the view, so storing follows the displayed order.
                    foreach (OnlineSzamlaAdatok item in SzamlaRecords)
                    {
                        if (item.Kijelolt)
                        {
                            // Existence is checked per tax number and invoice number pair, so the
                            // same invoice number under another tax number is still stored.
                            if (dbclient.SzamlaszamExists(item.Adoszam, item.Szamlaszam) == false)
                            {
                                // A result of 0 means no issuer record exists for this tax number
                                // yet; one is inserted and the id is looked up again.
                                int vall_id = dbclient.VallIdToAdoszam(item.Adoszam);
                                if (vall_id == 0)
                                {
                                    KATAVall vall = new KATAVall();
                                    vall.vall_adoszam = item.Adoszam;
                                    vall.vall_nev = item.CegNev;
                                    // The address is converted by CimXmlbe before being stored as
                                    // the registered seat.
                                    vall.vall_szekhely = dbclient.CimXmlbe(item.Cim);

                                    if (dbclient.KATAVallMuv(vall, 0, ref err1))
                                    {
                                        vall_id = dbclient.VallIdToAdoszam(item.Adoszam);
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a tárolás közben" + Environment.NewLine + err1, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        // break ends the whole loop on a database error, so later
                                        // ticked rows stay unstored and unmarked.
                                        break;
                                    }
                                }


                                // The id stays 0 only if the lookup after a successful insert
                                // still finds nothing; the invoice is then skipped, but the row is
                                // still marked Tarolva.
                                if (vall_id != 0)
                                {
                                    KATASzamla szla = new KATASzamla();
                                    szla.vall_id = vall_id;
                                    szla.szamla_szam = item.Szamlaszam;
                                    szla.szamla_fiz_hatarido = item.FizHatarido;
                                    szla.szamla_kiall_dat = item.SzamlaKiallDat;
                                    szla.szamla_brutto = item.Brutto;
                                    szla.szamla_netto = item.Netto;

                                    // The invoice must be inserted before the settlement, because
                                    // the settlement's invoice id is looked up from this record.
                                    if (!dbclient.KATASzamlaMuv(szla, 0, ref err1))
                                    {
                                        MessageBox.Show("Hiba történt a tárolás közben" + Environment.NewLine + err1, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    }

                                    // Only cash-paid invoices get a settlement; other payment
                                    // methods are stored as invoice only.
                                    if (item.Keszpenzes == true)
                                    {
                                        KATAKiegy kataki = new KATAKiegy();
                                        // Looked up by issuer id and invoice number together,
                                        // matching the pair used in the existence check.
                                        kataki.szamla_id = dbclient.GetSzamlaidToSzamlaszam(vall_id, item.Szamlaszam);
                                        kataki.kiegy_dat = item.SzamlaKiallDat;
                                        kataki.vall_id = vall_id;
                                        kataki.kiegy_brutto = item.Brutto;
                                        kataki.kiegy_netto = item.Netto;

                                        if (!dbclient.KATAKiegyMuv(kataki, 0, ref err1))
                                        {
                                            MessageBox.Show("Hiba történt a tárolás közben" + Environment.NewLine + err1, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                            break;
                                        }
                                    }
                                }
                            }

                            // Also reached for invoices that already existed, so those count as
                            // stored and select-all skips them.
                            item.Tarolva = true;
                        }
                    }
                }
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (OnlineSzamlaAdatok item in SzamlaRecords)
            {
                // Rows already stored are left unticked, so storing again does not pick them up.
                if (!item.Tarolva) item.Kijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (OnlineSzamlaAdatok item in SzamlaRecords)
            {
                // Clears every tick, including ticks on stored rows.
                item.Kijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }



    }
}
