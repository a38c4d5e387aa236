using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DebenuPDFLibraryDLL1014;

namespace berdotnet
{
    /// <summary>
    /// PDF list writer over the Debenu PDF library (PDF): a main header (FoFejlec), table rows laid out by
    /// the row definitions r[1..], lines, page breaks, page numbers, and saving to fname. Positions follow
    /// the library: the origin is the bottom left corner, Position is the current line measured from the
    /// bottom and goes down as the list is written. Position, Lapbalszel, Lapjobbszel, LapKozep and
    /// LapSzelesseg are given in the library's current measurement unit (points, or mm after
    /// PDF.SetMeasurementUnits(1)). Also merges, numbers and encrypts finished PDF files.
    /// </summary>
    public class TPDFReport
    {
        /// <summary>A PDF rajzoló könyvtár; közvetlen szövegíráshoz, űrlapmezőkhöz.</summary>
        public PDFLibrary PDF;

        public string fname = string.Empty;
        public string PRGNEV = string.Empty;
        public string PRGVER = string.Empty;
        public string regfelh = string.Empty;
        public string cegnev = string.Empty;

        /// <summary>Oldalszám kell a lap aljára/tetejére (Veglegesit írja).</summary>
        public bool Oldalszamkell = true;
        /// <summary>1: lap alján középen, 2: lap tetején jobbra, más: lap alján jobbra.</summary>
        public int Oldalszampos = 1;
        /// <summary>A lista végén mentendő-e a fájl (pdfSave).</summary>
        public bool kellsave = false;
        /// <summary>Új oldalon újra kell-e a főfejléc.</summary>
        public bool FofejlecUjoldalon = false;
        /// <summary>Betűtípus a táblázatokhoz és a fejléchez: 0 Times New Roman, 1 Arial.</summary>
        public int Fonttipus = 0;
        /// <summary>Űrlapok (nyomtatványok) laptípusa: 0 álló A4, 1 fekvő A4; az új oldalakra hat.</summary>
        public int Oldaltipus1 = 0;

        public TFoFejlecDef FoFejlec;
        /// <summary>Táblázat sor definíciók, 1-től használva.</summary>
        public TPdfRowDef[] r = new TPdfRowDef[50];

        readonly bool m_Titkos;
        int m_Oldaltipus = 0;
        double m_PosPt;                         // Position in points from the bottom
        int m_FejlecSor = 0;                    // the row definition whose header was printed last
        bool m_Veglegesitve = false;

        const double MargoPt = 42.52;           // 15 mm
        const double AlsoMargoPt = 28.35;       // 10 mm

        /// <summary>
        /// dllpath: a PDF könyvtár helye (strproc.PdfDllPath()); titkos: kept for the callers, all pass false.
        /// </summary>
        public TPDFReport(string dllpath, bool titkos)
        {
            m_Titkos = titkos;
            PDF = new PDFLibrary(dllpath);
            for (int i = 0; i < r.Length; i++) r[i] = new TPdfRowDef();
            FoFejlec = new TFoFejlecDef(cegnev, regfelh);
            FoFejlec.datum = DateTime.Now.ToString("yyyy.MM.dd HH:mm");
            LapMeret();
            m_PosPt = LapMagassagPt - MargoPt;
        }

        /// <summary>0: álló, 1: fekvő A4; a kiválasztott és az új oldalakra hat.</summary>
        public int Oldaltipus
        {
            get { return m_Oldaltipus; }
            set
            {
                m_Oldaltipus = value;
                LapMeret();
                m_PosPt = LapMagassagPt - MargoPt;
            }
        }

        double LapSzelessegPtTeljes { get { return m_Oldaltipus == 1 ? 841.89 : 595.276; } }
        double LapMagassagPt { get { return m_Oldaltipus == 1 ? 595.276 : 841.89; } }

        /// <summary>A kiválasztott oldal mérete az Oldaltipus szerint.</summary>
        void LapMeret()
        {
            PDF.SetPageDimensions(LapSzelessegPtTeljes / U, LapMagassagPt / U);
        }

        /// <summary>Points per the library's current measurement unit.</summary>
        double U
        {
            get
            {
                int m = PDF.GetMeasurementUnits();
                return m == 1 ? 72.0 / 25.4 : m == 2 ? 72.0 : 1.0;
            }
        }

        /// <summary>Aktuális sor helye (a lap aljától), a könyvtár egységében.</summary>
        public double Position
        {
            get { return m_PosPt / U; }
            set { m_PosPt = value * U; }
        }

        public double Lapbalszel { get { return MargoPt / U; } }
        public double Lapjobbszel { get { return (LapSzelessegPtTeljes - MargoPt) / U; } }
        public double LapSzelesseg { get { return (LapSzelessegPtTeljes - 2 * MargoPt) / U; } }
        public double LapKozep { get { return LapSzelessegPtTeljes / 2 / U; } }

        string Betu { get { return Fonttipus == 1 ? "Arial" : "Times New Roman"; } }

        static string Stilus(int fontstyle)
        {
            switch (fontstyle)
            {
                case 1: return " [Italic]";
                case 2: return " [Bold]";
                case 3: return " [BoldItalic]";
            }
            return "";
        }

        /// <summary>Betű választás: stílus (0 normál, 1 dőlt, 2 félkövér, 3 félkövér dőlt), név, méret pontban.</summary>
        public void FontSelect(int stilus, string nev, int meret)
        {
            PDF.AddTrueTypeFont(nev + Stilus(stilus), 1);
            PDF.SetTextSize(meret);
        }

        double SorMagassagPt(int fontsize, int fontstyle)
        {
            FontSelect(fontstyle, Betu, fontsize <= 0 ? 8 : fontsize);
            return PDF.GetTextHeight() * U;
        }

        /// <summary>Soremelés: a Position lejjebb kerül a megadott értékkel (a könyvtár egységében).</summary>
        public void Soremeles(double tav)
        {
            m_PosPt -= tav * U;
        }

        /// <summary>Új oldal: a Position a lap tetejére áll; ha kell, a főfejléc újra kiíródik.</summary>
        public void Ujoldal()
        {
            PDF.NewPage();
            LapMeret();
            m_PosPt = LapMagassagPt - MargoPt;
            if (FofejlecUjoldalon) FoFejlecIr(false);
        }

        /// <summary>Főfejléc nyomtatása az aktuális helyre: cég, dátum, lista neve, szűrők, dolgozó.</summary>
        public void FoFejlecPrint(bool tablaelejen)
        {
            FoFejlecIr(tablaelejen);
        }

        void FoFejlecIr(bool tablaelejen)
        {
            double u = U;
            string ceg = string.IsNullOrEmpty(FoFejlec.cegnev) ? cegnev : FoFejlec.cegnev;
            double h = SorMagassagPt(9, 0);
            m_PosPt -= h;
            PDF.SetTextAlign(0);
            PDF.DrawText(Lapbalszel, m_PosPt / u, ceg);
            PDF.SetTextAlign(2);
            PDF.DrawText(Lapjobbszel, m_PosPt / u, FoFejlec.datum);
            h = SorMagassagPt(14, 2);
            m_PosPt -= h * 1.3;
            PDF.SetTextAlign(1);
            PDF.DrawText(LapKozep, m_PosPt / u, FoFejlec.listanev);
            h = SorMagassagPt(9, 0);
            foreach (string sz in FoFejlec.szurok)
            {
                m_PosPt -= h;
                PDF.DrawText(LapKozep, m_PosPt / u, sz);
            }
            if (FoFejlec.kelldolgozonev && !string.IsNullOrEmpty(FoFejlec.dolgozonev))
            {
                m_PosPt -= h;
                PDF.DrawText(LapKozep, m_PosPt / u, FoFejlec.dolgozonev);
            }
            PDF.SetTextAlign(0);
            m_PosPt -= h * 0.5;
            if (tablaelejen)
            {
                PDF.SetLineWidth(0.5 / u);
                PDF.DrawLine(Lapbalszel, m_PosPt / u, Lapjobbszel, m_PosPt / u);
            }
            m_PosPt -= h * 0.5;
        }

        /// <summary>
        /// A sordefiníció (r[sor]) egy sorának rajzolása: az oszlopok a táblaszélesség százalékában, a
        /// szöveg az oszlopszélességre tördelve. fejleccel: előtte a fejléc sor(ok) is. Ha nem fér el, új
        /// oldalt kezd, és ha a fejlec új oldalon kell (fejlecujoldalon), a fejlécet megismétli.
        /// </summary>
        public void TablazatSorRajzol(int sor, bool fejleccel = false)
        {
            TPdfRowDef d = r[sor];
            List<string>[] cellak;
            double magas = SorMeret(d, d.adat, d.fontsize, d.fontstyle, d.cfontsize, d.cfontsstyle, out cellak);
            double fejmagas = fejleccel ? FejlecMagassag(d) : 0;
            if (m_PosPt - magas - fejmagas < AlsoMargoPt)
            {
                Ujoldal();
                if (!fejleccel && m_FejlecSor == sor && d.fejlecujoldalon) fejleccel = true;
            }
            if (fejleccel)
            {
                FejlecRajzol(d);
                m_FejlecSor = sor;
            }
            SorIr(d, cellak, d.fontsize, d.fontstyle, d.cfontsize, d.cfontsstyle);
        }

        double FejlecMagassag(TPdfRowDef d)
        {
            List<string>[] c;
            double m = SorMeret(d, d.fejlecadat, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle, out c);
            if (d.vanfejlec2) m += SorMeret(d, d.fejlecadat2, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle, out c);
            if (d.vanfejlec3) m += SorMeret(d, d.fejlecadat3, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle, out c);
            return m;
        }

        void FejlecRajzol(TPdfRowDef d)
        {
            List<string>[] c;
            SorMeret(d, d.fejlecadat, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle, out c);
            SorIr(d, c, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle);
            if (d.vanfejlec2)
            {
                SorMeret(d, d.fejlecadat2, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle, out c);
                SorIr(d, c, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle);
            }
            if (d.vanfejlec3)
            {
                SorMeret(d, d.fejlecadat3, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle, out c);
                SorIr(d, c, d.fejfontsize, d.fejfontstyle, d.cfejfontsize, d.cfejfontsstyle);
            }
            if (d.fejlecalavonal)
            {
                double u = U;
                PDF.SetLineWidth(0.5 / u);
                PDF.DrawLine(TablaBal(d) / u, (m_PosPt + 1) / u, (TablaBal(d) + TablaSzel(d)) / u, (m_PosPt + 1) / u);
            }
        }

        double TablaBal(TPdfRowDef d) { return MargoPt + (LapSzelessegPtTeljes - 2 * MargoPt) * d.balmargo / 100.0; }
        double TablaSzel(TPdfRowDef d) { return (LapSzelessegPtTeljes - 2 * MargoPt) * (d.tablaszelesseg <= 0 ? 100 : d.tablaszelesseg) / 100.0; }

        int OszlopFont(int[] c, int a, int sor) { return c[a] > 0 ? c[a] : sor; }
        int OszlopStilus(int[] c, int a, int sor) { return c[a] >= 0 ? c[a] : sor; }

        /// <summary>Tördeli a cellákat, és megadja a sor magasságát pontban.</summary>
        double SorMeret(TPdfRowDef d, string[] adat, int fontsize, int fontstyle, int[] cfs, int[] cst, out List<string>[] cellak)
        {
            double u = U;
            int n = Math.Max(0, Math.Min(d.oszlopokszama, 50));
            cellak = new List<string>[n];
            double max = SorMagassagPt(fontsize, fontstyle);
            for (int a = 0; a < n; a++)
            {
                double sm = SorMagassagPt(OszlopFont(cfs, a, fontsize), OszlopStilus(cst, a, fontstyle));
                double w = TablaSzel(d) * d.szelesseg[a] / 100.0 - 2;
                cellak[a] = Tordel(adat[a] ?? string.Empty, w / u);
                max = Math.Max(max, sm * Math.Max(1, cellak[a].Count));
            }
            return max;
        }

        List<string> Tordel(string szoveg, double szel)
        {
            var sorok = new List<string>();
            foreach (string bek in szoveg.Replace("\r", "").Split('\n'))
            {
                string akt = "";
                foreach (string szo in bek.Split(' '))
                {
                    string t = akt.Length == 0 ? szo : akt + " " + szo;
                    if (akt.Length > 0 && szel > 0 && PDF.GetTextWidth(t) > szel) { sorok.Add(akt); akt = szo; }
                    else akt = t;
                }
                sorok.Add(akt);
            }
            return sorok;
        }

        void SorIr(TPdfRowDef d, List<string>[] cellak, int fontsize, int fontstyle, int[] cfs, int[] cst)
        {
            double u = U;
            double x = TablaBal(d);
            double magas = 0;
            for (int a = 0; a < cellak.Length; a++)
            {
                double w = TablaSzel(d) * d.szelesseg[a] / 100.0;
                double sm = SorMagassagPt(OszlopFont(cfs, a, fontsize), OszlopStilus(cst, a, fontstyle));
                double y = m_PosPt;
                int igaz = d.igazitas[a];
                PDF.SetTextAlign(igaz);
                double tx = igaz == 1 ? x + w / 2 : igaz == 2 ? x + w - 1 : x + 1;
                foreach (string s in cellak[a])
                {
                    y -= sm;
                    // baseline a sor alja felett a betűmagasság negyedével
                    PDF.DrawText(tx / u, (y + sm * 0.25) / u, s);
                }
                magas = Math.Max(magas, m_PosPt - y);
                x += w;
            }
            PDF.SetTextAlign(0);
            m_PosPt -= Math.Max(magas, SorMagassagPt(fontsize, fontstyle));
        }

        /// <summary>Vízszintes vonal az aktuális helyen: kezd a bal széltől (a könyvtár egységében), hossz a lapszélesség százalékában.</summary>
        public void Vonalrajzol(double kezd, double hossz)
        {
            double u = U;
            double x1 = MargoPt + kezd * u;
            double x2 = Math.Min(LapSzelessegPtTeljes - MargoPt, x1 + (LapSzelessegPtTeljes - 2 * MargoPt) * hossz / 100.0);
            if (x1 > x2) x1 = x2;
            PDF.SetLineWidth(0.5 / u);
            PDF.DrawLine(x1 / u, m_PosPt / u, x2 / u, m_PosPt / u);
        }

        /// <summary>Vízszintes vonal az aktuális helyen a keret (a margók) teljes szélességében.</summary>
        public void VizVonalKerethez()
        {
            double u = U;
            PDF.SetLineWidth(0.5 / u);
            PDF.DrawLine(Lapbalszel, m_PosPt / u, Lapjobbszel, m_PosPt / u);
        }

        /// <summary>Keret minden oldalra a margók mentén.</summary>
        public void Keretez()
        {
            for (int p = 1; p <= PDF.PageCount(); p++)
            {
                PDF.SelectPage(p);
                double u = U;
                PDF.SetLineWidth(0.5 / u);
                PDF.DrawBox(Lapbalszel, (LapMagassagPt - MargoPt) / u, LapSzelesseg, (LapMagassagPt - MargoPt - AlsoMargoPt) / u, 0);
            }
            PDF.SelectPage(PDF.PageCount());
        }

        /// <summary>Véglegesítés: oldalszámok (ha kell) és a program lábléc minden oldalra.</summary>
        public void Veglegesit()
        {
            if (m_Veglegesitve) return;
            m_Veglegesitve = true;
            int db = PDF.PageCount();
            for (int p = 1; p <= db; p++)
            {
                PDF.SelectPage(p);
                double u = U;
                FontSelect(0, Betu, 7);
                if (!string.IsNullOrEmpty(PRGNEV) || !string.IsNullOrEmpty(regfelh))
                {
                    PDF.SetTextAlign(0);
                    PDF.DrawText(Lapbalszel, (AlsoMargoPt / 2) / u, (PRGNEV + " " + PRGVER).Trim() + (string.IsNullOrEmpty(regfelh) ? "" : " - " + regfelh));
                }
                if (Oldalszamkell)
                {
                    FontSelect(0, Betu, 8);
                    string sz = p.ToString() + "/" + db.ToString() + ". oldal";
                    if (Oldalszampos == 1) { PDF.SetTextAlign(1); PDF.DrawText(LapKozep, (AlsoMargoPt / 2) / u, sz); }
                    else if (Oldalszampos == 2) { PDF.SetTextAlign(2); PDF.DrawText(Lapjobbszel, (LapMagassagPt - MargoPt / 2) / u, sz); }
                    else { PDF.SetTextAlign(2); PDF.DrawText(Lapjobbszel, (AlsoMargoPt / 2) / u, sz); }
                }
            }
            PDF.SetTextAlign(0);
            PDF.SelectPage(db);
        }

        /// <summary>Mentés: a pdf tartalma pdfdata-ba kerül, és ha kellsave, az fname fájlba is. Hiba esetén false.</summary>
        public bool pdfSave(ref byte[] pdfdata)
        {
            try
            {
                pdfdata = PDF.SaveToBytes();
                if (kellsave)
                {
                    File.WriteAllBytes(fname, pdfdata);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>A fájlok összefűzése sorrendben a cel fájlba.</summary>
        public bool PdfOsszefuz(List<string> fajlok, string cel, ref string _errormess)
        {
            PDF.ClearFileList("osszefuz");
            foreach (string f in fajlok) PDF.AddToFileList("osszefuz", f);
            if (PDF.MergeFileList("osszefuz", cel) != 1)
            {
                _errormess = "Hiba történt a pdf fájlok összefűzése közben.";
                return false;
            }
            return true;
        }

        /// <summary>A forrás jelszóval védett másolata a cel fájlba (a jelszó nyitja meg).</summary>
        public bool PdfElkodol(string forras, string cel, string jelszo, ref string _errormess)
        {
            if (PDF.EncryptFile(forras, cel, jelszo, jelszo, 1, 0) != 1)
            {
                _errormess = "Hiba történt a pdf kódolása közben.";
                return false;
            }
            return true;
        }

        /// <summary>Oldalszámozás utólag: minden oldal aljára jobbra "n/N".</summary>
        public bool PdfSorszamoz(string fajl)
        {
            if (PDF.LoadFromFile(fajl, "") != 1) return false;
            PDF.SetMeasurementUnits(0);
            int db = PDF.PageCount();
            PDF.AddStandardFont(8);
            PDF.SetTextSize(8);
            for (int p = 1; p <= db; p++)
            {
                PDF.SelectPage(p);
                PDF.SetTextAlign(2);
                PDF.DrawText(PDF.PageWidth() - MargoPt, AlsoMargoPt / 2, p.ToString() + "/" + db.ToString());
            }
            PDF.SetTextAlign(0);
            bool ok = PDF.SaveToFile(fajl) == 1;
            PDF.NewDocument();
            return ok;
        }

        /// <summary>A pdf űrlapmezői: Kod a mező neve, Nev az értéke.</summary>
        public List<KodTablaStringClass> GetFormFields(string fajl)
        {
            List<KodTablaStringClass> res = new List<KodTablaStringClass>();
            if (PDF.LoadFromFile(fajl, "") == 1)
            {
                for (int i = 1; i <= PDF.FormFieldCount(); i++)
                {
                    res.Add(new KodTablaStringClass { Kod = PDF.GetFormFieldTitle(i), Nev = PDF.GetFormFieldValue(i) });
                }
            }
            PDF.NewDocument();
            return res;
        }

        /// <summary>Szöveg utólagos írása a kész pdf minden oldalának tetejére, balra.</summary>
        public bool PdfSzovegIrUtolag(string fajl, string szoveg)
        {
            if (PDF.LoadFromFile(fajl, "") != 1) return false;
            PDF.SetMeasurementUnits(0);
            PDF.AddTrueTypeFont("Times New Roman", 1);
            PDF.SetTextSize(10);
            for (int p = 1; p <= PDF.PageCount(); p++)
            {
                PDF.SelectPage(p);
                PDF.SetTextAlign(0);
                PDF.DrawText(MargoPt, PDF.PageHeight() - MargoPt / 2, szoveg);
            }
            bool ok = PDF.SaveToFile(fajl) == 1;
            PDF.NewDocument();
            return ok;
        }
    }
}
