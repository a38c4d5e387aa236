using System;
using System.Globalization;

namespace KifejezesKiertekeloLib
{
    /// <summary>
    /// Egy kifejezés (rész)eredménye: szöveg, egész, lebegőpontos vagy logikai érték.
    /// Az ErtekTipus száma: 1 - szöveg, 2 - egész, 3 - lebegőpontos, 4 - logikai.
    /// </summary>
    public class Ertek
    {
        /// <summary>
        /// Az ErtekTipus értékei.
        /// </summary>
        public static class Tipus
        {
            public const int SzovegErtek = 1;
            public const int EgeszErtek = 2;
            public const int LebegopontosErtek = 3;
            public const int LogikaiErtek = 4;
        }

        private int m_ErtekTipus;
        private string m_SzovegErtek = "";
        private int m_EgeszErtek;
        private double m_LebegopontosErtek;
        private bool m_LogikaiErtek;

        private Ertek(int tipus)
        {
            m_ErtekTipus = tipus;
        }

        public int ErtekTipus { get { return m_ErtekTipus; } }
        public string SzovegErtek { get { return m_SzovegErtek; } }
        public int EgeszErtek { get { return m_EgeszErtek; } }
        public double LebegopontosErtek { get { return m_LebegopontosErtek; } }
        public bool LogikaiErtek { get { return m_LogikaiErtek; } }

        public static Ertek UjSzovegErtek(string Szoveg)
        {
            Ertek e = new Ertek(Tipus.SzovegErtek);
            e.m_SzovegErtek = Szoveg ?? "";
            return e;
        }

        public static Ertek UjEgeszErtek(int Szam)
        {
            Ertek e = new Ertek(Tipus.EgeszErtek);
            e.m_EgeszErtek = Szam;
            return e;
        }

        public static Ertek UjLebegopontosErtek(double Szam)
        {
            Ertek e = new Ertek(Tipus.LebegopontosErtek);
            e.m_LebegopontosErtek = Szam;
            return e;
        }

        public static Ertek UjLogikaiErtek(bool Logikai)
        {
            Ertek e = new Ertek(Tipus.LogikaiErtek);
            e.m_LogikaiErtek = Logikai;
            return e;
        }

        /// <summary>
        /// Egész vagy lebegőpontos érték-e.
        /// </summary>
        public bool Szam
        {
            get { return m_ErtekTipus == Tipus.EgeszErtek || m_ErtekTipus == Tipus.LebegopontosErtek; }
        }

        /// <summary>
        /// A számérték double-ként (egész és lebegőpontos értékre).
        /// </summary>
        public double SzamErtek
        {
            get { return m_ErtekTipus == Tipus.EgeszErtek ? (double)m_EgeszErtek : m_LebegopontosErtek; }
        }

        public override string ToString()
        {
            switch (m_ErtekTipus)
            {
                case Tipus.SzovegErtek: return m_SzovegErtek;
                case Tipus.EgeszErtek: return m_EgeszErtek.ToString(CultureInfo.CurrentCulture);
                case Tipus.LebegopontosErtek: return m_LebegopontosErtek.ToString("0.##########", CultureInfo.CurrentCulture);
                case Tipus.LogikaiErtek: return m_LogikaiErtek ? "Igaz" : "Hamis";
            }
            return "";
        }
    }

    /// <summary>
    /// Az Ertek.ErtekTipus értékei rövid nevekkel (Tort = lebegőpontos).
    /// </summary>
    public static class ErtekTipus
    {
        public const int Szoveg = Ertek.Tipus.SzovegErtek;
        public const int Egesz = Ertek.Tipus.EgeszErtek;
        public const int Tort = Ertek.Tipus.LebegopontosErtek;
        public const int Logikai = Ertek.Tipus.LogikaiErtek;
    }

    /// <summary>
    /// The numeric Ertek.ErtekTipus values under the names BerPdf.KeresetIgazolasIr uses.
    /// </summary>
    public static class TokenTypes
    {
        public const int Number = Ertek.Tipus.EgeszErtek;
        public const int Float = Ertek.Tipus.LebegopontosErtek;
    }
}
