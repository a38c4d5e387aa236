/*
 * Two PDF list builders on the shared m_PdfReport object, which both drive in the same order: set
 * page and header options, print the main header, fill cells of table r[1] through adat, draw
 * rows, then call Veglegesit, set kellsave and call pdfSave. JelenletiEgyeztetoListaIr groups a
 * flat list of attendance records by consecutive DolgAlkId into one row per employee. Each record
 * puts a short code into the next column, and per-employee totals go into columns 33 to 48.
 * ParamHibaIr prints one single-column row per error message. Both return false and set _errormess
 * only when pdfSave fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class BerPdf
        {

            #region Jelenléti ív egyeztető Pdf-being
            /// <summary>
            /// Returns true unless saving fails. Grouping relies on input order: records of one
            /// DolgAlkId must be adjacent, or that employee is split over several rows. KeszitDat
            /// must have a value, because .Value on an empty nullable throws. The napok list is
            /// only passed on to JelenletiEgyeztetoFejlecIr for the column headers.
            /// </summary>
            public bool JelenletiEgyeztetoListaIr(List<JelenletiEgyeztetoListaAdat> listaadatok, List<EditableNaptarRecord> napok, ListaParameter par, ref string _errormess)
            {
                bool ret = true;
                _errormess = string.Empty;
                // The three flags scan the whole list once before drawing starts, so the layout is
                // fixed for every page. A single record with AlkAzon "X", Tenyfajta 11 or
                // Tenyfajta 12 turns on the matching total columns.
                var kellTKatrib = (from l in listaadatok where l.AlkAzon == "X" select l).Count() > 0;
                var kellKarb = (from l in listaadatok where l.Tenyfajta == 11 select l).Count() > 0;
                var kellHK = (from l in listaadatok where l.Tenyfajta == 12 select l).Count() > 0;
                int SzervKod;
                m_PdfReport.Oldaltipus = 0;
                m_PdfReport.Oldalszamkell = true;
                m_PdfReport.Oldalszampos = 2;
                m_PdfReport.Fonttipus = 1;
                m_PdfReport.Oldaltipus = 1;
                m_PdfReport.FoFejlec.listanev = "Jelenléti ív egyeztető";
                m_PdfReport.FoFejlec.tablak = "dolgozo,idoadat";
                m_PdfReport.FoFejlec.SzuroAdd(par.Ev.ToString() + ". év " + par.Honap.ToString() + ". hó");
                m_PdfReport.FoFejlec.datum = par.KeszitDat.Value.ToString("yyyy.MM.dd");

                m_PdfReport.r[1].fontsize = 9;
                m_PdfReport.r[1].fejfontstyle = 2;
                m_PdfReport.r[1].fejfontsize = 8;
                m_PdfReport.r[1].fejlecalavonal = true;
                m_PdfReport.r[1].fejlecujoldalon = true;
                // With the "X" columns there are 49 columns (42+3+3+1); without them there are 46,
                // and adat[46..48] are never written.
                if (kellTKatrib)
                {
                    m_PdfReport.r[1].oszlopokszama = 42 + 3 + 3 + 1;
                }
                else
                {
                    m_PdfReport.r[1].oszlopokszama = 42 + 3 + 1;
                }
                m_PdfReport.r[1].tablaszelesseg = 100;
                m_PdfReport.r[1].balmargo = 0;
                // The name column in szelesseg[1] shrinks as more total columns appear: 15 with
                // neither extra group, 11 with only maintenance or on-call, 9 with only the "X"
                // group, and 5 with both.
                if (kellTKatrib)
                {
                    if (kellKarb | kellHK)
                    {
                        m_PdfReport.r[1].szelesseg[1] = 5;
                    }
                    else
                    {
                        m_PdfReport.r[1].szelesseg[1] = 9;
                    }
                }
                else
                {
                    if (kellKarb | kellHK)
                    {
                        m_PdfReport.r[1].szelesseg[1] = 11;
                    }
                    else
                    {
                        m_PdfReport.r[1].szelesseg[1] = 15;
                    }
                }
                m_PdfReport.r[1].vanfejlec2 = true;
                m_PdfReport.r[1].vanfejlec3 = true;



                // SzervKod tracks the unit on the current page. It is seeded from the first record
                // so that record does not trigger an extra page break in the loop.
                SzervKod = 0;
            if (par.Szervezetiegysegenkent == 1)
            {
                // On an empty list FirstOrDefault gives null, and the header keeps only the
                // year/month filter.
                var la = listaadatok.Cast<JelenletiEgyeztetoListaAdat>().Select(l => l).FirstOrDefault();
                if (la != null)
                {
                    m_PdfReport.FoFejlec.SzuroAdd(la.SzervNev);
                    SzervKod = la.SzervKod;
                }
            }
            m_PdfReport.FoFejlecPrint(true);
            JelenletiEgyeztetoFejlecIr(napok, par, kellTKatrib, kellKarb, kellHK);
            // kell_sorepules is true only for the first row drawn after a header has been printed.
            // It goes false after each row and back to true after a unit page break.
            bool kell_sorepules = true;
            int DolgAlkId = 0;
            bool elso_dolg = true;
            int oszlopok = 0;

            decimal ossz_nappont = 0, ossz_szabi = 0, ossz_besz = 0, ossz_szabnap = 0, ossz_komp = 0, ossz_fizni = 0, ossz_naporaber = 0, ossz_szn = 0, ossz_u = 0, ossz_tn = 0, ossz_isk = 0, ossz_gy = 0, ossz_karbszam = 0, ossz_karbido = 0, ossz_megrsz = 0, ossz_megrido = 0;


            foreach (JelenletiEgyeztetoListaAdat JelListaAdat in listaadatok)
            {
                // A new DolgAlkId closes the previous employee's row before the new one starts.
                // elso_dolg skips this on the very first record, which has no row to close yet.
                if (DolgAlkId != JelListaAdat.DolgAlkId)
                {
                        if (!elso_dolg)
                        {
                            // The total-column layout is repeated after the loop for the last
                            // employee, so a change to one column index must be made in both
                            // places.
                            m_PdfReport.r[1].adat[33] = ossz_nappont.ToString("#0.00");
                            m_PdfReport.r[1].adat[34] = ossz_szn.ToString();
                            m_PdfReport.r[1].adat[35] = ossz_szabi.ToString();
                            m_PdfReport.r[1].adat[36] = ossz_szabnap.ToString();
                            m_PdfReport.r[1].adat[37] = ossz_besz.ToString();
                            m_PdfReport.r[1].adat[38] = ossz_naporaber.ToString();
                            m_PdfReport.r[1].adat[39] = ossz_komp.ToString();
                            m_PdfReport.r[1].adat[40] = ossz_fizni.ToString();
                            m_PdfReport.r[1].adat[41] = ossz_u.ToString();
                            if (kellKarb)
                        {
                            m_PdfReport.r[1].adat[42] = ossz_karbszam.ToString();
                            m_PdfReport.r[1].adat[43] = ossz_karbido.ToString();
                        }
                        if (kellHK)
                        {
                            m_PdfReport.r[1].adat[44] = ossz_megrsz.ToString();
                            m_PdfReport.r[1].adat[45] = ossz_megrido.ToString();
                        }
                        if (kellTKatrib)
                        {
                            m_PdfReport.r[1].adat[46] = ossz_isk.ToString();
                            m_PdfReport.r[1].adat[47] = ossz_tn.ToString();
                            m_PdfReport.r[1].adat[48] = ossz_gy.ToString();
                        }
                        m_PdfReport.TablazatSorRajzol(1, kell_sorepules);
                        m_PdfReport.Vonalrajzol(0, 100);
                        kell_sorepules = false;
                    }

                    // Column 1 holds the name, and day codes start at column 2 (oszlopok = 2).
                    // Every record advances one column, whatever its type.
                    m_PdfReport.r[1].adat[1] = JelListaAdat.DolgNev;

                    // All sixteen counters reset here, so totals never leak from one employee into
                    // the next.
                    DolgAlkId = JelListaAdat.DolgAlkId;
                    oszlopok = 2;
                    elso_dolg = false;
                    ossz_nappont = 0;
                    ossz_szabi = 0;
                    ossz_besz = 0;
                    ossz_szabnap = 0;
                    ossz_komp = 0;
                    ossz_fizni = 0;
                    ossz_naporaber = 0;
                    ossz_szn = 0;
                    ossz_u = 0;
                    ossz_tn = 0;
                    ossz_isk = 0;
                    ossz_gy = 0;
                    ossz_karbszam = 0;
                    ossz_karbido = 0;
                    ossz_megrsz = 0;
                    ossz_megrido = 0;
                }


                // The unit check runs after the previous row has been flushed, so that row still
                // prints on the old page. Then the filters are rebuilt, a new page is started, and
                // both header levels are reprinted.
                if (par.Szervezetiegysegenkent == 1)
                {
                    if (SzervKod != JelListaAdat.SzervKod)
                    {
                        m_PdfReport.FoFejlec.SzuroClear();
                        m_PdfReport.FoFejlec.SzuroAdd(par.Ev.ToString() + ". év " + par.Honap.ToString() + ". hó");
                        m_PdfReport.FoFejlec.SzuroAdd(JelListaAdat.SzervNev);
                        SzervKod = JelListaAdat.SzervKod;
                        m_PdfReport.Ujoldal();
                        m_PdfReport.FoFejlecPrint(true);
                        JelenletiEgyeztetoFejlecIr(napok, par, kellTKatrib, kellKarb, kellHK);
                        kell_sorepules = true;
                    }
                }

                string nap = string.Empty;
                // An unlisted Tenyfajta leaves nap empty but still uses a column, so later records
                // keep their positions.
                switch (JelListaAdat.Tenyfajta)
                {
                    // Worked hours print with as few decimals as needed: 8 gives "8", 7.5 gives
                    // "7.5", 7.25 gives "7.25". Anything finer is rounded by the "#0.00" format.
                    case 0:
                        if (Math.Round(JelListaAdat.Tenyora) == JelListaAdat.Tenyora)
                        {
                            nap = JelListaAdat.Tenyora.ToString("#0");
                        }
                        else
                        {
                            if (JelListaAdat.Tenyora == Math.Round(JelListaAdat.Tenyora, 1))
                            {
                                nap = JelListaAdat.Tenyora.ToString("#0.0");
                            }
                            else
                            {
                                nap = JelListaAdat.Tenyora.ToString("#0.00");
                            }
                        }
                        ossz_nappont += JelListaAdat.Tenyora;
                        break;
                    // Type 11 uses the same hour format with a "K" prefix (4 gives "K4"). Its
                    // hours count toward the worked total and the maintenance hours, and each
                    // record adds one to the maintenance count. Type 6 prints a bare "K" instead.
                    case 11:
                        if (Math.Round(JelListaAdat.Tenyora) == JelListaAdat.Tenyora)
                        {
                            nap = "K" + JelListaAdat.Tenyora.ToString("#0").Trim();
                        }
                        else
                        {
                            if (JelListaAdat.Tenyora == Math.Round(JelListaAdat.Tenyora, 1))
                            {
                                nap = "K" + JelListaAdat.Tenyora.ToString("#0.0").Trim();
                            }
                            else
                            {
                                nap = "K" + JelListaAdat.Tenyora.ToString("#0.00").Trim();
                            }
                        }
                        ossz_nappont += JelListaAdat.Tenyora;
                        ossz_karbido += JelListaAdat.Tenyora;
                        ossz_karbszam += 1;
                        break;
                    // Type 12 works like type 11 with an "HO" prefix and feeds
                    // ossz_megrido/ossz_megrsz. Its hours are also added to ossz_nappont.
                    case 12:
                        if (Math.Round(JelListaAdat.Tenyora) == JelListaAdat.Tenyora)
                        {
                            nap = "HO" + JelListaAdat.Tenyora.ToString("#0").Trim();
                        }
                        else
                        {
                            if (JelListaAdat.Tenyora == Math.Round(JelListaAdat.Tenyora, 1))
                            {
                                nap = "HO" + JelListaAdat.Tenyora.ToString("#0.0").Trim();
                            }
                            else
                            {
                                nap = "HO" + JelListaAdat.Tenyora.ToString("#0.00").Trim();
                            }
                        }
                        ossz_nappont += JelListaAdat.Tenyora;
                        ossz_megrido += JelListaAdat.Tenyora;
                        ossz_megrsz += 1;
                        break;
                    case 1:
                        nap = "P";
                        ossz_fizni += 1;
                        break;
                    case 2:
                        nap = "Szn";
                        ossz_szn += 1;
                        break;
                    case 3:
                        nap = "Ü";
                        ossz_u += 1;
                        break;
                    // Type 4 splits on SzabtipAzon. "04" is counted as Bsz. Any other value counts
                    // one Sza day and also adds its Tenyora to ossz_szabnap, so that column can
                    // differ from the plain count.
                    case 4:
                        if (JelListaAdat.SzabtipAzon == "04")
                        {
                            nap = "Bsz";
                            ossz_besz += 1;
                        }
                        else
                        {
                            nap = "Sza";
                            ossz_szabi += 1;
                            ossz_szabnap += JelListaAdat.Tenyora;
                        }

                        break;
                    case 5:
                        nap = "FT.";
                        ossz_komp += 1;
                        break;
                    case 6:
                        nap = "K";
                        ossz_naporaber += 1;
                        break;
                    // Type 7 prints "ND" but feeds no total column.
                    case 7:
                        nap = "ND";
                        break;
                    case 8:
                        nap = "Isk";
                        ossz_isk += 1;
                        break;
                    case 9:
                        nap = "TN";
                        ossz_tn += 1;
                        break;
                    case 10:
                        nap = "GyU";
                        ossz_gy += 1;
                        break;

                }
                m_PdfReport.r[1].adat[oszlopok] = nap;
                oszlopok += 1;

            }
            // This flushes the last employee, which the change-of-DolgAlkId check never reaches.
            // With an empty input no row is drawn, but the header-only document is still finalised
            // and saved.
            if (!elso_dolg)
            {
                // Only the worked-hour total uses two fixed decimals. The other totals use the
                // default decimal ToString, so a count shows as "3" and the ossz_szabnap sum shows
                // as many decimals as its summed values carry.
                m_PdfReport.r[1].adat[33] = ossz_nappont.ToString("#0.00");
                m_PdfReport.r[1].adat[34] = ossz_szn.ToString();
                m_PdfReport.r[1].adat[35] = ossz_szabi.ToString();
                m_PdfReport.r[1].adat[36] = ossz_szabnap.ToString();
                m_PdfReport.r[1].adat[37] = ossz_besz.ToString();
                m_PdfReport.r[1].adat[38] = ossz_naporaber.ToString();
                m_PdfReport.r[1].adat[39] = ossz_komp.ToString();
                m_PdfReport.r[1].adat[40] = ossz_fizni.ToString();
                m_PdfReport.r[1].adat[41] = ossz_u.ToString();



                if (kellKarb)
                {
                    m_PdfReport.r[1].adat[42] = ossz_karbszam.ToString();
                    m_PdfReport.r[1].adat[43] = ossz_karbido.ToString();
                }

                if (kellHK)
                {
                    m_PdfReport.r[1].adat[44] = ossz_megrsz.ToString();
                    m_PdfReport.r[1].adat[45] = ossz_megrido.ToString();
                }
                if (kellTKatrib)
                {
                    
                    m_PdfReport.r[1].adat[46] = ossz_isk.ToString();
                    m_PdfReport.r[1].adat[47] = ossz_tn.ToString();
                    m_PdfReport.r[1].adat[48] = ossz_gy.ToString();
                }
                
                m_PdfReport.TablazatSorRajzol(1, kell_sorepules);
                m_PdfReport.Vonalrajzol(0, 100);

            }

            // Veglegesit must run before pdfSave, and kellsave is set just before saving. The
            // one-byte buffer is passed by ref and is not read here after the call.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            byte[] pdfdocument = new byte[1];
            if (!m_PdfReport.pdfSave(ref pdfdocument))
            {
                ret = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Prints each HibaRecords entry's HibaUzenet as one full-width row, in collection order.
        /// With an empty collection only the main header is saved.
        /// </summary>
        public bool ParamHibaIr(ObservableCollection<MarkableParameterHibaRecord> HibaRecords, ref string _errormess)
        {
            bool ret = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Eltérések a win32 és .net program paraméterezése között";
            // Here the main header is printed before the table settings, unlike the attendance
            // list, which sets r[1] first.
            m_PdfReport.FoFejlecPrint(true);
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 1;
            m_PdfReport.r[1].fontsize = 8;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 8;
            // A single column of width 100 with an empty header text, so the table shows messages
            // only.
            m_PdfReport.r[1].fejlecadat[0] = "";
            m_PdfReport.r[1].igazitas[0] = 0;
            m_PdfReport.r[1].szelesseg[0] = 100;
            foreach (MarkableParameterHibaRecord P in HibaRecords)
            {
                m_PdfReport.r[1].adat[0] = P.HibaUzenet;
                // kell_sorepules is always false here, and Soremeles(10) adds spacing after every
                // message row.
                m_PdfReport.TablazatSorRajzol(1, false);
                m_PdfReport.Soremeles(10);
            }
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            byte[] pdfdocument = new byte[1];
            // Same save sequence and failure message as the attendance list. _errormess stays
            // empty on success.
            if (!m_PdfReport.pdfSave(ref pdfdocument))
            {
                ret = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return ret;
        }

    

    }
}
