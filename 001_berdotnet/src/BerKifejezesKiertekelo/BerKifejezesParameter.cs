using System;
using System.Collections.Generic;
using System.Linq;
using berdotnet;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A képlet típusa (BerKifejezesParameter.KepletTipus): 0 - számfejtés, 1 - alkalmazásmódos
    /// (keret, lista, nyomtatvány) képlet, 2 - feladás (szervezeti összesítés).
    /// </summary>
    public enum KifejParTipus : short
    {
        Szamfejtes = 0,
        Alkalmazasmod = 1,
        Feladas = 2
    }

    /// <summary>
    /// The KifejParTipus values under the name BerPdf.MunkahelyTeremtoBertamogatasListaIr uses (eRendszeres: the formulas of a
    /// list, KepletTipus 1).
    /// </summary>
    public enum KepletTipus
    {
        eRendszeres = KifejParTipus.Alkalmazasmod
    }

    /// <summary>
    /// A bérképletek kiértékelésének környezete: a dolgozó, az alkalmazás, az időszak és a
    /// lista/nyomtatvány beállításai, amelyekből a Ber* tokenek (változók, függvények) az
    /// értéküket számolják. Egy példányt oszt meg az összes értelmező és token, így a hívó a
    /// kiértékelés előtt a tulajdonságokat állítja be.
    /// </summary>
    public partial class BerKifejezesParameter
    {
        private berdataprovider dbclient = null;

        public BerKifejezesParameter(berdataprovider DBClient)
        {
            dbclient = DBClient;
            Datumtol = DateTime.Today;
            Datumig = DateTime.Today;
            Szamfejtdat = DateTime.Today;
            HonapDat = DateTime.Today;
            ZaroHonapDat = DateTime.Today;
        }

        public berdataprovider DBClient { get { return dbclient; } }

        #region A kiértékelés környezete

        /// <summary>0 - számfejtés, 1 - alkalmazásmódos, 2 - feladás (KifejParTipus).</summary>
        public int KepletTipus { get; set; }
        public DateTime Datumtol { get; set; }
        public DateTime Datumig { get; set; }
        public DateTime Szamfejtdat { get; set; }
        public short HokoziSzamfejtes { get; set; }

        public int DolgKod { get; set; }
        public int DolgAlkId { get; set; }
        public int AlkKapcs { get; set; }

        /// <summary>A kiértékelés éve (a számfejtés dátumából).</summary>
        public short Ev { get { return (short)Szamfejtdat.Year; } }

        /// <summary>Az O, OV, OK... függvények első (szöveg) paraméteréből: az alkalmazásmód szűrés.</summary>
        public string AlkalmazasmodString { get; set; } = "";
        public string SzamsorFeltetel { get; set; } = "";

        public List<DevizaArfolyam> DevizaArfolyamok { get; set; } = new List<DevizaArfolyam>();
        public string DevrovNev { get; set; } = "";

        #endregion

        #region Lista és nyomtatvány beállítások

        public int Karton { get; set; }
        public short Kapcsolva { get; set; }
        public short NegyedevesBerenKivuliAtad { get; set; }
        public bool KijeloltDolgozoAlkalmazasModok { get; set; }
        public List<int> KijeloltDolgozoAlkalmazasmodKodok { get; set; } = new List<int>();
        public int KijeloltSzervezetiEgysegekOVOK { get; set; }
        public List<int> KijeloltSzervezetiEgysegKodokOVOK { get; set; } = new List<int>();
        public int KijeloltSzervezetiEgysegek { get; set; }
        public List<int> KijeloltSzervezetiEgysegKodok { get; set; } = new List<int>();
        public bool KijeloltDolgozok { get; set; }
        public List<int> KijeloltDolgozoKodok { get; set; } = new List<int>();
        public int KartonDolgKod { get; set; }
        public int KartonDolgAlkId { get; set; }
        public short KartonEvtol { get; set; }
        public short KartonEvig { get; set; }
        public short KartonHotol { get; set; }
        public short KartonHoig { get; set; }
        public DateTime? ElszKezd { get; set; }
        public DateTime? ElszVeg { get; set; }
        public int ListaSzamfejtesenkentIsmetlodesbolHivtak { get; set; }
        public string NyomtatvanyAzonosito { get; set; } = "";
        public string NyomtipAzon { get; set; } = "";
        public short VonatkozasiIdoszak { get; set; }
        public int IdoszakosAdat { get; set; }
        public int ElteroIdoszak { get; set; }
        public DateTime ZaroHonapDat { get; set; }
        public DateTime HonapDat { get; set; }
        public string Munkaszam { get; set; } = "";
        public short BevallJelleg { get; set; }
        public short BevallGyak { get; set; }
        public int PIdoszak { get; set; }
        public int Lapsz { get; set; }
        public int AtalanyJogviszonyNap { get; set; }
        public string AtalanyFoglMin { get; set; } = "";
        public int AtalanyKiesNap { get; set; }

        #endregion

        /// <summary>
        /// Egy számfejtési sor (jogcím) a képletével és saját kiértékelőjével, a havi/éves
        /// korlátokkal.
        /// </summary>
        public class ParameterKiertekelovel
        {
            public string jogcimkod { get; set; } = "";
            public string keplet { get; set; } = "";
            public int JogcimTizedes { get; set; }
            public bool VanHaviMinimum { get; set; }
            public decimal HaviMinimumOsszeg { get; set; }
            public bool VanHaviMaximum { get; set; }
            public decimal HaviMaximumOsszeg { get; set; }
            public bool VanEvesMaximum { get; set; }
            public decimal EvesMaximumOsszeg { get; set; }
            /// <summary>A jogcím év eleji, eddigi értéke (EED), az éves maximumhoz.</summary>
            public decimal EvesErtek { get; set; }

            private KifejezesKiertekelo m_Kiertekelo = null;
            private BerKifejezesParameter m_KiertekeloBerPar = null;

            /// <summary>A sor kiértékelője (az utolsó Kiertekeles-é; a Hibauzenet innen olvasható).</summary>
            public KifejezesKiertekelo Kiertekelo { get { return m_Kiertekelo; } }

            /// <summary>
            /// A sor képletének értéke a BerPar környezetében; hiba esetén null (ok: Kiertekelo.Hibauzenet).
            /// </summary>
            public Ertek Kiertekeles(BerKifejezesParameter BerPar)
            {
                if (m_Kiertekelo == null || m_KiertekeloBerPar != BerPar)
                {
                    m_Kiertekelo = new KifejezesKiertekelo(true);
                    m_Kiertekelo.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(BerPar));
                    m_Kiertekelo.ErtelmezoRegisztralas(new BerNevErtelmezo(BerPar));
                    m_Kiertekelo.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(BerPar));
                    m_KiertekeloBerPar = BerPar;
                }
                if (m_Kiertekelo.Kifejezes != (keplet ?? ""))
                    m_Kiertekelo.Kifejezes = keplet;
                return m_Kiertekelo.Kiertekeles();
            }
        }


        #region Segédfüggvények

        private Dictionary<string, double> m_GlobalisValtozok = new Dictionary<string, double>();
        private HashSet<string> m_TovabbiAdatNevek = null;
        private Dictionary<string, double> m_UjEgyebValtozok = new Dictionary<string, double>();

        /// <summary>
        /// A változók vonatkozási napja: számfejtésnél a számfejtés dátuma, egyébként az
        /// időszak vége.
        /// </summary>
        private DateTime Vonatkozasi
        {
            get { return KepletTipus == (short)KifejParTipus.Szamfejtes ? Szamfejtdat : Datumig; }
        }

        /// <summary>A vonatkozási negyedév Index-edik (0-2) hónapjának napjai.</summary>
        private int NegyedevHonapNapjai(int Index)
        {
            int ho = ((Vonatkozasi.Month - 1) / 3) * 3 + 1 + Index;
            return DateTime.DaysInMonth(Vonatkozasi.Year, ho);
        }

        /// <summary>Névvel (nagybetűsen) tárolt érték; ismeretlen névnél kiértékelési hiba.</summary>
        private static double NevesErtek(Dictionary<string, double> Tar, string Nev, string Fajta)
        {
            double e;
            if (Nev != null && Tar.TryGetValue(Nev.ToUpper(), out e))
                return e;
            throw new KifejezesException(null, "Ismeretlen " + Fajta + ": " + Nev);
        }

        /// <summary>Az atalány negyedév sorszáma (1-4) a vonatkozási napból.</summary>
        public int GetAtalanyNegyedev()
        {
            return (Vonatkozasi.Month - 1) / 3 + 1;
        }

        /// <summary>
        /// Az időszak (Datumtol) előtti négy naptári negyedév: Kezdet az első negyedév első napja,
        /// Veg az utolsó negyedév utolsó napja; Ev a négy negyedév előtti nap (a kezdet előtti
        /// év vége).
        /// </summary>
        public bool ElozoNegyNegyedEvIntervall(ref DateTime Ev, ref DateTime Veg, ref DateTime Kezdet, ref string Hiba)
        {
            DateTime negyedevKezd = new DateTime(Datumtol.Year, ((Datumtol.Month - 1) / 3) * 3 + 1, 1);
            Veg = negyedevKezd.AddDays(-1);
            Kezdet = negyedevKezd.AddMonths(-12);
            Ev = Kezdet.AddDays(-1);
            return true;
        }

        private static readonly string[] s_Egyes = { "", "egy", "kettő", "három", "négy", "öt", "hat", "hét", "nyolc", "kilenc" };
        private static readonly string[] s_EgyesElotag = { "", "egy", "két", "három", "négy", "öt", "hat", "hét", "nyolc", "kilenc" };
        private static readonly string[] s_Tizes = { "", "tíz", "húsz", "harminc", "negyven", "ötven", "hatvan", "hetven", "nyolcvan", "kilencven" };
        private static readonly string[] s_TizesElotag = { "", "tizen", "huszon", "harminc", "negyven", "ötven", "hatvan", "hetven", "nyolcvan", "kilencven" };

        /// <summary>
        /// Egész szám betűkkel (pl. 1234 = "ezerkétszázharmincnégy", 25300 =
        /// "huszonötezer-háromszáz"); 2000 fölött az ezres csoportok között kötőjel áll.
        /// </summary>
        public string SzamToSzoveg(int Szam)
        {
            if (Szam == 0) return "nulla";
            if (Szam < 0) return "mínusz " + SzamToSzoveg(-(long)Szam);
            return SzamToSzoveg((long)Szam);
        }

        private static string SzamToSzoveg(long Szam)
        {
            string[] nevek = { "", "ezer", "millió", "milliárd" };
            List<string> csoportok = new List<string>();
            int i = 0;
            long n = Szam;
            while (n > 0)
            {
                int csop = (int)(n % 1000);
                n /= 1000;
                if (csop != 0)
                {
                    string sz = (i > 0 && csop == 1 && Szam < 2000) ? "" : HaromJegy(csop, i > 0);
                    csoportok.Insert(0, sz + nevek[i]);
                }
                i++;
            }
            return String.Join(Szam > 2000 ? "-" : "", csoportok);
        }

        private static string HaromJegy(int Szam, bool Elotag)
        {
            int szaz = Szam / 100, tiz = (Szam / 10) % 10, egy = Szam % 10;
            string s = "";
            if (szaz > 0) s += (szaz == 1 ? "" : s_EgyesElotag[szaz]) + "száz";
            if (tiz > 0) s += egy == 0 ? s_Tizes[tiz] : s_TizesElotag[tiz];
            if (egy > 0) s += Elotag ? s_EgyesElotag[egy] : s_Egyes[egy];
            return s;
        }

        #endregion

        /// <summary>
        /// A még nem megírt adatlekérdezések hibája: a képlet kiértékelése ezzel a szöveggel áll meg.
        /// </summary>
        private static KifejezesException NincsMegirva(string Nev)
        {
            return new KifejezesException(null, Nev + ": az adat lekérdezése még nincs megírva");
        }

        private static bool NincsMegirva(string Nev, ref string Hiba)
        {
            Hiba = Nev + ": az adat lekérdezése még nincs megírva";
            return false;
        }
    }
}
