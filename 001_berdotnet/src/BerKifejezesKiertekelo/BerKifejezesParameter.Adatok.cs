using System;
using System.Collections.Generic;
using berdotnet;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A bérfüggvények (Ber*FunkcioToken) adatlekérdezései és a számfejtés adatainak kezelése.
    /// </summary>
    public partial class BerKifejezesParameter
    {
        /// <summary>
        /// Loads the global variables of the payroll year (EgyebValt) and the other variables
        /// (UjEValt) with their values valid on Szamfejtdat; names are kept upper-cased.
        /// </summary>
        public void GlobalisValtozoTolt()
        {
            m_GlobalisValtozok.Clear();
            EgyebValt ev = dbclient.GetEgyebParForEv(Szamfejtdat.Year);
            if (ev != null && !string.IsNullOrWhiteSpace(ev.valtozok))
            {
                foreach (EgyebValtAdat a in dbclient.EgyebValtParameterXmlbol(ev.valtozok) ?? new List<EgyebValtAdat>())
                {
                    if (!string.IsNullOrWhiteSpace(a.ValtNev))
                        m_GlobalisValtozok[a.ValtNev.Trim().ToUpper()] = a.ValtErtek;
                }
            }
            m_UjEgyebValtozok.Clear();
            foreach (KeyValuePair<string, double> kv in dbclient.GetUjEgyebValtozokErteke(Szamfejtdat))
                m_UjEgyebValtozok[kv.Key.Trim().ToUpper()] = kv.Value;
            m_TovabbiAdatNevek = null;
            m_CegAltPar = null;
            m_JogcimKodok = null;
            m_CsoportSulyok.Clear();
            m_CsoportSulyokMind.Clear();
            m_AlkKarDolgAlkId = -1;
        }

        /// <summary>Clears the card (karton) selection: employee, employment, years and months.</summary>
        public void KartonUrit()
        {
            KartonDolgKod = 0;
            KartonDolgAlkId = 0;
            KartonEvtol = 0;
            KartonEvig = 0;
            KartonHotol = 0;
            KartonHoig = 0;
        }

        /// <summary>
        /// Drops the cached taxation mode values so the next read queries them again. The getters
        /// of this class keep no such cache (each read queries), so there is nothing to drop.
        /// </summary>
        public void AdozasmodValtozoUrit()
        {
        }

        /// <summary>
        /// Drops the cached time data (idoadat) days so the next read queries them again.
        /// </summary>
        public void IdoAdatValtozoUrit()
        {
            m_IdoNapok = null;
        }

        /// <summary>The workdays between the two days (both included) by the company's calendar.</summary>
        public int GetMunkanapokSzama_Intervall(DateTime Datumtol, DateTime Datumig)
        {
            return dbclient.NaptarGetMunkanapokSzama(Datumtol, Datumig);
        }

        /// <summary>The leaving date of the employment (DolgAlkId); null when it has none.</summary>
        public DateTime? GetKilepDat()
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            return da == null ? null : da.dolg_alk_kilep;
        }

        /// <summary>
        /// ALK: 1 when the employment's mode (alk_azon) is among the listed modes (found in the
        /// text), else 0; false when the employment does not exist.
        /// </summary>
        public bool DolgozoAlkalmazasAzonositoSzerepelAFelsoroltakKozott(string Alkmodok, ref int Szerepel, ref string Hiba)
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            if (da == null)
            {
                Hiba = "Nincs ilyen alkalmazás: " + DolgAlkId;
                return false;
            }
            Szerepel = !string.IsNullOrEmpty(da.alk_azon) && (Alkmodok ?? "").Contains(da.alk_azon) ? 1 : 0;
            return true;
        }

        public bool JogcimAlapErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimAlapErtek", ref Hiba);
        }

        public bool DolgozoAlkalmazasNfuvarSzamol(string Tipus, string Kapcsolt, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("DolgozoAlkalmazasNfuvarSzamol", ref Hiba);
        }

        public bool JogcimErtekOVOKSzakk(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimErtekOVOKSzakk", ref Hiba);
        }

        public bool IsGlobalisValtozo(string Nev)
        {
            return m_GlobalisValtozok.ContainsKey(Nev.ToUpper());
        }

        public bool IsTovabbiAdat(string Nev)
        {
            if (m_TovabbiAdatNevek == null)
                m_TovabbiAdatNevek = new HashSet<string>(dbclient.GetAllBpvaltNevToUpper());
            return m_TovabbiAdatNevek.Contains(Nev.ToUpper());
        }

        public bool IsUjEgyebValtozo(string Nev)
        {
            return m_UjEgyebValtozok.ContainsKey(Nev.ToUpper());
        }

        public bool JogcimErtekOVOKSzakkH(string Jogcim, int Szorzo, DateTime Datumtol, DateTime Datumig, bool Havonta, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimErtekOVOKSzakkH", ref Hiba);
        }

        public bool JogcimErtekKIVANemKorona(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimErtekKIVANemKorona", ref Hiba);
        }

        public bool ANYErtek(int Kod, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("ANYErtek", ref Hiba);
        }

        public bool JogcimAlapErtekOVOK(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimAlapErtekOVOK", ref Hiba);
        }

        public bool JogcimElteresErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimElteresErtek", ref Hiba);
        }

        public bool CsoportElteresErtek(string Csoport, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("CsoportElteresErtek", ref Hiba);
        }

        public bool TavolletiDijOrakQ(int ElozoHo, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("TavolletiDijOrakQ", ref Hiba);
        }

        public bool JogcimSzochoErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimSzochoErtek", ref Hiba);
        }

        public bool JogcimKIVAErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimKIVAErtek", ref Hiba);
        }

        public bool JogcimKIVAErtekOVOK(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("JogcimKIVAErtekOVOK", ref Hiba);
        }

        public bool IngErtek(DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("IngErtek", ref Hiba);
        }

        public bool KberSzamol(string Jogcim, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("KberSzamol", ref Hiba);
        }

        public bool SzochoNemKerErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("SzochoNemKerErtek", ref Hiba);
        }

        public bool ANYHasonlitErtek(int Ertek, string Kod, ref int Honap, ref string Hiba)
        {
            return NincsMegirva("ANYHasonlitErtek", ref Hiba);
        }

        /// <summary>
        /// AM: 1 when the employment's quality code (alkmin_kod) equals the given one, else 0;
        /// false when the employment does not exist.
        /// </summary>
        public bool DolgozoAlkalmazasminosegEgyezik(string Alkminoseg, ref int Egyezik, ref string Hiba)
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            if (da == null)
            {
                Hiba = "Nincs ilyen alkalmazás: " + DolgAlkId;
                return false;
            }
            Egyezik = (da.alkmin_kod ?? "").Trim() == (Alkminoseg ?? "").Trim() ? 1 : 0;
            return true;
        }

        public bool AtalanyadozoFoglMinEgyezik(string FoglMin, ref int Egyezik, ref string Hiba)
        {
            Egyezik = (AtalanyFoglMin ?? "").Trim() == (FoglMin ?? "").Trim() ? 1 : 0;
            return true;
        }

        public bool LetszamSzamol(ref double Letszam, DateTime Datumtol, DateTime Datumig, ref string Hiba)
        {
            return NincsMegirva("LetszamSzamol", ref Hiba);
        }

        public bool KIVAHO(DateTime Datum, ref double KIVA, ref string Hiba)
        {
            return NincsMegirva("KIVAHO", ref Hiba);
        }
    }
}
