/*
 * Builds two PDF reports with the shared m_PdfReport builder: a revenue list of paid invoices
 * grouped by quarter and month with running totals, and a per-employee list of daily normative
 * amounts ending in a claimable total. Each method first sets page options and the numbered row
 * templates r[n], then prints the main header. It then writes rows by filling r[n].adat and
 * calling TablazatSorRajzol, and finishes with Veglegesit, kellsave and pdfSave. A save failure is
 * reported through the return value and the ref message. The static strings are formula texts in
 * an expression syntax built from HA, O and felkerek calls over bracketed codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Schema;

namespace berdotnet
{
    public partial class BerPdf
    {
        static public string Keplet_KellAranyos = "1";
        /// <summary>
        /// The whole expression is wrapped in felkerek and gives 0 when O([0120]) is 0. Every use
        /// of O([0120]) is capped at NNAP, so with NNAP 30 and O([0120]) 45 the capped value is 30.
        /// It also gives 0 when O([1930];[1942]) divided by (MB/NNAP times the capped value)
        /// exceeds 0.97, or when HIDO is below 1. Otherwise it is the capped value times
        /// O([1930];[1942]) over (MB/NNAP times the capped value), plus O([0022]).
        /// </summary>
        static public string Keplet_AranyosSzolgNap = "felkerek(HA(O([0120])=0;0;HA(O([1930];[1942])/(MB/NNAP*(HA(O([0120])>NNAP;NNAP;O([0120]))))>0.97;0;HA(HIDO<1;0;((HA(O([0120])>NNAP;NNAP;O([0120])))*O([1930];[1942])/(MB/NNAP*(HA(O([0120])>NNAP;NNAP;O([0120])))))+O([0022]))));0)";
        /// <summary>
        /// Gives 0 when O([0016];[0018]) is zero, otherwise O([1930]).
        /// </summary>
        static public string Keplet_Jovedelem = "HA(O([0016];[0018])=0;0;O([1930]))";
        /// <summary>
        /// Keplet_Levont and Keplet_Befizetett hold the same expression.
        /// </summary>
        static public string Keplet_Levont = "O([1043];[1044];[1047];[1049])";
        static public string Keplet_Befizetett = "O([1043];[1044];[1047];[1049])";
        /// <summary>
        /// Same zero test as Keplet_Jovedelem, but the result is O([1942]) minus O([1945]).
        /// </summary>
        static public string Keplet_Jovedelem_UJ = "HA(O([0016];[0018])=0;0;O([1942])-O([1945]))";
        /// <summary>
        /// Subtracts the same product that Keplet_FelszolgalasNyjar_UJ yields. For example,
        /// O([1046]) 50000 and O([1945]) 100000 give 50000 - 18500 = 31500; Keplet_Befizetett_UJ is
        /// identical.
        /// </summary>
        static public string Keplet_Levont_UJ = "O([1046])-(O([1945])*0.185)";
        static public string Keplet_Befizetett_UJ = "O([1046])-(O([1945])*0.185)";
        /// <summary>
        /// These variants pass a quoted 'Z' as the first argument of O before the bracketed code.
        /// </summary>
        static public string Keplet_Jovedelem_Ostermelo = "O('Z';[0135])";
        static public string Keplet_Levont_Ostermelo = "O('Z';[1043])";
        static public string Keplet_Befizetett_Ostermelo = "O('Z';[1043])";
        static public string Keplet_Alap_Ekho = "O([1980])";
        static public string Keplet_Szamitott_Ekho = "O([1050])";
        static public string Keplet_Befizetett_Ekho = "O([1050])";
        static public string Keplet_FelszolgalasiDij = "O([0089])";
        static public string Keplet_FelszolgalasNyjar = "O([1557])";
        /// <summary>
        /// For O([1945]) 100000 this gives 18500.
        /// </summary>
        static public string Keplet_FelszolgalasNyjar_UJ = "O([1945])*0.185";

        /// <summary>
        /// Lists invoices for all four quarters when eves is true, otherwise only quarter negyedev;
        /// ev appears only in the header text. _errormess is cleared at the start and set only when
        /// saving fails, in which case false is returned.
        /// </summary>
        public bool AtalanyListaIr(List<AtalanyListaAdat> listaadatok, bool eves, Int16 ev, Int16 negyedev, ref string _errormess)
        {
            bool Visszateres = true;

            _errormess = string.Empty;

            // kum4 is the month total, kum1 the quarter total and kum3 the year total; each
            // invoice's net amount is rounded before it is added.
            Decimal kum1 = 0;
            Decimal kum3 = 0;
            Decimal kum4 = 0;
            
            //Tablak beallitasai
            m_PdfReport.Oldaltipus = 0;
            // Page numbers are switched on for this report.
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            //1-es tabla
            m_PdfReport.r[1].fontsize = 8;
            // Table 1 is a single full-width column used only for the quarter and month heading
            // line.
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 8;
            m_PdfReport.r[1].fejlecalavonal = false;
            m_PdfReport.r[1].fejlecujoldalon = false;
            m_PdfReport.r[1].oszlopokszama = 1;
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].balmargo = 0;
            m_PdfReport.r[1].cfontsstyle[0] = 2;
            m_PdfReport.r[1].szelesseg[0] = 100;
            //3-as tabla
            m_PdfReport.r[3].fontsize = 8;
            // Table 3 has nine columns whose widths add up to 100; the three amount columns, 5, 7
            // and 8, get igazitas 2.
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 8;
            m_PdfReport.r[3].fejlecalavonal = true;
            m_PdfReport.r[3].fejlecujoldalon = true;
            m_PdfReport.r[3].oszlopokszama = 9;
            m_PdfReport.r[2].tablaszelesseg = 100;
            m_PdfReport.r[3].balmargo = 0;
            m_PdfReport.r[3].igazitas[5] = 2;
            m_PdfReport.r[3].igazitas[7] = 2;
            m_PdfReport.r[3].igazitas[8] = 2;
            m_PdfReport.r[3].szelesseg[0] = 10;
            m_PdfReport.r[3].szelesseg[1] = 8;
            m_PdfReport.r[3].szelesseg[2] = 8;
            m_PdfReport.r[3].szelesseg[3] = 26;
            m_PdfReport.r[3].szelesseg[4] = 10;
            m_PdfReport.r[3].szelesseg[5] = 10;
            m_PdfReport.r[3].szelesseg[6] = 8;
            m_PdfReport.r[3].szelesseg[7] = 10;
            m_PdfReport.r[3].szelesseg[8] = 10;
            m_PdfReport.r[3].fejlecadat[0] = "Számlaszám";
            m_PdfReport.r[3].fejlecadat[1] = "Kiállítás dátuma";
            m_PdfReport.r[3].fejlecadat[2] = "Fizetési határidő";
            m_PdfReport.r[3].fejlecadat[3] = "Vevő neve";
            m_PdfReport.r[3].fejlecadat[4] = "Vevő adószáma";
            m_PdfReport.r[3].fejlecadat[5] = "Bruttó érték";
            m_PdfReport.r[3].fejlecadat[6] = "Kiegyenlítés dátuma";
            m_PdfReport.r[3].fejlecadat[7] = "Kiegyenlítés összege";
            m_PdfReport.r[3].fejlecadat[8] = "Nettó bevétel";
            //Fofejlec
            m_PdfReport.FoFejlec.listanev = "Átalányadozó egyéni vállalkozó";
            // The filter line shows just the year in annual mode, and the year plus the quarter
            // otherwise.
            if (eves) m_PdfReport.FoFejlec.SzuroAdd("Vonatkozási időszak:" + ev.ToString() + ". év ");
            else m_PdfReport.FoFejlec.SzuroAdd("Vonatkozási időszak:" + ev.ToString() + ". év " + negyedev.ToString() + ".negyedév");
            m_PdfReport.FoFejlec.SzuroAdd("Lista készítés dátuma:" + DateTime.Today.ToString("yyyy.MM.dd"));
            // The main header must be printed before any table row is drawn.
            m_PdfReport.FoFejlecPrint(true);
            bool de = true;
            Int16 debt, debh;
            // debt..debh is the quarter range: 1..4 for an annual list, otherwise one pass for
            // negyedev.
            if (eves)
            {
                debt = (Int16)1;
                debh = (Int16)4;
            }
            else
            {
                debt = negyedev;
                debh = negyedev;
            }


            for (Int16 nev = debt; nev <= debh; nev++)
            {
                for (Int16 honap = (Int16)1; honap <= 3; honap++)
                {
                    // Items are matched on both quarter number and month-within-quarter number, so
                    // a month with no items prints neither a heading nor a total.
                    List<AtalanyListaAdat> NegyedEvList = (from f in listaadatok where f.NegyedevSorszam == nev && f.NegyedevhonapSorszam == honap select f).ToList();
                    if (NegyedEvList.Count > 0)
                    {
                        m_PdfReport.r[1].adat[0] = nev.ToString() + ". negyedév " + honap.ToString() + ". hónapja";
                        m_PdfReport.TablazatSorRajzol(1, false);
                        // elso is true only for the first invoice row of each month; total rows
                        // always pass false.
                        bool elso = true;
                        kum4 = 0;
                        foreach (AtalanyListaAdat li in NegyedEvList)
                        {
                            m_PdfReport.r[3].adat[0] = li.Szamlaszam;
                            m_PdfReport.r[3].adat[1] = li.SzamlaKiallDat.ToString("yyyy.MM.dd");
                            m_PdfReport.r[3].adat[2] = li.FizHatarido.ToString("yyyy.MM.dd");
                            m_PdfReport.r[3].adat[3] = li.VevoNev;
                            m_PdfReport.r[3].adat[4] = li.VevoAdoszam;
                            m_PdfReport.r[3].adat[5] = li.Brutto.ToString("#,##0.00");
                            m_PdfReport.r[3].adat[6] = li.KiegyDat.ToString("yyyy.MM.dd");
                            m_PdfReport.r[3].adat[7] = li.KiegyBrutto.ToString("#,##0.00");
                            m_PdfReport.r[3].adat[8] = li.KiegyNetto.ToString("#,##0.00");
                            m_PdfReport.TablazatSorRajzol(3, elso);
                            elso = false;

                            // Math.Round on a decimal rounds midpoints to even, so 100.5 adds 100
                            // and 101.5 adds 102. Items 100.4 and 200.6 add 100 + 201 = 301, so
                            // the month total can differ from the sum of the two-decimal amounts
                            // shown in the rows.
                            kum4 += Math.Round(li.KiegyNetto);
                        }
                        // A month whose rounded items sum to zero, for instance an invoice
                        // cancelled by a credit, gets no total row and adds nothing to the
                        // quarter.
                        if (kum4 != 0)
                        {
                            m_PdfReport.Vonalrajzol(0, 100);
                            m_PdfReport.r[3].adat[0] = string.Empty;
                            m_PdfReport.r[3].adat[1] = string.Empty;
                            m_PdfReport.r[3].adat[2] = string.Empty;
                            // Total rows reuse the table 3 template, so every cell is reset: adat
                            // still holds the last invoice's values. Only the label in column 3
                            // and the amount in column 8 are filled.
                            m_PdfReport.r[3].adat[3] = nev.ToString() + ". negyedév " + honap.ToString() + ". hónap bevétel összesen:";
                            m_PdfReport.r[3].adat[4] = string.Empty;
                            m_PdfReport.r[3].adat[5] = string.Empty;
                            m_PdfReport.r[3].adat[6] = string.Empty;
                            m_PdfReport.r[3].adat[7] = string.Empty;
                            // Totals are whole numbers, so they are printed without decimals.
                            m_PdfReport.r[3].adat[8] = kum4.ToString("#,##0");
                            m_PdfReport.TablazatSorRajzol(3, false);

                            kum1 += kum4;
                        }
                    }
                }
                // The quarter total row follows the same rule as the month total: it is skipped
                // when the sum is zero.
                if (kum1 != 0)
                {
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.r[3].adat[0] = string.Empty;
                    m_PdfReport.r[3].adat[1] = string.Empty;
                    m_PdfReport.r[3].adat[2] = string.Empty;
                    m_PdfReport.r[3].adat[3] = nev.ToString() + ". negyedéves bevétel összesen:";
                    m_PdfReport.r[3].adat[4] = string.Empty;
                    m_PdfReport.r[3].adat[5] = string.Empty;
                    m_PdfReport.r[3].adat[6] = string.Empty;
                    m_PdfReport.r[3].adat[7] = string.Empty;
                    m_PdfReport.r[3].adat[8] = kum1.ToString("#,##0");

                    m_PdfReport.TablazatSorRajzol(3, false);

                    kum3 += kum1;
                }
                // kum1 is reset after every quarter, whether or not its total was printed, so one
                // quarter never carries into the next; kum3 keeps the running year total.
                kum1 = 0;
            }

            // The year total appears only in annual mode; in quarterly mode the single quarter
            // total already covers the whole list.
            if (eves)
            {
                if (kum3 != 0)
                {
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.r[3].adat[0] = string.Empty;
                    m_PdfReport.r[3].adat[1] = string.Empty;
                    m_PdfReport.r[3].adat[2] = string.Empty;
                    m_PdfReport.r[3].adat[3] = "Éves bevétel összesen:";
                    m_PdfReport.r[3].adat[4] = string.Empty;
                    m_PdfReport.r[3].adat[5] = string.Empty;
                    m_PdfReport.r[3].adat[6] = string.Empty;
                    m_PdfReport.r[3].adat[7] = string.Empty;
                    m_PdfReport.r[3].adat[8] = kum3.ToString("#,##0");

                    m_PdfReport.TablazatSorRajzol(3, false);
                }
            }


            //Files beallitasok

            m_PdfReport.Veglegesit();
            // Veglegesit is called before kellsave is set, and both come before pdfSave.
            m_PdfReport.kellsave = true;

            //Pdf mentese.

            byte[] factbyte = new byte[1];
            // factbyte is passed by reference to pdfSave; a false result turns into the returned
            // false and the error message.
            if (!m_PdfReport.pdfSave(ref factbyte))
            {
                Visszateres = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return Visszateres;
        }

        /// <summary>
        /// Prints one block per employee: identity and contract rows, one row per day, and the
        /// claimable normative total. The month is taken from par for the header, and a save
        /// failure is reported like in AtalanyListaIr.
        /// </summary>
        public bool NormativaListaIr(List<NormativaListaAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            bool visszateres = true;
            _errormess = string.Empty;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 2;
            m_PdfReport.Fonttipus = 1;

            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.FoFejlec.listanev = "Tanulói munkaszerződés / Szakképzési szerződés normatíva ellenőrző";
            m_PdfReport.FoFejlec.tablak = "dolgozo,idoadat,normativa";
            m_PdfReport.FoFejlec.SzuroAdd(par.Ev.ToString() + ". év " + par.Honap.ToString() + ". hó");
            // KeszitDat is read through .Value, so par.KeszitDat must have a value or an
            // InvalidOperationException is thrown.
            m_PdfReport.FoFejlec.datum = par.KeszitDat.Value.ToString("yyyy.MM.dd");
            m_PdfReport.FoFejlecPrint(true);

            // Table 1 holds the daily rows and uses columns 1 to 7. Index 0 gets no width, and 8 +
            // 8 + 20 + 4 × 16 makes the full 100.
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 8;
            m_PdfReport.r[1].fejlecalavonal = true;
            m_PdfReport.r[1].fejlecujoldalon = true;
            m_PdfReport.r[1].oszlopokszama = 8;
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].balmargo = 0;
            m_PdfReport.r[1].szelesseg[1] = 8;
            m_PdfReport.r[1].szelesseg[2] = 8;
            m_PdfReport.r[1].szelesseg[3] = 20;
            m_PdfReport.r[1].szelesseg[4] = 16;
            m_PdfReport.r[1].szelesseg[5] = 16;
            m_PdfReport.r[1].szelesseg[6] = 16;
            m_PdfReport.r[1].szelesseg[7] = 16;
            m_PdfReport.r[1].vanfejlec2 = false;
            m_PdfReport.r[1].vanfejlec3 = false;
            // Columns 4 to 7 carry the numeric values and all get igazitas 2.
            for (int i = 4; i < 8; i++) m_PdfReport.r[1].igazitas[i] = 2;
            m_PdfReport.r[1].fejlecadat[1] = "Dátum";
            m_PdfReport.r[1].fejlecadat[2] = string.Empty;
            m_PdfReport.r[1].fejlecadat[3] = string.Empty;
            m_PdfReport.r[1].fejlecadat[4] = "Arányosított óra";
            m_PdfReport.r[1].fejlecadat[5] = "Arányszám";
            m_PdfReport.r[1].fejlecadat[6] = "Napi normatíva";
            m_PdfReport.r[1].fejlecadat[7] = "Arányosított normatíva";
            //2-es tábla fejléc
            m_PdfReport.r[2].fontsize = 9;
            // Table 2 holds the employee detail rows in three cells, using widths 40/30/30 on
            // indexes 1 to 3.
            m_PdfReport.r[2].fejfontstyle = 2;
            m_PdfReport.r[2].fejfontsize = 8;
            m_PdfReport.r[2].fejlecalavonal = true;
            m_PdfReport.r[2].fejlecujoldalon = true;
            m_PdfReport.r[2].oszlopokszama = 4;
            m_PdfReport.r[2].tablaszelesseg = 100;
            m_PdfReport.r[2].balmargo = 0;
            m_PdfReport.r[2].fejlecadat[1] = string.Empty;
            m_PdfReport.r[2].fejlecadat[2] = string.Empty;
            m_PdfReport.r[2].fejlecadat[3] = string.Empty;
            m_PdfReport.r[2].fejlecadat[4] = string.Empty;
            m_PdfReport.r[2].szelesseg[1] = 40;
            m_PdfReport.r[2].szelesseg[2] = 30;
            m_PdfReport.r[2].szelesseg[3] = 30;
            m_PdfReport.r[2].vanfejlec2 = false;
            m_PdfReport.r[2].vanfejlec3 = false;
            //3-as tábla
            m_PdfReport.r[3].fontsize = 9;
            // Table 3 is one full-width text line per row, used for the employment mode and
            // quality lines.
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 8;
            m_PdfReport.r[3].fejlecalavonal = true;
            m_PdfReport.r[3].fejlecujoldalon = true;
            m_PdfReport.r[3].oszlopokszama = 2;
            m_PdfReport.r[3].tablaszelesseg = 100;
            m_PdfReport.r[3].balmargo = 0;
            m_PdfReport.r[3].fejlecadat[1] = string.Empty;
            m_PdfReport.r[3].szelesseg[1] = 100;
            m_PdfReport.r[3].vanfejlec2 = false;
            m_PdfReport.r[3].vanfejlec3 = false;
            //4-es tábla
            m_PdfReport.r[4].fontsize = 9;
            // Table 4 pairs an 84-wide label with a 16-wide amount column, and the amount column
            // gets igazitas 2.
            m_PdfReport.r[4].fejfontstyle = 2;
            m_PdfReport.r[4].fejfontsize = 8;
            m_PdfReport.r[4].fejlecalavonal = true;
            m_PdfReport.r[4].fejlecujoldalon = true;
            m_PdfReport.r[4].oszlopokszama = 3;
            m_PdfReport.r[4].tablaszelesseg = 100;
            m_PdfReport.r[4].balmargo = 0;
            m_PdfReport.r[4].szelesseg[1] = 84;
            m_PdfReport.r[4].szelesseg[2] = 16;
            m_PdfReport.r[4].vanfejlec2 = false;
            m_PdfReport.r[4].vanfejlec3 = false;
            m_PdfReport.r[4].igazitas[2] = 2;

            //rajzolás
            bool elso = true;
            // Starts out true so the first employee goes straight under the header already
            // printed. After that, each employee begins on a new page with the header printed
            // again.
            bool foFejlec = true;
            foreach (NormativaListaAdat li in listaadatok)
            {
                // Running sum of this employee's daily proportioned normative.
                double AranyositottNormativa = 0;

                if (!foFejlec)
                {
                    m_PdfReport.Ujoldal();
                    m_PdfReport.FoFejlecPrint(true);
                }

                // The birth date cell is left empty when Szuldat is null.
                m_PdfReport.r[2].adat[1] = "Dolgozó neve: " + li.DolgNev;
                m_PdfReport.r[2].adat[2] = "Adószám: " + li.DolgAdoszam;
                if (li.Szuldat.HasValue) m_PdfReport.r[2].adat[3] = "Születési dátum: " + li.Szuldat.Value.ToString("yyyy.MM.dd");
                else m_PdfReport.r[2].adat[3] = string.Empty;
                m_PdfReport.TablazatSorRajzol(2, false);

                // Cells 2 and 3 are cleared because table 2's adat array still holds the name-row
                // values.
                m_PdfReport.r[2].adat[2] = string.Empty;
                m_PdfReport.r[2].adat[1] = "Heti óraszám: " + li.Hetiora.ToString();
                m_PdfReport.r[2].adat[3] = string.Empty;
                m_PdfReport.TablazatSorRajzol(2, false);

                m_PdfReport.r[3].adat[1] = "Alkalmazás mód: " + li.AlkMegnev;
                m_PdfReport.TablazatSorRajzol(3, false);

                m_PdfReport.r[3].adat[1] = "Alkalmazás minőség: " + li.AlkminKod + " - " + li.AlkminNev;
                m_PdfReport.TablazatSorRajzol(3, false);

                m_PdfReport.Soremeles(2);
                m_PdfReport.Vonalrajzol(0, 100);

                elso = true;
                // elso is reset for each employee, so the first daily row of every block passes
                // true.
                foreach (NormativaNapiAdat li2 in li.NapiAdatok)
                {
                    m_PdfReport.r[1].adat[1] = li2.Datum.ToString("dd");
                    // The DayOfWeek value becomes its integer, Sunday 0 through Saturday 6, which
                    // is matched against Kod. First throws if RovidNapnevek has no matching entry,
                    // while the day type lookup uses FirstOrDefault and leaves the cell null when
                    // nothing matches.
                    int hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), li2.Datum.DayOfWeek));
                    m_PdfReport.r[1].adat[2] = (from n in prgvar.RovidNapnevek
                                                where n.Kod == hetnap
                                                select n.Nev).First<string>();
                    string tipusstr = (from t in prgvar.IdoadatNapTipusokX
                                       where t.Kod == li2.TenyFajta
                                       select t.Nev).FirstOrDefault<string>();
                    m_PdfReport.r[1].adat[3] = tipusstr;

                    // A null daily value prints as an empty cell, and only non-null proportioned
                    // amounts are added to the sum.
                    m_PdfReport.r[1].adat[4] = li2.TenyOra.HasValue ? li2.TenyOra.Value.ToString("#0.00") : "";
                    m_PdfReport.r[1].adat[5] = li2.AranyositasMerteke.HasValue ? li2.AranyositasMerteke.Value.ToString("#0.00") : "";
                    m_PdfReport.r[1].adat[6] = li2.NapiNormativa.HasValue ? li2.NapiNormativa.Value.ToString("#,##0.00") : "";
                    m_PdfReport.r[1].adat[7] = li2.AranyositottNapiNormativa.HasValue ? li2.AranyositottNapiNormativa.Value.ToString("#,##0.00") : "";
                    if (li2.AranyositottNapiNormativa.HasValue) AranyositottNormativa += li2.AranyositottNapiNormativa.Value;
                    m_PdfReport.TablazatSorRajzol(1, elso);
                    elso = false;
                }

                // When the deviation is non-null and non-zero, the block shows the summed total,
                // the deviation and the difference as the claimable amount. For example, 12,000.00
                // and 1,500.00 give 10,500.00.
                if (li.ElteresBetegszabadsagMiatt != null && li.ElteresBetegszabadsagMiatt != 0.0 && li.ElteresBetegszabadsagMiatt.HasValue)
                {
                    m_PdfReport.Soremeles(2);
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.r[4].adat[1] = "Összesen:";
                    m_PdfReport.r[4].adat[2] = AranyositottNormativa.ToString("#,##0.00");
                    m_PdfReport.TablazatSorRajzol(4, false);
                    m_PdfReport.Soremeles(2);

                    m_PdfReport.r[4].adat[1] = "Számolt normatívától eltérés a kivett betegszabadság napokból iskolanapra eső napok miatt:";
                    m_PdfReport.r[4].adat[2] = li.ElteresBetegszabadsagMiatt.Value.ToString("#,##0.00");
                    m_PdfReport.TablazatSorRajzol(4, false);
                    m_PdfReport.Soremeles(2);

                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.r[4].adat[1] = "Igénylehető normatíva:";
                    m_PdfReport.r[4].adat[2] = (AranyositottNormativa - li.ElteresBetegszabadsagMiatt.Value).ToString("#,##0.00");
                    m_PdfReport.TablazatSorRajzol(4, false);
                }
                else
                {
                    // With no deviation, or a zero one, a single line shows the summed daily total
                    // as the claimable amount.
                    m_PdfReport.Soremeles(2);
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.r[4].adat[1] = "Igénylehető normatíva: ";
                    m_PdfReport.r[4].adat[2] = AranyositottNormativa.ToString("#,##0.00");
                    m_PdfReport.TablazatSorRajzol(4, false);
                }
                foFejlec = false;

                AranyositottNormativa = 0;
            }
            // The document is finalized and saved once, after all employees, in the same order as
            // in AtalanyListaIr.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;

            //Pdf mentese.

            byte[] factbyte = new byte[1];
            if (!m_PdfReport.pdfSave(ref factbyte))
            {
                visszateres = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return visszateres;
        }

    }
}
