/*
 * Builds a PDF card of wage garnishments (letiltás) for each employee by filling the shared
 * m_PdfReport and saving it. The method first sets up the page and seven row templates in
 * m_PdfReport.r. It then walks the input list: each new employee starts a new page with a header,
 * and each garnishment prints its data, its end or suspension lines, its breakdown rows with
 * deductions and payments made elsewhere, and the remaining amounts. Running totals live in locals
 * and are written when the employee changes and once more after the loop. Finally the report is
 * finalized and saved, and a failed save is reported through the return value and _errormess.
 */
using System.Windows;
using System.Collections.Generic;

namespace berdotnet
{
    public partial class BerPdf
    {

        /// <summary>
        /// Expects all entries of one employee to be next to each other, because a new employee is
        /// detected only by DolgKod differing from the previous entry; an empty list produces a
        /// report with no rows, which is still finalized and saved. Returns false and sets
        /// _errormess only when pdfSave fails.
        /// </summary>
        public bool LetiltasKartonIr(List<LetiltasKartonAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            bool result = true;
            // Cleared first so that a successful run leaves an empty message even if the caller
            // passed one in.
            _errormess = string.Empty;

            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 2;
            m_PdfReport.Fonttipus = 1;
            m_PdfReport.Oldaltipus = 1; // A4 álló
            m_PdfReport.FofejlecUjoldalon = true;
            m_PdfReport.FoFejlec.listanev = "Letiltás karton";
            m_PdfReport.FoFejlec.tablak = "dolgozo,dolgletilt,dolgletiltfelbont,dolglevontletilt, dolgletilttmasutt,dolgletiltszunet";

            // Slot 1 is the employee header line: name in the left half, tax ID in the right half,
            // each 50 of the 100 table width. The r[] slots are set up once here; the loop then
            // only rewrites their adat cells and fontstyle before each draw.
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 9;
            m_PdfReport.r[1].fejlecalavonal = false;
            m_PdfReport.r[1].fejlecujoldalon = false;
            m_PdfReport.r[1].oszlopokszama = 2;
            m_PdfReport.r[1].tablaszelesseg = 100.0;
            m_PdfReport.r[1].balmargo = 0.0;
            m_PdfReport.r[1].szelesseg[0] = 50.0;
            m_PdfReport.r[1].szelesseg[1] = 50.0;
            m_PdfReport.r[1].fontstyle = 2;

            // Slot 2 is the single line drawn for each garnishment, nine columns whose captions
            // are set in fejlecadat.
            m_PdfReport.r[2].fontsize = 8;
            m_PdfReport.r[2].fejfontstyle = 2;
            m_PdfReport.r[2].fejfontsize = 9;
            m_PdfReport.r[2].fejlecalavonal = false;
            m_PdfReport.r[2].fejlecujoldalon = false;
            m_PdfReport.r[2].oszlopokszama = 9;
            m_PdfReport.r[2].tablaszelesseg = 100.0;
            m_PdfReport.r[2].balmargo = 0.0;
            m_PdfReport.r[2].szelesseg[0] = 20.0;
            m_PdfReport.r[2].szelesseg[1] = 20.0;
            m_PdfReport.r[2].szelesseg[2] = 20.0;
            m_PdfReport.r[2].szelesseg[3] = 10.0;
            m_PdfReport.r[2].szelesseg[4] = 10.0;
            m_PdfReport.r[2].szelesseg[5] = 5.0;
            m_PdfReport.r[2].szelesseg[6] = 5.0;
            m_PdfReport.r[2].szelesseg[7] = 5.0;
            m_PdfReport.r[2].szelesseg[8] = 5.0;
            m_PdfReport.r[2].fejlecadat[0] = "letiltás megnevezése";
            m_PdfReport.r[2].fejlecadat[1] = "típusa";
            m_PdfReport.r[2].fejlecadat[2] = "végrehajtást kérő";
            m_PdfReport.r[2].fejlecadat[3] = "beérkezés dat.";
            m_PdfReport.r[2].fejlecadat[4] = "határozatszám";
            m_PdfReport.r[2].fejlecadat[5] = "behajt.jut";
            m_PdfReport.r[2].fejlecadat[6] = "sorrend";
            m_PdfReport.r[2].fejlecadat[7] = "arányos";
            m_PdfReport.r[2].fejlecadat[8] = "Bírósági végzés";
            m_PdfReport.r[2].igazitas[5] = 2;  // x.XX, jobbra
            m_PdfReport.r[2].igazitas[6] = 2;  // x.XX, jobbra
            m_PdfReport.r[2].igazitas[7] = 2;  // x.XX, jobbra
            m_PdfReport.r[2].igazitas[8] = 1;

            // Slot 3 is the end-date or suspension line under a garnishment, indented with
            // balmargo 10 and three columns: label, date or date range, and note.
            m_PdfReport.r[3].fontsize = 8;
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 9;
            m_PdfReport.r[3].fejlecalavonal = false;
            m_PdfReport.r[3].fejlecujoldalon = false;
            m_PdfReport.r[3].oszlopokszama = 3;
            m_PdfReport.r[3].tablaszelesseg = 90.0;
            m_PdfReport.r[3].balmargo = 10.0;
            m_PdfReport.r[3].szelesseg[0] = 10.0;
            m_PdfReport.r[3].szelesseg[1] = 20.0;
            m_PdfReport.r[3].szelesseg[2] = 60.0;

            // Slot 4 is the line for one breakdown row: name, fixed/percent text, amount or
            // percentage with minimum, period text, main-claim text and fee text, spread over
            // eleven columns.
            m_PdfReport.r[4].fontsize = 8;
            m_PdfReport.r[4].fejfontstyle = 2;
            m_PdfReport.r[4].fejfontsize = 9;
            m_PdfReport.r[4].fejlecalavonal = false;
            m_PdfReport.r[4].fejlecujoldalon = false;
            m_PdfReport.r[4].oszlopokszama = 11;
            m_PdfReport.r[4].tablaszelesseg = 100.0;
            m_PdfReport.r[4].balmargo = 10.0;
            m_PdfReport.r[4].szelesseg[0] = 22.0;
            m_PdfReport.r[4].szelesseg[1] = 6.0;
            m_PdfReport.r[4].szelesseg[2] = 12.0;
            m_PdfReport.r[4].szelesseg[3] = 6.0;
            m_PdfReport.r[4].szelesseg[4] = 2.0;
            m_PdfReport.r[4].szelesseg[5] = 6.0;
            m_PdfReport.r[4].szelesseg[6] = 6.0;
            m_PdfReport.r[4].szelesseg[7] = 2.0;
            m_PdfReport.r[4].szelesseg[8] = 23.0;
            m_PdfReport.r[4].szelesseg[9] = 8.0;
            m_PdfReport.r[4].szelesseg[10] = 8.0;
            m_PdfReport.r[4].igazitas[3] = 2; // x.XX, jobbra
            m_PdfReport.r[4].igazitas[6] = 2; // x.XX, jobbra

            // Slot 5 lists deductions taken from wages and payments made elsewhere; column 0 holds
            // a block label that is shown only on the first row of each block.
            m_PdfReport.r[5].fontsize = 8;
            m_PdfReport.r[5].fejfontstyle = 2;
            m_PdfReport.r[5].fejfontsize = 8;
            m_PdfReport.r[5].fejlecalavonal = false;
            m_PdfReport.r[5].fejlecujoldalon = false;
            m_PdfReport.r[5].oszlopokszama = 7;
            m_PdfReport.r[5].tablaszelesseg = 100.0;
            m_PdfReport.r[5].balmargo = 30.0;
            m_PdfReport.r[5].szelesseg[0] = 20.0;
            m_PdfReport.r[5].szelesseg[1] = 6.0;
            m_PdfReport.r[5].szelesseg[2] = 10.0;
            m_PdfReport.r[5].szelesseg[3] = 10.0;
            m_PdfReport.r[5].szelesseg[4] = 10.0;
            m_PdfReport.r[5].szelesseg[5] = 10.0;
            m_PdfReport.r[5].szelesseg[6] = 34.0;
            m_PdfReport.r[5].igazitas[2] = 2; // x.XX, jobbra
            m_PdfReport.r[5].igazitas[3] = 2; // x.XX, jobbra
            m_PdfReport.r[5].igazitas[5] = 2; // x.XX, jobbra
            m_PdfReport.r[5].fejlecadat[0] = "";
            m_PdfReport.r[5].fejlecadat[1] = "dátum";
            m_PdfReport.r[5].fejlecadat[2] = "levont letiltás";
            m_PdfReport.r[5].fejlecadat[3] = "behajtási jutalék";
            m_PdfReport.r[5].fejlecadat[4] = "";
            m_PdfReport.r[5].fejlecadat[5] = "";
            m_PdfReport.r[5].fejlecadat[6] = "";
            m_PdfReport.r[5].cfontsstyle[0] = 2; // fejléc dőlt szöveg, de adat nem

            // Slot 6 shows the beneficiary and their bank account in four columns: two labels and
            // two values.
            m_PdfReport.r[6].fontsize = 8;
            m_PdfReport.r[6].fejfontstyle = 2;
            m_PdfReport.r[6].fejfontsize = 9;
            m_PdfReport.r[6].fejlecalavonal = false;
            m_PdfReport.r[6].fejlecujoldalon = false;
            m_PdfReport.r[6].oszlopokszama = 4;
            m_PdfReport.r[6].tablaszelesseg = 90.0;
            m_PdfReport.r[6].balmargo = 40.0;
            m_PdfReport.r[6].szelesseg[0] = 10.0;
            m_PdfReport.r[6].szelesseg[1] = 20.0;
            m_PdfReport.r[6].szelesseg[2] = 10.0;
            m_PdfReport.r[6].szelesseg[3] = 20.0;

            // Slot 7 is used for every total line: label, amount and a status word (suspended or
            // ended), all three right-aligned.
            m_PdfReport.r[7].fontsize = 8;
            m_PdfReport.r[7].fejfontstyle = 2;
            m_PdfReport.r[7].fejfontsize = 9;
            m_PdfReport.r[7].fejlecalavonal = false;
            m_PdfReport.r[7].fejlecujoldalon = false;
            m_PdfReport.r[7].oszlopokszama = 3;
            m_PdfReport.r[7].tablaszelesseg = 100.0;
            m_PdfReport.r[7].szelesseg[0] = 60.0;
            m_PdfReport.r[7].szelesseg[1] = 10.0;
            m_PdfReport.r[7].szelesseg[2] = 30.0;
            m_PdfReport.r[7].igazitas[0] = 2; // x.XX, jobbra
            m_PdfReport.r[7].igazitas[1] = 2; // x.XX, jobbra
            m_PdfReport.r[7].igazitas[2] = 2; // x.XX, jobbra

            // 0 means no employee seen yet, so the first entry always opens an employee unless its
            // own DolgKod is 0.
            int dolgkod = 0;

            // Employee-level state: DolgosszegFennmarad adds the garnishment totals that are not
            // ended. kellsumfennmarad records that some fixed-amount breakdown was printed.
            // kellsumsumfennmarad records that a percentage or periodic breakdown occurred, which
            // suppresses the employee total. kellsumsumszuneteltetett records that an open
            // suspension was found.
            decimal DolgosszegFennmarad = 0;
            string dolgnev = string.Empty;
            bool kellsumfennmarad = false;
            bool kellsumsumfennmarad = false;
            bool kellsumsumszuneteltetett = false;
            decimal DolgosszegSzunetelt = 0;

            foreach (var dolgletiltkartonAdat in listaadatok)
            {
                // A change of DolgKod starts a new employee; the previous employee is closed
                // first.
                if (dolgletiltkartonAdat.DolgKod != dolgkod)
                {
                    // Skipped for the very first employee because nothing has been printed yet.
                    if (dolgkod != 0)
                    {
                        // Itt most zárnunk kell az előző összeget
                        if (kellsumfennmarad && !kellsumsumfennmarad)
                        {
                            // The employee grand total appears only when at least one fixed-amount
                            // remainder was computed and no percentage or periodic breakdown
                            // occurred for this employee, because those have no fixed remainder to
                            // add.
                            m_PdfReport.r[7].fontstyle = 2; // dőlt
                            m_PdfReport.r[7].adat[0] = dolgnev + " mindösszesen fennmaradó összeg:";
                            m_PdfReport.r[7].adat[1] = DolgosszegFennmarad.ToString("#,##0");
                            m_PdfReport.r[7].adat[2] = string.Empty;
                            m_PdfReport.TablazatSorRajzol(7, false);
                            // The suspended part is listed only if some garnishment of this
                            // employee had a suspension with no end date.
                            if (kellsumsumszuneteltetett)
                            {
                                m_PdfReport.r[7].adat[0] = "Ebből szüneteltetve:";
                                m_PdfReport.r[7].adat[1] = DolgosszegSzunetelt.ToString("#,##0");
                                m_PdfReport.r[7].adat[2] = string.Empty;
                                m_PdfReport.TablazatSorRajzol(7, false);
                            }
                            m_PdfReport.Soremeles(10); // picike hely
                            m_PdfReport.Vonalrajzol(0, 100);
                        }

                        // All employee-level totals and flags are reset before the page break, so
                        // nothing carries over to the next employee.
                        DolgosszegFennmarad = 0;
                        DolgosszegSzunetelt = 0;
                        kellsumfennmarad = false;
                        kellsumsumfennmarad = false;
                        kellsumsumszuneteltetett = false;
                        m_PdfReport.Ujoldal();
                    }

                    m_PdfReport.FoFejlecPrint(true); // nem ír semmit csak beállítja, hogy kell nyomtatni
                    // Header line with the employee's name and tax ID, drawn once per employee on
                    // the new page.
                    m_PdfReport.r[1].adat[0] = "Név: " + dolgletiltkartonAdat.DolgNev; ;
                    m_PdfReport.r[1].adat[1] = "Adóazonosító: " + dolgletiltkartonAdat.DolgAdoszam;
                    m_PdfReport.TablazatSorRajzol(1, false);
                    dolgkod = dolgletiltkartonAdat.DolgKod;
                    // Kept so that the closing total line can still name this employee after the
                    // loop has moved on to the next one.
                    dolgnev = dolgletiltkartonAdat.DolgNev;
                    m_PdfReport.Vonalrajzol(0, 100);
                }
                // Status flags for this garnishment; they never both become true, because
                // suspensions are read only when there is no end date.
                bool bszuneteltetett = false;
                bool bmegszunt = false;
                m_PdfReport.r[2].adat[0] = dolgletiltkartonAdat.DolgLetiltAdat.dletilt_megnev;
                m_PdfReport.r[2].adat[1] = dolgletiltkartonAdat.Letiltnev;
                m_PdfReport.r[2].adat[2] = dolgletiltkartonAdat.DolgLetiltAdat.vegrehajtaskero;
                // Optional dates and percentages become empty cells instead of text; dates are
                // printed as yyyy.MM.dd.
                if (dolgletiltkartonAdat.DolgLetiltAdat.dletilt_beerk.HasValue)
                {
                    m_PdfReport.r[2].adat[3] = dolgletiltkartonAdat.DolgLetiltAdat.dletilt_beerk.Value.ToString("yyyy.MM.dd");
                }
                else
                {
                    m_PdfReport.r[2].adat[3] = string.Empty;
                }
                m_PdfReport.r[2].adat[4] = dolgletiltkartonAdat.DolgLetiltAdat.hatarozatszam;
                if (dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.HasValue)
                {
                    // Whole-number percentage with a % sign, for example 10 becomes "10%".
                    m_PdfReport.r[2].adat[5] = dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.Value.ToString("#0") + "%";
                }
                else
                {
                    m_PdfReport.r[2].adat[5] = string.Empty;
                }
                m_PdfReport.r[2].adat[6] = dolgletiltkartonAdat.DolgLetiltAdat.dletilt_prior.ToString("#0");
                if (dolgletiltkartonAdat.DolgLetiltAdat.arany_szaz.HasValue)
                {
                    m_PdfReport.r[2].adat[7] = dolgletiltkartonAdat.DolgLetiltAdat.arany_szaz.Value.ToString("#0") + "%";
                }
                else
                {
                    m_PdfReport.r[2].adat[7] = string.Empty;
                }
                // Only the value 1 marks a court order with "X"; every other value leaves the cell
                // blank.
                if (dolgletiltkartonAdat.DolgLetiltAdat.birosagi_vegzes == 1)
                {
                    m_PdfReport.r[2].adat[8] = "X";
                }
                else
                {
                    m_PdfReport.r[2].adat[8] = string.Empty;
                }
                m_PdfReport.TablazatSorRajzol(2, true);

                // An ended garnishment prints only its end date; its suspensions are not listed
                // and it gets the "megszűnt" status.
                if (dolgletiltkartonAdat.DolgLetiltAdat.dletilt_megszun.HasValue)
                {
                    m_PdfReport.r[3].adat[0] = "Letiltás megszűnt:";
                    m_PdfReport.r[3].adat[1] = dolgletiltkartonAdat.DolgLetiltAdat.dletilt_megszun.Value.ToString("yyyy.MM.dd");
                    m_PdfReport.TablazatSorRajzol(3, false);
                    bmegszunt = true;
                }
                else
                {
                    // Only the first suspension line gets the label and the small gap before it;
                    // the following lines leave column 0 empty.
                    bool bsorkezdet = true;
                    foreach (var rekord in dolgletiltkartonAdat.Szuneteltetes)
                    {
                        if (bsorkezdet) { m_PdfReport.Soremeles(5); m_PdfReport.r[3].adat[0] = "Szüneteltetés:"; } else { m_PdfReport.r[3].adat[0] = ""; }
                        // An open suspension is printed as "start-" with nothing after the dash.
                        m_PdfReport.r[3].adat[1] = rekord.lszunet_kezd.ToString("yyyy.MM.dd") + "-" + (rekord.lszunet_veg.HasValue ? rekord.lszunet_veg.Value.ToString("yyyy.MM.dd") : "");
                        m_PdfReport.r[3].adat[2] = rekord.lszunet_megjegyzes;
                        m_PdfReport.TablazatSorRajzol(3, false);
                        bsorkezdet = false;

                        // A suspension without an end date is still running, so this garnishment
                        // counts as suspended and the employee gets the "Ebből szüneteltetve"
                        // line.
                        if (!rekord.lszunet_veg.HasValue)
                        {
                            kellsumsumszuneteltetett = true;
                            bszuneteltetett = true;
                        }
                    }
                }

                // Per-garnishment state: dolgosszeg adds up the fixed-amount remainders, kellsum
                // notes that at least one was computed, and voltbszaz notes a percentage or
                // periodic breakdown.
                bool kellsum = false;
                bool voltbszaz = false;
                decimal dolgosszeg = 0;
                foreach (var felbontAdat in dolgletiltkartonAdat.FelbontSorok)
                {
                    m_PdfReport.Soremeles(5); // picike hely
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.Soremeles(5); // picike hely
                    var dolgLetiltFelbontRecord = new EditableDolgLetiltFelbontRecord(dbclient, felbontAdat.FelbSor);
                    m_PdfReport.r[4].adat[0] = dolgLetiltFelbontRecord.FelbontNev;
                    m_PdfReport.r[4].adat[1] = dolgLetiltFelbontRecord.FixSzazalekosSzoveg;
                    // A percentage breakdown shows its percentage and minimum amount, and a fixed
                    // one shows its amount. Szazalek and MinimumOssszeg must be set in the first
                    // case and Osszeg in the second, since .Value is read without a check.
                    if (dolgLetiltFelbontRecord.Szazalekos)
                    {
                        m_PdfReport.r[4].adat[2] = "levonandó százalék:";
                        m_PdfReport.r[4].adat[3] = dolgLetiltFelbontRecord.Szazalek.Value.ToString("#0") + "%";
                        m_PdfReport.r[4].adat[4] = string.Empty;
                        m_PdfReport.r[4].adat[5] = "min összeg:";
                        m_PdfReport.r[4].adat[6] = dolgLetiltFelbontRecord.MinimumOssszeg.Value.ToString("#,##0");
                    }
                    else
                    {
                        m_PdfReport.r[4].adat[2] = "levonandó összeg:";
                        m_PdfReport.r[4].adat[3] = dolgLetiltFelbontRecord.Osszeg.Value.ToString("#,##0");
                        m_PdfReport.r[4].adat[4] = string.Empty;
                        m_PdfReport.r[4].adat[5] = string.Empty;
                        m_PdfReport.r[4].adat[6] = string.Empty;
                    }
                    m_PdfReport.r[4].adat[7] = string.Empty;
                    // For a periodic breakdown the end date is added after the period text when
                    // one is set.
                    if (dolgLetiltFelbontRecord.IdoszakosVege.HasValue)
                    {
                        m_PdfReport.r[4].adat[8] = "   " + dolgLetiltFelbontRecord.IdoszakosSzoveg
                         + "    vége: " + dolgLetiltFelbontRecord.IdoszakosVege.Value.ToString("yyyy.MM.dd");
                    }
                    else
                    {
                        m_PdfReport.r[4].adat[8] = "   " + dolgLetiltFelbontRecord.IdoszakosSzoveg;
                    }
                    m_PdfReport.r[4].adat[9] = dolgLetiltFelbontRecord.FokovetelesSzoveg;
                    m_PdfReport.r[4].adat[10] = (dolgLetiltFelbontRecord.KellBehajtasiJutalek ? "kell behajt.jut" : "nem kell behajt.jut");
                    m_PdfReport.TablazatSorRajzol(4, false);

                    m_PdfReport.r[6].adat[0] = "Kedvezményezett:";
                    m_PdfReport.r[6].adat[1] = dolgLetiltFelbontRecord.Jogosult;
                    m_PdfReport.r[6].adat[2] = "Bankszámlaszáma:";
                    m_PdfReport.r[6].adat[3] = dolgLetiltFelbontRecord.JogosultSzamlaszama;
                    m_PdfReport.TablazatSorRajzol(6, false);

                    m_PdfReport.Soremeles(5); // picike hely

                    // Per-breakdown totals of deducted amounts, collection fees and payments made
                    // elsewhere, used later for the remaining amount.
                    decimal DolgosszegLevontLetilt = 0;
                    decimal DolgosszegBehajtasiJutalek = 0,
                            DolgosszegMasuttFizetett = 0;
                    // bfirstround stays true until the first row 5 line of this breakdown is
                    // drawn, and is passed to TablazatSorRajzol for each row 5 line.
                    bool bfirstround = true;
                    m_PdfReport.r[5].adat[0] = "Bérből levonva:";
                    // Restored for every breakdown, so each breakdown starts from the same row 5
                    // captions.
                    m_PdfReport.r[5].fejlecadat[3] = "behajtási jutalék";
                    int aktuevszam = 0;
                    decimal aktuEvesszumma = 0,
                            aktuBehajtJutEvesszumma = 0;
                    foreach (var levontRekord in felbontAdat.Levontak)
                    {
                        var dolgLevontLetilt = new EditableDolgLevontLetiltRecord(dbclient, levontRekord);
                        // With ElozoOsszesitve 1, earlier years are shown as one sum line per year
                        // and only the current year is listed item by item. For example, with
                        // deductions on 2022.03 (100), 2022.07 (200) and 2023.01 (50) and current
                        // year 2023: the first record only opens 2022, the third closes it with
                        // the line "2022 | 300", and the 2023 record is printed in detail. This
                        // needs Levontak in date order, or else a year split into several runs
                        // gets several sum lines.
                        if (par.ElozoOsszesitve == 1)
                        {
                            if (aktuevszam != dolgLevontLetilt.FejDatum.Value.Year)
                            {
                                if (aktuevszam != 0)
                                {
                                    m_PdfReport.r[5].fontstyle = 0;
                                    m_PdfReport.r[5].adat[5] = string.Empty;
                                    m_PdfReport.r[5].adat[1] = aktuevszam.ToString();
                                    m_PdfReport.r[5].adat[2] = aktuEvesszumma.ToString("#,##0");
                                    m_PdfReport.r[5].adat[3] = aktuBehajtJutEvesszumma.ToString("#,##0");
                                    m_PdfReport.r[5].adat[4] = string.Empty;
                                    m_PdfReport.r[5].adat[6] = string.Empty;
                                    m_PdfReport.TablazatSorRajzol(5, bfirstround);
                                    m_PdfReport.r[5].adat[0] = string.Empty;
                                    bfirstround = false;
                                }
                                aktuevszam = dolgLevontLetilt.FejDatum.Value.Year;
                                aktuEvesszumma = 0;
                                aktuBehajtJutEvesszumma = 0;
                            }
                        }

                        // A detail line is printed for current-year deductions, or for every
                        // deduction when no yearly summary is requested. prgvar.Aktidoszak_id is
                        // compared with the calendar year here.
                        if ((dolgLevontLetilt.FejDatum.Value.Year == prgvar.Aktidoszak_id) || (par.ElozoOsszesitve == 0))
                        { 
                            m_PdfReport.r[5].fontstyle = 0;
                            m_PdfReport.r[5].adat[5] = string.Empty;
                            m_PdfReport.r[5].adat[1] = dolgLevontLetilt.FejDatum.Value.ToString("yyyy.MM.dd");
                            m_PdfReport.r[5].adat[2] = dolgLevontLetilt.LevontLetilt.Value.ToString("#,##0");
                            m_PdfReport.r[5].adat[3] = dolgLevontLetilt.BehajtasiJutalek.ToString("#,##0");
                            m_PdfReport.r[5].adat[4] = string.Empty;
                            m_PdfReport.r[5].adat[6] = string.Empty;
                            m_PdfReport.TablazatSorRajzol(5, bfirstround);
                            m_PdfReport.r[5].adat[0] = string.Empty;
                            bfirstround = false;
                        }
                        // The totals include every deduction, whether it was shown in detail or
                        // only inside a yearly sum.
                        DolgosszegLevontLetilt += dolgLevontLetilt.LevontLetilt.Value;
                        DolgosszegBehajtasiJutalek += dolgLevontLetilt.BehajtasiJutalek;
                        aktuEvesszumma += dolgLevontLetilt.LevontLetilt.Value;
                        aktuBehajtJutEvesszumma += dolgLevontLetilt.BehajtasiJutalek;
                    }
                    // Writes the sum line of the last year still open after the loop, unless that
                    // year is the current one, whose items were already listed; aktuevszam 0 means
                    // there were no deductions.
                    if (par.ElozoOsszesitve == 1)
                    {
                        if (aktuevszam != prgvar.Aktidoszak_id)
                        {
                            if (aktuevszam != 0)
                            {
                                m_PdfReport.r[5].fontstyle = 0;
                                m_PdfReport.r[5].adat[5] = string.Empty;
                                m_PdfReport.r[5].adat[1] = aktuevszam.ToString();
                                m_PdfReport.r[5].adat[2] = aktuEvesszumma.ToString("#,##0");
                                m_PdfReport.r[5].adat[3] = aktuBehajtJutEvesszumma.ToString("#,##0");
                                m_PdfReport.r[5].adat[4] = string.Empty;
                                m_PdfReport.r[5].adat[6] = string.Empty;
                                m_PdfReport.TablazatSorRajzol(5, bfirstround);
                                m_PdfReport.r[5].adat[0] = string.Empty;
                                bfirstround = false;
                            }
                        }
                    }

                    m_PdfReport.Soremeles(5); // picike hely
                    // Payments made elsewhere follow in the same row 5 layout, continuing
                    // bfirstround, with their own label on the first line.
                    m_PdfReport.r[5].adat[0] = "Másutt megfizetve:";
                    foreach (var masuttRekord in felbontAdat.MasuttFizetettek)
                    {
                        decimal DolgosszegBehajtasiJutalekMasutt = 0;
                        if (dolgLetiltFelbontRecord.KellBehajtasiJutalek)
                        {
                            // The amount paid is taken to include the collection fee on top, so
                            // the fee part is amount × bj / (100 + bj); for example 11,000 at 10%
                            // gives 1,000. bj_szaz must be set whenever the breakdown requires a
                            // fee.
                            DolgosszegBehajtasiJutalekMasutt = (masuttRekord.megfiz_osszeg.Value * dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.Value / (100M + dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.Value));
                        }
                        m_PdfReport.r[5].fontstyle = 0;
                        m_PdfReport.r[5].adat[5] = string.Empty;
                        m_PdfReport.r[5].adat[1] = masuttRekord.megfiz_datum.ToString("yyyy.MM.dd");
                        m_PdfReport.r[5].adat[2] = masuttRekord.megfiz_osszeg.Value.ToString("#,##0");
                        m_PdfReport.r[5].adat[3] = DolgosszegBehajtasiJutalekMasutt.ToString("#,##0");
                        m_PdfReport.r[5].adat[4] = string.Empty;
                        m_PdfReport.r[5].adat[6] = string.Empty;
                        DolgosszegMasuttFizetett += masuttRekord.megfiz_osszeg.Value;
                        m_PdfReport.TablazatSorRajzol(5, bfirstround);
                        m_PdfReport.r[5].adat[0] = string.Empty;
                        bfirstround = false;
                    }

                    // A remaining amount exists only for fixed, non-periodic breakdowns. The fee
                    // parts of both the deductions and the elsewhere payments are added back
                    // because they did not reduce the claim. Example: Osszeg 100,000, deducted
                    // 22,000, elsewhere 11,000, bj 10%: 100,000 − 22,000 − 11,000 + 2,000 + 1,000
                    // = 70,000.
                    if ((!dolgLetiltFelbontRecord.Szazalekos) && (!dolgLetiltFelbontRecord.Idoszakos))
                    {
                        decimal DolgosszeggFennmeradhat = 0;
                        // BJ levonása az Összesített levonottból
                        decimal DolgosszegFennmaradbjLevonva = 0;
                        if (dolgLetiltFelbontRecord.KellBehajtasiJutalek)
                        {
                            DolgosszeggFennmeradhat = (DolgosszegMasuttFizetett * dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.Value / (100M + dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.Value));
                            DolgosszegFennmaradbjLevonva = (DolgosszegLevontLetilt * dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.Value / (100M + dolgletiltkartonAdat.DolgLetiltAdat.bj_szaz.Value));
                        }
                        decimal DolgosszegFennmaradt = dolgLetiltFelbontRecord.Osszeg.Value - DolgosszegLevontLetilt
                            - DolgosszegMasuttFizetett + DolgosszegFennmaradbjLevonva + DolgosszeggFennmeradhat;
                        m_PdfReport.r[7].fontstyle = 2; // dőlt
                        m_PdfReport.r[7].adat[0] = "Fennmaradó összeg:";
                        m_PdfReport.r[7].adat[1] = DolgosszegFennmaradt.ToString("#,##0");
                        // The status column shows suspended or ended, otherwise it stays empty;
                        // the same choice is used for the garnishment total below.
                        if (bszuneteltetett)
                        {
                            m_PdfReport.r[7].adat[2] = "szüneteltetve";
                        }
                        else if (bmegszunt)
                        {
                            m_PdfReport.r[7].adat[2] = "megszűnt";
                        }
                        else
                        {
                            m_PdfReport.r[7].adat[2] = string.Empty;
                        }
                        m_PdfReport.TablazatSorRajzol(7, false);
                        dolgosszeg += DolgosszegFennmaradt;
                        if (bszuneteltetett)
                        {
                            // Suspended remainders are also collected separately for the
                            // employee's "Ebből szüneteltetve" line.
                            DolgosszegSzunetelt += DolgosszegFennmaradt;
                        }
                        kellsum = true;
                        kellsumfennmarad = true;
                    }
                    else
                    {
                        // időszakos vagy százalékos
                        voltbszaz = true;
                        // One percentage or periodic breakdown suppresses this garnishment's total
                        // and, through kellsumsumfennmarad, the employee grand total as well,
                        // until the employee changes.
                        kellsumsumfennmarad = true;
                    }
                }
                // The garnishment total is printed only when all its breakdowns had a fixed
                // remaining amount.
                if (kellsum && !voltbszaz)
                {
                    m_PdfReport.Soremeles(10);
                    m_PdfReport.Vonalrajzol(0, 100);
                    m_PdfReport.r[7].fontstyle = 2; // dőlt
                    m_PdfReport.r[7].adat[0] = dolgletiltkartonAdat.DolgLetiltAdat.dletilt_megnev + " összesen fennmaradó összeg:";
                    m_PdfReport.r[7].adat[1] = dolgosszeg.ToString("#,##0");
                    if (bszuneteltetett)
                    {
                        m_PdfReport.r[7].adat[2] = "szüneteltetve";
                    }
                    else if (bmegszunt)
                    {
                        m_PdfReport.r[7].adat[2] = "megszűnt";
                    }
                    else
                    {
                        m_PdfReport.r[7].adat[2] = string.Empty;
                    }
                    m_PdfReport.TablazatSorRajzol(7, false);
                    // An ended garnishment is shown with its total but is left out of the employee
                    // grand total.
                    if (!bmegszunt)
                    {
                        DolgosszegFennmarad += dolgosszeg;
                    }
                }
                m_PdfReport.Soremeles(10);
                m_PdfReport.Vonalrajzol(0, 100);

            }

            // Closes the last employee, which the change check inside the loop never reaches; it
            // uses the same rules as the closing block above.
            if (kellsumfennmarad && !kellsumsumfennmarad)
            {
                m_PdfReport.r[7].fontstyle = 2; // dőlt
                m_PdfReport.r[7].adat[0] = dolgnev + " mindösszesen fennmaradó összeg:";
                m_PdfReport.r[7].adat[1] = DolgosszegFennmarad.ToString("#,##0");
                m_PdfReport.r[7].adat[2] = string.Empty;
                m_PdfReport.TablazatSorRajzol(7, false);
                if (kellsumsumszuneteltetett)
                {
                    m_PdfReport.r[7].adat[0] = "Ebből szüneteltetve:";
                    m_PdfReport.r[7].adat[1] = DolgosszegSzunetelt.ToString("#,##0");
                    m_PdfReport.r[7].adat[2] = string.Empty;
                    m_PdfReport.TablazatSorRajzol(7, false);
                }
                m_PdfReport.Soremeles(10); // picike hely
                m_PdfReport.Vonalrajzol(0, 100);
            }

            // The report is finalized after all rows are drawn and before it is saved.
            m_PdfReport.Veglegesit();

            // kellsave is set before pdfSave, and a false result from pdfSave is turned into the
            // error message and a false return value.
            m_PdfReport.kellsave = true;
            var pdffile = new byte[1];
            if (!m_PdfReport.pdfSave(ref pdffile))
            {
                result = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return result;
        }
    }
}
