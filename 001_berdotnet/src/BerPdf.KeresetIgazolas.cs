/*
 * Builds a fillable PDF certificate of insured time and earnings for each employee in listaadatok.
 * Each employee gets one multi-section form per distinct employment link (AlkKapcs), and the whole
 * document is then framed and saved through m_PdfReport. Layout is one downward pass: each drawn
 * line lowers m_PdfReport.Position, and Ujoldal is called when Position falls below a threshold.
 * Amounts and day counts come from the expression evaluator m_KifKiert, whose interpreters are
 * built over m_BerPar, so the employee, employment and date fields of m_BerPar are set before each
 * evaluation. A failed evaluation sets _errormess and returns false at once, before anything is
 * saved. Form fields are named v1, v2 and so on from a single counter that runs across all
 * employees and forms.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Returns true only when every expression evaluated and pdfSave succeeded. par.Datumtol
        /// and par.Datumig must both have values, because their Value is read before the loop and
        /// reading Value on an empty nullable throws InvalidOperationException. An empty
        /// listaadatok draws no forms, but Keretez and pdfSave still run. _errormess is written
        /// only on a failure path.
        /// </summary>
        public bool KeresetIgazolasIr(List<EditableDolgozoRecord> listaadatok,ListaParameter par, ref string _errormess)
        {
            // result is changed only by a failed save at the end; evaluation failures do not touch
            // it and return false directly from inside the loops.
            bool result = true;
            Bceg bcegada = dbclient.GetBcegAdatForList();
            // These report-wide settings are made before any font is added or any text is drawn,
            // and they apply to every form built below.
            m_PdfReport.Oldalszamkell = false;
            m_PdfReport.PDF.SetMeasurementUnits(1); //az adatok mm-ben értendőek
            m_PdfReport.Fonttipus = 1;
            m_PdfReport.Oldaltipus1 = 0;
            // Fonts are registered with the PDF object once per call; formFont10 is the font
            // attached to each form field created below.
            int font8 = m_PdfReport.PDF.AddStandardFont(8);
            int font9 = m_PdfReport.PDF.AddStandardFont(9);
            int font10 = m_PdfReport.PDF.AddStandardFont(10);
            int formFont8 = m_PdfReport.PDF.AddFormFont(font8);
            int formFont9 = m_PdfReport.PDF.AddFormFont(font9);
            int formFont10 = m_PdfReport.PDF.AddFormFont(font10);

            // Line advance factor applied to the current text height; with a text height of 4
            // units a normal line lowers Position by 0.9 × 4 = 3.6.
            double sorvtav = 0.9;
            // Form field height factor; with a text height of 4 each single-line field is 1.1 × 4
            // = 4.4 units tall, and the remark field is five times that.
            double formvmagmod = 1.1;
            // Vertical lift for the header fields: they are placed 3 units above the current
            // Position. Fields further down use a literal 3.5 instead.
            int offsetyforminput = 3;
            // True only until the first form has been drawn. It is not reset per employee, so
            // every form after the very first one in the document begins on a new page.
            bool elsooldalbanvame = true;
            // Shared holder for each evaluated amount. It is reset to 0 before every evaluation,
            // so a result of a type other than Number or Float leaves 0, and 0 is never printed.
            decimal kifertek = 0;

            // A new evaluator is created on each call, and all three registered interpreters
            // receive the same m_BerPar. This is why the loops below change m_BerPar's fields
            // instead of passing values to Kiertekeles.
            m_KifKiert = new KifejezesKiertekeloLib.KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerOtherTokenErtelmezo(m_BerPar));
            // The period fields of m_BerPar are set before GlobalisValtozoTolt is called, with
            // Szamfejtdat taking the period end. The per-row loops later overwrite Datumtol and
            // Datumig, and section IX restores them to the full period.
            m_BerPar.KepletTipus = 1;
            m_BerPar.Datumtol = par.Datumtol.Value;
            m_BerPar.Datumig = par.Datumig.Value;
            m_BerPar.Szamfejtdat = par.Datumig.Value;
            m_BerPar.GlobalisValtozoTolt();

            KifejezesKiertekeloLib.Ertek ert;
            // Counter for form field names. It is increased after each NewFormField, and it is not
            // reset per form or per employee, so no two fields in the document get the same name.
            int kitoltormezoid = 1;
            // Receives the saved PDF bytes from pdfSave after all forms are drawn.
            byte[] pdfAdatok;

            foreach (EditableDolgozoRecord dolgadatok in listaadatok)
            {
                // The employment records of the current employee are fetched for the requested
                // period. An employee with no records yields no link keys and therefore no form.
                var listadolgalk = dbclient.GetDolgAlkForDolgNyenyi(dolgadatok.DolgKod, par.Datumtol.Value, par.Datumig.Value);
                // Each record is wrapped in an EditableDolgAlkRecord built with dbclient. The list
                // keeps the order returned by the query, and the link loop, row building and
                // minimum-code lookups all read from it.
                List<EditableDolgAlkRecord> dolgalklist = new List<EditableDolgAlkRecord>();
                foreach (Dolgalk dolg in listadolgalk)
                {
                    dolgalklist.Add(new EditableDolgAlkRecord(dbclient, dolg));
                }
                // Worked example: records (link 5, entry in February), (link 2, entry in January),
                // (link 5, entry in April) give [2, 5]. Distinct keeps the first occurrence, so a
                // later duplicate does not move a link.
                List<int> alkalmidotorendezbevonatkoz = dolgalklist.OrderBy(d => d.DolgAlkBelep).Select(d => d.AlkKapcs).Distinct().ToList(); // legkorábbi foglalkoztatás szerint rendezden
                // DolgKod is set before either reload call below, so the reload and every later
                // evaluation work on this employee.
                m_BerPar.DolgKod = dolgadatok.DolgKod;
                // FigyelembevettDatum 0 selects one reload routine and any other value selects the
                // other. The same value is later copied into VonatkozasiIdoszak for the
                // post-boundary rows.
                if (par.FigyelembevettDatum == 0)
                {
                    m_BerPar.DolgSzamsorListakhoz(); // eltérő kezdődátumok miatt újratöltöm az adatokat
                }
                else
                {
                    m_BerPar.DolgSzamsorListakhozVonatkozIdoszakAlapjan(); // eltérő kezdődátumok miatt újratöltöm az adatokat
                }
                // One-based form counter per employee, shown with osszesOldal as "k/n". An
                // employee with three links gets 1/3, 2/3 and 3/3. It counts forms, not the extra
                // physical pages that Ujoldal may add inside one form.
                int ezeroldalkell = 1;
                int osszesOldal = alkalmidotorendezbevonatkoz.Count();
                foreach (int kapcs in alkalmidotorendezbevonatkoz)
                {
                    // This takes the record with the latest DolgAlkBelep among the records of the
                    // current kapcs only. It is not null, because kapcs was taken from dolgalklist
                    // itself.
                    EditableDolgAlkRecord actdolgalk = dolgalklist.Where(da => da.AlkKapcs == kapcs).OrderByDescending(da => da.DolgAlkBelep).FirstOrDefault();
                    // Every form except the first in the whole document starts on a fresh page.
                    // The first one uses whatever page and Position m_PdfReport already has.
                    if (elsooldalbanvame==false)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    // Ügyszám és lapszám: ez mindkét oldalon egyforma: 
                    m_PdfReport.FontSelect(0, "Times New Roman", 8);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Ügyszám(hivatal tölti ki):");
                    // After each header line, Position drops by sorvtav times the text height
                    // measured after the last FontSelect, so the 12-point title lines advance
                    // further than the 8-point lines.
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 12);
                    m_PdfReport.PDF.SetTextAlign(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep, m_PdfReport.Position, "Biztosítási Idő és Kereset/Jövedelem Igazolás ");
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel, m_PdfReport.Position, "Lapszám");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 12);
                    m_PdfReport.PDF.SetTextAlign(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep, m_PdfReport.Position, (par.Ev).ToString() + ". év");

                    // The page-label field is created already filled with "k/n", unlike the other
                    // fields, which are left empty for the user.
                    int formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldValue(formid, ezeroldalkell.ToString() + "/" + osszesOldal.ToString());
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 2);
                    // The box ends at the right edge of the content area (Lapbalszel +
                    // LapSzelesseg) and is 10 units wide. It sits 3 units above Position, with a
                    // height of 1.1 text heights.
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.Lapbalszel + m_PdfReport.LapSzelesseg - 10, m_PdfReport.Position + offsetyforminput, 10, formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    // Each field creation is followed by this increment so that the next field
                    // gets the next name.
                    kitoltormezoid++;
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();

                    m_PdfReport.FontSelect(0, "Times New Roman", 8);
                    m_PdfReport.PDF.SetTextAlign(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep, m_PdfReport.Position, "(ellátás megállapításához)");
                    // Recurring section break: drop 3, draw the horizontal frame line with
                    // VizVonalKerethez, then drop one line plus 5 before the next underlined
                    // heading.
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "I. Foglalkoztató adatai");
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // "Adatlap kódja" gets an empty 50-unit field ending at the right edge, meant
                    // to be filled in the PDF viewer.
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 10, m_PdfReport.Position, "Adatlap kódja:");
                    formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 2);
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.Lapbalszel + m_PdfReport.LapSzelesseg-50, m_PdfReport.Position + offsetyforminput, 50, formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    kitoltormezoid++;

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Adószáma:");

                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    // Company values are drawn with the alignment used for right-side text, ending
                    // 10 units left of the page centre. Labels start 10 units right of the centre,
                    // which gives a two-column layout.
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep-10, m_PdfReport.Position, bcegada.ceg_adoszam);
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 10, m_PdfReport.Position, "Adóazonosító jele:");
                    // The tax number is always drawn, even when empty. The tax identifier is drawn
                    // only when ceg_adoszam is null, empty or whitespace.
                    if (string.IsNullOrWhiteSpace(bcegada.ceg_adoszam))
                    { 
                        m_PdfReport.FontSelect(0, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(2);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel-70, m_PdfReport.Position, bcegada.ceg_adojel);
                    }

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Társadalombiztosítási törzsszáma:");
                    
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep - 10, m_PdfReport.Position, bcegada.Ceg_TBTorzsszam);

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 10, m_PdfReport.Position, "Folyószámlaszáma:");
                    // "Folyószámlaszáma" gets an empty 50-unit field ending at Lapjobbszel. Here
                    // the alignment is set after the bounds, while the earlier fields set it
                    // before.
                    formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.Lapjobbszel - 50, m_PdfReport.Position + offsetyforminput, 50, formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 2);
                    kitoltormezoid++;
                   

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Neve:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, bcegada.ceg_nev);
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Székhelye: helység neve:");

                    // The company site field is parsed by CimXmlbol into an address record whose
                    // parts are drawn at fixed offsets below. The returned record is dereferenced
                    // directly, so it must not be null.
                    var cimrekordbcegadat = dbclient.CimXmlbol(bcegada.ceg_telephely);
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, cimrekordbcegadat.Telepules);

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Irányítószám:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 30, m_PdfReport.Position, cimrekordbcegadat.Irszam);

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, "Közterület neve:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 70, m_PdfReport.Position, cimrekordbcegadat.Kozterulet);

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Közterület jellege:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 42, m_PdfReport.Position, cimrekordbcegadat.KozteruletJelleg);

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, "Házszám/hrsz:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 90, m_PdfReport.Position, cimrekordbcegadat.Hazszam);

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 110, m_PdfReport.Position, "Épület:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 130, m_PdfReport.Position, cimrekordbcegadat.Epulet);

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Lépcsőház:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, cimrekordbcegadat.Lepcsohaz);

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 35, m_PdfReport.Position, "Emelet:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 50, m_PdfReport.Position, cimrekordbcegadat.Emelet);

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, "Ajtó:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 70, m_PdfReport.Position, cimrekordbcegadat.Ajto);
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);

                    // A flag value of exactly 1 puts the X after "igen"; any other value,
                    // including 0, puts it after "nem".
                    if (bcegada.Ceg_tbkifhely==1)
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Társadalom biztosítási kifizetőhely:igen X nem  ");

                    }
                    else
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Társadalom biztosítási kifizetőhely:igen  nem X");
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    // The family-support flag follows the same rule: 1 marks "igen" and any other
                    // value marks "nem". The text is drawn with the alignment set on the previous
                    // line at Lapjobbszel.
                    if (bcegada.Ceg_cstkifhely == 1)
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel, m_PdfReport.Position, "Családtámogatási kifizetőhely:igen X nem  ");

                    }
                    else
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel, m_PdfReport.Position, "Családtámogatási kifizetőhely kifizetőhely:igen  nem X");
                    }
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "II. Biztosított adatai");

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // Neme 0 puts the X after "férfi"; any other value puts it after "nő".
                    if (dolgadatok.Neme == 0)
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel+40, m_PdfReport.Position, "Neme: férfi X nő ");

                    }
                    else
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, "Neme: férfi   nő  X");
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel - 50, m_PdfReport.Position, "TAJ száma: ");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    // The TAJ number is drawn with the right-side alignment at Lapjobbszel, so it
                    // ends at the right edge.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel, m_PdfReport.Position, dolgadatok.Tajszam);

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Neve:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 10, m_PdfReport.Position, dolgadatok.DolgozoNev);
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);

                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel - 50, m_PdfReport.Position, "Állampolgársága:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    // Citizenship is shown as the code and the name joined by one space.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel, m_PdfReport.Position, dolgadatok.Allampolg + " " +dolgadatok.AllampolgNev );

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Születési neve:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 25, m_PdfReport.Position, dolgadatok.DolgozoSzuletesiNev);

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Előző neve:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // Only the label is filled; an empty string is drawn as the value.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, "");

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Anyja neve:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, dolgadatok.AnyjaNeve);

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Születési helye:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 25, m_PdfReport.Position, dolgadatok.Szulhely);

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel - 50, m_PdfReport.Position, "Születési ideje:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    // Szuldat.Value requires a birth date, because an empty value throws. The
                    // output is a four-digit year, two-digit month and two-digit day separated by
                    // dots.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapjobbszel, m_PdfReport.Position, dolgadatok.Szuldat.Value.ToString("yyyy.MM.dd"));

                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // actdolgalk is the latest record of this link. Its AlkAzon "P" selects the
                    // contract branch; any other value, or no record, selects the employment-type
                    // branch.
                    if ((actdolgalk!=null) && (actdolgalk.AlkAzon== "P"))
                    {
                        // itt a szerződés adattartalmát muszáj kiíratni
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Jogviszony minősége:");
                        // The relationship type is read for this record's Id at the period end and
                        // matched by Kod against prgvar.AtalanyadozoJarulekFizetes. When no entry
                        // matches, szoveg is null.
                        short? jogvtip = dbclient.JogviszMinTipus(actdolgalk.DolgAlkId, par.Datumig.Value);
                        string szoveg = prgvar.AtalanyadozoJarulekFizetes.Where(b => b.Kod == jogvtip).Select(b => b.Nev).FirstOrDefault();
                        m_PdfReport.FontSelect(0, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(0);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 45, m_PdfReport.Position, szoveg);
                        // The drop is based on the text's wrapped height at width 120 plus 3.
                        // Longer text therefore pushes the frame line further down.
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetWrappedTextHeight(120,szoveg) - 3;
                    }
                    else
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Alkalmazás minősége: Kód:");
                        m_PdfReport.FontSelect(0, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(0);
                        // Code and name both come from the first record of this link in
                        // dolgalklist order, which need not be actdolgalk. First cannot throw
                        // here, because kapcs was taken from dolgalklist.
                        string minkod = dolgalklist.Where(d => d.AlkKapcs == kapcs).Select(d => d.AlkminKod).First();
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 45, m_PdfReport.Position, minkod);
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(0);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 50, m_PdfReport.Position, "Megnevezés:");
                        string minnev = dolgalklist.Where(d => d.AlkKapcs == kapcs).Select(d => d.AlkminNev).First();
                        m_PdfReport.FontSelect(0, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(0);
                        // The name is wrapped into a 120-unit column starting 75 units right of
                        // the margin. The next line measures the same text at the same width, so
                        // Position clears every wrapped line.
                        m_PdfReport.PDF.DrawWrappedText(m_PdfReport.Lapbalszel + 75, m_PdfReport.Position, 120, minnev);
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetWrappedTextHeight(120, minnev) - 3;
                    }
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // Section III lists the insured periods. Its headers are always drawn, but its
                    // rows are filled only for employees whose Ostermelo is false.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "III. Biztosításban töltött idő:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, "hó nap(-tól)");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, "hó nap(-ig)");

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(1);
                    // Column headers for computed numbers are centred at three quarters of the
                    // content width, where the matching values are drawn.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "Arányos szolgálati idő naptári napjainak száma:");

                    // itt kell megvizsgálni a dátumbeli intervallumokat és visszadni egy ilyen törő nélküli végleges élettartamlistát 
                    List<EditableDolgAlkRecord> alkalmontallistabeli = dolgalklist.Where(da => da.AlkKapcs == kapcs).ToList();
                    List<KeresetIgazolasSeged> nemtorelistBA = new List<KeresetIgazolasSeged>();
                    // Row numbers run from 1 within one form, counting both parts of a split
                    // record, and are printed as "n." in front of every row of every section.
                    int betoltendosorsz = 1;
                    // Boundary date. Rows starting before it use the older pension columns and
                    // formulas, and rows starting on or after it use the _UJ formulas. A record
                    // spanning it is cut into two rows.
                    DateTime vis1ervtol = new DateTime(2020, 7, 1);
                    foreach (EditableDolgAlkRecord iterdolgalk in alkalmontallistabeli)
                    {
                        KeresetIgazolasSeged elem = new KeresetIgazolasSeged()
                        {
                            DolgKod = iterdolgalk.DolgKod,
                            DolgAlkId = iterdolgalk.DolgAlkId,
                            AlkKapcs = iterdolgalk.AlkKapcs,
                            TeaorKod = iterdolgalk.TeaorKod,
                            TeaorNev = iterdolgalk.TeaorNev,
                            FeorKod = iterdolgalk.FeorKod,
                            FeorNev = iterdolgalk.FeorNev,
                            Hetiora = iterdolgalk.Hetiora,
                            Bsorsz = betoltendosorsz,
                            TeljesResz = iterdolgalk.TeljesResz,
                        };
                        // Split rule: the record must start before vis1ervtol, end after it or
                        // have no exit date, and the requested period must start before and end
                        // after it. All comparisons are strict, so a start exactly on vis1ervtol
                        // does not split.
                        bool toroderesmegvan = false;
                        // The check uses lifted nullable comparisons. A comparison with a null
                        // operand is false, so a record without an entry date, or a par date
                        // without a value, never splits.
                        if ((iterdolgalk.DolgAlkBelep < vis1ervtol) && ((iterdolgalk.DolgAlkKilep > vis1ervtol)||(iterdolgalk.DolgAlkKilep==null)) && (par.Datumtol < vis1ervtol && par.Datumig > vis1ervtol))   
                        {
                            toroderesmegvan = true;
                        }
                        // The row start is clipped to the period start. A record with no entry
                        // date falls into the else branch, and its Value throws, so every record
                        // needs DolgAlkBelep.
                        if (iterdolgalk.DolgAlkBelep < par.Datumtol) 
                        {
                            elem.BiztKezd = par.Datumtol.Value;
                        }
                        else
                        {
                            elem.BiztKezd = iterdolgalk.DolgAlkBelep.Value;
                        }
                        // An open-ended record, or one ending after the period, ends at the period
                        // end. A split record instead ends its first part on the day before
                        // vis1ervtol.
                        if ((iterdolgalk.DolgAlkKilep == null) || (iterdolgalk.DolgAlkKilep > par.Datumig))
                        {
                            if (toroderesmegvan)
                            {
                                elem.BiztVeg = new DateTime(2020, 06, 30);
                            }
                            else
                            {
                                elem.BiztVeg = par.Datumig.Value;
                            }
                        }
                        else
                        {
                            // A record with an exit date inside the period that is also split
                            // passed the split test with an exit after vis1ervtol, so its first
                            // part also ends the day before vis1ervtol.
                            if (toroderesmegvan)
                            {
                                if(iterdolgalk.DolgAlkKilep > vis1ervtol)
                                {
                                    elem.BiztVeg = new DateTime(2020, 06, 30);
                                }
                                else
                                {
                                    elem.BiztVeg = iterdolgalk.DolgAlkKilep.Value;
                                }
                            }
                            else
                            {
                                elem.BiztVeg = iterdolgalk.DolgAlkKilep.Value;
                            }
                        }
                        // The first or only row is stored before the counter advances, so a split
                        // record's two rows get consecutive numbers.
                        nemtorelistBA.Add(elem);
                        betoltendosorsz++;
                        // Worked split: a record entering before the period and still open, in a
                        // period straddling vis1ervtol, gives row 1 from Datumtol to the day
                        // before vis1ervtol and row 2 from vis1ervtol to Datumig.
                        if (toroderesmegvan)
                        {
                            KeresetIgazolasSeged elem2 = new KeresetIgazolasSeged()
                            {
                                DolgKod = iterdolgalk.DolgKod,
                                DolgAlkId = iterdolgalk.DolgAlkId,
                                AlkKapcs = iterdolgalk.AlkKapcs,
                                TeaorKod = iterdolgalk.TeaorKod,
                                TeaorNev = iterdolgalk.TeaorNev,
                                FeorKod = iterdolgalk.FeorKod,
                                FeorNev = iterdolgalk.FeorNev,
                                Hetiora = iterdolgalk.Hetiora,
                                TeljesResz = iterdolgalk.TeljesResz,
                                Bsorsz = betoltendosorsz 
                            };
                            // The second part always starts on vis1ervtol and ends at the exit
                            // date, or at the period end if the exit is later or missing.
                            elem2.BiztKezd = vis1ervtol;
                            if ((iterdolgalk.DolgAlkKilep == null) || (iterdolgalk.DolgAlkKilep > par.Datumig))
                            {
                                elem2.BiztVeg = par.Datumig.Value;
                            }
                            else
                            {
                                elem2.BiztVeg = iterdolgalk.DolgAlkKilep.Value;
                            }
                            nemtorelistBA.Add(elem2);
                            betoltendosorsz++;

                        }
                    }
                    // Section III rows are drawn only for employees whose Ostermelo is false; for
                    // the others the table stays empty and the same rows are drawn in section VIII
                    // instead.
                    if (dolgadatok.Ostermelo==false)
                    {
                        foreach(KeresetIgazolasSeged elem in nemtorelistBA)
                        {
                            // Position is lowered before the row is drawn, and the page break is
                            // checked afterwards. A row therefore never starts below 20, and it is
                            // drawn at whatever Position Ujoldal leaves.
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(2, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(0);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel+15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                            m_PdfReport.FontSelect(0, "Times New Roman", 10);
                            // Dates are printed as month and day with no separator, so month 3 day
                            // 5 prints 0305. The year is not shown.
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, elem.BiztKezd.ToString("MMdd"));
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, elem.BiztVeg.ToString("MMdd"));
                            // The evaluator reads these three m_BerPar fields, so they are set to
                            // the row's employment and clipped dates before each formula is
                            // evaluated.
                            m_BerPar.DolgAlkId = elem.DolgAlkId;
                            m_BerPar.Datumtol = elem.BiztKezd;
                            m_BerPar.Datumig = elem.BiztVeg;

                            kifertek = 0;
                            // Two-step check: the proportional-days formula is evaluated only when
                            // Keplet_KellAranyos returns exactly 1. Any other value leaves the
                            // cell blank.
                            m_KifKiert.Kifejezes = Keplet_KellAranyos;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                // Only Number and Float results are converted to decimal. Any
                                // other result type keeps kifertek at 0, so nothing is printed.
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                // A null result means the evaluation failed. The evaluator's
                                // message is appended, and the method returns at once, so the
                                // remaining forms are not drawn and the PDF is not saved.
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek == 1)
                            {
                                kifertek = 0;
                                m_KifKiert.Kifejezes = Keplet_AranyosSzolgNap;
                                if ((ert = m_KifKiert.Kiertekeles()) != null)
                                {
                                    if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                        kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                    else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                        kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                                }
                                else
                                {
                                    _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                    return false;
                                }
                                if (kifertek != 0)
                                {
                                    m_PdfReport.PDF.SetTextAlign(1);
                                    // The "#,#0" format groups thousands and rounds away
                                    // fractions, so 1234.6 prints as 1,235 when the current
                                    // culture uses a comma as group separator.
                                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, kifertek.ToString("#,#0"));
                                }
                            }
                        }
                    }
                    // The pre-boundary pension headers appear only when the period starts before
                    // vis1ervtol. Their rows come from the loop below, which keeps only rows
                    // starting before it.
                    if (par.Datumtol < vis1ervtol)
                    {
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 2;
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(2);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, "Nyugdíjjárulék-köteles");
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(1);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "Nyugdíjjárulék összege");
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(2);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 55, m_PdfReport.Position, "jövedelem összege:");
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(2);
                        m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 30, m_PdfReport.Position, "Levont:");
                        m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 70, m_PdfReport.Position, "Befizetett:");
                    }
                    if (dolgadatok.Ostermelo == false)
                    {
                        foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                        {
                            // Rows starting on or after vis1ervtol belong to the next block and
                            // are skipped here.
                            if (elem.BiztKezd >= vis1ervtol)
                            {
                                // nem szabad oda írni
                                continue;
                            }
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(2, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(0);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                            m_PdfReport.FontSelect(0, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(2);
                            m_BerPar.DolgAlkId = elem.DolgAlkId;
                            m_BerPar.Datumtol = elem.BiztKezd;
                            m_BerPar.Datumig = elem.BiztVeg;
                            kifertek = 0;
                            // Each pre-boundary row gets three evaluations with the same m_BerPar
                            // settings: income, deducted amount and paid amount. Each non-zero
                            // value is written at its column's x position.
                            m_KifKiert.Kifejezes = Keplet_Jovedelem;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                            m_KifKiert.Kifejezes = Keplet_Levont;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 30, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                            m_KifKiert.Kifejezes = Keplet_Befizetett;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 70, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                        }
                    }
                    // The post-boundary contribution headers appear only when the period ends
                    // after vis1ervtol. Rows starting exactly on vis1ervtol are drawn by the loop
                    // below even when this header is not.
                    if (par.Datumig > vis1ervtol)
                    {
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 2;
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(2);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, "Társadalombizt.járulék köteles");
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(1);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "TB-bizt.járulék");
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(2);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 55, m_PdfReport.Position, "jövedelem összege:");

                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(2);
                        m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 30, m_PdfReport.Position, "Levont:");
                        m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 70, m_PdfReport.Position, "Befizetett:");
                    }
                    if (dolgadatok.Ostermelo == false)
                    {
                        foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                        {
                            // Rows starting before vis1ervtol were already written in the
                            // pre-boundary block and are skipped here.
                            if (elem.BiztKezd < vis1ervtol)
                            {
                                // nem szabad oda írni
                                continue;
                            }
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(2, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(0);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                            m_PdfReport.FontSelect(0, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(2);
                            m_BerPar.DolgAlkId = elem.DolgAlkId;
                            m_BerPar.Datumtol = elem.BiztKezd;
                            m_BerPar.Datumig = elem.BiztVeg;
                            // VonatkozasiIdoszak is set only in this loop and is not reset later
                            // in this method, so every evaluation after the first post-boundary
                            // row runs with it set.
                            m_BerPar.VonatkozasiIdoszak = par.FigyelembevettDatum;
                            kifertek = 0;
                            // The _UJ formulas replace the pre-boundary ones for rows on or after
                            // vis1ervtol, in the same order: income, deducted amount, paid amount.
                            m_KifKiert.Kifejezes = Keplet_Jovedelem_UJ;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                            m_KifKiert.Kifejezes = Keplet_Levont_UJ;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 30, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                            m_KifKiert.Kifejezes = Keplet_Befizetett_UJ;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 70, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                        }
                    }
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // Section IV lists absence periods for every row, whatever the Ostermelo flag.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "IV. Biztosítás szüneteltetése, munkabérrel ellátatlanság ideje, kódja, jogcíme:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, "hó nap(-tól)");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, "hó nap(-ig)");
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 70, m_PdfReport.Position, "Kód:");
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 90, m_PdfReport.Position, "Jogcíme(rövidített megnevezése):");

                    foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                    {
                        // A database query runs for each row and returns the absences within that
                        // row's clipped dates. Each absence prints one line under the row's
                        // number; a row with none adds no line.
                        List<KiesoIdoAdat> kiesoidoseg = dbclient.IdoadatToKiesoIdoListForDolgalk(elem.DolgAlkId, elem.BiztKezd, elem.BiztVeg);
                        foreach(KiesoIdoAdat ki in kiesoidoseg)
                        {
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(2, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(0);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                            m_PdfReport.FontSelect(0, "Times New Roman", 10);
                            // Absence dates use a dot between month and day, so month 3 day 5
                            // prints 03.05, unlike the 0305 form used in the other sections.
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, ki.KiesTol.ToString("MM.dd"));
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, ki.KiesIg.ToString("MM.dd"));
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 70, m_PdfReport.Position, ki.IdoKod);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 90, m_PdfReport.Position, ki.IdoMegnev);
                        }
                    }
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    // Before a section heading, the page break threshold is 40 rather than the 20
                    // used for rows, so a heading moves to a new page while there is still room
                    // for a few rows.
                    if (m_PdfReport.Position < 40)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "V. Munkakör, foglalkozás, főtevékenység:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // Section V shows one line per row with the occupation or activity code, the
                    // dates and the name.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 10, m_PdfReport.Position, "FEOR/TEÁOR");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, "hó nap(-tól)");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, "hó nap(-ig)");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 80, m_PdfReport.Position, "Megnevezés");


                    foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                    {
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                        if (m_PdfReport.Position < 20)
                        {
                            m_PdfReport.Ujoldal();
                        }
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(0);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                        m_PdfReport.FontSelect(0, "Times New Roman", 10);
                        // For company type 1 or 2, or for an Ostermelo employee, the TEÁOR
                        // activity code and name are shown; otherwise the FEOR occupation code and
                        // name. The same condition is used at 823, so code and name always match.
                        if (bcegada.ceg_tipus == 1 || bcegada.ceg_tipus == 2 || dolgadatok.Ostermelo == true)
                        {
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, elem.TeaorKod);
                        }
                        else
                        {
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, elem.FeorKod);
                        }
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, elem.BiztKezd.ToString("MMdd"));
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, elem.BiztVeg.ToString("MMdd"));
                        if (bcegada.ceg_tipus == 1 || bcegada.ceg_tipus == 2 || dolgadatok.Ostermelo == true)
                        {
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 80, m_PdfReport.Position, elem.TeaorNev);
                        }
                        else
                        {
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 80, m_PdfReport.Position, elem.FeorNev);
                        }
                    }
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    if (m_PdfReport.Position < 40)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "VI. Munkaidő (óra)");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, "Heti teljes:");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 50, m_PdfReport.Position, "Heti rész:");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 80, m_PdfReport.Position, "hó nap(-tól)");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 100, m_PdfReport.Position, "hó nap(-ig)");
                    // Section VI shows the weekly hours of each row in one of two columns.
                    foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                    {
                        m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                        if (m_PdfReport.Position < 20)
                        {
                            m_PdfReport.Ujoldal();
                        }
                        m_PdfReport.FontSelect(2, "Times New Roman", 10);
                        m_PdfReport.PDF.SetTextAlign(0);
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                        m_PdfReport.FontSelect(0, "Times New Roman", 10);
                        // TeljesResz 0 writes Hetiora under "Heti teljes" at offset 20. Any other
                        // value writes it under "Heti rész" at offset 50, leaving the other column
                        // blank.
                        if (elem.TeljesResz == 0)
                        {
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, elem.Hetiora.ToString());
                        }
                        else
                        {
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 50, m_PdfReport.Position, elem.Hetiora.ToString());
                        }
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 80, m_PdfReport.Position, elem.BiztKezd.ToString("MMdd"));
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 100, m_PdfReport.Position, elem.BiztVeg.ToString("MMdd"));
                    }
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    if (m_PdfReport.Position < 40)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    // Section VII has no computed data, only an empty "Munkaóra" field to fill in
                    // by hand.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "VII. Egészségügyi dolgozók heti 48 órát meghaladó önként vállalt többletmunkavégzésének ideje");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 10, m_PdfReport.Position, "Munkaóra:");
                    formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    // The field starts 27 units right of the page centre, is 20 wide, sits 3.5
                    // above Position, and is 1.1 text heights tall.
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.LapKozep + 27, m_PdfReport.Position + 3.5, 20, formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 0);
                    kitoltormezoid++;
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    if (m_PdfReport.Position < 40)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    // Section VIII repeats the section III layout for Ostermelo employees. Its
                    // headers are drawn for everyone, but its rows only when Ostermelo is true.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "VIII. Mezőgazdsasági őstermelő járulékfizetése");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Biztosításban töltött idő:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, "hó nap(-tól)");
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, "hó nap(-ig)");

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "Arányos szolgálati idő naptári napjainak száma:");
                    // The same two-step proportional-days rule as in section III applies here, but
                    // the row number is not printed in this table.
                    if (dolgadatok.Ostermelo)
                    {
                        foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                        {
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(0, "Times New Roman", 10);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 20, m_PdfReport.Position, elem.BiztKezd.ToString("MMdd"));
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 40, m_PdfReport.Position, elem.BiztVeg.ToString("MMdd"));
                            m_BerPar.DolgAlkId = elem.DolgAlkId;
                            m_BerPar.Datumtol = elem.BiztKezd;
                            m_BerPar.Datumig = elem.BiztVeg;
                            kifertek = 0;
                            m_KifKiert.Kifejezes = Keplet_KellAranyos;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek == 1)
                            {
                                kifertek = 0;
                                m_KifKiert.Kifejezes = Keplet_AranyosSzolgNap;
                                if ((ert = m_KifKiert.Kiertekeles()) != null)
                                {
                                    if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                        kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                    else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                        kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                                }
                                else
                                {
                                    _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                    return false;
                                }
                                if (kifertek != 0)
                                {
                                    m_PdfReport.PDF.SetTextAlign(1);
                                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, kifertek.ToString("#,#0"));
                                }
                            }
                        }
                    }
                    // Here the drop is one line plus 3, and the break threshold is 40, before the
                    // "A)" contribution block.
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight()-3;
                    if (m_PdfReport.Position < 40)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.SetTextAlign(0);
                    // The "A)" block headers are drawn for every employee. Its rows are filled
                    // only for Ostermelo employees, using the _Ostermelo formulas for income,
                    // established amount and paid amount.
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep, m_PdfReport.Position, "A)");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 2;
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, "Nyugdíjjárulék-köteles");
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "Nyugdíjjárulék összege");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 55, m_PdfReport.Position, "jövedelem összege:");
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 30, m_PdfReport.Position, "Megállapított:");
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 70, m_PdfReport.Position, "Befizetett:");

                    if (dolgadatok.Ostermelo == true)
                    {
                        foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                        {
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(0, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(2);
                            // As in the other tables, the row's employment and clipped dates are
                            // set on m_BerPar before the three formulas are evaluated.
                            m_BerPar.DolgAlkId = elem.DolgAlkId;
                            m_BerPar.Datumtol = elem.BiztKezd;
                            m_BerPar.Datumig = elem.BiztVeg;

                            kifertek = 0;
                            m_KifKiert.Kifejezes = Keplet_Jovedelem_Ostermelo;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                            m_KifKiert.Kifejezes = Keplet_Levont_Ostermelo;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 30, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                            m_KifKiert.Kifejezes = Keplet_Befizetett_Ostermelo;
                            kifertek = 0;
                            if ((ert = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                    kifertek = Convert.ToDecimal(ert.EgeszErtek);
                                else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                    kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                            }
                            else
                            {
                                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                                return false;
                            }
                            if (kifertek != 0)
                            {
                                m_PdfReport.PDF.SetTextAlign(2);
                                m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 70, m_PdfReport.Position, kifertek.ToString("#,#0"));
                            }
                        }
                    }
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    if (m_PdfReport.Position < 40)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    // Section IX is evaluated once per form, not per row.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "IX. Egyszerűsített közteherviselési hozzájárulásra(ekho) vonatkozó adatok:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 2;
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, "15 %-os ekho alapja:");
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "15%-os ekho összege:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(2);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    // DolgAlkId is set to 0 and the dates are reset to the full requested period
                    // before the three ekho formulas run, replacing the per-row values left by the
                    // earlier loops.
                    m_BerPar.DolgAlkId = 0;
                    m_BerPar.Datumtol = par.Datumtol.Value;
                    m_BerPar.Datumig = par.Datumig.Value;
                    kifertek = 0;
                    m_KifKiert.Kifejezes = Keplet_Alap_Ekho;
                    kifertek = 0;
                    if ((ert = m_KifKiert.Kiertekeles()) != null)
                    {
                        if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                            kifertek = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                            kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    else
                    {
                        _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                        return false;
                    }
                    if (kifertek != 0)
                    {
                        // The base is drawn with the alignment set at 1095. The computed and paid
                        // values below are drawn with the alignment set just before each of them.
                        m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 60, m_PdfReport.Position, kifertek.ToString("#,#0"));
                    }

                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep, m_PdfReport.Position, "Számított:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    kifertek = 0;
                    m_KifKiert.Kifejezes = Keplet_Szamitott_Ekho;
                    kifertek = 0;
                    if ((ert = m_KifKiert.Kiertekeles()) != null)
                    {
                        if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                            kifertek = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                            kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    else
                    {
                        _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                        return false;
                    }
                    if (kifertek != 0)
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 20, m_PdfReport.Position, kifertek.ToString("#,#0"));
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 50, m_PdfReport.Position, "Befizetett:");
                    m_PdfReport.FontSelect(0, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    kifertek = 0;
                    m_KifKiert.Kifejezes = Keplet_Befizetett_Ekho;
                    kifertek = 0;
                    if ((ert = m_KifKiert.Kiertekeles()) != null)
                    {
                        if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                            kifertek = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                            kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    else
                    {
                        _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                        return false;
                    }
                    if (kifertek != 0)
                    {
                        m_PdfReport.PDF.DrawText(m_PdfReport.LapKozep + 70, m_PdfReport.Position, kifertek.ToString("#,#0"));
                    }
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    if (m_PdfReport.Position < 40)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    // Section X lists service-charge amounts per row, then a pension amount per
                    // row, then two empty fields.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "X.Felszolgálási díjra és borravalóra vonatkozó adatok:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Felszolgálási díj összege:");

                    // Each row is evaluated, but only rows with a non-zero amount get a line and
                    // lower Position. If every row is zero, only the label appears.
                    foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                    {
                        m_BerPar.DolgAlkId = elem.DolgAlkId;
                        m_BerPar.Datumtol = elem.BiztKezd;
                        m_BerPar.Datumig = elem.BiztVeg;
                        kifertek = 0;
                        m_KifKiert.Kifejezes = Keplet_FelszolgalasiDij;
                        kifertek = 0;
                        if ((ert = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                kifertek = Convert.ToDecimal(ert.EgeszErtek);
                            else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                        }
                        else
                        {
                            _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                            return false;
                        }
                        if (kifertek != 0)
                        {
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(2, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(0);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                            m_PdfReport.FontSelect(0,"Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(2);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 70, m_PdfReport.Position, kifertek.ToString("#,#0"));
                        }
                    }
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "15%-os mértékű nyugdíjjárulék befizetett összege:");
                    foreach (KeresetIgazolasSeged elem in nemtorelistBA)
                    {
                        m_BerPar.DolgAlkId = elem.DolgAlkId;
                        m_BerPar.Datumtol = elem.BiztKezd;
                        m_BerPar.Datumig = elem.BiztVeg;
                        kifertek = 0;
                        // The pension formula is chosen per row by its start date: rows before
                        // vis1ervtol use Keplet_FelszolgalasNyjar, the others use the _UJ formula.
                        if (elem.BiztKezd < vis1ervtol)
                        {
                            m_KifKiert.Kifejezes = Keplet_FelszolgalasNyjar;
                        }
                        else
                        {
                            m_KifKiert.Kifejezes = Keplet_FelszolgalasNyjar_UJ;
                        }
                        kifertek = 0;
                        if ((ert = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Number)
                                kifertek = Convert.ToDecimal(ert.EgeszErtek);
                            else if (ert.ErtekTipus == KifejezesKiertekeloLib.TokenTypes.Float)
                                kifertek = Convert.ToDecimal(ert.LebegopontosErtek);
                        }
                        else
                        {
                            _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;
                            return false;
                        }
                        if (kifertek != 0)
                        {
                            m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                            if (m_PdfReport.Position < 20)
                            {
                                m_PdfReport.Ujoldal();
                            }
                            m_PdfReport.FontSelect(2, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(0);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 15, m_PdfReport.Position, elem.Bsorsz.ToString() + ".");
                            m_PdfReport.FontSelect(0, "Times New Roman", 10);
                            m_PdfReport.PDF.SetTextAlign(2);
                            m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 70, m_PdfReport.Position, kifertek.ToString("#,#0"));
                        }
                    }
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Borravaló összege:");
                    // The tip amount is not computed; an empty 25-unit field starting 45 units
                    // right of the margin is left for manual entry.
                    formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    m_PdfReport.PDF.SetFormFieldTextFlags(formid, 0, 0, 0, 0, 1);
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.Lapbalszel + 45, m_PdfReport.Position + 3.5, 25, formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 2);
                    kitoltormezoid++;
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "15%-os mértékű nyugdíjjárulék befizetett összege:");
                    // A second empty pension field follows, 22 units wide, starting 78 units right
                    // of the margin, with the same text flags as the tip field.
                    formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    m_PdfReport.PDF.SetFormFieldTextFlags(formid, 0, 0, 0, 0, 1);
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.Lapbalszel + 78, m_PdfReport.Position + 3.5, 22, formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 2);
                    kitoltormezoid++;
                    m_PdfReport.Position = m_PdfReport.Position - 3;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight() - 5;
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(1);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "XI. Megjegyzés:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    // The remark field spans the full content width and is five field heights
                    // tall. It is placed at Position itself, without the 3.5 lift used for
                    // single-line fields.
                    formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    m_PdfReport.PDF.SetFormFieldTextFlags(formid, 1, 0, 0, 0, 1);
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.Lapbalszel, m_PdfReport.Position, m_PdfReport.LapSzelesseg, 5 * formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 0);
                    kitoltormezoid++;
                    // Position drops by one line, plus the field's height, plus 10. With a text
                    // height of 4 that is 3.6 + 5 × 1.1 × 4 + 10 = 35.6 units.
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight()-5*formvmagmod * m_PdfReport.PDF.GetTextHeight()-10;
                    m_PdfReport.VizVonalKerethez();
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Keltezés helye és dátuma:");
                    // The place-and-date field is half the content width and starts 40 units right
                    // of the margin.
                    formid = m_PdfReport.PDF.NewFormField("v" + kitoltormezoid.ToString(), 1);
                    m_PdfReport.PDF.SetFormFieldFont(formid, formFont10);
                    m_PdfReport.PDF.SetFormFieldTextSize(formid, 10);
                    m_PdfReport.PDF.SetFormFieldTextFlags(formid, 0, 0, 0, 0, 1);
                    m_PdfReport.PDF.SetFormFieldBounds(formid, m_PdfReport.Lapbalszel + 40, m_PdfReport.Position + 3.5, m_PdfReport.LapSzelesseg / 2, formvmagmod * m_PdfReport.PDF.GetTextHeight());
                    m_PdfReport.PDF.SetFormFieldAlignment(formid, 0);
                    kitoltormezoid++;
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight()-5;
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(0);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel, m_PdfReport.Position, "Kijelentjük, hogy a közölt adatok a valóságnak megfelelnek:");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight()-10;
                    if (m_PdfReport.Position < 20)
                    {
                        m_PdfReport.Ujoldal();
                    }
                    m_PdfReport.FontSelect(2, "Times New Roman", 10);
                    m_PdfReport.PDF.SetTextAlign(1);
                    m_PdfReport.PDF.SetTextUnderline(0);
                    // A dotted signature line and its caption are centred at three quarters of the
                    // content width, one line apart.
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "........................................");
                    m_PdfReport.Position = m_PdfReport.Position - sorvtav * m_PdfReport.PDF.GetTextHeight();
                    m_PdfReport.PDF.DrawText(m_PdfReport.Lapbalszel + 3 * m_PdfReport.LapSzelesseg / 4, m_PdfReport.Position, "cégszerű aláírás");
                    kitoltormezoid++;
                    // Clearing the flag makes every later form begin with Ujoldal. The
                    // per-employee counter advances so the next link of the same employee shows
                    // the next "k/n" label.
                    elsooldalbanvame = false;
                    ezeroldalkell++;
                }
            }
            // Framing runs once, after all forms of all employees are drawn, and kellsave is set
            // before pdfSave is called.
            m_PdfReport.Keretez();
            m_PdfReport.kellsave = true;

            // The array is passed by ref, so pdfSave can replace it with the saved document.
            pdfAdatok = new byte[1];
            // A failed save sets result to false with its own message. This is the only place
            // result changes; the evaluation failures above return directly.
            if (m_PdfReport.pdfSave(ref pdfAdatok) == false)
            {
                result = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return result;
        }
    }
}
