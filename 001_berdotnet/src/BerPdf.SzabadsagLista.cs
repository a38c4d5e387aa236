/*
 * Builds a yearly leave-register PDF from a list of per-employee leave records by driving the
 * shared m_PdfReport object. It sets the page and main-header state first. It then configures two
 * row layouts: r[1] is a nine-column leave table and r[2] is a single full-width label row. Each
 * printed row is produced by filling the layout's adat cells and calling TablazatSorRajzol.
 * par.SzabadsagOsszevonas selects the mode: each record is listed separately, or the leave types
 * in prgvar.OsszevonandoSzabadsagok are merged into one block per employee and employment,
 * followed by the other types. The report is finalised and saved last, and a failed save is
 * reported through the return value and message.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Linq;
using System.Data;
using System.Windows.Threading;
using System.Windows.Markup;
using System.IO.Compression;

namespace berdotnet
{
    public partial class BerPdf
    {

        /// <summary>
        /// Returns true unless pdfSave fails, and only then fills _errormess, which is cleared on
        /// entry. Employee and employment headers are printed when DolgKod or AlkKapcs differs from
        /// the previous record, so records of one employee are expected to be adjacent in
        /// listaadatok. If they are not, that employee's header lines are printed again for each
        /// separate run.
        /// </summary>
        public bool SzabadsagListaIr(List<SzabadsagNyilvantartasAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            bool rt = true;
            _errormess = string.Empty;
            // Page type and page-number options are set on the shared report before the main
            // header is printed, so the printed header and the pages it starts use them.
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Szabadság nyilvántartás ";
            m_PdfReport.FoFejlec.tablak = "dolgozo,idoadat,szab";
            // The filter text covers the whole calendar year of par.Ev, from January 1 to December
            // 31, each formatted yyyy.MM.dd and joined by a hyphen. A year outside the range
            // DateTime accepts makes the constructor throw.
            m_PdfReport.FoFejlec.SzuroAdd(new DateTime((int)par.Ev, 1, 1).ToString("yyyy.MM.dd") + "-" + new DateTime((int)par.Ev, 12, 31).ToString("yyyy.MM.dd"));
            // Called only after the list name, table list and filter are set, so the printed
            // header carries them.
            m_PdfReport.FoFejlecPrint(true);
            // Layout 1 is the leave table, and all nine of its columns are written for every row.
            // Font settings for the body and the header row are set separately.
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 9;
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            // Three layouts are possible, and hidden columns get width 0 and an empty header. The
            // both-flags case shows days and hours side by side. If neither flag is 1, no branch
            // runs, and the widths and headers keep whatever values r[1] already held.
            if (par.OrakListan == 1 && par.NapokListan == 1)
            {
                m_PdfReport.r[1].szelesseg[0] = 30;
                m_PdfReport.r[1].szelesseg[1] = 10;
                m_PdfReport.r[1].szelesseg[2] = 10;
                m_PdfReport.r[1].szelesseg[3] = 12;
                m_PdfReport.r[1].szelesseg[4] = 12;
                m_PdfReport.r[1].szelesseg[5] = 7;
                m_PdfReport.r[1].szelesseg[6] = 7;
                m_PdfReport.r[1].szelesseg[7] = 7;
                m_PdfReport.r[1].szelesseg[8] = 7;
                m_PdfReport.r[1].fejlecadat[0] = "Megnevezés";
                m_PdfReport.r[1].fejlecadat[1] = "Kivehető nap";
                m_PdfReport.r[1].fejlecadat[2] = "Kivehető óra";
                m_PdfReport.r[1].fejlecadat[3] = "-tól";
                m_PdfReport.r[1].fejlecadat[4] = "-ig";
                m_PdfReport.r[1].fejlecadat[5] = "Kivett nap";
                m_PdfReport.r[1].fejlecadat[6] = "Kivett óra";
                m_PdfReport.r[1].fejlecadat[7] = "Marad nap";
                m_PdfReport.r[1].fejlecadat[8] = "Marad óra";
            }
            else if (par.NapokListan == 1)
            {
                // Days only: hour columns 2, 6 and 8 get zero width and empty headers. The
                // row-filling code below also blanks those cells whenever OrakListan is not 1.
                m_PdfReport.r[1].szelesseg[0] = 30;
                m_PdfReport.r[1].szelesseg[1] = 10;
                m_PdfReport.r[1].szelesseg[2] = 0;
                m_PdfReport.r[1].szelesseg[3] = 12;
                m_PdfReport.r[1].szelesseg[4] = 12;
                m_PdfReport.r[1].szelesseg[5] = 7;
                m_PdfReport.r[1].szelesseg[6] = 0;
                m_PdfReport.r[1].szelesseg[7] = 7;
                m_PdfReport.r[1].szelesseg[8] = 0;
                m_PdfReport.r[1].fejlecadat[0] = "Megnevezés";
                m_PdfReport.r[1].fejlecadat[1] = "Kivehető nap";
                m_PdfReport.r[1].fejlecadat[2] = string.Empty;
                m_PdfReport.r[1].fejlecadat[3] = "-tól";
                m_PdfReport.r[1].fejlecadat[4] = "-ig";
                m_PdfReport.r[1].fejlecadat[5] = "Kivett nap";
                m_PdfReport.r[1].fejlecadat[6] = string.Empty;
                m_PdfReport.r[1].fejlecadat[7] = "Marad nap";
                m_PdfReport.r[1].fejlecadat[8] = string.Empty;
            }
            else if (par.OrakListan == 1)
            {
                // Hours only: the mirror of the days layout, with day columns 1, 5 and 7 hidden.
                m_PdfReport.r[1].szelesseg[0] = 30;
                m_PdfReport.r[1].szelesseg[1] = 0;
                m_PdfReport.r[1].szelesseg[2] = 10;
                m_PdfReport.r[1].szelesseg[3] = 12;
                m_PdfReport.r[1].szelesseg[4] = 12;
                m_PdfReport.r[1].szelesseg[5] = 0;
                m_PdfReport.r[1].szelesseg[6] = 7;
                m_PdfReport.r[1].szelesseg[7] = 0;
                m_PdfReport.r[1].szelesseg[8] = 7;
                m_PdfReport.r[1].fejlecadat[0] = "Megnevezés";
                m_PdfReport.r[1].fejlecadat[1] = string.Empty;
                m_PdfReport.r[1].fejlecadat[2] = "Kivehető óra";
                m_PdfReport.r[1].fejlecadat[3] = "-tól";
                m_PdfReport.r[1].fejlecadat[4] = "-ig";
                m_PdfReport.r[1].fejlecadat[5] = string.Empty;
                m_PdfReport.r[1].fejlecadat[6] = "Kivett óra";
                m_PdfReport.r[1].fejlecadat[7] = string.Empty;
                m_PdfReport.r[1].fejlecadat[8] = "Marad óra";
            }
            // Alignment code 2 is set for the numeric and date columns 1 to 8. Column 0, the type
            // name, keeps the alignment r[1] already had.
            m_PdfReport.r[1].igazitas[1] = 2;
            m_PdfReport.r[1].igazitas[2] = 2;
            m_PdfReport.r[1].igazitas[3] = 2;
            m_PdfReport.r[1].igazitas[4] = 2;
            m_PdfReport.r[1].igazitas[5] = 2;
            m_PdfReport.r[1].igazitas[6] = 2;
            m_PdfReport.r[1].igazitas[7] = 2;
            m_PdfReport.r[1].igazitas[8] = 2;
            m_PdfReport.r[1].fejlecalavonal = false;
            // Layout 2 is a single column spanning the full table width. It is used for the
            // employee name line and the employment line above each block.
            m_PdfReport.r[2].tablaszelesseg = 100;
            m_PdfReport.r[2].oszlopokszama = 1;
            m_PdfReport.r[2].fontsize = 9;
            m_PdfReport.r[2].fontstyle = 2;
            m_PdfReport.r[2].szelesseg[0] = 100;

            // All nine cells are blanked so this call, the only one passing true, carries no
            // leftover data from earlier use of r[1].
            m_PdfReport.r[1].adat[0] = string.Empty;
            m_PdfReport.r[1].adat[1] = string.Empty;
            m_PdfReport.r[1].adat[2] = string.Empty;
            m_PdfReport.r[1].adat[3] = string.Empty;
            m_PdfReport.r[1].adat[4] = string.Empty;
            m_PdfReport.r[1].adat[5] = string.Empty;
            m_PdfReport.r[1].adat[6] = string.Empty;
            m_PdfReport.r[1].adat[7] = string.Empty;
            m_PdfReport.r[1].adat[8] = string.Empty;
            m_PdfReport.TablazatSorRajzol(1, true);

            // A value of 0 lists every record on its own. Any other value selects the merged mode
            // in the else branch.
            if (par.SzabadsagOsszevonas == 0)
            {
                //Egyénekként
                bool sorelsomeles = true;
                // These track the employee code and employment key of the previous record. They
                // start at 0, so the first record normally triggers the name and employment
                // header.
                int akt_dolgkod = 0;
                int akt_alk = 0;
                foreach (SzabadsagNyilvantartasAdat m in listaadatok)
                {
                    // A new employee prints the name and tax number line, then the employment
                    // line. A new employment for the same employee prints only the employment
                    // line.
                    if (akt_dolgkod != m.DolgKod)
                    {
                        //dolgozóváltás ilyenkor sortörés
                        if (!sorelsomeles) m_PdfReport.Soremeles(20);
                        m_PdfReport.r[2].adat[0] = "Név: " + m.DolgNev + "   Adóazonosító jel: " + m.DolgAdoszam;
                        m_PdfReport.TablazatSorRajzol(2, false);
                        m_PdfReport.r[2].adat[0] = m.AlkmodNev;									
                        m_PdfReport.TablazatSorRajzol(2, false);
                        akt_dolgkod = m.DolgKod;
                        akt_alk = m.AlkKapcs;
                    }
                    else
                    {
                        //alk válltáskor új sorban a kiírás 
                        if (akt_alk != m.AlkKapcs)
                        {
                            m_PdfReport.r[2].adat[0] = m.AlkmodNev;
                            m_PdfReport.TablazatSorRajzol(2, false);
                            akt_dolgkod = m.DolgKod;
                            akt_alk = m.AlkKapcs;
                        }
                    }

                    // The first row of a record shows the type name and the available days and
                    // hours. Columns 3 to 8 are blanked because r[1].adat is reused, and values
                    // from the previous record would otherwise be printed again.
                    m_PdfReport.r[1].adat[0] = m.SzabtipMegnev;
                    if (par.NapokListan == 1)
                    {
                        // The "#0" format prints whole numbers, so a fractional value such as 7.6
                        // would appear as 8.
                        m_PdfReport.r[1].adat[1] = m.KivehetoNap.ToString("#0");
                    }
                    else
                    {
                        m_PdfReport.r[1].adat[1] = string.Empty;
                    }
                    if (par.OrakListan == 1)
                    {
                        m_PdfReport.r[1].adat[2] = m.KivehetoOra.ToString("#0");
                    }
                    else
                    {
                        m_PdfReport.r[1].adat[2] = string.Empty;
                    }
                    m_PdfReport.r[1].adat[3] = string.Empty;
                    m_PdfReport.r[1].adat[4] = string.Empty;
                    m_PdfReport.r[1].adat[5] = string.Empty;
                    m_PdfReport.r[1].adat[6] = string.Empty;
                    m_PdfReport.r[1].adat[7] = string.Empty;
                    m_PdfReport.r[1].adat[8] = string.Empty;

                    // The remaining balance starts at the available amount and drops by each taken
                    // entry. For example, 20 available days with entries of 5 and 3 days leaves
                    // 12, shown only on the second row.
                    double marad_nap = m.KivehetoNap;
                    double marad_ora = m.KivehetoOra;
                    // With taken entries, the first entry shares the row holding the name and
                    // available values. ures then turns false, so later entry rows blank columns 0
                    // to 2.
                    if (m.KivettSzabadsagok.Count > 0)
                    {
                        bool ures = true;
                        int rcounter = 1;
                        foreach (SzabadsagAdat ksz in m.KivettSzabadsagok)
                        {
                            if (!ures)
                            {
                                m_PdfReport.r[1].adat[0] = string.Empty;
                                m_PdfReport.r[1].adat[1] = string.Empty;
                                m_PdfReport.r[1].adat[2] = string.Empty;

                            }
                            // A missing start or end date is printed as an empty cell rather than
                            // a formatted date.
                            if (!ksz.SzabTol.HasValue)
                            {
                                m_PdfReport.r[1].adat[3] = string.Empty;
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[3] = ksz.SzabTol.Value.ToString("yyyy.MM.dd");
                            }
                            if (!ksz.SzabIg.HasValue)
                            {
                                m_PdfReport.r[1].adat[4] = string.Empty;
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[4] = ksz.SzabIg.Value.ToString("yyyy.MM.dd");
                            }
                            if (par.NapokListan == 1)
                            {
                                m_PdfReport.r[1].adat[5] = ksz.SzabNap.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[5] = string.Empty;
                            }
                            if (par.OrakListan == 1)
                            {
                                m_PdfReport.r[1].adat[6] = ksz.SzabOra.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[6] = string.Empty;
                            }
                            // The balance is reduced even when days or hours are hidden, so the
                            // value printed on the last row is correct whichever columns are
                            // shown.
                            marad_nap -= ksz.SzabNap;
                            marad_ora -= ksz.SzabOra;
                            // rcounter starts at 1 and counts entry rows. The remaining columns
                            // are filled only when it reaches the entry count, and they are
                            // blanked on the earlier rows.
                            if (rcounter == m.KivettSzabadsagok.Count)
                            {
                                if (par.NapokListan == 1)
                                {
                                    m_PdfReport.r[1].adat[7] = marad_nap.ToString("#0");
                                }
                                else
                                {
                                    m_PdfReport.r[1].adat[7] = string.Empty;
                                }
                                if (par.OrakListan == 1)
                                {
                                    m_PdfReport.r[1].adat[8] = marad_ora.ToString("#0");
                                }
                                else
                                {
                                    m_PdfReport.r[1].adat[8] = string.Empty;
                                }
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[7] = string.Empty;
                                m_PdfReport.r[1].adat[8] = string.Empty;
                            }
                            ures = false;
                            m_PdfReport.TablazatSorRajzol(1, false);
                            rcounter++;
                        }
                    }
                    else
                    {
                        // A record with no taken entries gets a single row whose remaining values
                        // equal the available ones.
                        if (par.NapokListan == 1)
                        {
                            m_PdfReport.r[1].adat[7] = marad_nap.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[7] = string.Empty;
                        }
                        if (par.OrakListan == 1)
                        {
                            m_PdfReport.r[1].adat[8] = marad_ora.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[8] = string.Empty;
                        }
                        m_PdfReport.TablazatSorRajzol(1, false);
                    }
                    // Set after each record, so only the first employee block is printed without a
                    // leading gap.
                    sorelsomeles = false;
                }
            }
            else
            {
                //Egyben
                var dolgozok = listaadatok.Select(
                    l => new {
                        l.DolgKod,
                        l.DolgNev,
                        l.DolgAdoszam,
                        l.AlkmodNev,
                        l.AlkKapcs}
                ).Distinct().ToList();
                // Distinct on the anonymous type compares all five properties by value. The loop
                // therefore visits one entry per combination of employee code, name, tax number,
                // employment name and employment key, in first-appearance order.
                int aktalk = 0;
                bool sorelsomeles = true;
                int aktdolgkod = 0;
                foreach (var d in dolgozok)
                {
                    // The header logic matches the per-record mode. Here aktdolgkod and aktalk
                    // also select which records the queries below take for this entry.
                    if (aktdolgkod != d.DolgKod)
                    {

                        if (!sorelsomeles) m_PdfReport.Soremeles(20);
                        m_PdfReport.r[2].adat[0] = "Név: " + d.DolgNev + "   Adóazonosító jel: " + d.DolgAdoszam;
                        m_PdfReport.TablazatSorRajzol(2, false);
                        m_PdfReport.r[2].adat[0] = d.AlkmodNev;
                        m_PdfReport.TablazatSorRajzol(2, false);
                        aktdolgkod = d.DolgKod;
                        aktalk = d.AlkKapcs;
                    }
                    else
                    {
                        //alk válltáskor új sorban a kiírás 
                        if (aktalk != d.AlkKapcs)
                        {
                            m_PdfReport.r[2].adat[0] = d.AlkmodNev;
                            m_PdfReport.TablazatSorRajzol(2, false);
                            aktalk = d.AlkKapcs;
                        }

                    }
                    //Összevonni és külön kell írni
                    List<SzabadsagNyilvantartasAdat> neortekek = listaadatok.Where(
                        l =>
                            l.DolgKod == aktdolgkod &&
                            l.AlkKapcs == aktalk &&
                            prgvar.OsszevonandoSzabadsagok.Contains(l.SzabtipAzon)).ToList<SzabadsagNyilvantartasAdat>();

                    // neortekek holds this employee and employment's records whose type is in the
                    // merge list. Each type is printed on its own row with its own available
                    // values, while the sums collect the combined available days and hours.
                    double nap_kivehetosum = 0, ora_kivehetosum = 0;
                    int rcounter = 1;
                    foreach (SzabadsagNyilvantartasAdat m in neortekek)
                    {
                        // These rows show only the type name and its available values. Its taken
                        // entries are printed later, in the combined list.
                        m_PdfReport.r[1].adat[0] = m.SzabtipMegnev;
                        if (par.NapokListan == 1)
                        {
                            m_PdfReport.r[1].adat[1] = m.KivehetoNap.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[1] = string.Empty;
                        }
                        if (par.OrakListan == 1)
                        {
                            m_PdfReport.r[1].adat[2] = m.KivehetoOra.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[2] = string.Empty;
                        }
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.r[1].adat[4] = string.Empty;
                        m_PdfReport.r[1].adat[5] = string.Empty;
                        m_PdfReport.r[1].adat[6] = string.Empty;
                        m_PdfReport.r[1].adat[7] = string.Empty;
                        m_PdfReport.r[1].adat[8] = string.Empty;

                        nap_kivehetosum += m.KivehetoNap;
                        ora_kivehetosum += m.KivehetoOra;

                        m_PdfReport.TablazatSorRajzol(1, false);
                        // After the last merged type, a line separates the per-type available rows
                        // from the combined entry rows. If neortekek is empty, no line is drawn.
                        if (rcounter == neortekek.Count())    //elválasztóvonal az össz kiívások illetve "pihenős" kivettek közt
                        {
                            m_PdfReport.Vonalrajzol(200, 100);
                        }
                        rcounter++;
                    }

                    // Taken entries from all merged types are gathered into one list and sorted by
                    // start date. Entries with no start date sort first, and OrderBy keeps the
                    // gathering order for equal dates.
                    List<SzabadsagAdat> kivettszabik_all = new List<SzabadsagAdat>();
                    foreach (SzabadsagNyilvantartasAdat t1 in neortekek)
                    {
                        foreach (SzabadsagAdat t2 in t1.KivettSzabadsagok)
                        {
                            kivettszabik_all.Add(t2);
                        }
                    }
                    IOrderedEnumerable<SzabadsagAdat> kivettszabik = kivettszabik_all.OrderBy(k => k.SzabTol);

                    // The first combined row carries the summed available days and hours in
                    // columns 1 and 2, with a blank name. Later rows blank columns 0 to 2.
                    bool ures = true;
                    int ccounter = 1;
                    foreach (SzabadsagAdat ksz in kivettszabik)
                    {
                        if (!ures)
                        {
                            m_PdfReport.r[1].adat[0] = string.Empty;
                            m_PdfReport.r[1].adat[1] = string.Empty;
                            m_PdfReport.r[1].adat[2] = string.Empty;
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[0] = string.Empty;
                            if (par.NapokListan == 1)
                            {
                                m_PdfReport.r[1].adat[1] = nap_kivehetosum.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[1] = string.Empty;
                            }
                            if (par.OrakListan == 1)
                            {
                                m_PdfReport.r[1].adat[2] = ora_kivehetosum.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[2] = string.Empty;
                            }
                        }
                        if (!ksz.SzabTol.HasValue)
                        {
                            m_PdfReport.r[1].adat[3] = string.Empty;
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[3] = ksz.SzabTol.Value.ToString("yyyy.MM.dd");
                        }
                        if (!ksz.SzabIg.HasValue)
                        {
                            m_PdfReport.r[1].adat[4] = string.Empty;
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[4] = ksz.SzabIg.Value.ToString("yyyy.MM.dd");
                        }

                        if (par.NapokListan == 1)
                        {
                            m_PdfReport.r[1].adat[5] = ksz.SzabNap.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[5] = string.Empty;
                        }
                        if (par.OrakListan == 1)
                        {
                            m_PdfReport.r[1].adat[6] = ksz.SzabOra.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[6] = string.Empty;
                        }
                        // The sums now act as the combined remaining balance. For example, types
                        // with 20 and 5 available days and entries of 4 and 6 days leave 15,
                        // printed on the last entry row.
                        nap_kivehetosum -= ksz.SzabNap;
                        ora_kivehetosum -= ksz.SzabOra;
                        // ccounter starts at 1, so the remaining values appear only on the last
                        // row of the sorted list.
                        if (ccounter == kivettszabik.Count())
                        {
                            if (par.NapokListan == 1)
                            {
                                m_PdfReport.r[1].adat[7] = nap_kivehetosum.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[7] = string.Empty;
                            }
                            if (par.OrakListan == 1)
                            {
                                m_PdfReport.r[1].adat[8] = ora_kivehetosum.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[8] = string.Empty;
                            }
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[7] = string.Empty;
                            m_PdfReport.r[1].adat[8] = string.Empty;
                        }

                        ures = false;
                        m_PdfReport.TablazatSorRajzol(1, false);
                        ccounter++;
                    }

                    //Ha nincs tovább akkor le kell jelentenni a maradványt
                    if (kivettszabik.Count() == 0 && neortekek.Count() > 0)
                    {
                        // Merged types exist but none has a taken entry, so a single row shows the
                        // summed available values and an equal remaining balance. If neortekek is
                        // empty, this row is skipped and no merged block appears.
                        m_PdfReport.r[1].adat[0] = string.Empty;
                        if (par.NapokListan == 1)
                        {
                            m_PdfReport.r[1].adat[1] = nap_kivehetosum.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[1] = string.Empty;
                        }
                        if (par.OrakListan == 1)
                        {
                            m_PdfReport.r[1].adat[2] = ora_kivehetosum.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[2] = string.Empty;
                        }
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.r[1].adat[4] = string.Empty;
                        m_PdfReport.r[1].adat[5] = string.Empty;
                        m_PdfReport.r[1].adat[6] = string.Empty;
                        if (par.NapokListan == 1)
                        {
                            m_PdfReport.r[1].adat[7] = nap_kivehetosum.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[7] = string.Empty;
                        }
                        if (par.OrakListan == 1)
                        {
                            m_PdfReport.r[1].adat[8] = ora_kivehetosum.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[8] = string.Empty;
                        }

                        m_PdfReport.TablazatSorRajzol(1, false);
                    }

                    //Maradékok
                    List<SzabadsagNyilvantartasAdat> nemneortekek = listaadatok.Where(
                        l =>
                            l.DolgKod == aktdolgkod &&
                            l.AlkKapcs == aktalk &&
                            !prgvar.OsszevonandoSzabadsagok.Contains(l.SzabtipAzon)).ToList<SzabadsagNyilvantartasAdat>();
                    // Records of types outside the merge list are printed one by one, as in the
                    // per-record mode, each with its own available and remaining values.
                    foreach (SzabadsagNyilvantartasAdat m in nemneortekek)
                    {
                        // The name and available cells are set fresh, and columns 3 to 8 are
                        // blanked, because r[1] still holds the merged block's last row.
                        m_PdfReport.r[1].adat[0] = m.SzabtipMegnev;
                        if (par.NapokListan == 1)
                        {
                            m_PdfReport.r[1].adat[1] = m.KivehetoNap.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[1] = string.Empty;
                        }
                        if (par.OrakListan == 1)
                        {
                            m_PdfReport.r[1].adat[2] = m.KivehetoOra.ToString("#0");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[2] = string.Empty;
                        }
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.r[1].adat[4] = string.Empty;
                        m_PdfReport.r[1].adat[5] = string.Empty;
                        m_PdfReport.r[1].adat[6] = string.Empty;
                        m_PdfReport.r[1].adat[7] = string.Empty;
                        m_PdfReport.r[1].adat[8] = string.Empty;

                        // Each non-merged record keeps its own balance, separate from the merged
                        // sums.
                        double marad_nap = m.KivehetoNap;
                        double marad_ora = m.KivehetoOra;
                        if (m.KivettSzabadsagok.Count > 0)
                        {
                            // ures and ccounter are shared with the merged block above, so they
                            // are reset for each record. Otherwise the first entry row would lose
                            // its name, and the last-row test would never match.
                            ures = true;
                            ccounter = 1;
                            foreach (SzabadsagAdat ksz in m.KivettSzabadsagok)
                            {
                                if (!ures)
                                {
                                    m_PdfReport.r[1].adat[0] = string.Empty;
                                    m_PdfReport.r[1].adat[1] = string.Empty;
                                    m_PdfReport.r[1].adat[2] = string.Empty;

                                }
                                if (!ksz.SzabTol.HasValue)
                                {
                                    m_PdfReport.r[1].adat[3] = string.Empty;
                                }
                                else
                                {
                                    m_PdfReport.r[1].adat[3] = ksz.SzabTol.Value.ToString("yyyy.MM.dd");
                                }
                                if (!ksz.SzabIg.HasValue)
                                {
                                    m_PdfReport.r[1].adat[4] = string.Empty;
                                }
                                else
                                {
                                    m_PdfReport.r[1].adat[4] = ksz.SzabIg.Value.ToString("yyyy.MM.dd");
                                }
                                if (par.NapokListan == 1)
                                {
                                    m_PdfReport.r[1].adat[5] = ksz.SzabNap.ToString("#0");
                                }
                                else
                                {
                                    m_PdfReport.r[1].adat[5] = string.Empty;
                                }
                                if (par.OrakListan == 1)
                                {
                                    m_PdfReport.r[1].adat[6] = ksz.SzabOra.ToString("#0");
                                }
                                else
                                {
                                    m_PdfReport.r[1].adat[6] = string.Empty;
                                }
                                marad_nap -= ksz.SzabNap;
                                marad_ora -= ksz.SzabOra;
                                // Remaining values are printed only on the record's last entry
                                // row, as in the per-record mode.
                                if (ccounter == m.KivettSzabadsagok.Count)
                                {
                                    if (par.NapokListan == 1)
                                    {
                                        m_PdfReport.r[1].adat[7] = marad_nap.ToString("#0");
                                    }
                                    else
                                    {
                                        m_PdfReport.r[1].adat[7] = string.Empty;
                                    }
                                    if (par.OrakListan == 1)
                                    {
                                        m_PdfReport.r[1].adat[8] = marad_ora.ToString("#0");
                                    }
                                    else
                                    {
                                        m_PdfReport.r[1].adat[8] = string.Empty;
                                    }
                                }
                                else
                                {
                                    m_PdfReport.r[1].adat[7] = string.Empty;
                                    m_PdfReport.r[1].adat[8] = string.Empty;
                                }
                                ures = false;
                                m_PdfReport.TablazatSorRajzol(1, false);
                                ccounter++;
                            }
                        }
                        else
                        {
                            // A record with no entries gets one row showing remaining equal to
                            // available.
                            if (par.NapokListan == 1)
                            {
                                m_PdfReport.r[1].adat[7] = marad_nap.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[7] = string.Empty;
                            }
                            if (par.OrakListan == 1)
                            {
                                m_PdfReport.r[1].adat[8] = marad_ora.ToString("#0");
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[8] = string.Empty;
                            }
                            m_PdfReport.TablazatSorRajzol(1, false);
                        }
                    }
                    // Set after each employee-employment entry, so only the first block is printed
                    // without the leading gap.
                    sorelsomeles = false;
                }
            }

            // The report is finalised, and kellsave is set, before pdfSave is called.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            // A one-element buffer is passed by reference to pdfSave. Its contents are not used
            // here after the call.
            byte[] page = new byte[1];
            if (!m_PdfReport.pdfSave(ref page))
            {
                // The only failure path: a false result from pdfSave sets the return value to
                // false and fills the message.
                rt = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return rt;
        }
    }
}
