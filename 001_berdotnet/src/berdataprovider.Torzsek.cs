using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// A törzsadatok (torzsek ablak és a belőle nyíló listák, popupok) adatbázis-műveletei.
    /// A ...Muv tagok művelete: 0 = új rekord, 1 = módosítás, 2 = törlés; hiba esetén a hiba
    /// szövege a ref paraméterbe kerül.
    /// </summary>
    public partial class berdataprovider
    {
        #region Közös segédek

        /// <summary>
        /// Egy rekord felvétele, módosítása vagy törlése a halmazban. A rekord lehet a kontextusból
        /// olvasott (követett) vagy a hívó által új példányként összerakott; az utóbbit a kulcsa
        /// alapján keressük meg módosításhoz és törléshez. Sikertelen tárolás után a függő
        /// változásokat visszavonjuk, hogy a kontextus a következő műveletnél tiszta legyen.
        /// </summary>
        private static bool TorzsMuv<T>(ObjectSet<T> halmaz, T rec, int muvelet, ref string hiba) where T : EntityObject
        {
            ObjectContext ctx = halmaz.Context;
            try
            {
                object meglevo = null;
                if (rec.EntityState == EntityState.Detached && muvelet != 0)
                {
                    ctx.TryGetObjectByKey(ctx.CreateEntityKey(halmaz.EntitySet.EntityContainer.Name + "." + halmaz.EntitySet.Name, rec), out meglevo);
                }
                switch (muvelet)
                {
                    case 0:
                        if (rec.EntityState == EntityState.Detached) halmaz.AddObject(rec);
                        break;
                    case 1:
                        if (rec.EntityState == EntityState.Detached)
                        {
                            if (meglevo != null) halmaz.ApplyCurrentValues(rec);
                            else
                            {
                                halmaz.Attach(rec);
                                ctx.ObjectStateManager.ChangeObjectState(rec, EntityState.Modified);
                            }
                        }
                        else if (rec.EntityState == EntityState.Unchanged)
                        {
                            ctx.ObjectStateManager.ChangeObjectState(rec, EntityState.Modified);
                        }
                        break;
                    case 2:
                        if (rec.EntityState != EntityState.Detached) halmaz.DeleteObject(rec);
                        else if (meglevo != null) ctx.DeleteObject(meglevo);
                        else
                        {
                            hiba = "A törlendő rekord nem található!";
                            return false;
                        }
                        break;
                    default:
                        hiba = "Ismeretlen művelet: " + muvelet.ToString();
                        return false;
                }
                ctx.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                UndoPending(ctx);
                return false;
            }
        }

        private static string TorzsHibaSzoveg(Exception ex)
        {
            string s = ex.Message;
            for (Exception belso = ex.InnerException; belso != null; belso = belso.InnerException)
            {
                s += Environment.NewLine + belso.Message;
            }
            return s;
        }

        /// <summary>
        /// Új kód a rendszer (1000 alatti) vagy a felhasználói (1000-től) tartományban: a gyártói
        /// módban (IsMinovels / IsPelnevexas) a rendszerkódok közül, egyébként a felhasználóiak
        /// közül a legnagyobb után következő.
        /// </summary>
        private static int UjKodTartomanyban(IEnumerable<int> kodok, bool rendszer)
        {
            if (rendszer)
            {
                int max = kodok.Where(k => k < 1000).DefaultIfEmpty(0).Max();
                return max + 1;
            }
            return Math.Max(kodok.Where(k => k >= 1000).DefaultIfEmpty(999).Max() + 1, 1000);
        }

        #endregion

        #region Cégadatok

        public Bceg GetBcegAdat()
        {
            return Ceg.Bcegs.FirstOrDefault();
        }

        public bool BcegMuv(Bceg rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.Bcegs, rec, muvelet, ref hiba);
        }

        public string CegAltParameterXmlbe(CegAltParameter par)
        {
            return ParamXmlbe(par);
        }

        public List<Bcegadoz> GetAllBcegAdoz()
        {
            return Ceg.Bcegadozs.ToList();
        }

        public bool BcegAdozMuv(Bcegadoz rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.Bcegadozs, rec, muvelet, ref hiba);
        }

        public List<BcegTevSzunet> GetAllBcegTevSzunet()
        {
            return Ceg.BcegTevSzunets.OrderBy(s => s.szunet_tol).ToList();
        }

        public bool BcegTevSzunetMuv(BcegTevSzunet rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.szunet_azon == 0)
            {
                rec.szunet_azon = Ceg.BcegTevSzunets.Select(s => s.szunet_azon).DefaultIfEmpty(0).Max() + 1;
            }
            return TorzsMuv(Ceg.BcegTevSzunets, rec, muvelet, ref hiba);
        }

        /// <summary>
        /// A szünetelés időszakát érintő összes számfejtés: az elszámolási időszak (ennek hiányában
        /// a számfejtés hónapja) metszi a szünetelés tól-ig időszakát.
        /// </summary>
        public List<Szfej> VanSzfejTevSzunethez(BcegTevSzunet szunet)
        {
            return VanSzfejTevSzunethez(szunet, null);
        }

        /// <summary>Módosításnál a régi (cache) és az új időszakot érintő számfejtések együtt.</summary>
        public List<Szfej> VanSzfejTevSzunethez(BcegTevSzunet regi, BcegTevSzunet uj)
        {
            List<Szfej> eredmeny = new List<Szfej>();
            foreach (BcegTevSzunet sz in new[] { regi, uj })
            {
                if (sz == null) continue;
                DateTime tol = sz.szunet_tol.Date;
                DateTime ig = sz.szunet_ig.HasValue ? sz.szunet_ig.Value.Date : DateTime.MaxValue.Date;
                DateTime honapTol = new DateTime(tol.Year, tol.Month, 1);
                List<Szfej> jeloltek = Ceg.Szfejs.Where(f => (f.elsz_veg ?? f.fej_datum) >= honapTol && (f.elsz_kezd ?? f.fej_datum) <= ig).ToList();
                foreach (Szfej f in jeloltek)
                {
                    DateTime kezd = f.elsz_kezd ?? new DateTime(f.fej_datum.Year, f.fej_datum.Month, 1);
                    DateTime veg = f.elsz_veg ?? new DateTime(f.fej_datum.Year, f.fej_datum.Month, 1).AddMonths(1).AddDays(-1);
                    if (kezd <= ig && veg >= tol && !eredmeny.Contains(f))
                    {
                        eredmeny.Add(f);
                    }
                }
            }
            return eredmeny.OrderBy(f => f.fej_datum).ThenBy(f => f.dolg_alk_id).ToList();
        }

        /// <summary>A szünetelés időszakába eső legkorábbi időadat dátuma, vagy null.</summary>
        public DateTime? VanIdoadatTevSzunethez(BcegTevSzunet szunet)
        {
            return VanIdoadatTevSzunethez(szunet, null);
        }

        public DateTime? VanIdoadatTevSzunethez(BcegTevSzunet regi, BcegTevSzunet uj)
        {
            DateTime? elso = null;
            foreach (BcegTevSzunet sz in new[] { regi, uj })
            {
                if (sz == null) continue;
                DateTime tol = sz.szunet_tol.Date;
                DateTime? ig = sz.szunet_ig;
                DateTime? d = Ceg.Idoadats.Where(i => i.datum >= tol && (ig == null || i.datum <= ig.Value))
                    .Select(i => (DateTime?)i.datum).Min();
                if (d.HasValue && (!elso.HasValue || d.Value < elso.Value)) elso = d;
            }
            return elso;
        }

        public List<Cegonkent> GetCegOnkentes()
        {
            return Ceg.Cegonkents.ToList();
        }

        public bool CegOnkentesMuv(Cegonkent rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.Cegonkents, rec, muvelet, ref hiba);
        }

        public List<EmailCimzettek> GetAllEmailCimzettek()
        {
            return Ceg.EmailCimzetteks.ToList();
        }

        public bool EmailCimzettekMuv(EmailCimzettek rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.cimzett_id == 0)
            {
                rec.cimzett_id = Ceg.EmailCimzetteks.Select(c => c.cimzett_id).DefaultIfEmpty(0).Max() + 1;
            }
            return TorzsMuv(Ceg.EmailCimzetteks, rec, muvelet, ref hiba);
        }

        #endregion

        #region Szervezeti egységek, telephelyek, munkaszámok, utalási csoportok

        public int UjSzervKod()
        {
            return Ceg.Szervs.Select(s => s.szerv_kod).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>Új és módosított rekordnál a kódját, törlésnél 0-t ad; hibánál -1-et.</summary>
        public int SzervMuv(Szerv rec, int muvelet, ref string hiba)
        {
            if (!TorzsMuv(Ceg.Szervs, rec, muvelet, ref hiba)) return -1;
            return muvelet == 2 ? 0 : rec.szerv_kod;
        }

        /// <summary>Szerepel-e a szervezeti egység alkalmazásban vagy számfejtésben.</summary>
        public bool SzervHasznalt(int szervkod)
        {
            return Ceg.Dolgalks.Any(d => d.szerv_kod == szervkod) || Ceg.Szfejs.Any(f => f.szerv_kod == szervkod);
        }

        public List<Telephely> GetAllTelephely()
        {
            return Ceg.Telephelies.ToList();
        }

        /// <summary>Új és módosított rekordnál az azonosítóját, törlésnél 0-t ad; hibánál -1-et.</summary>
        public int TelephelyMuv(Telephely rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.telephely_id == 0)
            {
                rec.telephely_id = Ceg.Telephelies.Select(t => t.telephely_id).DefaultIfEmpty(0).Max() + 1;
            }
            if (!TorzsMuv(Ceg.Telephelies, rec, muvelet, ref hiba)) return -1;
            return muvelet == 2 ? 0 : rec.telephely_id;
        }

        /// <summary>Szerepel-e a telephely valamelyik munkavégzési helyként.</summary>
        public bool TelephelyHasznalt(int telephelyid)
        {
            return Ceg.MunkVegHelies.Any(m => m.telephely_id == telephelyid);
        }

        public List<Munksz> GetAllMunksz()
        {
            return Ceg.Munkszs.ToList();
        }

        public bool MunkszMuv(Munksz rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.Munkszs, rec, muvelet, ref hiba);
        }

        public int UjUcsopKod()
        {
            return Ceg.Utalascsops.Select(u => u.ucsopkod).DefaultIfEmpty(0).Max() + 1;
        }

        public bool UcsopMuv(Utalascsop rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.Utalascsops, rec, muvelet, ref hiba);
        }

        public string UtalasCsoportParameterXmlbe(UtalasParameter par)
        {
            return ParamXmlbe(par);
        }

        #endregion

        #region Egyszerű kódtáblák

        public List<Alkmin> GetAllAlkmin() { return Kozos.Alkmin.ToList(); }
        public bool AlkminMuv(Alkmin rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Alkmin, rec, muvelet, ref hiba); }

        public bool AlkmodMuv(Alkmod rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Alkmod, rec, muvelet, ref hiba); }

        public bool AllampMuv(Allamp rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Allamp, rec, muvelet, ref hiba); }

        public List<Bjogvisz> GetAllBjogvisz() { return Kozos.Bjogvisz.ToList(); }
        public bool BjogviszMuv(Bjogvisz rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Bjogvisz, rec, muvelet, ref hiba); }

        public List<Berez> GetAllBerez() { return Kozos.Berez.ToList(); }
        public bool BerezMuv(Berez rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Berez, rec, muvelet, ref hiba); }
        public int UjBerezKod(bool rendszer) { return UjKodTartomanyban(Kozos.Berez.Select(b => b.berez_kod).ToList(), rendszer); }

        public List<Kilep> GetAllKilep() { return Kozos.Kilep.ToList(); }
        public bool KilepMuv(Kilep rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Kilep, rec, muvelet, ref hiba); }
        public int UjKilepKod(bool rendszer) { return UjKodTartomanyban(Kozos.Kilep.Select(k => k.kilep_kod).ToList(), rendszer); }

        public List<Nyelv> GetAllNyelv() { return Kozos.Nyelv.ToList(); }
        public bool NyelvMuv(Nyelv rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Nyelv, rec, muvelet, ref hiba); }
        public int UjNyelvAzon(bool rendszer) { return UjKodTartomanyban(Kozos.Nyelv.Select(n => n.nyelv_azon).ToList(), rendszer); }

        public List<Jogtip> GetAllJogtip() { return Kozos.Jogtip.ToList(); }
        public bool JogtipMuv(Jogtip rec, int muvelet)
        {
            string hiba = string.Empty;
            return TorzsMuv(Kozos.Jogtip, rec, muvelet, ref hiba);
        }
        public int UjJogtipKod(bool rendszer) { return UjKodTartomanyban(Kozos.Jogtip.Select(j => j.jogtip_kod).ToList(), rendszer); }
        public string MegjelXmlbe(megjeltipus megjel) { return ParamXmlbe(megjel); }

        public List<LetiltTipus> GetAllLetiltTipus() { return Kozos.LetiltTipus.ToList(); }
        public bool LetiltTipusMuv(LetiltTipus rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.LetiltTipus, rec, muvelet, ref hiba); }
        public int UjLetiltTipusKod(bool rendszer) { return UjKodTartomanyban(Kozos.LetiltTipus.Select(l => l.letilt_kod).ToList(), rendszer); }

        /// <summary>Az új letiltás típus a sor végére kerül: a legnagyobb prioritás után következő.</summary>
        public decimal LetiltTipusUjPrior()
        {
            return Kozos.LetiltTipus.Select(l => l.letilt_prior).DefaultIfEmpty(0m).Max() + 1;
        }

        public List<Szerztip> GetAllSzerztip() { return Kozos.Szerztip.ToList(); }
        /// <summary>Az új szerződés típus kódot itt kap (a popup nem kéri be).</summary>
        public bool SzerztipMuv(Szerztip rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.szerztip_kod == 0)
            {
                rec.szerztip_kod = UjKodTartomanyban(Kozos.Szerztip.Select(s => s.szerztip_kod).ToList(), prgvar.IsMinovels);
            }
            return TorzsMuv(Kozos.Szerztip, rec, muvelet, ref hiba);
        }

        public List<Szabtip> GetAllSzabtip() { return Kozos.Szabtip.ToList(); }
        public bool SzabtipMuv(Szabtip rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Szabtip, rec, muvelet, ref hiba); }

        public List<Titulus> GetAllTitulus() { return Kozos.Titulus.ToList(); }
        public bool TitulusMuv(Titulus rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Titulus, rec, muvelet, ref hiba); }

        public List<Korkedv> GetAllKorkedv() { return Kozos.Korkedv.ToList(); }
        public bool KorkedvMuv(Korkedv rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Korkedv, rec, muvelet, ref hiba); }

        public List<Kozterj> GetAllKozterj() { return Kozos.Kozterj.ToList(); }
        public bool KozterjMuv(Kozterj rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Kozterj, rec, muvelet, ref hiba); }

        public bool MunkakorMuv(Munkakor rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Munkakor, rec, muvelet, ref hiba); }

        public List<Nyug> GetAllNyug() { return Kozos.Nyug.ToList(); }
        public bool NyugMuv(Nyug rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Nyug, rec, muvelet, ref hiba); }

        public List<Idokod> GetAllIdokod() { return Kozos.Idokod.ToList(); }
        public bool IdokodMuv(Idokod rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Idokod, rec, muvelet, ref hiba); }

        public List<FiztavTip> GetAllFiztavTip() { return Kozos.FiztavTip.ToList(); }
        public bool FiztavTipMuv(FiztavTip rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.FiztavTip, rec, muvelet, ref hiba); }

        public bool IskvegMuv(Iskveg rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Iskveg, rec, muvelet, ref hiba); }
        public List<Iskveg_KSH> GetAllIskveg_KSH() { return Kozos.Iskveg_KSH.ToList(); }
        public bool Iskveg_KSHMuv(Iskveg_KSH rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Iskveg_KSH, rec, muvelet, ref hiba); }

        /// <summary>0 = minden típus, egyébként csak a megadott önkéntes pénztár típus.</summary>
        public List<Onkente> GetAllOnkentes(short tipus)
        {
            return Kozos.Onkentes.Where(o => tipus == 0 || o.onkent_tipus == tipus).ToList();
        }
        public bool OnkentesMuv(Onkente rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Onkentes, rec, muvelet, ref hiba); }

        #endregion

        #region FEOR, TEÁOR, szakmakódok (régi és új osztályozás)

        /// <summary>Az új (FEOR-08) kódok.</summary>
        public List<Feor08> GetAllFeor() { return Kozos.Feor08.ToList(); }
        public bool FeorMuv(Feor08 rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Feor08, rec, muvelet, ref hiba); }

        /// <summary>A régi (FEOR-93) kódok, a lista közös megjelenítéséhez Feor08 alakban.</summary>
        public List<Feor08> GetAllFeor93()
        {
            return Kozos.Feor.ToList().Select(f => new Feor08 { feor_kod = f.feor_kod, feor_megnev = f.feor_megnev, feor_haszn = f.feor_haszn }).ToList();
        }
        public bool Feor93Muv(Feor rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Feor, rec, muvelet, ref hiba); }

        public List<Teaor08> GetAllTeaor() { return Kozos.Teaor08.ToList(); }
        public bool TeaorMuv(Teaor08 rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Teaor08, rec, muvelet, ref hiba); }

        /// <summary>Az új (TEÁOR'25) kódok Teaor08 alakban.</summary>
        public List<Teaor08> GetAllTeaor25asTeaor08()
        {
            return Kozos.Teaor25.ToList().Select(t => new Teaor08 { teaor_kod = t.teaor_kod, teaor_megnev = t.teaor_megnev, teaor_haszn = t.teaor_haszn }).ToList();
        }
        public bool Teaor25Muv(Teaor25 rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Teaor25, rec, muvelet, ref hiba); }

        public List<Szakkj08> GetAllSzakmakod() { return Kozos.Szakkj08.ToList(); }
        public bool SzakmakodMuv(Szakkj08 rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Szakkj08, rec, muvelet, ref hiba); }

        /// <summary>Az új (2025-ös) szakmakódok Szakkj08 alakban.</summary>
        public List<Szakkj08> GetAllSzakmakod25asSzakmakod()
        {
            return Kozos.Szakkj25.ToList().Select(s => new Szakkj08 { szakkj_kod = s.szakkj_kod, szakkj_megnev = s.szakkj_megnev, szakkj_haszn = s.szakkj_haszn }).ToList();
        }
        public bool Szakmakod25Muv(Szakkj25 rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Szakkj25, rec, muvelet, ref hiba); }

        #endregion

        #region Jogcímek, paraméterek, hozott jogcímek, változók

        public bool JogcimMuv(Jogcim rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Jogcim, rec, muvelet, ref hiba); }

        public string JogcimparXmlbe(JogcimParameter par) { return ParamXmlbe(par); }

        /// <summary>Az év jogcímei, amelyek az alkalmazás mód paraméterezésében szerepelnek.</summary>
        public List<Jogcim> GetAllJogcimInAlk(short ev, string alkkar)
        {
            List<string> kodok = AkmodhozRendeltJogcimek(ev, alkkar);
            return Kozos.Jogcim.Where(j => j.ev == ev && kodok.Contains(j.jogcimkod)).ToList();
        }

        /// <summary>Az alkalmazás mód paraméterezésében szereplő jogcímkódok az évben.</summary>
        public List<string> AkmodhozRendeltJogcimek(int ev, string alkkar)
        {
            short sev = (short)ev;
            return Kozos.Parameter.Where(p => p.ev == sev && p.alk_kar == alkkar).Select(p => p.jogcimkod).ToList();
        }

        /// <summary>
        /// Szerepel-e a jogcím az év valamelyik paraméterezésében; a találatok (alkalmazás módok)
        /// a listába kerülnek.
        /// </summary>
        public bool JogcimIsInAnyPar(short ev, string jogcimkod, ref List<string> alkmodok)
        {
            List<string> alkkarok = Kozos.Parameter.Where(p => p.ev == ev && p.jogcimkod == jogcimkod).Select(p => p.alk_kar).ToList();
            if (alkmodok == null) alkmodok = new List<string>();
            foreach (string alk in alkkarok)
            {
                string nev = Kozos.Alkmod.Where(a => a.alk_kar == alk).Select(a => a.alk_megnev).FirstOrDefault();
                alkmodok.Add(alk + " - " + nev);
            }
            return alkkarok.Count > 0;
        }

        /// <summary>Azok az alkalmazás módok, amelyek paraméterezésében a jogcím szerepel az évben.</summary>
        public List<Alkmod> GetAlkmodWhereJogcimInParameter(short ev, string jogcimkod)
        {
            List<string> alkkarok = Kozos.Parameter.Where(p => p.ev == ev && p.jogcimkod == jogcimkod).Select(p => p.alk_kar).ToList();
            return Kozos.Alkmod.Where(a => alkkarok.Contains(a.alk_kar)).ToList();
        }

        public Parameter GetParameter(short ev, string jogcimkod, string alkkar)
        {
            return Kozos.Parameter.FirstOrDefault(p => p.ev == ev && p.jogcimkod == jogcimkod && p.alk_kar == alkkar);
        }

        public bool ParameterMuv(Parameter rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Parameter, rec, muvelet, ref hiba); }

        public List<Hozjog> GetAllHozjog(int ev)
        {
            short sev = (short)ev;
            return Kozos.Hozjog.Where(h => h.ev == sev).ToList();
        }

        public bool HozjogMuv(Hozjog rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.Hozjog, rec, muvelet, ref hiba); }

        /// <summary>Az időszak paramétereinek visszaírása (a jogcím megnevezés változásokkal együtt).</summary>
        public bool IdoszakJogcimAdatVisszaIr(short ev, IdoszakParameter ipar, ref string hiba)
        {
            Idoszak_ber idoszak = Kozos.Idoszak_ber.FirstOrDefault(i => i.idoszak_azonosito == ev);
            if (idoszak == null)
            {
                hiba = "Az időszak nem található: " + ev.ToString();
                return false;
            }
            idoszak.hpparam = ParamXmlbe(ipar);
            return TorzsMuv(Kozos.Idoszak_ber, idoszak, 1, ref hiba);
        }

        /// <summary>A dolgozó-alkalmazás változói közül a legnagyobb sorrend után következő.</summary>
        public decimal BPValtUjSorrendErtek(int dolgalk)
        {
            short sdolgalk = (short)dolgalk;
            return Kozos.BPValt.Where(v => v.valt_dolgalk == sdolgalk).Select(v => v.valt_sorrend).DefaultIfEmpty(0m).Max() + 1;
        }

        #endregion

        #region Csoportok és csoport jogcímek

        public List<Csoport> GetAllCsoport(short ev)
        {
            return Kozos.Csoport.Where(c => c.ev == ev).ToList();
        }

        private IQueryable<CsoportJogcim> CsoportJogcimek(short ev, string alkkar, string csopkod)
        {
            return Kozos.CsoportJogcim.Where(c => c.ev == ev && c.alk_kar == alkkar && c.csop_kod == csopkod);
        }

        /// <summary>A csoportba növelőként (cskent_ncs = 1) rendelt jogcímek.</summary>
        public List<Jogcim> CsoportNoveloJogcimAdatok(short ev, string alkkar, string csopkod)
        {
            List<string> kodok = CsoportJogcimek(ev, alkkar, csopkod).Where(c => c.cskent_ncs == 1).Select(c => c.jogcimkod).ToList();
            return Kozos.Jogcim.Where(j => j.ev == ev && kodok.Contains(j.jogcimkod)).ToList();
        }

        /// <summary>A csoportba csökkentőként (cskent_ncs = -1) rendelt jogcímek.</summary>
        public List<Jogcim> CsoportCsokkentoJogcimAdatok(short ev, string alkkar, string csopkod)
        {
            List<string> kodok = CsoportJogcimek(ev, alkkar, csopkod).Where(c => c.cskent_ncs == -1).Select(c => c.jogcimkod).ToList();
            return Kozos.Jogcim.Where(j => j.ev == ev && kodok.Contains(j.jogcimkod)).ToList();
        }

        /// <summary>Az év jogcímei, amelyek a csoportban nem növelők.</summary>
        public List<Jogcim> CsoportNemNoveloJogcimAdatok(short ev, string alkkar, string csopkod)
        {
            List<string> kodok = CsoportJogcimek(ev, alkkar, csopkod).Where(c => c.cskent_ncs == 1).Select(c => c.jogcimkod).ToList();
            return Kozos.Jogcim.Where(j => j.ev == ev && !kodok.Contains(j.jogcimkod)).ToList();
        }

        /// <summary>Az év jogcímei, amelyek a csoportban nem csökkentők.</summary>
        public List<Jogcim> CsoportNemCsokkentoJogcimAdatok(short ev, string alkkar, string csopkod)
        {
            List<string> kodok = CsoportJogcimek(ev, alkkar, csopkod).Where(c => c.cskent_ncs == -1).Select(c => c.jogcimkod).ToList();
            return Kozos.Jogcim.Where(j => j.ev == ev && !kodok.Contains(j.jogcimkod)).ToList();
        }

        /// <summary>Van-e a csoporthoz jogcím rendelve az évben egy másik alkalmazás módban.</summary>
        public bool CsoportVanCskentMasAlkmodban(short ev, string alkkar, string csopkod)
        {
            return Kozos.CsoportJogcim.Any(c => c.ev == ev && c.csop_kod == csopkod && c.alk_kar != alkkar);
        }

        public CsoportJogcim GetCsoportJogcim(CsoportJogcim kulcs)
        {
            return CsoportJogcimek(kulcs.ev, kulcs.alk_kar, kulcs.csop_kod).FirstOrDefault(c => c.jogcimkod == kulcs.jogcimkod);
        }

        public bool CsoportJogcimExists(CsoportJogcim kulcs)
        {
            return GetCsoportJogcim(kulcs) != null;
        }

        public bool CsoportJogcimMuv(CsoportJogcim rec, int muvelet, ref string hiba) { return TorzsMuv(Kozos.CsoportJogcim, rec, muvelet, ref hiba); }

        /// <summary>A csoport összes jogcím hozzárendelésének törlése az alkalmazás módban.</summary>
        public bool CsoportJogcimTorol(short ev, string alkkar, string csopkod, ref string hiba)
        {
            try
            {
                foreach (CsoportJogcim c in CsoportJogcimek(ev, alkkar, csopkod).ToList())
                {
                    Kozos.CsoportJogcim.DeleteObject(c);
                }
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                UndoPending(Kozos);
                return false;
            }
        }

        /// <summary>A jogcím csoport hozzárendelései az alkalmazás módban, a csoport nevével.</summary>
        public List<CsoportJogcimMegjelen> GetAllCsoportJogcimForAlkAndJogcim(short ev, string alkkar, string jogcimkod)
        {
            List<CsoportJogcim> hozzarendelesek = Kozos.CsoportJogcim.Where(c => c.ev == ev && c.alk_kar == alkkar && c.jogcimkod == jogcimkod).ToList();
            List<Csoport> csoportok = Kozos.Csoport.Where(c => c.ev == ev).ToList();
            return hozzarendelesek.Select(c => new CsoportJogcimMegjelen
            {
                Ev = c.ev,
                AlkKar = c.alk_kar,
                CsopKod = c.csop_kod,
                JogcimKod = c.jogcimkod,
                CskentNcs = c.cskent_ncs ?? (short)0,
                CsopMegnev = csoportok.Where(cs => cs.csop_kod == c.csop_kod).Select(cs => cs.csop_megnev).FirstOrDefault()
            }).ToList();
        }

        #endregion

        #region Jogcím megjegyzések

        public List<JogcimMegjegyze> GetAllMegjegyzesForJogcim(short ev, string jogcimkod)
        {
            return Kozos.JogcimMegjegyzes.Where(m => m.ev == ev && m.jogcimkod == jogcimkod).OrderByDescending(m => m.modidat).ToList();
        }

        /// <summary>Az év megjegyzései, amelyek módosítási dátuma a tól-ig napokra esik.</summary>
        public List<JogcimMegjegyze> GetAllMegjegyzesForIntervallum(int ev, DateTime tol, DateTime ig)
        {
            short sev = (short)ev;
            DateTime kezd = tol.Date;
            DateTime veg = ig.Date.AddDays(1);
            return Kozos.JogcimMegjegyzes.Where(m => m.ev == sev && m.modidat >= kezd && m.modidat < veg).OrderBy(m => m.modidat).ToList();
        }

        /// <summary>Jogcímenként a megjegyzések száma és a legutóbbi dátuma az évben.</summary>
        public List<JogcimMegjegyzesDb> GetJogcimMegjegyzesList(short ev)
        {
            return Kozos.JogcimMegjegyzes.Where(m => m.ev == ev).GroupBy(m => m.jogcimkod)
                .Select(g => new { Jogcimkod = g.Key, Db = g.Count(), Utolso = g.Max(m => m.modidat) }).ToList()
                .Select(g => new JogcimMegjegyzesDb { Jogcimkod = g.Jogcimkod, MegjegyzesDb = g.Db, UtolsoMegjegyzesDatum = g.Utolso }).ToList();
        }

        public bool JogcimMegjegyzesMuv(JogcimMegjegyze rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.megj_azon == 0)
            {
                rec.megj_azon = Kozos.JogcimMegjegyzes.Select(m => m.megj_azon).DefaultIfEmpty(0).Max() + 1;
            }
            return TorzsMuv(Kozos.JogcimMegjegyzes, rec, muvelet, ref hiba);
        }

        public string GetComputerName()
        {
            return Environment.MachineName;
        }

        /// <summary>A géphez rögzített módosító azonosítója, vagy 0, ha még nincs.</summary>
        public int GetModositoAzonosito(string gepnev)
        {
            return Kozos.MegjegyzesModositoes.Where(m => m.mod_gepnev == gepnev).Select(m => m.mod_azon).FirstOrDefault();
        }

        public bool MegjegyzesModositoMuv(MegjegyzesModosito rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.mod_azon == 0)
            {
                rec.mod_azon = Kozos.MegjegyzesModositoes.Select(m => m.mod_azon).DefaultIfEmpty(0).Max() + 1;
            }
            return TorzsMuv(Kozos.MegjegyzesModositoes, rec, muvelet, ref hiba);
        }

        public List<MegjegyzesModositoAdat> GetMegjegyzesModositokInKodtabla()
        {
            return Kozos.MegjegyzesModositoes.ToList()
                .Select(m => new MegjegyzesModositoAdat { ModositoAzon = m.mod_azon, GepNev = m.mod_gepnev, ModositoNev = m.mod_nev }).ToList();
        }

        public List<KodTablaClass> GetMegjegyzesStatuszokInKodtabla()
        {
            return Kozos.MegjegyzesStatuszs.OrderBy(s => s.stat_azon).ToList()
                .Select(s => new KodTablaClass { Kod = s.stat_azon, Nev = s.stat_nev }).ToList();
        }

        #endregion
    }
}
