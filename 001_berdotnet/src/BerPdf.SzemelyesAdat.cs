/*
 * Prints a PDF report of stored personal data for a list of employees and saves it. The single
 * method first sets up the shared m_PdfReport: page options, the main header and six row layouts,
 * r[1] to r[6]. It then loops over the records. For each one it prints the header and fixed blocks
 * of personal and contact data. After that come optional sections, each filled from a dbclient
 * query keyed by the employee's DolgKod and printed only when that query returns rows. Employment
 * blocks nest further queries keyed by DolgAlkId. After the loop the report is finalised and
 * saved, and the save result becomes the return value.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Ink;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Returns the result of pdfSave and sets _errormess only when that save fails. Every
        /// layout and header field it sets lives on m_PdfReport, so the object holds whatever this
        /// method left there after it returns. Nothing here catches exceptions, so a failing
        /// database lookup or report call reaches the caller and the save step never runs.
        /// </summary>
        public bool SzemelyesAdatIr(List<EditableDolgozoRecord> listaadatok, ListaParameter par, ref string _errormess)
        {
            // Starts as true, but the save result at the end always overwrites it. No earlier step
            // reads or changes it.
            bool bRet = true;
            // Cleared up front so that a successful run always hands back an empty message,
            // whatever the caller passed in.
            _errormess = string.Empty;


            // Page options are numeric codes handed to the report as they stand. They must be set
            // before the first header is printed in the loop below.
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 2;
            m_PdfReport.Fonttipus = 1;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.FofejlecUjoldalon = true;
            m_PdfReport.FoFejlec.listanev = "Bér.Net programban nyilvántartott személyes adatok";
            // par.KeszitDat is read through .Value with no null check, so the caller must supply a
            // preparation date. It is printed in yyyy.MM.dd form, the same format used for every
            // date in this report.
            m_PdfReport.FoFejlec.datum = par.KeszitDat.Value.ToString("yyyy.MM.dd");
            m_PdfReport.FoFejlec.kelldatum = true;

            // Layout 1 is the two-pair row used most often: label, value, label, value, with
            // widths 15/35/15/35 that fill the table width of 100. The label columns get style 2
            // and the value columns style 0.
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 9;
            m_PdfReport.r[1].fejlecalavonal = false;
            m_PdfReport.r[1].fejlecujoldalon = false;
            m_PdfReport.r[1].oszlopokszama = 4;
            m_PdfReport.r[1].tablaszelesseg = 100.0;
            m_PdfReport.r[1].balmargo = 0.0;
            m_PdfReport.r[1].szelesseg[0] = 15.0;
            m_PdfReport.r[1].szelesseg[1] = 35.0;
            m_PdfReport.r[1].szelesseg[2] = 15.0;
            m_PdfReport.r[1].szelesseg[3] = 35.0;
            m_PdfReport.r[1].cfontsstyle[0] = 2;
            m_PdfReport.r[1].cfontsstyle[1] = 0;
            m_PdfReport.r[1].cfontsstyle[2] = 2;
            m_PdfReport.r[1].cfontsstyle[3] = 0;

            // Layout 2 is a single full-width column with style 3 and a slightly larger font. It
            // is used only for section titles.
            m_PdfReport.r[2].fontsize = 10;
            m_PdfReport.r[2].fejfontstyle = 2;
            m_PdfReport.r[2].fejfontsize = 9;
            m_PdfReport.r[2].fejlecalavonal = false;
            m_PdfReport.r[2].fejlecujoldalon = false;
            m_PdfReport.r[2].oszlopokszama = 1;
            m_PdfReport.r[2].tablaszelesseg = 100.0;
            m_PdfReport.r[2].balmargo = 0.0;
            m_PdfReport.r[2].szelesseg[0] = 100.0;
            m_PdfReport.r[2].cfontsstyle[0] = 3;

            // Layout 3 is a label column of 15 and a value column of 85. It is used for long
            // single values such as addresses, FEOR codes and note text.
            m_PdfReport.r[3].fontsize = 9;
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 9;
            m_PdfReport.r[3].fejlecalavonal = false;
            m_PdfReport.r[3].fejlecujoldalon = false;
            m_PdfReport.r[3].oszlopokszama = 2;
            m_PdfReport.r[3].tablaszelesseg = 100.0;
            m_PdfReport.r[3].balmargo = 0.0;
            m_PdfReport.r[3].szelesseg[0] = 15.0;
            m_PdfReport.r[3].szelesseg[1] = 85.0;
            m_PdfReport.r[3].cfontsstyle[0] = 2;
            m_PdfReport.r[3].cfontsstyle[1] = 0;

            // Layout 4 serves the qualification rows. Its widths are 18/10/30/42, which leaves the
            // long labels in column 2 the most room beside column 3.
            m_PdfReport.r[4].fontsize = 9;
            m_PdfReport.r[4].fejfontstyle = 2;
            m_PdfReport.r[4].fejfontsize = 9;
            m_PdfReport.r[4].fejlecalavonal = false;
            m_PdfReport.r[4].fejlecujoldalon = false;
            m_PdfReport.r[4].oszlopokszama = 4;
            m_PdfReport.r[4].tablaszelesseg = 100.0;
            m_PdfReport.r[4].balmargo = 0.0;
            m_PdfReport.r[4].szelesseg[0] = 18.0;
            m_PdfReport.r[4].szelesseg[1] = 10.0;
            m_PdfReport.r[4].szelesseg[2] = 30.0;
            m_PdfReport.r[4].szelesseg[3] = 42.0;
            m_PdfReport.r[4].cfontsstyle[0] = 2;
            m_PdfReport.r[4].cfontsstyle[1] = 0;
            m_PdfReport.r[4].cfontsstyle[2] = 2;
            m_PdfReport.r[4].cfontsstyle[3] = 0;

            // Layout 5 serves the primary-producer rows. Its first label column is widened to 30
            // for labels like the family farm registry number.
            m_PdfReport.r[5].fontsize = 9;
            m_PdfReport.r[5].fejfontstyle = 2;
            m_PdfReport.r[5].fejfontsize = 9;
            m_PdfReport.r[5].fejlecalavonal = false;
            m_PdfReport.r[5].fejlecujoldalon = false;
            m_PdfReport.r[5].oszlopokszama = 4;
            m_PdfReport.r[5].tablaszelesseg = 100.0;
            m_PdfReport.r[5].balmargo = 0.0;
            m_PdfReport.r[5].szelesseg[0] = 30.0;
            m_PdfReport.r[5].szelesseg[1] = 20.0;
            m_PdfReport.r[5].szelesseg[2] = 15.0;
            m_PdfReport.r[5].szelesseg[3] = 35.0;
            m_PdfReport.r[5].cfontsstyle[0] = 2;
            m_PdfReport.r[5].cfontsstyle[1] = 0;
            m_PdfReport.r[5].cfontsstyle[2] = 2;
            m_PdfReport.r[5].cfontsstyle[3] = 0;

            // Layout 6 puts a start date, a type and a wage on one row with six columns. Its
            // widths add up to 63 of the table width of 100.
            m_PdfReport.r[6].fontsize = 9;
            m_PdfReport.r[6].fejfontstyle = 2;
            m_PdfReport.r[6].fejfontsize = 9;
            m_PdfReport.r[6].fejlecalavonal = false;
            m_PdfReport.r[6].fejlecujoldalon = false;
            m_PdfReport.r[6].oszlopokszama = 6;
            m_PdfReport.r[6].tablaszelesseg = 100.0;
            m_PdfReport.r[6].balmargo = 0.0;
            m_PdfReport.r[6].szelesseg[0] = 8.0;
            m_PdfReport.r[6].szelesseg[1] = 10.0;
            m_PdfReport.r[6].szelesseg[2] = 8.0;
            m_PdfReport.r[6].szelesseg[3] = 10.0;
            m_PdfReport.r[6].szelesseg[4] = 15.0;
            m_PdfReport.r[6].szelesseg[5] = 12.0;
            // Only the wage column, index 5, gets an alignment code here. The other columns of
            // this layout keep whatever igazitas values the report already held.
            m_PdfReport.r[6].igazitas[5] = 2;
            m_PdfReport.r[6].cfontsstyle[0] = 2;
            m_PdfReport.r[6].cfontsstyle[1] = 0;
            m_PdfReport.r[6].cfontsstyle[2] = 2;
            m_PdfReport.r[6].cfontsstyle[3] = 0;
            m_PdfReport.r[6].cfontsstyle[4] = 2;
            m_PdfReport.r[6].cfontsstyle[5] = 0;

            // Starts as true so the first employee does not trigger Ujoldal. From the second
            // record on, Ujoldal runs before the header, so each employee starts on a fresh page.
            bool ujoldal = true;
            foreach (EditableDolgozoRecord rec in listaadatok)
            {
                if (!ujoldal)
                    m_PdfReport.Ujoldal();
                // The name is stored on the header before printing. kelldolgozonev is false only
                // for this explicit FoFejlecPrint and is set back to true right after, so it is
                // true for any later header output for this record.
                m_PdfReport.FoFejlec.dolgozonev = rec.DolgozoNev;
                m_PdfReport.FoFejlec.kelldolgozonev = false;
                m_PdfReport.FoFejlecPrint(true);
                m_PdfReport.FoFejlec.kelldolgozonev = true;
                ujoldal = false;

                /* Személyes adatok */
                m_PdfReport.r[2].adat[0] = "Személyes adatok";
                // Every section heading follows the same pattern: a layout 2 title row, a
                // full-width rule from 0 to 100, then a 5-unit gap before the data rows.
                m_PdfReport.TablazatSorRajzol(2);
                m_PdfReport.Vonalrajzol(0.0, 100.0);
                m_PdfReport.Soremeles(5.0);

                // The adat arrays of each layout are reused for every row. TablazatSorRajzol draws
                // whatever they hold at that moment, so each cell must be reassigned before a
                // draw, or the previous row's text is printed again.
                m_PdfReport.r[1].adat[0] = "Dolgozó neve:";
                m_PdfReport.r[1].adat[1] = rec.DolgozoNev;
                m_PdfReport.r[1].adat[2] = "Törzsszám:";
                m_PdfReport.r[1].adat[3] = rec.Torzsszam;
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Adóazonosító jel:";
                m_PdfReport.r[1].adat[1] = rec.Adoszam;
                m_PdfReport.r[1].adat[2] = "Taj szám:";
                m_PdfReport.r[1].adat[3] = rec.Tajszam;
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Születési név:";
                m_PdfReport.r[1].adat[1] = rec.DolgozoSzuletesiNev;
                m_PdfReport.r[1].adat[2] = "Anyja neve:";
                m_PdfReport.r[1].adat[3] = rec.AnyjaNeve;
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Születési hely:";
                // The country is put in front of the place, with a comma, only when it is not
                // blank. For example, country "Ausztria" and place "Bécs" print as "Ausztria,
                // Bécs", while a blank country prints just the place.
                m_PdfReport.r[1].adat[1] = ((string.IsNullOrWhiteSpace(rec.SzulorszagNev)) ? "" : rec.SzulorszagNev + ", ") + rec.Szulhely;
                m_PdfReport.r[1].adat[2] = "Születési dátum:";
                // A missing birth date prints as an empty cell instead of throwing on .Value.
                m_PdfReport.r[1].adat[3] = ((rec.Szuldat == null) ? string.Empty : rec.Szuldat.Value.ToString("yyyy.MM.dd"));
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Állampolgárság:";
                m_PdfReport.r[1].adat[1] = rec.AllampolgNev;
                m_PdfReport.r[1].adat[2] = "Névnap:";
                m_PdfReport.r[1].adat[3] = rec.Nevnap;
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Neme:";
                m_PdfReport.r[1].adat[1] = rec.NemMegnev;
                m_PdfReport.r[1].adat[2] = "Családi állapot:";
                m_PdfReport.r[1].adat[3] = rec.CsaladiAllapotNev;
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Személyi szám:";
                m_PdfReport.r[1].adat[1] = rec.Szemelyiszam;
                m_PdfReport.r[1].adat[2] = "Szem. ig. szám:";
                m_PdfReport.r[1].adat[3] = rec.SzemigSzam;
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Útlevél szám:";
                m_PdfReport.r[1].adat[1] = rec.Utlevel;
                m_PdfReport.r[1].adat[2] = "Nyugdíj törzsszám:";
                m_PdfReport.r[1].adat[3] = rec.NyugTorzsszam;
                m_PdfReport.TablazatSorRajzol(1);

                m_PdfReport.r[1].adat[0] = "Bankszámlaszám:";
                m_PdfReport.r[1].adat[1] = rec.Bankszam;
                m_PdfReport.r[1].adat[2] = "Kedvezményezett:";
                m_PdfReport.r[1].adat[3] = rec.Kedvezmenyezett;
                m_PdfReport.TablazatSorRajzol(1);

                // Closes the personal block with a gap and a rule before the contact section
                // heading.
                m_PdfReport.Soremeles(5.0);
                m_PdfReport.Vonalrajzol(0.0, 100.0);

                /* Elérhetőségek */
                m_PdfReport.r[2].adat[0] = "Elérhetőségek";
                m_PdfReport.TablazatSorRajzol(2);
                m_PdfReport.Vonalrajzol(0.0, 100.0);
                m_PdfReport.Soremeles(5.0);

                m_PdfReport.r[3].adat[0] = "Állandó lakcím:";
                // Address values are turned into text through dbclient.CimtipusToString, for both
                // the permanent and the temporary address.
                m_PdfReport.r[3].adat[1] = dbclient.CimtipusToString(rec.Lakcim);
                m_PdfReport.TablazatSorRajzol(3);

                m_PdfReport.r[3].adat[0] = "Ideiglenes lakcím:";
                m_PdfReport.r[3].adat[1] = dbclient.CimtipusToString(rec.IdeiglenesLakcim);
                m_PdfReport.TablazatSorRajzol(3);

                m_PdfReport.r[3].adat[0] = "Email cím:";
                m_PdfReport.r[3].adat[1] = rec.Email;
                m_PdfReport.TablazatSorRajzol(3);

                m_PdfReport.r[3].adat[0] = "Telefonszám:";
                m_PdfReport.r[3].adat[1] = rec.Telefon;
                m_PdfReport.TablazatSorRajzol(3);

                // Gap after the contact rows. The optional sections below each add their own
                // leading gap and rule, and only when they print.
                m_PdfReport.Soremeles(5.0);

                // Each optional section uses this pattern: query by DolgKod and print the heading
                // and rows only when Count is above zero. An empty list prints nothing at all, not
                // even the heading.
                List<BDolgszak> lista = dbclient.GetDolgSzakkForDolg(rec.DolgKod);
                if (lista.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Szakképzettség";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (BDolgszak rs in lista)
                    {
                        // Each qualification takes two layout 4 rows. A null acquisition date
                        // prints as an empty cell.
                        m_PdfReport.r[4].adat[0] = "Megszerzés dátuma:";
                        m_PdfReport.r[4].adat[1] = (rs.dolgszak_datum == null) ? string.Empty : rs.dolgszak_datum.Value.ToString("yyyy.MM.dd");
                        m_PdfReport.r[4].adat[2] = "Végzettsége, képzettsége, szakképesítése:";
                        m_PdfReport.r[4].adat[3] = rs.vegzettseg;
                        m_PdfReport.TablazatSorRajzol(4);
                        m_PdfReport.r[4].adat[0] = "Okirat száma:";
                        m_PdfReport.r[4].adat[1] = rs.okiratsz;
                        m_PdfReport.r[4].adat[2] = "Igazoló okirat kibocsátó intézmény:";
                        m_PdfReport.r[4].adat[3] = rs.kibocsato;
                        m_PdfReport.TablazatSorRajzol(4);

                        // The gap is added after every qualification, which separates the two-row
                        // entries from one another.
                        m_PdfReport.Soremeles(5.0);
                    }
                }

                List<Hozzat> tartlista = dbclient.GetHozzatartozoForDolg(rec.DolgKod);
                if (tartlista.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Hozzátartozók";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (Hozzat hozz in tartlista)
                    {
                        // Each raw relative row is wrapped in EditableHozzatartozoRecord with
                        // dbclient. The printed values, including the type name, are read from the
                        // wrapper's properties, not from the raw row.
                        EditableHozzatartozoRecord hrecord = new EditableHozzatartozoRecord(dbclient, hozz);
                        m_PdfReport.r[1].adat[0] = "Neve:";
                        m_PdfReport.r[1].adat[1] = hrecord.HozzatNev;
                        m_PdfReport.r[1].adat[2] = "Típusa:";
                        m_PdfReport.r[1].adat[3] = hrecord.HozzatTipusNev;
                        m_PdfReport.TablazatSorRajzol(1);

                        m_PdfReport.r[1].adat[0] = "Adóazonosító jel:";
                        m_PdfReport.r[1].adat[1] = hrecord.HozzatAdosz;
                        m_PdfReport.r[1].adat[2] = "Taj szám:";
                        m_PdfReport.r[1].adat[3] = hrecord.HozzatTaj;
                        m_PdfReport.TablazatSorRajzol(1);

                        m_PdfReport.r[1].adat[0] = "Anyja neve:";
                        m_PdfReport.r[1].adat[1] = hrecord.HozzatAnyjaNeve;
                        m_PdfReport.r[1].adat[2] = "Állampolgárság:";
                        m_PdfReport.r[1].adat[3] = hrecord.HozzatAllamp;
                        m_PdfReport.TablazatSorRajzol(1);

                        m_PdfReport.r[1].adat[0] = "Születési hely:";
                        m_PdfReport.r[1].adat[1] = hrecord.HozzatSzulhely;
                        m_PdfReport.r[1].adat[2] = "Születési dátum:";
                        // A null birth date for the relative prints as an empty cell.
                        m_PdfReport.r[1].adat[3] = ((hrecord.HozzatSzuldat == null) ? string.Empty : hrecord.HozzatSzuldat.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.TablazatSorRajzol(1);

                        m_PdfReport.r[3].adat[0] = "Állandó lakcím:";
                        // The relative's addresses go through the same CimtipusToString conversion
                        // used for the employee, one address per layout 3 row.
                        m_PdfReport.r[3].adat[1] = dbclient.CimtipusToString(hrecord.HozzatCim);
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[3].adat[0] = "Ideiglenes lakcím:";
                        m_PdfReport.r[3].adat[1] = dbclient.CimtipusToString(hrecord.HozzatIdeiglenes);
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[1].adat[0] = "Gyermek után járó pótszabadság:";
                        // Each date range is built as "from - to", and either side becomes empty
                        // when its date is null. With both dates null the cell reads " - ", and
                        // with only a start date it reads "start - ".
                        m_PdfReport.r[1].adat[1] = ((hrecord.HozzatGyszabiTol == null) ? string.Empty : hrecord.HozzatGyszabiTol.Value.ToString("yyyy.MM.dd")) + " - " + ((hrecord.HozzatGyszabiIg == null) ? string.Empty : hrecord.HozzatGyszabiIg.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Adókedvezmény:";
                        m_PdfReport.r[1].adat[3] = ((hrecord.HozzatAdokedvTol == null) ? string.Empty : hrecord.HozzatAdokedvTol.Value.ToString("yyyy.MM.dd")) + " - " + ((hrecord.HozzatAdokedvIg == null) ? string.Empty : hrecord.HozzatAdokedvIg.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.TablazatSorRajzol(1);

                        // The gap after each relative separates the multi-row entries.
                        m_PdfReport.Soremeles(5.0);
                    }
                }


                // Family tax allowance rows print straight from the raw Adokedv rows, with no
                // Editable wrapper.
                List<Adokedv> lista2 = dbclient.GetAdokedvForDolg(rec.DolgKod);
                if (lista2.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Családi kedvezmény";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (Adokedv adokedv in lista2)
                    {
                        m_PdfReport.r[1].adat[0] = "Érvényesség:";
                        // The start date akedv_tol is formatted directly without a null check, so
                        // it is always printed. Only the end date can be blank, which shows an
                        // open-ended period as "start - ".
                        m_PdfReport.r[1].adat[1] = adokedv.akedv_tol.ToString("yyyy.MM.dd") + " - " + ((adokedv.akedv_ig == null) ? string.Empty : adokedv.akedv_ig.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Igénybevett összeg:";
                        // The amount is cast to double and formatted with "#,##0", which gives
                        // thousands grouping and no decimals. For example, 12345.6 prints as
                        // 12,346, with the group separator taken from the current culture. A null
                        // amount prints as an empty cell.
                        m_PdfReport.r[1].adat[3] = ((adokedv.akedv_igenybevett == null) ? string.Empty : ((double)adokedv.akedv_igenybevett.Value).ToString("#,##0"));
                        m_PdfReport.TablazatSorRajzol(1);
                    }
                    // These entries are single rows, so there is one gap after the whole list
                    // instead of one per entry.
                    m_PdfReport.Soremeles(5.0);
                }

                List<Hazkedv> lista3 = dbclient.GetHazaskedvForDolg(rec.DolgKod);
                if (lista3.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Ifjú házas kedvezmény";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (Hazkedv hazk in lista3)
                    {
                        // The spouse's name comes from the wrapper's HozzatNev property.
                        EditableHazaskedvezRecord hrecord = new EditableHazaskedvezRecord(dbclient, hazk);
                        m_PdfReport.r[1].adat[0] = "Házastárs neve:";
                        m_PdfReport.r[1].adat[1] = hrecord.HozzatNev;
                        // Columns 2 and 3 are cleared on purpose. Otherwise the labels and values
                        // left over from the previous layout 1 row would be drawn next to the
                        // spouse's name.
                        m_PdfReport.r[1].adat[2] = string.Empty;
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Érvényesség:";
                        m_PdfReport.r[1].adat[1] = hrecord.HazkedvTol.ToString("yyyy.MM.dd") + " - " + ((hrecord.HazkedvIg == null) ? string.Empty : hrecord.HazkedvIg.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Igénybevett összeg:";
                        // Uses the same double cast and "#,##0" formatting as the family allowance
                        // amount, and a null amount prints as an empty cell.
                        m_PdfReport.r[1].adat[3] = ((hrecord.HazkedvIgenybeVett == null) ? string.Empty : ((double)hrecord.HazkedvIgenybeVett.Value).ToString("#,##0"));
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.Soremeles(5.0);
                    }
                }

                List<Kedvez> lista4 = dbclient.GetKedvezForDolg(rec.DolgKod);
                if (lista4.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Kedvezményes foglalkoztatás";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    // The loop variable is named adokedv but holds Kedvez rows. It is wrapped in
                    // EditableKedvezRecord to read the type name and dates.
                    foreach (Kedvez adokedv in lista4)
                    {
                        EditableKedvezRecord krecord = new EditableKedvezRecord(dbclient, adokedv);
                        m_PdfReport.r[1].adat[0] = "Érvényesség:";
                        // The start date is always printed and a null end date leaves an open
                        // range, the same as in the other period rows.
                        m_PdfReport.r[1].adat[1] = krecord.KedvezKezddat.ToString("yyyy.MM.dd") + " - " + ((krecord.KedvezVegdat == null) ? string.Empty : krecord.KedvezVegdat.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Típusa:";
                        m_PdfReport.r[1].adat[3] = krecord.KedvezTipusNev;
                        m_PdfReport.TablazatSorRajzol(1);
                    }
                    m_PdfReport.Soremeles(5.0);
                }

                List<SulyosFogy> lista5 = dbclient.GetSulyosFogyForDolg(rec.DolgKod);
                if (lista5.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Súlyos fogyatékosság";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (SulyosFogy sulyosfogy in lista5)
                    {
                        // Each severe disability entry takes two rows: the period and cause, then
                        // the scope and the issuing body.
                        EditableSulyosFogyRecord srecord = new EditableSulyosFogyRecord(dbclient, sulyosfogy);
                        m_PdfReport.r[1].adat[0] = "Kezdete/Vége:";
                        m_PdfReport.r[1].adat[1] = srecord.SulyosFogyTol.ToString("yyyy.MM.dd") + " - " + ((srecord.SulyosFogyIg == null) ? string.Empty : srecord.SulyosFogyIg.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Oka:";
                        m_PdfReport.r[1].adat[3] = srecord.SulyosFogyOka;
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Hatálya:";
                        m_PdfReport.r[1].adat[1] = srecord.SulyosFogyIdoszakosNev;
                        m_PdfReport.r[1].adat[2] = "Igazolást kiadta:";
                        m_PdfReport.r[1].adat[3] = srecord.SulyosFogyIgazolo;
                        m_PdfReport.TablazatSorRajzol(1);

                        m_PdfReport.Soremeles(5.0);
                    }
                }

                // Unlike the other sections, this heading is drawn without the rules above and
                // below it and without the gap after the title.
                List<GyedIdo> lista6 = dbclient.GetGyedidoForDolg(rec.DolgKod);
                if (lista6.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.r[2].adat[0] = "Gyed/Gyes melletti munkavégzés";
                    m_PdfReport.TablazatSorRajzol(2);


                    // Each childcare-period entry is one layout 1 row: the period and the type
                    // name from the wrapper.
                    foreach (GyedIdo gyed in lista6)
                    {
                        EditableGyedIdoRecord grecord = new EditableGyedIdoRecord(dbclient, gyed);
                        m_PdfReport.r[1].adat[0] = "Kezdete/vége:";
                        m_PdfReport.r[1].adat[1] = grecord.GyedIdoTol.ToString("yyyy.MM.dd") + " - " + ((grecord.GyedIdoIg == null) ? string.Empty : grecord.GyedIdoIg.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Típusa:";
                        m_PdfReport.r[1].adat[3] = grecord.GyedIdoTipusNev;
                        m_PdfReport.TablazatSorRajzol(1);
                    }
                    m_PdfReport.Soremeles(5.0);
                }

                // Pension periods use layout 3, so the date range gets the wide 85 column and the
                // other layout 1 cells stay untouched.
                List<Dolgnyug> lista7 = dbclient.GetNyugdijasIdoszakokForDolg(rec.DolgKod);
                if (lista7.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Nyugdíjas adatok";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (Dolgnyug nyug in lista7)
                    {
                        EditableDolgozoNyugdijidoszakRecord nkedvez = new EditableDolgozoNyugdijidoszakRecord(dbclient, nyug);
                        m_PdfReport.r[3].adat[0] = "Nyugdíjas időszak:";
                        // The start date DnyNaptol is always printed, and a null DnyNapig leaves
                        // the range open.
                        m_PdfReport.r[3].adat[1] = nkedvez.DnyNaptol.ToString("yyyy.MM.dd") + " - " + ((nkedvez.DnyNapig == null) ? string.Empty : nkedvez.DnyNapig.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.TablazatSorRajzol(3);
                    }
                    m_PdfReport.Soremeles(5.0);
                }

                List<Nyptag> lista8 = dbclient.GetNyNyptagForDolg(rec.DolgKod);
                if (lista8.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Nyugdíjpénztár tagság adatok";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (Nyptag nyprec in lista8)
                    {
                        EditableNyugdíjPenztarTagsagRecord nyugptrec = new EditableNyugdíjPenztarTagsagRecord(dbclient, nyprec);
                        m_PdfReport.r[1].adat[0] = "Nyugdíjpénztár:";
                        m_PdfReport.r[1].adat[1] = nyugptrec.NypenztarNev;
                        m_PdfReport.r[1].adat[2] = "Tagság:";
                        // The membership period goes in the second value column, with the fund
                        // name in the first.
                        m_PdfReport.r[1].adat[3] = nyugptrec.PtagTol.ToString("yyyy.MM.dd") + " - " + ((nyugptrec.PtagIg == null) ? string.Empty : nyugptrec.PtagIg.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.TablazatSorRajzol(1);

                        m_PdfReport.r[1].adat[0] = "Pénztártag azon:";
                        m_PdfReport.r[1].adat[1] = nyugptrec.PtagAzon;
                        m_PdfReport.r[1].adat[2] = "Tagdíj kieg:";
                        // PtagKieg is cast to double and formatted with "#0.00%". The percent sign
                        // in the format multiplies the value by 100, so 0.025 prints as 2.50%,
                        // with the decimal separator taken from the current culture. A null value
                        // prints as an empty cell.
                        m_PdfReport.r[1].adat[3] = ((nyugptrec.PtagKieg == null) ? string.Empty : ((double)nyugptrec.PtagKieg.Value).ToString("#0.00%"));
                        m_PdfReport.TablazatSorRajzol(1);

                        m_PdfReport.Soremeles(5.0);
                    }
                }

                List<DolgMegj> lista9 = dbclient.GetMegjegyzesForDolg(rec.DolgKod);
                if (lista9.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Dolgozóhoz fűzött megjegyzések";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (DolgMegj dolgmeg in lista9)
                    {
                        // For notes, the date goes in the narrow label column and the note text in
                        // the wide value column. megj_datum is formatted without a null check.
                        m_PdfReport.r[3].adat[0] = dolgmeg.megj_datum.ToString("yyyy.MM.dd");
                        m_PdfReport.r[3].adat[1] = dolgmeg.megj;
                        m_PdfReport.TablazatSorRajzol(3);
                    }
                    m_PdfReport.Soremeles(5.0);
                }

                // Spoken languages print three layout 1 rows per entry, with a gap after each
                // entry.
                List<Besznyelv> lista10 = dbclient.GetBesznyelvForDolg(rec.DolgKod);
                if (lista10.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Beszélt nyelvek";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (Besznyelv nyelvvizsga in lista10)
                    {
                        EditableBesznyelvRecord nyrec = new EditableBesznyelvRecord(dbclient, nyelvvizsga);
                        m_PdfReport.r[1].adat[0] = "Beszélt nyelv:";
                        m_PdfReport.r[1].adat[1] = nyrec.BesznyelvNev;
                        m_PdfReport.r[1].adat[2] = "Nyelvvizsga helye:";
                        m_PdfReport.r[1].adat[3] = nyrec.BesznyelvHelye;
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Nyelvvizsga dátuma:";
                        // A missing exam date prints as an empty cell. The other language fields
                        // are printed as the wrapper returns them.
                        m_PdfReport.r[1].adat[1] = ((nyrec.BesznyelvDatum == null) ? string.Empty : nyrec.BesznyelvDatum.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Nyelvvizsga foka:";
                        m_PdfReport.r[1].adat[3] = nyrec.BesznyelvFokNev;
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Nyelvvizsga típusa:";
                        m_PdfReport.r[1].adat[1] = nyrec.BesznyelvTipus;
                        m_PdfReport.r[1].adat[2] = "Szakirány:";
                        m_PdfReport.r[1].adat[3] = nyrec.BesznyelvSzakirany;
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.Soremeles(5.0);
                    }
                }

                // This section depends on the record's Ostermelo flag, not on a query. All its
                // values come straight from the employee record. It adds no gap after its last
                // row.
                if (rec.Ostermelo)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Őstermelői adatok";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    // Layout 5 is used here because its wider first label column fits the longer
                    // producer labels.
                    m_PdfReport.r[5].adat[0] = "Őstermelői igazolvány szám:";
                    m_PdfReport.r[5].adat[1] = rec.OstermeloiIgazolvanySzam;
                    m_PdfReport.r[5].adat[2] = "Regisztrációs szám:";
                    m_PdfReport.r[5].adat[3] = rec.RegisztraciosSzam;
                    m_PdfReport.TablazatSorRajzol(5);
                    m_PdfReport.r[5].adat[0] = "Családi gazdaság nyilvántartási szám:";
                    m_PdfReport.r[5].adat[1] = rec.CsaladiGazdNyilvSzam;
                    m_PdfReport.r[5].adat[2] = "Járulék fizetés:";
                    m_PdfReport.r[5].adat[3] = rec.JarulekFizetesNev;
                    m_PdfReport.TablazatSorRajzol(5);

                    m_PdfReport.r[5].adat[0] = "FELIR azonosító:";
                    m_PdfReport.r[5].adat[1] = rec.FELIRAzonosito;
                    m_PdfReport.r[5].adat[2] = "NEBIH azonosító";
                    m_PdfReport.r[5].adat[3] = rec.NEBIHAzonosito;
                    m_PdfReport.TablazatSorRajzol(5);
                }

                // Garnishment entries have no gap between them. Each entry is two layout 3 rows
                // followed by two layout 1 rows.
                List<DolgLetilt> lista11 = dbclient.GetLetiltForDolg(rec.DolgKod);
                if (lista11.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Letiltások";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (DolgLetilt dletilt in lista11)
                    {
                        EditableDolgLetiltRecord drec = new EditableDolgLetiltRecord(dbclient, dletilt);
                        m_PdfReport.r[3].adat[0] = "Megnevezés:";
                        m_PdfReport.r[3].adat[1] = drec.DLetiltMegnev;
                        m_PdfReport.TablazatSorRajzol(3);
                        m_PdfReport.r[3].adat[0] = "Letiltás típusa:";
                        m_PdfReport.r[3].adat[1] = drec.LetiltTipusNev;
                        m_PdfReport.TablazatSorRajzol(3);
                        m_PdfReport.r[1].adat[0] = "Beérkezés dátuma:";
                        m_PdfReport.r[1].adat[1] = ((drec.BeerkezesDatuma == null) ? string.Empty : drec.BeerkezesDatuma.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Határozat szám:";
                        m_PdfReport.r[1].adat[3] = drec.Hatarozatszam;
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Megszűnés dátuma:";
                        m_PdfReport.r[1].adat[1] = ((drec.MegszunDat == null) ? string.Empty : drec.MegszunDat.Value.ToString("yyyy.MM.dd"));
                        // The trailing cells of this last row are cleared so the resolution-number
                        // label and value from the row above are not repeated.
                        m_PdfReport.r[1].adat[2] = string.Empty;
                        m_PdfReport.r[1].adat[3] = string.Empty;
                        m_PdfReport.TablazatSorRajzol(1);
                    }
                }

                // Employment records are fetched with a second argument of false, which is passed
                // as it stands. Each employment prints a fixed set of rows, then its own contracts
                // and wages, then a separator.
                List<Dolgalk> lista12 = dbclient.GetDolgAlkForDolg(rec.DolgKod, false);
                if (lista12.Count > 0)
                {
                    m_PdfReport.Soremeles(5.0);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.r[2].adat[0] = "Alkalmazás módok";
                    m_PdfReport.TablazatSorRajzol(2);
                    m_PdfReport.Vonalrajzol(0.0, 100.0);
                    m_PdfReport.Soremeles(5.0);

                    foreach (Dolgalk dolgAlk in lista12)
                    {
                        // Every employment-specific value printed below, including the DolgAlkId
                        // used for the nested queries, is read from this wrapper.
                        EditableDolgAlkRecord drec = new EditableDolgAlkRecord(dbclient, dolgAlk);
                        m_PdfReport.r[1].adat[0] = "Alkalmazás mód:";
                        m_PdfReport.r[1].adat[1] = drec.AlkMegnev;
                        m_PdfReport.r[1].adat[2] = "Belépés dátuma:";
                        m_PdfReport.r[1].adat[3] = ((drec.DolgAlkBelep == null) ? string.Empty : drec.DolgAlkBelep.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Szervezeti egység:";
                        m_PdfReport.r[1].adat[1] = drec.SzervNev;
                        m_PdfReport.r[1].adat[2] = "Munkaszerz. lejár:";
                        m_PdfReport.r[1].adat[3] = ((drec.HatarDatum == null) ? string.Empty : drec.HatarDatum.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Munkakör:";
                        m_PdfReport.r[1].adat[1] = drec.Munkakor;
                        m_PdfReport.r[1].adat[2] = "Heti munkaidő óra:";
                        // Weekly hours are cast to double and formatted with "##0", with no
                        // decimals. For example, 40 prints as 40 and 37.6 prints as 38. A null
                        // value prints as an empty cell.
                        m_PdfReport.r[1].adat[3] = ((drec.Hetiora == null) ? string.Empty : ((double)drec.Hetiora.Value).ToString("##0"));
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.r[1].adat[0] = "Munkaidő típus:";
                        m_PdfReport.r[1].adat[1] = drec.TeljesReszNev;
                        m_PdfReport.r[1].adat[2] = "Műszakszám:";
                        m_PdfReport.r[1].adat[3] = drec.Muszakszam;
                        m_PdfReport.TablazatSorRajzol(1);

                        // The FEOR 93 row appears only when KellFeor93 is set. The FEOR 08, trade,
                        // TEAOR, quality and legal-relationship rows always print.
                        if (drec.KellFeor93)
                        {
                            m_PdfReport.r[3].adat[0] = "FEOR 93:";
                            // Code rows join the code and the name with a space. When both are
                            // empty, the cell holds a single space.
                            m_PdfReport.r[3].adat[1] = drec.Feor93Kod + " " + drec.Feor93Nev;
                            m_PdfReport.TablazatSorRajzol(3);
                        }

                        m_PdfReport.r[3].adat[0] = "FEOR 08:";
                        m_PdfReport.r[3].adat[1] = drec.FeorKod + " " + drec.FeorNev;
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[3].adat[0] = "Szakmakód:";
                        m_PdfReport.r[3].adat[1] = drec.SzakmaKod + " " + drec.SzakmaNev;
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[3].adat[0] = "TEAOR 08:";
                        m_PdfReport.r[3].adat[1] = drec.TeaorKod + " " + drec.TeaorNev;
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[3].adat[0] = "Alkalmazás minőség:";
                        m_PdfReport.r[3].adat[1] = drec.AlkminKod + " " + drec.AlkminNev;
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[3].adat[0] = "Bizt. jogviszony:";
                        m_PdfReport.r[3].adat[1] = drec.BjogviszKod + " " + drec.BjogviszNev;
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[3].adat[0] = "Bérezés módja:";
                        m_PdfReport.r[3].adat[1] = drec.BerezNev;
                        m_PdfReport.TablazatSorRajzol(3);

                        m_PdfReport.r[1].adat[0] = "Megszűnés dátuma:";
                        // A null end date prints as an empty cell, leaving the termination cells
                        // of an active employment blank.
                        m_PdfReport.r[1].adat[1] = ((drec.DolgAlkKilep == null) ? string.Empty : drec.DolgAlkKilep.Value.ToString("yyyy.MM.dd"));
                        m_PdfReport.r[1].adat[2] = "Kilépés módja:";
                        m_PdfReport.r[1].adat[3] = drec.KilepNev;
                        m_PdfReport.TablazatSorRajzol(1);


                        // Contracts are queried by this employment's DolgAlkId. They print under
                        // the employment they belong to, and their heading appears only when rows
                        // exist.
                        List<Szerz> lista130 = dbclient.GetSzerzodesForDolgAlk(drec.DolgAlkId);
                        if (lista130.Count > 0)
                        {
                            m_PdfReport.Soremeles(5.0);
                            m_PdfReport.Vonalrajzol(0.0, 100.0);
                            m_PdfReport.r[2].adat[0] = "Szerződések";
                            m_PdfReport.TablazatSorRajzol(2);
                            m_PdfReport.Vonalrajzol(0.0, 100.0);
                            m_PdfReport.Soremeles(5.0);
                            foreach(Szerz szerz in lista130)
                            {
                                EditableSzerzRecord szerzrec = new EditableSzerzRecord(dbclient, szerz);
                                m_PdfReport.r[3].adat[0] = "Érvényesség kezdete:";
                                // SzerzDatum is formatted without a null check. Each contract
                                // takes two layout 3 rows: the start date, then the contract type.
                                m_PdfReport.r[3].adat[1] = szerzrec.SzerzDatum.ToString("yyyy.MM.dd");
                                m_PdfReport.TablazatSorRajzol(3);
                                m_PdfReport.r[3].adat[0] = "Szerződés típus:";
                                m_PdfReport.r[3].adat[1] = szerzrec.SzerztipNev;
                                m_PdfReport.TablazatSorRajzol(3);
                            }
                        }


                        // Classification wages are also queried by DolgAlkId and print as one
                        // layout 6 row per wage.
                        List<Besber> lista131 = dbclient.GetBesorolasiBerForDolgAlk(drec.DolgAlkId);
                        if (lista131.Count > 0)
                        {
                            m_PdfReport.Soremeles(5.0);
                            m_PdfReport.Vonalrajzol(0.0, 100.0);
                            m_PdfReport.r[2].adat[0] = "Besorolási bérek";
                            m_PdfReport.TablazatSorRajzol(2);
                            m_PdfReport.Vonalrajzol(0.0, 100.0);
                            m_PdfReport.Soremeles(5.0);

                            foreach (Besber bber in lista131)
                            {
                                EditableBesorolasiBerRecord brec = new EditableBesorolasiBerRecord(dbclient, bber);
                                m_PdfReport.r[6].adat[0] = "Kezdete:";
                                m_PdfReport.r[6].adat[1] = brec.Kezddat.ToString("yyyy.MM.dd");
                                m_PdfReport.r[6].adat[2] = "Típus:";
                                m_PdfReport.r[6].adat[3] = brec.TipusNev;
                                m_PdfReport.r[6].adat[4] = "Besorolási bér:";
                                // A null wage prints as an empty cell. Otherwise the value is
                                // formatted with "#,##0", giving grouped thousands and no
                                // decimals.
                                m_PdfReport.r[6].adat[5] = ((brec.Ber == null) ? string.Empty : brec.Ber.Value.ToString("#,##0"));
                                m_PdfReport.TablazatSorRajzol(6);
                            }
                        }

                        // Gap, rule, gap after each employment block, so that consecutive
                        // employments stay visibly separate even when they have no contracts or
                        // wages.
                        m_PdfReport.Soremeles(5.0);
                        m_PdfReport.Vonalrajzol(0.0, 100.0);
                        m_PdfReport.Soremeles(5.0);
                    }
                }
            }


            // Finalisation runs once, after every record has been drawn, and before the save. It
            // also runs when the input list is empty and no employee page was drawn.
            this.m_PdfReport.Veglegesit();
            this.m_PdfReport.kellsave = true;
            // mem is a one-byte buffer passed by reference to pdfSave. Its contents after the call
            // are not used here.
            byte[] mem = new byte[1];

            // The save result becomes the method's result. Only a false result sets the error
            // message, so a successful save leaves _errormess empty.
            bRet = m_PdfReport.pdfSave(ref mem);
            if (!bRet)
                _errormess = "Hiba történt a Pdf mentése közben.";

            return bRet;
        }
    }
}
