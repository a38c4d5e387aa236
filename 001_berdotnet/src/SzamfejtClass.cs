using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace berdotnet
{
    public class SzamfejtClass
    {

        private DateTime m_Szamfejtdat;
        private DateTime m_ElszKezd;
        private DateTime m_ElszVeg;
        public DateTime Szamfejtdat { get => m_Szamfejtdat; set => m_Szamfejtdat = value; }
        public DateTime ElszKezd { get => m_ElszKezd; set => m_ElszKezd = value; }
        public DateTime ElszVeg { get => m_ElszVeg; set => m_ElszVeg = value; }
        public bool VanSzamfejtElokeszit { get => m_VanSzamfejtElokeszit; set => m_VanSzamfejtElokeszit = value; }
        public bool NincsSzamfejtesHonapban { get => m_NincsSzamfejtesHonapban; set => m_NincsSzamfejtesHonapban = value; }
        public bool EgyszerusitettIdoszakonkent { get => m_EgyszerusitettIdoszakonkent; set => m_EgyszerusitettIdoszakonkent = value; }
        public short CsoportMod { get => m_CsoportMod; set => m_CsoportMod = value; }
        public short HokoziSzamfejtes { get => m_HokoziSzamfejtes; set => m_HokoziSzamfejtes = value; }

        public bool MindentTorol { get => m_MindentTorol; set => m_MindentTorol = value; }
        public bool LetiltTorol { get => m_LetiltTorol; set => m_LetiltTorol = value; }

        private List<string> m_Uzenetek = new List<string>();

        public List<string> Uzenetek
        {
            get
            {
                return m_Uzenetek;
            }
        }
        private berdataprovider dbclient = null;
        private KifejezesKiertekelo m_KifKiert = null;
        private KifejezesKiertekelo m_ReszfaKifKiert = null;
        private BerKifejezesParameter m_BerPar = null;
        private int m_SzamfejtesIsmetles = 12;

        private bool m_VanSzamfejtElokeszit = true;
        private bool m_NincsSzamfejtesHonapban = true;
        private bool m_EgyszerusitettIdoszakonkent = false;
        private short m_CsoportMod = 0;
        private bool m_MindentTorol = false;
        private bool m_LetiltTorol = false;
        private short m_HokoziSzamfejtes = 0;


        public SzamfejtClass(berdataprovider DBClient)
        {
            dbclient = DBClient;
            dbclient.AltparKiolvas();
            m_SzamfejtesIsmetles = prgvar.AltPar.SzamfejtIsm;
            if (m_SzamfejtesIsmetles == 0)
                m_SzamfejtesIsmetles = 12;
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_KifKiert = new KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));
            m_ReszfaKifKiert = new KifejezesKiertekelo(true);
            m_ReszfaKifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_ReszfaKifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_ReszfaKifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));
        }


        public void CsoportSzamfejt(List<SzamfejtSegedAdat> dolgalkok, ref int jo, ref int rossz)
        { 

            m_Uzenetek.Clear();

            m_BerPar.Szamfejtdat = m_Szamfejtdat;
            m_BerPar.Datumig = m_ElszVeg;
            m_BerPar.Datumtol = m_ElszKezd;
            m_BerPar.KepletTipus = 0;
            m_BerPar.HokoziSzamfejtes = m_HokoziSzamfejtes;

            m_BerPar.GlobalisValtozoTolt();
            m_BerPar.DevizaArfolyamok = dbclient.Getarfolyamok(m_Szamfejtdat);

            // ii drives the "n/count" progress text and the numbered header of each employee's
            // message block, so it must advance exactly once per employee, at the end of the loop
            // body.
            int ii = 1;
            int _jo = 0;
            int _rossz = 0;
            var b = ProgressDialog.ProgressDialog.Execute(System.Windows.Application.Current.MainWindow, "Csoportos bérszámfejtés...", (bw) =>
            {
                foreach (var rugalk in dolgalkok)
                {
                    ProgressDialog.ProgressDialog.Report(bw, ii.ToString() + "/" + dolgalkok.Count().ToString() + "  " + rugalk.DolgNev);
                    // A blank separator goes before every block except the first, so the message
                    // list never starts with an empty line.
                    if (ii > 1)
                        m_Uzenetek.Add(Environment.NewLine);
                    m_Uzenetek.Add(ii.ToString() + ". " + rugalk.DolgNev + " " +
                        rugalk.Adoszam + " " + rugalk.AlkMegnev);

                    bool baj = false;



                    // Start from the batch period; ElszidoszakAllit may narrow or move it per
                    // employee, so each iteration begins from the batch values again and never
                    // from the previous employee's result.
                    DateTime Elszkezd = m_ElszKezd;
                    DateTime Elszvege = m_ElszVeg;
                    dbclient.ElszidoszakAllit(rugalk.DolgAlkID, m_Szamfejtdat, Elszkezd, Elszvege, ref Elszkezd, ref Elszvege);

                    m_BerPar.Datumtol = Elszkezd;
                    m_BerPar.Datumig = Elszvege;

                    DateTime szamfejtdatuma = m_Szamfejtdat;
                    // For an employment with AlkAzon "Z", a non-blank EgyszeruJelleg and an exit
                    // date before the payroll date, the payroll is dated on the exit date. A
                    // lifted nullable comparison with a null KilepDat is false, so Value is never
                    // read on null.
                    if (rugalk.AlkAzon == "Z" && !string.IsNullOrWhiteSpace(rugalk.EgyszeruJelleg))
                    {
                        if (rugalk.KilepDat < m_Szamfejtdat)
                        {
                            szamfejtdatuma = rugalk.KilepDat.Value;
                            if (dbclient.SzfejDatumExists(rugalk.DolgAlkID, szamfejtdatuma))
                            {
                                m_Uzenetek.Add("Már volt számfejtése " + szamfejtdatuma.ToString("yyyy.MM.dd") + " dátummal");
                                baj = true;
                            }
                        }
                    }

                    // In per-period mode the employee's own period and date replace the batch
                    // values, but only when all three are set; otherwise the dates computed above
                    // stay.
                    if (m_EgyszerusitettIdoszakonkent)
                    {
                        if(rugalk.ElszKezd.HasValue && rugalk.ElszVeg.HasValue && rugalk.Szamfejtdat.HasValue)
                        {
                            Elszkezd = rugalk.ElszKezd.Value;
                            Elszvege = rugalk.ElszVeg.Value;
                            szamfejtdatuma = rugalk.Szamfejtdat.Value;
                            if (dbclient.SzfejDatumExists(rugalk.DolgAlkID, szamfejtdatuma))
                            {
                                m_Uzenetek.Add("Már volt számfejtése " + szamfejtdatuma.ToString("yyyy.MM.dd") + " dátummal");
                                baj = true;
                            }

                        }
                    }

                    // The evaluator must see the effective payroll date before any formula runs.
                    // The wage and rate checks below still use the batch date m_Szamfejtdat.
                    m_BerPar.Szamfejtdat = szamfejtdatuma;

                    if (!baj)
                    {
                        // Each employment kind needs its own base data on the payroll date:
                        // monthly wage for A/Q and 1/2, hourly wage for B, either of the two for
                        // C/E. A zero result counts as missing.
                        if ("AQ".Contains(rugalk.AlkAzon))
                        {
                            if (dbclient.GetHaviber(rugalk.DolgAlkID, m_Szamfejtdat) == 0)
                            {
                                m_Uzenetek.Add("A dolgozónak nincs meghatározva a számfejtés dátumakor érvényes Havi besorolási bére!");
                                baj = true;
                            }
                        }
                        else
                        if (rugalk.AlkAzon == "B")
                        {
                            if (dbclient.GetOraber(rugalk.DolgAlkID, m_Szamfejtdat) == 0)
                            {
                                m_Uzenetek.Add("A dolgozónak nincs meghatározva a számfejtés dátumakor érvényes óra bére!");
                                baj = true;
                            }
                        }
                        else
                        if ("CE".Contains(rugalk.AlkAzon))
                        {
                            if (dbclient.GetOraber(rugalk.DolgAlkID, m_Szamfejtdat) == 0
                                && dbclient.GetHaviber(rugalk.DolgAlkID, m_Szamfejtdat) == 0)
                            {
                                m_Uzenetek.Add("A dolgozónak nincs meghatározva a számfejtés dátumakor érvényes havi vagy óra bére!");
                                baj = true;
                            }
                        }
                        else
                        if ("12".Contains(rugalk.AlkAzon))
                        {
                            if (dbclient.GetHaviber(rugalk.DolgAlkID, m_Szamfejtdat) == 0)
                            {
                                m_Uzenetek.Add("Az 1 és 2 alkalmazás módnál az alkalmazottak esetében a besorolási bért és a heti munkaidőt is ki kell tölteni. " +
                                              "Ha az EKHO - s jövedelmet megbízási díjként szeretné számfejteni, úgy azt a 4 alkalmazás módban tegye meg, ahol nincs besorolási bér és nincs heti munkaidő."
                                            );
                                baj = true;
                            }
                        }
                        else
                        if (rugalk.AlkAzon == "X")
                        {
                            // X and P/V/D are checked against the effective period, not against
                            // the payroll date.
                            if (!dbclient.NormativaRendben(rugalk.DolgAlkID, Elszkezd))
                            {
                                m_Uzenetek.Add("A dolgozónak nincs meghatározva az elszámolási időszakban érvényes napi normatívája");
                                baj = true;
                            }
                        }
                        else
                        if (rugalk.AlkAzon == "P" || rugalk.AlkAzon == "V" || rugalk.AlkAzon == "D")
                        {
                            if (!dbclient.SzuneteltetesRendben(rugalk.DolgAlkID, Elszkezd, Elszvege))
                            {
                                m_Uzenetek.Add("A cég tevékenység szünetetetése nincs összhangban az időadatokban lévő kiesőidő (51) beállítással. ");
                                baj = true;
                            }
                        }

                        // Every currency used in the wage must have a rate on the payroll date.
                        // All missing currencies are reported, not just the first.
                        if (prgvar.CegAltPar.VanDevizasDolgozo == 1)
                        {
                            var dev = dbclient.DolgalknalHasznaltDevizak(rugalk.DolgAlkID, m_Szamfejtdat,
                                    rugalk.AlkAzon == "B" ? (short)1 : (short)0);
                            if(dev.Count > 0)
                            {
                                foreach (var dv in dev)
                                {
                                    if(!dbclient.BSzfejArfolyamDatumExists(dv, m_Szamfejtdat))
                                    {
                                        m_Uzenetek.Add("A dolgozó bérének van devizában meghatározott része. Nincs megadva a " + dv + " árfolyam értéke a számfejtés dátumakor.");
                                        baj = true;
                                    }
                                }
                            }
                        }

                        // Foreign minimum-wage hours are checked only from the year
                        // prgvar.EUValtEv on, and only when recording them is switched on.
                        if (prgvar.CegAltPar.RogzitEUOrat == 1 && m_Szamfejtdat.Year >= prgvar.EUValtEv)
                        {
                            var dev = dbclient.DevUJEUOraForDolgAlk(rugalk.DolgAlkID, m_Szamfejtdat, Elszkezd, Elszvege);
                            if (dev.Count > 0)
                            {
                                foreach (var dv in dev)
                                {
                                    if (!dbclient.BSzfejArfolyamDatumExists(dv, m_Szamfejtdat))
                                    {
                                        m_Uzenetek.Add("A dolgozónak van külföldi miniálbéres órája rögzítve. Nincs megadva a " + dv + " árfolyam értéke a számfejtés dátumakor.");
                                        baj = true;
                                    }
                                }
                            }
                        }

                    }

                    if (!baj)
                    {
                        // If the timesheet month is missing, it is created so the formulas have
                        // time data. A failed creation stops this employee.
                        if (!dbclient.IdoadatExist(rugalk.DolgAlkID, m_Szamfejtdat.Year, m_Szamfejtdat.Month, rugalk.Keretes))
                        {
                            string error_message = string.Empty;
                            if(!dbclient.IdoadatHonapLetrehoz(rugalk.DolgAlkID,m_Szamfejtdat.Year, m_Szamfejtdat.Month, rugalk.Keretes, rugalk.Hetiora, out error_message))
                            {
                                m_Uzenetek.Add("Hiba a az időadatok létrehozásában:" + error_message);
                                baj = true;
                            }
                        }
                    }

                    if (!baj)
                    {
                        // The evaluator's per-employee context and helper data must be loaded in
                        // this order before GetSzamfejtesSorok, because the pay item list comes
                        // from that state.
                        m_BerPar.DolgAlkId = rugalk.DolgAlkID;
                        m_BerPar.DolgKod = rugalk.DolgKod;
                        m_BerPar.AlkKapcs = rugalk.AlkKapcs;
                        m_BerPar.DolgozoKellLakhatasiTamogatas(rugalk.DolgKod);
                        m_BerPar.DolgSzamsorlevalogat(false);
                        m_BerPar.SzelokeszAttolt();
                        m_BerPar.IdoadatPotlekAttolt();
                        List<BerKifejezesParameter.ParameterKiertekelovel> szamsorok = m_BerPar.GetSzamfejtesSorok(true, 0);

                        // Deductions depend on each other's results, so all pay items are
                        // evaluated m_SzamfejtesIsmetles times. The extra pass, T ==
                        // m_SzamfejtesIsmetles, stops the loop early when VoltLetiltas returns
                        // false. Example: with the default 12 there are up to 13 passes, T from 0
                        // to 12.
                        for (int T = 0; T < m_SzamfejtesIsmetles + 1; T++)//levonásokat imsételtve
                        {
                            if (T == m_SzamfejtesIsmetles)
                            {
                                //utolsó körben csak a letiltásokat nézzük meg
                                bool volt = false;
                                if (!m_BerPar.VoltLetiltas(m_KifKiert, out volt, ref m_Uzenetek))
                                {
                                    break;
                                }
                            }

                            foreach (BerKifejezesParameter.ParameterKiertekelovel par in szamsorok)
                            {

                                // The year-to-date total for an annually capped item is read only
                                // on the first pass, so later passes compare against the same
                                // base.
                                if (par.VanEvesMaximum && T == 0)
                                {
                                    m_KifKiert.Kifejezes = "EED([" + par.jogcimkod + "])";
                                    Ertek eevekitel;
                                    if ((eevekitel = m_KifKiert.Kiertekeles()) != null)
                                    {
                                        if (eevekitel.ErtekTipus == Ertek.Tipus.EgeszErtek) par.EvesErtek = Convert.ToDecimal(eevekitel.EgeszErtek);
                                        else if (eevekitel.ErtekTipus == Ertek.Tipus.LebegopontosErtek) par.EvesErtek = Convert.ToDecimal(eevekitel.LebegopontosErtek);
                                    }
                                }

                                Ertek jogcimertek;
                                if ((jogcimertek = par.Kiertekeles(m_BerPar)) != null)
                                {
                                    // Only integer (type 2) and floating (type 3) results are
                                    // used; any other type gives 0.
                                    decimal ertek = 0;
                                    if (jogcimertek.ErtekTipus == Ertek.Tipus.EgeszErtek) ertek = Convert.ToDecimal(jogcimertek.EgeszErtek);
                                    else if (jogcimertek.ErtekTipus == Ertek.Tipus.LebegopontosErtek) ertek = Convert.ToDecimal(jogcimertek.LebegopontosErtek);
                                    // The limits are applied in order: monthly minimum, monthly
                                    // maximum, then the annual cap. Example: year-to-date 90,
                                    // annual cap 100, computed 30 gives 10.
                                    if (par.VanHaviMinimum && ertek < par.HaviMinimumOsszeg) ertek = par.HaviMinimumOsszeg;
                                    if (par.VanHaviMaximum && ertek > par.HaviMaximumOsszeg) ertek = par.HaviMaximumOsszeg;
                                    if (par.VanEvesMaximum && par.EvesErtek + ertek > par.EvesMaximumOsszeg) ertek = par.EvesMaximumOsszeg - par.EvesErtek;
                                    SzamsorAdat rec = new SzamsorAdat();
                                    rec.DolgAlkId = rugalk.DolgAlkID;
                                    rec.Fejdatum = szamfejtdatuma;
                                    rec.Jogcim = par.jogcimkod;
                                    // Halves round away from zero at the item's decimal count,
                                    // e.g. 2.5 becomes 3 with 0 decimals.
                                    rec.Ertek = Math.Round(ertek, par.JogcimTizedes, MidpointRounding.AwayFromZero);
                                    m_BerPar.InsertOrUpdateSzsorSeged(rec);
                                }
                                else
                                {
                                    // A failing formula is reported only once, on the first pass,
                                    // but it still marks the employee failed on every pass.
                                    if (T == 0)
                                    {
                                        m_Uzenetek.Add(
                                             "Hiba a jogcím kiértékelésében:" + par.jogcimkod + " " + par.keplet + " " + Environment.NewLine
                                             + par.Kiertekelo.Hibauzenet
                                             );
                                    }
                                    baj = true;
                                }
                            }
                        }
                    }

                    // The header and the pay rows are written back and then saved together;
                    // nothing for this employee is stored before SaveChanges.
                    if (!baj)
                    {
                        var info = new SzfejAdat();
                        info.DolgAlkId = rugalk.DolgAlkID;
                        info.Fejdatum = szamfejtdatuma;
                        info.Alk = rugalk.AlkAzon;
                        info.Szdat = DateTime.Now;
                        info.ElszKezd = Elszkezd;
                        info.ElszVeg = Elszvege;
                        info.Feor = rugalk.Feor;
                        info.Bkod = rugalk.Berezkod;
                        info.Szkod = rugalk.SzervKod;
                        m_BerPar.InsertOrUpdateSzfej(info);
                        m_BerPar.DolgAlkSzamsorSegedVisszaIr();
                        m_BerPar.LevontLetiltSegedVisszaIr();
                        string error_message = "";
                        if(!m_BerPar.SaveChanges(out error_message))
                        {
                            m_Uzenetek.Add(error_message);
                            baj = true;
                        }
                    }

                    if (!baj)
                    {
                        string info_error = string.Empty;

                        // Work-number breakdown is copied only after a successful save, because it
                        // is keyed to the stored payroll date.
                        if (prgvar.CegAltPar.MunkaszamAtvesz == 1)
                        {
                            if (!dbclient.MfelbElokeszForDolgAlkToMfelb(rugalk.DolgAlkID, szamfejtdatuma, out info_error))
                            {
                                m_Uzenetek.Add("Hiba a munkaszámos felbontás áttöltésében :" + info_error);
                                baj = true;
                            }
                        }
                    }

                    if (!baj)
                    {
                        m_Uzenetek.Add(" Sikeres számfejtés");
                        _jo++;
                    }
                    else
                    {
                        m_Uzenetek.Add(" Sikertelen számfejtés");
                        _rossz++;
                    }

                    if (!baj)
                    {
                        // In mode 1 each successful payroll is opened for review on the UI thread.
                        // Returning false from the dialog stops the batch, and the remaining count
                        // is taken from the employees finished so far.
                        if (m_CsoportMod == 1)
                        {
                            var rugdol = dbclient.GetDolgozo(rugalk.DolgKod);
                            EditableDolgozoRecord DolgRecord = new EditableDolgozoRecord(dbclient, rugdol);
                            var rugdolgalk = dbclient.GetDolgAlk(rugalk.DolgAlkID);
                            EditableDolgAlkRecord DolgAlkRecord = new EditableDolgAlkRecord(dbclient, rugdolgalk);
                            var rugszfej = dbclient.GetSzfej(rugalk.DolgAlkID, szamfejtdatuma);
                            EditableSzfejRecord rec = new EditableSzfejRecord(dbclient, rugszfej);
                            rec.UjSzfej = false;
                            bool tovabb = true;
                            System.Windows.Application.Current.Dispatcher.Invoke(()=>
                            {
                                dolgozok.SzamfejtesWindow tablaWindow = new dolgozok.SzamfejtesWindow(dbclient, DolgRecord, DolgAlkRecord, rec);
                                tablaWindow.Name = "SzamfejtesWindow";
                                tablaWindow.CsoportosbolHivtak = true;
                                tovabb = (bool)tablaWindow.ShowDialog();
                            });
                            if (!tovabb)
                            {
                                int hatra = dolgalkok.Count - _jo - _rossz;
                                if (hatra > 0)
                                {
                                    m_Uzenetek.Add("A felhasználó megszakította a csoportos számfejtést " + hatra.ToString() + " dolgozó számfejtése nem készült el");
                                }
                                break;
                            }
                        }
                    }
                    ii++;
                }
            }
            , ProgressDialog.ProgressDialogSettings.WithSubLabel);

            // The ref outputs are set only after Execute returns, because the worker lambda only
            // changes the locals.
            jo = _jo;
            rossz = _rossz;
        }


        /// <summary>
        /// Recalculates payrolls already stored on the batch date. LetiltTorol rebuilds the
        /// deductions, and MindentTorol rebuilds the pay rows from scratch rather than only
        /// re-sorting the existing ones.
        /// </summary>
        public void CsoportSzamfejtAtszamol(short dolgalkszures,List<int> kijeloltdolgalkidk,List<int> kijeloltszervek, ref int jo, ref int rossz)
        {
            m_Uzenetek.Clear();

            m_BerPar.Szamfejtdat = m_Szamfejtdat;
            m_BerPar.Datumig = m_ElszVeg;
            m_BerPar.Datumtol = m_ElszKezd;
            m_BerPar.KepletTipus = 0;
            m_BerPar.HokoziSzamfejtes = m_HokoziSzamfejtes;

            m_BerPar.GlobalisValtozoTolt();
            m_BerPar.DevizaArfolyamok = dbclient.Getarfolyamok(m_Szamfejtdat);

            int ii = 1;
            int _jo = 0;
            int _rossz = 0;

            var dolgalkok = dbclient.SzamfejtesFejekCsoportosUjraSzamolashoz(m_Szamfejtdat,m_ElszKezd,m_ElszVeg,dolgalkszures,kijeloltdolgalkidk,kijeloltszervek);

            var b = ProgressDialog.ProgressDialog.Execute(System.Windows.Application.Current.MainWindow, "Csoportos bérszámfejtés átszámolása...", (bw) =>
            {

                foreach (var rugalk in dolgalkok)
                {
                    var fej = dbclient.GetSzfej(rugalk.DolgAlkID, m_Szamfejtdat);

                    ProgressDialog.ProgressDialog.Report(bw, ii.ToString() + "/" + dolgalkok.Count().ToString() + "  " + rugalk.DolgNev);
                    if (ii > 1)
                        m_Uzenetek.Add(Environment.NewLine);
                    m_Uzenetek.Add(ii.ToString() + ". " + rugalk.DolgNev + " " +
                        rugalk.Adoszam + " " + rugalk.AlkMegnev);

                    bool baj = false;



                    DateTime Elszkezd = m_ElszKezd;
                    DateTime Elszvege = m_ElszVeg;
                    dbclient.ElszidoszakAllit(rugalk.DolgAlkID, m_Szamfejtdat, Elszkezd, Elszvege, ref Elszkezd, ref Elszvege);

                    m_BerPar.Datumtol = Elszkezd;
                    m_BerPar.Datumig = Elszvege;

                    m_BerPar.DolgAlkId = rugalk.DolgAlkID;
                    m_BerPar.DolgKod = rugalk.DolgKod;
                    m_BerPar.AlkKapcs = rugalk.AlkKapcs;

                    string error_message_tomb = string.Empty;
                    // The error is detected by a non-empty message text, not by the return value
                    // of SaveChanges.
                    if (LetiltTorol)
                    {
                        m_BerPar.DeleteLevontLetilts();
                        m_BerPar.SaveChanges(out error_message_tomb);
                        if (!string.IsNullOrWhiteSpace(error_message_tomb))
                        {
                            Uzenetek.Add(error_message_tomb);
                            baj = true;
                        }
                    }

                    m_BerPar.DolgozoKellLakhatasiTamogatas(rugalk.DolgKod);
                    if (MindentTorol)
                    {
                        if (!baj)
                        {
                            m_BerPar.DolgAlkSzamsorTorol();
                            m_BerPar.DolgSzamsorlevalogat(false);
                            m_BerPar.SzelokeszAttolt();
                        }
                    }
                    else
                    {
                        m_BerPar.DolgSzamsorlevalogat(true);
                    }

                    if (!baj)
                    {
                        m_BerPar.IdoadatPotlekAttolt();
                    }

                    if (!baj)
                    {
                        List<BerKifejezesParameter.ParameterKiertekelovel> szamsorok = m_BerPar.GetSzamfejtesSorok(true, 0);

                        for (int T = 0; T < m_SzamfejtesIsmetles + 1; T++)//levonásokat imsételtve
                        {
                            // Here the extra deduction-only pass runs only when the deductions
                            // were rebuilt. Otherwise the last pass is an ordinary evaluation
                            // pass.
                            if (LetiltTorol)
                            {
                                if (T == m_SzamfejtesIsmetles)
                                {
                                    //utolsó körben csak a letiltásokat nézzük meg
                                    bool volt = false;
                                    if (!m_BerPar.VoltLetiltas(m_KifKiert, out volt, ref m_Uzenetek))
                                    {
                                        break;
                                    }
                                }
                            }

                            foreach (BerKifejezesParameter.ParameterKiertekelovel par in szamsorok)
                            {

                                if (par.VanEvesMaximum && T == 0)
                                {
                                    m_KifKiert.Kifejezes = "EED([" + par.jogcimkod + "])";
                                    Ertek eevekitel;
                                    if ((eevekitel = m_KifKiert.Kiertekeles()) != null)
                                    {
                                        if (eevekitel.ErtekTipus == Ertek.Tipus.EgeszErtek) par.EvesErtek = Convert.ToDecimal(eevekitel.EgeszErtek);
                                        else if (eevekitel.ErtekTipus == Ertek.Tipus.LebegopontosErtek) par.EvesErtek = Convert.ToDecimal(eevekitel.LebegopontosErtek);
                                    }
                                }

                                Ertek jogcimertek;
                                if ((jogcimertek = par.Kiertekeles(m_BerPar)) != null)
                                {
                                    decimal ertek = 0;
                                    if (jogcimertek.ErtekTipus == Ertek.Tipus.EgeszErtek) ertek = Convert.ToDecimal(jogcimertek.EgeszErtek);
                                    else if (jogcimertek.ErtekTipus == Ertek.Tipus.LebegopontosErtek) ertek = Convert.ToDecimal(jogcimertek.LebegopontosErtek);
                                    if (par.VanHaviMinimum && ertek < par.HaviMinimumOsszeg) ertek = par.HaviMinimumOsszeg;
                                    if (par.VanHaviMaximum && ertek > par.HaviMaximumOsszeg) ertek = par.HaviMaximumOsszeg;
                                    if (par.VanEvesMaximum && par.EvesErtek + ertek > par.EvesMaximumOsszeg) ertek = par.EvesMaximumOsszeg - par.EvesErtek;
                                    SzamsorAdat rec = new SzamsorAdat();
                                    rec.DolgAlkId = rugalk.DolgAlkID;
                                    // Recalculation always keys the rows on the batch date, unlike
                                    // the first calculation, which can use the exit or per-period
                                    // date.
                                    rec.Fejdatum = m_Szamfejtdat;
                                    rec.Jogcim = par.jogcimkod;
                                    rec.Ertek = Math.Round(ertek, par.JogcimTizedes, MidpointRounding.AwayFromZero);
                                    m_BerPar.InsertOrUpdateSzsorSeged(rec);
                                }
                                else
                                {
                                    if (T == 0)
                                    {
                                        m_Uzenetek.Add(
                                             "Hiba a jogcím kiértékelésében:" + par.jogcimkod + " " + par.keplet + " " + Environment.NewLine
                                             + par.Kiertekelo.Hibauzenet
                                             );
                                    }
                                    baj = true;
                                }
                            }
                        }

                        if(!baj)
                        {
                            string error_message = "";
                            m_BerPar.DolgAlkSzamsorSegedVisszaIr();
                            if (LetiltTorol)
                            {
                                m_BerPar.LevontLetiltSegedVisszaIr();
                            }
                            // Updating the header clears the error flag and stamps today's date.
                            // It is stored through SzfejMuv before the evaluator's changes are
                            // saved.
                            fej.fej_lastupdate = DateTime.Today;
                            fej.fej_hibasszamfejt = 0;
                            if(!dbclient.SzfejMuv(fej, 1,ref error_message))
                            {
                                Uzenetek.Add(error_message);
                                baj = true;
                            }
                            if (!m_BerPar.SaveChanges(out error_message))
                            {
                                m_Uzenetek.Add(error_message);
                                baj = true;
                            }
                        }

                        // Employees that failed before evaluation are counted neither as good nor
                        // as bad.
                        if (!baj)
                        {
                            m_Uzenetek.Add(" Sikeres számfejtés");
                            _jo++;
                        }
                        else
                        {
                            m_Uzenetek.Add(" Sikertelen számfejtés");
                            _rossz++;
                        }
                    }

                    
                    ii++;
                }




            }
                    , ProgressDialog.ProgressDialogSettings.WithSubLabel);

            jo = _jo;
            rossz = _rossz;
        }

    }
}
