using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// The members that the import (xmlimport), the simplified-employment day control and the
    /// document type, group and supplement windows call.
    /// </summary>
    public partial class berdataprovider
    {
        /// <summary>The common object context, for the import that runs in one transaction over its connection.</summary>
        public BerKozosEntities kkdc { get { return Kozos; } }

        public bool AlapszMuv(Alapsz rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Alapsz, rec, muv, ref hiba); }

        public bool CsoportMuv(Csoport rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Csoport, rec, muv, ref hiba); }

        public bool DoktipMuv(Doktip rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Doktip, rec, muv, ref hiba); }

        public bool EgyebvaltMuv(EgyebValt rec, short muv, ref string hiba) { return TorzsMuv(Kozos.EgyebValt, rec, muv, ref hiba); }

        public bool IdoszakMuv(Idoszak_ber rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Idoszak_ber, rec, muv, ref hiba); }

        public bool CegIdoszakMuv(CegIdoszak rec, short muv, ref string hiba) { return TorzsMuv(Ceg.CegIdoszaks, rec, muv, ref hiba); }

        public bool EpotlekMuv(Epotlek rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Epotleks, rec, muv, ref hiba); }

        /// <summary>The employment's monthly allowances (egészségügyi pótlék) of the year.</summary>
        public List<Epotlek> GetAllEpotlekForEv(int dolg_alk_id, short ev)
        {
            return Ceg.Epotleks.Where(e => e.dolg_alk_id == dolg_alk_id && e.epotlek_ev == ev).OrderBy(e => e.epotlek_honap).ToList();
        }

        /// <summary>The row of that employment, year and month is stored.</summary>
        public bool EpotlekExists(Epotlek rec)
        {
            return Ceg.Epotleks.Any(e => e.dolg_alk_id == rec.dolg_alk_id && e.epotlek_ev == rec.epotlek_ev && e.epotlek_honap == rec.epotlek_honap);
        }

        public bool FeladParamSzervMuv(FeladParamSzerv rec, short muv, ref string hiba) { return TorzsMuv(Ceg.FeladParamSzervs, rec, muv, ref hiba); }

        public bool DolgKodExists(int dolg_kod) { return Ceg.Dolgozoes.Any(d => d.dolg_kod == dolg_kod); }

        public bool DolgalkDatumIdoadatExist(int dolg_alk_id, DateTime datum) { return Ceg.Idoadats.Any(i => i.dolg_alk_id == dolg_alk_id && i.datum == datum); }

        /// <summary>The FEOR code of the older (1993) edition exists.</summary>
        public bool Feor93Exists(string feor_kod) { return Kozos.Feor.Any(f => f.feor_kod == feor_kod); }

        public bool IdokodExists(string ido_kod) { return Kozos.Idokod.Any(i => i.ido_kod == ido_kod); }

        /// <summary>
        /// Sets the logical deletion flag of a simplified-employment day: 0 not deleted, 1 deleted
        /// and reported in time, 2 deleted after it was reported.
        /// </summary>
        public bool EfoglLogikaiTorolAllit(int ef_azon, short torolt, ref string hiba)
        {
            Efoglalk rec = Ceg.Efoglalks.FirstOrDefault(e => e.ef_azon == ef_azon);
            if (rec == null)
            {
                hiba = "Nincs ilyen egyszerűsített foglalkoztatás: " + ef_azon;
                return false;
            }
            rec.ef_torolt = torolt;
            return TorzsMuv(Ceg.Efoglalks, rec, 1, ref hiba);
        }

        public int UjDoktipAzon(bool rendszer) { return UjKodTartomanyban(Kozos.Doktip.Select(d => d.doktip_azon).ToList(), rendszer); }

        public int UjFeladParamTipusKod(short ev, bool rendszer) { return UjKodTartomanyban(Kozos.FeladParamTipus.Where(f => f.ev == ev).Select(f => f.fpt_tip).ToList(), rendszer); }

        public string CimXmlbe(cimtipus cim) { return ParamXmlbe(cim); }

        public string EgyebvaltParameterXmlbe(List<EgyebValtAdat> valtozok) { return ParamXmlbe(valtozok); }

        public string KedvezEgyebAdatXmlbe(kedvezmenyegyebtipus adat) { return ParamXmlbe(adat); }

        public string MunkarendParameterXmlbe(MunkarendParameter par) { return ParamXmlbe(par); }

        /// <summary>The imported further data in the "ta" form that TovabbiAdatXmlbe writes.</summary>
        public string TovabbiImportaltAdatXmlbe(List<TovabbiAdat> adatok) { return TovabbiAdatXmlbe(adatok); }
    }
}
