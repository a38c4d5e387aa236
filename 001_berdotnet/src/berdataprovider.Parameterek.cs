using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// The data provider members of the parameter windows: the tree window
    /// parameterek/treeparam and the windows and popups it reaches.
    /// </summary>
    public partial class berdataprovider
    {
        #region Adótábla, címlet, deviza, árfolyam
        public bool AdotablaMuv(Adotabla rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Adotabla, rec, muv, ref hiba); }

        public List<Adotabla> GetAdotablaForEvTipus(int ev, int tipus)
        {
            return Kozos.Adotabla.Where(a => a.ev == ev && a.at_tip == tipus).OrderBy(a => a.at_also).ToList();
        }

        public bool CimletMuv(Cimlet rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Cimlet, rec, muv, ref hiba); }

        public List<Cimlet> GetAllCimlet()
        {
            return Kozos.Cimlet.OrderByDescending(c => c.cim_ertek).ToList();
        }

        public bool BDevizaTipMuv(BDevizaTip rec, short muv, ref string hiba) { return TorzsMuv(Ceg.BDevizaTips, rec, muv, ref hiba); }

        public bool BSzfejArfolyamMuv(BSzfejArfolyam rec, short muv, ref string hiba) { return TorzsMuv(Ceg.BSzfejArfolyams, rec, muv, ref hiba); }

        public List<BSzfejArfolyam> GetAllArfolyamForDev(string devrovnev)
        {
            return Ceg.BSzfejArfolyams.Where(a => a.devrovnev == devrovnev).OrderByDescending(a => a.fej_datum).ToList();
        }

        public bool VanArfolyamDevizahoz(string devrovnev)
        {
            return Ceg.BSzfejArfolyams.Any(a => a.devrovnev == devrovnev);
        }

        /// <summary>The rate of the currency in force on datum: the latest one recorded up to that day; null when none (BerPdf.FizbizIr then takes 1).</summary>
        public decimal? BSzfejArfolyamDatum(string devrovnev, DateTime datum)
        {
            BSzfejArfolyam a = Ceg.BSzfejArfolyams.Where(r => r.devrovnev == devrovnev && r.fej_datum <= datum)
                .OrderByDescending(r => r.fej_datum).FirstOrDefault();
            return a == null ? (decimal?)null : a.devertk;
        }

        /// <summary>Whether any pay slip of the company is dated fej_datum.</summary>
        public bool SzfejDatumExists(DateTime fej_datum)
        {
            return Ceg.Szfejs.Any(s => s.fej_datum == fej_datum);
        }

        /// <summary>Whether the employment already has a pay slip dated fej_datum.</summary>
        public bool SzfejDatumExists(int dolg_alk_id, DateTime fej_datum)
        {
            return Ceg.Szfejs.Any(s => s.dolg_alk_id == dolg_alk_id && s.fej_datum == fej_datum);
        }

        /// <summary>Whether any currency other than the forint stands in the company's records.</summary>
        public bool CegbenHasznaltDevizat()
        {
            return Ceg.Besbers.Any(b => b.devrovnev != null && b.devrovnev != "" && b.devrovnev != "HUF")
                || Ceg.BSzfejArfolyams.Any();
        }
        #endregion

        #region Beosztás, naptár
        public List<Beoszta> GetAllBeosztas()
        {
            return Ceg.Beosztas.OrderBy(b => b.beosztas_nev).ToList();
        }

        public bool BeosztasMuv(Beoszta rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Beosztas, rec, muv, ref hiba); }

        /// <summary>Whether an employment is linked to the schedule.</summary>
        public bool BeosztasHasznalt(int beosztas_azon)
        {
            return Ceg.DolgAlkBeosztas.Any(d => d.beosztas_azon == beosztas_azon);
        }

        public bool BeosztasNaptarMuv(BeosztasNaptar rec, short muv, ref string hiba) { return TorzsMuv(Ceg.BeosztasNaptars, rec, muv, ref hiba); }

        public bool BeosztasPotlekMuv(BeosztasPotlek rec, short muv, ref string hiba) { return TorzsMuv(Ceg.BeosztasPotleks, rec, muv, ref hiba); }

        public List<BeosztasNaptar> GetBeoasztasNaptarForBeosztasEv(int beosztas_azon, int ev)
        {
            DateTime kezd = new DateTime(ev, 1, 1), veg = new DateTime(ev, 12, 31);
            return Ceg.BeosztasNaptars.Where(n => n.beosztas_azon == beosztas_azon && n.datum >= kezd && n.datum <= veg)
                .OrderBy(n => n.datum).ToList();
        }

        /// <summary>
        /// Copies the year's calendar days and allowances of schedule forras onto schedule cel,
        /// replacing what cel had in that year.
        /// </summary>
        public bool BeosztasNaptarMasol(int ev, int forras, int cel, ref string hiba)
        {
            DateTime kezd = new DateTime(ev, 1, 1), veg = new DateTime(ev, 12, 31);
            try
            {
                foreach (var n in Ceg.BeosztasNaptars.Where(n => n.beosztas_azon == cel && n.datum >= kezd && n.datum <= veg).ToList()) Ceg.BeosztasNaptars.DeleteObject(n);
                foreach (var p in Ceg.BeosztasPotleks.Where(n => n.beosztas_azon == cel && n.datum >= kezd && n.datum <= veg).ToList()) Ceg.BeosztasPotleks.DeleteObject(p);
                foreach (var n in Ceg.BeosztasNaptars.Where(n => n.beosztas_azon == forras && n.datum >= kezd && n.datum <= veg).ToList())
                    Ceg.BeosztasNaptars.AddObject(new BeosztasNaptar() { beosztas_azon = cel, datum = n.datum, naptipus = n.naptipus });
                foreach (var p in Ceg.BeosztasPotleks.Where(n => n.beosztas_azon == forras && n.datum >= kezd && n.datum <= veg).ToList())
                    Ceg.BeosztasPotleks.AddObject(new BeosztasPotlek() { beosztas_azon = cel, datum = p.datum, jogcimkod = p.jogcimkod, potlek_ora = p.potlek_ora });
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                UndoPending(Ceg);
                return false;
            }
        }

        /// <summary>
        /// Fills the schedule's calendar for the year from the statutory calendar (Naptar: 0 working
        /// day, 1 rest day, 2 public holiday; a day it lacks counts by the week): working days get
        /// ora hours, a public holiday becomes the schedule's type 3 (NapTipusok.Munkaszuneti).
        /// </summary>
        public bool BeosztasFromTorvenyesNaptar(int ev, int beosztas_azon, decimal ora, ref string hiba)
        {
            DateTime kezd = new DateTime(ev, 1, 1), veg = new DateTime(ev, 12, 31);
            try
            {
                Dictionary<DateTime, short> torvenyes = Kozos.Naptar.Where(n => n.datum >= kezd && n.datum <= veg).ToList()
                    .ToDictionary(n => n.datum, n => n.naptipus);
                foreach (var n in Ceg.BeosztasNaptars.Where(n => n.beosztas_azon == beosztas_azon && n.datum >= kezd && n.datum <= veg).ToList()) Ceg.BeosztasNaptars.DeleteObject(n);
                for (DateTime d = kezd; d <= veg; d = d.AddDays(1))
                {
                    short tipus;
                    if (!torvenyes.TryGetValue(d, out tipus))
                        tipus = (short)(d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday ? 1 : 0);
                    if (tipus == 2) tipus = (short)NapTipusok.Munkaszuneti;
                    Ceg.BeosztasNaptars.AddObject(new BeosztasNaptar() { beosztas_azon = beosztas_azon, datum = d, naptipus = tipus, ora = tipus == (short)NapTipusok.Munkanap ? ora : 0 });
                }
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                UndoPending(Ceg);
                return false;
            }
        }

        public bool NaptarMuv(Naptar rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Naptar, rec, muv, ref hiba); }

        public List<NaptarElter> GetAllNaptarElter(int ev)
        {
            DateTime kezd = new DateTime(ev, 1, 1), veg = new DateTime(ev, 12, 31);
            return Ceg.NaptarElters.Where(n => n.datum >= kezd && n.datum <= veg).OrderBy(n => n.datum).ToList();
        }

        public bool NaptarElterMuv(NaptarElter rec, short muv, ref string hiba) { return TorzsMuv(Ceg.NaptarElters, rec, muv, ref hiba); }

        public bool NaptarElterExists(DateTime datum)
        {
            return Ceg.NaptarElters.Any(n => n.datum == datum);
        }

        /// <summary>The pay slips of the company dated in the month of the changed calendar day.</summary>
        public List<Szfej> VanSzfejNaptarElterhez(Naptar rec)
        {
            DateTime kezd = new DateTime(rec.datum.Year, rec.datum.Month, 1), veg = kezd.AddMonths(1);
            return Ceg.Szfejs.Where(s => s.fej_datum >= kezd && s.fej_datum < veg).ToList();
        }

        /// <summary>Days between kezd and veg that the calendar marks as rest days (naptipus 1).</summary>
        public int NaptarGetPihenonapokSzama(DateTime kezd, DateTime veg)
        {
            return NaptarNapok(kezd, veg).Count(t => t == 1);
        }

        /// <summary>Days between kezd and veg that the calendar marks as public holidays (naptipus 2).</summary>
        public int NaptarGetMunkaszunetipokSzama(DateTime kezd, DateTime veg)
        {
            return NaptarNapok(kezd, veg).Count(t => t == 2);
        }

        /// <summary>The day type of each day from kezd to veg: the company's own calendar first, then the statutory one.</summary>
        private List<short> NaptarNapok(DateTime kezd, DateTime veg)
        {
            Dictionary<DateTime, short> torvenyes = Kozos.Naptar.Where(n => n.datum >= kezd && n.datum <= veg).ToList().ToDictionary(n => n.datum, n => n.naptipus);
            Dictionary<DateTime, short> elter = Ceg.NaptarElters.Where(n => n.datum >= kezd && n.datum <= veg).ToList().ToDictionary(n => n.datum, n => n.naptipus);
            List<short> napok = new List<short>();
            for (DateTime d = kezd.Date; d <= veg.Date; d = d.AddDays(1))
            {
                short t;
                if (!elter.TryGetValue(d, out t) && !torvenyes.TryGetValue(d, out t))
                    t = (short)(d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday ? 1 : 0);
                napok.Add(t);
            }
            return napok;
        }

        private static void UndoPending(ObjectContext ctx)
        {
            foreach (ObjectStateEntry e in ctx.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Added | System.Data.Entity.EntityState.Deleted | System.Data.Entity.EntityState.Modified).Where(e => !e.IsRelationship).ToList())
                Visszaallit(ctx, e.Entity);
        }

        /// <summary>Puts an entity whose change failed back as it stands in the database (an added one is dropped).</summary>
        private static void Visszaallit(ObjectContext ctx, object entity)
        {
            ObjectStateEntry e;
            if (!ctx.ObjectStateManager.TryGetObjectStateEntry(entity, out e)) return;
            if (e.State == System.Data.Entity.EntityState.Added) { ctx.Detach(entity); return; }
            try { ctx.Refresh(RefreshMode.StoreWins, entity); }
            catch (Exception) { ctx.Detach(entity); }
        }
        #endregion

        #region Munkaidőkeret
        public List<Idokeret> GetAllIdokeret()
        {
            return Ceg.Idokerets.OrderBy(k => k.keretkezd).ToList();
        }

        public bool IdokeretMuv(Idokeret rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Idokerets, rec, muv, ref hiba); }

        public DateTime? GetLastIdokeretVegDat()
        {
            return Ceg.Idokerets.Select(k => (DateTime?)k.keretveg).Max();
        }

        /// <summary>The length in months of the last working-time frame; 0 when there is none.</summary>
        public int GetMonthInLastIdokeret()
        {
            Idokeret k = Ceg.Idokerets.OrderByDescending(i => i.keretveg).FirstOrDefault();
            if (k == null) return 0;
            return (k.keretveg.Year - k.keretkezd.Year) * 12 + k.keretveg.Month - k.keretkezd.Month + 1;
        }

        public bool CegbenVanSzfejIdoszakban(DateTime kezd, DateTime veg)
        {
            return Ceg.Szfejs.Any(s => s.fej_datum >= kezd && s.fej_datum <= veg);
        }
        #endregion

        #region Egyéb paraméterek, e-mail sablonok, EU
        public bool AltalanosMuv(Altalano rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Altalanos, rec, muv, ref hiba); }

        public bool EmailSablonMuv(EmailSablon rec, short muv, ref string hiba) { return TorzsMuv(Kozos.EmailSablons, rec, muv, ref hiba); }

        public List<EmailSablon> GetAllEmailSablon()
        {
            return Kozos.EmailSablons.OrderBy(s => s.sablon_megnev).ToList();
        }

        public bool EUTorzsMuv(EUTorz rec, short muv, ref string hiba) { return TorzsMuv(Kozos.EUTorzs, rec, muv, ref hiba); }

        public bool UjEUTorzsMuv(UJEUTorz rec, short muv, ref string hiba) { return TorzsMuv(Ceg.UJEUTorzs, rec, muv, ref hiba); }

        public bool EUOraberMuv(EUOraber rec, short muv, ref string hiba) { return TorzsMuv(Kozos.EUOraber, rec, muv, ref hiba); }

        public bool UJEUOraberMuv(UJEUOraber rec, short muv, ref string hiba) { return TorzsMuv(Ceg.UJEUOrabers, rec, muv, ref hiba); }

        public List<EUTorz> GetAllEUTorzs()
        {
            return Kozos.EUTorzs.OrderBy(e => e.eu_nev).ToList();
        }

        public List<UJEUTorz> GetAllUjEUTorzs()
        {
            return Ceg.UJEUTorzs.OrderBy(e => e.eu_nev).ToList();
        }

        public List<EUOraber> GetAllEUOraberForOrszag(string eu_azon)
        {
            return Kozos.EUOraber.Where(e => e.eu_azon == eu_azon).OrderByDescending(e => e.eu_tol).ToList();
        }

        public List<UJEUOraber> GetAllUjEUOraberForOrszag(int ujeu_azon)
        {
            return Ceg.UJEUOrabers.Where(e => e.ujeu_azon == ujeu_azon).OrderByDescending(e => e.eu_tol).ToList();
        }

        public bool VanBerEUTorzshoz(string eu_azon)
        {
            return Kozos.EUOraber.Any(e => e.eu_azon == eu_azon);
        }

        public List<UjEValt> GetAllUjEValt()
        {
            return Kozos.UjEValt.OrderBy(v => v.vnev).ToList();
        }

        public List<UjEValtErv> GetAllErvForUjEvalt(string vnev)
        {
            return Kozos.UjEValtErv.Where(v => v.vnev == vnev).OrderByDescending(v => v.erv_tol).ToList();
        }

        public bool VanErvUjEvalthoz(string vnev)
        {
            return Kozos.UjEValtErv.Any(v => v.vnev == vnev);
        }

        public bool UjEvaltMuv(UjEValt rec, short muv, ref string hiba) { return TorzsMuv(Kozos.UjEValt, rec, muv, ref hiba); }

        public bool UjEValtErvMuv(UjEValtErv rec, short muv, ref string hiba) { return TorzsMuv(Kozos.UjEValtErv, rec, muv, ref hiba); }

        /// <summary>Whether the year has its other variables (EgyebValt) stored.</summary>
        public bool EgyebValtExists(int ev)
        {
            short sev = (short)ev;
            return Kozos.EgyebValt.Any(e => e.ev == sev);
        }

        public List<Utalando> GetAllUtalando(short ev)
        {
            return Kozos.Utalando.Where(u => u.ev == ev).OrderBy(u => u.utalando_azon).ToList();
        }

        public bool UtalandoMuv(Utalando rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Utalando, rec, muv, ref hiba); }

        public EvdeVioParam GetEvdeVioParam(short ev, short tipus)
        {
            return Kozos.EvdeVioParam.FirstOrDefault(p => p.ev == ev && p.tipus == tipus);
        }

        public bool EvdeVioParamParamMuv(EvdeVioParam rec, short muv, ref string hiba) { return TorzsMuv(Kozos.EvdeVioParam, rec, muv, ref hiba); }

        public LetiltParam GetLetiltParam(short ev)
        {
            return Kozos.LetiltParam.FirstOrDefault(p => p.ev == ev);
        }

        public bool LetiltParamMuv(LetiltParam rec, short muv, ref string hiba) { return TorzsMuv(Kozos.LetiltParam, rec, muv, ref hiba); }
        #endregion

        #region Jogcímek láthatósága, távolléti jogcímek
        public bool JogcimMegjelExists(JogcimMegjel rec)
        {
            return Ceg.JogcimMegjels.Any(j => j.ev == rec.ev && j.jogcimkod == rec.jogcimkod);
        }

        public bool JogcimMegjelMuv(JogcimMegjel rec, short muv, ref string hiba) { return TorzsMuv(Ceg.JogcimMegjels, rec, muv, ref hiba); }

        public bool TavolletiJogcimExists(TavolletiJogcim rec)
        {
            return Ceg.TavolletiJogcims.Any(j => j.ev == rec.ev && j.jogcimkod == rec.jogcimkod);
        }

        public bool TavolletiJogcimMuv(TavolletiJogcim rec, short muv, ref string hiba) { return TorzsMuv(Ceg.TavolletiJogcims, rec, muv, ref hiba); }
        #endregion

        #region KATA
        public List<KATAVall> GetAllKATAVall(short ev, bool csakazaktualis)
        {
            if (!csakazaktualis) return Ceg.KATAValls.OrderBy(v => v.vall_nev).ToList();
            DateTime kezd = new DateTime(ev, 1, 1), veg = new DateTime(ev, 12, 31);
            return Ceg.KATAValls.Where(v => Ceg.KATASzamlas.Any(s => s.vall_id == v.vall_id && s.szamla_kiall_dat >= kezd && s.szamla_kiall_dat <= veg)
                || Ceg.KapcsoltKATAs.Any(k => k.vall_id == v.vall_id && k.kapcs_tol <= veg && (k.kapcs_ig == null || k.kapcs_ig >= kezd)))
                .OrderBy(v => v.vall_nev).ToList();
        }

        public List<KapcsoltKATA> GetAllKapcsoltKATA(int vall_id)
        {
            return Ceg.KapcsoltKATAs.Where(k => k.vall_id == vall_id).OrderBy(k => k.kapcs_tol).ToList();
        }

        public List<KATASzamla> GetAllSzamlaforKATAVall(int vall_id, short ev, bool csakazaktualis)
        {
            var q = Ceg.KATASzamlas.Where(s => s.vall_id == vall_id);
            if (csakazaktualis)
            {
                DateTime kezd = new DateTime(ev, 1, 1), veg = new DateTime(ev, 12, 31);
                q = q.Where(s => s.szamla_kiall_dat >= kezd && s.szamla_kiall_dat <= veg);
            }
            return q.OrderBy(s => s.szamla_kiall_dat).ToList();
        }

        public List<KATAKiegy> GetAllKiegyforKATAVall(int vall_id)
        {
            return Ceg.KATAKiegies.Where(k => k.vall_id == vall_id).OrderBy(k => k.kiegy_dat).ToList();
        }

        public List<KATAKiegy> GetAllKiegyForKATASzamla(int szamla_id)
        {
            return Ceg.KATAKiegies.Where(k => k.szamla_id == szamla_id).OrderBy(k => k.kiegy_dat).ToList();
        }

        public bool KATAVallMuv(KATAVall rec, short muv, ref string hiba)
        {
            if (muv == 0 && rec.vall_id == 0) rec.vall_id = (Ceg.KATAValls.Select(v => (int?)v.vall_id).Max() ?? 0) + 1;
            return TorzsMuv(Ceg.KATAValls, rec, muv, ref hiba);
        }

        public bool KATASzamlaMuv(KATASzamla rec, short muv, ref string hiba)
        {
            if (muv == 0 && rec.szamla_id == 0) rec.szamla_id = (Ceg.KATASzamlas.Select(v => (int?)v.szamla_id).Max() ?? 0) + 1;
            return TorzsMuv(Ceg.KATASzamlas, rec, muv, ref hiba);
        }

        public bool KATAKiegyMuv(KATAKiegy rec, short muv, ref string hiba)
        {
            if (muv == 0 && rec.kiegy_id == 0) rec.kiegy_id = (Ceg.KATAKiegies.Select(v => (int?)v.kiegy_id).Max() ?? 0) + 1;
            return TorzsMuv(Ceg.KATAKiegies, rec, muv, ref hiba);
        }

        public bool KapcsoltKATAMuv(KapcsoltKATA rec, short muv, ref string hiba)
        {
            if (muv == 0 && rec.kapcs_id == 0) rec.kapcs_id = (Ceg.KapcsoltKATAs.Select(v => (int?)v.kapcs_id).Max() ?? 0) + 1;
            return TorzsMuv(Ceg.KapcsoltKATAs, rec, muv, ref hiba);
        }

        public bool KATANAVSzamlaMuv(KATANAVSzamla rec, short muv, ref string hiba) { return TorzsMuv(Ceg.KATANAVSzamlas, rec, muv, ref hiba); }

        /// <summary>Whether the online invoice was seen already; smallbusiness gets its stored small-business flag.</summary>
        public bool KATANavSzamlaExists(string transactionid, string invoicenumber, ref short smallbusiness)
        {
            KATANAVSzamla n = Ceg.KATANAVSzamlas.FirstOrDefault(s => s.transactionid == transactionid && s.invoicenumber == invoicenumber);
            if (n == null) return false;
            smallbusiness = n.smallbusiness;
            return true;
        }

        public bool VanSzamlaKATAVallhoz(int vall_id)
        {
            return Ceg.KATASzamlas.Any(s => s.vall_id == vall_id);
        }

        public bool VanKiegyKATASzamlahoz(int szamla_id)
        {
            return Ceg.KATAKiegies.Any(k => k.szamla_id == szamla_id);
        }

        /// <summary>Deletes the taxpayer's links (KapcsoltKATA); the taxpayer itself is deleted by KATAVallMuv.</summary>
        public bool DeleteKATAKapcsolt(int vall_id, ref string hiba)
        {
            try
            {
                foreach (var k in Ceg.KapcsoltKATAs.Where(k => k.vall_id == vall_id).ToList()) Ceg.KapcsoltKATAs.DeleteObject(k);
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                UndoPending(Ceg);
                return false;
            }
        }

        /// <summary>Whether the taxpayer already has an invoice of that number.</summary>
        public bool SzamlaszamExists(int vall_id, string szamla_szam)
        {
            return Ceg.KATASzamlas.Any(s => s.vall_id == vall_id && s.szamla_szam == szamla_szam);
        }

        /// <summary>Whether an invoice of that number stands for the taxpayer of that tax number (its first 8 digits).</summary>
        public bool SzamlaszamExists(string adoszam, string szamla_szam)
        {
            int vall_id = VallIdToAdoszam(adoszam);
            return vall_id != 0 && SzamlaszamExists(vall_id, szamla_szam);
        }

        /// <summary>The id of the taxpayer whose tax number begins with the same 8 digits; 0 when none.</summary>
        public int VallIdToAdoszam(string adoszam)
        {
            string torzs = (adoszam ?? string.Empty).Replace("-", "");
            if (torzs.Length > 8) torzs = torzs.Substring(0, 8);
            return Ceg.KATAValls.Where(v => v.vall_adoszam.Replace("-", "").StartsWith(torzs)).Select(v => v.vall_id).FirstOrDefault();
        }

        public int GetSzamlaidToSzamlaszam(int vall_id, string szamla_szam)
        {
            return Ceg.KATASzamlas.Where(s => s.vall_id == vall_id && s.szamla_szam == szamla_szam).Select(s => s.szamla_id).FirstOrDefault();
        }
        #endregion

        #region A dolgozó adatai (listák a karton nyomtatásához és az ablakokhoz)
        public List<Adokedv> GetAdokedvForDolg(int dolg_kod) { return Ceg.Adokedvs.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.akedv_tol).ToList(); }

        public List<Besber> GetBesorolasiBerForDolgAlk(int dolg_alk_id) { return Ceg.Besbers.Where(a => a.dolg_alk_id == dolg_alk_id).OrderBy(a => a.kezd_dat).ToList(); }

        public List<Besznyelv> GetBesznyelvForDolg(int dolg_kod) { return Ceg.Besznyelvs.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.nyelv_azon).ToList(); }

        public List<BDolgszak> GetDolgSzakkForDolg(int dolg_kod) { return Ceg.BDolgszaks.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.bdsz_azon).ToList(); }

        public List<GyedIdo> GetGyedidoForDolg(int dolg_kod) { return Ceg.GyedIdoes.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.gyed_tol).ToList(); }

        public List<Hazkedv> GetHazaskedvForDolg(int dolg_kod) { return Ceg.Hazkedvs.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.hkedv_tol).ToList(); }

        public List<Kedvez> GetKedvezForDolg(int dolg_kod) { return Ceg.Kedvezs.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.kedvez_kezddat).ToList(); }

        public List<DolgMegj> GetMegjegyzesForDolg(int dolg_kod) { return Ceg.DolgMegjs.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.megj_datum).ToList(); }

        public List<Nyptag> GetNyNyptagForDolg(int dolg_kod) { return Ceg.Nyptags.Where(a => a.dolg_kod == dolg_kod).ToList(); }

        public List<Dolgnyug> GetNyugdijasIdoszakokForDolg(int dolg_kod) { return Ceg.Dolgnyugs.Where(a => a.dolg_kod == dolg_kod).OrderBy(a => a.dny_naptol).ToList(); }

        public List<SulyosFogy> GetSulyosFogyForDolg(int dolg_kod) { return Ceg.SulyosFogies.Where(a => a.dolg_kod == dolg_kod).ToList(); }

        public List<Szerz> GetSzerzodesForDolgAlk(int dolg_alk_id) { return Ceg.Szerzs.Where(a => a.dolg_alk_id == dolg_alk_id).OrderBy(a => a.szerz_datum).ToList(); }

        public bool Szulo30GyerekExists(int dolg_kod, int szkedv_azon, int hozzat_azon)
        {
            return Ceg.Szulo30Gyerek.Any(g => g.dolg_kod == dolg_kod && g.szkedv_azon == szkedv_azon && g.hozzat_azon == hozzat_azon);
        }
        #endregion

        #region Jogcímek, időszakok, átutalandók
        /// <summary>The year's pay titles in their order; eljkod, when given, keeps those of that jogszamrog only.</summary>
        public List<Jogcim> GetAllJogcim(int ev, int? eljkod = null)
        {
            return Kozos.Jogcim.Where(j => j.ev == ev && (eljkod == null || j.jogszamrog == eljkod)).OrderBy(j => j.jogsorrend).ToList();
        }

        /// <summary>The year's pay titles, each with whether the company shows it (no JogcimMegjel row hides it).</summary>
        public List<JogcimLathato> GetAllJogcimMegjel(short ev)
        {
            HashSet<string> rejtett = new HashSet<string>(Ceg.JogcimMegjels.Where(m => m.ev == ev && m.nemlatszik == 1).Select(m => m.jogcimkod));
            return GetAllJogcim(ev).Select(j => new JogcimLathato() { Ev = ev, Jogcimkod = j.jogcimkod, JogcimMegnev = j.jogmegnev, JogSorrend = j.jogsorrend, Lathato = !rejtett.Contains(j.jogcimkod) }).ToList();
        }

        /// <summary>
        /// The year's absence pay titles (tavolleti 1, 2 or 3, as EditableTavolletiJogcimRecord.FigyelemTipus
        /// reads it), each with the company's own flag; tavolleti 1 allows only 1 ("always").
        /// </summary>
        public List<TavolletiJogcimKijel> GetAllTavolletiJogcim(short ev)
        {
            Dictionary<string, short> figyel = Ceg.TavolletiJogcims.Where(t => t.ev == ev).ToDictionary(t => t.jogcimkod, t => t.figyelem);
            return GetAllJogcim(ev).Where(j => j.tavolleti > 0).Select(j => new TavolletiJogcimKijel()
            {
                Ev = ev, Jogcimkod = j.jogcimkod, JogcimMegnev = j.jogmegnev, JogSorrend = j.jogsorrend, Tavolleti = Convert.ToInt16(j.tavolleti),
                Figyelem = figyel.ContainsKey(j.jogcimkod) ? figyel[j.jogcimkod] : (short)(j.tavolleti == 1 ? 1 : 0)
            }).ToList();
        }

        public List<Idoszak_ber> GetAllIdoszakCegben()
        {
            return Kozos.Idoszak_ber.OrderByDescending(i => i.idoszak_azonosito).ToList();
        }

        public bool IdoszakExists(short ev)
        {
            return Kozos.Idoszak_ber.Any(i => i.idoszak_azonosito == ev);
        }

        /// <summary>The next free transfer id of the year; the maker's own (IsPelnevexas) ids run from 1, the users' from 1000.</summary>
        public int UjUtalandoAzon(bool sajat, short ev)
        {
            int also = sajat ? 0 : 999, felso = sajat ? 999 : int.MaxValue;
            int? max = Kozos.Utalando.Where(u => u.ev == ev && u.utalando_azon > also && u.utalando_azon <= felso).Select(u => (int?)u.utalando_azon).Max();
            return (max ?? also) + 1;
        }
        #endregion

        #region Paraméterek XML-be
        /// <summary>The parameter object as XML text (XmlSerializer), the form its *Xmlbol counterpart reads.</summary>
        private static string ParamXmlbe<T>(T par)
        {
            if (par == null) return null;
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            {
                ser.Serialize(sw, par);
                return sw.ToString();
            }
        }

        public string EvdeVioParamXmlbe(EvdeVioParameter par) { return ParamXmlbe(par); }

        public string LetiltParameterXmlbe(LetiltParameter par) { return ParamXmlbe(par); }

        public string SzepKartyaParamXmlbe(SzepKartyaParameter par) { return ParamXmlbe(par); }

        public string BertamParamXmlbe(BerTamogatasParameter par) { return ParamXmlbe(par); }

        /// <summary>An address as one line: "1234 Település, Közterület jelleg házszám épület lépcsőház emelet/ajtó".</summary>
        public string CimtipusToString(cimtipus cim)
        {
            if (cim == null) return string.Empty;
            string utca = string.Join(" ", new[] { cim.Kozterulet, cim.KozteruletJelleg, cim.Hazszam, cim.Epulet, cim.Lepcsohaz }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
            string ajto = string.Join("/", new[] { cim.Emelet, cim.Ajto }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
            string hely = string.Join(" ", new[] { cim.Irszam, cim.Telepules }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
            return string.Join(", ", new[] { hely, string.Join(" ", new[] { utca, ajto }.Where(x => x != "")) }.Where(x => x != ""));
        }
        #endregion

        #region Felhasználók, csoportok, jogok
        /// <summary>The users of the group krusergroupid.</summary>
        public List<kruser_ber> GaetAllGroupInUser(int krusergroupid)
        {
            return Ceg.kruser_ber.Where(u => u.krusergroupid == krusergroupid).OrderBy(u => u.krusernev).ToList();
        }

        public List<krusergroup_ber> GaetAllUsergroup()
        {
            return Ceg.krusergroup_ber.OrderBy(g => g.krusergroupid).ToList();
        }

        /// <summary>
        /// muv 0 records the user, 1 stores the changed data (an empty password keeps the old one),
        /// 2 deletes the user with its rights. Returns the user's id; 0 when the user can't be
        /// deleted because it is the one logged in; -1 on an error.
        /// </summary>
        public int UserMuv(kruser_ber sl, short muv)
        {
            string hiba = string.Empty;
            if (muv == 0)
            {
                sl.kruserid = (Ceg.kruser_ber.Select(u => (int?)u.kruserid).Max() ?? 0) + 1;
                return TorzsMuv(Ceg.kruser_ber, sl, 0, ref hiba) ? sl.kruserid : -1;
            }
            kruser_ber user = Ceg.kruser_ber.FirstOrDefault(u => u.kruserid == sl.kruserid);
            if (user == null) return -1;
            if (muv == 2)
            {
                if (prgvar.Aktuseradat != null && prgvar.Aktuseradat.kruserid == user.kruserid) return 0;
                foreach (kruserjog_ber j in Ceg.kruserjog_ber.Where(j => j.kruserid == user.kruserid).ToList()) Ceg.kruserjog_ber.DeleteObject(j);
                return TorzsMuv(Ceg.kruser_ber, user, 2, ref hiba) ? user.kruserid : -1;
            }
            user.krusernev = sl.krusernev;
            user.accnev = sl.accnev;
            user.biztszint = sl.biztszint;
            user.email = sl.email;
            user.mobilszam = sl.mobilszam;
            user.krusergroupid = sl.krusergroupid;
            user.ervveg = sl.ervveg;
            if (!string.IsNullOrEmpty(sl.jelszo)) user.jelszo = sl.jelszo;
            return TorzsMuv(Ceg.kruser_ber, user, 1, ref hiba) ? user.kruserid : -1;
        }

        /// <summary>
        /// As UserMuv for a group: returns the group's id; 0 when it can't be deleted because users
        /// belong to it; -1 on an error. Deleting a group deletes its rights too.
        /// </summary>
        public int UserGroupMuv(krusergroup_ber sl, short muv)
        {
            string hiba = string.Empty;
            if (muv == 0)
            {
                sl.krusergroupid = (Ceg.krusergroup_ber.Select(g => (int?)g.krusergroupid).Max() ?? 0) + 1;
                return TorzsMuv(Ceg.krusergroup_ber, sl, 0, ref hiba) ? sl.krusergroupid : -1;
            }
            krusergroup_ber group = Ceg.krusergroup_ber.FirstOrDefault(g => g.krusergroupid == sl.krusergroupid);
            if (group == null) return -1;
            if (muv == 2)
            {
                if (Ceg.kruser_ber.Any(u => u.krusergroupid == group.krusergroupid)) return 0;
                foreach (krgrjog_ber j in Ceg.krgrjog_ber.Where(j => j.krusergroupid == group.krusergroupid).ToList()) Ceg.krgrjog_ber.DeleteObject(j);
                return TorzsMuv(Ceg.krusergroup_ber, group, 2, ref hiba) ? group.krusergroupid : -1;
            }
            group.ugnev = sl.ugnev;
            group.ervveg = sl.ervveg;
            return TorzsMuv(Ceg.krusergroup_ber, group, 1, ref hiba) ? group.krusergroupid : -1;
        }

        /// <summary>
        /// The program's table of rights (ujogok.Jogok: name and code), each marked van where the
        /// group holds it. Page 1 lists the parameters and master data (groups 0 and 1), page 2
        /// the rest.
        /// </summary>
        public List<UserJog> GroupJogokKiolvas(int krusergroupid)
        {
            HashSet<short> van = new HashSet<short>(Ceg.krgrjog_ber.Where(j => j.krusergroupid == krusergroupid).Select(j => j.jog));
            return ProgramJogai().Select(j => { j.van = van.Contains(j.jogkod); return j; }).ToList();
        }

        /// <summary>The user's temporary rights (kruserjog_ber) over the same table of rights, with their validity.</summary>
        public List<UserJog> UserJogokKiolvas(int kruserid)
        {
            Dictionary<short, kruserjog_ber> van = Ceg.kruserjog_ber.Where(j => j.kruserid == kruserid).ToList().ToDictionary(j => j.jog);
            return ProgramJogai().Select(j =>
            {
                j.van = van.ContainsKey(j.jogkod);
                j.ervkezd = j.van ? van[j.jogkod].ervkezd : DateTime.Today;
                j.ervveg = j.van ? van[j.jogkod].ervveg : null;
                return j;
            }).ToList();
        }

        private static List<UserJog> ProgramJogai()
        {
            List<UserJog> jogok = new List<UserJog>();
            for (int i = 0; i < ujogok.Jogok.GetLength(0); i++)
                jogok.Add(new UserJog() { jognev = ujogok.Jogok[i, 0], jogkod = Convert.ToInt16(ujogok.Jogok[i, 1]), pager = (short)(Convert.ToInt16(ujogok.Jogok[i, 2]) <= 1 ? 1 : 2) });
            return jogok;
        }

        /// <summary>
        /// Replaces the group's rights that luj lists with those marked van (rights the table of rights does not
        /// list, e.g. given by the schema script, stay); true when stored.
        /// </summary>
        public bool GroupJogokWrite(List<UserJog> luj, int krusergroupid)
        {
            try
            {
                foreach (krgrjog_ber j in Ceg.krgrjog_ber.Where(j => j.krusergroupid == krusergroupid).ToList().Where(j => luj.Any(u => u.jogkod == j.jog))) Ceg.krgrjog_ber.DeleteObject(j);
                foreach (short k in luj.Where(j => j.van).Select(j => j.jogkod).Distinct())
                    Ceg.krgrjog_ber.AddObject(new krgrjog_ber() { krusergroupid = krusergroupid, jog = k });
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                UndoPending(Ceg);
                return false;
            }
        }

        /// <summary>
        /// Replaces the user's temporary rights that luj lists with those marked van, with their validity; true when
        /// stored.
        /// </summary>
        public bool JogokWrite(List<UserJog> luj, int kruserid)
        {
            try
            {
                foreach (kruserjog_ber j in Ceg.kruserjog_ber.Where(j => j.kruserid == kruserid).ToList().Where(j => luj.Any(u => u.jogkod == j.jog))) Ceg.kruserjog_ber.DeleteObject(j);
                foreach (UserJog j in luj.Where(j => j.van).GroupBy(j => j.jogkod).Select(g => g.First()))
                    Ceg.kruserjog_ber.AddObject(new kruserjog_ber() { kruserid = kruserid, jog = j.jogkod, ervkezd = j.ervkezd, ervveg = j.ervveg });
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                UndoPending(Ceg);
                return false;
            }
        }

        /// <summary>Sets the user's new password when the old one matches; true when stored.</summary>
        public bool PasswordModi(int kruserid, string regi, string uj)
        {
            kruser_ber user = Ceg.kruser_ber.FirstOrDefault(u => u.kruserid == kruserid);
            if (user == null || (user.jelszo ?? string.Empty) != (regi ?? string.Empty)) return false;
            user.jelszo = uj;
            string hiba = string.Empty;
            return TorzsMuv(Ceg.kruser_ber, user, 1, ref hiba);
        }
        #endregion

        #region SMTP, szakképzési paraméterek
        public string SmtpParameterXmlbe(SmptBeallitas smtp) { return ParamXmlbe(smtp); }

        public CegIdoszak GetCegIdoszak(short ev)
        {
            return Ceg.CegIdoszaks.FirstOrDefault(c => c.ev == ev);
        }

        public string CegIdoszakParameterXmlbe(SzakkJogosAdat par) { return ParamXmlbe(par); }
        #endregion

        #region További adatok, munkaidőkeret órái, önkéntes pénztár
        /// <summary>The descriptors of the further data of group vcsoport (0 employee, 1 employment, 2 company, 3 general).</summary>
        public List<BPValt> GetAllBPValt(int vcsoport)
        {
            return Kozos.BPValt.Where(b => b.valt_dolgalk == vcsoport).OrderBy(b => b.valt_sorrend).ToList();
        }

        /// <summary>
        /// The further data of group vcsoport valid in year ev, each with the value stored for its
        /// owner (the employee dolgkod, the employment dolgalkid, the company or the general row),
        /// read from the owner's XML that TovabbiAdatXmlbe wrote.
        /// </summary>
        public List<TovabbiAdat> GetAllBPValt(int vcsoport, int ev, int? dolgkod, int? dolgalkid)
        {
            string xml = null;
            switch (vcsoport)
            {
                case 0: xml = Ceg.Dolgozoes.Where(d => d.dolg_kod == dolgkod).Select(d => d.dolg_tovabbi).FirstOrDefault(); break;
                case 1: xml = Ceg.Dolgalks.Where(d => d.dolg_alk_id == dolgalkid).Select(d => d.dolg_alk_tovabbi).FirstOrDefault(); break;
                case 2: xml = Ceg.Bcegs.Select(c => c.ceg_tovabbi).FirstOrDefault(); break;
                case 3: xml = Kozos.Altalanos.Select(a => a.alt_tovabbi).FirstOrDefault(); break;
            }
            // The "ta" elements that TovabbiAdatXmlbe writes: the value as text, read into the
            // field that the descriptor's type (ValtTipus: C text, N number, D date) names.
            Dictionary<string, string> tarolt = new Dictionary<string, string>();
            if (!string.IsNullOrWhiteSpace(xml))
            {
                foreach (System.Xml.Linq.XElement ta in System.Xml.Linq.XDocument.Parse(xml).Descendants("ta"))
                    tarolt[(string)ta.Attribute("nev") ?? string.Empty] = ta.Value;
            }
            return GetAllBPValt(vcsoport).Where(b => (b.valt_evtol == null || b.valt_evtol <= ev) && (b.valt_evig == null || b.valt_evig >= ev))
                .Select(b =>
                {
                    TovabbiAdat t = new TovabbiAdat()
                    {
                        ValtNev = b.valt_nev, ValtMegnev = b.valt_megnev, ValtMegjegyzes = b.valt_megjegyzes, ValtTipus = b.valt_tipus,
                        ValtHossz = b.valt_hossz ?? 0, ValtFormatum = b.valt_formatum
                    };
                    string ertek;
                    if (b.valt_nev != null && tarolt.TryGetValue(b.valt_nev, out ertek)) TovabbiAdatErtekbe(t, ertek);
                    return t;
                }).ToList();
        }

        /// <summary>
        /// Sets the stored text ertek into the field of t that its type names: Dertek for D
        /// (yyyy.MM.dd), Nertek for N (invariant number), Certek for C; a date or number that does
        /// not read as one stays null. Without a type the text goes to Certek, and to Dertek or
        /// Nertek as well where it reads as one.
        /// </summary>
        public static void TovabbiAdatErtekbe(TovabbiAdat t, string ertek)
        {
            DateTime d; double n;
            bool tipus = t.ValtTipus == "C" || t.ValtTipus == "D" || t.ValtTipus == "N";
            if (!tipus || t.ValtTipus == "D")
                t.Dertek = DateTime.TryParseExact(ertek, "yyyy.MM.dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) ? d : (DateTime?)null;
            if (!tipus || t.ValtTipus == "N")
                t.Nertek = double.TryParse(ertek, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n) ? n : (double?)null;
            if (!tipus || t.ValtTipus == "C")
                t.Certek = ertek;
        }

        /// <summary>The weekly hours that the employments use, each once, in order.</summary>
        public List<Int16> GetAllHetiOraszamFromDolgAlk()
        {
            return Ceg.Dolgalks.Select(d => (short?)d.dolg_alk_ora).Where(o => o != null).Select(o => o.Value).Distinct().OrderBy(o => o).ToList();
        }

        /// <summary>The company's own identifier at the voluntary fund onkent_azon; empty when the company has none there.</summary>
        public string GetCegOnkentesMunkId(int onkent_azon)
        {
            return Ceg.Cegonkents.Where(c => c.onkent_azon == onkent_azon).Select(c => c.conkont_cegazon).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>Re-reads the company's general parameters (Bceg.cegaltpar) into prgvar.CegAltPar after they were stored.</summary>
        public void BCegAltparKiolvas()
        {
            Bceg ceg = Ceg.Bcegs.FirstOrDefault();
            if (ceg != null)
            {
                Ceg.Refresh(RefreshMode.StoreWins, ceg);
                prgvar.CegAltPar = CegAltParameterXmlbol(ceg.cegaltpar);
            }
        }

        /// <summary>The employee's employments that fall into the range tol-ig (as BerPdf.KeresetIgazolasIr reads them).</summary>
        public List<Dolgalk> GetDolgAlkForDolgNyenyi(int dolg_kod, DateTime tol, DateTime ig)
        {
            return Ceg.Dolgalks.Where(d => d.dolg_kod == dolg_kod && (d.dolg_alk_belep == null || d.dolg_alk_belep <= ig) && (d.dolg_alk_kilep == null || d.dolg_alk_kilep >= tol))
                .OrderBy(d => d.dolg_alk_id).ToList();
        }
        #endregion

        #region KATA adó
        /// <summary>The yearly amount up to which payments to a not linked small taxpayer carry no tax.</summary>
        private const decimal KATAErtekhatar = 3000000m;
        private const decimal KATAAdoKulcs = 0.40m;

        /// <summary>
        /// The KATA tax of the year month by month for the payments (KATAKiegy) to the small
        /// taxpayer vall_id: a payment made while the taxpayer is linked (KapcsoltKATA) is taxed
        /// whole, the others only above 3 million forints a year together; the tax is 40% of the base.
        /// </summary>
        public List<KATAErtek> KataAdoList(int vall_id, short ev)
        {
            DateTime kezd = new DateTime(ev, 1, 1), veg = new DateTime(ev, 12, 31);
            var kiegyek = Ceg.KATAKiegies.Where(k => k.vall_id == vall_id && k.kiegy_dat >= kezd && k.kiegy_dat <= veg).ToList();
            var kapcsok = Ceg.KapcsoltKATAs.Where(k => k.vall_id == vall_id).ToList();
            var szamlak = Ceg.KATASzamlas.Where(s => s.vall_id == vall_id && s.szamla_kiall_dat >= kezd && s.szamla_kiall_dat <= veg).ToList();
            List<KATAErtek> lista = new List<KATAErtek>();
            decimal osszes = 0, nemkapcsoltEddig = 0;
            for (int honap = 1; honap <= 12; honap++)
            {
                var haviak = kiegyek.Where(k => k.kiegy_dat.Month == honap).ToList();
                decimal kapcsolt = haviak.Where(k => kapcsok.Any(c => c.kapcs_tol <= k.kiegy_dat && (c.kapcs_ig == null || c.kapcs_ig >= k.kiegy_dat))).Sum(k => k.kiegy_netto);
                decimal nemkapcsolt = haviak.Sum(k => k.kiegy_netto) - kapcsolt;
                decimal folotte = Math.Max(0, nemkapcsoltEddig + nemkapcsolt - KATAErtekhatar) - Math.Max(0, nemkapcsoltEddig - KATAErtekhatar);
                nemkapcsoltEddig += nemkapcsolt;
                osszes += kapcsolt + nemkapcsolt;
                decimal alap = kapcsolt + folotte;
                lista.Add(new KATAErtek()
                {
                    Honap = honap,
                    HonapNev = prgvar.Honapok.Where(h => h.Kod == honap).Select(h => h.Nev).FirstOrDefault(),
                    AdottHaviKapcsolt = kapcsolt,
                    AdottHaviNemKapcsolt = nemkapcsolt,
                    HonapVegeigOsszesen = osszes,
                    AdoAlap = alap,
                    Ado = Math.Round(alap * KATAAdoKulcs, 0, MidpointRounding.AwayFromZero),
                    SzamlazottNetto = szamlak.Where(s => s.szamla_kiall_dat.Month == honap).Sum(s => s.szamla_netto)
                });
            }
            return lista;
        }

        /// <summary>
        /// The small taxpayers of the KATA list with their months: all of them, or those in
        /// listazandok when kijeloltvall is 1; a taxpayer with nothing in the month (listafajta 0)
        /// or in the year (listafajta 1) is left out unless nullaiskell.
        /// </summary>
        public List<KATAListaAdat> KataListaAdatLevalogat(short ev, short honap, short listafajta, short kijeloltvall, List<int> listazandok, bool nullaiskell)
        {
            List<KATAListaAdat> lista = new List<KATAListaAdat>();
            foreach (KATAVall vall in Ceg.KATAValls.OrderBy(v => v.vall_nev).ToList())
            {
                if (kijeloltvall == 1 && !listazandok.Contains(vall.vall_id)) continue;
                List<KATAErtek> ertekek = KataAdoList(vall.vall_id, ev);
                bool ures = ertekek.Where(e => listafajta == 1 || e.Honap == honap)
                    .All(e => e.SzamlazottNetto == 0 && e.AdottHaviKapcsolt == 0 && e.AdottHaviNemKapcsolt == 0);
                if (ures && !nullaiskell) continue;
                lista.Add(new KATAListaAdat()
                {
                    Vallid = vall.vall_id,
                    KATAAdosz = vall.vall_adoszam,
                    KATANev = vall.vall_nev,
                    KATASzekhely = CimtipusToString(CimXmlbol(vall.vall_szekhely)),
                    KATAErteks = ertekek
                });
            }
            return lista;
        }
        #endregion

        #region Év nyitása az előző év alapján
        /// <summary>
        /// Copies the rows of year regiev of a year-keyed set (its "ev" column) to year ujev, each
        /// scalar column as it is; nothing is copied when ujev has rows already.
        /// </summary>
        private static void EvMasol<T>(ObjectSet<T> set, short regiev, short ujev) where T : EntityObject, new()
        {
            System.Reflection.PropertyInfo evp = typeof(T).GetProperty("ev");
            if (set.Where("it.ev = @ev", new ObjectParameter("ev", ujev)).Any()) return;
            var props = typeof(T).GetProperties().Where(p => p.IsDefined(typeof(EdmScalarPropertyAttribute), false) && p.CanWrite).ToList();
            foreach (T regi in set.Where("it.ev = @ev", new ObjectParameter("ev", regiev)).ToList())
            {
                T uj = new T();
                foreach (var p in props) p.SetValue(uj, p.GetValue(regi, null), null);
                evp.SetValue(uj, ujev, null);
                set.AddObject(uj);
            }
        }

        /// <summary>
        /// Opens the period (Idoszak_ber) and gives it the previous year's payroll parameters: pay
        /// titles, groups, formulas, tax table, transfers, forms and the other year-keyed tables.
        /// </summary>
        public bool IdoszakLetrehozElozoEvAlapjan(Idoszak_ber idoszak, ref string hiba)
        {
            short ev = idoszak.idoszak_azonosito, elozo = (short)(idoszak.idoszak_azonosito - 1);
            try
            {
                if (!Kozos.Idoszak_ber.Any(i => i.idoszak_azonosito == ev)) Kozos.Idoszak_ber.AddObject(idoszak);
                EvMasol(Kozos.Jogcim, elozo, ev);
                EvMasol(Kozos.Csoport, elozo, ev);
                EvMasol(Kozos.CsoportJogcim, elozo, ev);
                EvMasol(Kozos.Hozjog, elozo, ev);
                EvMasol(Kozos.Parameter, elozo, ev);
                EvMasol(Kozos.EgyebValt, elozo, ev);
                EvMasol(Kozos.Adotabla, elozo, ev);
                EvMasol(Kozos.Utalando, elozo, ev);
                EvMasol(Kozos.LetiltParam, elozo, ev);
                EvMasol(Kozos.EvdeVioParam, elozo, ev);
                EvMasol(Kozos.ApehNyomts, elozo, ev);
                EvMasol(Kozos.ApehNyomtKeplets, elozo, ev);
                EvMasol(Kozos.FeladParamTipus, elozo, ev);
                EvMasol(Kozos.FeladParam, elozo, ev);
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba += (ex.InnerException != null ? ex.InnerException.Message : ex.Message) + Environment.NewLine;
                UndoPending(Kozos);
                return false;
            }
        }

        /// <summary>
        /// Opens the year for the company (CegIdoszak, with the previous year's parameters) and
        /// gives it the company's previous year settings: shown pay titles, absence titles, the
        /// organisational units of the postings and the company's own formulas.
        /// </summary>
        public bool CegIdoszakElozoEvAlapjan(CegIdoszak cegidoszak, ref string hiba)
        {
            short ev = cegidoszak.ev, elozo = (short)(cegidoszak.ev - 1);
            try
            {
                CegIdoszak regi = Ceg.CegIdoszaks.FirstOrDefault(c => c.ev == elozo);
                if (regi != null && cegidoszak.param == null) cegidoszak.param = regi.param;
                if (!Ceg.CegIdoszaks.Any(c => c.ev == ev)) Ceg.CegIdoszaks.AddObject(cegidoszak);
                EvMasol(Ceg.JogcimMegjels, elozo, ev);
                EvMasol(Ceg.TavolletiJogcims, elozo, ev);
                EvMasol(Ceg.FeladParamSzervs, elozo, ev);
                EvMasol(Ceg.EgyediParametern, elozo, ev);
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba += (ex.InnerException != null ? ex.InnerException.Message : ex.Message) + Environment.NewLine;
                UndoPending(Ceg);
                return false;
            }
        }

        /// <summary>
        /// Gives the user-defined lists the rows of the previous year: each list row whose
        /// parameters name year ev-1 is copied with year ev, unless the list has that row for ev.
        /// </summary>
        public bool FelhListakAttoltElozoEvbol(short ev, ref string hiba)
        {
            try
            {
                List<Felh_Bexsor> sorok = Kozos.Felh_Bexsor.ToList();
                int id = sorok.Select(r => (int?)r.range_id).Max() ?? 0;
                var evek = sorok.Select(r => new { Sor = r, Par = KexsorParameterXmlbol(r.range_param) }).ToList();
                foreach (var regi in evek.Where(x => x.Par != null && x.Par.Ev == ev - 1).ToList())
                {
                    if (evek.Any(x => x.Par != null && x.Par.Ev == ev && x.Sor.kexfejid == regi.Sor.kexfejid && x.Sor.range_name == regi.Sor.range_name)) continue;
                    regi.Par.Ev = ev;
                    Kozos.Felh_Bexsor.AddObject(new Felh_Bexsor()
                    {
                        range_id = ++id, kexfejid = regi.Sor.kexfejid, munkafuzet_id = regi.Sor.munkafuzet_id, range_name = regi.Sor.range_name,
                        range_col1 = regi.Sor.range_col1, range_col2 = regi.Sor.range_col2, range_keplet = regi.Sor.range_keplet,
                        range_szulo = regi.Sor.range_szulo, range_param = KexsorParameterXmlbe(regi.Par)
                    });
                    regi.Par.Ev = (short)(ev - 1);
                }
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba += (ex.InnerException != null ? ex.InnerException.Message : ex.Message) + Environment.NewLine;
                UndoPending(Kozos);
                return false;
            }
        }
        #endregion

        #region Paraméter állományok (alap- és bérparaméterek) betöltése
        // A parameter file is the DataSet XML that AlapParam2Xml / IdoszakParam2Xml write (with its
        // schema): one table a database table, named as the table; DataSetName is the display name,
        // ExtendedProperties["verzio"] the version date (yyyy-MM-dd), and for a year's file
        // ExtendedProperties["ev"] the year. The files stand in the template folder under
        // prgvar.BerAlapParamNev and prgvar.BerEvesParamNev (9999 = the year).

        /// <summary>The file kinds of FileDownLoadService for the two parameter files.</summary>
        private const int AlapParFajlTipus = 2, BerParFajlTipus = 4;

        private static sablon ParSablon(string filenev)
        {
            if (!System.IO.File.Exists(filenev)) return null;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.ReadXmlSchema(filenev);
            return new sablon()
            {
                displnev = ds.DataSetName,
                filenev = filenev,
                verzio = Convert.ToDateTime(ds.ExtendedProperties["verzio"], System.Globalization.CultureInfo.InvariantCulture)
            };
        }

        /// <summary>The base parameter file of the template folder; null when there is none.</summary>
        public sablon GetAlapParSablon()
        {
            return ParSablon(mproc.TemplatePath() + prgvar.BerAlapParamNev);
        }

        /// <summary>The year's payroll parameter file of the template folder; null when there is none.</summary>
        public sablon GetBerParSablon(int ev)
        {
            return ParSablon(mproc.TemplatePath() + prgvar.BerEvesParamNev.Replace("9999", ev.ToString()));
        }

        /// <summary>
        /// Replaces the base parameter tables with those of the file and records its version in
        /// the period ev.
        /// </summary>
        public bool AlapParamBeolvas(sablon sab, short ev, ref string hiba)
        {
            return ParamBeolvas(sab, null, ev, true, ref hiba);
        }

        /// <summary>
        /// Replaces the rows of the file's year in the payroll parameter tables with those of the
        /// file and records its version in that period.
        /// </summary>
        public bool BerParamBeolvas(sablon sab, ref string hiba)
        {
            System.Data.DataSet schema = new System.Data.DataSet();
            schema.ReadXmlSchema(sab.filenev);
            short ev = Convert.ToInt16(schema.ExtendedProperties["ev"]);
            return ParamBeolvas(sab, ev, ev, false, ref hiba);
        }

        /// <summary>
        /// Loads each table of the file into the common database in one transaction: the rows of
        /// year ev (a table with an ev column, or the days of the year of a table with a datum
        /// column), or all rows when ev is null, are deleted and the file's rows copied in.
        /// </summary>
        private bool ParamBeolvas(sablon sab, short? ev, short verzioev, bool alap, ref string hiba)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                ds.ReadXml(sab.filenev, System.Data.XmlReadMode.ReadSchema);
                using (System.Data.SqlClient.SqlConnection con = KozosSqlConnection())
                {
                    con.Open();
                    using (System.Data.SqlClient.SqlTransaction tr = con.BeginTransaction())
                    {
                        foreach (System.Data.DataTable t in ds.Tables)
                        {
                            string torles = "DELETE FROM [" + t.TableName + "]";
                            if (ev.HasValue && t.Columns.Contains("ev")) torles += " WHERE ev = @ev";
                            else if (ev.HasValue && t.Columns.Contains("datum")) torles += " WHERE YEAR(datum) = @ev";
                            using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(torles, con, tr))
                            {
                                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ev", (object)ev ?? DBNull.Value));
                                cmd.ExecuteNonQuery();
                            }
                            using (System.Data.SqlClient.SqlBulkCopy bc = new System.Data.SqlClient.SqlBulkCopy(con, System.Data.SqlClient.SqlBulkCopyOptions.KeepIdentity, tr))
                            {
                                bc.DestinationTableName = "[" + t.TableName + "]";
                                foreach (System.Data.DataColumn c in t.Columns) bc.ColumnMappings.Add(c.ColumnName, c.ColumnName);
                                bc.WriteToServer(t);
                            }
                        }
                        tr.Commit();
                    }
                }
                // The contexts may hold rows loaded before; the version goes into the period.
                foreach (ObjectStateEntry e in Kozos.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Unchanged).Where(e => e.Entity != null).ToList())
                    Kozos.Detach(e.Entity);
                Idoszak_ber idoszak = Kozos.Idoszak_ber.FirstOrDefault(i => i.idoszak_azonosito == verzioev);
                if (idoszak != null)
                {
                    IdoszakParameter ipar = new IdoszakParameter();
                    if (!string.IsNullOrWhiteSpace(idoszak.hpparam))
                        using (System.IO.StringReader sr = new System.IO.StringReader(idoszak.hpparam))
                            ipar = (IdoszakParameter)new System.Xml.Serialization.XmlSerializer(typeof(IdoszakParameter)).Deserialize(sr);
                    if (alap) ipar.AlapParVerzio = sab.verzio; else ipar.BerParVerzio = sab.verzio;
                    idoszak.hpparam = ParamXmlbe(ipar);
                    if (!TorzsMuv(Kozos.Idoszak_ber, idoszak, 1, ref hiba)) return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Downloads the year's payroll parameter file from the maker's server into the template
        /// folder and loads it when it is newer than the one loaded in that period.
        /// </summary>
        public bool DownloadBerParFromServer(int ev, ref string hiba)
        {
            return ParamLetolt(BerParFajlTipus, ev, mproc.TemplatePath() + prgvar.BerEvesParamNev.Replace("9999", ev.ToString()), false, ref hiba);
        }

        /// <summary>As DownloadBerParFromServer for the base parameter file.</summary>
        public bool DownloadAlapParFromServer(int ev, ref string hiba)
        {
            return ParamLetolt(AlapParFajlTipus, ev, mproc.TemplatePath() + prgvar.BerAlapParamNev, true, ref hiba);
        }

        private bool ParamLetolt(int tipus, int ev, string cel, bool alap, ref string hiba)
        {
            string letoltott = string.Empty;
            int status = FileDownLoadService(tipus, ev, ref letoltott, null);
            if (status != 0)
            {
                hiba = prgvar.DownloadHibak.Where(h => h.Kod == status).Select(h => h.Nev).FirstOrDefault() ?? ("Sikertelen letöltés: " + status.ToString());
                return false;
            }
            // The server sends the file packed with the program's zip password, as the export makes it.
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(letoltott))
            {
                zip.Password = prgvar.ZipPass;
                Ionic.Zip.ZipEntry entry = zip.Entries.First();
                using (System.IO.FileStream fs = System.IO.File.Create(cel)) entry.Extract(fs);
            }
            sablon sab = ParSablon(cel);
            short verzioev = (short)(alap ? prgvar.Aktidoszak_id : ev);
            IdoszakParameter ipar = GetFrissitDatFromIdoszak(verzioev);
            DateTime? betoltott = ipar == null ? null : (alap ? ipar.AlapParVerzio : ipar.BerParVerzio);
            if (betoltott.HasValue && betoltott.Value >= sab.verzio) return true;
            return alap ? AlapParamBeolvas(sab, verzioev, ref hiba) : BerParamBeolvas(sab, ref hiba);
        }
        #endregion

        #region Listák adatai (BerPdf)
        /// <summary>The kind (tipus) of the employment's legal relationship in force on datum; null when none is recorded.</summary>
        public short? JogviszMinTipus(int dolg_alk_id, DateTime datum)
        {
            return Ceg.JogviszMins.Where(j => j.dolg_alk_id == dolg_alk_id && j.erv_kezd <= datum)
                .OrderByDescending(j => j.erv_kezd).Select(j => (short?)j.tipus).FirstOrDefault();
        }

        /// <summary>
        /// The employment's absences between kezd and veg from its time data: each run of days in
        /// a row with the same absence code (tenytbkod) as one period, with its length in days.
        /// </summary>
        public List<KiesoIdoAdat> IdoadatToKiesoIdoListForDolgalk(int dolg_alk_id, DateTime kezd, DateTime veg)
        {
            var napok = Ceg.Idoadats.Where(i => i.dolg_alk_id == dolg_alk_id && i.datum >= kezd && i.datum <= veg && i.tenytbkod != null && i.tenytbkod != "")
                .OrderBy(i => i.datum).Select(i => new { i.datum, i.tenytbkod }).ToList();
            Dictionary<string, string> nevek = Kozos.Idokod.ToList().GroupBy(k => k.ido_kod).ToDictionary(g => g.Key, g => g.First().ido_megnev);
            List<KiesoIdoAdat> lista = new List<KiesoIdoAdat>();
            KiesoIdoAdat akt = null;
            foreach (var nap in napok)
            {
                if (akt != null && akt.IdoKod == nap.tenytbkod && akt.KiesIg.AddDays(1) == nap.datum)
                {
                    akt.KiesIg = nap.datum;
                    akt.KiesNap += 1;
                    continue;
                }
                akt = new KiesoIdoAdat() { KiesTol = nap.datum, KiesIg = nap.datum, KiesNap = 1, IdoKod = nap.tenytbkod, IdoMegnev = nevek.ContainsKey(nap.tenytbkod) ? nevek[nap.tenytbkod] : string.Empty };
                lista.Add(akt);
            }
            return lista;
        }

        /// <summary>The employees with a pay line of any of the pay titles in the quarter of datumig, up to that day.</summary>
        public List<ApehNyomtListaDolgozo> GetDolgKodForJogcimekNegyedevben(List<string> jogcimek, DateTime datumig)
        {
            DateTime kezd = new DateTime(datumig.Year, (datumig.Month - 1) / 3 * 3 + 1, 1);
            List<int> dolgalkok = Ceg.Szamsors.Where(s => jogcimek.Contains(s.jogcimkod) && s.fej_datum >= kezd && s.fej_datum <= datumig)
                .Select(s => s.dolg_alk_id).Distinct().ToList();
            return Ceg.Dolgozoes.Where(d => Ceg.Dolgalks.Any(a => a.dolg_kod == d.dolg_kod && dolgalkok.Contains(a.dolg_alk_id)))
                .OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ToList()
                .Select(d => new ApehNyomtListaDolgozo() { DolgKod = d.dolg_kod, DolgNev = (d.vezeteknev + " " + d.utonev1 + " " + d.utonev2).Trim(), Adoazon = d.adoszam }).ToList();
        }
        #endregion
    }
}
