/*
 * Shows a list of invoices, lets the user tick rows, and stores the ticked ones in the database as
 * lump-sum invoices, optionally recording a settlement for each as well. The constructor copies
 * the list into an observable collection and exposes its default view; the window is its own
 * DataContext, so the property setters raise PropertyChanged. Two flags, both true by default,
 * decide whether card-paid and other-paid invoices are settled when stored, while cash invoices
 * are always settled. The select and reset buttons set or clear Kijelolt, and each stored row is
 * marked Tarolva so that select-all skips it.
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
    /// <summary>
    /// Interaction logic for OnlineAtalanySzamlaMutatPopup.xaml
    /// </summary>
    public partial class OnlineAtalanySzamlaMutatPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private ObservableCollection<OnlineSzamlaAdatok> m_Szamlak;
        private berdataprovider dbclient = null;
        private ICollectionView m_SzamlakView = null;
        /// <summary>
        /// Default true: card-paid invoices get a settlement record when stored unless the user
        /// clears this.
        /// </summary>
        private bool m_BankKartyasKiegyenlit= true;
        private bool m_EgyebFizetesiModKiegyenlit= true;

        public event PropertyChangedEventHandler PropertyChanged;

        public OnlineAtalanySzamlaMutatPopup(berdataprovider DBClient,List<OnlineSzamlaAdatok> szamlak)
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
        public bool BankKartyasKiegyenlit
        {
            get
            {
                return m_BankKartyasKiegyenlit;
            }
            set
            {
                m_BankKartyasKiegyenlit = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BankKartyasKiegyenlit"));
            }
        }
        public bool EgyebFizetesiModKiegyenlit
        {
            get
            {
                return m_EgyebFizetesiModKiegyenlit;
            }
            set
            {
                m_EgyebFizetesiModKiegyenlit = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("EgyebFizetesiModKiegyenlit"));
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
                            // An invoice number that already exists is not inserted again, but the
                            // row is still marked Tarolva below.
                            if (dbclient.AtalanySzamlaszamExists(item.Szamlaszam) == false)
                            {
                                AtalanySzamla atalszla = new AtalanySzamla();
                                atalszla.szamla_szam = item.Szamlaszam;
                                atalszla.szamla_fiz_hatarido = item.FizHatarido;
                                atalszla.szamla_kiall_dat = item.SzamlaKiallDat;
                                atalszla.szamla_brutto = item.Brutto;
                                atalszla.szamla_netto = item.Netto;
                                atalszla.szamla_vevonev = item.CustumerCegNev;
                                atalszla.szamla_vevoadoszam = item.CustumerAdoszam;

                                // On a database error the message is shown and break ends the
                                // whole loop, so later ticked rows stay unstored and unmarked.
                                if (!dbclient.AtalanySzamlaMuv(atalszla, 0, ref err1))
                                {
                                    MessageBox.Show("Hiba történt a tárolás közben" + Environment.NewLine + err1, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    break;
                                }

                                // Example: a card-paid invoice with BankKartyasKiegyenlit false
                                // gets only the invoice record, while a cash-paid one always gets
                                // a settlement too.
                                if (item.Keszpenzes || (item.BankKartyas && m_BankKartyasKiegyenlit) || (item.EgyebFizetesiMod && m_EgyebFizetesiModKiegyenlit))
                                {
                                    AtalanyKiegy atalankiegy = new AtalanyKiegy();
                                    // The id is looked up by invoice number after the insert
                                    // above, so this step depends on that insert having succeeded.
                                    atalankiegy.szamla_id = dbclient.GetSzamlaidToAtalanySzamlaszam(item.Szamlaszam);
                                    // Settlement date and amounts are copied from the invoice:
                                    // issue date, gross and net.
                                    atalankiegy.kiegy_dat = item.SzamlaKiallDat;
                                    atalankiegy.kiegy_brutto = item.Brutto;
                                    atalankiegy.kiegy_netto = item.Netto;

                                    if (!dbclient.AtalanyKiegyMuv(atalankiegy, 0, ref err1))
                                    {
                                        MessageBox.Show("Hiba történt a tárolás közben" + Environment.NewLine + err1, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    }
                                }
                            }

                            // Marking the row stored here also covers invoices that already
                            // existed in the database.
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
