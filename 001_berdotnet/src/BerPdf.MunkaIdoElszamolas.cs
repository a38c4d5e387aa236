/*
 * Builds a monthly working-time statement PDF. For each employee it prints an identity block in
 * table 2, optionally daily rows in table 1, and then either a monthly summary or a
 * working-time-frame breakdown in table 3. The daily rows show planned and actual hours, overtime,
 * idle time, absences, posting, home office and allowances. All drawing goes through the shared
 * m_PdfReport: its row slots r[1] to r[3] are configured once up front, then their adat cells are
 * refilled before each TablazatSorRajzol call, and a cell keeps its old value until it is
 * overwritten. par.CsakTenyAdatok hides the plan columns, par.CsakOsszesitve chooses between daily
 * rows with one page per employee and a summary-only layout, and par.MunkaIdoKeretOsszesen
 * together with an employee's Keretes flag brings in frame figures loaded through
 * EditableIdokeretOsszRecord. The report is finalised and saved once after the loop, and the
 * result reports only whether saving succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Fills and saves the report for the given list and returns false, with _errormess set,
        /// only when pdfSave fails. par.Ev and par.Honap must form a valid month, because DateTime
        /// values are built from them. par.KeszitDat must have a value.
        /// </summary>
        public bool MunkaIdoElszamolasIr(List<MunkaIdoElszamolasListaAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            // rv stays true unless saving fails, and _errormess is cleared first, so a successful
            // call leaves an empty message.
            bool rv = true;
            _errormess = string.Empty;
            // Page-level settings are assigned before the main header is printed so that the
            // header is drawn with them; the numeric codes are interpreted by the report class.
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 2;
            m_PdfReport.Fonttipus = 1;
            m_PdfReport.Oldaltipus = 0;

            // The main header gets the title, the source table names, a filter line built from
            // year and month, and the creation date. FoFejlecPrint(true) then draws it on the
            // first page.
            m_PdfReport.FoFejlec.listanev = "Munkaidő elszámolás";
            m_PdfReport.FoFejlec.tablak = "dolgozo,idoadat,idopotlek";
            m_PdfReport.FoFejlec.SzuroAdd(par.Ev.ToString() + ". év " + par.Honap.ToString() + ". hó");
            // KeszitDat.Value is read without a check, so the caller must supply a creation date.
            m_PdfReport.FoFejlec.datum = par.KeszitDat.Value.ToString("yyyy.MM.dd");
            m_PdfReport.FoFejlecPrint(true);

            // Row slot 1 is the daily detail table with 16 columns, addressed as indexes 1 to 16
            // of its width, alignment, header and adat arrays.
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 8;
            m_PdfReport.r[1].fejlecalavonal = true;
            m_PdfReport.r[1].fejlecujoldalon = true;
            m_PdfReport.r[1].oszlopokszama = 16;

            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].balmargo = 0;
            m_PdfReport.r[1].vanfejlec2 = true;
            m_PdfReport.r[1].vanfejlec3 = false;

            // In both layouts the widths add up to 100, matching tablaszelesseg. The fact-only
            // layout gives 2+4+4+0+0+14+9+0+7×7+18 = 100, and the full layout gives
            // 2+4+4+13+6+11+6+6+5×7+13 = 100. Width 0 hides plan type (4), plan hours (5) and
            // deviation (8), and the freed space widens the actual columns and the numeric
            // columns.
            if (par.CsakTenyAdatok == 1)
            {
                m_PdfReport.r[1].szelesseg[1] = 2;
                m_PdfReport.r[1].szelesseg[2] = 4;
                m_PdfReport.r[1].szelesseg[3] = 4;
                m_PdfReport.r[1].szelesseg[4] = 0;
                m_PdfReport.r[1].szelesseg[5] = 0;
                m_PdfReport.r[1].szelesseg[6] = 14;
                m_PdfReport.r[1].szelesseg[7] = 9;
                m_PdfReport.r[1].szelesseg[8] = 0;
                m_PdfReport.r[1].szelesseg[9] = 7;
                m_PdfReport.r[1].szelesseg[10] = 7;
                m_PdfReport.r[1].szelesseg[11] = 7;
                m_PdfReport.r[1].szelesseg[12] = 7;
                m_PdfReport.r[1].szelesseg[13] = 7;
                m_PdfReport.r[1].szelesseg[14] = 7;
                m_PdfReport.r[1].szelesseg[15] = 7;
                m_PdfReport.r[1].szelesseg[16] = 18;
            }
            else
            {
                m_PdfReport.r[1].szelesseg[1] = 2;
                m_PdfReport.r[1].szelesseg[2] = 4;
                m_PdfReport.r[1].szelesseg[3] = 4;
                m_PdfReport.r[1].szelesseg[4] = 13;
                m_PdfReport.r[1].szelesseg[5] = 6;
                m_PdfReport.r[1].szelesseg[6] = 11;
                m_PdfReport.r[1].szelesseg[7] = 6;
                m_PdfReport.r[1].szelesseg[8] = 6;
                m_PdfReport.r[1].szelesseg[9] = 5;
                m_PdfReport.r[1].szelesseg[10] = 5;
                m_PdfReport.r[1].szelesseg[11] = 5;
                m_PdfReport.r[1].szelesseg[12] = 5;
                m_PdfReport.r[1].szelesseg[13] = 5;
                m_PdfReport.r[1].szelesseg[14] = 5;
                m_PdfReport.r[1].szelesseg[15] = 5;
                m_PdfReport.r[1].szelesseg[16] = 13;
            }
            // Alignment code 2 goes to plan hours (5) and to columns 7 to 12, because the loop
            // bound 13 is exclusive. Those columns are actual hours, deviation, both overtime
            // rates, extra work and idle time. Table 3 uses the same code for its numeric columns.
            m_PdfReport.r[1].igazitas[5] = 2;
            for (int i = 7; i < 13; i++)
                m_PdfReport.r[1].igazitas[i] = 2;

            // Each column header has up to three lines (fejlecadat, fejlecadat2, fejlecadat3).
            // This table has vanfejlec2 on and vanfejlec3 off, so the third line is set empty
            // throughout.
            m_PdfReport.r[1].fejlecadat[1] = string.Empty;
            m_PdfReport.r[1].fejlecadat2[1] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[1] = string.Empty;

            m_PdfReport.r[1].fejlecadat[2] = string.Empty;
            m_PdfReport.r[1].fejlecadat2[2] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[2] = string.Empty;

            m_PdfReport.r[1].fejlecadat[3] = string.Empty;
            m_PdfReport.r[1].fejlecadat2[3] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[3] = string.Empty;
            // The fact-only layout blanks the plan headers to match their zero widths, and the
            // actual-hours column keeps only a second-line label.
            if (par.CsakTenyAdatok == 1)
            {
                m_PdfReport.r[1].fejlecadat[4] = string.Empty;
                m_PdfReport.r[1].fejlecadat2[4] = string.Empty;
                m_PdfReport.r[1].fejlecadat3[4] = string.Empty;

                m_PdfReport.r[1].fejlecadat[5] = string.Empty;
                m_PdfReport.r[1].fejlecadat2[5] = string.Empty;
                m_PdfReport.r[1].fejlecadat3[5] = string.Empty;

                m_PdfReport.r[1].fejlecadat[8] = string.Empty;
                m_PdfReport.r[1].fejlecadat2[8] = string.Empty;
                m_PdfReport.r[1].fejlecadat3[8] = string.Empty;

                m_PdfReport.r[1].fejlecadat[6] = string.Empty;
                m_PdfReport.r[1].fejlecadat2[6] = string.Empty;
                m_PdfReport.r[1].fejlecadat3[6] = string.Empty;

                m_PdfReport.r[1].fejlecadat[7] = string.Empty;
                m_PdfReport.r[1].fejlecadat2[7] = "Óra";
                m_PdfReport.r[1].fejlecadat3[7] = string.Empty;
            }
            else
            {
                m_PdfReport.r[1].fejlecadat[4] = string.Empty;
                m_PdfReport.r[1].fejlecadat2[4] = "Terv";
                m_PdfReport.r[1].fejlecadat3[4] = string.Empty;

                m_PdfReport.r[1].fejlecadat[5] = "Terv";
                m_PdfReport.r[1].fejlecadat2[5] = "óra";
                m_PdfReport.r[1].fejlecadat3[5] = string.Empty;

                m_PdfReport.r[1].fejlecadat[8] = "Kül.";
                m_PdfReport.r[1].fejlecadat2[8] = string.Empty;
                m_PdfReport.r[1].fejlecadat3[8] = string.Empty;

                m_PdfReport.r[1].fejlecadat[6] = string.Empty;
                m_PdfReport.r[1].fejlecadat2[6] = "Tény";
                m_PdfReport.r[1].fejlecadat3[6] = string.Empty;

                m_PdfReport.r[1].fejlecadat[7] = "Tény";
                m_PdfReport.r[1].fejlecadat2[7] = "óra";
                m_PdfReport.r[1].fejlecadat3[7] = string.Empty;
            }
            
            // Headers for columns 9 to 16 are the same in both layouts, and several labels are
            // split across the two header lines.
            m_PdfReport.r[1].fejlecadat[9] = "Túlóra";
            m_PdfReport.r[1].fejlecadat2[9] = "100%";
            m_PdfReport.r[1].fejlecadat3[9] = string.Empty;

            m_PdfReport.r[1].fejlecadat[10] = "Túlóra";
            m_PdfReport.r[1].fejlecadat2[10] = "50%";
            m_PdfReport.r[1].fejlecadat3[10] = string.Empty;

            m_PdfReport.r[1].fejlecadat[11] = "Túl";
            m_PdfReport.r[1].fejlecadat2[11] = "munka";
            m_PdfReport.r[1].fejlecadat3[11] = string.Empty;

            m_PdfReport.r[1].fejlecadat[12] = "Állás";
            m_PdfReport.r[1].fejlecadat2[12] = "idő";
            m_PdfReport.r[1].fejlecadat3[12] = string.Empty;

            m_PdfReport.r[1].fejlecadat[13] = "Hiány";
            m_PdfReport.r[1].fejlecadat2[13] = "zás";
            m_PdfReport.r[1].fejlecadat3[13] = string.Empty;

            m_PdfReport.r[1].fejlecadat[14] = "Ki";
            m_PdfReport.r[1].fejlecadat2[14] = "küld";
            m_PdfReport.r[1].fejlecadat3[14] = string.Empty;

            m_PdfReport.r[1].fejlecadat[15] = "Home";
            m_PdfReport.r[1].fejlecadat2[15] = "office";
            m_PdfReport.r[1].fejlecadat3[15] = string.Empty;

            m_PdfReport.r[1].fejlecadat[16] = "Pótlékok";
            m_PdfReport.r[1].fejlecadat2[16] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[16] = string.Empty;

            m_PdfReport.r[2].fontsize = 9;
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

            // Row slot 3 holds both the monthly summary and the frame breakdown rows at font size
            // 8. Column 1 is a text label and columns 2 to 11 are numbers.
            m_PdfReport.r[3].fontsize = 8;
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 8;
            m_PdfReport.r[3].fejlecalavonal = true;
            m_PdfReport.r[3].fejlecujoldalon = true;
            m_PdfReport.r[3].oszlopokszama = 12;

            m_PdfReport.r[3].tablaszelesseg = 100;
            m_PdfReport.r[3].balmargo = 0;
            m_PdfReport.r[3].vanfejlec2 = true;
            m_PdfReport.r[3].vanfejlec3 = false;

            m_PdfReport.r[3].szelesseg[1] = 12;
            m_PdfReport.r[3].szelesseg[2] = 9;
            m_PdfReport.r[3].szelesseg[3] = 9;
            m_PdfReport.r[3].szelesseg[4] = 9;
            m_PdfReport.r[3].szelesseg[5] = 9;
            m_PdfReport.r[3].szelesseg[6] = 8;
            // Column 7 (planned rest days) gets width 0 in the fact-only layout, matching the
            // empty header and the empty cell values written for it later.
            if (par.CsakTenyAdatok == 1)
                m_PdfReport.r[3].szelesseg[7] = 0;
            else
                m_PdfReport.r[3].szelesseg[7] = 8;
            m_PdfReport.r[3].szelesseg[8] = 8;
            m_PdfReport.r[3].szelesseg[9] = 9;
            m_PdfReport.r[3].szelesseg[10] = 9;
            m_PdfReport.r[3].szelesseg[11] = 9;

            // Numeric columns 2 to 11 all get alignment code 2.
            for (int i = 2; i <= 11; i++)
                m_PdfReport.r[3].igazitas[i] = 2;

            m_PdfReport.r[3].fejlecadat[1] = string.Empty;
            m_PdfReport.r[3].fejlecadat2[1] = string.Empty;
            m_PdfReport.r[3].fejlecadat3[1] = string.Empty;
            m_PdfReport.r[3].fejlecadat[2] = "Ledolgozható";
            m_PdfReport.r[3].fejlecadat2[2] = "órák";
            m_PdfReport.r[3].fejlecadat3[2] = string.Empty;
            m_PdfReport.r[3].fejlecadat[3] = "Ledolgozott";
            m_PdfReport.r[3].fejlecadat2[3] = "órák";
            m_PdfReport.r[3].fejlecadat3[3] = string.Empty;
            m_PdfReport.r[3].fejlecadat[4] = "Keretes";
            m_PdfReport.r[3].fejlecadat2[4] = "órák";
            m_PdfReport.r[3].fejlecadat3[4] = string.Empty;
            m_PdfReport.r[3].fejlecadat[5] = "Kereten felüli";
            m_PdfReport.r[3].fejlecadat2[5] = "órák";
            m_PdfReport.r[3].fejlecadat3[5] = string.Empty;
            m_PdfReport.r[3].fejlecadat[6] = "Eltérés";
            m_PdfReport.r[3].fejlecadat2[6] = string.Empty;
            m_PdfReport.r[3].fejlecadat3[6] = string.Empty;

            if (par.CsakTenyAdatok == 1)
            {
                m_PdfReport.r[3].fejlecadat[7] = string.Empty;
                m_PdfReport.r[3].fejlecadat2[7] = string.Empty;
                m_PdfReport.r[3].fejlecadat3[7] = string.Empty;
            }
            else
            {
                m_PdfReport.r[3].fejlecadat[7] = "Pihenőnap";
                m_PdfReport.r[3].fejlecadat2[7] = "terv";
                m_PdfReport.r[3].fejlecadat3[7] = string.Empty;
            }
            m_PdfReport.r[3].fejlecadat[8] = "Pihenőnap";
            m_PdfReport.r[3].fejlecadat2[8] = "tény";
            m_PdfReport.r[3].fejlecadat3[8] = string.Empty;

            m_PdfReport.r[3].fejlecadat[9] = "Szabadság";
            m_PdfReport.r[3].fejlecadat2[9] = "óra";
            m_PdfReport.r[3].fejlecadat3[9] = string.Empty;

            m_PdfReport.r[3].fejlecadat[10] = "Beteg";
            m_PdfReport.r[3].fejlecadat2[10] = "szabadság";
            m_PdfReport.r[3].fejlecadat3[10] = "óra";

            m_PdfReport.r[3].fejlecadat[11] = "Kiesőidő";
            m_PdfReport.r[3].fejlecadat2[11] = "nap";
            m_PdfReport.r[3].fejlecadat3[11] = string.Empty;

            // m_BerPar's date range is set to the whole requested month before the loop. Frame
            // employees later overwrite it with their frame dates.
            m_BerPar.Datumtol = new DateTime((int)par.Ev, (int)par.Honap, 1);
            m_BerPar.Datumig = new DateTime((int)par.Ev, (int)par.Honap, DateTime.DaysInMonth((int)par.Ev, (int)par.Honap));

            // elso marks the first employee, so no page break or separator comes before it. elso2
            // marks the first daily row of the current employee and is reset for each employee.
            bool elso = true;
            bool elso2 = true;
            foreach (MunkaIdoElszamolasListaAdat _adat in listaadatok)
            {
                // The accumulators are declared inside the loop, so each employee starts from
                // zero. They only grow in the daily loop, so when CsakOsszesitve is not 0 they all
                // remain 0.
                decimal osszteny = 0M;
                decimal osszterv = 0M;
                decimal osszpot = 0M;
                decimal ossztul50 = 0M;
                decimal ossztul100 = 0M;
                decimal osszalla = 0M;
                decimal osszmun = 0M;
                decimal osszhia = 0M;
                decimal osszkikuld = 0M;
                decimal osszhome = 0M;
                decimal osszest = 0M;
                decimal osszes = 0M;
                decimal osszp = 0M;
                decimal osszst = 0M;
                decimal osszszab = 0M;
                decimal osszszabora = 0M;
                decimal osszsz = 0M;
                decimal osszkiesora = 0M;
                decimal osszkies = 0M;
                decimal osszkiesnap = 0M;
                decimal osszelteres = 0M;
                decimal osszuzemi = 0M;
                decimal osszned = 0M;
                int tartam = 0;

                // d1 and d2 start at the month's first and last day and are narrowed to the
                // employment dates. An entry after the 1st moves d1 forward, and an exit before
                // month end moves d2 back. For example, an employee entering on the 10th gets d1
                // on the 10th and d2 on the last day.
                DateTime d1 = new DateTime((int)par.Ev, (int)par.Honap, 1);
                DateTime d2 = new DateTime((int)par.Ev, (int)par.Honap, DateTime.DaysInMonth((int)par.Ev, (int)par.Honap));

                // An entry date on or before the 1st, or an exit date on or after month end,
                // leaves the month bounds unchanged.
                if (_adat.DolgAlkBelep != null)
                {
                    if (_adat.DolgAlkBelep.HasValue &&
                        _adat.DolgAlkBelep.GetValueOrDefault() > d1)
                        d1 = _adat.DolgAlkBelep.Value;
                }
                if (_adat.DolgAlkKilep != null)
                {
                    if (_adat.DolgAlkKilep.HasValue &&
                        _adat.DolgAlkKilep.GetValueOrDefault() < d2)
                        d2 = _adat.DolgAlkKilep.Value;
                }

                // tartam is the count m_BerPar returns for the clipped interval. It multiplies the
                // daily norm Hetiora / 5 in the table 3 summary, so a partial month lowers the
                // available hours.
                tartam = m_BerPar.GetMunkanapokSzama_Intervall(d1, d2);

                // From the second employee on, the daily layout starts a new page and reprints the
                // main header. The other layout separates employees with spacing and a full-width
                // line on the same page.
                if (!elso)
                {
                    if (par.CsakOsszesitve == 0)
                    {
                        m_PdfReport.Ujoldal();
                        m_PdfReport.FoFejlecPrint(true);
                    }
                    else
                    {
                        m_PdfReport.Soremeles(5);
                        m_PdfReport.Vonalrajzol(0, 100);
                        m_PdfReport.Soremeles(10);
                    }
                }

                // The identity lines reuse row slot 2, and each TablazatSorRajzol call draws
                // whatever cells 1 to 3 currently hold. Each of those cells is therefore assigned
                // before every call, so no text carries over from the previous line.
                m_PdfReport.r[2].adat[1] = "Dolgozó neve: " + _adat.DolgNev;
                m_PdfReport.r[2].adat[2] = "Adószám: " + _adat.DolgAdoszam;
                if (_adat.Szuldat.HasValue)
                    m_PdfReport.r[2].adat[3] = "Születési dátum: " + _adat.Szuldat.Value.ToString("yyyy.MM.dd");
                else
                    m_PdfReport.r[2].adat[3] = string.Empty;
                m_PdfReport.TablazatSorRajzol(2, false);

                m_PdfReport.r[2].adat[1] = "Alkalmazás mód: " + _adat.AlkMegnev;
                m_PdfReport.r[2].adat[2] = "Heti óraszám: " + _adat.Hetiora.ToString();
                m_PdfReport.r[2].adat[3] = string.Empty;
                m_PdfReport.TablazatSorRajzol(2, false);

                // The third identity line is drawn only when there is an organisation name or the
                // employee works in a frame. KeretKezd and KeretVeg must have values whenever
                // Keretes is true, because .Value is read.
                if (!string.IsNullOrEmpty(_adat.SzervNev) || _adat.Keretes)
                {
                    if (!string.IsNullOrEmpty(_adat.SzervNev))
                        m_PdfReport.r[2].adat[1] = "Szervezet: " + _adat.SzervNev;
                    else
                        m_PdfReport.r[2].adat[1] = string.Empty;
                    if (_adat.Keretes)
                        m_PdfReport.r[2].adat[2] = "Munkaidőkeret kezdete: " + _adat.KeretKezd.Value.ToString("yyyy.MM.dd");
                    else
                        m_PdfReport.r[2].adat[2] = string.Empty;
                    if (_adat.Keretes)
                        m_PdfReport.r[2].adat[3] = "Munkaidőkeret vége: " + _adat.KeretVeg.Value.ToString("yyyy.MM.dd");
                    else
                        m_PdfReport.r[2].adat[3] = string.Empty;
                    m_PdfReport.TablazatSorRajzol(2, false);
                }

                m_PdfReport.Soremeles(2);
                m_PdfReport.Vonalrajzol(0, 100);

                // ik holds the frame totals. It is created either in the daily branch or, in the
                // other layout, further below, and it is then reused for the frame breakdown.
                elso2 = true;
                EditableIdokeretOsszRecord ik = null;
                // Daily rows and the employee's running totals come only from this branch, which
                // runs when CsakOsszesitve is 0.
                if (par.CsakOsszesitve == 0)
                {
                    foreach (ListaIdoadat _idoadat in _adat.Idoadatok)
                    {
                        m_PdfReport.r[1].adat[1] = _idoadat.Datum.ToString("dd");
                        // hetnap is the DayOfWeek number, from Sunday 0 to Saturday 6, and is
                        // looked up in prgvar.RovidNapnevek by Kod. First requires a matching
                        // entry for every weekday.
                        int hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), _idoadat.Datum.DayOfWeek));
                        m_PdfReport.r[1].adat[2] = prgvar.RovidNapnevek.Where(n => n.Kod == hetnap).Select(n => n.Nev).First();
                        // The day category becomes a letter: 0 maps to M, 1 to P and 2 to U, and
                        // any other value leaves the cell empty.
                        switch (_idoadat.TorvenyesFajta)
                        {
                            case 0:
                                m_PdfReport.r[1].adat[3] = "M"; break;
                            case 1:
                                m_PdfReport.r[1].adat[3] = "P"; break;
                            case 2:
                                m_PdfReport.r[1].adat[3] = "U"; break;
                            default:
                                m_PdfReport.r[1].adat[3] = string.Empty; break;
                        }

                        if (par.CsakTenyAdatok == 1)
                        {
                            m_PdfReport.r[1].adat[5] = string.Empty;
                            m_PdfReport.r[1].adat[4] = string.Empty;
                        }
                        else
                        {
                            // Plan type codes become labels. Codes 4 and 6 take their text from
                            // the record, and codes without a case (8 to 10, or above 12) leave
                            // the label empty.
                            string tervf = string.Empty;
                            switch (_idoadat.Tervfajta)
                            {
                                case 0: tervf = "Munkanap"; break;
                                case 1: tervf = "Pihenőnap"; break;
                                case 2: tervf = "Szabadnap"; break;
                                case 3: tervf = "Ünnep"; break;
                                case 4: tervf = _idoadat.TenySzabtipNev; break;
                                case 5: tervf = "Fiz.Táv."; break;
                                case 6: tervf = _idoadat.TervKiesNev; break;
                                case 7: tervf = "Nem dolg."; break;
                                case 11: tervf = "Kiküld."; break;
                                case 12: tervf = "Home offfice"; break;
                            }
                            m_PdfReport.r[1].adat[4] = tervf;

                            // Planned hours are printed only for types 0, 11 and 12, with a
                            // missing value shown as 0.00. Other plan types show no hours.
                            if (_idoadat.Tervfajta == 0 || _idoadat.Tervfajta == 11 || _idoadat.Tervfajta == 12)
                                m_PdfReport.r[1].adat[5] = (_idoadat.Tervora.HasValue ? _idoadat.Tervora.Value.ToString("#0.00") : "0.00");
                            else
                                m_PdfReport.r[1].adat[5] = string.Empty;
                        }

                        string tenyf = string.Empty;
                        switch (_idoadat.Tenyfajta)
                        {
                            case 0: tenyf = "Munkanap"; break;
                            case 1: tenyf = "Pihenőnap"; break;
                            case 2: tenyf = "Szabadnap"; break;
                            case 3: tenyf = "Ünnep"; break;
                            case 4: tenyf = _idoadat.TenySzabtipNev; break;
                            case 5: tenyf = "Fiz.Táv."; break;
                            case 6: tenyf = _idoadat.TenyKiesNev; break;
                            case 7: tenyf = "Nem dolg."; break;
                            case 11: tenyf = "Kiküld."; break;
                            case 12: tenyf = "Home office"; break;
                        }
                        m_PdfReport.r[1].adat[6] = tenyf;

                        // Actual hours follow the same rule for the actual type: only codes 0, 11
                        // and 12 show a number.
                        if (_idoadat.Tenyfajta == 0 || _idoadat.Tenyfajta == 11 || _idoadat.Tenyfajta == 12)
                            m_PdfReport.r[1].adat[7] = (_idoadat.Tenyora.HasValue ? _idoadat.Tenyora.Value.ToString("#0.00") : "0.00");
                        else
                            m_PdfReport.r[1].adat[7] = string.Empty;

                        if (par.CsakTenyAdatok == 1)
                            m_PdfReport.r[1].adat[8] = string.Empty;
                        else
                        {
                            // Deviation is actual minus planned hours. For example, 9.5 actual
                            // against 8 planned prints 1.50 and adds 1.5 to osszelteres. For
                            // actual type 4 it is fixed at 0.00 and is not accumulated. Both hour
                            // values are read with .Value here.
                            if (_idoadat.Tenyfajta == 4)
                            {
                                m_PdfReport.r[1].adat[8] = "0.00";
                            }
                            else
                            {
                                m_PdfReport.r[1].adat[8] = (_idoadat.Tenyora.Value - _idoadat.Tervora.Value).ToString("#0.00");
                                osszelteres += (_idoadat.Tenyora.Value - _idoadat.Tervora.Value);
                            }
                        }

                        // Overtime, extra work and absence cells stay blank when the value is zero
                        // or missing, so only days with such hours show a number.
                        if (_idoadat.Tulora100.GetValueOrDefault() == 0M || _idoadat.Tulora100 == null)
                            m_PdfReport.r[1].adat[9] = string.Empty;
                        else
                            m_PdfReport.r[1].adat[9] = _idoadat.Tulora100.Value.ToString("#0.00");
                        if (_idoadat.Tulora50.GetValueOrDefault() == 0M || _idoadat.Tulora50 == null)
                            m_PdfReport.r[1].adat[10] = string.Empty;
                        else
                            m_PdfReport.r[1].adat[10] = _idoadat.Tulora50.Value.ToString("#0.00");
                        if (_idoadat.TulMunka.GetValueOrDefault() == 0M || _idoadat.TulMunka == null)
                            m_PdfReport.r[1].adat[11] = string.Empty;
                        else
                            m_PdfReport.r[1].adat[11] = _idoadat.TulMunka.Value.ToString("#0.00");
                        // Idle time is the sum of three nullable parts, with a missing part
                        // counted as 0. For example, 2 + null + 1.5 shows 3.50, and a total of 0
                        // leaves the cell blank.
                        decimal outsz = (_idoadat.AllasIdo == null ? 0M : _idoadat.AllasIdo.Value) +
                            (_idoadat.AllasIdo0 == null ? 0M : _idoadat.AllasIdo0.Value) +
                            (_idoadat.AllasIdoEgy == null ? 0M : _idoadat.AllasIdoEgy.Value);
                        if (outsz == 0)
                            m_PdfReport.r[1].adat[12] = string.Empty;
                        else
                            m_PdfReport.r[1].adat[12] = outsz.ToString("#0.00");
                        if (_idoadat.Hianyzas.GetValueOrDefault() == 0M || _idoadat.Hianyzas == null)
                            m_PdfReport.r[1].adat[13] = string.Empty;
                        else
                            m_PdfReport.r[1].adat[13] = _idoadat.Hianyzas.Value.ToString("#0.00");

                        // The posting column shows actual hours only on days of actual type 11
                        // with non-zero hours, and only those hours are added to osszkikuld.
                        if (_idoadat.Tenyora == null || _idoadat.Tenyora == 0 || _idoadat.Tenyfajta != 11)
                            m_PdfReport.r[1].adat[14] = string.Empty;
                        else
                        {
                            m_PdfReport.r[1].adat[14] = _idoadat.Tenyora.Value.ToString("#0.00");
                            osszkikuld += _idoadat.Tenyora.Value;
                        }

                        // The home-office column works the same way for actual type 12 and adds to
                        // osszhome.
                        if (_idoadat.Tenyora == 0 || _idoadat.Tenyfajta != 12)
                            m_PdfReport.r[1].adat[15] = string.Empty;
                        else
                        {
                            m_PdfReport.r[1].adat[15] = _idoadat.Tenyora.Value.ToString("#0.00");
                            osszhome += _idoadat.Tenyora.Value;
                        }

                        // A day with allowances produces one table row per allowance. The first
                        // row carries the day's data, and later rows reuse the same slot.
                        if (_idoadat.Potlekok.Count > 0)
                        {
                            bool elsoo = true;
                            foreach (PotlekAdat p in _idoadat.Potlekok)
                            {
                                if (!elsoo)
                                {
                                    // For every allowance after the first, cells 0 to 13 are
                                    // blanked, so those follow-up rows do not repeat the date,
                                    // labels and hours held in those cells.
                                    for (int i = 0; i <= 13; i++)
                                        m_PdfReport.r[1].adat[i] = string.Empty;
                                }

                                // An allowance with zero or missing hours leaves the allowance
                                // cell blank but still draws a row. Otherwise the cell reads the
                                // allowance name, a colon and the hours, such as 2.00, and the
                                // hours are added to osszpot.
                                if (p.Potlekora == null || p.Potlekora == 0)
                                    m_PdfReport.r[1].adat[16] = string.Empty;
                                else
                                {
                                    m_PdfReport.r[1].adat[16] = p.Jogmegnev + ": " + p.Potlekora.Value.ToString("#0.00");
                                    osszpot += p.Potlekora.Value;
                                }
                                // elso2 is passed as the second argument. It stays true for every
                                // row of the employee's first day, because it is cleared only
                                // after the whole day is drawn.
                                m_PdfReport.TablazatSorRajzol(1, elso2);
                                elsoo = false;
                            }
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[16] = string.Empty;
                            m_PdfReport.TablazatSorRajzol(1, elso2);
                        }
                        // A full-width line follows each day, after all of its allowance rows.
                        m_PdfReport.Vonalrajzol(0, 100);
                        elso2 = false;

                        // These are the running totals for the summary rows. Actual hours count
                        // only for types 0, 11 and 12, and planned hours for every type except 4.
                        // Overtime, extra work, idle time and absence are added through .Value on
                        // every record.
                        if (_idoadat.Tenyfajta == 0 || _idoadat.Tenyfajta == 11 || _idoadat.Tenyfajta == 12)
                            osszteny += _idoadat.Tenyora.Value;
                        if (_idoadat.Tenyfajta != 4)
                            osszterv += _idoadat.Tervora.Value;
                        ossztul50 += _idoadat.Tulora50.Value;
                        ossztul100 += _idoadat.Tulora100.Value;
                        osszalla += _idoadat.AllasIdo.Value + _idoadat.AllasIdo0.Value + _idoadat.AllasIdoEgy.Value;
                        osszmun += _idoadat.TulMunka.Value;
                        osszhia += _idoadat.Hianyzas.Value;
                        // osszest collects hours within the plan and osszes the hours above it.
                        // Tervora 8 with Tenyora 10 adds 8 to osszest and 2 to osszes. Tenyora 6
                        // with Tervora 8 adds 6 and nothing to osszes.
                        if (_idoadat.Tenyora > _idoadat.Tervora)
                        {
                            osszest += _idoadat.Tervora.Value;
                            osszes += (_idoadat.Tenyora.Value - _idoadat.Tervora.Value);
                        }
                        else
                        {
                            osszest += _idoadat.Tenyora.Value;
                        }

                        // osszp counts days planned as type 1 and osszst days actually of type 1.
                        // They are printed in table 3 as planned and actual rest days.
                        if (_idoadat.Tervfajta == 1)
                        {
                            osszp += 1;
                        }

                        if (_idoadat.Tenyfajta == 1)
                        {
                            osszst += 1;
                        }

                        // Actual type 4 splits on TenySzabtipKod: code "04" adds to osszsz, shown
                        // in the sick-leave column, and any other code adds to osszszabora. Each
                        // adds the planned hours, or the daily norm Hetiora / 5 when planned hours
                        // are 0; for example, Hetiora 40 gives 8.
                        if (_idoadat.Tenyfajta == 4)
                        {
                            if (_idoadat.TenySzabtipKod == "04")
                            {
                                if (_idoadat.Tervora == 0)
                                    osszsz += _adat.Hetiora / 5;
                                else
                                    osszsz += _idoadat.Tervora.Value;
                            }
                            else
                            {
                                osszszab++;
                                if (_idoadat.Tervora == 0)
                                    osszszabora += _adat.Hetiora / 5;
                                else
                                    osszszabora += _idoadat.Tervora.Value;
                            }
                        }

                        // Each day of actual type 6 adds 1 to osszkies. Its hours are the planned
                        // hours, or Hetiora / 5 when the day category is 0 and no planned hours
                        // are set. In other categories only non-zero planned hours are added.
                        if (_idoadat.Tenyfajta == 6)
                        {
                            osszkies++;
                            if (_idoadat.TorvenyesFajta == 0)
                            {
                                if (_idoadat.Tervora == 0 || _idoadat.Tervora == null)
                                    osszkiesora += _adat.Hetiora / 5;
                                else
                                    osszkiesora += _idoadat.Tervora.Value;
                            }
                            else
                            {
                                if (_idoadat.Tervora != 0 && _idoadat.Tervora != null)
                                {
                                    osszkiesora += _idoadat.Tervora.Value;
                                }
                            }
                        }

                        if (_idoadat.Tenyfajta == 6 && _idoadat.TorvenyesFajta == 0)
                        {
                            osszkiesnap++;
                        }

                        // Hours of actual type 5 go to osszuzemi, which is subtracted in the table
                        // 3 deviation.
                        if (_idoadat.Tenyfajta == 5)
                        {
                            osszuzemi += _idoadat.Tenyora.Value;
                        }

                        if (_idoadat.Tenyfajta == 7)
                        {
                            osszned++;
                        }
                    }

                    // The employee totals row reuses slot 1. Cells 1 to 3 and 6 are cleared
                    // because they still hold the last day's values, and the plan and deviation
                    // totals stay blank in the fact-only layout.
                    m_PdfReport.r[1].adat[1] = string.Empty;
                    m_PdfReport.r[1].adat[2] = string.Empty;
                    m_PdfReport.r[1].adat[3] = string.Empty;
                    m_PdfReport.r[1].adat[4] = "Összesen:";
                    if (par.CsakTenyAdatok == 1)
                        m_PdfReport.r[1].adat[5] = string.Empty;
                    else
                        m_PdfReport.r[1].adat[5] = osszterv.ToString("#0.00");
                    m_PdfReport.r[1].adat[6] = string.Empty;
                    m_PdfReport.r[1].adat[7] = osszteny.ToString("#0.00");
                    if (par.CsakTenyAdatok == 1)
                        m_PdfReport.r[1].adat[8] = string.Empty;
                    else
                        m_PdfReport.r[1].adat[8] = osszelteres.ToString("#0.00");
                    m_PdfReport.r[1].adat[9] = ossztul100.ToString("#0.00");
                    m_PdfReport.r[1].adat[10] = ossztul50.ToString("#0.00");
                    m_PdfReport.r[1].adat[11] = osszmun.ToString("#0.00");
                    m_PdfReport.r[1].adat[12] = osszalla.ToString("#0.00");
                    m_PdfReport.r[1].adat[13] = osszhia.ToString("#0.00");
                    m_PdfReport.r[1].adat[14] = osszkikuld.ToString("#0.00");
                    m_PdfReport.r[1].adat[15] = osszhome.ToString("#0.00");
                    m_PdfReport.r[1].adat[16] = osszpot.ToString("#0.00");

                    m_PdfReport.TablazatSorRajzol(1, elso2);

                    // The frame totals row is added only for frame employees when
                    // MunkaIdoKeretOsszesen is 1. m_BerPar is first pointed at the employee and
                    // frame dates. EditableIdokeretOsszRecord is then built with dbclient from the
                    // employee id, the frame dates, the year and the month.
                    ik = null;
                    if (_adat.Keretes && par.MunkaIdoKeretOsszesen == 1)
                    {
                        m_BerPar.DolgAlkId = _adat.DolgAlkId;
                        m_BerPar.Datumtol = _adat.KeretKezd.Value;
                        m_BerPar.Datumig = _adat.KeretVeg.Value;
                        ik = new EditableIdokeretOsszRecord(dbclient, _adat.DolgAlkId, _adat.KeretKezd.Value, _adat.KeretVeg.Value, (int)par.Ev, (int)par.Honap);

                        m_PdfReport.r[1].adat[1] = string.Empty;
                        m_PdfReport.r[1].adat[2] = string.Empty;
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.r[1].adat[4] = "Időkeret összesen:";
                        if (par.CsakTenyAdatok == 1)
                            m_PdfReport.r[1].adat[5] = string.Empty;
                        else
                            m_PdfReport.r[1].adat[5] = ik.Tervora.ToString("#0.00");
                        m_PdfReport.r[1].adat[6] = string.Empty;
                        m_PdfReport.r[1].adat[7] = ik.Tenyora.ToString("#0.00");
                        // The frame deviation is computed here as frame actual minus frame planned
                        // hours, mirroring the daily deviation column.
                        if (par.CsakTenyAdatok == 1)
                            m_PdfReport.r[1].adat[8] = string.Empty;
                        else
                            m_PdfReport.r[1].adat[8] = (ik.Tenyora - ik.Tervora).ToString("#0.00");
                        m_PdfReport.r[1].adat[9] = ik.Tulora100.ToString("#0.00");
                        m_PdfReport.r[1].adat[10] = ik.Tulora50.ToString("#0.00");
                        m_PdfReport.r[1].adat[11] = ik.Tulmunka.ToString("#0.00");
                        m_PdfReport.r[1].adat[12] = ik.Allasido.ToString("#0.00");
                        m_PdfReport.r[1].adat[13] = ik.Hianyzas.ToString("#0.00");
                        m_PdfReport.r[1].adat[14] = ik.KikuldetesOra.ToString("#0.00");
                        m_PdfReport.r[1].adat[15] = ik.HomeOfficeOra.ToString("#0.00");
                        m_PdfReport.r[1].adat[16] = ik.Potlekora.ToString("#0.00");

                        m_PdfReport.TablazatSorRajzol(1, elso2);
                    }
                }

                m_PdfReport.Soremeles(5);

                // The monthly summary in table 3 appears whenever the frame table below is not
                // printed, so every employee gets a summary.
                if (!(_adat.Keretes && par.MunkaIdoKeretOsszesen == 1))
                {
                    m_PdfReport.r[3].adat[1] = "Összesen:";
                    // Available hours are the daily norm times tartam: Hetiora 40 and tartam 21
                    // give 8 × 21 = 168.00.
                    m_PdfReport.r[3].adat[2] = (_adat.Hetiora / 5 * tartam).ToString("#0.00");
                    m_PdfReport.r[3].adat[3] = osszteny.ToString("#0.00");
                    m_PdfReport.r[3].adat[4] = osszest.ToString("#0.00");
                    m_PdfReport.r[3].adat[5] = osszes.ToString("#0.00");
                    // Eltérés is available hours minus the hours within plan, vacation, lost time,
                    // idle time, absence, type 5 and sick leave. For example, 168 available, 152
                    // within plan and 16 vacation hours give 0.00, while 150 within plan gives
                    // 2.00.
                    m_PdfReport.r[3].adat[6] = (tartam * (_adat.Hetiora / 5) - osszest - osszszabora - osszkiesora - osszalla - osszhia - osszuzemi - osszsz).ToString("#0.00");

                    if (par.CsakTenyAdatok == 1)
                        m_PdfReport.r[3].adat[7] = string.Empty;
                    else
                        m_PdfReport.r[3].adat[7] = osszp.ToString("#0.00");

                    m_PdfReport.r[3].adat[8] = osszst.ToString("#0.00");
                    m_PdfReport.r[3].adat[9] = osszszabora.ToString("#0.00");
                    m_PdfReport.r[3].adat[10] = osszsz.ToString("#0.00");
                    // Column 11 shows the number of type 6 days, formatted with two decimals like
                    // the hour columns.
                    m_PdfReport.r[3].adat[11] = osszkies.ToString("#0.00");

                    m_PdfReport.TablazatSorRajzol(3, true);
                }

                // elso3 marks the first row of the frame breakdown and is passed to
                // TablazatSorRajzol the same way as elso2.
                bool elso3 = true;
                if (_adat.Keretes && par.MunkaIdoKeretOsszesen == 1)
                {
                    // With CsakOsszesitve 0, ik was already built in the daily branch. With 1, it
                    // is created here with the same arguments before its month rows are read.
                    if (par.CsakOsszesitve == 1)
                    {
                        m_BerPar.DolgAlkId = _adat.DolgAlkId;
                        m_BerPar.Datumtol = _adat.KeretKezd.Value;
                        m_BerPar.Datumig = _adat.KeretVeg.Value;
                        ik = new EditableIdokeretOsszRecord(dbclient, _adat.DolgAlkId, _adat.KeretKezd.Value, _adat.KeretVeg.Value, (int)par.Ev, (int)par.Honap);
                    }

                    // Each month of the frame gets one table 3 row, taken from ik.HonapokAdatai in
                    // order. Planned rest days are blank in the fact-only layout.
                    foreach (EditableIdokeretHonapRecord _h in ik.HonapokAdatai)
                    {
                        m_PdfReport.r[3].adat[1] = _h.HonapNev;
                        m_PdfReport.r[3].adat[2] = _h.LedolgozhatoOrak.ToString("#0.00");
                        m_PdfReport.r[3].adat[3] = _h.Tenyora.ToString("#0.00");
                        m_PdfReport.r[3].adat[4] = _h.KeretesOrak.ToString("#0.00");
                        m_PdfReport.r[3].adat[5] = _h.KeretenfeluliOrak.ToString("#0.00");
                        m_PdfReport.r[3].adat[6] = _h.Elteres.ToString("#0.00");
                        if (par.CsakTenyAdatok == 1)
                            m_PdfReport.r[3].adat[7] = string.Empty;
                        else
                            m_PdfReport.r[3].adat[7] = _h.PihenoNapTerv.ToString("#0.00");
                        m_PdfReport.r[3].adat[8] = _h.PihenoNapTeny.ToString("#0.00");
                        m_PdfReport.r[3].adat[9] = _h.SzabadsagOraTeny.ToString("#0.00");
                        m_PdfReport.r[3].adat[10] = _h.BetegSzabadsagOraTeny.ToString("#0.00");
                        m_PdfReport.r[3].adat[11] = _h.KiesodoNapTeny.ToString("#0.00");
                        m_PdfReport.TablazatSorRajzol(3, elso3);
                        elso3 = false;
                    }

                    // A line and spacing separate the month rows from the frame total row.
                    m_PdfReport.Soremeles(2);
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.Soremeles(2);

                    // The frame total row uses the same column order as the month rows, filled
                    // with ik's aggregated values.
                    m_PdfReport.r[3].adat[1] = "Időkeret összesen:";
                    m_PdfReport.r[3].adat[2] = ik.LedolgozhatoOrak.ToString("#0.00");
                    m_PdfReport.r[3].adat[3] = ik.Tenyora.ToString("#0.00");
                    m_PdfReport.r[3].adat[4] = ik.KeretesOrak.ToString("#0.00");
                    m_PdfReport.r[3].adat[5] = ik.KeretenfeluliOrak.ToString("#0.00");
                    m_PdfReport.r[3].adat[6] = ik.Elteres.ToString("#0.00");
                    if (par.CsakTenyAdatok == 1)
                        m_PdfReport.r[3].adat[7] = string.Empty;
                    else
                        m_PdfReport.r[3].adat[7] = ik.PihenoNapTerv.ToString("#0.00");
                    m_PdfReport.r[3].adat[8] = ik.PihenoNapTeny.ToString("#0.00");
                    m_PdfReport.r[3].adat[9] = ik.SzabadsagOraTeny.ToString("#0.00");
                    m_PdfReport.r[3].adat[10] = ik.BetegSzabadsagOraTeny.ToString("#0.00");
                    m_PdfReport.r[3].adat[11] = ik.KiesodoNapTeny.ToString("#0.00");

                    m_PdfReport.TablazatSorRajzol(3, elso3);
                }
                // elso is cleared after the first employee, so every later one gets a page break
                // or separator.
                elso = false;
            }
            // Veglegesit runs once after all employees, before kellsave is set and pdfSave is
            // called.
            m_PdfReport.Veglegesit();

            m_PdfReport.kellsave = true;
            byte[] _file = new byte[1];
            // pdfSave receives _file by reference, and only its boolean result is used. A false
            // result sets rv to false and stores a fixed error message.
            if (!m_PdfReport.pdfSave(ref _file))
            {
                rv = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return rv;
        }
    }
}
