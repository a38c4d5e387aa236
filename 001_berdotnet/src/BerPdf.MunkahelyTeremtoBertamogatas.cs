/*
 * Builds a landscape PDF report of wage-cost subsidy settlements for one period and returns false
 * with a message in _errormess if any step fails. Employees are grouped by their Jaras value, and
 * each group ends with a totals row. For every employee, formulas from bertampar are run through a
 * KifejezesKiertekelo whose interpreters are built around m_BerPar. Before each evaluation, the
 * method sets m_BerPar's date range and employee keys. Optional blocks add the earlier monthly
 * amounts, the remaining allowance and the absences. The finished report is written by pdfSave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;

namespace berdotnet
{
  public partial class BerPdf
    {
        #region public bool MunkahelyTeremtoBertamogatasListaIr(List<MunkahelyteremtoTamogatasListaAdat> listaadatok, ListaParameter par, BerTamogatasParameter bertampar, ref string _errormess)
        public bool MunkahelyTeremtoBertamogatasListaIr(List<MunkahelyteremtoTamogatasListaAdat> listaadatok, ListaParameter par, BerTamogatasParameter bertampar, ref string _errormess)
        {
            // The error text is cleared first, so on success the caller gets an empty string. Each
            // failure path below sets its own message and returns at once, so nothing is saved.
            _errormess = string.Empty;
            // Page numbering is turned off, and landscape is chosen because the eleven-column
            // table needs the width. The title and two filter lines are set before FoFejlecPrint
            // draws the main header.
            m_PdfReport.Oldalszamkell = false;
            m_PdfReport.Fonttipus = 1;
            m_PdfReport.Oldaltipus = (int)orientaciokonstans.fekvo;
            m_PdfReport.FoFejlec.listanev = "Ágazati bérköltség támogatás elszámolás";
            // The filter line shows the name of the subsidy type whose Kod equals
            // par.MteremtTipus. FirstOrDefault is used, so a code with no match gives null instead
            // of throwing.
            m_PdfReport.FoFejlec.SzuroAdd((from a in prgvar.MteremtTipusok where a.Kod == par.MteremtTipus select a.Nev).FirstOrDefault());
            m_PdfReport.FoFejlec.SzuroAdd(par.Ev.ToString() + ". év " + par.Honap.ToString() + ". hó");
            m_PdfReport.FoFejlecPrint(true);
            decimal szam;
            szam = 0;
            // A fresh evaluator is created on every call. The three interpreters registered below
            // all receive m_BerPar, and every formula in this method is evaluated through this one
            // instance.
            m_KifKiert = new KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));
            // Regular formulas are selected, and the date range is taken from par. Datumtol and
            // Datumig are read with .Value, so a null in either one throws here.
            // GlobalisValtozoTolt is called only after these fields are set.
            m_BerPar.KepletTipus = (int)KepletTipus.eRendszeres;
            m_BerPar.Datumtol = par.Datumtol.Value;
            m_BerPar.Datumig = par.Datumig.Value;
            m_BerPar.Szamfejtdat = par.Datumig.Value;
            m_BerPar.GlobalisValtozoTolt();
            //Első táblázat beállítása
            m_PdfReport.r[1].tablaszelesseg = 100;
            // Main table, used for employee rows, monthly history rows and all totals rows. The
            // eleven column widths add up to 100, which equals tablaszelesseg:
            // 17+10+10+8+8+6+9+9+9+6+8.
            m_PdfReport.r[1].oszlopokszama = 11;
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            m_PdfReport.r[1].fejlecadat[0] = "Munkavállaló neve";
            m_PdfReport.r[1].szelesseg[0] = 17;
            m_PdfReport.r[1].fejlecadat[1] = "Szerződés szám";
            m_PdfReport.r[1].szelesseg[1] = 10;
            m_PdfReport.r[1].fejlecadat[2] = "Születési helye";
            m_PdfReport.r[1].szelesseg[2] = 10;
            m_PdfReport.r[1].fejlecadat[3] = "Születési ideje";
            m_PdfReport.r[1].szelesseg[3] = 8;
            m_PdfReport.r[1].fejlecadat[4] = "TAJ száma";
            m_PdfReport.r[1].szelesseg[4] = 8;
            m_PdfReport.r[1].fejlecadat[5] = "Ledolg. munknap";
            m_PdfReport.r[1].szelesseg[5] = 6;
            // Columns 5 to 8 hold numbers and are aligned with azonositasitipus.vege. The other
            // columns keep their default alignment.
            m_PdfReport.r[1].igazitas[5] = (int)azonositasitipus.vege;
            m_PdfReport.r[1].fejlecadat[6] = "Számfejtett bruttó bér";
            m_PdfReport.r[1].szelesseg[6] = 9;
            m_PdfReport.r[1].igazitas[6] = (int)azonositasitipus.vege;
            m_PdfReport.r[1].fejlecadat[7] = "Szocho. adó";
            m_PdfReport.r[1].szelesseg[7] = 9;
            m_PdfReport.r[1].igazitas[7] = (int)azonositasitipus.vege;
            m_PdfReport.r[1].fejlecadat[8] = "Igényelt támogatás";
            m_PdfReport.r[1].szelesseg[8] = 9;
            m_PdfReport.r[1].igazitas[8] = (int)azonositasitipus.vege;
            m_PdfReport.r[1].fejlecadat[9] = "Megszűn. oka";
            m_PdfReport.r[1].szelesseg[9] = 6;
            m_PdfReport.r[1].fejlecadat[10] = "Megszűn. dátum";
            m_PdfReport.r[1].szelesseg[10] = 8;
            //Jaras sor beállítás
            m_PdfReport.r[2].tablaszelesseg = 100;
            // Two-column row for the group heading. Cell 0 holds a fixed caption, and cell 1 is
            // filled with the employee's Jaras value each time a new group starts. The widths 38
            // and 62 add up to 100.
            m_PdfReport.r[2].oszlopokszama = 2;
            m_PdfReport.r[2].fontsize = 9;
            m_PdfReport.r[2].fontstyle = 0;
            m_PdfReport.r[2].fejfontstyle = 2;
            m_PdfReport.r[2].fejfontsize = 10;
            m_PdfReport.r[2].fejlecadat[0] = string.Empty;
            m_PdfReport.r[2].szelesseg[0] = 38;
            m_PdfReport.r[2].cfontsstyle[0] = 2;
            m_PdfReport.r[2].adat[0] = "Járási/Kerületi Hivatal állami foglalkoztatási szervként eljáró egysége:";
            m_PdfReport.r[2].fejlecadat[1] = string.Empty;
            m_PdfReport.r[2].szelesseg[1] = 62;
            //Távollét sor beállítás
            m_PdfReport.r[3].tablaszelesseg = 100;
            // Five-column row for absences. Cell 0 stays empty, and its 50 percent width indents
            // the absence lines. The label goes in cell 1, and the reason, start and end go in
            // cells 2 to 4. The widths add up to 100.
            m_PdfReport.r[3].oszlopokszama = 5;
            m_PdfReport.r[3].fontsize = 9;
            m_PdfReport.r[3].fontstyle = 0;
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 10;
            m_PdfReport.r[3].fejlecadat[0] = string.Empty;
            m_PdfReport.r[3].szelesseg[0] = 50;
            m_PdfReport.r[3].adat[0] = string.Empty;
            m_PdfReport.r[3].fejlecadat[1] = string.Empty;
            m_PdfReport.r[3].szelesseg[1] = 10;
            m_PdfReport.r[3].cfontsstyle[1] = 2;
            m_PdfReport.r[3].igazitas[1] = (int)azonositasitipus.vege;
            m_PdfReport.r[3].fejlecadat[2] = string.Empty;
            m_PdfReport.r[3].szelesseg[2] = 7;
            m_PdfReport.r[3].fejlecadat[3] = string.Empty;
            m_PdfReport.r[3].szelesseg[3] = 10;
            m_PdfReport.r[3].fejlecadat[4] = string.Empty;
            m_PdfReport.r[3].szelesseg[4] = 23;

            // oldalelejtolt stays true until the first group heading is printed, so no totals row,
            // page break or spacing comes before the first group. elsosor is true only for the
            // first employee row after each heading. The three totals collect values for the
            // current group only.
            bool oldalelejtolt = true;
            bool elsosor = true;
            decimal total_szamfejt_brutto=0;
            decimal total_szamfejt_tbj= 0;
            decimal total_tamog = 0;
            string jaras = string.Empty;
            // Grouping only compares each element's Jaras with the previous one, so listaadatok
            // must already be ordered by Jaras. If two runs of the same Jaras are separated, they
            // print as separate groups with separate totals.
            foreach (MunkahelyteremtoTamogatasListaAdat elem in listaadatok)
            {
                #region  Munkavállaló adatok beállítása
                // The dates are reset at the start of every employee, because the month-by-month
                // loops below leave m_BerPar pointing at an earlier month. Without this reset, the
                // next employee's current-month formulas would run on the wrong period.
                m_BerPar.Datumtol = par.Datumtol.Value;
                m_BerPar.Datumig = par.Datumig.Value;
                m_BerPar.Szamfejtdat = par.Datumig.Value;
                // A change of Jaras closes the previous group and opens a new one. On the first
                // element, oldalelejtolt is still true, so no empty totals row or page break is
                // emitted.
                if (jaras != elem.Jaras)
                {
                    if (!oldalelejtolt)
                    {
                        m_PdfReport.Vonalrajzol(0, 100);
                        m_PdfReport.r[1].adat[0] = string.Empty;
                        m_PdfReport.r[1].adat[1] = string.Empty;
                        m_PdfReport.r[1].adat[2] = string.Empty;
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.r[1].adat[4] = string.Empty;
                        m_PdfReport.r[1].adat[5] = "Összesen";
                        // The group totals are printed in the same three numeric columns as the
                        // employee rows. They are built from the unrounded values and formatted
                        // only here.
                        m_PdfReport.r[1].adat[6] = total_szamfejt_brutto.ToString("#,#0");
                        m_PdfReport.r[1].adat[7] = total_szamfejt_tbj.ToString("#,#0");
                        m_PdfReport.r[1].adat[8] = total_tamog.ToString("#,#0");
                        m_PdfReport.r[1].adat[9] = string.Empty;
                        m_PdfReport.r[1].adat[10] = string.Empty;
                        m_PdfReport.TablazatSorRajzol(1, false);
                    }
                    // The totals are cleared whether or not a totals row was just printed, so each
                    // group starts from zero.
                    total_szamfejt_brutto = 0;
                    total_szamfejt_tbj = 0;
                    total_tamog = 0;
                    // When par.Jarasonkent is 1, each later group starts on a new page with the
                    // main header repeated. Any other value only leaves a 15-unit gap.
                    if (par.Jarasonkent == 1 && !oldalelejtolt)
                    {
                        m_PdfReport.Ujoldal();
                        m_PdfReport.FoFejlecPrint(true);
                    }
                    else if(!oldalelejtolt)
                    {
                        m_PdfReport.Soremeles(15);
                    }
                    oldalelejtolt = false;
                    jaras = elem.Jaras;
                    elsosor = true;
                    // Cell 1 of the heading row shows the group value, and the row is drawn right
                    // away, before the first employee row of the group.
                    m_PdfReport.r[2].adat[1] = elem.Jaras;
                    m_PdfReport.TablazatSorRajzol(2, false);
                    m_PdfReport.Soremeles(5);
                }
                m_PdfReport.r[1].adat[0] = elem.DolgNev;
                m_PdfReport.r[1].adat[1] = elem.SzerzodesSzam;
                m_PdfReport.r[1].adat[2] = elem.Szulhely;
                m_PdfReport.r[1].adat[3] = elem.DolgSzuldat.ToString("yyyy.MM.dd");
                m_PdfReport.r[1].adat[4] = elem.Tajszam;
                #endregion
                #region Ledolgozott napok száma
                // The employee keys must be set and DolgSzamsorListakhoz called before any formula
                // is evaluated for this employee.
                m_BerPar.DolgKod = elem.DolgKod;
                m_BerPar.DolgAlkId = elem.DolgAlkId;
                m_BerPar.DolgSzamsorListakhoz();
                szam = 0;
                // Every evaluation uses the same pattern. When Kiertekeles returns null, the whole
                // report stops, and _errormess holds the evaluator's Hibauzenet. Integer and
                // fractional results are converted to decimal. A result of any other type leaves
                // szam at 0.
                m_KifKiert.Kifejezes = bertampar.LedolgNap_Keplet;
                KifejezesKiertekeloLib.Ertek ertek;
                if ((ertek = m_KifKiert.Kiertekeles()) != null)
                {
                    if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                    else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                }
                else
                {
                    _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                }
                // "#,#0" shows a whole number with the culture's group separator, so a fractional
                // result is rounded for display only.
                m_PdfReport.r[1].adat[5] = szam.ToString("#,#0");
                #endregion
                #region Számfejtett alapbér
                szam = 0; ;
                m_KifKiert.Kifejezes = bertampar.Brutto_Keplet;
                if ((ertek = m_KifKiert.Kiertekeles()) != null)
                {
                    if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                    else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                }
                else
                {
                    _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                }
                m_PdfReport.r[1].adat[6] = szam.ToString("#,#0");
                // The group total adds the unrounded value. For this reason, a printed total can
                // differ from the sum of the printed rounded cells.
                total_szamfejt_brutto += szam;
                #endregion
                #region Számfejtett Tbj
                szam = 0; ;
                m_KifKiert.Kifejezes = bertampar.Szocho_Keplet;
                if ((ertek = m_KifKiert.Kiertekeles()) != null)
                {
                    if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                    else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                }
                else
                {
                    _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                }
                m_PdfReport.r[1].adat[7] = szam.ToString("#,#0");
                total_szamfejt_tbj += szam;
                #endregion
                szam = 0;
                #region szamitas igenylt
                // par.MteremtTipus selects which subsidy formula from bertampar is evaluated for
                // the current month. Sixteen types are mapped here, each to its own formula
                // property.
                if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eTeljesido)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eFelido50)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas50_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eFelido31)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas31_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eKilenc84)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas84_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eTizenhat33)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas33_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eDiak10_200Munkanap)
                {
                    m_KifKiert.Kifejezes = bertampar.DiakMunka_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.e6Havi50)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas_6havi50_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfjusagi)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas_Ifjusagi_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eUt3mfAMunkaeropiacra)
                {
                    m_KifKiert.Kifejezes = bertampar.UtAMunkaeropiacra_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.e6habelulFogl50)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas_Hatranyos_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eUtMasKistersegenAMunkaeropiacra)
                {
                    m_KifKiert.Kifejezes = bertampar.UtAMunkaeropiacra75_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.e6haviCsakMinimisFoglk50)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas_Minimis6havi50_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.e6haviCsakMinimis60)
                {
                    m_KifKiert.Kifejezes = bertampar.Tamogatas_Fix60HaviCsoportmentesseg_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusBert)
                {
                    m_KifKiert.Kifejezes = bertampar.IfiPlusBertam_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusLakas)
                {
                    m_KifKiert.Kifejezes = bertampar.IfiPlusLakhatas_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusUt)
                {
                    m_KifKiert.Kifejezes = bertampar.IfiPlusUtazas_Keplet;
                }
                else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusKepz)
                {
                    m_KifKiert.Kifejezes = bertampar.IfiPlusKepzes_Keplet;
                }
                if ((ertek = m_KifKiert.Kiertekeles()) != null)
                {
                    if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                    else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                }
                else
                {
                    _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                }
                #endregion
                // jelszam keeps the current-month subsidy. The history loops below reuse szam for
                // earlier months.
                decimal jelszam = szam;
                // The chosen formula is kept because the detail loop further down overwrites
                // Kifejezes with the day, gross and contribution formulas. It then needs this
                // value to evaluate the subsidy again for each earlier month.
                var tamogatasKeplet = m_KifKiert.Kifejezes;
                #region Eddig igenyelt
                // For the four IfiPlus types, the amount claimed this month is capped by what is
                // left of the total allowance after the months already claimed. For every other
                // type, jelszam is printed as it is.
                if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusBert || par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusLakas || par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusUt || par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusKepz)
                {
                    // The history window starts at the first and last day of the month of
                    // elem.Naptol.
                    DateTime honap = elem.Naptol;
                    DateTime honapig = new DateTime(honap.Year, honap.Month, DateTime.DaysInMonth(honap.Year, honap.Month));
                    DateTime honaptol = new DateTime(honap.Year, honap.Month, 1);
                    decimal eddigszam = 0;
                    // parig is the last day of the report month given by par.Ev and par.Honap.
                    DateTime parig = new DateTime((int)par.Ev, (int)par.Honap, DateTime.DaysInMonth((int)par.Ev, (int)par.Honap));
                    m_BerPar.DolgSzamsorListakhoz(elem.Naptol, parig);
                    decimal szam2 = 0;
                    // The loop covers every month from the Naptol month up to the month before the
                    // report month. For example, Naptol in month 1 and a report month of 4 in the
                    // same year gives months 1, 2 and 3. When Naptol falls in the report month,
                    // honapig equals parig and the loop never runs.
                    while (honapig < parig)
                    {
                        m_BerPar.Datumtol = honaptol;
                        m_BerPar.Datumig = honapig;
                        m_BerPar.Szamfejtdat = honapig;
                        // Kifejezes still holds the IfiPlus formula chosen above, so each pass
                        // evaluates that formula for one earlier month and adds the result to
                        // eddigszam.
                        if ((ertek = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                            else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                        }
                        else
                        {
                            _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                        }
                        eddigszam += szam;
                        honaptol = honaptol.AddMonths(1);
                        // The month end is rebuilt from the new first day instead of adding a
                        // month to the old end. This keeps the last day right across 30-day,
                        // 31-day and February months.
                        honapig = new DateTime(honaptol.Year, honaptol.Month,  DateTime.DaysInMonth(honaptol.Year, honaptol.Month));
                    }
                    // honapokszama counts calendar-month steps and ignores the day. Naptol in
                    // month 3 and Ig6 in month 9 of the same year gives 0*12 + 9 - 3 = 6.
                    int honapokszama = (elem.Ig6.Year - elem.Naptol.Year) * 12 + elem.Ig6.Month - elem.Naptol.Month;
                    // The total allowance is the month count times HaviIgeny. When HaviIgeny is
                    // null, the allowance is 0, maradek cannot be positive, and szam2 stays 0.
                    decimal maxigen = elem.HaviIgeny == null ? 0 : honapokszama * (decimal)elem.HaviIgeny.Value;
                    decimal maradek = maxigen - eddigszam;
                    if (maradek > 0)
                    {
                        szam2 = maradek;
                    }
                    // The smaller of jelszam and the remainder is printed and added to the group
                    // total. For example, 6 months at 100,000 gives a maximum of 600,000. With
                    // 450,000 already claimed, maradek is 150,000, so a current amount of 200,000
                    // shows as 150,000.
                    m_PdfReport.r[1].adat[8] = (jelszam > szam2 ? szam2 : jelszam).ToString("#,#0");
                    total_tamog += (jelszam > szam2 ? szam2 : jelszam);
                }
                else
                {
                    m_PdfReport.r[1].adat[8] = jelszam.ToString("#,#0");
                    total_tamog += jelszam;
                }
                #endregion
                // The termination date is printed only when a termination reason exists. When the
                // reason is null, both columns are cleared, so values from the previous employee
                // do not carry over.
                if (elem.KikerulOk != null)
                {
                    m_PdfReport.r[1].adat[9] = elem.KikerulOk.Value.ToString();
                    if (elem.KikerulDat != null)
                    {
                        m_PdfReport.r[1].adat[10] = elem.KikerulDat.Value.ToString("yyyy.MM.dd");
                    }
                    else
                    {
                        m_PdfReport.r[1].adat[10] = string.Empty;
                    }
                }
                else { m_PdfReport.r[1].adat[9] = string.Empty; m_PdfReport.r[1].adat[10] = string.Empty; }
                // elsosor is passed as true only for the first employee row of a group. It is
                // cleared straight after, so later rows pass false.
                m_PdfReport.TablazatSorRajzol(1, elsosor);
                elsosor = false;
                #region Hatra tartozo osszegek
                // When par.Reszletes is 1, one table row is printed for each earlier month in the
                // same window as above. A subtotal follows if there is more than one month, and
                // then an allowance summary.
                if (par.Reszletes == 1)
                {
                    int sorok = 0;
                    DateTime honap = elem.Naptol;
                    DateTime honapig = new DateTime(honap.Year, honap.Month, DateTime.DaysInMonth(honap.Year, honap.Month));
                    DateTime honaptol = new DateTime(honap.Year, honap.Month, 1);
                    bool elsosor2 = true;
                    decimal osszeog = 0;
                    decimal osszeog2 = 0;
                    decimal osszeog3 = 0;
                    DateTime parig = new DateTime((int)par.Ev, (int)par.Honap, DateTime.DaysInMonth((int)par.Ev, (int)par.Honap));
                    // The employee's data is reloaded for the span from Naptol to the end of the
                    // report month, before each month's range is set in the loop.
                    m_BerPar.DolgSzamsorListakhoz(elem.Naptol, parig);
                    while (honapig < parig)
                    {
                        m_BerPar.Datumtol = honaptol;
                        m_BerPar.Datumig = honapig;
                        m_BerPar.Szamfejtdat = honapig;
                        // Only the first history row carries the caption in cell 0. Cell 2 shows
                        // the year and month of each row.
                        if (elsosor2) {
                            m_PdfReport.r[1].adat[0] = "Korábban igényelt összegek ";
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[0] = string.Empty;
                        }
                        m_PdfReport.r[1].adat[1] = string.Empty;
                        m_PdfReport.r[1].adat[2] = honapig.Year.ToString() + ". év " + honapig.Month.ToString() + ". hónap";
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.r[1].adat[4] = string.Empty;
                        #region Ledolgozott napok száma
                        szam = 0;
                        // The day, gross and contribution formulas are evaluated again for each
                        // earlier month. Their sums go to osszeog and osszeog2, which are kept
                        // apart from the group totals, so history rows never change the group's
                        // Összesen row.
                        m_KifKiert.Kifejezes = bertampar.LedolgNap_Keplet;
                        if ((ertek = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                            else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                        }
                        else
                        {
                            _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                        }
                        m_PdfReport.r[1].adat[5] = szam.ToString("#,#0");
                        #endregion
                        #region Számfejtett alapbér
                        szam = 0;
                        m_KifKiert.Kifejezes = bertampar.Brutto_Keplet;
                        if ((ertek = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                            else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                        }
                        else
                        {
                            _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                        }
                        m_PdfReport.r[1].adat[6] = szam.ToString("#,#0");
                        osszeog += szam;
                        #endregion
                        #region Számfejtett Tbj
                        szam = 0;
                        m_KifKiert.Kifejezes = bertampar.Szocho_Keplet;
                        if ((ertek = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                            else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                        }
                        else
                        {
                            _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                        }
                        m_PdfReport.r[1].adat[7] = szam.ToString("#,#0");
                        osszeog2 += szam;
                        #endregion
                        #region odaig jart osszeg szamitas
                        // Within the detail rows, the IfiPlus types set the subsidy formula
                        // here. Any other type uses the subsidy formula chosen for the current month.
                        if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusBert)
                        {
                            m_KifKiert.Kifejezes = bertampar.IfiPlusBertam_Keplet;
                        }
                        else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusLakas)
                        {
                            m_KifKiert.Kifejezes = bertampar.IfiPlusLakhatas_Keplet;
                        }
                        else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusUt)
                        {
                            m_KifKiert.Kifejezes = bertampar.IfiPlusUtazas_Keplet;
                        }
                        else if (par.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusKepz)
                        {
                            m_KifKiert.Kifejezes = bertampar.IfiPlusKepzes_Keplet;
                        }
                        else
                        {
                            m_KifKiert.Kifejezes = tamogatasKeplet;
                        }
                        if ((ertek = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (ertek.ErtekTipus == (int)valtozotipus.egesz) szam = Convert.ToDecimal(ertek.EgeszErtek);
                            else if (ertek.ErtekTipus == (int)valtozotipus.tort) szam = Convert.ToDecimal(ertek.LebegopontosErtek);
                        }
                        else
                        {
                            _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet; return false;
                        }
                        // osszeog3 adds the subsidy for each earlier month without any cap. The
                        // summary row below compares this sum with the allowance.
                        m_PdfReport.r[1].adat[8] = szam.ToString("#,#0");
                        osszeog3 += szam;
                        #endregion
                        m_PdfReport.r[1].adat[9] = string.Empty;
                        m_PdfReport.r[1].adat[10] = string.Empty;
                        m_PdfReport.TablazatSorRajzol(1, false);
                        sorok++;

                        honaptol = honaptol.AddMonths(1);
                        honapig = new DateTime(honaptol.Year, honaptol.Month, DateTime.DaysInMonth(honaptol.Year, honaptol.Month));
                        elsosor2 = false;
                    }
                    // The subtotal row is drawn only when two or more history rows were printed.
                    // With one row, the subtotal would just repeat it.
                    if (sorok > 1)
                    {
                        m_PdfReport.Vonalrajzol(1, 100);
                        m_PdfReport.r[1].adat[0] = "Korábbiak összesen ";
                        m_PdfReport.r[1].adat[1] = string.Empty;
                        m_PdfReport.r[1].adat[2] = string.Empty;
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.r[1].adat[4] = string.Empty;
                        m_PdfReport.r[1].adat[5] = string.Empty;
                        m_PdfReport.r[1].adat[6] = osszeog.ToString("#,#0");
                        m_PdfReport.r[1].adat[7] =  osszeog2.ToString("#,#0");
                        m_PdfReport.r[1].adat[8] = osszeog3.ToString("#,#0");
                        m_PdfReport.r[1].adat[9] = string.Empty;
                        m_PdfReport.r[1].adat[10] = string.Empty;
                        m_PdfReport.TablazatSorRajzol(1, false);
                    }
                    //totals
                    int honapokszama = (elem.Ig6.Year - elem.Naptol.Year) * 12 + elem.Ig6.Month - elem.Naptol.Month;
                    // The allowance is computed the same way as in the IfiPlus cap above. maradek
                    // is kept at 0 or above, so an overspent allowance shows as 0 instead of a
                    // negative number.
                    decimal maxigen = elem.HaviIgeny == null ? 0 : honapokszama * (decimal)elem.HaviIgeny.Value;
                    decimal maradek = 0;
                    if (maxigen - osszeog3 > 0)
                    {
                        maradek = maxigen - osszeog3;
                    }
                    // The summary reuses the eleven-column table as label and value pairs. Cell 0
                    // and 1 hold the allowance, cells 7 and 8 what was claimed so far, and cells 9
                    // and 10 what is left.
                    m_PdfReport.r[1].adat[0] = "Összesen igényelhető:";
                    m_PdfReport.r[1].adat[1] = maxigen.ToString("#,#0");
                    m_PdfReport.r[1].adat[2] = string.Empty;
                    m_PdfReport.r[1].adat[3] = string.Empty;
                    m_PdfReport.r[1].adat[4] = string.Empty;
                    m_PdfReport.r[1].adat[5] = string.Empty;
                    m_PdfReport.r[1].adat[6] = string.Empty;
                    m_PdfReport.r[1].adat[7] = "Eddig igényelt:";
                    m_PdfReport.r[1].adat[8] = osszeog3.ToString("#,#0");
                    m_PdfReport.r[1].adat[9] = "Maradt:";
                    m_PdfReport.r[1].adat[10] = maradek.ToString("#,#0");
                    m_PdfReport.TablazatSorRajzol(1, false);
                    m_PdfReport.Soremeles(5);
                }
                #endregion
                #region Tavollet csoport
               

                // Each absence is printed as its own row of the five-column table. The
                // "Távollétek:" label appears only on the first row, and a 2-unit gap is left
                // before and after the block.
                if (elem.Tavolletek.Count() > 0)
                {
                    bool jeltavolletek = true;
                    foreach (MteremtTavollet item in elem.Tavolletek)
                    {
                        if (jeltavolletek)
                        {
                            m_PdfReport.Soremeles(2);
                            m_PdfReport.r[3].adat[1] = "Távollétek:";
                        }
                        else
                        {
                            m_PdfReport.r[3].adat[1] = "";
                        }

                        m_PdfReport.r[3].adat[2] = "Oka:" + item.Ok.ToString();
                        m_PdfReport.r[3].adat[3] = "Tól:" + item.Tol.ToString("yyyy.MM.dd");
                        m_PdfReport.r[3].adat[4] = "Ig:" + item.Ig.ToString("yyyy.MM.dd");
                        m_PdfReport.TablazatSorRajzol(3, false);
                        jeltavolletek = false;
                    }
                    m_PdfReport.Soremeles(2);
                }
                #endregion
            }
            // The last group's totals are printed after the loop, since no later Jaras change will
            // trigger them. When listaadatok is empty, oldalelejtolt is still true, and no totals
            // row is drawn.
            if (!oldalelejtolt)
            {
                m_PdfReport.Vonalrajzol(0, 100);
                m_PdfReport.r[1].adat[0] = string.Empty;
                m_PdfReport.r[1].adat[1] = string.Empty;
                m_PdfReport.r[1].adat[2] = string.Empty;
                m_PdfReport.r[1].adat[3] = string.Empty;
                m_PdfReport.r[1].adat[4] = string.Empty;
                m_PdfReport.r[1].adat[5] = "Összesen";
                m_PdfReport.r[1].adat[6] = total_szamfejt_brutto.ToString("#,#0");
                m_PdfReport.r[1].adat[7] = total_szamfejt_tbj.ToString("#,#0");
                m_PdfReport.r[1].adat[8] = total_tamog.ToString("#,#0");
                m_PdfReport.r[1].adat[9] = string.Empty;
                m_PdfReport.r[1].adat[10] = string.Empty;
                m_PdfReport.TablazatSorRajzol(1, false);
            }

            // PDF_Data is passed by ref to pdfSave, but this method never reads it afterwards. The
            // caller learns only success, or failure with the save error message.
            m_PdfReport.kellsave = true;
            byte[] PDF_Data= new byte[1];
            if (!m_PdfReport.pdfSave(ref PDF_Data))
            {
                _errormess = "Hiba történt a Pdf mentése közben.";
                return false;
            }
            return true;
        }
        #endregion
    }
}
