/*
 * Lets the user view and edit one preparation value per employment record for a chosen year,
 * employment mode and title code, and store the values through berdataprovider. A value applies
 * either to the whole year or to one payroll date. The window is its own binding source. The
 * constructor fills the mode, date, title and currency lists in that order, because the title
 * query filters by the mode just selected. LoadDataToGrid fills one ObservableCollection whose
 * default view, sorted by Nev, drives the grid, the key navigation, the name search and the
 * ErtekIsFocused flag of the current row. LetarolButton_Click then writes each row back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for SzamfejtesElokeszitesPopup.xaml
    /// </summary>
    public partial class SzamfejtesElokeszitesPopup : Window, INotifyPropertyChanged
    {
        #region TulajdonsagokSzemelyi
        /// <summary>
        /// The one collection behind the grid. It is cleared and refilled rather than replaced, so
        /// CollectionViewSource.GetDefaultView returns the same view for it on every load.
        /// </summary>
        private ObservableCollection <EditableCsoportosSzamfejtesElokeszitesAdat> m_Szelokeszitek;
        /// <summary>
        /// Year of the records, taken from prgvar.Aktidoszak_id in the constructor. Every list
        /// query uses it, and yearly records are stored under it.
        /// </summary>
        private short m_Ev;
        /// <summary>
        /// Title filter bound to the title combo. It is also written into every record stored by
        /// LetarolButton_Click.
        /// </summary>
        private string m_JogcimKod;
        private string m_AlkMod;
        /// <summary>
        /// The grid stays empty after construction; rows are first loaded by ModositButton,
        /// FrissitButton or a confirmed new date.
        /// </summary>
        public SzamfejtesElokeszitesPopup(berdataprovider DBClient)
        {
            InitializeComponent();

            // Bindings resolve against this window's own properties, and the PropertyChanged calls
            // below are what refresh them.
            DataContext = this;

            dbclient = DBClient;

            m_Szelokeszitek = new ObservableCollection <EditableCsoportosSzamfejtesElokeszitesAdat> ();

            m_Fajta = 0;
            m_Datum = null;

            // Must be set before the combo fills below, since each of them queries by m_Ev.
            m_Ev = prgvar.Aktidoszak_id;

           
            // AlkmodComboTolt selects mode "A" before JogcimCombotolt queries titles with
            // m_AlkMod. With the calls swapped, the title query would run with a null mode.
            AlkmodComboTolt(m_Ev);
            // m_Datum is still null here, so the first date returned for the year becomes the
            // selected date.
            DatumComboTolt(m_Datum);

            JogcimCombotolt(m_Ev);

            if (VanDevizas)
            {
                DevizaColumn.Visibility = Visibility.Visible;
                DevizaComboTolt();
                // Hands the currency list to a static member, so all editable rows share one list.
                // It is set before LoadDataToGrid creates any row.
                EditableCsoportosSzamfejtesElokeszitesAdat.Devizak = m_Devizak;
            }
            else
            {
                DevizaColumn.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Currency choices for the grid's currency column, filled by DevizaComboTolt.
        /// </summary>
        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        /// <summary>
        /// Read from the company parameters on every access. The value 1 means the company has
        /// currency-based employees.
        /// </summary>
        public bool VanDevizas


        {
            get
            {
                return (prgvar.CegAltPar.VanDevizasDolgozo == 1);
            }
        }



        public void DevizaComboTolt()
        {
            List<BDevizaTip> devlist = dbclient.GetAllDevizaTip();
            m_Devizak.Clear();

            // HUF is always the first entry and carries an empty code rather than a currency name.
            // After it comes one entry per currency type returned, with the name used as both code
            // and label.
            m_Devizak.Add(new KodTablaStringClass() { Kod = string.Empty, Nev = "HUF" });
            if ((devlist != null) && (devlist.Count > 0))
            {
                foreach (BDevizaTip eldn in devlist)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = eldn.devrovnev, Nev = eldn.devrovnev });
                }

            }
        }

        /// <summary>
        /// Sorts the view alphabetically by Nev. DolgozoKeresesTextbox takes the first prefix match
        /// in this order, and the PageUp/PageDown positions count in it.
        /// </summary>
        private void SetOrder()
        {
            SzelokeszitRecords.SortDescriptions.Clear();
            
            SzelokeszitRecords.SortDescriptions.Add(new SortDescription("Nev", ListSortDirection.Ascending));

        }

        /// <summary>
        /// Reloads the grid from the database with the current year, kind, date, mode and title
        /// filters. It then puts the current row back on the record whose DolgAlkId matches aktrec,
        /// or on the first row when aktrec is null or no longer listed. Any exception is caught and
        /// shown together with the text the provider left in err. Rows added before the failure
        /// stay in the collection.
        /// </summary>
        private void LoadDataToGrid(EditableCsoportosSzamfejtesElokeszitesAdat aktrec)
        {
            string err = string.Empty;

            m_Szelokeszitek.Clear();

            try
            {
                List <CsoportosSzelokeszitAdat> leltar;


            // err is filled by the provider through ref. Its text reaches the user only if an
            // exception follows.
            leltar = dbclient.CsoportosSzamfejtesElokeszitesLevalogat(m_Ev, m_Fajta, m_Datum, m_AlkMod, m_JogcimKod, ref err);

            foreach (CsoportosSzelokeszitAdat  leltarrec in leltar)
            {
                    EditableCsoportosSzamfejtesElokeszitesAdat EditableLeltarRec = new EditableCsoportosSzamfejtesElokeszitesAdat(dbclient,leltarrec);
                    m_Szelokeszitek.Add(EditableLeltarRec);
            }
                
                // For the same collection instance this is the same view object on every call.
                // Setting it again raises PropertyChanged, but the sort and the handlers still
                // apply to that one view.
                SzelokeszitRecords = CollectionViewSource.GetDefaultView(m_Szelokeszitek);
                if (prgvar.CegAltPar.VanDevizasDolgozo == 1)
                {
                    // Only the first row decides the column: a JogcimLogikai of 1 hides the
                    // currency column, any other value shows it. With no rows, FirstOrDefault
                    // yields the type's default, which is not 1, so the column shows.
                    bool devizasalk = (m_Szelokeszitek.Select(r => r.JogcimLogikai).FirstOrDefault() == 1);
                    if (devizasalk)
                    {
                        DevizaColumn.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        DevizaColumn.Visibility = Visibility.Visible;
                    }
                }

                SetOrder();

                

                // Refresh applies the sort before the position is chosen, so MoveCurrentToFirst
                // lands on the alphabetically first name.
                SzelokeszitRecords.Refresh();

                if (aktrec == null) SzelokeszitRecords.MoveCurrentToFirst();
                else
                {
                    bool talalt = false;
                    // Matching uses DolgAlkId, not the object reference, because Clear discarded
                    // the old row objects and new wrappers replaced them.
                    foreach (EditableCsoportosSzamfejtesElokeszitesAdat eszkozrec in SzelokeszitRecords)
                    {
                        if (eszkozrec.DolgAlkId == aktrec.DolgAlkId)
                        {
                            SzelokeszitRecords.MoveCurrentTo(eszkozrec);
                            talalt = true;
                            break;
                        }
                    }

                    if (!talalt) SzelokeszitRecords.MoveCurrentToFirst();

                }

                // The handlers are attached after the current row is placed, so the positioning
                // above does not toggle ErtekIsFocused. The flag for the placed row is set by hand
                // just below.
                SzelokeszitRecords.CurrentChanging += SzelokeszitRecords_CurrentChanging;
                SzelokeszitRecords.CurrentChanged += SzelokeszitRecords_CurrentChanged;

                if (SzelokeszitRecords.CurrentItem != null)
                {
                    ((EditableCsoportosSzamfejtesElokeszitesAdat)SzelokeszitRecords.CurrentItem).ErtekIsFocused = true;
                }

                }
            catch
            {
                MessageBox.Show(this, "Hiba történt az adatok leválogatása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private string m_WindowTitle = "";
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


        /// <summary>
        /// True from ModositButton until a confirmed store or MegsemButton. Window_Closing asks
        /// about unsaved changes only while it is true.
        /// </summary>
        private bool m_InEditMode = false;

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));

            }
        }

        /// <summary>
        /// Static, so every instance of this window shares one title list. JogcimCombotolt clears
        /// and refills it for the current mode.
        /// </summary>
        private static ObservableCollection<KodTablaStringClass> m_Jogcimek = new ObservableCollection<KodTablaStringClass>
        {
           

        };

        public ObservableCollection<KodTablaStringClass> Jogcimek
        {
            get
            {
                return m_Jogcimek;
            }
        }

        public string JogcimKod
        {
            get
            {
                return m_JogcimKod;
            }
            set
            {
                m_JogcimKod = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimKod"));
                }
            }
        }
        /// <summary>
        /// Static like m_Jogcimek. AlkmodComboTolt clears and refills it whenever a window is
        /// constructed.
        /// </summary>
        private static ObservableCollection<KodTablaStringClass> m_Alkmodok = new ObservableCollection<KodTablaStringClass>
        {


        };

        public ObservableCollection<KodTablaStringClass> Alkmodok
        {
            get
            {
                return m_Alkmodok;
            }
        }

        public string AlkMod
        {
            get
            {
                return m_AlkMod;
            }
            set
            {
                m_AlkMod = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AlkMod"));
                }
            }
        }

        /// <summary>
        /// The two kinds, as LetarolButton_Click uses them. Kind 0 stores one yearly value per
        /// employment record as Szelokeszit. Kind 1 stores one value per payroll date as
        /// SzelokeszitDatumra.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Fajtak = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass
            {
                Kod = 0,
                Nev ="Egész évre vonatkozó előkészítés"
            },
             new KodTablaClass
            {
                Kod = 1,
                Nev ="Egy konkrét számfejtésre vonatkozó előkészítés"
            }

        };

        public ObservableCollection<KodTablaClass> Fajtak
        {
            get
            {
                return m_Fajtak;
            }
        }

        private short m_Fajta = 0;

        public short Fajta
        {
            get
            {
                return m_Fajta;
            }
            // The setter also announces DatumBeker, because that flag is computed from m_Fajta and
            // raises no notification of its own.
            set
            {
                m_Fajta = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Fajta"));
                    PropertyChanged(this, new PropertyChangedEventArgs("DatumBeker"));
                }

            }
        }
        private DateTime? m_Datum = null;
        public DateTime? Datum
        {
            get
            {
                return m_Datum;
            }
            set
            {
                m_Datum = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Datum"));
                }

            }
        }

        /// <summary>
        /// A plain List, not an observable one, so DatumComboTolt raises PropertyChanged for
        /// Datumok after refilling it.
        /// </summary>
        private List<DateTime> m_Datumok = new List<DateTime>();

        public List<DateTime> Datumok
        {
            get
            {
                return m_Datumok;
            }
           
        }

        public bool VanDatum
        {
            get
            {
                return m_Datumok.Count > 0;
            }
        }

        /// <summary>
        /// Refills the date list for m_Ev and selects kivaldat, or the first listed date when
        /// kivaldat is null. A kivaldat not yet stored is appended at the end, not sorted in. For
        /// example, stored dates d1, d2 and kivaldat d3 give the list d1, d2, d3 with Datum d3. It
        /// returns false only when kivaldat is null and the year has no dates; Datum then keeps its
        /// value.
        /// </summary>
        public bool DatumComboTolt(DateTime? kivaldat)
        {
           
            bool sikerult = false;
            m_Datumok.Clear();
            List<DateTime> dbvlist = dbclient.GetallElokeszitDat(m_Ev);

            if (kivaldat != null)
            {
                if (!dbvlist.Contains((DateTime)kivaldat))
                {
                    dbvlist.Add((DateTime)kivaldat);
                }
            }


            if ((dbvlist != null) && (dbvlist.Count > 0))
            {

               

                foreach (DateTime kbdatu in dbvlist)
                {
                    m_Datumok.Add(kbdatu);
                }

                if (kivaldat == null)
                {
                    Datum = m_Datumok.ElementAt<DateTime>(0);
                }
                else
                {
                    Datum = kivaldat;
                }

                sikerult = true;

            }

            // These notifications are raised on every call, even for an empty result, so VanDatum
            // and the bound lists follow a cleared list too.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("VanDatum"));
                PropertyChanged(this, new PropertyChangedEventArgs("Datumok"));
                PropertyChanged(this, new PropertyChangedEventArgs("DatumBeker"));
                PropertyChanged(this, new PropertyChangedEventArgs("Datum"));
            }

            return sikerult;

        }

        /// <summary>
        /// Fills the mode list from m_Ev. Whenever at least one mode is returned it selects "A",
        /// whether or not "A" is among them. On an empty result it returns false and leaves AlkMod
        /// unchanged.
        /// </summary>
        public bool AlkmodComboTolt(short ev)
        {

            bool sikerult = false;
            m_Alkmodok.Clear();

            List<Alkmod> alklist = dbclient.GetAllErvenyesAlkmodCegben(m_Ev);

            
            if ((alklist != null) && (alklist.Count > 0))
            {
                foreach (Alkmod alkmodrec in alklist)
                {
                    {

                        KodTablaStringClass alkrec = new KodTablaStringClass();
                        alkrec.Kod = alkmodrec.alk_kar;
                        alkrec.Nev = alkmodrec.alk_megnev;


                        m_Alkmodok.Add(alkrec);

                       
                    }
                   
                }

                AlkMod = "A";
              
               
                sikerult = true;

            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("AlkModok"));

            }

            return sikerult;

        }

        /// <summary>
        /// Fills the title list for m_Ev and the current m_AlkMod, then selects the first title.
        /// Each entry is shown as code and name joined by " - ", so code "K1" and name "Name" show
        /// as "K1 - Name". On an empty result the list stays cleared, JogcimKod keeps its previous
        /// value and false is returned.
        /// </summary>
        public bool JogcimCombotolt(short ev)
        {

            bool sikerult = false;
            m_Jogcimek.Clear();

            List<Jogcim> jogclist = dbclient.GetAllElokeszJogcimInAlk(m_Ev,m_AlkMod);


            if ((jogclist != null) && (jogclist.Count > 0))
            {
                foreach (Jogcim alkmodrec in jogclist)
                {
                    {

                        KodTablaStringClass jogcimrec = new KodTablaStringClass();
                        jogcimrec.Kod = alkmodrec.jogcimkod;
                        jogcimrec.Nev = alkmodrec.jogcimkod + " - " + alkmodrec.jogmegnev;


                        m_Jogcimek.Add(jogcimrec);


                    }

                }

                KodTablaStringClass elsorec = m_Jogcimek.ElementAt<KodTablaStringClass>(0);
                JogcimKod = elsorec.Kod ;


                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Jogcimek"));

                }

                sikerult = true;

            }

           

            return sikerult;

        }

        /// <summary>
        /// True only for kind 1, the only kind that needs a payroll date.
        /// </summary>
        public bool DatumBeker { get { return (m_Fajta == 1); } }
        #endregion

        /// <summary>
        /// Null until the first LoadDataToGrid call assigns the collection's default view.
        /// </summary>
        public ICollectionView SzelokeszitRecords
        {
            get
            {
                return m_SzelokeszitView;
            }
            set
            {
                m_SzelokeszitView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzelokeszitRecords"));
                }
            }
        }

        #region

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        berdataprovider dbclient = null;

       

        private ICollectionView m_SzelokeszitView = null;

        /// <summary>
        /// After confirmation, writes every row of the view through the provider. The kind picks
        /// the record type, and existence checks pick the operation code. Code 0 is used when no
        /// record exists yet, code 1 when one exists and is written again, and code 2 for an
        /// existing record whose new value is zero. A failing row adds its error text and the loop
        /// goes on with the next row.
        /// </summary>
        private void LetarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Edit mode ends below only when the user confirms this question.
            if (MessageBox.Show("Biztosan szeretné tárolni a módosított számfejtés előkészítés értékeket? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Collects the err text of each failed call, shown together after the loop.
                List<string> hibadolgozok_list = new List<string>();
                foreach (EditableCsoportosSzamfejtesElokeszitesAdat rec in (SzelokeszitRecords))
                {
                    
                    // m_Fajta is the same for every row. Kind 1 casts m_Datum to DateTime, so a
                    // date must be selected when Fajta is 1.
                    if (m_Fajta == 0)
                    {
                        Szelokeszit adatrec = new Szelokeszit()
                        {
                            ev = m_Ev,
                            dolg_alk_id = rec.DolgAlkId,
                            jogcimkod = m_JogcimKod,
                            elokesz_ertek = (decimal)rec.Record.ElokeszErtek,
                            devrovnev = rec.Record.DevrovNev
                        };

                        string err = string.Empty;

                        // A zero value with no stored yearly record needs no call at all.
                        if (rec.ElokeszErtek == 0)
                        {
                            if (dbclient.SzelokeszitExists(adatrec))
                            {
                                if (!dbclient.SzelokeszitMuv(adatrec, 2, ref err))
                                {
                                    hibadolgozok_list.Add(err);
                                }
                            }
                        }
                        else
                        {
                            if (dbclient.SzelokeszitExists(adatrec))
                            {
                                //Inserts a record if it didn't exists earlier, update if it exists

                                if (!dbclient.SzelokeszitMuv(adatrec, 1, ref err))
                                {
                                    hibadolgozok_list.Add(err);
                                }
                            }
                            else
                            {
                                //Inserts a record if it didn't exists earlier, update if it exists

                                if (!dbclient.SzelokeszitMuv(adatrec, 0, ref err))
                                {
                                    hibadolgozok_list.Add(err);
                                }
                            }
                        }
                    }
                    else
                    {
                        //Inserts a record if it didn't exists earlier, update if it exists
                        SzelokeszitDatumra dtrec = new SzelokeszitDatumra()
                        {
                            fej_datum = (DateTime)m_Datum,
                            dolg_alk_id = rec.DolgAlkId,
                            jogcimkod = m_JogcimKod,
                            elokesz_ertek = (decimal)rec.Record.ElokeszErtek,
                            devrovnev = rec.Record.DevrovNev
                        };

                        string err = string.Empty;

                        // A zero for a date is still written, with code 1 or 0, when a yearly
                        // record exists for the same year, record and title. Without such a yearly
                        // record, an existing dated record goes through code 2 and a missing one
                        // is left alone.
                        if (rec.ElokeszErtek == 0)
                        {

                            Szelokeszit evesrec = new Szelokeszit()
                            {
                                ev = m_Ev,
                                dolg_alk_id = rec.DolgAlkId,
                                jogcimkod = m_JogcimKod,
                                elokesz_ertek = (decimal)rec.Record.ElokeszErtek,
                                devrovnev = rec.Record.DevrovNev
                            };

                            if (dbclient.SzelokeszitExists(evesrec))
                            {
                                if (dbclient.SzelokeszitDatumraExists(dtrec))
                                {
                                    if (!dbclient.SzelokeszitDatumraMuv(dtrec, 1, ref err))
                                    {
                                        hibadolgozok_list.Add(err);
                                    }
                                }
                                else
                                {
                                    if (!dbclient.SzelokeszitDatumraMuv(dtrec, 0, ref err))
                                    {
                                        hibadolgozok_list.Add(err);
                                    }
                                }

                            }
                            else
                            {
                                if (dbclient.SzelokeszitDatumraExists(dtrec))
                                {
                                    if (!dbclient.SzelokeszitDatumraMuv(dtrec, 2,ref err))
                                    {
                                        hibadolgozok_list.Add(err);
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (dbclient.SzelokeszitDatumraExists(dtrec))
                            {
                                //Inserts a record if it didn't exists earlier, update if it exists

                                if (!dbclient.SzelokeszitDatumraMuv(dtrec, 1, ref err))
                                {
                                    hibadolgozok_list.Add(err);
                                }
                            }
                            else
                            {
                                //Inserts a record if it didn't exists earlier, update if it exists

                                if (!dbclient.SzelokeszitDatumraMuv(dtrec, 0, ref err))
                                {
                                    hibadolgozok_list.Add(err);
                                }
                            }
                        }
                    }
                }

                // All collected errors are shown in one message, one per line.
                if (hibadolgozok_list.Count > 0)
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + string.Join(Environment.NewLine, hibadolgozok_list), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                return;
            }

            // Reached after confirmation even when some rows failed. Edit mode ends, and failed
            // rows keep their edited values in the grid.
            InEditMode = false;
        }

        /// <summary>
        /// Asks only in edit mode and only when at least one row has Valtozott set. Cancel keeps
        /// the window open through e.Cancel; OK closes it and the edits are dropped.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_InEditMode)
            {

                if ((from b in m_Szelokeszitek where b.Valtozott == true select b).Count() != 0)
                {
                    if (MessageBox.Show("Biztos, hogy tárolás nélkül szeretné bezárni az ablakot? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private string m_KeresettDolgozo = string.Empty;

        public string KeresettDolgozo
        {
            get
            {
                return m_KeresettDolgozo;
            }
            set
            {
                m_KeresettDolgozo = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }

            }
        }



        /// <summary>
        /// Moves the current row to the first row, in sorted view order, whose Nev starts with the
        /// typed text, ignoring case. Typing "ab" matches Nev "ABCD", because its first two letters
        /// upper-cased give "AB". A name shorter than the text is compared whole, so it never
        /// matches a longer text. Empty text leaves the position alone.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = (sender as TextBox).Text;

            if (text != "")
            {
                foreach (EditableCsoportosSzamfejtesElokeszitesAdat rec in (SzelokeszitRecords))
                {
                    
                    if (rec.Nev.Substring(0, Math.Min(text.Length, rec.Nev.Length)).ToUpper() == text.ToUpper())
                            {
                                SzelokeszitRecords.MoveCurrentTo(rec);
                                // Scrolls to the grid's SelectedItem right after the view's
                                // current item moves.
                                SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);
                                break;
                            }
                }
            }

        }


        /// <summary>
        /// Turns navigation keys in the value text box into row moves. Up, Down, Return, Tab, Home,
        /// End, PageUp and PageDown move the view's current row and are marked handled, so the text
        /// box does not act on them. Left and Right are not handled, so they still move the caret.
        /// </summary>
        private void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    if (SzelokeszitRecords.IsCurrentBeforeFirst == false)
                    {
                        SzelokeszitRecords.MoveCurrentToPrevious();
                        if (SzelokeszitDataGrid.SelectedItem != null) SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);

                    }
                    e.Handled = true;
                    break;
                case Key.Return:
                case Key.Down:
                    if (SzelokeszitRecords.IsCurrentAfterLast == false)
                    {
                        SzelokeszitRecords.MoveCurrentToNext();
                        if (SzelokeszitDataGrid.SelectedItem != null)
                        {
                            SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);

                        }


                    }
                    e.Handled = true;
                    break;
                case Key.Home:
                    SzelokeszitRecords.MoveCurrentToFirst();
                    if (SzelokeszitDataGrid.SelectedItem != null) SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.End:
                    SzelokeszitRecords.MoveCurrentToLast();
                    if (SzelokeszitDataGrid.SelectedItem != null) SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.Tab:
                    // Only the left Shift key is checked, so Tab with the right Shift key moves
                    // forward.
                    if (Keyboard.IsKeyDown(Key.LeftShift))
                    {
                        if (SzelokeszitRecords.IsCurrentBeforeFirst == false)
                        {
                            SzelokeszitRecords.MoveCurrentToPrevious();
                            if (SzelokeszitDataGrid.SelectedItem != null) SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);

                        }
                    }
                    else
                    {
                        if (SzelokeszitRecords.IsCurrentAfterLast == false)
                        {
                            SzelokeszitRecords.MoveCurrentToNext();
                            if (SzelokeszitDataGrid.SelectedItem != null) SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);

                        }

                    }

                    e.Handled = true;
                    break;
                case Key.PageUp:
                    // Convert.ToInt32 rounds to the nearest integer. At position 25 with a page
                    // size of 12.6, 25 − 12.6 = 12.4 gives row 12. From position 5 the result is
                    // clamped to 0.
                    int nextPositionU = Math.Max(0, Convert.ToInt32(SzelokeszitRecords.CurrentPosition - m_SorokSzamaGridben));
                    SzelokeszitRecords.MoveCurrentToPosition(nextPositionU);
                    if (SzelokeszitDataGrid.SelectedItem != null) SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.PageDown:
                    // Counts the view's rows by enumerating them to find the last index. With 30
                    // rows, position 25 and page size 10, the target is min(29, 35) = 29.
                    int nextPositionD = 0;
                    foreach (EditableCsoportosSzamfejtesElokeszitesAdat rec in (SzelokeszitRecords))
                    {
                        nextPositionD += 1;
                    }
                    nextPositionD = Math.Min(nextPositionD - 1, Convert.ToInt32(SzelokeszitRecords.CurrentPosition + m_SorokSzamaGridben));
                    SzelokeszitRecords.MoveCurrentToPosition(nextPositionD);
                    if (SzelokeszitDataGrid.SelectedItem != null) SzelokeszitDataGrid.ScrollIntoView(SzelokeszitDataGrid.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.Left:
                    break;
                case Key.Right:
                    break;

            }

        }
        /// <summary>
        /// Page size for PageUp and PageDown, taken from the grid's viewport height. It is 0 until
        /// Window_Loaded, and with 0 paging leaves the position unchanged.
        /// </summary>
        private double m_SorokSzamaGridben = 0;

        /// <summary>
        /// Reads ViewportHeight from the ScrollViewer found inside the grid. If no ScrollViewer is
        /// found, the previous page size stays.
        /// </summary>
        private void SetSorokSzama()
        {
            var datagridscroller = VisualTreeHelpers.FindChild<ScrollViewer>(SzelokeszitDataGrid);
            if (datagridscroller != null)
            {
                m_SorokSzamaGridben = datagridscroller.ViewportHeight;
            }
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetSorokSzama();
        }


        /// <summary>
        /// Recomputed on every resize, so the page size follows the visible height of the grid.
        /// </summary>
        private void SzelokeszitDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetSorokSzama();
        }



        /// <summary>
        /// Clears the focus flag on the row being left. CurrentChanged sets it on the new row, so
        /// these handlers move ErtekIsFocused along with the current row.
        /// </summary>
        private void SzelokeszitRecords_CurrentChanging(object sender, System.ComponentModel.CurrentChangingEventArgs e)
        {
            if (this.SzelokeszitRecords.CurrentItem != null)
            {
                EditableCsoportosSzamfejtesElokeszitesAdat leltrec = (EditableCsoportosSzamfejtesElokeszitesAdat)this.SzelokeszitRecords.CurrentItem;
                leltrec.ErtekIsFocused = false;
            }
        }

        private void SzelokeszitRecords_CurrentChanged(object sender, EventArgs e)
        {
            if (this.SzelokeszitRecords.CurrentItem != null)
            {
                EditableCsoportosSzamfejtesElokeszitesAdat szrec = (EditableCsoportosSzamfejtesElokeszitesAdat)this.SzelokeszitRecords.CurrentItem;
                szrec.ErtekIsFocused = true;
                // Runs a synchronous layout pass on the grid's dispatcher right after the flag is
                // set on the new current row.
                SzelokeszitDataGrid.Dispatcher.Invoke(delegate { SzelokeszitDataGrid.UpdateLayout(); });
            }

        }

        /// <summary>
        /// After confirmation, reloads from the database and keeps the current row by DolgAlkId.
        /// Unsaved edits are discarded by the reload.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Ha frissiti az adatokat az adatbázisból, a még le nem tárolt adatok elvesznek. Biztos frissíteni szeretné?  ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                LoadDataToGrid((EditableCsoportosSzamfejtesElokeszitesAdat)this.SzelokeszitRecords.CurrentItem);
            }
        }

        
        private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void comboBoxFizbizdat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Opens a modal dialog, owned by this window, for a new preparation date. Its result is
        /// handled in UjElokeszitPopup_Closed.
        /// </summary>
        private void UjElokeszButton_Click(object sender, RoutedEventArgs e)
        {
            UjElokeszitPopup ujelokesz_popup = new UjElokeszitPopup(this.dbclient, 0);
            ujelokesz_popup.Owner = Window.GetWindow(this);
            ujelokesz_popup.WindowTitle = "Új számfejtés előkészítés";
            ujelokesz_popup.Closed += UjElokeszitPopup_Closed;

            ujelokesz_popup.ShowDialog();
        }

        /// <summary>
        /// Detaches itself first. On a true DialogResult it selects the dialog's FejDatum.
        /// DatumComboTolt adds that date to the list if the database does not return it yet, the
        /// combo is set to it, and the grid reloads starting at the first row.
        /// </summary>
        private void UjElokeszitPopup_Closed(object sender, EventArgs e)
        {
            UjElokeszitPopup popup = sender as UjElokeszitPopup;

            if (popup != null)
            {
                popup.Closed -= UjElokeszitPopup_Closed;
                if ((popup.DialogResult.HasValue) && ((bool)popup.DialogResult))
                {
                    
                    DateTime kivaldat = popup.FejDatum;

                    Datum=kivaldat;

                    DatumComboTolt(m_Datum);

                    comboBoxFizbizdat.SelectedItem = m_Datum;

                    LoadDataToGrid(null);


                }


            }
        }

        /// <summary>
        /// Reloads the title list for the mode held in m_AlkMod and selects the first title in it.
        /// </summary>
        private void alkmodCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            JogcimCombotolt(m_Ev);
        }

        private void comboBoxJogcim_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Enters edit mode and reloads the grid from the database, starting at the first row, so
        /// editing begins from the stored values.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            InEditMode = true;

            LoadDataToGrid(null);
        }

        /// <summary>
        /// Leaves edit mode without storing or reloading. Edited values stay in the rows until the
        /// next load.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            InEditMode = false;
        }
    }
}
