using System;
using System.Collections.Generic;
using System.Linq;
using berdotnet;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A letiltások levonása a számfejtés utolsó körében: a dolgozó érvényes letiltásai
    /// (prioritás szerint) és felbontásai a levonható kereten belül; a levont összegek
    /// letiltás-típusonként a típus jogcímére (letilt_jogcim) kerülnek a segédtárba, a levonás
    /// sorai (DolgLevontLetilt) a LevontLetiltSegedVisszaIr-rel a számfejtéshez.
    /// </summary>
    public partial class BerKifejezesParameter
    {
        /// <summary>levont_fajta: 0 a program számolta, 1 a felhasználó rögzítette, 2 átszámolásnál nem átvezetett.</summary>
        private const short LEVONT_SZAMOLT = 0, LEVONT_ROGZITETT = 1, LEVONT_NEM_ATVEZETETT = 2;

        private List<DolgLevontLetilt> m_LevontSeged = new List<DolgLevontLetilt>();

        /// <summary>The value of a garnishment formula in the current payroll; an empty formula gives Ures.</summary>
        private static bool LetiltKepletErtek(KifejezesKiertekelo KifKiert, string Keplet, double Ures, ref double KepletErtek, List<string> Uzenetek)
        {
            if (string.IsNullOrWhiteSpace(Keplet))
            {
                KepletErtek = Ures;
                return true;
            }
            KifKiert.Kifejezes = Keplet;
            Ertek e = KifKiert.Kiertekeles();
            if (e == null || (e.ErtekTipus != Ertek.Tipus.EgeszErtek && e.ErtekTipus != Ertek.Tipus.LebegopontosErtek))
            {
                Uzenetek.Add("Hiba a letiltás képletének kiértékelésében: " + Keplet + Environment.NewLine + (e == null ? KifKiert.Hibauzenet : "A képlet értéke nem szám"));
                return false;
            }
            KepletErtek = e.ErtekTipus == Ertek.Tipus.EgeszErtek ? e.EgeszErtek : e.LebegopontosErtek;
            return true;
        }

        /// <summary>
        /// Computes the garnishments of the payroll. The base (LetiltAlapKeplet, for child
        /// support types LetiltGyerektartasAlapKeplet) gives the deductible frame: the garnishment's
        /// own percentage (max_szaz) or MaxVonhatoSzaz of the base; with Korlatozas the part of the
        /// base above KorlatozasNelkuliJovedelemHatarKeplet is deductible in full; the frame never
        /// cuts into the minimum net (MinimumNettoKeplet) unless the garnishment says so
        /// (nincs_minnetto). Garnishments share the frame in priority order; a split deducts its
        /// monthly amount or percentage (periodic) or the rest of its total. Rows the user
        /// recorded or left unchanged (levont_fajta 1, 2) keep their amount. Volt: some amount
        /// could not be deducted in full (the reasons in Uzenetek). False: no garnishment to
        /// deduct or the parameters are missing, so no further pass is needed.
        /// </summary>
        public bool VoltLetiltas(KifejezesKiertekelo KifKiert, out bool Volt, ref List<string> Uzenetek)
        {
            Volt = false;
            if (Uzenetek == null) Uzenetek = new List<string>();
            m_LevontSeged = new List<DolgLevontLetilt>();
            int dolgkod = DolgKod != 0 ? DolgKod : (dbclient.GetDolgAlk(DolgAlkId) ?? new Dolgalk()).dolg_kod;
            DateTime nap = Szamfejtdat.Date;
            List<DolgLetilt> letiltasok = dbclient.GetLetiltForDolg(dolgkod)
                .Where(l => (l.dletilt_beerk == null || l.dletilt_beerk.Value.Date <= nap) && (l.dletilt_megszun == null || l.dletilt_megszun.Value.Date >= nap)
                    && !dbclient.DolgLetiltSzunetel(dolgkod, l.dletilt_azon, nap))
                .ToList();
            if (letiltasok.Count == 0)
                return false;
            LetiltParameter par = dbclient.GetLetiltParameter(Ev);
            if (par == null)
            {
                Volt = true;
                Uzenetek.Add("Nincsenek megadva a(z) " + Ev + ". év letiltás paraméterei");
                return false;
            }
            DolgSzamsorlevalogat(false);
            double alap = 0, gyalap = 0, minnetto = 0, hatar = 0;
            if (!LetiltKepletErtek(KifKiert, par.LetiltAlapKeplet, 0, ref alap, Uzenetek)
                || !LetiltKepletErtek(KifKiert, par.LetiltGyerektartasAlapKeplet, alap, ref gyalap, Uzenetek)
                || !LetiltKepletErtek(KifKiert, par.MinimumNettoKeplet, 0, ref minnetto, Uzenetek)
                || !LetiltKepletErtek(KifKiert, par.Korlatozas == 1 ? par.KorlatozasNelkuliJovedelemHatarKeplet : "", double.MaxValue, ref hatar, Uzenetek))
            {
                Volt = true;
                return false;
            }
            List<DolgLevontLetilt> rogzitett = dbclient.GetDolgLevontLetiltForSzamfejt(DolgAlkId, Szamfejtdat)
                .Where(r => r.levont_fajta == LEVONT_ROGZITETT || r.levont_fajta == LEVONT_NEM_ATVEZETETT).ToList();
            Dictionary<string, decimal> jogcimre = new Dictionary<string, decimal>();
            decimal levontOssz = 0m;
            foreach (DolgLetilt l in letiltasok)
            {
                LetiltTipus tipus = dbclient.GetLetiltTipus(l.letilt_tipus);
                bool gyerektartas = tipus != null && (tipus.letilt_nev ?? "").ToLower().Contains("gyerektart");
                double lalap = gyerektartas ? gyalap : alap;
                double szaz = (double)(l.max_szaz ?? par.MaxVonhatoSzaz);
                double keret = Math.Min(lalap, hatar) * szaz / 100.0 + Math.Max(0, lalap - hatar);
                if (l.nincs_minnetto != 1)
                    keret = Math.Min(keret, lalap - minnetto);
                decimal marad = Math.Max(0m, Math.Round((decimal)keret, 0, MidpointRounding.AwayFromZero) - levontOssz);
                foreach (DolgLetiltFelbont f in dbclient.GetLetiltFelbontForDolgLetilt(dolgkod, l.dletilt_azon))
                {
                    decimal osszeg;
                    DolgLevontLetilt kesz = rogzitett.FirstOrDefault(r => r.dletilt_azon == l.dletilt_azon && r.dlfelbont_azon == f.dlfelbont_azon);
                    if (kesz != null)
                        osszeg = kesz.levont_letilt ?? 0m;
                    else
                    {
                        decimal kell;
                        if (f.dlfelbont_idoszakos == 1)
                        {
                            if (f.dlfelbont_idoszakosvege != null && f.dlfelbont_idoszakosvege.Value.Date < Datumtol.Date)
                                continue;
                            kell = f.dlfelbont_fixszaz == 1 ? Math.Round((decimal)lalap * (f.dlfelbont_szaz ?? 0m) / 100m, 0, MidpointRounding.AwayFromZero) : (f.dlfelbont_osszeg ?? 0m);
                        }
                        else
                            kell = (f.dlfelbont_osszeg ?? 0m) - dbclient.GetLevontOsszegForFelbont(dolgkod, l.dletilt_azon, f.dlfelbont_azon, DolgAlkId, Szamfejtdat);
                        if (kell <= 0m)
                            continue;
                        osszeg = Math.Min(kell, marad);
                        if (osszeg < kell)
                        {
                            Volt = true;
                            Uzenetek.Add("A(z) " + l.dletilt_megnev + " letiltás " + f.dlfelbont_nev + " felbontásából " + kell.ToString("N0") + " helyett csak "
                                + osszeg.ToString("N0") + " vonható le");
                        }
                        if (osszeg <= 0m)
                            continue;
                        m_LevontSeged.Add(new DolgLevontLetilt()
                        {
                            dolg_kod = dolgkod, dletilt_azon = l.dletilt_azon, dlfelbont_azon = f.dlfelbont_azon, dolg_alk_id = DolgAlkId,
                            fej_datum = Szamfejtdat, levont_letilt = osszeg, levont_fajta = LEVONT_SZAMOLT, levont_korlatfigy = 0
                        });
                    }
                    marad = Math.Max(0m, marad - osszeg);
                    levontOssz += osszeg;
                    if (tipus != null && !string.IsNullOrWhiteSpace(tipus.letilt_jogcim))
                    {
                        decimal e;
                        jogcimre.TryGetValue(tipus.letilt_jogcim, out e);
                        jogcimre[tipus.letilt_jogcim] = e + osszeg;
                    }
                }
            }
            foreach (KeyValuePair<string, decimal> kv in jogcimre)
                m_SzsorSeged[kv.Key] = kv.Value;
            return true;
        }

        /// <summary>Replaces the payroll's program-calculated deduction rows with the last computed ones (saved by SaveChanges).</summary>
        public void LevontLetiltSegedVisszaIr()
        {
            dbclient.LevontLetiltTorolForSzamfejt(DolgAlkId, Szamfejtdat, LEVONT_SZAMOLT);
            foreach (DolgLevontLetilt r in m_LevontSeged)
                dbclient.LevontLetiltHozzaad(r);
            m_LevontSeged = new List<DolgLevontLetilt>();
        }

        /// <summary>Deletes the payroll's deduction rows that are recalculated (program-calculated and not carried ones), not saved.</summary>
        public void DeleteLevontLetilts()
        {
            dbclient.LevontLetiltTorolForSzamfejt(DolgAlkId, Szamfejtdat, LEVONT_SZAMOLT, LEVONT_NEM_ATVEZETETT);
            m_LevontSeged = new List<DolgLevontLetilt>();
        }

        /// <summary>Marks the payroll's program-calculated deduction rows as not carried in the recalculation (levont_fajta 2).</summary>
        public void SetLevontLetiltsToNoUpdated()
        {
            dbclient.LevontLetiltFajtaAllit(DolgAlkId, Szamfejtdat, LEVONT_SZAMOLT, LEVONT_NEM_ATVEZETETT);
        }
    }
}
