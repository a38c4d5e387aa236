/*
 * Builds PDF reports on the shared m_PdfReport object, and every method works on table definition
 * r[1]. SzabadsagOraListaIr renders a yearly nine-column table with one block per employee, either
 * as plain rows or with a totals row per employee. MunkaidoTervListaIr renders a grid with one row
 * per employee and one cell per calendar day, and MunkaidoTervFejlecIr writes that grid's
 * three-line day header. JelenletiEgyeztetoFejlecIr fills a fixed-layout header with 31 day slots
 * followed by summary columns. Each report method fills in the main header before it draws any
 * rows, then calls Veglegesit and pdfSave, and it returns false with a message if the save fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Sets up a nine-column table for the year in par.Ev and draws one row per record, then
        /// saves the PDF. The records are expected to be grouped by DolgKod, because the employee
        /// name is printed only when the code changes. Returns false and fills _errormess only when
        /// pdfSave fails. Otherwise _errormess is left empty.
        /// </summary>
        public bool SzabadsagOraListaIr(List<SzabadsagNyilvantartasAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            bool _bOK = true;
            _errormess = string.Empty;

            // These page settings and the main header must be set before FoFejlecPrint, which runs
            // right after them.
            m_PdfReport.Oldaltipus = 1;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;

            m_PdfReport.FoFejlec.listanev = "Szabadság óra nyilvántartás ";
            m_PdfReport.FoFejlec.tablak = "dolgozo,idoadat,szab";
            // The only filter text is the year, so for example 2023 prints as "2023.év".
            m_PdfReport.FoFejlec.SzuroAdd(par.Ev.ToString() + ".év");
            m_PdfReport.FoFejlecPrint(true);

            // The nine column widths add up to 20+15+8+8+15+8+8+8+8 = 98, inside a table width of
            // 100.
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 9;
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fontstyle = 0;

            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;

            m_PdfReport.r[1].fejlecadat[0] = "Név";
            m_PdfReport.r[1].szelesseg[0] = 20;

            m_PdfReport.r[1].fejlecadat[1] = "Szabadság típus";
            m_PdfReport.r[1].szelesseg[1] = 15;

            m_PdfReport.r[1].fejlecadat[2] = "tól";
            m_PdfReport.r[1].szelesseg[2] = 8;

            m_PdfReport.r[1].fejlecadat[3] = "ig";
            m_PdfReport.r[1].szelesseg[3] = 8;

            m_PdfReport.r[1].fejlecadat[4] = "Alkalmazás mód";
            m_PdfReport.r[1].szelesseg[4] = 15;

            m_PdfReport.r[1].fejlecadat[5] = "Kivehető nap";
            m_PdfReport.r[1].szelesseg[5] = 8;
            // Only the four count columns (5 to 8) get alignment code 2. The text and date columns
            // keep whatever alignment r[1] already holds.
            m_PdfReport.r[1].igazitas[5] = 2;

            m_PdfReport.r[1].fejlecadat[6] = "Kivehető óra";
            m_PdfReport.r[1].szelesseg[6] = 8;
            m_PdfReport.r[1].igazitas[6] = 2;

            m_PdfReport.r[1].fejlecadat[7] = "Kivett nap";
            m_PdfReport.r[1].szelesseg[7] = 8;
            m_PdfReport.r[1].igazitas[7] = 2;

            m_PdfReport.r[1].fejlecadat[8] = "Kivett óra";
            m_PdfReport.r[1].szelesseg[8] = 8;
            m_PdfReport.r[1].igazitas[8] = 2;

            // 0 means "no employee seen yet", so the first record starts a new name block only
            // when its DolgKod is not 0.
            int akt_dolgkod = 0;
            // These are the first and last day of the report year, used to clamp the dates shown.
            // The DateTime constructor throws if par.Ev is outside 1..9999.
            DateTime mindatum = new DateTime((int)par.Ev, 1, 1);
            DateTime maxdatum = new DateTime((int)par.Ev, 12, 31);
            bool elsosor = true;

            byte[] pdfbuf;

            // A value of 0 gives one row per record. Any other value gives the per-employee layout
            // with a totals row.
            if (par.SzabadsagOsszevonas == 0)
            {
                foreach (SzabadsagNyilvantartasAdat prec in listaadatok)
                {
                    if (akt_dolgkod != prec.DolgKod)
                    {
                        // Calls Soremeles(20) between employee blocks, but not before the very
                        // first one.
                        if (!elsosor)
                            m_PdfReport.Soremeles(20);

                        m_PdfReport.r[1].adat[0] = prec.DolgNev;
                        akt_dolgkod = prec.DolgKod;
                    }
                    else
                    {
                        // Later rows of the same employee leave the name cell blank, so the name
                        // appears once per block.
                        m_PdfReport.r[1].adat[0] = string.Empty;
                    }

                    m_PdfReport.r[1].adat[1] = prec.SzabtipMegnev;

                    // A missing start date, or one before the year began, is shown as the year's
                    // first day. So a record with no ElsoBelep still shows a full-year range.
                    if (!prec.ElsoBelep.HasValue || prec.ElsoBelep < mindatum)
                    {
                        m_PdfReport.r[1].adat[2] = mindatum.ToString("yyyy.MM.dd");
                    }
                    else
                    {
                        m_PdfReport.r[1].adat[2] = prec.ElsoBelep.Value.ToString("yyyy.MM.dd");
                    }

                    // The same clamp at the other end: a missing or later end date shows as the
                    // year's last day.
                    if (!prec.UtolsoKilep.HasValue || prec.UtolsoKilep > maxdatum)
                    {
                        m_PdfReport.r[1].adat[3] = maxdatum.ToString("yyyy.MM.dd");
                    }
                    else
                    {
                        m_PdfReport.r[1].adat[3] = prec.UtolsoKilep.Value.ToString("yyyy.MM.dd");
                    }

                    m_PdfReport.r[1].adat[4] = prec.AlkmodNev;
                    // The "#0" format rounds to a whole number, so 7.6 prints as "8" and 0.4
                    // prints as "0".
                    m_PdfReport.r[1].adat[5] = prec.KivehetoNap.ToString("#0");
                    m_PdfReport.r[1].adat[6] = prec.KivehetoOra.ToString("#0");
                    m_PdfReport.r[1].adat[7] = prec.KivettNap.ToString("#0");
                    m_PdfReport.r[1].adat[8] = prec.KivettOra.ToString("#0");
                    // elsosor is true only for the first table row drawn in the whole report.
                    m_PdfReport.TablazatSorRajzol(1, elsosor);
                    elsosor = false;
                }
            }
            else
            {
                // Distinct compares all three fields. So one DolgKod that comes with two different
                // names or tax numbers gives two blocks. Blocks keep the order in which each
                // combination first appears.
                var dolgozolist = listaadatok.Select(l => new { l.DolgKod, l.DolgNev, l.DolgAdoszam }).Distinct().ToList();

                foreach (var sza in dolgozolist)
                {
                    // elso tracks the first row of this employee across both passes that follow,
                    // and it decides whether the name cell is filled.
                    bool elso = true;

                    // Calls Soremeles(20) between employee blocks, but not before the first one.
                    if (!elsosor)
                        m_PdfReport.Soremeles(20);

                    m_PdfReport.r[1].adat[0] = sza.DolgNev;

                    // Where keeps the input order of this employee's records.
                    List<SzabadsagNyilvantartasAdat> sorok = listaadatok.Where(jq => jq.DolgKod == sza.DolgKod).ToList();

                    double ossz_kivehetonap = 0;
                    double osszkivehetoora = 0;
                    double ossz_kivettnap = 0;
                    double osszkivettora = 0;

                    foreach (SzabadsagNyilvantartasAdat prec in sorok)
                    {
                        m_PdfReport.r[1].adat[1] = prec.SzabtipMegnev;

                        if (!prec.ElsoBelep.HasValue || prec.ElsoBelep < mindatum)
                        {
                            m_PdfReport.r[1].adat[2] = mindatum.ToString("yyyy.MM.dd");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[2] = prec.ElsoBelep.Value.ToString("yyyy.MM.dd");
                        }

                        if (!prec.UtolsoKilep.HasValue || prec.UtolsoKilep > maxdatum)
                        {
                            m_PdfReport.r[1].adat[3] = maxdatum.ToString("yyyy.MM.dd");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[3] = prec.UtolsoKilep.Value.ToString("yyyy.MM.dd");
                        }

                        m_PdfReport.r[1].adat[4] = prec.AlkmodNev;
                        m_PdfReport.r[1].adat[5] = prec.KivehetoNap.ToString("#0");
                        m_PdfReport.r[1].adat[6] = prec.KivehetoOra.ToString("#0");
                        // In this first pass the taken-day and taken-hour cells are left blank.
                        // Those values only go into the totals.
                        m_PdfReport.r[1].adat[7] = string.Empty;
                        m_PdfReport.r[1].adat[8] = string.Empty;

                        // The totals add up the raw double values and are rounded only when
                        // printed. For example, 2.4 + 2.4 gives "5", while printing each row would
                        // show "2" and "2".
                        ossz_kivehetonap += prec.KivehetoNap;
                        osszkivehetoora += prec.KivehetoOra;
                        ossz_kivettnap += prec.KivettNap;
                        osszkivettora += prec.KivettOra;

                        // The name stays in the cell for the first row only, and every row after
                        // it clears the cell.
                        if (!elso)
                        {
                            m_PdfReport.r[1].adat[0] = string.Empty;
                        }

                        m_PdfReport.TablazatSorRajzol(1, elsosor);
                        elso = false;
                        elsosor = false;
                    }

                    // A line is drawn, then a totals row with the five leading cells blank and the
                    // four sums in the count columns.
                    m_PdfReport.Vonalrajzol(500, 100);
                    m_PdfReport.r[1].adat[0] = string.Empty;
                    m_PdfReport.r[1].adat[1] = string.Empty;
                    m_PdfReport.r[1].adat[2] = string.Empty;
                    m_PdfReport.r[1].adat[3] = string.Empty;
                    m_PdfReport.r[1].adat[4] = string.Empty;
                    m_PdfReport.r[1].adat[5] = ossz_kivehetonap.ToString("#0");
                    m_PdfReport.r[1].adat[6] = osszkivehetoora.ToString("#0");
                    m_PdfReport.r[1].adat[7] = ossz_kivettnap.ToString("#0");
                    m_PdfReport.r[1].adat[8] = osszkivettora.ToString("#0");
                    m_PdfReport.TablazatSorRajzol(1, false);

                    // Second pass over the same records, this time with the taken values filled
                    // in. elso is already false after the first pass, so every row here gets a
                    // blank name cell.
                    List<SzabadsagNyilvantartasAdat> sorok_alk = listaadatok.Where(jq => jq.DolgKod == sza.DolgKod).ToList();

                    foreach (SzabadsagNyilvantartasAdat prec in sorok_alk)
                    {
                        m_PdfReport.r[1].adat[1] = prec.SzabtipMegnev;

                        if (!prec.ElsoBelep.HasValue || prec.ElsoBelep < mindatum)
                        {
                            m_PdfReport.r[1].adat[2] = mindatum.ToString("yyyy.MM.dd");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[2] = prec.ElsoBelep.Value.ToString("yyyy.MM.dd");
                        }

                        if (!prec.UtolsoKilep.HasValue || prec.UtolsoKilep > maxdatum)
                        {
                            m_PdfReport.r[1].adat[3] = maxdatum.ToString("yyyy.MM.dd");
                        }
                        else
                        {
                            m_PdfReport.r[1].adat[3] = prec.UtolsoKilep.Value.ToString("yyyy.MM.dd");
                        }

                        m_PdfReport.r[1].adat[4] = prec.AlkmodNev;
                        m_PdfReport.r[1].adat[5] = prec.KivehetoNap.ToString("#0");
                        m_PdfReport.r[1].adat[6] = prec.KivehetoOra.ToString("#0");
                        m_PdfReport.r[1].adat[7] = prec.KivettNap.ToString("#0");
                        m_PdfReport.r[1].adat[8] = prec.KivettOra.ToString("#0");

                        if (!elso)
                        {
                            m_PdfReport.r[1].adat[0] = string.Empty;
                        }

                        m_PdfReport.TablazatSorRajzol(1, elsosor);
                        elso = false;
                        elsosor = false;
                    }

                    // At this point elsosor is false, which also holds for an employee whose
                    // passes drew no rows.
                    elsosor = false;
                }
            }

            // The report is finalised before saving, and kellsave is set before pdfSave is called.
            // pdfSave gets a one-byte buffer by ref.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            pdfbuf = new byte[1];

            // A failed save is the only path that returns false.
            if (!m_PdfReport.pdfSave(ref pdfbuf))
            {
                _bOK = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return _bOK;
        }

        /// <summary>
        /// Writes the three header lines for the day grid. Column 1 holds the "Név" label, and
        /// columns 2 to napok.Count+1 hold one column per day in list order. Column 0 is not
        /// touched.
        /// </summary>
        public void MunkaidoTervFejlecIr(List<EditableNaptarRecord> napok, ListaParameter par)
        {
            m_PdfReport.r[1].fejlecadat[1] = "Név";
            m_PdfReport.r[1].fejlecadat2[1] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[1] = string.Empty;
            int k = 2;

            foreach (EditableNaptarRecord ner in napok)
            {
                string nev = string.Empty;
                // par.Rovidit == 0 selects full day names, and any other value selects short
                // names. If no entry matches ner.Hetnap, FirstOrDefault gives null for the second
                // header line.
                if (par.Rovidit == 0)
                {
                    nev = prgvar.Napnevek.Cast<KodTablaClass>().Where(kt => kt.Kod != null && kt.Kod == ner.Hetnap)
                        .Select(kt => kt.Nev).FirstOrDefault();
                }
                else
                {
                    nev = prgvar.RovidNapnevek.Cast<KodTablaClass>().Where(kt => kt.Kod != null && kt.Kod == ner.Hetnap)
                        .Select(kt => kt.Nev).FirstOrDefault();
                }
                
                // The first header line shows the date as month.day, and the third line shows the
                // day type's full or short name, following the same Rovidit switch.
                m_PdfReport.r[1].fejlecadat[k] = ner.Datum.ToString("MM.dd");
                m_PdfReport.r[1].fejlecadat2[k] = nev;
                m_PdfReport.r[1].fejlecadat3[k] = (par.Rovidit == 0) ? ner.NapTipusNev : ner.NapTipusRovidNev;
                // This is integer division of 75 across the days, so 31 days give 2 each (62 in
                // total) and 7 days give 10 each (70). Together with the name width of 20 the
                // table fills 82 or 90 of 100. With an empty list the loop body never runs, so
                // there is no division by zero.
                m_PdfReport.r[1].szelesseg[k] = 75 / napok.Count;
                m_PdfReport.r[1].igazitas[k] = 1;
                k++;
            }
        }

        /// <summary>
        /// Draws one row per employee, whose cells are filled one record at a time in list order.
        /// The records for each DolgAlkId must come together, with one record per day in the same
        /// order as napok, because each record simply fills the next cell. With
        /// par.Szervezetiegysegenkent == 1 it also starts a new page whenever SzervKod changes.
        /// Returns false with _errormess set only when pdfSave fails.
        /// </summary>
        public bool MunkaidoTervListaIr(List<MunkaidoTervListaAdat> listaadatok, List<EditableNaptarRecord> napok, ListaParameter par, ref string _errormess)
        {
            bool _bOK = true;
            _errormess = string.Empty;

            // Oldaltipus is set twice, and the value that stays is par.Fekvo.
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 2;

            m_PdfReport.Fonttipus = 1;
            m_PdfReport.Oldaltipus = par.Fekvo;

            m_PdfReport.FoFejlec.listanev = "Munkaidő beosztás";
            m_PdfReport.FoFejlec.tablak = "dolgozo,idoadat";
            // Datumtol and Datumig must both have values, because .Value throws on a null
            // nullable.
            m_PdfReport.FoFejlec.SzuroAdd(par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + par.Datumig.Value.ToString("yyyy.MM.dd"));

            m_PdfReport.r[1].fontsize = 7;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 6;
            m_PdfReport.r[1].fejlecalavonal = true;
            m_PdfReport.r[1].fejlecujoldalon = true;
            // The column count napok.Count + 2 covers index 0, the name column at 1, and the day
            // columns starting at 2.
            m_PdfReport.r[1].oszlopokszama = napok.Count + 2;
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].balmargo = 0;
            m_PdfReport.r[1].szelesseg[1] = 20;
            m_PdfReport.r[1].vanfejlec2 = true;
            m_PdfReport.r[1].vanfejlec3 = true;

            int akt_szkod = 0;
            bool elso_sor;
            int akt_dolgkod;
            bool elso_dolg;
            int icnt;

            // Seeds akt_szkod from the first record, so that record does not trigger a page break.
            // Its unit name is added to the filter before the first header is printed. With an
            // empty list nothing is added.
            if (par.Szervezetiegysegenkent == 1)
            {
                var szervezet_el = listaadatok.Cast<MunkaidoTervListaAdat>().Select(la => la).FirstOrDefault();

                if (szervezet_el != null)
                {
                    m_PdfReport.FoFejlec.SzuroAdd(szervezet_el.SzervNev);
                    akt_szkod = szervezet_el.SzervKod;
                }
            }

            // The main header has to be printed before the day header is written, and both are
            // repeated on every unit page break below.
            m_PdfReport.FoFejlecPrint(true);
            MunkaidoTervFejlecIr(napok, par);
            elso_sor = true;

            akt_dolgkod = 0;
            elso_dolg = true;
            icnt = 0;

            // icnt is the index of the cell the next record fills. It starts at 2 for each
            // employee.
            foreach (MunkaidoTervListaAdat prec in listaadatok)
            {
                // When the employee changes, the row built so far is drawn and followed by a line.
                // Then the cells are reset for the new employee.
                if (akt_dolgkod != prec.DolgAlkId)
                {
                    if (!elso_dolg)
                    {
                        m_PdfReport.TablazatSorRajzol(1, elso_sor);
                        m_PdfReport.Vonalrajzol(0, 100);
                        elso_sor = false;
                    }

                    m_PdfReport.r[1].adat[1] = prec.DolgNev;
                    // The previous employee's day values are cleared, so a day without a record
                    // stays blank instead of showing the old value.
                    for (int n = 2; n < napok.Count + 2; n++)
                        m_PdfReport.r[1].adat[n] = string.Empty;
                    akt_dolgkod = prec.DolgAlkId;
                    icnt = 2;
                    elso_dolg = false;
                }
                // This check runs after the previous employee's row has been drawn. So that row
                // lands on the old unit's page, and the new employee starts under the fresh
                // header.
                if (par.Szervezetiegysegenkent == 1)
                {
                    if (akt_szkod != prec.SzervKod)
                    {
                        m_PdfReport.FoFejlec.SzuroClear();
                        m_PdfReport.FoFejlec.SzuroAdd(par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + par.Datumig.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.FoFejlec.SzuroAdd(prec.SzervNev);
                        akt_szkod = prec.SzervKod;
                        m_PdfReport.Ujoldal();
                        m_PdfReport.FoFejlecPrint(true);
                        MunkaidoTervFejlecIr(napok, par);
                        elso_sor = true;
                    }
                }
                // Turns the plan code into the cell text. Codes 0, 11 and 12 show hours, codes 1
                // to 7 show a label, and any other code leaves the cell empty.
                string strTerv = string.Empty;
                if (par.Rovidit == 0)
                {
                    switch (prec.Tervfajta)
                    {
                        case 0:
                            // This formats to two decimals, right-aligned to width 5, so 8 gives "
                            // 8.00" and 7.5 gives " 7.50".
                            strTerv = string.Format("{0,5:0.00}", prec.Tervora);
                            break;
                        case 11:
                            // Trim removes the padding, so 8 hours gives "Kiküld 8.00".
                            strTerv = "Kiküld " + string.Format("{0,5:0.00}", prec.Tervora).Trim();
                            break;
                        case 12:
                            strTerv = "Home " + string.Format("{0,5:0.00}", prec.Tervora).Trim();
                            break;
                        case 1:
                            strTerv = "Pihenőnap";
                            break;
                        case 2:
                            strTerv = "Szabadnap";
                            break;
                        case 3:
                            strTerv = "Ünnep";
                            break;
                        case 4:
                            strTerv = "Szabadság";
                            break;
                        case 5:
                            strTerv = "Fiz.Táv.";
                            break;
                        case 6:
                            strTerv = "Kiesőidő";
                            break;
                        case 7:
                            strTerv = "Nem dolg.";
                            break;
                    }
                }
                else
                {
                    // The short form uses the same codes. Here the hour codes join their prefix
                    // with no space, for example "KK8.00".
                    switch (prec.Tervfajta)
                    {
                        case 0:
                            strTerv = string.Format("{0,5:0.00}", prec.Tervora);
                            break;
                        case 11:
                            strTerv = "KK" + string.Format("{0,5:0.00}", prec.Tervora).Trim();
                            break;
                        case 12:
                            strTerv = "HO" + string.Format("{0,5:0.00}", prec.Tervora).Trim();
                            break;
                        case 1:
                            strTerv = "P";
                            break;
                        case 2:
                            strTerv = "Szn";
                            break;
                        case 3:
                            strTerv = "Ü";
                            break;
                        case 4:
                            strTerv = "Sza";
                            break;
                        case 5:
                            strTerv = "FT.";
                            break;
                        case 6:
                            strTerv = "K";
                            break;
                        case 7:
                            strTerv = "ND";
                            break;
                    }
                }

                // No bounds check is made against napok.Count, so a missing or extra record moves
                // the rest of that employee's days to the wrong columns.
                m_PdfReport.r[1].adat[icnt] = strTerv;
                icnt++;
            }
            // Draws the last employee's row, which no later change of employee would flush.
            // Nothing is drawn for an empty list.
            if (!elso_dolg)
            {
                m_PdfReport.TablazatSorRajzol(1, elso_sor);
                m_PdfReport.Vonalrajzol(0, 100);
            }

            // Finalise and save follow the same steps as in SzabadsagOraListaIr.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            byte[] pdfbuf = new byte[1];

            if (!m_PdfReport.pdfSave(ref pdfbuf))
            {
                _bOK = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return _bOK;
        }

        /// <summary>
        /// Fills only header texts, widths and alignment for a fixed column layout. The column
        /// count is not set here. Day columns run from 2 to 32, and summary columns 33 to 41 are
        /// always given widths. The flags decide whether columns 42 to 43, 44 to 45 and 46 to 48
        /// get a width of 2 or are set to 0.
        /// </summary>
        public void JelenletiEgyeztetoFejlecIr(List<EditableNaptarRecord> napok, ListaParameter par, bool vanX, bool VanKikuld, bool VanHomeOffice)
        {
            m_PdfReport.r[1].fejlecadat[1] = "Név";
            m_PdfReport.r[1].fejlecadat2[1] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[1] = string.Empty;
            int k = 2;

            foreach (EditableNaptarRecord ner in napok)
            {
                string nev = string.Empty;
                
                // Short day names are used regardless of par.Rovidit. A day with no matching entry
                // gets a null second header line.
                nev = prgvar.RovidNapnevek.Cast<KodTablaClass>().Where(kt => kt.Kod != null && kt.Kod == ner.Hetnap)
                    .Select(kt => kt.Nev).FirstOrDefault();
                
                // The first line shows only the day of the month, and the third line shows the
                // short day-type name.
                m_PdfReport.r[1].fejlecadat[k] = ner.Datum.ToString("dd");
                m_PdfReport.r[1].fejlecadat2[k] = nev;
                m_PdfReport.r[1].fejlecadat3[k] = ner.NapTipusRovidNev;
                // Each day column is 2 wide, so 31 days take up 62.
                m_PdfReport.r[1].szelesseg[k] = 2;
                m_PdfReport.r[1].igazitas[k] = 1;
                k++;
            }

            // Unused day slots up to 32 are given zero width. That way the summary columns always
            // start at 33 whatever the month's length, so a 30-day list zeroes column 32 only.
            while (k < 33)
            {
                m_PdfReport.r[1].szelesseg[k] = 0;
                k++;
            }

            // The fixed summary widths add up to 5+2+2+3+2+2+2+2+2 = 22. With 31 days that makes
            // 84, and turning on all three optional groups adds 4+4+6 for 98 in total.
            m_PdfReport.r[1].szelesseg[33] = 5;
            m_PdfReport.r[1].igazitas[33] = 2;
            m_PdfReport.r[1].fejlecadat[33] = "Le";
            m_PdfReport.r[1].fejlecadat2[33] = "dolg";
            m_PdfReport.r[1].fejlecadat3[33] = "óra";

            m_PdfReport.r[1].szelesseg[34] = 2;
            m_PdfReport.r[1].igazitas[34] = 2;
            m_PdfReport.r[1].fejlecadat[34] = "Sz";
            m_PdfReport.r[1].fejlecadat2[34] = "nap";
            m_PdfReport.r[1].fejlecadat3[34] = string.Empty;

            m_PdfReport.r[1].szelesseg[35] = 2;
            m_PdfReport.r[1].igazitas[35] = 2;
            m_PdfReport.r[1].fejlecadat[35] = "Sza";
            m_PdfReport.r[1].fejlecadat2[35] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[35] = string.Empty;

            m_PdfReport.r[1].szelesseg[36] = 3;
            m_PdfReport.r[1].igazitas[36] = 2;
            m_PdfReport.r[1].fejlecadat[36] = "Sza";
            m_PdfReport.r[1].fejlecadat2[36] = "óra";
            m_PdfReport.r[1].fejlecadat3[36] = string.Empty;

            m_PdfReport.r[1].szelesseg[37] = 2;
            m_PdfReport.r[1].igazitas[37] = 2;
            m_PdfReport.r[1].fejlecadat[37] = "Bsz";
            m_PdfReport.r[1].fejlecadat2[37] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[37] = string.Empty;

            m_PdfReport.r[1].szelesseg[38] = 2;
            m_PdfReport.r[1].igazitas[38] = 2;
            m_PdfReport.r[1].fejlecadat[38] = "Ki";
            m_PdfReport.r[1].fejlecadat2[38] = "es";
            m_PdfReport.r[1].fejlecadat3[38] = string.Empty;

            m_PdfReport.r[1].szelesseg[39] = 2;
            m_PdfReport.r[1].igazitas[39] = 2;
            m_PdfReport.r[1].fejlecadat[39] = "Fiz";
            m_PdfReport.r[1].fejlecadat2[39] = "táv";
            m_PdfReport.r[1].fejlecadat3[39] = string.Empty;

            m_PdfReport.r[1].szelesseg[40] = 2;
            m_PdfReport.r[1].igazitas[40] = 2;
            m_PdfReport.r[1].fejlecadat[40] = "P";
            m_PdfReport.r[1].fejlecadat2[40] = "nap";
            m_PdfReport.r[1].fejlecadat3[40] = string.Empty;

            m_PdfReport.r[1].szelesseg[41] = 2;
            m_PdfReport.r[1].igazitas[41] = 2;
            m_PdfReport.r[1].fejlecadat[41] = "Ün.";
            m_PdfReport.r[1].fejlecadat2[41] = string.Empty;
            m_PdfReport.r[1].fejlecadat3[41] = string.Empty;

            // With the flag off, only the widths are set to 0. The header texts and alignment of
            // these columns are left as they were.
            if (VanKikuld)
            {
                m_PdfReport.r[1].szelesseg[42] = 2;
                m_PdfReport.r[1].igazitas[42] = 2;
                m_PdfReport.r[1].fejlecadat[42] = "Ki";
                m_PdfReport.r[1].fejlecadat2[42] = "kül";
                m_PdfReport.r[1].fejlecadat3[42] = "nap";

                m_PdfReport.r[1].szelesseg[43] = 2;
                m_PdfReport.r[1].igazitas[43] = 2;
                m_PdfReport.r[1].fejlecadat[43] = "Ki";
                m_PdfReport.r[1].fejlecadat2[43] = "kül";
                m_PdfReport.r[1].fejlecadat3[43] = "óra";
            }
            else
            {
                m_PdfReport.r[1].szelesseg[42] = 0;
                m_PdfReport.r[1].szelesseg[43] = 0;
            }

            // The same rule applies here: columns 44 and 45 get a width of 2 and their texts only
            // when VanHomeOffice is true.
            if (VanHomeOffice)
            {
                m_PdfReport.r[1].szelesseg[44] = 2;
                m_PdfReport.r[1].igazitas[44] = 2;
                m_PdfReport.r[1].fejlecadat[44] = "Home";
                m_PdfReport.r[1].fejlecadat2[44] = "off";
                m_PdfReport.r[1].fejlecadat3[44] = "nap";

                m_PdfReport.r[1].szelesseg[45] = 2;
                m_PdfReport.r[1].igazitas[45] = 2;
                m_PdfReport.r[1].fejlecadat[45] = "Home";
                m_PdfReport.r[1].fejlecadat2[45] = "off";
                m_PdfReport.r[1].fejlecadat3[45] = "óra";
            }
            else
            {
                m_PdfReport.r[1].szelesseg[44] = 0;
                m_PdfReport.r[1].szelesseg[45] = 0;
            }

            // vanX controls the three columns 46 to 48 together.
            if (vanX)
            {
                m_PdfReport.r[1].szelesseg[46] = 2;
                m_PdfReport.r[1].igazitas[46] = 2;
                m_PdfReport.r[1].fejlecadat[46] = "Isk";
                m_PdfReport.r[1].fejlecadat2[46] = string.Empty;
                m_PdfReport.r[1].fejlecadat3[46] = string.Empty;

                m_PdfReport.r[1].szelesseg[47] = 2;
                m_PdfReport.r[1].igazitas[47] = 2;
                m_PdfReport.r[1].fejlecadat[47] = "Isk";
                m_PdfReport.r[1].fejlecadat2[47] = "Sz";
                m_PdfReport.r[1].fejlecadat3[47] = string.Empty;

                m_PdfReport.r[1].szelesseg[48] = 2;
                m_PdfReport.r[1].igazitas[48] = 2;
                m_PdfReport.r[1].fejlecadat[48] = "Gy";
                m_PdfReport.r[1].fejlecadat2[48] = "Ün.";
                m_PdfReport.r[1].fejlecadat3[48] = string.Empty;
            }
            else
            {
                m_PdfReport.r[1].szelesseg[46] = 0;
                m_PdfReport.r[1].szelesseg[47] = 0;
                m_PdfReport.r[1].szelesseg[48] = 0;
            }
        }
    }
}
