/*
 * Copies the previous year's list headers (Bexfej) and their rows into the selected year.
 * AttoltButton_Click refuses when the target year already has headers or the year before has none,
 * then asks for confirmation. Inside a progress dialog it copies each previous-year header whose
 * kexfejkod contains the old two-digit year. The code is rewritten to the new two-digit year and
 * the template name is mapped through the static cserelendok table. The first failed header or row
 * copy stops the loop and shows the collected error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_listakattolt.xaml
    /// </summary>
    public partial class wind_listakattolt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider handed in by the caller; the checks and copies go through it.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Target year; starts as prgvar.Aktidoszak_id and is bound through EvBe.
        /// </summary>
        private short m_EvBe;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_listakattolt(berdataprovider DBClient)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_EvBe = prgvar.Aktidoszak_id;
        }

        public short EvBe
        {
            get { return m_EvBe; }
            set
            {
                // Setting EvBe only notifies; nothing is loaded until the button is pressed.
                m_EvBe = value;
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("EvBe")); }
            }
        }
        public System.Collections.Generic.List<idoszakwidthparams> Idoszakok
        {
            // Returns the list held by prgvar itself.
            get { return prgvar.idoszakok; }
        }

        private void AttoltButton_Click(object sender, RoutedEventArgs e)
        {
            //ha abban az évben vannak listák figyelmeztetjük, hogy az átvétel nem lehetséges
            if (dbclient.VanBexfejEvhez(m_EvBe))
            {
                // Copying into a year that already has headers is refused outright, with no merge.
                MessageBox.Show("Ebben az évben már van lista, a listák átvétele az előző évből nem lehetséges!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //ha a kiválasztott évet megelőző évben nincsenek listák, figyelmeztetjük, hogy az átvétel nem lehetséges
            if (dbclient.VanBexfejEvhez(Convert.ToInt16(m_EvBe-1)) == false)
            {
                // m_EvBe-1 is computed as int, and Convert.ToInt16 narrows it back to short for
                // the call.
                MessageBox.Show("A kiválasztott évet megelőző évben nincsenek listák, az átvétel nem lehetséges!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //rákérdeznék, hogy tényleg indítható-e a művelet
            string kerdeseg = "Ha elindítja ezt a műveletet a program átveszi az előző éves listákat az aktuális évbe." 
                + System.Environment.NewLine;
            kerdeseg += "Biztos, hogy el szeretné indítani?";
            // Nothing is written unless the user confirms with OK.
            if (MessageBox.Show(kerdeseg, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                //végig kell hívni a csere metódust az első két és 2 karaktert, de csak a kexfejekod-nál!
                string evstrregiben = (Convert.ToInt16(m_EvBe - 1)).ToString().Trim().Substring(2, 2);
                // The two-digit strings are characters 2 and 3 of the decimal year: for 2019 the
                // new string is "19" and the old one, from 2018, is "18". A year with fewer than
                // four digits makes Substring throw.
                string evstrujban = (Convert.ToInt16(m_EvBe)).ToString().Trim().Substring(2, 2);

                // Headers are fetched before the wait cursor and progress dialog start.
                var elozoeveslistak = dbclient.GetAllBexfej(Convert.ToInt16(m_EvBe - 1));
                // The wait cursor is cleared only after Execute returns.
                Mouse.OverrideCursor = Cursors.Wait;
                bool hiba = false;
                string _errormess = string.Empty;
                //átveszem az előző éves listafejeket és a hozzájuk tartozó sorokat
                var _result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Listák átvétele...", (bw) =>
                {
 
                    // Headers whose kexfejkod lacks the old two-digit string are skipped and not
                    // copied.
                    foreach (Bexfej elozofej in elozoeveslistak)
                    {
                        // Plain substring match, so the old two digits count anywhere in the code.
                        if (elozofej.kexfejkod.Contains(evstrregiben))
                        {
                            //azt kell leellenőrizni, hogy szerepel-e a cserelendő sablonok tomb-ben a nev, ha igen 
                            //akkor a sablonnevbe azt a nevet kell rakni, ami a csere listában benne van
                            string ujsoblonnev = elozofej.exc_sablonnev;
                            // Scans every entry without stopping, so if several share RegiSablon
                            // the last one wins. Comparison is exact and case-sensitive, and an
                            // unmatched name is kept unchanged.
                            foreach (SablonCsere sc in cserelendok)
                            {
                                if (sc.RegiSablon == elozofej.exc_sablonnev)
                                {
                                    ujsoblonnev = sc.UjSablon;
                                }
                            }
                            // The old and new two-digit strings are passed to
                            // StringExtensions.MindStringCsere to form the new header code.
                            string ujkexfejkod = StringExtensions.MindStringCsere(elozofej.kexfejkod, evstrregiben, evstrujban);
                            ProgressDialog.ProgressDialog.Report(bw, elozofej.megnevezes);
                            // The new header takes the target year and today's date as version;
                            // doktip, kexfej_param and megnevezes are copied unchanged.
                            Bexfej kiirand = new Bexfej
                            {
                                exc_ev = Convert.ToInt16(m_EvBe),
                                doktip = elozofej.doktip,
                                exc_sablonnev = ujsoblonnev,
                                exc_verzio = DateTime.Now.Date,
                                kexfejkod = ujkexfejkod,
                                kexfej_param = elozofej.kexfej_param,
                                megnevezes = elozofej.megnevezes
                            };
                            // Saves with operation code 0. The new header's kexfejid is then read
                            // and passed as the target of the row copy.
                            if (dbclient.BexfejMuv(kiirand, 0, ref _errormess))     // a fej rekord be lett mentve
                            {                                                       // ha sikeres volt a fej mentése, akkor a sorokat is át kell tölteni.
                                if (!dbclient.MindenBexsorAttolt(elozofej.kexfejid, kiirand.kexfejid, ref _errormess))
                                {
                                    // Stops at the first row copy failure; headers and rows
                                    // already copied stay in place.
                                    hiba = true;
                                    break;
                                }
                            }
                            else
                            {
                                // A failed header save also stops the whole loop.
                                hiba = true;
                                break;
                            }
                        }
                    }
                }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                Mouse.OverrideCursor = null;
                // _errormess holds the message from the call that failed.
                if (hiba == true)
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _errormess,
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Fixed old-to-new template file name table used by the header copy. Names are matched
        /// whole against exc_sablonnev; a header whose template is not listed keeps its name.
        /// </summary>
        private static List<SablonCsere> cserelendok = new List<SablonCsere>
            {
                new SablonCsere
                {
                    RegiSablon = "18utalandoahr.xlsx",
                    UjSablon = "19utalandoahr.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "utalandoahavszu.xlsx",
                    UjSablon = "19utalandoahavszu.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "Utalandó néves.xlsx",
                    UjSablon = "19Utalandó néves.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "Utalandó adók.xlsx",
                    UjSablon = "19Utalandó adók.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "Utalandó adBEV.xlsx",
                    UjSablon = "19Utalandó adBEV.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "teljesfizjarlista.xlsx",
                    UjSablon = "19teljesfizjarlista.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "teljesfizetesilista.xlsx",
                    UjSablon = "19teljesfizetesilista.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "SZJA karton.xlsx",
                    UjSablon = "19SZJA karton.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18rehab_elleno.xlsx",
                    UjSablon = "19rehab_elleno.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18nyszemkedv.xlsx",
                    UjSablon = "19nyszemkedv.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18nyktgekrol.xlsx",
                    UjSablon = "19nyktgekrol.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18nyelsohazas.xlsx",
                    UjSablon = "19nyelsohazas.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18nycsalkedv.xlsx",
                    UjSablon = "19nycsalkedv.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "munkaeroklts.xlsx",
                    UjSablon = "19munkaerőklts.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "munkaerokoltseg.xlsx",
                    UjSablon = "19munkaerokoltseg.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18mignyugdijhoz.xlsx",
                    UjSablon = "19mignyugdijhoz.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18M30EKHO.xlsx",
                    UjSablon = "19M30EKHO.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "kshmugyijel.xlsx",
                    UjSablon = "19kshmugyijel.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "konyvelesellenorzo.xlsx",
                    UjSablon = "19konyvelesellenorzo.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "17kivaseged.xlsx",
                    UjSablon = "19kivaseged.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18Kimutazadomentess.xlsx",
                    UjSablon = "19Kimutazadomentess.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18KimutazadomentesA.xlsx",
                    UjSablon = "19KimutazadomentesA.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "17Kimutatasaberenkivulijutt.xlsx",
                    UjSablon = "19Kimutatasaberenkivulijutt.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "17Kimutatasaberenkivulijuts.xlsx",
                    UjSablon = "19Kimutatasaberenkivulijuts.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "17Kimutaberenkivulneknems.xlsx",
                    UjSablon = "19Kimutaberenkivulneknems.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "17Kimutaberenkivulneknemm.xlsx",
                    UjSablon = "19Kimutaberenkivulneknemm.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18kilepokosszes2018.xlsx",
                    UjSablon = "19kilepokosszes2019.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "kifliberenkiv.xlsx",
                    UjSablon = "19kifliberenkiv.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18Jarullevfizkot.xlsx",
                    UjSablon = "19Jarullevfizkot.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18Jarullevfizkos.xlsx",
                    UjSablon = "19Jarullevfizkos.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18Jarulekokberlistasze.xlsx",
                    UjSablon = "19Jarulekokberlistasze.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "Igazosztalek.xlsx",
                    UjSablon = "19Igazosztalek.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18igazoleho14_18.xlsx",
                    UjSablon = "19igazoleho14_18.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "17igazolallasker.xlsx",
                    UjSablon = "19igazolallasker.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18Igazlevjarul.xlsx",
                    UjSablon = "19Igazlevjarul.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "Ig_nyugd_részére_lev_nyugdíj.xlsx",
                    UjSablon = "19Ig_nyugd_részére_lev_nyugdíj.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18FizetésibizonylatTablazat.xlsx",
                    UjSablon = "19FizetésibizonylatTablazat.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18Fizbiztet1old.xlsx",
                    UjSablon = "19Fizbiztet1old.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "14ehonyil16.xlsx",
                    UjSablon = "19ehonyil.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "egyenivallbefkothavibont.xlsx",
                    UjSablon = "19egyenivallbefkothavibont.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "dolgozoiadojarul.xlsx",
                    UjSablon = "19dolgozoiadojarul.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "berletidijkifizetesilista.xlsx",
                    UjSablon = "19berletidijkifizetesilista.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "18állományba_nemtart.xlsx",
                    UjSablon = "19állományba_nemtart.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "Adok1708Aszerintib.xlsx",
                    UjSablon = "19Adok1908Aszerintib.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "Adok1708Aszadott.xlsx",
                    UjSablon = "19Adok1908Aszadott.xlsx"
                },
                new SablonCsere
                {
                    RegiSablon = "ADATLAP_2018.xlsx",
                    UjSablon = "19ADATLAP_2019.xlsx"
                }
            };

    }
}
