/*
 * Renders a payment-slip PDF through the shared m_PdfReport object, with one block per
 * FizbizListaAdat item in the list. First it sets the report title and configures nine table row
 * layouts, r[1] to r[9]. It then walks the list, starting a new page and header for every item
 * after the first, and draws that item's header lines, employee identity row, item table and any
 * optional sections. The r[n] objects are shared mutable state: every row is drawn from whatever
 * their cells hold at the time, so each branch overwrites or clears every cell it owns. Finally
 * the document is finalized and saved, and the save outcome becomes the return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Returns true and an empty _errormess when the save succeeds, and false with a message
        /// when pdfSave reports failure. par.FizBizDatum is read with .Value, so a null date throws
        /// InvalidOperationException before anything is drawn. An empty listaadatok skips the loop,
        /// and the header-only document is still finalized and saved.
        /// </summary>
        public bool FizbizIr(List<FizbizListaAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            // Neutral divisor: dividing an amount by 1 leaves it unchanged, so currency
            // conversions are no-ops when no rate applies.
            int alapArfolyam = 1;
            bool result = true;
            // Cleared up front so a caller reusing the same string never sees an earlier message
            // after a successful run.
            _errormess = string.Empty;
            
            m_PdfReport.Oldaltipus = 0;

             
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            // The title carries the payment date as yyyy.MM.dd, for example 2024.03.31.
            m_PdfReport.FoFejlec.listanev = "Fizetési bizonylat " + par.FizBizDatum.Value.ToString("yyyy.MM.dd");            
            m_PdfReport.FoFejlec.tablak = "dolgozo,szfej,szamsor,idoadat";
            // Prints the main header for the first page only; later items print it again after
            // Ujoldal in the loop.
            m_PdfReport.FoFejlecPrint(false);

            // Layout r[1] is the three-cell identity row, with widths 30+40+30 = 100 percent of
            // tablaszelesseg and the third cell right-aligned.
            m_PdfReport.r[1].tablaszelesseg = 100.0;
            m_PdfReport.r[1].oszlopokszama = 3;
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            m_PdfReport.r[1].szelesseg[0] = 30.0;
            m_PdfReport.r[1].szelesseg[1] = 40.0;
            m_PdfReport.r[1].szelesseg[2] = 30.0;
            m_PdfReport.r[1].igazitas[2] = 2; //Jobbra

            // Layout r[2] holds three name/value pairs side by side, separated by narrow spacer
            // cells 2 and 5. The widths sum to 3×(22+10) + 2×2 = 100, and value cells 1, 4 and 7
            // are right-aligned.
            m_PdfReport.r[2].tablaszelesseg = 100.0;
            m_PdfReport.r[2].oszlopokszama = 8;
            m_PdfReport.r[2].fontsize = 8;
            m_PdfReport.r[2].fontstyle = 0;
            m_PdfReport.r[2].fejfontstyle = 2;
            m_PdfReport.r[2].fejfontsize = 8;
            m_PdfReport.r[2].szelesseg[0] = 22.0;
            m_PdfReport.r[2].szelesseg[1] = 10.0;
            m_PdfReport.r[2].szelesseg[2] = 2.0;
            m_PdfReport.r[2].szelesseg[3] = 22.0;
            m_PdfReport.r[2].szelesseg[4] = 10.0;
            m_PdfReport.r[2].szelesseg[5] = 2.0;
            m_PdfReport.r[2].szelesseg[6] = 22.0;
            m_PdfReport.r[2].szelesseg[7] = 10.0;
            m_PdfReport.r[2].igazitas[1] = 2; //Jobbra
            m_PdfReport.r[2].igazitas[4] = 2; //Jobbra
            m_PdfReport.r[2].igazitas[7] = 2; //Jobbra

            //Kiesőidő fejléc
            m_PdfReport.r[3].tablaszelesseg = 100.0;
            // Layout r[3] is reused for two sections, with widths 10+10+8+72 = 100.
            m_PdfReport.r[3].oszlopokszama = 4;
            m_PdfReport.r[3].fontsize = 8;
            m_PdfReport.r[3].fontstyle = 0;
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 8;
            m_PdfReport.r[3].szelesseg[0] = 10.0;
            m_PdfReport.r[3].szelesseg[1] = 10.0;
            m_PdfReport.r[3].szelesseg[2] = 8.0;
            m_PdfReport.r[3].szelesseg[3] = 72.0;

            m_PdfReport.r[3].fejlecadat[0] = "Dátumtól";
            m_PdfReport.r[3].fejlecadat[1] = "Dátumig";
            m_PdfReport.r[3].fejlecadat[2] = "Nap";
            m_PdfReport.r[3].fejlecadat[3] = "Típus";
            m_PdfReport.r[3].fejlecalavonal = false;            

            //Kiesőidő ADAT. Ennélküli sor
            m_PdfReport.r[4].tablaszelesseg = 100.0;
            // Single full-width cell used for section titles and free-text lines; its fontstyle is
            // changed per use further down.
            m_PdfReport.r[4].oszlopokszama = 1;
            m_PdfReport.r[4].fontsize = 8;
            m_PdfReport.r[4].fontstyle = 2;
            m_PdfReport.r[4].fejfontstyle = 2;
            m_PdfReport.r[4].fejfontsize = 8;
            m_PdfReport.r[4].szelesseg[0] = 100.0;


            //Szabadság fejléc
            m_PdfReport.r[5].tablaszelesseg = 100.0;
            // Five columns with widths 10+10+8+8+66 = 100, day and hour cells right-aligned.
            m_PdfReport.r[5].oszlopokszama = 5;
            m_PdfReport.r[5].fontsize = 8;
            m_PdfReport.r[5].fontstyle = 0;
            m_PdfReport.r[5].fejfontstyle = 2;
            m_PdfReport.r[5].fejfontsize = 8;
            m_PdfReport.r[5].szelesseg[0] = 10.0;
            m_PdfReport.r[5].szelesseg[1] = 10.0;
            m_PdfReport.r[5].szelesseg[2] = 8.0;
            m_PdfReport.r[5].szelesseg[3] = 8.0;
            m_PdfReport.r[5].szelesseg[4] = 66.0;            
            m_PdfReport.r[5].fejlecadat[0] = "Dátumtól";
            m_PdfReport.r[5].fejlecadat[1] = "Dátumig";
            m_PdfReport.r[5].fejlecadat[2] = "Nap";
            m_PdfReport.r[5].fejlecadat[3] = "Óra";
            m_PdfReport.r[5].fejlecadat[4] = "Típus";

            m_PdfReport.r[5].igazitas[2] = 2; //Jobbra
            m_PdfReport.r[5].igazitas[3] = 2; //Jobbra
            m_PdfReport.r[5].fejlecalavonal = false;

            //Közterhelés fejléc
            m_PdfReport.r[6].tablaszelesseg = 100.0;
            // Eight columns with widths 8+8+8+10+10+10+10+36 = 100; the five numeric cells 2 to 6
            // are right-aligned.
            m_PdfReport.r[6].oszlopokszama = 8;
            m_PdfReport.r[6].fontsize = 8;
            m_PdfReport.r[6].fontstyle = 0;
            m_PdfReport.r[6].fejfontstyle = 2;
            m_PdfReport.r[6].fejfontsize = 8;
            m_PdfReport.r[6].szelesseg[0] = 8.0;
            m_PdfReport.r[6].szelesseg[1] = 8.0;
            m_PdfReport.r[6].szelesseg[2] = 8.0;
            m_PdfReport.r[6].szelesseg[3] = 10.0;
            m_PdfReport.r[6].szelesseg[4] = 10.0;
            m_PdfReport.r[6].szelesseg[5] = 10.0;
            m_PdfReport.r[6].szelesseg[6] = 10.0;
            m_PdfReport.r[6].szelesseg[7] = 36.0;            
            m_PdfReport.r[6].fejlecadat[0] = "Dátumtól";
            m_PdfReport.r[6].fejlecadat[1] = "Dátumig";
            m_PdfReport.r[6].fejlecadat[2] = "Ledolg. óra";
            m_PdfReport.r[6].fejlecadat[3] = "Kifiz. nettó";
            m_PdfReport.r[6].fejlecadat[4] = "Közteher";
            m_PdfReport.r[6].fejlecadat[5] = "Pótlékok";
            m_PdfReport.r[6].fejlecadat[6] = "Külf. bér";
            m_PdfReport.r[6].fejlecadat[7] = "Megjegyzés";
            m_PdfReport.r[6].igazitas[2] = 2; //Jobbra
            m_PdfReport.r[6].igazitas[3] = 2; //Jobbra
            m_PdfReport.r[6].igazitas[4] = 2; //Jobbra
            m_PdfReport.r[6].igazitas[5] = 2; //Jobbra
            m_PdfReport.r[6].igazitas[6] = 2; //Jobbra
            m_PdfReport.r[6].fejlecalavonal = false;

            //Jogcímek 3 oszlopban-------------------------------------------------
            m_PdfReport.r[7].tablaszelesseg = 100.0;
            // Layout r[7] is used when FizbizListaFajta is 0: a name cell plus three value cells,
            // with widths 40+20+20+20 = 100.
            m_PdfReport.r[7].oszlopokszama = 4;
            m_PdfReport.r[7].fontsize = 8;
            m_PdfReport.r[7].fontstyle = 0;
            m_PdfReport.r[7].fejfontstyle = 2;
            m_PdfReport.r[7].fejfontsize = 8;
            m_PdfReport.r[7].szelesseg[0] = 40.0;
            m_PdfReport.r[7].szelesseg[1] = 20.0;
            m_PdfReport.r[7].szelesseg[2] = 20.0;
            m_PdfReport.r[7].szelesseg[3] = 20.0;
            m_PdfReport.r[7].igazitas[1] = 2; //Jobbra
            m_PdfReport.r[7].igazitas[2] = 2; //Jobbra
            m_PdfReport.r[7].igazitas[3] = 2; //Jobbra

            //Jogcímek 1 oszlopban megjegyzés utáni sor-------------------------------------------------
            m_PdfReport.r[8].tablaszelesseg = 100.0;
            // Layout r[8] is a full-width line used for the period and the currency/rate lines at
            // the top of each item.
            m_PdfReport.r[8].oszlopokszama = 1;
            m_PdfReport.r[8].fontsize = 8;
            m_PdfReport.r[8].fontstyle = 2;
            m_PdfReport.r[8].fejfontstyle = 2;
            m_PdfReport.r[8].fejfontsize = 8;
            m_PdfReport.r[8].szelesseg[0] = 100.0;
            m_PdfReport.r[8].igazitas[1] = 1;


            //Euros órabérek fejlécadatok
            m_PdfReport.r[9].tablaszelesseg = 100.0;
            // Ten columns whose widths depend on DevizaLista.
            m_PdfReport.r[9].oszlopokszama = 10;
            m_PdfReport.r[9].fontsize = 8;
            m_PdfReport.r[9].fontstyle = 0;
            m_PdfReport.r[9].fejfontstyle = 2;
            m_PdfReport.r[9].fejfontsize = 8;
            // With no currency listing, the last column gets width 0 and the others
            // 8+30+9+6+6+8+11+11+11 = 100. With a currency listing, the widths shrink to
            // 7+27+8+5+5+8+10+10+10 and free 10 for the currency amount column, still totalling
            // 100.
            if (par.DevizaLista == 0)
            {
                //FT-ban
                m_PdfReport.r[9].szelesseg[0] = 8.0;
                m_PdfReport.r[9].szelesseg[1] = 30.0;
                m_PdfReport.r[9].szelesseg[2] = 9.0;
                m_PdfReport.r[9].szelesseg[3] = 6.0;
                m_PdfReport.r[9].szelesseg[4] = 6.0;
                m_PdfReport.r[9].szelesseg[5] = 8.0;
                m_PdfReport.r[9].szelesseg[6] = 11.0;
                m_PdfReport.r[9].szelesseg[7] = 11.0;
                m_PdfReport.r[9].szelesseg[8] = 11.0;
                m_PdfReport.r[9].szelesseg[9] = 0.0;
            }
            else
            {
                //Devizában
                m_PdfReport.r[9].szelesseg[0] = 7.0;
                m_PdfReport.r[9].szelesseg[1] = 27.0;
                m_PdfReport.r[9].szelesseg[2] = 8.0;
                m_PdfReport.r[9].szelesseg[3] = 5.0;
                m_PdfReport.r[9].szelesseg[4] = 5.0;
                m_PdfReport.r[9].szelesseg[5] = 8.0;
                m_PdfReport.r[9].szelesseg[6] = 10.0;
                m_PdfReport.r[9].szelesseg[7] = 10.0;
                m_PdfReport.r[9].szelesseg[8] = 10.0;
                m_PdfReport.r[9].szelesseg[9] = 10.0;
            }

            m_PdfReport.r[9].fejlecadat[0] = "Dátum";
            m_PdfReport.r[9].fejlecadat[1] = "Megnevezés";
            m_PdfReport.r[9].fejlecadat[2] = "Ledolg. óra";
            m_PdfReport.r[9].fejlecadat[3] = "Órabér";
            m_PdfReport.r[9].fejlecadat[4] = "Deviza";
            m_PdfReport.r[9].fejlecadat[5] = "Árfolyam";
            m_PdfReport.r[9].fejlecadat[6] = "Órabér forintban";
            m_PdfReport.r[9].fejlecadat[7] = "Magyar min.";
            m_PdfReport.r[9].fejlecadat[8] = "Bér";
            // The last header text is filled only for a currency listing, matching the zero-width
            // column otherwise.
            if (par.DevizaLista == 1)
            {
                m_PdfReport.r[9].fejlecadat[9] = "Bér devizában";
            }
            else
            {
                m_PdfReport.r[9].fejlecadat[9] = "";
            }
            m_PdfReport.r[9].igazitas[2] = 2;
            m_PdfReport.r[9].igazitas[3] = 2;
            m_PdfReport.r[9].igazitas[5] = 2;
            m_PdfReport.r[9].igazitas[6] = 2;
            m_PdfReport.r[9].igazitas[7] = 2;
            m_PdfReport.r[9].igazitas[8] = 2;
            m_PdfReport.r[9].igazitas[9] = 2;
            m_PdfReport.r[6].fejlecalavonal = false;


            //Végigmegyünk az összes tételen.
            bool elso = true;
            // Layout settings above persist across items. Only cell data (adat) and the r[4]
            // fontstyle change inside the loop.
            foreach (FizbizListaAdat adat in listaadatok)
            {
                // The first item goes onto the page that already has the header from above; every
                // later item starts a fresh page and reprints the main header.
                if (!elso)
                {
                    m_PdfReport.Ujoldal();
                    m_PdfReport.FoFejlecPrint(false);
                }
                // Settlement period line, for example "Elszámolási időszak:2024.03.01-2024.03.31".
                m_PdfReport.r[8].adat[0] = "Elszámolási időszak:" + adat.ElszKezd.ToString("yyyy.MM.dd") +
                    "-" + adat.ElszVeg.ToString("yyyy.MM.dd");
                m_PdfReport.TablazatSorRajzol(8, false);
                m_PdfReport.Soremeles(1);


                // The rate starts at alapArfolyam, which is 1, so dividing by it leaves amounts
                // unchanged. This is the rate used whenever no foreign currency listing is
                // requested.
                decimal? arfolyam = alapArfolyam;
                // The rate is fetched once per item from dbclient.BSzfejArfolyamDatum for
                // par.DevrovNev on the payment date, and reused for every currency conversion of
                // that item.
                if(par.DevizaLista == 1)
                {
                    arfolyam = dbclient.BSzfejArfolyamDatum(par.DevrovNev, par.FizBizDatum.Value);
                    // A missing rate falls back to 1, so converted amounts equal the stored ones
                    // but still carry the currency suffix.
                    if (arfolyam == null)
                    {
                        arfolyam = alapArfolyam;
                    }
                    // Shows the rate with two decimals and group separators of the current
                    // culture, for example 385.5 printed as "385.50".
                    m_PdfReport.r[8].adat[0] = "Devizanem:" + par.DevrovNev + "   Árfolyam: " + ((decimal)arfolyam).ToString("#,##0.00");
                    m_PdfReport.TablazatSorRajzol(8, false);
                    m_PdfReport.Soremeles(1);
                }


                // Horizontal rules above and below the identity row frame the employee block.
                m_PdfReport.Vonalrajzol(0, 100);
                m_PdfReport.Soremeles(2);
                m_PdfReport.r[1].adat[0] = adat.DolgNev;
                // The stored address in adat.DolgCim is parsed by dbclient.CimXmlbol into a
                // cimtipus, then turned into display text by CimtipusToString.
                cimtipus dbc = dbclient.CimXmlbol(adat.DolgCim);
                m_PdfReport.r[1].adat[1] = dbclient.CimtipusToString(dbc);
                m_PdfReport.r[1].adat[2] = "Adóazonosító jel:" + adat.DolgAdoszam;
                m_PdfReport.TablazatSorRajzol(1, false);
                elso = false;
                m_PdfReport.Vonalrajzol(0, 100);
                m_PdfReport.Soremeles(2);


                //Jogcímek
                if (par.FizbizListaFajta == 1)
                {
                    // FizbizListaFajta 1 prints Oszlop1, Oszlop2 and Oszlop3 side by side in r[2];
                    // 0 uses the r[7] layout below; any other value prints no item lines.
                    int c1 = adat.Oszlop1.Count;
                    int c2 = adat.Oszlop2.Count;
                    int c3 = adat.Oszlop3.Count;

                    // The number of rows is the longest of the three lists. For example, counts 5,
                    // 3 and 4 give 5 rows, with the second pair blank on rows 3 and 4 and the
                    // third pair blank on row 4.
                    int max = Math.Max(c1, c2);
                    max = Math.Max(max, c3);

                    // The three blocks in this loop follow the same rules, each writing its own
                    // name/value cell pair: 0/1, 3/4 and 6/7.
                    for (int i = 0; i < max; i++)
                    {
                        // The spacer cells are cleared every row so that they never show leftover
                        // text.
                        m_PdfReport.r[2].adat[2] = string.Empty;
                        m_PdfReport.r[2].adat[5] = string.Empty;

                        //1 oszlop
                        if (i < c1)
                        {
                            // JogcimTizedes picks the decimal places: 1 gives "#,##0.0", 2 gives
                            // "#,##0.00", and any other value gives a whole number. For example,
                            // 1234.567 with 2 prints as 1,234.57 with current-culture separators.
                            string fm1 = "#,##0";
                            if (adat.Oszlop1.ElementAt(i).JogcimTizedes == 1)
                            {
                                fm1 = "#,##0.0";
                            }
                            else if(adat.Oszlop1.ElementAt(i).JogcimTizedes == 2)
                            {
                                fm1 = "#,##0.00";
                            }
                            m_PdfReport.r[2].adat[0] = adat.Oszlop1.ElementAt(i).JogMegnev;
                            // JogcimLogikai 0 marks a numeric item; any other value marks a yes/no
                            // item, handled in the else branch.
                            if (adat.Oszlop1.ElementAt(i).JogcimLogikai == 0)
                            {
                                JogcimParameter jp = dbclient.JogcimparXmlbol(adat.Oszlop1.ElementAt(i).JogcimPar);
                                // Currency conversion applies only when both the item's parameter
                                // (LehetDeviza) and the listing (DevizaLista) allow it. The
                                // non-short-circuit & still evaluates both sides, which here only
                                // costs a comparison.
                                if (jp.LehetDeviza == 1 & par.DevizaLista == 1)
                                {
                                    // Converted value = Ertek / rate, rounded to 2 places. For
                                    // example, 400000 at rate 400 gives "1,000.00" plus the
                                    // currency name, regardless of JogcimTizedes.
                                    double devert = Math.Round(adat.Oszlop1.ElementAt(i).Ertek / (double)arfolyam, 2);
                                    m_PdfReport.r[2].adat[1] = devert.ToString("#,##0.00") + " " + par.DevrovNev;
                                }
                                else
                                {
                                    m_PdfReport.r[2].adat[1] = adat.Oszlop1.ElementAt(i).Ertek.ToString(fm1);
                                }
                            }
                            else
                            {
                                // Yes/no items compare Ertek exactly against the item's
                                // LogikaiIgen and LogikaiNem values; a value matching neither
                                // prints blank.
                                if (adat.Oszlop1.ElementAt(i).Ertek == adat.Oszlop1.ElementAt(i).LogikaiIgen)
                                {
                                    m_PdfReport.r[2].adat[1] = "Igen";
                                }
                                else if (adat.Oszlop1.ElementAt(i).Ertek == adat.Oszlop1.ElementAt(i).LogikaiNem)
                                {
                                    m_PdfReport.r[2].adat[1] = "Nem";
                                }
                                else
                                {
                                    m_PdfReport.r[2].adat[1] = "";
                                }
                            }
                        }
                        else
                        {
                            // A list shorter than max leaves its pair blank. Clearing is required
                            // because r[2] still holds the previous row's text.
                            m_PdfReport.r[2].adat[0] = string.Empty;
                            m_PdfReport.r[2].adat[1] = string.Empty;
                        }

                        //2-es oszlop
                        if (i < c2)
                        {
                            string fm1 = "#,##0";
                            if (adat.Oszlop2.ElementAt(i).JogcimTizedes == 1)
                            {
                                fm1 = "#,##0.0";
                            }
                            else if (adat.Oszlop2.ElementAt(i).JogcimTizedes == 2)
                            {
                                fm1 = "#,##0.00";
                            }
                            m_PdfReport.r[2].adat[3] = adat.Oszlop2.ElementAt(i).JogMegnev;
                            if (adat.Oszlop2.ElementAt(i).JogcimLogikai == 0)
                            {
                                JogcimParameter jp = dbclient.JogcimparXmlbol(adat.Oszlop2.ElementAt(i).JogcimPar);
                                if (jp.LehetDeviza == 1 & par.DevizaLista == 1)
                                {
                                    double devert = Math.Round(adat.Oszlop2.ElementAt(i).Ertek / (double)arfolyam, 2);
                                    m_PdfReport.r[2].adat[4] = devert.ToString("#,##0.00") + " " + par.DevrovNev;
                                }
                                else
                                {
                                    m_PdfReport.r[2].adat[4] = adat.Oszlop2.ElementAt(i).Ertek.ToString(fm1);
                                }
                            }
                            else
                            {

                                if (adat.Oszlop2.ElementAt(i).Ertek == adat.Oszlop2.ElementAt(i).LogikaiIgen)
                                {
                                    m_PdfReport.r[2].adat[4] = "Igen";
                                }
                                else if (adat.Oszlop2.ElementAt(i).Ertek == adat.Oszlop2.ElementAt(i).LogikaiNem)
                                {
                                    m_PdfReport.r[2].adat[4] = "Nem";
                                }
                                else
                                {
                                    m_PdfReport.r[2].adat[4] = "";
                                }
                            }
                        }
                        else
                        {
                            m_PdfReport.r[2].adat[3] = string.Empty;
                            m_PdfReport.r[2].adat[4] = string.Empty;
                        }

                        //3-as oszlop
                        if (i < c3)
                        {
                            string fm1 = "#,##0";
                            if (adat.Oszlop3.ElementAt(i).JogcimTizedes == 1)
                            {
                                fm1 = "#,##0.0";
                            }
                            else if (adat.Oszlop3.ElementAt(i).JogcimTizedes == 2)
                            {
                                fm1 = "#,##0.00";
                            }
                            m_PdfReport.r[2].adat[6] = adat.Oszlop3.ElementAt(i).JogMegnev;
                            if (adat.Oszlop3.ElementAt(i).JogcimLogikai == 0)
                            {
                                JogcimParameter jp = dbclient.JogcimparXmlbol(adat.Oszlop3.ElementAt(i).JogcimPar);
                                if (jp.LehetDeviza == 1 & par.DevizaLista == 1)
                                {
                                    double devert = Math.Round(adat.Oszlop3.ElementAt(i).Ertek / (double)arfolyam, 2);
                                    m_PdfReport.r[2].adat[7] = devert.ToString("#,##0.00") + " " + par.DevrovNev;
                                }
                                else
                                {
                                    m_PdfReport.r[2].adat[7] = adat.Oszlop3.ElementAt(i).Ertek.ToString(fm1);
                                }
                            }
                            else
                            {

                                if (adat.Oszlop3.ElementAt(i).Ertek == adat.Oszlop3.ElementAt(i).LogikaiIgen)
                                {
                                    m_PdfReport.r[2].adat[7] = "Igen";
                                }
                                else if (adat.Oszlop3.ElementAt(i).Ertek == adat.Oszlop3.ElementAt(i).LogikaiNem)
                                {
                                    m_PdfReport.r[2].adat[7] = "Nem";
                                }
                                else
                                {
                                    m_PdfReport.r[2].adat[7] = "";
                                }
                            }
                        }
                        else
                        {
                            m_PdfReport.r[2].adat[6] = string.Empty;
                            m_PdfReport.r[2].adat[7] = string.Empty;
                        }

                        // One r[2] row is drawn per index, after all three pairs have been set or
                        // cleared.
                        m_PdfReport.TablazatSorRajzol(2, false);
                    }
                }
                else if (par.FizbizListaFajta == 0)
                {
                    //3 oszlopban régi kiíratás
                    foreach (FizbizSor fs in adat.Oszlop1)
                    {
                        // Only Oszlop1 is read in this layout; each item gets its own r[7] row,
                        // with the name in cell 0.
                        m_PdfReport.r[7].adat[0] = fs.JogMegnev;
                        m_PdfReport.r[7].adat[1] = string.Empty;
                        m_PdfReport.r[7].adat[2] = string.Empty;
                        m_PdfReport.r[7].adat[3] = string.Empty;
                        // Decimal places follow JogcimTizedes exactly as in the three-column
                        // layout.
                        string fm1 = "#,##0";
                        if (fs.JogcimTizedes == 1)
                        {
                            fm1 = "#,##0.0";
                        }
                        else if (fs.JogcimTizedes == 2)
                        {
                            fm1 = "#,##0.00";
                        }
                        if (fs.JogcimLogikai == 0)
                        {
                            JogcimParameter jp = dbclient.JogcimparXmlbol(fs.JogcimPar);
                            if (jp.LehetDeviza == 1 & par.DevizaLista == 1)
                            {
                                double devert = Math.Round(fs.Ertek / (double)arfolyam, 2);
                                // The value goes into the cell indexed by Jogoszlop, while the
                                // other value cells stay empty from the clearing above, so each
                                // row shows one value.
                                m_PdfReport.r[7].adat[(int)fs.Jogoszlop] = devert.ToString("#,##0.00") + " " + par.DevrovNev;
                            }
                            else
                            {
                                m_PdfReport.r[7].adat[(int)fs.Jogoszlop] = fs.Ertek.ToString(fm1);
                            }
                        }
                        else
                        {
                            // Yes/no handling matches the three-column layout, but the text goes
                            // into the Jogoszlop cell.
                            if (fs.Ertek == fs.LogikaiIgen)
                            {
                                m_PdfReport.r[7].adat[(int)fs.Jogoszlop] = "Igen";
                            }
                            else if (fs.Ertek == fs.LogikaiNem)
                            {
                                m_PdfReport.r[7].adat[(int)fs.Jogoszlop] = "Nem";
                            }
                            else
                            {
                                m_PdfReport.r[7].adat[(int)fs.Jogoszlop] = "";
                            }
                        }

                        m_PdfReport.TablazatSorRajzol(7, false);
                    }
                }


                //Kiesőidők
                if (adat.KiesoIdok.Count > 0)
                {
                    // Each optional section opens with four line feeds and a title drawn through
                    // r[4], and appears only when its list is non-empty.
                    m_PdfReport.Soremeles(4);
                    // The r[4] fontstyle is shared and reset to 0 at the end of each item, so
                    // every section title sets it again before drawing.
                    m_PdfReport.r[4].fontstyle = 2;
                    m_PdfReport.r[4].adat[0] = "Kieső idő";
                    m_PdfReport.TablazatSorRajzol(4, false);
                    bool elsokiesoido = true;
                    foreach (KiesoIdoAdat adato in adat.KiesoIdok)
                    {
                        m_PdfReport.r[3].adat[0] = adato.KiesTol.ToString("yyyy.MM.dd");
                        m_PdfReport.r[3].adat[1] = adato.KiesIg.ToString("yyyy.MM.dd");
                        m_PdfReport.r[3].adat[2] = adato.KiesNap.ToString();
                        m_PdfReport.r[3].adat[3] = adato.IdoMegnev;
                        // The flag is true only for the first row of the section, which has header
                        // texts defined in r[3]; later rows pass false.
                        m_PdfReport.TablazatSorRajzol(3, elsokiesoido);
                        elsokiesoido = false;

                    }
                }


                //Szabadsagok
                if (adat.Szabadsagok.Count > 0)
                {
                    m_PdfReport.Soremeles(4);
                    m_PdfReport.r[4].adat[0] = "Szabadság";
                    m_PdfReport.r[4].fontstyle = 2;
                    m_PdfReport.TablazatSorRajzol(4, false);
                    bool elsoszab = true;
                    foreach (SzabadsagAdat szab in adat.Szabadsagok)
                    {
                        // SzabTol, SzabIg, SzabNap and SzabOra are read through .Value or casts,
                        // so a null in any of them throws here.
                        m_PdfReport.r[5].adat[0] = szab.SzabTol.Value.ToString("yyyy.MM.dd");
                        m_PdfReport.r[5].adat[1] = szab.SzabIg.Value.ToString("yyyy.MM.dd");
                        // Days print with no decimals and hours with two; for example 2.5 hours
                        // prints as "2.50".
                        m_PdfReport.r[5].adat[2] = ((decimal)szab.SzabNap).ToString("#0");
                        m_PdfReport.r[5].adat[3] = ((decimal)szab.SzabOra).ToString("#0.00");
                        m_PdfReport.r[5].adat[4] = szab.SzabtipNev;
                        m_PdfReport.TablazatSorRajzol(5, elsoszab);
                        elsoszab = false;
                    }
                }

                //Gyed/gyes melletti munkavégzések
                if (adat.GyedMelletiMunkaVegzes.Count > 0)
                {
                    m_PdfReport.Soremeles(4);
                    m_PdfReport.r[4].adat[0] = "Gyed/Gyes melleti munkavégzés";
                    m_PdfReport.r[4].fontstyle = 2;
                    m_PdfReport.TablazatSorRajzol(4, false);
                    foreach (GyedIdo gyi in adat.GyedMelletiMunkaVegzes)
                    {
                        // Each GyedIdo is wrapped in an EditableGyedIdoRecord built with dbclient,
                        // and its dates and type name are read from that wrapper.
                        EditableGyedIdoRecord rec = new EditableGyedIdoRecord(dbclient, gyi);
                        m_PdfReport.r[3].adat[0] = rec.GyedIdoTol.ToString("yyyy.MM.dd");
                        // An open-ended period, with GyedIdoIg null, leaves the end-date cell
                        // empty.
                        if (rec.GyedIdoIg.HasValue)
                            m_PdfReport.r[3].adat[1] = rec.GyedIdoIg.Value.ToString("yyyy.MM.dd");
                        else
                            m_PdfReport.r[3].adat[1] = string.Empty;
                        // The r[3] day cell is cleared because it still holds the last absence
                        // row's day count; these rows pass false as the flag for every row.
                        m_PdfReport.r[3].adat[2] = string.Empty;
                        m_PdfReport.r[3].adat[3] = rec.GyedIdoTipusNev;
                        // Every row here, including the first, passes false, unlike the other
                        // sections.
                        m_PdfReport.TablazatSorRajzol(3, false);
                    }

                }

                if (adat.EUOraberek.Count > 0)
                {
                    m_PdfReport.Soremeles(4);
                    m_PdfReport.r[4].adat[0] = "Külföldi minimálbérek";
                    m_PdfReport.r[4].fontstyle = 2;
                    m_PdfReport.TablazatSorRajzol(4, false);
                    bool elso9 = true;
                    decimal ossz9 = 0;
                    double ossz9D = 0;
                    foreach (EuoraBerAdat euoraberadat in adat.EUOraberek)
                    {
                        // The forint-equivalent hourly rate uses the row's own Arfolyam, not the
                        // report rate. For example, 10 per hour at 400 gives 4000.
                        decimal euorabefor = euoraberadat.EUOraBer.Value * euoraberadat.Arfolyam;
                        m_PdfReport.r[9].adat[0] = euoraberadat.Datum.Value.ToString("yyyy.MM.dd");
                        m_PdfReport.r[9].adat[1] = euoraberadat.EUNev;
                        m_PdfReport.r[9].adat[2] = euoraberadat.LedolgOra.Value.ToString("#,##0.00");
                        m_PdfReport.r[9].adat[3] = euoraberadat.EUOraBer.Value.ToString("#,##0.00");
                        m_PdfReport.r[9].adat[4] = euoraberadat.DevRovnev;
                        m_PdfReport.r[9].adat[5] = euoraberadat.Arfolyam.ToString("#,##0");
                        m_PdfReport.r[9].adat[6] = euorabefor.ToString("#,##0");
                        m_PdfReport.r[9].adat[7] = adat.MagyarMinOraber.ToString("#,##0");
                        decimal sorosszeg = 0;
                        // The row pays the higher of the two hourly rates times hours worked. For
                        // example, a minimum of 2000 against 4000 for 8 hours gives 4000×8 =
                        // 32000. On a tie the foreign-based rate is used, which yields the same
                        // amount.
                        if (adat.MagyarMinOraber > euorabefor)
                        {
                            sorosszeg = adat.MagyarMinOraber * euoraberadat.LedolgOra.Value;
                        }
                        else
                        {
                            sorosszeg = euorabefor * euoraberadat.LedolgOra.Value;
                        }
                        m_PdfReport.r[9].adat[8] = sorosszeg.ToString("#,##0");
                        ossz9 += sorosszeg;
                        if(par.DevizaLista == 1)
                        {
                            // Each row's currency amount uses the report rate and is rounded to 2
                            // places before being added. The currency total is therefore the sum
                            // of the rounded rows, which can differ by cents from converting ossz9
                            // directly.
                            double devert = Math.Round((double)sorosszeg / (double)arfolyam, 2);
                            ossz9D += devert;
                            m_PdfReport.r[9].adat[9] = devert.ToString("#,##0.00") + " " + par.DevrovNev;
                        }
                        else
                        {
                            m_PdfReport.r[9].adat[9] = string.Empty;
                        }
                        m_PdfReport.TablazatSorRajzol(9, elso9);
                        elso9 = false;
                    }
                    // A rule separates the rows from the total line. All cells except the label,
                    // the forint total and the currency total are cleared, because r[9] still
                    // holds the last row.
                    m_PdfReport.Soremeles(2);
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.r[9].adat[0] = string.Empty;
                    m_PdfReport.r[9].adat[1] = "Összesen:";
                    m_PdfReport.r[9].adat[2] = string.Empty;
                    m_PdfReport.r[9].adat[3] = string.Empty;
                    m_PdfReport.r[9].adat[4] = string.Empty;
                    m_PdfReport.r[9].adat[5] = string.Empty;
                    m_PdfReport.r[9].adat[6] = string.Empty;
                    m_PdfReport.r[9].adat[7] = string.Empty;
                    // The forint total is the exact decimal sum of the row amounts, printed
                    // without decimals.
                    m_PdfReport.r[9].adat[8] = ossz9.ToString("#,##0");
                    if (par.DevizaLista == 1)
                    {
                        m_PdfReport.r[9].adat[9] = ossz9D.ToString("#,##0.00") + " " + par.DevrovNev;
                    }
                    else
                    {
                        m_PdfReport.r[9].adat[9] = string.Empty;
                    }
                    // The loop above has run at least once, so elso9 is already false and the
                    // total row is drawn like an ordinary row.
                    m_PdfReport.TablazatSorRajzol(9, elso9);
                    elso9 = false;
                }

                //Egyszerűsített foglalkoztatás
                if (adat.EgyszerusitettFoglNapok.Count > 0)
                {
                    m_PdfReport.Soremeles(4);
                    m_PdfReport.r[4].adat[0] = "Egyszerűsített foglalkoztatás";
                    m_PdfReport.r[4].fontstyle = 2;
                    m_PdfReport.TablazatSorRajzol(4, false);
                    bool elsoef = true;
                    foreach (Efoglalk rec in adat.EgyszerusitettFoglNapok)
                    {
                        m_PdfReport.r[6].adat[0] = rec.ef_tol.ToString("yyyy.MM.dd");
                        // A missing end date shows the start date again, so the entry reads as a
                        // single day.
                        m_PdfReport.r[6].adat[1] = rec.ef_ig == null ? rec.ef_tol.ToString("yyyy.MM.dd") : rec.ef_ig.Value.ToString("yyyy.MM.dd");
                        // A whole number of hours prints without decimals, for example 7 as "7",
                        // while 7.5 prints as "7.50". ef_ora and the amount fields are read with
                        // .Value, so nulls throw.
                        m_PdfReport.r[6].adat[2] = rec.ef_ora == Math.Round(rec.ef_ora.Value, 0) ? rec.ef_ora.Value.ToString("#0") : rec.ef_ora.Value.ToString("#0.00");
                        m_PdfReport.r[6].adat[3] = rec.ef_netto.Value.ToString("#,##0");
                        m_PdfReport.r[6].adat[4] = rec.ef_kozteher.Value.ToString("#,##0");
                        m_PdfReport.r[6].adat[5] = rec.ef_potlek.Value.ToString("#,##0");
                        m_PdfReport.r[6].adat[6] = rec.ef_nber.Value.ToString("#,##0");
                        m_PdfReport.r[6].adat[7] = rec.ef_megj;
                        m_PdfReport.TablazatSorRajzol(6, elsoef);
                        elsoef = false;

                    }
                }

                // Closing text block: par.FizbizSzoveg is printed in the full-width r[4] layout
                // between two 10-line gaps.
                m_PdfReport.Soremeles(10);
                // Plain style for the free text; section titles in the next item set style 2 again
                // before use.
                m_PdfReport.r[4].fontstyle = 0;
                m_PdfReport.r[4].adat[0] =  par.FizbizSzoveg;
                m_PdfReport.TablazatSorRajzol(4, false);
                m_PdfReport.Soremeles(10);
                // Draws a final line with arguments 100 and 40, unlike the 0, 100 rules used
                // around the identity row.
                m_PdfReport.Vonalrajzol(100, 40);


            }

            // Finalization and the kellsave flag are set before pdfSave, once all items are drawn.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            byte[] afile = new byte[1];
            // afile is a one-byte placeholder passed by reference to pdfSave. Only the returned
            // bool decides the result and the error text.
            if (!m_PdfReport.pdfSave(ref afile))
            {
                result = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return result;
        }
    }
}
