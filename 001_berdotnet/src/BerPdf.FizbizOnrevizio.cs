/*
 * Builds one PDF of self-revision payment slips from a list of employee records using the report
 * object held by the class. Column layouts r[1] to r[8] are configured once. Then, for each
 * record, their adat cells are filled and rows are drawn in order: billing period, employee line,
 * item values with version history, optional lost-time, leave and simplified-employment sections,
 * and a closing text. After the loop the report is finalized and saved, and the outcome is
 * reported through the return value and the ref error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    public partial class BerPdf
    {

        /// <summary>
        /// Returns true unless pdfSave fails; _errormess is cleared first, so it is empty on
        /// success. par.FizBizDatum must have a value because its .Value is read for the title.
        /// With an empty list the loop is skipped, but the main header printed below is still
        /// finalized and saved.
        /// </summary>
        public bool FizbizOnrevizioIr(List<FizbizListaAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            bool result = true;
            _errormess = string.Empty;

            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Önrevíziós fizetési bizonylat " + par.FizBizDatum.Value.ToString("yyyy.MM.dd");
            m_PdfReport.FoFejlec.tablak = "dolgozo,szfej,szamsor,idoadat,szfej_elozo,szamsor_elozo";
            // The main header is printed once here for the first record; later records print it
            // again after a page break inside the loop.
            this.m_PdfReport.FoFejlecPrint(false);
            // Layout 1 is the employee line: name, address and tax id, with widths 30+40+30
            // filling the 100 table width.
            this.m_PdfReport.r[1].tablaszelesseg = 100.00;
            this.m_PdfReport.r[1].oszlopokszama = 3;
            this.m_PdfReport.r[1].fontsize = 9;
            this.m_PdfReport.r[1].fontstyle = 2;
            this.m_PdfReport.r[1].fejfontstyle = 2;
            this.m_PdfReport.r[1].fejfontsize = 10;
            this.m_PdfReport.r[1].szelesseg[0] = 30.00;
            this.m_PdfReport.r[1].szelesseg[1] = 40.00;
            this.m_PdfReport.r[1].szelesseg[2] = 30.00;
            this.m_PdfReport.r[1].igazitas[2] = 2;

            // Layout 2 is the item table: name, value, version, previous value and difference.
            // Widths 48+12+6+12+12 add up to 100, and the four data columns get alignment 2.
            this.m_PdfReport.r[2].tablaszelesseg = 100.00;
            this.m_PdfReport.r[2].oszlopokszama = 5;
            this.m_PdfReport.r[2].fontsize = 8;
            this.m_PdfReport.r[2].fontstyle = 0;
            this.m_PdfReport.r[2].fejfontstyle = 2;
            this.m_PdfReport.r[2].fejfontsize = 8;
            this.m_PdfReport.r[2].szelesseg[0] = 48.00;
            this.m_PdfReport.r[2].szelesseg[1] = 12.00;
            this.m_PdfReport.r[2].szelesseg[2] = 6.00;
            this.m_PdfReport.r[2].szelesseg[3] = 12.00;
            this.m_PdfReport.r[2].szelesseg[4] = 12.00;
            this.m_PdfReport.r[2].igazitas[1] = 2;
            this.m_PdfReport.r[2].igazitas[2] = 2;
            this.m_PdfReport.r[2].igazitas[3] = 2;
            this.m_PdfReport.r[2].igazitas[4] = 2;
            this.m_PdfReport.r[2].fejlecadat[0] = "Jogcím";
            this.m_PdfReport.r[2].fejlecadat[1] = "Érték";
            this.m_PdfReport.r[2].fejlecadat[2] = "Verzió";
            this.m_PdfReport.r[2].fejlecadat[3] = "Előző érték";
            this.m_PdfReport.r[2].fejlecadat[4] = "Eltérés";

            // Layout 3 lists lost-time periods, with widths 10+10+8+72 = 100.
            this.m_PdfReport.r[3].tablaszelesseg = 100.00;
            this.m_PdfReport.r[3].oszlopokszama = 4;
            this.m_PdfReport.r[3].fontsize = 8;
            this.m_PdfReport.r[3].fontstyle = 0;
            this.m_PdfReport.r[3].fejfontstyle = 2;
            this.m_PdfReport.r[3].fejfontsize = 8;
            this.m_PdfReport.r[3].szelesseg[0] = 10.00;
            this.m_PdfReport.r[3].szelesseg[1] = 10.00;
            this.m_PdfReport.r[3].szelesseg[2] = 8.00;
            this.m_PdfReport.r[3].szelesseg[3] = 72.00;
            this.m_PdfReport.r[3].fejlecadat[0] = "Dátumtól";
            this.m_PdfReport.r[3].fejlecadat[1] = "Dátumig";
            this.m_PdfReport.r[3].fejlecadat[2] = "Nap";
            this.m_PdfReport.r[3].fejlecadat[3] = "Típus";
            this.m_PdfReport.r[3].fejlecalavonal = false;

            // Layout 4 is a single full-width cell used for section captions and the closing text;
            // its fontstyle is reassigned before each use.
            this.m_PdfReport.r[4].tablaszelesseg = 100.00;
            this.m_PdfReport.r[4].oszlopokszama = 1;
            this.m_PdfReport.r[4].fontsize = 8;
            this.m_PdfReport.r[4].fontstyle = 2;
            this.m_PdfReport.r[4].fejfontstyle = 2;
            this.m_PdfReport.r[4].fejfontsize = 8;
            this.m_PdfReport.r[4].szelesseg[0] = 100.00;

            // Layout 5 lists leave periods, with widths 10+10+8+8+66 = 100.
            this.m_PdfReport.r[5].tablaszelesseg = 100.00;
            this.m_PdfReport.r[5].oszlopokszama = 5;
            this.m_PdfReport.r[5].fontsize = 8;
            this.m_PdfReport.r[5].fontstyle = 0;
            this.m_PdfReport.r[5].fejfontstyle = 2;
            this.m_PdfReport.r[5].fejfontsize = 8;
            this.m_PdfReport.r[5].szelesseg[0] = 10.00;
            this.m_PdfReport.r[5].szelesseg[1] = 10.00;
            this.m_PdfReport.r[5].szelesseg[2] = 8.00;
            this.m_PdfReport.r[5].szelesseg[3] = 8.00;
            this.m_PdfReport.r[5].szelesseg[4] = 66.00;
            this.m_PdfReport.r[5].fejlecadat[0] = "Dátumtól";
            this.m_PdfReport.r[5].fejlecadat[1] = "Dátumig";
            this.m_PdfReport.r[5].fejlecadat[2] = "Nap";
            this.m_PdfReport.r[5].fejlecadat[3] = "Óra";
            this.m_PdfReport.r[5].fejlecadat[4] = "Típus";
            this.m_PdfReport.r[5].igazitas[2] = 2;
            this.m_PdfReport.r[5].igazitas[3] = 2;
            this.m_PdfReport.r[5].fejlecalavonal = false;

            // Layout 6 lists simplified-employment days, with widths 8+8+8+10+10+10+10+36 = 100.
            this.m_PdfReport.r[6].tablaszelesseg = 100.00;
            this.m_PdfReport.r[6].oszlopokszama = 8;
            this.m_PdfReport.r[6].fontsize = 8;
            this.m_PdfReport.r[6].fontstyle = 0;
            this.m_PdfReport.r[6].fejfontstyle = 2;
            this.m_PdfReport.r[6].fejfontsize = 8;
            this.m_PdfReport.r[6].szelesseg[0] = 8.00;
            this.m_PdfReport.r[6].szelesseg[1] = 8.00;
            this.m_PdfReport.r[6].szelesseg[2] = 8.00;
            this.m_PdfReport.r[6].szelesseg[3] = 10.00;
            this.m_PdfReport.r[6].szelesseg[4] = 10.00;
            this.m_PdfReport.r[6].szelesseg[5] = 10.00;
            this.m_PdfReport.r[6].szelesseg[6] = 10.00;
            this.m_PdfReport.r[6].szelesseg[7] = 36.00;
            this.m_PdfReport.r[6].fejlecadat[0] = "Dátumtól";
            this.m_PdfReport.r[6].fejlecadat[1] = "Dátumig";
            this.m_PdfReport.r[6].fejlecadat[2] = "Ledolg. óra";
            this.m_PdfReport.r[6].fejlecadat[3] = "Kifiz. nettó";
            this.m_PdfReport.r[6].fejlecadat[4] = "Közteher";
            this.m_PdfReport.r[6].fejlecadat[5] = "Pótlékok";
            this.m_PdfReport.r[6].fejlecadat[6] = "Külf. bér";
            this.m_PdfReport.r[6].fejlecadat[7] = "Megjegyzés";
            this.m_PdfReport.r[6].igazitas[2] = 2;
            this.m_PdfReport.r[6].igazitas[3] = 2;
            this.m_PdfReport.r[6].igazitas[4] = 2;
            this.m_PdfReport.r[6].igazitas[5] = 2;
            this.m_PdfReport.r[6].igazitas[6] = 2;
            this.m_PdfReport.r[6].fejlecalavonal = false;

            // Layout 8 is the single-cell billing-period line drawn at the top of each record.
            this.m_PdfReport.r[8].tablaszelesseg = 100.00;
            this.m_PdfReport.r[8].oszlopokszama = 1;
            this.m_PdfReport.r[8].fontsize = 8;
            this.m_PdfReport.r[8].fontstyle = 2;
            this.m_PdfReport.r[8].fejfontstyle = 2;
            this.m_PdfReport.r[8].fejfontsize = 8;
            this.m_PdfReport.r[8].szelesseg[0] = 100.00;
            this.m_PdfReport.r[8].igazitas[1] = 1;

            // Stays true only until the first record has been drawn, so the page break and
            // repeated header happen for the second and later records only.
            bool element = true;

            foreach (var listaAdat in listaadatok)
            {
                if (!element)
                {
                    this.m_PdfReport.Ujoldal();
                    this.m_PdfReport.FoFejlecPrint(false);
                }

                this.m_PdfReport.r[8].adat[0] = "Elszámolási időszak:" + listaAdat.ElszKezd.ToString("yyyy.MM.dd") + "-" + listaAdat.ElszVeg.ToString("yyyy.MM.dd");
                this.m_PdfReport.TablazatSorRajzol(8, false);

                this.m_PdfReport.Soremeles(1.0);
                this.m_PdfReport.Vonalrajzol(0.0, 100.0);
                this.m_PdfReport.Soremeles(2.0);
                this.m_PdfReport.r[1].adat[0] = listaAdat.DolgNev;
                // The address is stored as XML; dbclient parses it and then turns it into the
                // display text.
                var cim = this.dbclient.CimXmlbol(listaAdat.DolgCim);
                this.m_PdfReport.r[1].adat[1] = this.dbclient.CimtipusToString(cim);
                this.m_PdfReport.r[1].adat[2] = "Adóazonosító jel:" + listaAdat.DolgAdoszam;
                this.m_PdfReport.TablazatSorRajzol(1, false);
                element = false;

                this.m_PdfReport.Vonalrajzol(0.0, 100.0);
                this.m_PdfReport.Soremeles(2.0);

                // Passed as true to TablazatSorRajzol only for the first layout-2 row of this
                // record, and false for every later row.
                var elso = true;

                // Collects every version number found in any item's history, without duplicates.
                // Items A with versions 1,2 and B with 2,3 give [1,2,3]. Each item is then checked
                // against this shared list.
                var versionSet = listaAdat.Oszlop1.SelectMany(v => v.Elozmenyek).Select(e => e.Verzio).Distinct().ToList();

                foreach (var sor in listaAdat.Oszlop1)
                {
                    this.m_PdfReport.r[2].adat[0] = sor.JogMegnev;
                    // The number of decimals comes from JogcimTizedes: 1 gives one decimal, 2
                    // gives two, and any other value gives none. Group and decimal separators
                    // follow the current culture.
                    string format = "#,##0";
                    if (sor.JogcimTizedes == 1) format = "#,##0.0";
                    else if (sor.JogcimTizedes == 2) format = "#,##0.00";

                    // JogcimLogikai 0 marks a numeric item. Otherwise the value is compared with
                    // the item's yes and no codes, and a value matching neither shows an empty
                    // cell.
                    if (sor.JogcimLogikai == 0)
                    {
                        this.m_PdfReport.r[2].adat[1] = sor.Ertek.ToString(format);
                    }
                    else if (sor.Ertek == (double?)sor.LogikaiIgen)
                    {
                        this.m_PdfReport.r[2].adat[1] = "Igen";
                    }
                    else if (sor.Ertek == (double?)sor.LogikaiNem)
                    {
                        this.m_PdfReport.r[2].adat[1] = "Nem";
                    }
                    else
                    {
                        this.m_PdfReport.r[2].adat[1] = "";
                    }

                    // The version columns are cleared so that an item with no differing history
                    // prints with these cells blank rather than with values left over from the
                    // previous item.
                    this.m_PdfReport.r[2].adat[2] = "";
                    this.m_PdfReport.r[2].adat[3] = "";
                    this.m_PdfReport.r[2].adat[4] = "";
                    // ev is the value each version is compared with: first the current value, then
                    // the last differing previous value. With current 100 and versions 80, 80, 50,
                    // rows are drawn for 80 (difference 20) and 50 (difference 30); the second 80
                    // matches ev and is skipped.
                    var ev = sor.Ertek;
                    var firstIter = true;

                    foreach (var verz in versionSet)
                    {
                        // FirstOrDefault returns null when this item has no entry for a version
                        // that another item has; such a version is skipped for this item.
                        var elozmeny = sor.Elozmenyek.Where(ve => ve.Verzio == verz).FirstOrDefault();
                        if (elozmeny == null) continue;

                        // A row is drawn only when the stored previous value differs from the
                        // running comparison value.
                        if (elozmeny.ElozmErtek != ev)
                        {
                            // After an item's first history row, the name and value cells are
                            // blanked so that continuation rows show only the version data.
                            if (!firstIter)
                            {
                                this.m_PdfReport.r[2].adat[0] = "";
                                this.m_PdfReport.r[2].adat[1] = "";
                            }

                            this.m_PdfReport.r[2].adat[2] = elozmeny.Verzio.ToString() + ".";
                            // The previous value always uses integer formatting, whatever
                            // JogcimTizedes says.
                            this.m_PdfReport.r[2].adat[3] = elozmeny.ElozmErtek.ToString("#,##0");

                            // For numeric items the difference is ev minus the previous value; for
                            // logical items this column shows the previous yes/no instead.
                            if (sor.JogcimLogikai == 0)
                            {
                                this.m_PdfReport.r[2].adat[4] = (ev - elozmeny.ElozmErtek).ToString("#,##0");
                            }
                            else if (elozmeny.ElozmErtek == (double?)sor.LogikaiIgen)
                            {
                                this.m_PdfReport.r[2].adat[4] = "Igen";
                            }
                            else if (elozmeny.ElozmErtek == (double?)sor.LogikaiNem)
                            {
                                this.m_PdfReport.r[2].adat[4] = "Nem";
                            }
                            else
                            {
                                this.m_PdfReport.r[2].adat[4] = "";
                            }

                            ev = elozmeny.ElozmErtek;
                            firstIter = false;
                            this.m_PdfReport.TablazatSorRajzol(2, elso);
                            elso = false;
                        }
                    }

                    // firstIter is still true when no version differed, so the item gets a single
                    // row showing only its name and value.
                    if (firstIter)
                    {
                        this.m_PdfReport.TablazatSorRajzol(2, elso);
                        elso = false;
                    }
                }

                // Each optional section is drawn only when it has entries. A caption row in layout
                // 4 comes first, then the entries, with the first entry flagged true.
                if (listaAdat.KiesoIdok.Count > 0)
                {
                    this.m_PdfReport.Soremeles(4.0);
                    this.m_PdfReport.r[4].fontstyle = 2;
                    this.m_PdfReport.r[4].adat[0] = "Kieső idő";
                    this.m_PdfReport.TablazatSorRajzol(4, false);
                    var elsoKieso = true;
                    foreach (var kieso in listaAdat.KiesoIdok)
                    {
                        this.m_PdfReport.r[3].adat[0] = kieso.KiesTol.ToString("yyyy.MM.dd");
                        this.m_PdfReport.r[3].adat[1] = kieso.KiesIg.ToString("yyyy.MM.dd");
                        this.m_PdfReport.r[3].adat[2] = kieso.KiesNap.ToString();
                        this.m_PdfReport.r[3].adat[3] = kieso.IdoMegnev;
                        this.m_PdfReport.TablazatSorRajzol(3, elsoKieso);
                        elsoKieso = false;
                    }
                }

                if (listaAdat.Szabadsagok.Count > 0)
                {
                    this.m_PdfReport.Soremeles(4.0);
                    this.m_PdfReport.r[4].adat[0] = "Szabadság";
                    this.m_PdfReport.r[4].fontstyle = 2;
                    this.m_PdfReport.TablazatSorRajzol(4, false);
                    var elsoSzab = true;
                    foreach (var szab in listaAdat.Szabadsagok)
                    {
                        // SzabTol, SzabIg and the other nullable fields read with .Value must be
                        // set on every leave entry.
                        this.m_PdfReport.r[5].adat[0] = szab.SzabTol.Value.ToString("yyyy.MM.dd");
                        this.m_PdfReport.r[5].adat[1] = szab.SzabIg.Value.ToString("yyyy.MM.dd");
                        // Days and hours are converted to decimal and formatted with "#0", which
                        // prints them as whole numbers.
                        this.m_PdfReport.r[5].adat[2] = ((decimal)szab.SzabNap).ToString("#0");
                        this.m_PdfReport.r[5].adat[3] = ((decimal)szab.SzabOra).ToString("#0");
                        this.m_PdfReport.r[5].adat[4] = szab.SzabtipNev;
                        this.m_PdfReport.TablazatSorRajzol(5, elsoSzab);
                        elsoSzab = false;
                    }
                }

                if (listaAdat.EgyszerusitettFoglNapok.Count > 0)
                {
                    this.m_PdfReport.Soremeles(4.0);
                    this.m_PdfReport.r[4].adat[0] = "Egyszerűsített foglalkoztatás";
                    this.m_PdfReport.r[4].fontstyle = 2;
                    this.m_PdfReport.TablazatSorRajzol(4, false);
                    var actElso = true;
                    foreach (var efogl in listaAdat.EgyszerusitettFoglNapok)
                    {
                        this.m_PdfReport.r[6].adat[0] = efogl.ef_tol.ToString("yyyy.MM.dd");
                        // A missing end date falls back to the start date, so a single-day entry
                        // shows the same date twice.
                        this.m_PdfReport.r[6].adat[1] = !efogl.ef_ig.HasValue ? efogl.ef_tol.ToString("yyyy.MM.dd") : efogl.ef_ig.Value.ToString("yyyy.MM.dd");

                        // Whole hours print without decimals and fractional hours print with two:
                        // 7.0 gives "7", 7.5 gives "7.50". The rounding only serves this equality
                        // test.
                        var ora = efogl.ef_ora.Value;
                        var oraBuha = System.Math.Round(ora, 0);
                        this.m_PdfReport.r[6].adat[2] = (ora == oraBuha) ? ora.ToString("#0") : ora.ToString("#0.00");

                        this.m_PdfReport.r[6].adat[3] = efogl.ef_netto.Value.ToString("#,##0");
                        this.m_PdfReport.r[6].adat[4] = efogl.ef_kozteher.Value.ToString("#,##0");
                        this.m_PdfReport.r[6].adat[5] = efogl.ef_potlek.Value.ToString("#,##0");
                        this.m_PdfReport.r[6].adat[6] = efogl.ef_nber.Value.ToString("#,##0");
                        this.m_PdfReport.r[6].adat[7] = efogl.ef_megj;
                        this.m_PdfReport.TablazatSorRajzol(6, actElso);
                        actElso = false;
                    }
                }

                // The closing text resets layout 4 to fontstyle 0. The section captions of the
                // next record set it back to 2 before they draw.
                this.m_PdfReport.Soremeles(10.0);
                this.m_PdfReport.r[4].fontstyle = 0;
                this.m_PdfReport.r[4].adat[0] = par.FizbizSzoveg;
                this.m_PdfReport.TablazatSorRajzol(4, false);
            }

            // The report is finalized only once, after every record has been drawn, and the save
            // flag is set before pdfSave is called.
            this.m_PdfReport.Veglegesit();
            this.m_PdfReport.kellsave = true;
            // The one-element array is passed by reference to pdfSave, and only pdfSave's boolean
            // result decides the return value.
            byte[] file = new byte[1];

            if (!this.m_PdfReport.pdfSave(ref file))
            {
                result = false;
                // This message is set only when saving fails, and result turns false at the same
                // time.
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return result;
        }
    }
}
