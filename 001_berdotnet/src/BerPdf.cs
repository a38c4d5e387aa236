/*
 * Renders payroll transfer and posting lists as PDF files through one TPDFReport object. The
 * constructor prepares that object with the output file name and program details, and adds the
 * company name when the data provider returns one. Every report method then drives the same shared
 * object in the same order: page and header settings, filter lines, FoFejlecPrint, column setup at
 * index 1, one TablazatSorRajzol call per row, Veglegesit, kellsave, then pdfSave. Five of the six
 * methods also draw a separator line and a totals row. Each method returns false, with a message
 * in its ref error string, when pdfSave fails.
 */
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Pdf nyomtatási objektum
        /// </summary>
        private TPDFReport m_PdfReport;

        /// <summary>
        /// Fő adatelérési osztály ( darab ) képzése
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Built in the constructor from the same data provider that dbclient holds.
        /// </summary>
        private BerKifejezesParameter m_BerPar = null;
        private KifejezesKiertekelo m_KifKiert = null;

        /// <summary>
        /// Konstruktor, pdf nyomtatáshoz
        /// </summary>
        /// <param name="Filenev"></param>
        /// <param name="DBClient"></param>
        public BerPdf(string Filenev, berdataprovider DBClient)
        {
            // The report object is built from the path strproc.PdfDllPath returns, so it must
            // exist before any of its members below are set.
            string PDfDll = strproc.PdfDllPath();
            m_PdfReport = new TPDFReport(PDfDll, false);
            // Filenev goes to the report unchanged as fname; nothing in this class checks it.
            m_PdfReport.fname = Filenev;

            m_PdfReport.PRGNEV = prgvar.programnev;
            m_PdfReport.PRGVER = prgvar.prgver;
            m_PdfReport.regfelh = prgvar.Regisztracio.Reg_ceg;

            dbclient = DBClient;
            m_BerPar = new BerKifejezesParameter(dbclient);

            // GetBcegAdatForList may return null; then cegnev is simply not set and construction
            // still succeeds.
            Bceg ceg = dbclient.GetBcegAdatForList();
            if (ceg != null)
            {
                m_PdfReport.cegnev = ceg.ceg_nev;
            }
        }

        /// <summary>
        /// TPdfReport hozzáférhető publikus változó, paraméter állításhorz
        /// </summary>
        public TPDFReport PdfReport
        {
            // Returns the same instance the report methods draw on, so settings a caller makes
            // through it apply to the next report written by this object.
            get
            {
                return m_PdfReport;
            }
        }
		
		/// <summary>
		/// Prints one row per entry (name, bank account, amount), sorted by Vezeteknev, then
		/// Utonev1, then Utonev2, followed by a totals row. An empty list still produces a PDF with
		/// the header and a total of 0; the totals row is then the first row drawn, yet it is
		/// passed false. Returns false with a message in _errormess only when pdfSave fails.
		/// </summary>
		public bool UtalandoBerekIr(List<CsoportosUtalasAdat> UtalandoBerek, DateTime IntervallumKezd, DateTime InterVallumVeg, DateTime TerhelesDatum, ref string _errormess)
        {
            bool lvs = true;
            // Cleared first, so a successful run never hands back an earlier message.
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Csoportos munkabér utalás";
            m_PdfReport.FoFejlec.tablak = "szamsor,dolg";
            // The dots in the date pattern are literal, so the filter text has the same shape
            // under any culture.
            m_PdfReport.FoFejlec.SzuroAdd("Számfejtés időszaka:" + IntervallumKezd.ToString("yyyy.MM.dd") + "-" + InterVallumVeg.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlec.SzuroAdd("Terhelés dátuma:" + TerhelesDatum.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlecPrint(true);
            // The szelesseg values below add up to tablaszelesseg (40 + 30 + 30 = 100). Keep that
            // sum, and oszlopokszama, in step with the headers whenever a column is added or
            // removed.
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 3;
            m_PdfReport.r[1].fontsize = 10;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            m_PdfReport.r[1].fejlecadat[0] = "Név";
            m_PdfReport.r[1].fejlecadat[1] = "Bankszámlaszám";
            m_PdfReport.r[1].fejlecadat[2] = "Utalt összeg";
            // Text columns use igazitas 0 and the amount column uses 2, as in the other lists of
            // this class.
            m_PdfReport.r[1].igazitas[0] = 0; m_PdfReport.r[1].igazitas[1] = 0; m_PdfReport.r[1].igazitas[2] = 2;

            m_PdfReport.r[1].szelesseg[0] = 40;
            m_PdfReport.r[1].szelesseg[1] = 30;
            m_PdfReport.r[1].szelesseg[2] = 30;


            // elsov is true only for the first TablazatSorRajzol call of the table and is set to
            // false after it.
            bool elsov = true;
            decimal OsszOsszeg = 0;
            // Each name part is compared with the default string comparer in turn. Ties keep their
            // input order because OrderBy is stable, and a null name part sorts before any text.
            List<CsoportosUtalasAdat> RendezendoLista = UtalandoBerek.OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ToList();
            foreach (CsoportosUtalasAdat elem in RendezendoLista)
            {
                m_PdfReport.r[1].adat[0] = elem.DolgozoNev;
                m_PdfReport.r[1].adat[1] = elem.DolgBankszam;
                // The "#,##0" pattern rounds to a whole number and uses the current culture's
                // group separator. The total, however, sums the unrounded values: rows of 0.6 and
                // 0.6 print as 1 and 1, while the total 1.2 prints as 1.
                m_PdfReport.r[1].adat[2] = elem.Ertek.ToString("#,##0");
                m_PdfReport.TablazatSorRajzol(1, elsov);
                OsszOsszeg += elem.Ertek;
                elsov = false;
            }

            // The line spans 0 to 100, the same as tablaszelesseg, and separates the data rows
            // from the totals row.
            m_PdfReport.Vonalrajzol(0, 100);

            // The totals row is drawn with fontstyle 2 instead of 0; every report method sets
            // fontstyle back to 0 before drawing its own rows.
            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].adat[0] = "Összesen:";
            m_PdfReport.r[1].adat[1] = "";
            m_PdfReport.r[1].adat[2] = OsszOsszeg.ToString("#,##0");
            // Like the other reports, this one calls Veglegesit before pdfSave.
            m_PdfReport.TablazatSorRajzol(1, false);
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;

            // The buffer is passed by ref but is not read afterwards; only the boolean result
            // decides the return value.
            byte[] res = new byte[1];
            if (!m_PdfReport.pdfSave(ref res))
            {
                lvs = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return lvs;
        }

        /// <summary>
        /// Prints each CsoportosLetiltasUtalasAdat, sorted by name, as a six-column row. When
        /// KellbehajtasiJutalek is exactly 1, a second row follows for the same person with the
        /// Behajtasi account, name, közlemény and amount. Both amounts go into the single total.
        /// </summary>
        public bool UtalandoLetiltasIr(List<CsoportosLetiltasUtalasAdat> LetiltasUtalasok ,DateTime IntervallumKezd, DateTime InterVallumVeg, DateTime TerhelesDatum, ref string _errormess)
        {
            bool lvs = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Utalandó letiltások";
            m_PdfReport.FoFejlec.tablak = "dolg,dolglevontletilt";
            m_PdfReport.FoFejlec.SzuroAdd("Számfejtés időszaka:" + IntervallumKezd.ToString("yyyy.MM.dd") + "-" + InterVallumVeg.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlec.SzuroAdd("Terhelés dátuma:" + TerhelesDatum.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlecPrint(true);
            m_PdfReport.r[1].tablaszelesseg = 100;
            // Widths 15 + 18 + 19 + 19 + 19 + 10 add up to the 100 set in tablaszelesseg.
            m_PdfReport.r[1].oszlopokszama = 6;
            m_PdfReport.r[1].fontsize = 7;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 7;
            m_PdfReport.r[1].fejlecadat[0] = "Dolgozó neve";
            m_PdfReport.r[1].fejlecadat[1] = "Bankszámlaszám";
            m_PdfReport.r[1].fejlecadat[2] = "Kedvezményezett";
            m_PdfReport.r[1].fejlecadat[3] = "Közlemény";
            m_PdfReport.r[1].fejlecadat[4] = "Letiltás leírása";
            m_PdfReport.r[1].fejlecadat[5] = "Utalandó összeg";
            m_PdfReport.r[1].igazitas[0] = 0; m_PdfReport.r[1].igazitas[1] = 0; m_PdfReport.r[1].igazitas[2] = 0;
            m_PdfReport.r[1].igazitas[3] = 0; m_PdfReport.r[1].igazitas[4] = 0; m_PdfReport.r[1].igazitas[5] = 2;

            m_PdfReport.r[1].szelesseg[0] = 15;
            m_PdfReport.r[1].szelesseg[1] = 18;
            m_PdfReport.r[1].szelesseg[2] = 19;
            m_PdfReport.r[1].szelesseg[3] = 19;
            m_PdfReport.r[1].szelesseg[4] = 19;
            m_PdfReport.r[1].szelesseg[5] = 10;


            bool elsov = true;
            decimal OsszOsszeg = 0;
            List<CsoportosLetiltasUtalasAdat> RendezendoLista = LetiltasUtalasok.OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ToList();
            foreach (CsoportosLetiltasUtalasAdat elem in RendezendoLista)
            {
                // The title and surname are joined and trimmed first, so a missing title leaves no
                // leading space. The whole name is trimmed again, which removes the trailing space
                // when Utonev2 is empty. Example: an empty DTitulus, "Kovács", "Anna" and "" first
                // give "Kovács Anna " and then "Kovács Anna". Null parts concatenate as empty
                // text.
                m_PdfReport.r[1].adat[0] = (elem.DTitulus + " " + elem.Vezeteknev).Trim() + " " + elem.Utonev1 + " " + elem.Utonev2;
                m_PdfReport.r[1].adat[0] = m_PdfReport.r[1].adat[0].Trim();
                m_PdfReport.r[1].adat[1] = elem.JogosultSzamla;
                m_PdfReport.r[1].adat[2] = elem.JogosultNev;
                m_PdfReport.r[1].adat[3] = elem.Kozlemeny;
                m_PdfReport.r[1].adat[4] = elem.LetiltasNev;
                m_PdfReport.r[1].adat[5] = elem.UtalandoOsszeg.ToString("#,##0");
                m_PdfReport.TablazatSorRajzol(1, elsov);
                OsszOsszeg += elem.UtalandoOsszeg;
                elsov = false;

                // Any value other than 1 means no second row. This row is passed elsov, which is
                // already false, and rebuilds adat[0] exactly as above.
                if (elem.KellbehajtasiJutalek == 1)
                {
                    m_PdfReport.r[1].adat[0] = (elem.DTitulus + " " + elem.Vezeteknev).Trim() + " " + elem.Utonev1 + " " + elem.Utonev2;
                    m_PdfReport.r[1].adat[0] = m_PdfReport.r[1].adat[0].Trim();
                    m_PdfReport.r[1].adat[1] = elem.BehajtasiJogosultSzamla;
                    m_PdfReport.r[1].adat[2] = elem.BehajtasiJogosultNev;
                    m_PdfReport.r[1].adat[3] = elem.BehajtasiKozlemeny;
                    m_PdfReport.r[1].adat[4] = elem.LetiltasNev + " behajtási jutalék";
                    m_PdfReport.r[1].adat[5] = elem.UtalandoBehajtasiJutalek.ToString("#,##0");
                    m_PdfReport.TablazatSorRajzol(1, elsov);
                    OsszOsszeg += elem.UtalandoBehajtasiJutalek;
                }
            }
                

            m_PdfReport.Vonalrajzol(0, 100);

            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].adat[0] = "Összesen:";
            m_PdfReport.r[1].adat[1] = "";
            m_PdfReport.r[1].adat[2] = "";
            m_PdfReport.r[1].adat[3] = "";
            m_PdfReport.r[1].adat[4] = "";
            m_PdfReport.r[1].adat[5] = OsszOsszeg.ToString("#,##0");
            m_PdfReport.TablazatSorRajzol(1, false);
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;

            byte[] res = new byte[1];
            if (!m_PdfReport.pdfSave(ref res))
            {
                lvs = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return lvs;
        }

        /// <summary>
        /// Same sequence as UtalandoBerekIr, but with five columns: Kedvezmenyezett and
        /// SzepKartyaTipusNev are added between the account and the amount. Ertek is read with
        /// .Value, so an entry whose Ertek is null throws InvalidOperationException and no PDF is
        /// saved.
        /// </summary>
        public bool UtalandoSzepKartyaIr(List<CsoportosSzepKartyaUtalasAdat> UtalandoBerek, DateTime IntervallumKezd, DateTime InterVallumVeg, DateTime TerhelesDatum, ref string _errormess)
        {
            bool lvs = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Csoportos szépkártya utalás";
            m_PdfReport.FoFejlec.tablak = "szamsor,dolg";
            m_PdfReport.FoFejlec.SzuroAdd("Számfejtés időszaka:" + IntervallumKezd.ToString("yyyy.MM.dd") + "-" + InterVallumVeg.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlec.SzuroAdd("Terhelés dátuma:" + TerhelesDatum.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlecPrint(true);
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 5;
            m_PdfReport.r[1].fontsize = 8;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 8;
            m_PdfReport.r[1].fejlecadat[0] = "Név";
            m_PdfReport.r[1].fejlecadat[1] = "Bankszámlaszám";
            m_PdfReport.r[1].fejlecadat[2] = "Kedvezményezett";
            m_PdfReport.r[1].fejlecadat[3] = "Alszámla megnevezése";
            m_PdfReport.r[1].fejlecadat[4] = "Utalt összeg";
            m_PdfReport.r[1].igazitas[0] = 0; m_PdfReport.r[1].igazitas[1] = 0; m_PdfReport.r[1].igazitas[2] = 0;
            m_PdfReport.r[1].igazitas[3] = 0; m_PdfReport.r[1].igazitas[4] = 2;

            // Five equal widths of 20 add up to the 100 set in tablaszelesseg.
            m_PdfReport.r[1].szelesseg[0] = 20;
            m_PdfReport.r[1].szelesseg[1] = 20;
            m_PdfReport.r[1].szelesseg[2] = 20;
            m_PdfReport.r[1].szelesseg[3] = 20;
            m_PdfReport.r[1].szelesseg[4] = 20;


            bool elsov = true;
            decimal OsszOsszeg = 0;
            List<CsoportosSzepKartyaUtalasAdat> RendezendoLista = UtalandoBerek.OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ToList();
            foreach (CsoportosSzepKartyaUtalasAdat elem in RendezendoLista)
            {
                m_PdfReport.r[1].adat[0] = elem.DolgozoNev;
                m_PdfReport.r[1].adat[1] = elem.Szamlaszam;
                m_PdfReport.r[1].adat[2] = elem.Kedvezmenyezett;
                m_PdfReport.r[1].adat[3] = elem.SzepKartyaTipusNev;
                m_PdfReport.r[1].adat[4] = elem.Ertek.Value.ToString("#,##0");
                m_PdfReport.TablazatSorRajzol(1, elsov);
                OsszOsszeg += elem.Ertek.Value;
                elsov = false;
            }
            m_PdfReport.Vonalrajzol(0, 100);

            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].adat[0] = "Összesen:";
            m_PdfReport.r[1].adat[1] = "";
            m_PdfReport.r[1].adat[2] = "";
            m_PdfReport.r[1].adat[3] = "";
            m_PdfReport.r[1].adat[4] = OsszOsszeg.ToString("#,##0");
            m_PdfReport.TablazatSorRajzol(1, false);
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;

            byte[] res = new byte[1];
            if (!m_PdfReport.pdfSave(ref res))
            {
                lvs = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return lvs;
        }

        /// <summary>
        /// Differs from UtalandoSzepKartyaIr only in its titles, its tablak string and LakhatasNev
        /// in column 3. It also reads Ertek with .Value, so a null Ertek throws
        /// InvalidOperationException before any save.
        /// </summary>
        public bool UtalandoLakhatasiIr(List<CsoportosLakhatasiUtalasAdat> UtalandoLakhatasi, DateTime IntervallumKezd, DateTime InterVallumVeg, DateTime TerhelesDatum, ref string _errormess)
        {
            bool lvs = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Csoportos lakhatási támogatás utalás";
            m_PdfReport.FoFejlec.tablak = "szamsor,dolg,szfejlakhatas";
            m_PdfReport.FoFejlec.SzuroAdd("Számfejtés időszaka:" + IntervallumKezd.ToString("yyyy.MM.dd") + "-" + InterVallumVeg.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlec.SzuroAdd("Terhelés dátuma:" + TerhelesDatum.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlecPrint(true);
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 5;
            m_PdfReport.r[1].fontsize = 8;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 8;
            m_PdfReport.r[1].fejlecadat[0] = "Név";
            m_PdfReport.r[1].fejlecadat[1] = "Bankszámlaszám";
            m_PdfReport.r[1].fejlecadat[2] = "Kedvezményezett";
            m_PdfReport.r[1].fejlecadat[3] = "Lakhatási támogatás megnevezése";
            m_PdfReport.r[1].fejlecadat[4] = "Utalt összeg";
            m_PdfReport.r[1].igazitas[0] = 0; m_PdfReport.r[1].igazitas[1] = 0; m_PdfReport.r[1].igazitas[2] = 0;
            m_PdfReport.r[1].igazitas[3] = 0; m_PdfReport.r[1].igazitas[4] = 2;

            m_PdfReport.r[1].szelesseg[0] = 20;
            m_PdfReport.r[1].szelesseg[1] = 20;
            m_PdfReport.r[1].szelesseg[2] = 20;
            m_PdfReport.r[1].szelesseg[3] = 20;
            m_PdfReport.r[1].szelesseg[4] = 20;


            bool elsov = true;
            decimal OsszOsszeg = 0;
            List<CsoportosLakhatasiUtalasAdat> RendezendoLista = UtalandoLakhatasi.OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ToList();
            foreach (CsoportosLakhatasiUtalasAdat elem in RendezendoLista)
            {
                m_PdfReport.r[1].adat[0] = elem.DolgozoNev;
                m_PdfReport.r[1].adat[1] = elem.Szamlaszam;
                m_PdfReport.r[1].adat[2] = elem.Kedvezmenyezett;
                m_PdfReport.r[1].adat[3] = elem.LakhatasNev;
                m_PdfReport.r[1].adat[4] = elem.Ertek.Value.ToString("#,##0");
                m_PdfReport.TablazatSorRajzol(1, elsov);
                OsszOsszeg += elem.Ertek.Value;
                elsov = false;
            }
            m_PdfReport.Vonalrajzol(0, 100);

            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].adat[0] = "Összesen:";
            m_PdfReport.r[1].adat[1] = "";
            m_PdfReport.r[1].adat[2] = "";
            m_PdfReport.r[1].adat[3] = "";
            m_PdfReport.r[1].adat[4] = OsszOsszeg.ToString("#,##0");
            m_PdfReport.TablazatSorRajzol(1, false);
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;

            byte[] res = new byte[1];
            if (!m_PdfReport.pdfSave(ref res))
            {
                lvs = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return lvs;
        }

        /// <summary>
        /// Unlike the other transfer lists, rows keep the order of UtalandoJarulekok with no
        /// sorting. Two totals are kept: OsszOsszeg from EsedekesUtalando and OsszKovetendo from
        /// Utalando, each summed unrounded and shown in its own column.
        /// </summary>
        public bool UtalandoAdoIr(List<EditableUtalandoRecord> UtalandoJarulekok, DateTime IntervallumKezd, DateTime InterVallumVeg, DateTime TerhelesDatum, ref string _errormess)
        {
            bool lvs = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Utalandó adók";
            m_PdfReport.FoFejlec.tablak = "szamsor, utalando";
            m_PdfReport.FoFejlec.SzuroAdd("Számfejtés időszaka:" + IntervallumKezd.ToString("yyyy.MM.dd") + "-" + InterVallumVeg.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlec.SzuroAdd("Terhelés dátuma:" + TerhelesDatum.ToString("yyyy.MM.dd"));
            m_PdfReport.FoFejlecPrint(true);
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 4;
            m_PdfReport.r[1].fontsize = 10;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            m_PdfReport.r[1].fejlecadat[0] = "Megnevezés";
            m_PdfReport.r[1].fejlecadat[1] = "Számlaszám";
            m_PdfReport.r[1].fejlecadat[2] = "Érték";
            m_PdfReport.r[1].fejlecadat[3] = "Utalandó";
            m_PdfReport.r[1].igazitas[0] = 0; m_PdfReport.r[1].igazitas[1] = 0; m_PdfReport.r[1].igazitas[2] = 2; m_PdfReport.r[1].igazitas[3] = 2;

            // Widths 40 + 20 + 20 + 20 add up to the 100 set in tablaszelesseg.
            m_PdfReport.r[1].szelesseg[0] = 40;
            m_PdfReport.r[1].szelesseg[1] = 20;
            m_PdfReport.r[1].szelesseg[2] = 20;
            m_PdfReport.r[1].szelesseg[3] = 20;

            bool elsov = true;
            decimal OsszOsszeg = 0;
            decimal OsszKovetendo = 0;
            foreach (EditableUtalandoRecord elem in UtalandoJarulekok)
            {
                m_PdfReport.r[1].adat[0] = elem.UtalandoMegnev;
                m_PdfReport.r[1].adat[1] = elem.UtalandoSzamla;
                m_PdfReport.r[1].adat[2] = elem.EsedekesUtalando.ToString("#,##0");
                m_PdfReport.r[1].adat[3] = elem.Utalando.ToString("#,##0");
                m_PdfReport.TablazatSorRajzol(1, elsov);
                OsszOsszeg += elem.EsedekesUtalando;
                OsszKovetendo += elem.Utalando;
                elsov = false;
            }

            m_PdfReport.Vonalrajzol(0, 100);

            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].adat[0] = "Összesen:";
            m_PdfReport.r[1].adat[1] = "";
            m_PdfReport.r[1].adat[2] = OsszOsszeg.ToString("#,##0");
            m_PdfReport.r[1].adat[3] = OsszKovetendo.ToString("#,##0");
            m_PdfReport.TablazatSorRajzol(1, false);
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;

            byte[] res = new byte[1];
            if (!m_PdfReport.pdfSave(ref res))
            {
                lvs = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return lvs;
        }

        /// <summary>
        /// Prints the posting list for the lpar.Datumtol to lpar.Datumig period. Both dates are
        /// read with .Value, so a null in either one throws InvalidOperationException. Records
        /// whose Ertek is 0 are skipped entirely. Unlike the transfer lists, this one has no
        /// separator line and no totals row.
        /// </summary>
        public bool KonyvelesFeladasIr(System.Collections.ObjectModel.ObservableCollection<EditableFeladParamRecord> FeladandoRecords, ListaParameter lpar, string listafeltszov, ref string _errormess)
        {
            bool lvs = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.FoFejlec.listanev = "Feladás a könyvelés fele";
            m_PdfReport.FoFejlec.tablak = "szamsor, mfelb";
            m_PdfReport.FoFejlec.SzuroAdd(lpar.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + lpar.Datumig.Value.ToString("yyyy.MM.dd"));
            // A second filter line is added only when listafeltszov has visible characters; null,
            // empty or whitespace-only text is skipped.
            if (!string.IsNullOrWhiteSpace(listafeltszov))
            {
                m_PdfReport.FoFejlec.SzuroAdd(listafeltszov);
            }
            m_PdfReport.FoFejlecPrint(true);
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 8;
            m_PdfReport.r[1].fontsize = 10;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            m_PdfReport.r[1].fejlecadat[0] = "Megnevezés";
            m_PdfReport.r[1].fejlecadat[1] = "Tartozik";
            m_PdfReport.r[1].fejlecadat[2] = "Követel";
            m_PdfReport.r[1].fejlecadat[3] = "Érték";
            m_PdfReport.r[1].fejlecadat[4] = "";
            m_PdfReport.r[1].fejlecadat[5] = "Munkaszám";
            m_PdfReport.r[1].fejlecadat[6] = "Munkaszám megnevezése";
            m_PdfReport.r[1].fejlecadat[7] = "Érték";
            m_PdfReport.r[1].igazitas[0] = 0; m_PdfReport.r[1].igazitas[1] = 0; m_PdfReport.r[1].igazitas[2] = 0;
            m_PdfReport.r[1].igazitas[3] = 2; m_PdfReport.r[1].igazitas[4] = 0; m_PdfReport.r[1].igazitas[5] = 0;
            m_PdfReport.r[1].igazitas[6] = 0; m_PdfReport.r[1].igazitas[7] = 2;

            // Widths 30 + 8 + 8 + 10 + 4 + 10 + 20 + 10 add up to the 100 set in tablaszelesseg;
            // column 4 has an empty header.
            m_PdfReport.r[1].szelesseg[0] = 30;
            m_PdfReport.r[1].szelesseg[1] = 8;
            m_PdfReport.r[1].szelesseg[2] = 8;
            m_PdfReport.r[1].szelesseg[3] = 10;
            m_PdfReport.r[1].szelesseg[4] = 4;
            m_PdfReport.r[1].szelesseg[5] = 10;
            m_PdfReport.r[1].szelesseg[6] = 20;
            m_PdfReport.r[1].szelesseg[7] = 10;

            // Style 1 is set only for the three munkaszám columns, 5 to 7.
            m_PdfReport.r[1].cfontsstyle[5] = 1;
            m_PdfReport.r[1].cfontsstyle[6] = 1;
            m_PdfReport.r[1].cfontsstyle[7] = 1;

            bool elsov = true;
            foreach (EditableFeladParamRecord elem in FeladandoRecords)
            {
                if (elem.Ertek != 0)
                {
                    m_PdfReport.r[1].adat[0] = elem.Megnevezes;
                    m_PdfReport.r[1].adat[1] = elem.Tartozik;
                    m_PdfReport.r[1].adat[2] = elem.Kovetel;
                    m_PdfReport.r[1].adat[3] = elem.Ertek.ToString("#,##0");
                    // The munkaszám columns are cleared for every record, so a record with no
                    // breakdown never shows values left from the previous record's last row.
                    m_PdfReport.r[1].adat[5] = string.Empty;
                    m_PdfReport.r[1].adat[6] = string.Empty;
                    m_PdfReport.r[1].adat[7] = string.Empty;
                    // A record with no MunkaszamosBontas entries is printed as a single row.
                    if (elem.MunkaszamosBontas.Count == 0)
                    {
                        m_PdfReport.TablazatSorRajzol(1, elsov);
                        elsov = false;
                    }
                    else
                    {
                        bool elsomt = true;
                        foreach (EditableMfelbRecord mfelb in elem.MunkaszamosBontas)
                        {
                            // Trace with two breakdown entries: the first row shows Megnevezes,
                            // Tartozik, Kovetel and Ertek plus the first munkaszám. The second row
                            // blanks columns 0 to 3 and shows only the second munkaszám, so the
                            // record's own data appears once.
                            if (!elsomt)
                            {
                                m_PdfReport.r[1].adat[0] = string.Empty;
                                m_PdfReport.r[1].adat[1] = string.Empty;
                                m_PdfReport.r[1].adat[2] = string.Empty;
                                m_PdfReport.r[1].adat[3] = string.Empty;
                            }
                            m_PdfReport.r[1].adat[5] = mfelb.Munkaszam;
                            m_PdfReport.r[1].adat[6] = mfelb.MunkaszamNev;
                            m_PdfReport.r[1].adat[7] = mfelb.Ertek.ToString("#,##0");
                            m_PdfReport.TablazatSorRajzol(1, elsov);
                            // elsov stays false across all later records, so only the table's very
                            // first row is flagged.
                            elsov = false;
                            elsomt = false;
                        }
                    }
                    // Soremeles(10) follows every printed record, with or without a breakdown; it
                    // is skipped together with the record when Ertek is 0.
                    m_PdfReport.Soremeles(10);
                }
            }

            // Veglegesit and pdfSave still run when every record was skipped, giving a PDF with
            // the header and no table rows.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;

            byte[] res = new byte[1];
            if (!m_PdfReport.pdfSave(ref res))
            {
                lvs = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }

            return lvs;
        }


    }
}
