using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

namespace berdotnet
{
    /// <summary>
    /// The data provider members of the lists: the tree window listak/treelistak and
    /// the windows, popups and records it reaches.
    /// </summary>
    public partial class berdataprovider
    {
        #region Lista paraméterek (Berlistapar)
        /// <summary>The stored list parameter row of a user; listaazon null counts as empty. Null when none.</summary>
        public Berlistapar GetBerListaParam(int listakod, string listaazon, string accnev)
        {
            string azon = listaazon ?? string.Empty;
            return Kozos.Berlistapar.FirstOrDefault(b => b.listakod == listakod && b.listaazon == azon && b.accnev == accnev);
        }

        public bool BerListaParamExists(int listakod, string listaazon, string accnev)
        {
            string azon = listaazon ?? string.Empty;
            return Kozos.Berlistapar.Any(b => b.listakod == listakod && b.listaazon == azon && b.accnev == accnev);
        }

        /// <summary>0 records, 1 stores, 2 deletes the row; false on an error.</summary>
        public bool BerListaParamMuv(Berlistapar rec, int muv)
        {
            if (rec.listaazon == null) rec.listaazon = string.Empty;
            string hiba = string.Empty;
            return TorzsMuv(Kozos.Berlistapar, rec, (short)muv, ref hiba);
        }

        /// <summary>The list parameters as XML text; listakod is the list they are stored for.</summary>
        public string BerListaParamXmlbe(ListaParameter par, int listakod) { return ParamXmlbe(par); }

        public ListaParameter BerListaParamXmlbol(string xml) { return XmlbolOlvas<ListaParameter>(xml); }

        /// <summary>The favourite lists of a user (list codes) and the "favourites only" flag, as XML.</summary>
        public string BerListaParamKedvencXmlbe(bool csakkedvenc, List<string> kedvencek)
        {
            XElement x = new XElement("Kedvencek", new XAttribute("CsakKedvenc", csakkedvenc),
                (kedvencek ?? new List<string>()).Select(k => new XElement("Lista", k)));
            return x.ToString();
        }

        public List<string> BerListaParamKedvencXmlbol(string xml, ref bool csakkedvenc)
        {
            List<string> res = new List<string>();
            if (string.IsNullOrWhiteSpace(xml)) return res;
            try
            {
                XElement x = XElement.Parse(xml);
                csakkedvenc = (bool?)x.Attribute("CsakKedvenc") ?? false;
                res.AddRange(x.Elements("Lista").Select(e => e.Value));
            }
            catch (System.Xml.XmlException)
            {
            }
            return res;
        }
        #endregion

        #region Általános paraméterek, SMTP
        /// <summary>The general parameter row (the first one); null when there is none.</summary>
        public Altalano GetAltalanosAdat()
        {
            return Kozos.Altalanos.OrderBy(a => a.alt_azon).FirstOrDefault();
        }

        public string AltalanosParameterXmlbe(AltalanosParameter par) { return ParamXmlbe(par); }

        public AltalanosParameter AltalanosParameterXmlbol(string xml) { return XmlbolOlvas<AltalanosParameter>(xml); }

        /// <summary>
        /// The e-mail sending settings: the company's own ones (Bceg, egyedi 1) when it has them, else
        /// the general ones of the Altalanos row (egyedi 0).
        /// </summary>
        public SmptBeallitas SmtpKiolvasKiolvas()
        {
            Bceg ceg = Ceg.Bcegs.FirstOrDefault();
            if (ceg != null && !string.IsNullOrWhiteSpace(ceg.ceg_smtp))
            {
                SmptBeallitas s = SmtpParameterXmlbol(ceg.ceg_smtp, 1);
                if (s.Egyedi == 1) return s;
            }
            Altalano alt = GetAltalanosAdat();
            return SmtpParameterXmlbol(alt == null ? null : alt.alt_smtp, 0);
        }
        #endregion

        #region Excel lista fejek és sorok (Bexfej, Bexsor, Felh_Bexfej, Felh_Bexsor, Doktip)
        public List<Doktip> GetAllDoktip()
        {
            return Kozos.Doktip.OrderBy(d => d.doktip_azon).ToList();
        }

        /// <summary>The list heads of a year, by code.</summary>
        public List<Bexfej> GetAllBexfej(int ev)
        {
            short e = (short)ev;
            return Kozos.Bexfejs.Where(b => b.exc_ev == e).OrderBy(b => b.kexfejkod).ToList();
        }

        /// <summary>The list heads of a year of one document type.</summary>
        public List<Bexfej> GetAllBexfej(int ev, int doktip)
        {
            short e = (short)ev;
            return Kozos.Bexfejs.Where(b => b.exc_ev == e && b.doktip == doktip).OrderBy(b => b.kexfejkod).ToList();
        }

        public Bexfej GetBexfej(int ev, int kexfejid)
        {
            short e = (short)ev;
            return Kozos.Bexfejs.FirstOrDefault(b => b.exc_ev == e && b.kexfejid == kexfejid);
        }

        public bool BexfejMuv(Bexfej rec, int muv, ref string hiba)
        {
            if (muv == 2)
            {
                // a fej törlésével a sorai is mennek
                foreach (Bexsor s in Kozos.Bexsors.Where(s => s.kexfejid == rec.kexfejid).ToList()) Kozos.Bexsors.DeleteObject(s);
            }
            return TorzsMuv(Kozos.Bexfejs, rec, (short)muv, ref hiba);
        }

        /// <summary>Every row of a list head, those inside the repeated tables too.</summary>
        public List<Bexsor> GetAllBexsor(int kexfejid)
        {
            return Kozos.Bexsors.Where(s => s.kexfejid == kexfejid).OrderBy(s => s.munkafuzet_id).ThenBy(s => s.range_id).ToList();
        }

        /// <summary>The rows of a list head under the range range_szulo ("" the top-level rows).</summary>
        public List<Bexsor> GetAllBexsor(int kexfejid, string range_szulo)
        {
            string szulo = range_szulo ?? string.Empty;
            return Kozos.Bexsors.Where(s => s.kexfejid == kexfejid && (s.range_szulo ?? "") == szulo)
                .OrderBy(s => s.munkafuzet_id).ThenBy(s => s.range_id).ToList();
        }

        public bool BexsorMuv(Bexsor rec, int muv, ref string hiba) { return TorzsMuv(Kozos.Bexsors, rec, (short)muv, ref hiba); }

        /// <summary>Whether the list head has rows on the worksheet already.</summary>
        public bool BexsorMunkafuzetParameterezett(int kexfejid, short munkafuzet_id)
        {
            return Kozos.Bexsors.Any(s => s.kexfejid == kexfejid && s.munkafuzet_id == munkafuzet_id);
        }

        /// <summary>Copies every row of a worksheet of one list head to a worksheet of another.</summary>
        public bool MunkafuzetMindenBexsorAttolt(int forraskexfejid, int celkexfejid, int forrasmunkafuzet, int celmunkafuzet, ref string hiba)
        {
            try
            {
                short fm = (short)forrasmunkafuzet;
                foreach (Bexsor s in Kozos.Bexsors.Where(s => s.kexfejid == forraskexfejid && s.munkafuzet_id == fm).ToList())
                {
                    Kozos.Bexsors.AddObject(new Bexsor
                    {
                        kexfejid = celkexfejid, munkafuzet_id = (short)celmunkafuzet, range_name = s.range_name,
                        range_col1 = s.range_col1, range_row1 = s.range_row1, range_col2 = s.range_col2, range_row2 = s.range_row2,
                        range_type = s.range_type, range_din = s.range_din, range_keplet = s.range_keplet,
                        range_param = s.range_param, range_szulo = s.range_szulo
                    });
                }
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return false;
            }
        }

        /// <summary>Copies every row of one list head to another (a new list made from an existing one).</summary>
        public bool MindenBexsorAttolt(int forraskexfejid, int celkexfejid, ref string hiba)
        {
            try
            {
                foreach (Bexsor s in Kozos.Bexsors.Where(s => s.kexfejid == forraskexfejid).ToList())
                {
                    Kozos.Bexsors.AddObject(new Bexsor
                    {
                        kexfejid = celkexfejid, munkafuzet_id = s.munkafuzet_id, range_name = s.range_name,
                        range_col1 = s.range_col1, range_row1 = s.range_row1, range_col2 = s.range_col2, range_row2 = s.range_row2,
                        range_type = s.range_type, range_din = s.range_din, range_keplet = s.range_keplet,
                        range_param = s.range_param, range_szulo = s.range_szulo
                    });
                }
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return false;
            }
        }

        public string KexfejParameterXmlbe(KexfejParameter par) { return ParamXmlbe(par); }

        public string KexsorParameterXmlbe(KexsorParameter par) { return ParamXmlbe(par); }

        public KexsorParameter KexsorParameterXmlbol(string xml) { return XmlbolOlvas<KexsorParameter>(xml); }

        /// <summary>The user list heads of a year (their year is in the head's parameters' list, by exc_ev).</summary>
        public List<Felh_Bexfej> GetAllFelh_Bexfej(short ev)
        {
            return Kozos.Felh_Bexfej.Where(b => b.exc_ev == ev).OrderBy(b => b.kexfejkod).ToList();
        }

        public List<Felh_Bexfej> GetAllFej_Bexfej(short ev) { return GetAllFelh_Bexfej(ev); }

        public Felh_Bexfej GetFelh_Bexfej(short ev, int kexfejid)
        {
            return Kozos.Felh_Bexfej.FirstOrDefault(b => b.exc_ev == ev && b.kexfejid == kexfejid);
        }

        public bool Felh_BexfejMuv(Felh_Bexfej rec, short muv, ref string hiba)
        {
            if (muv == 2)
            {
                foreach (Felh_Bexsor s in Kozos.Felh_Bexsor.Where(s => s.kexfejid == rec.kexfejid).ToList()) Kozos.Felh_Bexsor.DeleteObject(s);
            }
            return TorzsMuv(Kozos.Felh_Bexfej, rec, muv, ref hiba);
        }

        /// <summary>Every row of a user list head, those inside the repeated tables too.</summary>
        public List<Felh_Bexsor> GetAllFelh_Bexsor(int kexfejid)
        {
            return Kozos.Felh_Bexsor.Where(s => s.kexfejid == kexfejid).OrderBy(s => s.munkafuzet_id).ThenBy(s => s.range_id).ToList();
        }

        public List<Felh_Bexsor> GetAllFelh_Bexsor(int kexfejid, string range_szulo)
        {
            string szulo = range_szulo ?? string.Empty;
            return Kozos.Felh_Bexsor.Where(s => s.kexfejid == kexfejid && (s.range_szulo ?? "") == szulo)
                .OrderBy(s => s.munkafuzet_id).ThenBy(s => s.range_id).ToList();
        }

        public bool Felh_BexsorMuv(Felh_Bexsor rec, short muv, ref string hiba) { return TorzsMuv(Kozos.Felh_Bexsor, rec, muv, ref hiba); }

        /// <summary>The user list rows as list rows (Bexsor), so the parameterised list builder can take either.</summary>
        public List<Bexsor> GetAllFelhBexsorToBexsor(int kexfejid, string range_szulo)
        {
            return GetAllFelh_Bexsor(kexfejid, range_szulo).Select(s => new Bexsor
            {
                range_id = s.range_id, kexfejid = s.kexfejid, munkafuzet_id = s.munkafuzet_id, range_name = s.range_name,
                range_col1 = s.range_col1, range_col2 = s.range_col2, range_keplet = s.range_keplet,
                range_param = s.range_param, range_szulo = s.range_szulo
            }).ToList();
        }

        /// <summary>Copies every row of one user list head to another.</summary>
        public bool MindenFelh_BexsorAttolt(int forraskexfejid, int celkexfejid, ref string hiba)
        {
            try
            {
                foreach (Felh_Bexsor s in Kozos.Felh_Bexsor.Where(s => s.kexfejid == forraskexfejid).ToList())
                {
                    Kozos.Felh_Bexsor.AddObject(new Felh_Bexsor
                    {
                        kexfejid = celkexfejid, munkafuzet_id = s.munkafuzet_id, range_name = s.range_name,
                        range_col1 = s.range_col1, range_col2 = s.range_col2, range_keplet = s.range_keplet,
                        range_param = s.range_param, range_szulo = s.range_szulo
                    });
                }
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return false;
            }
        }

        /// <summary>The forms (ANYK) of a year that a list can be tied to.</summary>
        public List<ApehNyomt> GetAllApehNyomtForList(short ev)
        {
            return Kozos.ApehNyomts.Where(a => a.ev == ev).OrderBy(a => a.nyomtip_azon).ToList();
        }
        #endregion

        #region Törzsek a listákhoz
        public List<Szerv> GetAllSzerv()
        {
            return Ceg.Szervs.OrderBy(s => s.szerv_azon).ToList();
        }

        /// <summary>The employment kinds valid in the year (alk_evtol..alk_evig, an empty bound not limiting).</summary>
        public List<Alkmod> GetAllErvenyesAlkmod(short ev)
        {
            return Kozos.Alkmod.Where(a => (a.alk_evtol == null || a.alk_evtol <= ev) && (a.alk_evig == null || a.alk_evig >= ev)).OrderBy(a => a.alk_kar).ToList();
        }

        /// <summary>The pay items of the year whose codes are in the list, in pay slip order.</summary>
        public List<Jogcim> GetKivalJogcims(short ev, List<string> jogcimkodok)
        {
            List<string> k = jogcimkodok ?? new List<string>();
            return Kozos.Jogcim.Where(j => j.ev == ev && k.Contains(j.jogcimkod)).OrderBy(j => j.jogsorrend).ToList();
        }

        /// <summary>The pay items of the year whose codes are not in the list, in pay slip order.</summary>
        public List<Jogcim> GetNemKivalJogcims(short ev, List<string> jogcimkodok)
        {
            List<string> k = jogcimkodok ?? new List<string>();
            return Kozos.Jogcim.Where(j => j.ev == ev && !k.Contains(j.jogcimkod)).OrderBy(j => j.jogsorrend).ToList();
        }

        public bool CsoportKodExists(short ev, string kod) { return Kozos.Csoport.Any(c => c.ev == ev && c.csop_kod == kod); }
        public bool CsoportKodExists(string kod) { return Kozos.Csoport.Any(c => c.csop_kod == kod); }

        public bool HozjogKodExists(short ev, string kod) { return Kozos.Hozjog.Any(h => h.ev == ev && h.hozjog_kod == kod); }
        public bool HozjogKodExists(string kod) { return Kozos.Hozjog.Any(h => h.hozjog_kod == kod); }

        /// <summary>The time codes whose days are taken off the headcount (nem_letszam above 0).</summary>
        public List<Idokod> GetAllLetszambolKiveendoIdokod()
        {
            return Kozos.Idokod.Where(i => i.nem_letszam > 0).OrderBy(i => i.ido_kod).ToList();
        }

        /// <summary>The pay days of the year (the distinct fej_datum of the pay slips), latest first.</summary>
        public List<DateTime> GetAllSzamfejtdat(int ev)
        {
            DateTime tol = new DateTime(ev, 1, 1), ig = new DateTime(ev + 1, 1, 1);
            return Ceg.Szfejs.Where(s => s.fej_datum >= tol && s.fej_datum < ig).Select(s => s.fej_datum).Distinct()
                .OrderByDescending(d => d).ToList();
        }
        #endregion

        #region Email
        public bool EmailNaploMuv(EmailNaplo rec, int muv, ref string hiba) { return TorzsMuv(Ceg.EmailNaploes, rec, (short)muv, ref hiba); }

        /// <summary>
        /// Sets "lists by e-mail" (ertek 1 on, 0 off) for the employees in cimzettidk (their dolg_kod),
        /// in the ListakMailben field of their dolg_egyeb.
        /// </summary>
        public bool EmailKuldesEngedelyez(List<int> cimzettidk, int ertek, ref string hiba)
        {
            try
            {
                foreach (Dolgozo d in Ceg.Dolgozoes.Where(d => cimzettidk.Contains(d.dolg_kod)).ToList())
                {
                    dolgegyebtipus x = DolgEgyedAdatXmlbol(d.dolg_egyeb);
                    x.ListakMailben = (short)ertek;
                    d.dolg_egyeb = ParamXmlbe(x);
                }
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return false;
            }
        }

        /// <summary>Stores the opening codes of the recipients: an employee's (type 0) in its dolg_egyeb, another's in EmailCimzettek.</summary>
        public bool EmailKuldesKodTarol(List<EmailCimzettAdat> cimzettek, ref string hiba)
        {
            try
            {
                foreach (EmailCimzettAdat c in cimzettek)
                {
                    if (c.CimzettTipus == 0)
                    {
                        Dolgozo d = Ceg.Dolgozoes.FirstOrDefault(x => x.dolg_kod == c.CimzettId);
                        if (d == null) continue;
                        dolgegyebtipus x2 = DolgEgyedAdatXmlbol(d.dolg_egyeb);
                        x2.MailKod = c.CimzettKod;
                        d.dolg_egyeb = ParamXmlbe(x2);
                    }
                    else
                    {
                        EmailCimzettek e = Ceg.EmailCimzetteks.FirstOrDefault(x => x.cimzett_id == c.CimzettId);
                        if (e != null) e.cimzett_kod = c.CimzettKod;
                    }
                }
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return false;
            }
        }
        #endregion

        #region Dolgozók, alkalmazások a listákhoz
        /// <summary>
        /// The person filter of the lists (TermSzemelySzures): 0 everybody, 1 natural persons only
        /// (dolg_tipus 0), 2 the others only.
        /// </summary>
        private IQueryable<Dolgozo> TermSzemelySzurt(short termszemely)
        {
            IQueryable<Dolgozo> q = Ceg.Dolgozoes;
            if (termszemely == 1) q = q.Where(d => d.dolg_tipus == 0);
            else if (termszemely == 2) q = q.Where(d => d.dolg_tipus != 0);
            return q;
        }

        private List<DolgDolgalk> DolgDolgalkok(IQueryable<Dolgalk> alkalmazasok, short termszemely)
        {
            return (from a in alkalmazasok
                    join d in TermSzemelySzurt(termszemely) on a.dolg_kod equals d.dolg_kod
                    orderby d.vezeteknev, d.utonev1, d.utonev2, a.dolg_alk_id
                    select new DolgDolgalk { DolgKod = a.dolg_kod, DolgAlkId = a.dolg_alk_id, AlkKapcs = a.alk_kapcs }).ToList();
        }

        public List<DolgDolgalk> GetAllDolgDolgAlk(short termszemely)
        {
            return DolgDolgalkok(Ceg.Dolgalks, termszemely);
        }

        public List<DolgDolgalk> GetAllDolgDolgAlkForDolgalkok(List<int> dolgalkidk, short termszemely)
        {
            return DolgDolgalkok(Ceg.Dolgalks.Where(a => dolgalkidk.Contains(a.dolg_alk_id)), termszemely);
        }

        public List<DolgDolgalk> GetAllDolgDolgAlkForSzervek(List<int> szervkodok, short termszemely)
        {
            return DolgDolgalkok(Ceg.Dolgalks.Where(a => a.szerv_kod != null && szervkodok.Contains(a.szerv_kod.Value)), termszemely);
        }

        /// <summary>The employments with a pay slip dated tol..ig; szervkodok (when given) limits them to those units.</summary>
        public List<DolgDolgalk> GetSzamfejtettDolgDolgAlk(DateTime tol, DateTime ig, List<int> szervkodok, short termszemely)
        {
            IQueryable<int> szamfejtett = Ceg.Szfejs.Where(f => f.fej_datum >= tol && f.fej_datum <= ig).Select(f => f.dolg_alk_id);
            IQueryable<Dolgalk> q = Ceg.Dolgalks.Where(a => szamfejtett.Contains(a.dolg_alk_id));
            if (szervkodok != null && szervkodok.Count > 0) q = q.Where(a => a.szerv_kod != null && szervkodok.Contains(a.szerv_kod.Value));
            return DolgDolgalkok(q, termszemely);
        }

        public List<DolgDolgalk> GetSzamfejtettDolgDolgAlk(DateTime tol, DateTime ig, short termszemely)
        {
            return GetSzamfejtettDolgDolgAlk(tol, ig, null, termszemely);
        }

        /// <summary>The employees with the given codes, for the selection lists.</summary>
        public List<DolgozoKijelolAdat> GetAllDolgozoForDolgList(List<int> dolgkodok)
        {
            return Ceg.Dolgozoes.Where(d => dolgkodok.Contains(d.dolg_kod)).OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ToList()
                .Select(d => new DolgozoKijelolAdat
                {
                    DolgKod = d.dolg_kod, Torzsszam = d.torzsszam, Adoszam = d.adoszam, Titulus = d.titulus, Vezeteknev = d.vezeteknev,
                    Utonev1 = d.utonev1, Utonev2 = d.utonev2, Szuldat = d.szuldat, DolgEgyeb = d.dolg_egyeb, DolgTipus = d.dolg_tipus
                }).ToList();
        }

        /// <summary>
        /// The employees as e-mail recipients (type 0, CimzettId the dolg_kod). szures (DolgozoSzures): 1 active
        /// in the current year, 2 active today, 3 everybody, 4 employed at any time between kezd and veg.
        /// </summary>
        public List<EmailCimzettAdat> GetAllDolgozoForEmail(short szures, DateTime kezd, DateTime veg)
        {
            return GetAllDolgozo(szures, kezd, veg).Select(d => new EmailCimzettAdat
            {
                CimzettTipus = 0, CimzettId = d.dolg_kod, CimzettNev = DolgNev(d), CimzettEmail = d.email ?? string.Empty,
                DolgEgyeb = d.dolg_egyeb ?? string.Empty, Adoazon = d.adoszam ?? string.Empty
            }).ToList();
        }

        /// <summary>The employments of the listed employees active in the list period, for the benefit list.</summary>
        public List<AlkmodAdatForKedvezList> GetAlkmodForKedvezList(ListaParameter par, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            Dictionary<string, string> nevek = AlkmodNevek();
            return ErvenyesAlkalmazasok(tol, ig).Where(a => dolgkodok.Contains(a.dolg_kod)).ToList().Select(a => new AlkmodAdatForKedvezList
            {
                DolgKod = a.dolg_kod, DolgAlkId = a.dolg_alk_id, AlkAzon = a.alk_azon,
                AlkMegnev = a.alk_azon != null && nevek.ContainsKey(a.alk_azon) ? nevek[a.alk_azon] : a.alk_azon,
                BelepDat = a.dolg_alk_belep ?? DateTime.MinValue, KilepDat = a.dolg_alk_kilep
            }).ToList();
        }

        /// <summary>The employments active in the year of the headcount list.</summary>
        public List<Dolgalk> GetDolgAlkListForLetszam(ListaParameter par)
        {
            DateTime tol = new DateTime(par.Ev, 1, 1), ig = new DateTime(par.Ev, 12, 31);
            return ErvenyesAlkalmazasok(tol, ig).OrderBy(a => a.dolg_kod).ThenBy(a => a.dolg_alk_id).ToList();
        }

        /// <summary>
        /// The employments of a list: active in tol..ig, limited by the person filter (DolgozoSzures 1:
        /// the selected employees, 2: the selected units).
        /// </summary>
        private IQueryable<Dolgalk> ListaAlkalmazasok(ListaParameter par, List<int> szervkodok, List<int> dolgkodok, DateTime tol, DateTime ig)
        {
            IQueryable<Dolgalk> q = ErvenyesAlkalmazasok(tol, ig);
            if (par.DolgozoSzures == (short)DolgozoSzuresTipus.dolgozo && dolgkodok != null) q = q.Where(a => dolgkodok.Contains(a.dolg_kod));
            else if (par.DolgozoSzures == (short)DolgozoSzuresTipus.szervezet && szervkodok != null) q = q.Where(a => a.szerv_kod != null && szervkodok.Contains(a.szerv_kod.Value));
            return q;
        }

        private List<Dolgozo> ListaDolgozok(IQueryable<Dolgalk> alkalmazasok)
        {
            IQueryable<int> kodok = alkalmazasok.Select(a => a.dolg_kod);
            return Ceg.Dolgozoes.Where(d => kodok.Contains(d.dolg_kod)).OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ThenBy(d => d.utonev2).ToList();
        }

        /// <summary>The employees for the earnings certificate: the selected ones, or all employed in the period.</summary>
        public List<Dolgozo> GetDolgozokForKereset(ListaParameter par, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            return ListaDolgozok(ListaAlkalmazasok(par, null, dolgkodok, tol, ig));
        }

        /// <summary>The employees for the personal data list, by the person filter.</summary>
        public List<Dolgozo> GetDolgozokSzemelyesAdatai(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            return ListaDolgozok(ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig));
        }

        /// <summary>The employees that have a pay slip on the pay day of the list (FizBizDatum).</summary>
        public List<int> GetFizbizListDolgok(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime nap = par.FizBizDatum ?? DateTime.Today;
            IQueryable<int> szamfejtett = Ceg.Szfejs.Where(f => f.fej_datum == nap).Select(f => f.dolg_alk_id);
            IQueryable<Dolgalk> q = Ceg.Dolgalks.Where(a => szamfejtett.Contains(a.dolg_alk_id));
            if (par.DolgozoSzures == (short)DolgozoSzuresTipus.dolgozo && dolgkodok != null) q = q.Where(a => dolgkodok.Contains(a.dolg_kod));
            else if (par.DolgozoSzures == (short)DolgozoSzuresTipus.szervezet && szervkodok != null) q = q.Where(a => a.szerv_kod != null && szervkodok.Contains(a.szerv_kod.Value));
            return ListaDolgozok(q).Select(d => d.dolg_kod).ToList();
        }
        #endregion

        #region Lista adatok
        /// <summary>Simplified employment records of the period (not deleted), by employee and start; with EgyszerusitettNapokOsszevonva an employment's consecutive days joined.</summary>
        public List<EfoglListaAdat> GetEfoglalkListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            List<Dolgalk> alk = ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig).ToList();
            List<int> alkidk = alk.Select(a => a.dolg_alk_id).ToList();
            List<int> dkodok = alk.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dkodok.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            Dictionary<int, Dolgalk> alkk = alk.ToDictionary(a => a.dolg_alk_id);
            List<EfoglListaAdat> res = new List<EfoglListaAdat>();
            foreach (Efoglalk e in Ceg.Efoglalks.Where(e => alkidk.Contains(e.dolg_alk_id) && e.ef_torolt == 0 && e.ef_tol <= ig && (e.ef_ig ?? e.ef_tol) >= tol).ToList())
            {
                Dolgalk a = alkk[e.dolg_alk_id];
                Dolgozo d;
                dolgozok.TryGetValue(a.dolg_kod, out d);
                DateTime eig = e.ef_ig ?? e.ef_tol;
                int napok = (eig - e.ef_tol).Days + 1;
                res.Add(new EfoglListaAdat
                {
                    DolgKod = a.dolg_kod, DolgAlkId = a.dolg_alk_id, DolgNev = DolgNev(d), DolgAdoszam = d == null ? "" : d.adoszam,
                    DolgTorzsszam = d == null ? "" : d.torzsszam, EfoglTol = e.ef_tol, EfoglIg = eig, EfoglJelleg = a.egyszeru_jelleg,
                    EfoglOra = (double)(e.ef_ora ?? 0), KifizNetto = (double)(e.ef_netto ?? 0), Kozteher = (double)(e.ef_kozteher ?? 0),
                    Potlek = (double)(e.ef_potlek ?? 0), Nber = (double)(e.ef_nber ?? 0), KfVegz = e.ef_kozepfoku ?? 0, Megj = e.ef_megj,
                    FejDatum = e.fej_datum ?? e.ef_tol, Cim = d == null ? "" : CimtipusToString(CimXmlbol(d.lakcim)),
                    Napokszama = napok, KozepfokuNapok = (e.ef_kozepfoku ?? 0) == 1 ? napok : 0
                });
            }
            res = res.OrderBy(r => r.DolgNev).ThenBy(r => r.DolgKod).ThenBy(r => r.EfoglTol).ToList();
            if (par.EgyszerusitettNapokOsszevonva != 1) return res;
            // "Napok összevonva": the consecutive days of an employment make one row
            List<EfoglListaAdat> osszevont = new List<EfoglListaAdat>();
            foreach (EfoglListaAdat r in res)
            {
                EfoglListaAdat u = osszevont.LastOrDefault(x => x.DolgAlkId == r.DolgAlkId);
                if (u == null || u.EfoglIg.AddDays(1) != r.EfoglTol) { osszevont.Add(r); continue; }
                u.EfoglIg = r.EfoglIg; u.EfoglOra += r.EfoglOra; u.KifizNetto += r.KifizNetto; u.Kozteher += r.Kozteher; u.Potlek += r.Potlek; u.Nber += r.Nber;
                u.Napokszama += r.Napokszama; u.KozepfokuNapok += r.KozepfokuNapok; u.KfVegz = Math.Max(u.KfVegz, r.KfVegz); u.FejDatum = r.FejDatum;
                if (!string.IsNullOrWhiteSpace(r.Megj)) u.Megj = string.IsNullOrWhiteSpace(u.Megj) ? r.Megj : u.Megj + "; " + r.Megj;
            }
            return osszevont;
        }

        /// <summary>
        /// The benefits of the employees in force in the period, of the kinds in kedvezkodok (all when
        /// empty); these are the benefits given to the employees (Adhato 0).
        /// </summary>
        public List<KedvezListaAdat> GetKedvezListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok, List<short> kedvezkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            IQueryable<int> kodok = ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig).Select(a => a.dolg_kod).Distinct();
            IQueryable<Kedvez> q = Ceg.Kedvezs.Where(k => kodok.Contains(k.dolg_kod) && k.kedvez_kezddat <= ig && (k.kedvez_vegdat == null || k.kedvez_vegdat >= tol));
            if (kedvezkodok != null && kedvezkodok.Count > 0) q = q.Where(k => kedvezkodok.Contains(k.kedvez_tipus));
            List<Kedvez> kedvezek = q.ToList();
            List<int> dk = kedvezek.Select(k => k.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            List<KedvezListaAdat> res = kedvezek.Select(k => new KedvezListaAdat
            {
                DolgKod = k.dolg_kod, DolgNev = DolgNev(dolgozok[k.dolg_kod]), DolgNevTitulusNelkul = DolgNev(dolgozok[k.dolg_kod], false),
                DolgAdoszam = dolgozok[k.dolg_kod].adoszam, DolgSzuldat = dolgozok[k.dolg_kod].szuldat ?? DateTime.MinValue,
                Adhato = 0, KedvTol = k.kedvez_kezddat, KedvIg = k.kedvez_vegdat, KedvezAzon = k.kedvez_tipus
            }).ToList();
            if (par.KedvezSorrend == 1) return res.OrderBy(r => r.KedvezAzon).ThenBy(r => r.DolgNevTitulusNelkul).ThenBy(r => r.KedvTol).ToList();
            return res.OrderBy(r => r.DolgNevTitulusNelkul).ThenBy(r => r.DolgKod).ThenBy(r => r.KedvezAzon).ToList();
        }

        /// <summary>
        /// The missed times of the period: the days whose actual time code (tenytbkod) is one of
        /// idokodok (any code when empty), joined into periods of consecutive days per employment and code.
        /// </summary>
        public List<KiesListaAdat> GetKiesListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok, List<string> idokodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            List<Dolgalk> alk = ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig).ToList();
            List<int> alkidk = alk.Select(a => a.dolg_alk_id).ToList();
            IQueryable<Idoadat> q = Ceg.Idoadats.Where(i => alkidk.Contains(i.dolg_alk_id) && i.datum >= tol && i.datum <= ig && i.tenytbkod != null && i.tenytbkod != "");
            if (idokodok != null && idokodok.Count > 0) q = q.Where(i => idokodok.Contains(i.tenytbkod));
            List<Idoadat> napok = q.OrderBy(i => i.dolg_alk_id).ThenBy(i => i.datum).ToList();
            List<int> dk = alk.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            Dictionary<int, Dolgalk> alkk = alk.ToDictionary(a => a.dolg_alk_id);
            Dictionary<string, string> idonevek = Kozos.Idokod.ToList().GroupBy(i => i.ido_kod).ToDictionary(g => g.Key, g => g.First().ido_megnev);
            Dictionary<string, string> alknevek = AlkmodNevek();
            List<KiesListaAdat> res = new List<KiesListaAdat>();
            KiesListaAdat akt = null;
            int aktalk = 0;
            foreach (Idoadat i in napok)
            {
                if (akt != null && aktalk == i.dolg_alk_id && akt.IdoKod == i.tenytbkod && akt.KiesIg.AddDays(1) == i.datum)
                {
                    akt.KiesIg = i.datum;
                    akt.KiesNap++;
                    continue;
                }
                Dolgalk a = alkk[i.dolg_alk_id];
                Dolgozo d;
                dolgozok.TryGetValue(a.dolg_kod, out d);
                string inev;
                akt = new KiesListaAdat
                {
                    DolgKod = a.dolg_kod, AlkKapcs = a.alk_kapcs, DolgNev = DolgNev(d), DolgAdoszam = d == null ? "" : d.adoszam,
                    DolgTorzsszam = d == null ? "" : d.torzsszam,
                    AlkmodNev = a.alk_azon != null && alknevek.ContainsKey(a.alk_azon) ? alknevek[a.alk_azon] : a.alk_azon,
                    KiesTol = i.datum, KiesIg = i.datum, KiesNap = 1, IdoKod = i.tenytbkod,
                    IdoMegnev = idonevek.TryGetValue(i.tenytbkod, out inev) ? inev : ""
                };
                aktalk = i.dolg_alk_id;
                res.Add(akt);
            }
            return res.OrderBy(r => r.DolgNev).ThenBy(r => r.DolgKod).ThenBy(r => r.KiesTol).ToList();
        }

        /// <summary>The days of the employment in tol..ig whose actual time code is kieskod.</summary>
        public List<DateTime> GetKiesNapokForDolgAlkKieskod(int dolgalkid, DateTime tol, DateTime ig, string kieskod)
        {
            return Ceg.Idoadats.Where(i => i.dolg_alk_id == dolgalkid && i.datum >= tol && i.datum <= ig && i.tenytbkod == kieskod)
                .Select(i => i.datum).OrderBy(d => d).ToList();
        }
        #endregion

        #region Frissítő szolgáltatás (FVService)
        /// <summary>
        /// Downloads a file of kind tipus (for year ev; datum: only when newer than that) from the update
        /// service into the temporary folder; filenev gets its path. Answers the service status (0 success),
        /// -1 when the service cannot be reached.
        /// </summary>
        public int FileDownLoadService(int tipus, int ev, ref string filenev, DateTime? datum = null)
        {
            try
            {
                using (FVService.FVServiceClient client = new FVService.FVServiceClient())
                {
                    double hossz;
                    int status;
                    System.IO.Stream adat;
                    string nev = client.DownloadFile(datum, ev, 0, prgvar.Regkod, strproc.Md5AddSecret("INF" + prgvar.Cegnyitasbolcegadat.Reg),
                        (short)tipus, out hossz, out status, out adat);
                    if (status == 0 && adat != null)
                    {
                        filenev = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(string.IsNullOrEmpty(nev) ? "letoltes" + tipus.ToString() : nev));
                        using (System.IO.FileStream fs = System.IO.File.Create(filenev))
                        {
                            adat.CopyTo(fs);
                        }
                    }
                    return status;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// The date of the newest file of kind tipus (year ev) on the update service, and in info its
        /// change notes; DateTime.MinValue when the service cannot be reached or answers an error.
        /// </summary>
        public DateTime FrissitInfoService(int tipus, int ev, ref string info, int licenszkod)
        {
            try
            {
                using (FVService.FVServiceClient client = new FVService.FVServiceClient())
                {
                    FVService.FrissitInfoResponse r = ((FVService.IFVService)client).FrissitInfo(new FVService.DownloadRequest
                    {
                        RegkodMd5 = strproc.Md5AddSecret("INF" + prgvar.Cegnyitasbolcegadat.Reg), PrgKod = prgvar.Regkod,
                        DateD2 = null, Tipus = (short)tipus, Ev = ev, Licenszkod = licenszkod
                    });
                    if (r == null || r.Status != 0) return DateTime.MinValue;
                    info = r.FrissitesSzoveg;
                    return r.UtolsoFrissitDat;
                }
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>The newest version date of the year's list parameters (exc_verzio of the list heads).</summary>
        public DateTime GetMaxVersion(int ev)
        {
            short e = (short)ev;
            return Kozos.Bexfejs.Where(b => b.exc_ev == e && b.exc_verzio != null).Max(b => b.exc_verzio) ?? DateTime.MinValue;
        }
        #endregion

        #region Címletezés, ismétlődő táblázat
        /// <summary>
        /// The notes and coins needed to pay out the selected pay items (par.KivalJogcimek) of the pay
        /// slips of the period, each employee's amount broken down from the largest denomination down.
        /// </summary>
        public List<CimletListaAdat> GetCimletListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? par.FizBizDatum ?? DateTime.MinValue, ig = par.Datumig ?? par.FizBizDatum ?? DateTime.MaxValue;
            List<int> alkidk = ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig).Select(a => a.dolg_alk_id).ToList();
            List<string> jogcimek = par.KivalJogcimek ?? new List<string>();
            List<decimal> osszegek = Ceg.Szamsors.Where(sz => alkidk.Contains(sz.dolg_alk_id) && sz.fej_datum >= tol && sz.fej_datum <= ig && jogcimek.Contains(sz.jogcimkod))
                .GroupBy(sz => sz.dolg_alk_id).Select(g => g.Sum(sz => sz.ertek ?? 0m)).ToList();
            List<Cimlet> cimletek = Kozos.Cimlet.Where(c => c.cim_dev == null || c.cim_dev == "" || c.cim_dev == "HUF").OrderByDescending(c => c.cim_ertek).ToList();
            List<CimletListaAdat> res = cimletek.Select(c => new CimletListaAdat { CimletErtek = c.cim_ertek, CimletMegnev = c.cim_megnev, Darab = 0, Ertek = 0 }).ToList();
            foreach (decimal osszeg in osszegek)
            {
                decimal maradek = Math.Round(osszeg, 0);
                foreach (CimletListaAdat c in res)
                {
                    if (c.CimletErtek <= 0) continue;
                    decimal db = Math.Floor(maradek / c.CimletErtek);
                    c.Darab += db;
                    c.Ertek += db * c.CimletErtek;
                    maradek -= db * c.CimletErtek;
                }
            }
            return res;
        }

        /// <summary>
        /// The repetitions of a repeated table of a parameterised list for the employments given:
        /// bontas 1 one per organisational unit, 2 one per employee, 4 one per pay slip of the period,
        /// otherwise one per employment (kapcsolva 1: one per linked employment group).
        /// </summary>
        public List<IsmetlendoTablazatIsmAdat> GetSzamfejtekForIsmtablazat(List<int> dolgalkidk, short bontas, DateTime kezd, DateTime veg, short kapcsolva)
        {
            var sorok = (from a in Ceg.Dolgalks
                         join d in Ceg.Dolgozoes on a.dolg_kod equals d.dolg_kod
                         where dolgalkidk.Contains(a.dolg_alk_id)
                         select new { a.dolg_alk_id, a.dolg_kod, a.alk_kapcs, a.szerv_kod, d.vezeteknev, d.utonev1, d.utonev2 }).ToList();
            Dictionary<int, string> szervnevek = Ceg.Szervs.ToList().GroupBy(sz => sz.szerv_kod).ToDictionary(g => g.Key, g => g.First().szerv_megnev);
            Func<int?, string> szervnev = k => k != null && szervnevek.ContainsKey(k.Value) ? szervnevek[k.Value] : string.Empty;
            var rendezett = sorok.OrderBy(r => r.vezeteknev).ThenBy(r => r.utonev1).ThenBy(r => r.utonev2).ThenBy(r => r.dolg_alk_id).ToList();
            List<IsmetlendoTablazatIsmAdat> res = new List<IsmetlendoTablazatIsmAdat>();
            if (bontas == 1)
            {
                foreach (var g in rendezett.Where(r => r.szerv_kod != null).GroupBy(r => r.szerv_kod).OrderBy(g => szervnev(g.Key)))
                {
                    var r = g.First();
                    res.Add(new IsmetlendoTablazatIsmAdat { Szervkod = g.Key, Szervnev = szervnev(g.Key), DolgKod = r.dolg_kod, DolgAlkId = r.dolg_alk_id, AlkKapcs = r.alk_kapcs, Vezeteknev = r.vezeteknev, Utonev1 = r.utonev1, Utonev2 = r.utonev2 });
                }
            }
            else if (bontas == 4)
            {
                var fejek = Ceg.Szfejs.Where(f => dolgalkidk.Contains(f.dolg_alk_id) && f.fej_datum >= kezd && f.fej_datum <= veg).Select(f => new { f.dolg_alk_id, f.fej_datum }).ToList();
                foreach (var r in rendezett)
                {
                    foreach (var f in fejek.Where(f => f.dolg_alk_id == r.dolg_alk_id).OrderBy(f => f.fej_datum))
                    {
                        res.Add(new IsmetlendoTablazatIsmAdat { Szervkod = r.szerv_kod, Szervnev = szervnev(r.szerv_kod), DolgKod = r.dolg_kod, DolgAlkId = r.dolg_alk_id, AlkKapcs = r.alk_kapcs, FejDatum = f.fej_datum, Vezeteknev = r.vezeteknev, Utonev1 = r.utonev1, Utonev2 = r.utonev2 });
                    }
                }
            }
            else
            {
                var csoportok = bontas == 2 ? rendezett.GroupBy(r => r.dolg_kod.ToString())
                    : kapcsolva == 1 ? rendezett.GroupBy(r => r.dolg_kod.ToString() + "/" + r.alk_kapcs.ToString())
                    : rendezett.GroupBy(r => r.dolg_alk_id.ToString());
                foreach (var g in csoportok)
                {
                    var r = g.First();
                    res.Add(new IsmetlendoTablazatIsmAdat { Szervkod = r.szerv_kod, Szervnev = szervnev(r.szerv_kod), DolgKod = r.dolg_kod, DolgAlkId = bontas == 2 ? 0 : r.dolg_alk_id, AlkKapcs = r.alk_kapcs, Vezeteknev = r.vezeteknev, Utonev1 = r.utonev1, Utonev2 = r.utonev2 });
                }
            }
            return res;
        }
        #endregion

        #region Lista adatok: napi adatok (jelenlét, munkaidő terv és elszámolás)
        private class AlkDolg
        {
            public Dolgalk Alk;
            public Dolgozo Dolg;
            public string SzervNev;
        }

        /// <summary>The employments of a list with their employee and unit name, by name.</summary>
        private List<AlkDolg> ListaAlkDolg(ListaParameter par, List<int> szervkodok, List<int> dolgkodok, DateTime tol, DateTime ig)
        {
            List<Dolgalk> alk = ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig).ToList();
            List<int> dk = alk.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            Dictionary<int, string> szervek = Ceg.Szervs.ToList().GroupBy(sz => sz.szerv_kod).ToDictionary(g => g.Key, g => g.First().szerv_megnev);
            return alk.Where(a => dolgozok.ContainsKey(a.dolg_kod)).Select(a => new AlkDolg
            {
                Alk = a, Dolg = dolgozok[a.dolg_kod],
                SzervNev = a.szerv_kod != null && szervek.ContainsKey(a.szerv_kod.Value) ? szervek[a.szerv_kod.Value] : string.Empty
            }).OrderBy(x => x.Dolg.vezeteknev).ThenBy(x => x.Dolg.utonev1).ThenBy(x => x.Dolg.utonev2).ThenBy(x => x.Alk.dolg_alk_id).ToList();
        }

        private static DateTime ListaTol(ListaParameter par) { return par.Datumtol ?? new DateTime(par.Ev, par.Honap < 1 ? 1 : par.Honap, 1); }
        private static DateTime ListaIg(ListaParameter par) { return par.Datumig ?? (par.Honap < 1 ? new DateTime(par.Ev, 12, 31) : new DateTime(par.Ev, par.Honap, 1).AddMonths(1).AddDays(-1)); }

        /// <summary>The actual day data (kind, hours, leave type) of the employments for the period.</summary>
        public List<JelenletiEgyeztetoListaAdat> GetJelenletiEgyeztetoListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = ListaTol(par), ig = ListaIg(par);
            List<AlkDolg> alk = ListaAlkDolg(par, szervkodok, dolgkodok, tol, ig);
            List<int> alkidk = alk.Select(a => a.Alk.dolg_alk_id).ToList();
            ILookup<int, Idoadat> napok = Ceg.Idoadats.Where(i => alkidk.Contains(i.dolg_alk_id) && i.datum >= tol && i.datum <= ig).ToList().ToLookup(i => i.dolg_alk_id);
            return alk.SelectMany(a => napok[a.Alk.dolg_alk_id].OrderBy(i => i.datum).Select(i => new JelenletiEgyeztetoListaAdat
            {
                DolgKod = a.Alk.dolg_kod, DolgAlkId = a.Alk.dolg_alk_id, DolgNev = DolgNev(a.Dolg), DolgNevTitulusNelkul = DolgNev(a.Dolg, false),
                Datum = i.datum, Tenyfajta = i.tenyfajta ?? i.tervfajta, Tenyora = i.tenyora ?? 0, SzabtipAzon = i.tenyszabtipkod,
                SzervKod = a.Alk.szerv_kod ?? 0, SzervNev = a.SzervNev, AlkAzon = a.Alk.alk_azon
            })).ToList();
        }

        /// <summary>The planned day data (kind, hours) of the employments for the period.</summary>
        public List<MunkaidoTervListaAdat> GetMunkaidoTervListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = ListaTol(par), ig = ListaIg(par);
            List<AlkDolg> alk = ListaAlkDolg(par, szervkodok, dolgkodok, tol, ig);
            List<int> alkidk = alk.Select(a => a.Alk.dolg_alk_id).ToList();
            ILookup<int, Idoadat> napok = Ceg.Idoadats.Where(i => alkidk.Contains(i.dolg_alk_id) && i.datum >= tol && i.datum <= ig).ToList().ToLookup(i => i.dolg_alk_id);
            return alk.SelectMany(a => napok[a.Alk.dolg_alk_id].OrderBy(i => i.datum).Select(i => new MunkaidoTervListaAdat
            {
                DolgKod = a.Alk.dolg_kod, DolgAlkId = a.Alk.dolg_alk_id, DolgNev = DolgNev(a.Dolg), DolgNevTitulusNelkul = DolgNev(a.Dolg, false),
                Datum = i.datum, Tervfajta = i.tervfajta, Tervora = i.tervora ?? 0, SzervKod = a.Alk.szerv_kod ?? 0, SzervNev = a.SzervNev
            })).ToList();
        }

        /// <summary>
        /// The working time account of the employments: their day data of the period (planned and
        /// actual kind, hours, leave and time codes, overtime, idle time, absence) and their time frame.
        /// </summary>
        public List<MunkaIdoElszamolasListaAdat> GetMunkaidoElszamolasListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = ListaTol(par), ig = ListaIg(par);
            List<AlkDolg> alk = ListaAlkDolg(par, szervkodok, dolgkodok, tol, ig);
            List<int> alkidk = alk.Select(a => a.Alk.dolg_alk_id).ToList();
            ILookup<int, Idoadat> napok = Ceg.Idoadats.Where(i => alkidk.Contains(i.dolg_alk_id) && i.datum >= tol && i.datum <= ig).ToList().ToLookup(i => i.dolg_alk_id);
            ILookup<int, DaIdokeret> keretek = Ceg.DaIdokerets.Where(k => alkidk.Contains(k.dolg_alk_id) && k.keretkezd <= ig && (k.keretveg == null || k.keretveg >= tol)).ToList().ToLookup(k => k.dolg_alk_id);
            ILookup<Tuple<int, DateTime>, Idopotlek> potlekok = Ceg.Idopotleks.Where(p => alkidk.Contains(p.dolg_alk_id) && p.datum >= tol && p.datum <= ig).ToList().ToLookup(p => Tuple.Create(p.dolg_alk_id, p.datum));
            Dictionary<string, string> jnevek = Kozos.Jogcim.Where(j => j.ev == (short)tol.Year).ToList().GroupBy(j => j.jogcimkod).ToDictionary(g => g.Key, g => g.First().jogmegnev);
            // the statutory kind of the day (M/P/U) from the calendar; a day missing from it by the week, as a new calendar day starts
            Dictionary<DateTime, short> naptar = GetAllNaptar(tol, ig).GroupBy(n => n.datum.Date).ToDictionary(g => g.Key, g => g.First().naptipus);
            Func<DateTime, short> torvenyes = d => naptar.ContainsKey(d.Date) ? naptar[d.Date] : (short)(d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday ? 1 : 0);
            Dictionary<string, string> alknevek = AlkmodNevek();
            Dictionary<string, string> szabnevek = Kozos.Szabtip.ToList().GroupBy(t => t.szabtip_azon).ToDictionary(g => g.Key, g => g.First().szabtip_megnev);
            Dictionary<string, string> idonevek = Kozos.Idokod.ToList().GroupBy(t => t.ido_kod).ToDictionary(g => g.Key, g => g.First().ido_megnev);
            Func<Dictionary<string, string>, string, string> nev = (d, k) => k != null && d.ContainsKey(k) ? d[k] : string.Empty;
            List<MunkaIdoElszamolasListaAdat> res = new List<MunkaIdoElszamolasListaAdat>();
            foreach (AlkDolg a in alk)
            {
                DaIdokeret keret = keretek[a.Alk.dolg_alk_id].OrderByDescending(k => k.keretkezd).FirstOrDefault();
                if (par.CsakIdokeretes == 1 && keret == null) continue;
                res.Add(new MunkaIdoElszamolasListaAdat
                {
                    DolgKod = a.Alk.dolg_kod, DolgAlkId = a.Alk.dolg_alk_id, DolgNev = DolgNev(a.Dolg), DolgNevTitulusNelkul = DolgNev(a.Dolg, false),
                    SzervKod = a.Alk.szerv_kod, SzervNev = a.SzervNev, DolgAdoszam = a.Dolg.adoszam, DolgAlkBelep = a.Alk.dolg_alk_belep,
                    DolgAlkKilep = a.Alk.dolg_alk_kilep, AlkAzon = a.Alk.alk_azon, AlkMegnev = nev(alknevek, a.Alk.alk_azon), Szuldat = a.Dolg.szuldat,
                    KeretKezd = keret == null ? (DateTime?)null : keret.keretkezd, KeretVeg = keret == null ? null : keret.keretveg,
                    Hetiora = a.Alk.dolg_alk_ora ?? 0, Keretes = keret != null,
                    Idoadatok = napok[a.Alk.dolg_alk_id].OrderBy(i => i.datum).Select(i => new ListaIdoadat
                    {
                        // hours and codes not recorded stay 0 and empty, as ListaIdoadat starts them: MunkaIdoElszamolasIr sums every one
                        Datum = i.datum, Tervfajta = i.tervfajta, Tervora = i.tervora ?? 0, TervSzabtipKod = i.tervszabtipkod ?? string.Empty, TervSzabtipNev = nev(szabnevek, i.tervszabtipkod),
                        TervKiesKod = i.tervtbkod ?? string.Empty, TervKiesNev = nev(idonevek, i.tervtbkod), TorvenyesFajta = torvenyes(i.datum), Tenyfajta = i.tenyfajta, Tenyora = i.tenyora ?? 0,
                        TenySzabtipKod = i.tenyszabtipkod ?? string.Empty, TenySzabtipNev = nev(szabnevek, i.tenyszabtipkod), TenyKiesKod = i.tenytbkod ?? string.Empty, TenyKiesNev = nev(idonevek, i.tenytbkod),
                        Tulora50 = i.tulora50 ?? 0, Tulora100 = i.tulora100 ?? 0, TulMunka = i.tulmunka ?? 0, AllasIdo = i.allasidonormal ?? 0, Hianyzas = i.hianyzas ?? 0,
                        AllasIdo0 = i.allasido0 ?? 0, AllasIdoEgy = i.allasidoegy ?? 0,
                        Potlekok = potlekok[Tuple.Create(i.dolg_alk_id, i.datum)].Select(p => new PotlekAdat { Jogcimkod = p.jogcimkod, Jogmegnev = jnevek.ContainsKey(p.jogcimkod) ? jnevek[p.jogcimkod] : p.jogcimkod, Potlekora = p.potlek_ora }).ToList()
                    }).ToList()
                });
            }
            return res;
        }
        #endregion

        #region Lista adatok: szabadság, fizetési bizonylat
        /// <summary>Consecutive days (by date) joined into periods: from, to, number of days.</summary>
        private static List<Tuple<DateTime, DateTime, int>> Idoszakok(IEnumerable<DateTime> napok)
        {
            List<Tuple<DateTime, DateTime, int>> res = new List<Tuple<DateTime, DateTime, int>>();
            foreach (DateTime d in napok.OrderBy(d => d))
            {
                Tuple<DateTime, DateTime, int> u = res.LastOrDefault();
                if (u != null && u.Item2.AddDays(1) == d) res[res.Count - 1] = Tuple.Create(u.Item1, d, u.Item3 + 1);
                else res.Add(Tuple.Create(d, d, 1));
            }
            return res;
        }

        /// <summary>
        /// The leave register of the year: per employment group (alk_kapcs) and leave type, the days due
        /// (Szab) and the days taken (actual leave type of the day data), with the periods taken.
        /// </summary>
        public List<SzabadsagNyilvantartasAdat> GetSzabadsagNyilvantartasAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok, List<string> szabtipazonok)
        {
            DateTime tol = new DateTime(par.Ev, 1, 1), ig = new DateTime(par.Ev, 12, 31);
            List<AlkDolg> alk = ListaAlkDolg(par, szervkodok, dolgkodok, tol, ig);
            List<int> alkidk = alk.Select(a => a.Alk.dolg_alk_id).ToList();
            List<Szab> jar = Ceg.Szabs.Where(sz => sz.ev == par.Ev && alkidk.Contains(sz.dolg_alk_id)).ToList();
            List<Idoadat> kivett = Ceg.Idoadats.Where(i => alkidk.Contains(i.dolg_alk_id) && i.datum >= tol && i.datum <= ig && i.tenyszabtipkod != null && i.tenyszabtipkod != "").ToList();
            Dictionary<string, string> szabnevek = Kozos.Szabtip.ToList().GroupBy(t => t.szabtip_azon).ToDictionary(g => g.Key, g => g.First().szabtip_megnev);
            Dictionary<string, string> alknevek = AlkmodNevek();
            List<SzabadsagNyilvantartasAdat> res = new List<SzabadsagNyilvantartasAdat>();
            foreach (var csop in alk.GroupBy(a => new { a.Alk.dolg_kod, a.Alk.alk_kapcs }))
            {
                List<int> ids = csop.Select(a => a.Alk.dolg_alk_id).ToList();
                AlkDolg utolso = csop.OrderByDescending(a => a.Alk.dolg_alk_belep).First();
                var tipusok = jar.Where(j => ids.Contains(j.dolg_alk_id)).Select(j => j.szabtip_azon)
                    .Union(kivett.Where(k => ids.Contains(k.dolg_alk_id)).Select(k => k.tenyszabtipkod)).Distinct();
                foreach (string tip in tipusok)
                {
                    if (szabtipazonok != null && szabtipazonok.Count > 0 && !szabtipazonok.Contains(tip)) continue;
                    List<Idoadat> napok = kivett.Where(k => ids.Contains(k.dolg_alk_id) && k.tenyszabtipkod == tip).ToList();
                    double hetiora = utolso.Alk.dolg_alk_ora ?? 40;
                    res.Add(new SzabadsagNyilvantartasAdat
                    {
                        DolgKod = csop.Key.dolg_kod, AlkKapcs = csop.Key.alk_kapcs, DolgNev = DolgNev(utolso.Dolg), DolgNevTitulusNelkul = DolgNev(utolso.Dolg, false),
                        DolgAdoszam = utolso.Dolg.adoszam, AlkmodNev = utolso.Alk.alk_azon != null && alknevek.ContainsKey(utolso.Alk.alk_azon) ? alknevek[utolso.Alk.alk_azon] : "",
                        SzabtipAzon = tip, SzabtipMegnev = szabnevek.ContainsKey(tip) ? szabnevek[tip] : "",
                        KivehetoNap = jar.Where(j => ids.Contains(j.dolg_alk_id) && j.szabtip_azon == tip).Sum(j => (double)(j.szab_nap ?? 0)),
                        KivehetoOra = jar.Where(j => ids.Contains(j.dolg_alk_id) && j.szabtip_azon == tip).Sum(j => (double)(j.szab_nap ?? 0)) * hetiora / 5,
                        KivettNap = napok.Count, KivettOra = napok.Sum(n => (double)(n.tervora ?? 0)), UtolsoHetiora = hetiora,
                        ElsoBelep = csop.Min(a => a.Alk.dolg_alk_belep), UtolsoKilep = csop.Max(a => a.Alk.dolg_alk_kilep), UtolsoBelep = utolso.Alk.dolg_alk_belep,
                        KivettSzabadsagok = Idoszakok(napok.Select(n => n.datum)).Select(t => new SzabadsagAdat
                        {
                            SzabTol = t.Item1, SzabIg = t.Item2, SzabNap = t.Item3, SzabOra = napok.Where(n => n.datum >= t.Item1 && n.datum <= t.Item2).Sum(n => (double)(n.tervora ?? 0)),
                            SzabtipAzon = tip, SzabtipNev = szabnevek.ContainsKey(tip) ? szabnevek[tip] : "", Hetiora = hetiora
                        }).ToList()
                    });
                }
            }
            return res.OrderBy(r => r.DolgNevTitulusNelkul).ThenBy(r => r.DolgKod).ThenBy(r => r.AlkKapcs).ThenBy(r => r.SzabtipAzon).ToList();
        }

        /// <summary>
        /// The pay items of a pay slip as its layout (FizbizListaFajta) reads them: the codes of the three
        /// columns set for the year (fbp; when it is not asked for or none is stored for the year, or all three
        /// are empty, the items' own jognyomt 1/2 and jogoszlop, as JogcimFizbizToltPopup places them), by pay
        /// slip order, each with its value, yes/no values and earlier versions (verziok newest first, as
        /// the self-revision slip chains them; an item missing from a version was 0 there). Layout 1
        /// prints the three columns side by side; layouts 0 and 2 print Oszlop1 alone, each item in the
        /// column its Jogoszlop names, so there Oszlop1 holds every item.
        /// </summary>
        public static void FizbizJogcimekBeallit(FizbizListaAdat adat, short listafajta, bool csaknemnulla, FizbizJogcimParam fbp, IEnumerable<Jogcim> jogcimek,
            IEnumerable<Szamsor> sorok, IEnumerable<Szamsor_elozo> elozok, IEnumerable<int> verziok)
        {
            List<string> o1 = fbp == null ? null : fbp.Oszlop1, o2 = fbp == null ? null : fbp.Oszlop2, o3 = fbp == null ? null : fbp.Oszlop3;
            bool mentett = (o1 ?? new List<string>()).Count + (o2 ?? new List<string>()).Count + (o3 ?? new List<string>()).Count > 0;
            Func<Jogcim, short> oszlopa = j => mentett
                ? (short)(o1 != null && o1.Contains(j.jogcimkod) ? 1 : o2 != null && o2.Contains(j.jogcimkod) ? 2 : o3 != null && o3.Contains(j.jogcimkod) ? 3 : 0)
                : (short)((j.jognyomt == 1 || j.jognyomt == 2) && j.jogoszlop >= 1 && j.jogoszlop <= 3 ? j.jogoszlop.Value : 0);
            List<int> vk = verziok.OrderByDescending(v => v).ToList();
            List<Szamsor_elozo> ek = elozok.ToList();
            List<FizbizSor> mind = jogcimek.OrderBy(j => j.jogsorrend)
                .Select(j => new { j, o = oszlopa(j), sor = sorok.FirstOrDefault(x => x.jogcimkod == j.jogcimkod) })
                .Where(x => x.o > 0 && x.sor != null && (!csaknemnulla || (x.sor.ertek ?? 0) != 0))
                .Select(x => new FizbizSor
                {
                    JogcimKod = x.j.jogcimkod, JogMegnev = x.j.jogmegnev, Ertek = (double)(x.sor.ertek ?? 0), JogSorrend = x.j.jogsorrend, Jogoszlop = x.o,
                    JogcimLogikai = x.j.jogcim_logikai, LogikaiIgen = x.j.logikai_igen, LogikaiNem = x.j.logikai_nem, JogcimPar = x.j.jogcimpar, JogcimTizedes = x.j.jogcim_tizedes,
                    Elozmenyek = vk.Select(v => new FizbizElozmeny
                    {
                        Verzio = v, ElozmErtek = (double)(ek.Where(e => e.verzio == v && e.jogcimkod == x.j.jogcimkod).Select(e => e.ertek).FirstOrDefault() ?? 0m)
                    }).ToList()
                }).ToList();
            adat.Oszlop1 = listafajta == 1 ? mind.Where(x => x.Jogoszlop == 1).ToList() : mind;
            adat.Oszlop2 = mind.Where(x => x.Jogoszlop == 2).ToList();
            adat.Oszlop3 = mind.Where(x => x.Jogoszlop == 3).ToList();
        }

        /// <summary>The employee's part of a pay slip: name, tax number, address (lakcim, the XML the writers read), the settlement period.</summary>
        public static FizbizListaAdat FizbizDolgozo(Dolgozo d, Dolgalk a, DateTime ekezd, DateTime eveg)
        {
            return new FizbizListaAdat
            {
                DolgKod = a.dolg_kod, DolgNev = DolgNev(d), DolgNevTitulusNelkul = DolgNev(d, false), DolgAdoszam = d.adoszam,
                DolgCim = d.lakcim, DolgAlkId = a.dolg_alk_id, AlkKar = a.alk_azon, Szuldat = d.szuldat, ElszKezd = ekezd, ElszVeg = eveg
            };
        }

        /// <summary>
        /// The pay slips of the pay day (FizBizDatum): per employment with a slip, the address (lakcim, the
        /// XML the writers read), the pay items as FizbizJogcimekBeallit gives them (the columns assigned for the
        /// year when FizbizJogcimFrom is 1, the items' defaults when 0), the missed times and
        /// leave of the settlement period, the work beside child-care benefit, and the foreign (EU) hours
        /// with their minimum wage and rate against the Hungarian hourly minimum (the monthly minimum wage
        /// of the pay day, the parameter value MB (before 2021 the year's value), over the 174 hours of a
        /// full-time month).
        /// </summary>
        public List<FizbizListaAdat> GetFizbizListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime nap = par.FizBizDatum ?? DateTime.Today;
            List<Szfej> fejek = Ceg.Szfejs.Where(f => f.fej_datum == nap).ToList();
            List<int> alkidk = fejek.Select(f => f.dolg_alk_id).ToList();
            List<int> kellDolg = GetFizbizListDolgok(par, szervkodok, dolgkodok);
            List<Dolgalk> alk = Ceg.Dolgalks.Where(a => alkidk.Contains(a.dolg_alk_id) && kellDolg.Contains(a.dolg_kod)).ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => kellDolg.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            ILookup<int, Szamsor> sorok = Ceg.Szamsors.Where(sz => alkidk.Contains(sz.dolg_alk_id) && sz.fej_datum == nap).ToList().ToLookup(sz => sz.dolg_alk_id);
            ILookup<int, Szamsor_elozo> elozosorok = Ceg.Szamsor_elozo.Where(sz => alkidk.Contains(sz.dolg_alk_id) && sz.fej_datum == nap).ToList().ToLookup(sz => sz.dolg_alk_id);
            ILookup<int, int> verziok = Ceg.Szfej_elozo.Where(f => alkidk.Contains(f.dolg_alk_id) && f.fej_datum == nap).Select(f => new { f.dolg_alk_id, f.verzio }).ToList().ToLookup(f => f.dolg_alk_id, f => f.verzio);
            List<Jogcim> jogcimek = Kozos.Jogcim.Where(j => j.ev == (short)nap.Year).ToList().GroupBy(j => j.jogcimkod).Select(g => g.First()).ToList();
            Altalano alt = GetAltalanosAdat();
            // the columns assigned for the year ("Hozzárendelt jogcímek", FizbizJogcimFrom 1), else the items' own defaults
            FizbizJogcimParam fbp = alt == null || par.FizbizJogcimFrom != 1 ? null : (AltalanosParameterXmlbol(alt.alt_egyeb).FbJogcimParam ?? new List<FizbizJogcimParam>()).FirstOrDefault(f => f.Ev == nap.Year);
            Dictionary<string, string> idonevek = Kozos.Idokod.ToList().GroupBy(t => t.ido_kod).ToDictionary(g => g.Key, g => g.First().ido_megnev);
            Dictionary<string, string> szabnevek = Kozos.Szabtip.ToList().GroupBy(t => t.szabtip_azon).ToDictionary(g => g.Key, g => g.First().szabtip_megnev);
            decimal haviminber = (decimal)Minimalber(nap);
            List<FizbizListaAdat> res = new List<FizbizListaAdat>();
            foreach (Dolgalk a in alk)
            {
                Szfej fej = fejek.First(f => f.dolg_alk_id == a.dolg_alk_id);
                Dolgozo d = dolgozok[a.dolg_kod];
                DateTime ekezd = fej.elsz_kezd ?? new DateTime(nap.Year, nap.Month, 1), eveg = fej.elsz_veg ?? ekezd.AddMonths(1).AddDays(-1);
                List<Idoadat> napok = Ceg.Idoadats.Where(i => i.dolg_alk_id == a.dolg_alk_id && i.datum >= ekezd && i.datum <= eveg).ToList();
                FizbizListaAdat adat = FizbizDolgozo(d, a, ekezd, eveg);
                adat.MagyarMinOraber = Math.Round(haviminber / 174m, 0);
                adat.KiesoIdok = napok.Where(i => !string.IsNullOrEmpty(i.tenytbkod)).GroupBy(i => i.tenytbkod)
                    .SelectMany(g => Idoszakok(g.Select(i => i.datum)).Select(t => new KiesoIdoAdat { KiesTol = t.Item1, KiesIg = t.Item2, KiesNap = t.Item3, IdoKod = g.Key, IdoMegnev = idonevek.ContainsKey(g.Key) ? idonevek[g.Key] : "" })).ToList();
                adat.Szabadsagok = napok.Where(i => !string.IsNullOrEmpty(i.tenyszabtipkod)).GroupBy(i => i.tenyszabtipkod)
                    .SelectMany(g => Idoszakok(g.Select(i => i.datum)).Select(t => new SzabadsagAdat { SzabTol = t.Item1, SzabIg = t.Item2, SzabNap = t.Item3, SzabtipAzon = g.Key, SzabtipNev = szabnevek.ContainsKey(g.Key) ? szabnevek[g.Key] : "",
                        SzabOra = g.Where(i => i.datum >= t.Item1 && i.datum <= t.Item2).Sum(i => (double)(i.tervora ?? 0)) })).ToList();
                adat.EgyszerusitettFoglNapok = Ceg.Efoglalks.Where(e => e.dolg_alk_id == a.dolg_alk_id && e.ef_torolt == 0 && e.ef_tol <= eveg && (e.ef_ig ?? e.ef_tol) >= ekezd).ToList();
                adat.GyedMelletiMunkaVegzes = Ceg.GyedIdoes.Where(g => g.dolg_kod == a.dolg_kod && g.gyed_tol <= eveg && (g.gyed_ig == null || g.gyed_ig >= ekezd)).OrderBy(g => g.gyed_tol).ToList();
                adat.EUOraberek = Ceg.UJEUOras.Where(e => e.dolg_alk_id == a.dolg_alk_id && e.eu_datum >= ekezd && e.eu_datum <= eveg).OrderBy(e => e.eu_datum).ToList().Select(e =>
                {
                    UJEUOraber ber = Ceg.UJEUOrabers.Where(b => b.ujeu_azon == e.ujeu_azon && b.eu_tol <= e.eu_datum).OrderByDescending(b => b.eu_tol).FirstOrDefault();
                    string dev = ber == null ? "HUF" : ber.devrovnev;
                    return new EuoraBerAdat
                    {
                        Datum = e.eu_datum, UjEUAzon = e.ujeu_azon, EUNev = UJEUNev(e.ujeu_azon), LedolgOra = e.ledolgora ?? 0, EUOraBer = ber == null ? 0 : ber.eu_oraber ?? 0,
                        DevRovnev = dev, Arfolyam = string.IsNullOrEmpty(dev) || dev == "HUF" ? 1 : BSzfejArfolyamDatum(dev, nap) ?? 1
                    };
                }).ToList();
                FizbizJogcimekBeallit(adat, par.FizbizListaFajta, par.CsakNullaNemKell == 1, fbp, jogcimek, sorok[a.dolg_alk_id], elozosorok[a.dolg_alk_id], verziok[a.dolg_alk_id]);
                res.Add(adat);
            }
            return res.OrderBy(r => r.DolgNevTitulusNelkul).ThenBy(r => r.DolgKod).ThenBy(r => r.DolgAlkId).ToList();
        }

        /// <summary>
        /// As GetFizbizListAdat, for the XLSX list: Oszlop1 holds the pay items chosen for the list
        /// (par.KivalJogcimek, "Listán megjelenítendő jogcímek"), every one for every employment, in that order.
        /// </summary>
        public List<FizbizListaAdat> GetFizbizListAdatForExcel(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            List<FizbizListaAdat> res = GetFizbizListAdat(par, szervkodok, dolgkodok);
            DateTime nap = par.FizBizDatum ?? DateTime.Today;
            List<string> kival = par.KivalJogcimek ?? new List<string>();
            List<int> alkidk = res.Select(r => r.DolgAlkId).ToList();
            var sorok = Ceg.Szamsors.Where(sz => alkidk.Contains(sz.dolg_alk_id) && sz.fej_datum == nap && kival.Contains(sz.jogcimkod)).Select(sz => new { sz.dolg_alk_id, sz.jogcimkod, sz.ertek }).ToList();
            Dictionary<string, string> nevek = Kozos.Jogcim.Where(j => j.ev == (short)nap.Year).ToList().GroupBy(j => j.jogcimkod).ToDictionary(g => g.Key, g => g.First().jogmegnev);
            foreach (FizbizListaAdat r in res)
                r.Oszlop1 = kival.Select(k => new FizbizSor { JogcimKod = k, JogMegnev = nevek.ContainsKey(k) ? nevek[k] : k, Jogoszlop = 1,
                    Ertek = (double)sorok.Where(x => x.dolg_alk_id == r.DolgAlkId && x.jogcimkod == k).Sum(x => x.ertek ?? 0m) }).ToList();
            return res;
        }
        #endregion

        #region Létszám
        /// <summary>The leave and time codes whose name contains the text (case-insensitive).</summary>
        private List<string> KodokNevAlapjan(string resz)
        {
            string r = resz.ToLowerInvariant();
            return Kozos.Szabtip.ToList().Where(t => (t.szabtip_megnev ?? "").ToLowerInvariant().Contains(r)).Select(t => t.szabtip_azon)
                .Concat(Kozos.Idokod.ToList().Where(t => (t.ido_megnev ?? "").ToLowerInvariant().Contains(r)).Select(t => t.ido_kod)).Distinct().ToList();
        }

        private List<DateTime> NapokKodokkal(int dolgalkid, DateTime tol, DateTime ig, List<string> kodok)
        {
            return Ceg.Idoadats.Where(i => i.dolg_alk_id == dolgalkid && i.datum >= tol && i.datum <= ig && (kodok.Contains(i.tenyszabtipkod) || kodok.Contains(i.tenytbkod)))
                .Select(i => i.datum).OrderBy(d => d).ToList();
        }

        /// <summary>The sick leave days of the employment in tol..ig (actual leave type "04", betegszabadság).</summary>
        public List<DateTime> GetBetegNapokForDolgAlk(int dolgalkid, DateTime tol, DateTime ig)
        {
            return Ceg.Idoadats.Where(i => i.dolg_alk_id == dolgalkid && i.datum >= tol && i.datum <= ig && i.tenyszabtipkod == "04")
                .Select(i => i.datum).OrderBy(d => d).ToList();
        }

        /// <summary>The days of notice exempt from work of the employment in tol..ig (codes named "felment..." / "felmond...").</summary>
        public List<DateTime> GetFelmondasNapokForDolgAlk(int dolgalkid, DateTime tol, DateTime ig)
        {
            return NapokKodokkal(dolgalkid, tol, ig, KodokNevAlapjan("felment").Union(KodokNevAlapjan("felmond")).ToList());
        }

        /// <summary>
        /// Takes off the headcount (Napok) the days of the year that lie in a run of marked days
        /// (KiesElozo, KiesNapok, KiesKovetkezo: the previous, this and the next year) longer than
        /// nemletszam days; shorter runs leave the headcount as it is.
        /// </summary>
        public void TappenzEllenoriz(ref LetszamDolgozo dolgozo, short ev, int nemletszam, short[] naptar)
        {
            int elozoHossz = DateTime.IsLeapYear(ev - 1) ? 366 : 365, hossz = DateTime.IsLeapYear(ev) ? 366 : 365, kovHossz = DateTime.IsLeapYear(ev + 1) ? 366 : 365;
            short[] osszes = new short[elozoHossz + hossz + kovHossz];
            for (int i = 0; i < elozoHossz; i++) osszes[i] = dolgozo.KiesElozo[i];
            for (int i = 0; i < hossz; i++) osszes[elozoHossz + i] = dolgozo.KiesNapok[i];
            for (int i = 0; i < kovHossz; i++) osszes[elozoHossz + hossz + i] = dolgozo.KiesKovetkezo[i];
            int kezd = -1;
            for (int i = 0; i <= osszes.Length; i++)
            {
                bool jelolt = i < osszes.Length && osszes[i] == 1;
                if (jelolt && kezd < 0) kezd = i;
                if (!jelolt && kezd >= 0)
                {
                    if (i - kezd > nemletszam)
                    {
                        for (int j = Math.Max(kezd, elozoHossz); j < Math.Min(i, elozoHossz + hossz); j++) dolgozo.Napok[j - elozoHossz] = 0;
                    }
                    kezd = -1;
                }
            }
        }
        #endregion

        #region Lista adatok: letiltás, munkaszám, önkéntes pénztár, normatíva, munkahelyteremtés, távolléti díj
        /// <summary>
        /// The garnishments of the employees in force in the period (CsakAktivLetiltas: only those not
        /// ended), each with its parts, the amounts deducted, the amounts paid elsewhere and the pauses.
        /// </summary>
        public List<LetiltasKartonAdat> GetLetiltasKartonAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            List<Dolgozo> dolgozok = ListaDolgozok(ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig));
            List<int> dk = dolgozok.Select(d => d.dolg_kod).ToList();
            IQueryable<DolgLetilt> q = Ceg.DolgLetilts.Where(l => dk.Contains(l.dolg_kod));
            if (par.CsakAktivLetiltas == 1) q = q.Where(l => l.dletilt_megszun == null || l.dletilt_megszun >= tol);
            List<DolgLetilt> letiltasok = q.ToList();
            List<DolgLetiltFelbont> felb = Ceg.DolgLetiltFelbonts.Where(f => dk.Contains(f.dolg_kod)).ToList();
            List<DolgLevontLetilt> levont = Ceg.DolgLevontLetilts.Where(l => dk.Contains(l.dolg_kod) && (l.fej_datum == null || (l.fej_datum >= tol && l.fej_datum <= ig))).ToList();
            List<DolgLetiltMasutt> masutt = Ceg.DolgLetiltMasutts.Where(m => dk.Contains(m.dolg_kod) && m.megfiz_datum >= tol && m.megfiz_datum <= ig).ToList();
            List<DolgLetiltSzunet> szunet = Ceg.DolgLetiltSzunets.Where(sz => dk.Contains(sz.dolg_kod)).ToList();
            List<LetiltasKartonAdat> res = new List<LetiltasKartonAdat>();
            foreach (Dolgozo d in dolgozok)
            {
                foreach (DolgLetilt l in letiltasok.Where(x => x.dolg_kod == d.dolg_kod).OrderBy(x => x.dletilt_prior))
                {
                    res.Add(new LetiltasKartonAdat
                    {
                        DolgKod = d.dolg_kod, LetiltAzon = l.dletilt_azon, DolgNev = DolgNev(d), DolgAdoszam = d.adoszam, DolgLetiltAdat = l, Letiltnev = l.dletilt_megnev,
                        FelbontSorok = felb.Where(f => f.dolg_kod == d.dolg_kod && f.dletilt_azon == l.dletilt_azon).OrderBy(f => f.dlfelbont_sorrend).Select(f => new LetiltasFelbontasAdat
                        {
                            FelbSor = f,
                            Levontak = levont.Where(x => x.dolg_kod == d.dolg_kod && x.dletilt_azon == l.dletilt_azon && x.dlfelbont_azon == f.dlfelbont_azon).OrderBy(x => x.fej_datum).ToList(),
                            MasuttFizetettek = masutt.Where(x => x.dolg_kod == d.dolg_kod && x.dletilt_azon == l.dletilt_azon && x.dlfelbont_azon == f.dlfelbont_azon).OrderBy(x => x.megfiz_datum).ToList()
                        }).ToList(),
                        Szuneteltetes = szunet.Where(x => x.dolg_kod == d.dolg_kod && x.dletilt_azon == l.dletilt_azon).OrderBy(x => x.lszunet_kezd).ToList()
                    });
                }
            }
            return res;
        }

        /// <summary>
        /// The pay items of the employees in the period (the selected ones, par.KivalJogcimek, or all),
        /// split by the selected work numbers (par.KivalMunkaszamok) as each payroll's work-number
        /// split (Mfelb) gives them in percent, summed per item and work number; per employee, or
        /// all in one record (always there) when par.MunkaszamKartonBontas is 1.
        /// </summary>
        public List<MunkaszamosKartonAdat> GetMunkaszamosKartonAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            List<AlkDolg> alk = ListaAlkDolg(par, szervkodok, dolgkodok, tol, ig);
            List<int> alkidk = alk.Select(a => a.Alk.dolg_alk_id).ToList();
            List<string> kival = par.KivalJogcimek ?? new List<string>();
            List<string> munkaszamok = par.KivalMunkaszamok ?? new List<string>();
            var sorok = Ceg.Szamsors.Where(sz => alkidk.Contains(sz.dolg_alk_id) && sz.fej_datum >= tol && sz.fej_datum <= ig && (kival.Count == 0 || kival.Contains(sz.jogcimkod)))
                .Select(sz => new { sz.dolg_alk_id, sz.jogcimkod, sz.ertek, sz.fej_datum }).ToList();
            ILookup<Tuple<int, DateTime>, Mfelb> felbontas = Ceg.Mfelbs.Where(m => alkidk.Contains(m.dolg_alk_id) && m.fej_datum >= tol && m.fej_datum <= ig && munkaszamok.Contains(m.m_kod))
                .ToList().ToLookup(m => Tuple.Create(m.dolg_alk_id, m.fej_datum));
            Dictionary<string, Jogcim> jogcimek = Kozos.Jogcim.Where(j => j.ev == par.Ev).ToList().GroupBy(j => j.jogcimkod).ToDictionary(g => g.Key, g => g.First());
            List<MunkaszamosKartonAdat> res = new List<MunkaszamosKartonAdat>();
            foreach (var g in par.MunkaszamKartonBontas == 1 ? alk.GroupBy(a => 0) : alk.GroupBy(a => a.Alk.dolg_kod))
            {
                List<int> ids = g.Select(a => a.Alk.dolg_alk_id).ToList();
                Dolgozo d = g.First().Dolg;
                var bontas = from sz in sorok.Where(sz => ids.Contains(sz.dolg_alk_id))
                             from m in felbontas[Tuple.Create(sz.dolg_alk_id, sz.fej_datum)]
                             select new { sz.jogcimkod, m.m_kod, Ertek = (sz.ertek ?? 0m) * (m.felbont_szaz ?? 0m) / 100m };
                res.Add(new MunkaszamosKartonAdat
                {
                    DolgKod = d.dolg_kod, DolgNev = DolgNev(d), DolgNevTitulusNelkul = DolgNev(d, false), DolgAdoszam = d.adoszam,
                    MunkaszamBontas = bontas.GroupBy(b => new { b.jogcimkod, b.m_kod }).Select(j => new MunkaszamBontasAdat
                    {
                        Dolgkod = d.dolg_kod, Jogcimkod = j.Key.jogcimkod, Jogmegnev = jogcimek.ContainsKey(j.Key.jogcimkod) ? jogcimek[j.Key.jogcimkod].jogmegnev : j.Key.jogcimkod,
                        Jogsorrend = jogcimek.ContainsKey(j.Key.jogcimkod) ? jogcimek[j.Key.jogcimkod].jogsorrend : 0, Munkaszam = j.Key.m_kod,
                        MunkaszamNev = MunkszNev(j.Key.m_kod), Ertek = j.Sum(x => x.Ertek)
                    }).OrderBy(j => j.Jogsorrend).ThenBy(j => j.Jogcimkod).ToList()
                });
            }
            if (par.MunkaszamKartonBontas == 1 && res.Count == 0) res.Add(new MunkaszamosKartonAdat());
            return res;
        }

        /// <summary>
        /// The voluntary fund members of the selected funds (all when empty) in the period, with the
        /// employer's and the member's contribution of the period: the pay items named "önkéntes" and
        /// "munkáltató" resp. "önkéntes" and "egyéni"/"tag".
        /// </summary>
        public List<OnkentesListaAdat> GetOnkentesListaAdat(ListaParameter par, List<int> penztarak)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            List<Dolgonkent> tagsagok = Ceg.Dolgonkents.Where(t => (penztarak.Count == 0 || penztarak.Contains(t.onkent_azon)) && t.donkont_tol <= ig && (t.donkont_ig == null || t.donkont_ig >= tol)).ToList();
            List<int> dk = tagsagok.Select(t => t.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            Dictionary<int, Onkente> penztar = Kozos.Onkentes.ToList().GroupBy(o => o.onkent_azon).ToDictionary(g => g.Key, g => g.First());
            List<Jogcim> jogcimek = Kozos.Jogcim.Where(j => j.ev == par.Ev).ToList().Where(j => (j.jogmegnev ?? "").ToLowerInvariant().Contains("önkéntes")).ToList();
            List<string> munkaltatoi = jogcimek.Where(j => j.jogmegnev.ToLowerInvariant().Contains("munkáltató")).Select(j => j.jogcimkod).ToList();
            List<string> egyeni = jogcimek.Where(j => j.jogmegnev.ToLowerInvariant().Contains("egyéni") || j.jogmegnev.ToLowerInvariant().Contains("tag")).Select(j => j.jogcimkod).Except(munkaltatoi).ToList();
            var osszegek = (from sz in Ceg.Szamsors
                            join a in Ceg.Dolgalks on sz.dolg_alk_id equals a.dolg_alk_id
                            where dk.Contains(a.dolg_kod) && sz.fej_datum >= tol && sz.fej_datum <= ig && (munkaltatoi.Contains(sz.jogcimkod) || egyeni.Contains(sz.jogcimkod))
                            select new { a.dolg_kod, sz.jogcimkod, sz.ertek }).ToList();
            return tagsagok.Where(t => dolgozok.ContainsKey(t.dolg_kod)).Select(t => new OnkentesListaAdat
            {
                OnkentesKod = t.onkent_azon, OnkentesTipus = penztar.ContainsKey(t.onkent_azon) ? penztar[t.onkent_azon].onkent_tipus : (short)0,
                OnkentesNev = penztar.ContainsKey(t.onkent_azon) ? penztar[t.onkent_azon].onkent_nev : "", OnkentesBankszam = penztar.ContainsKey(t.onkent_azon) ? penztar[t.onkent_azon].onkent_szsz : "",
                DolgKod = t.dolg_kod, DolgNev = DolgNev(dolgozok[t.dolg_kod]), DolgNevTitulusNelkul = DolgNev(dolgozok[t.dolg_kod], false), Adoazon = dolgozok[t.dolg_kod].adoszam,
                MunkaltatoiTagdij = osszegek.Where(o => o.dolg_kod == t.dolg_kod && munkaltatoi.Contains(o.jogcimkod)).Sum(o => o.ertek ?? 0m),
                EgyeniTagdij = osszegek.Where(o => o.dolg_kod == t.dolg_kod && egyeni.Contains(o.jogcimkod)).Sum(o => o.ertek ?? 0m)
            }).OrderBy(r => r.OnkentesKod).ThenBy(r => r.DolgNevTitulusNelkul).ToList();
        }

        /// <summary>The memberships of the selected funds (all when empty) that ended in the period.</summary>
        public List<OnkentesListaKilepoAdat> GetOnkentesListaKilepoAdat(ListaParameter par, List<int> penztarak)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            List<Dolgonkent> tagsagok = Ceg.Dolgonkents.Where(t => (penztarak.Count == 0 || penztarak.Contains(t.onkent_azon)) && t.donkont_ig != null && t.donkont_ig >= tol && t.donkont_ig <= ig).ToList();
            List<int> dk = tagsagok.Select(t => t.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            return tagsagok.Where(t => dolgozok.ContainsKey(t.dolg_kod)).Select(t => new OnkentesListaKilepoAdat
            {
                OnkentesKod = t.onkent_azon, DolgKod = t.dolg_kod, DolgNev = DolgNev(dolgozok[t.dolg_kod]), DolgNevTitulusNelkul = DolgNev(dolgozok[t.dolg_kod], false),
                Adoazon = dolgozok[t.dolg_kod].adoszam, KilepDat = t.donkont_ig
            }).OrderBy(r => r.OnkentesKod).ThenBy(r => r.DolgNevTitulusNelkul).ToList();
        }

        /// <summary>
        /// The per-capita grant data of the employments in the period: the grant in force (Normativa)
        /// and each day's actual kind and hours; a day's share is its hours over the daily hours
        /// (weekly hours / 5), the day's grant that share of the daily grant (Normativa.normativa, the "napi normatíva" of the employee window).
        /// </summary>
        public List<NormativaListaAdat> GetNormativaListAdat(ListaParameter par, List<int> dolgkodok)
        {
            DateTime tol = ListaTol(par), ig = ListaIg(par);
            List<AlkDolg> alk = ListaAlkDolg(par, null, dolgkodok, tol, ig);
            List<int> alkidk = alk.Select(a => a.Alk.dolg_alk_id).ToList();
            List<Normativa> normak = Ceg.Normativas.Where(n => alkidk.Contains(n.dolg_alk_id)).ToList();
            ILookup<int, Idoadat> napok = Ceg.Idoadats.Where(i => alkidk.Contains(i.dolg_alk_id) && i.datum >= tol && i.datum <= ig).ToList().ToLookup(i => i.dolg_alk_id);
            Dictionary<string, string> alknevek = AlkmodNevek();
            List<NormativaListaAdat> res = new List<NormativaListaAdat>();
            foreach (AlkDolg a in alk)
            {
                if (!normak.Any(n => n.dolg_alk_id == a.Alk.dolg_alk_id)) continue;
                decimal hetiora = a.Alk.dolg_alk_ora ?? 40;
                double napiora = (double)hetiora / 5.0;
                res.Add(new NormativaListaAdat
                {
                    DolgKod = a.Alk.dolg_kod, DolgAlkId = a.Alk.dolg_alk_id, DolgNev = DolgNev(a.Dolg), DolgNevTitulusNelkul = DolgNev(a.Dolg, false),
                    SzervKod = a.Alk.szerv_kod, SzervNev = a.SzervNev, DolgAdoszam = a.Dolg.adoszam, DolgAlkBelep = a.Alk.dolg_alk_belep, DolgAlkKilep = a.Alk.dolg_alk_kilep,
                    AlkAzon = a.Alk.alk_azon, AlkMegnev = a.Alk.alk_azon != null && alknevek.ContainsKey(a.Alk.alk_azon) ? alknevek[a.Alk.alk_azon] : "",
                    AlkminKod = a.Alk.alkmin_kod, AlkminNev = AlkminNev(a.Alk.alkmin_kod), Szuldat = a.Dolg.szuldat, Hetiora = hetiora,
                    NapiAdatok = napok[a.Alk.dolg_alk_id].OrderBy(i => i.datum).Select(i =>
                    {
                        Normativa n = normak.Where(x => x.dolg_alk_id == a.Alk.dolg_alk_id && x.kezd_dat <= i.datum).OrderByDescending(x => x.kezd_dat).FirstOrDefault();
                        double? arany = napiora > 0 && i.tenyora != null ? (double?)Math.Min(1.0, (double)i.tenyora.Value / napiora) : null;
                        double? napinorm = n == null || n.normativa == null ? (double?)null : (double)n.normativa.Value;
                        return new NormativaNapiAdat
                        {
                            Datum = i.datum, TenyFajta = i.tenyfajta, TenyOra = (double?)i.tenyora, AranyositasMerteke = arany, NapiNormativa = napinorm,
                            AranyositottNapiNormativa = arany != null && napinorm != null ? arany * napinorm : null
                        };
                    }).ToList()
                });
            }
            return res;
        }

        /// <summary>
        /// The job-creation subsidy records (Mteremt) of the district (all when empty) with the employee's
        /// data and the subsidy claimed.
        /// </summary>
        public List<MunkahelyteremtoTamogatasListaAdat> GetMunkahelyTeremtoBertamogatasListaAdat(ListaParameter par, string jaras)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            var sorok = (from m in Ceg.Mteremts
                         join a in Ceg.Dolgalks on m.dolg_alk_id equals a.dolg_alk_id
                         join d in Ceg.Dolgozoes on a.dolg_kod equals d.dolg_kod
                         where (jaras == null || jaras == "" || m.mt_jaras == jaras) && m.mt_tipus == par.MteremtTipus && m.mt_naptol <= ig
                         select new { m, a, d }).ToList();
            List<int> alkidk = sorok.Select(x => x.a.dolg_alk_id).Distinct().ToList();
            ILookup<int, Tartostav> tartos = Ceg.Tartostavs.Where(t => alkidk.Contains(t.dolg_alk_id) && (t.ttav_torolt == null || t.ttav_torolt == 0)).ToList().ToLookup(t => t.dolg_alk_id);
            short ok;
            return sorok.Select(x =>
            {
                DateTime ig9 = x.m.mt_ig9 ?? x.m.mt_naptol.AddMonths(9).AddDays(-1);
                return new MunkahelyteremtoTamogatasListaAdat
                {
                    Jaras = x.m.mt_jaras, DolgKod = x.a.dolg_kod, DolgAlkId = x.a.dolg_alk_id, DolgNev = DolgNev(x.d), DolgNevTitulusNelkul = DolgNev(x.d, false),
                    DolgSzuldat = x.d.szuldat ?? DateTime.MinValue, Szulhely = x.d.szulhely, SzerzodesSzam = x.m.mt_szerzsz, Tajszam = x.d.tajszam,
                    // the employment's long absences (Tartostav) in the subsidy period, with their time code
                    Tavolletek = tartos[x.a.dolg_alk_id].Where(t => t.ttav_naptol <= ig9 && (t.ttav_napig == null || t.ttav_napig >= x.m.mt_naptol)).OrderBy(t => t.ttav_naptol)
                        .Select(t => new MteremtTavollet { Tol = t.ttav_naptol, Ig = t.ttav_napig ?? ig9, Ok = short.TryParse(t.ido_kodtb, out ok) ? ok : (short)0 }).ToList(),
                    KikerulOk = x.m.mt_megszok, KikerulDat = x.m.mt_megszdat, Naptol = x.m.mt_naptol,
                    Ig6 = x.m.mt_ig6 ?? x.m.mt_naptol.AddMonths(6).AddDays(-1), Ig9 = ig9,
                    HaviIgeny = x.m.mt_igenyelt == null ? (double?)null : (double)x.m.mt_igenyelt.Value
                };
            }).OrderBy(r => r.Jaras).ThenBy(r => r.DolgNevTitulusNelkul).ToList();
        }

        /// <summary>
        /// The six monthly values (Ertek1..Ertek6, the months of hok) of a row of the absence fee list:
        /// ertek gives each month's value from the records of that month.
        /// </summary>
        private static TavolletiErtekek TavolletiSor<T>(string kod, string nev, IEnumerable<T> rekordok, Func<T, DateTime> datum, DateTime[] hok, Func<IEnumerable<T>, double> ertek)
        {
            Func<int, double> ho = i => ertek(rekordok.Where(r => datum(r).Year == hok[i].Year && datum(r).Month == hok[i].Month));
            return new TavolletiErtekek { Jogcimkod = kod, Megnevezes = nev, Ertek1 = ho(0), Ertek2 = ho(1), Ertek3 = ho(2), Ertek4 = ho(3), Ertek5 = ho(4), Ertek6 = ho(5) };
        }

        /// <summary>
        /// The divisor rows of the absence fee from the day data of the six months: from 2020 (orak) in
        /// hours, the hours worked (days without a leave or missed-time code), the overtime and extra work
        /// and the paid leave (its planned hours) raise it, the hours of absence within a day reduce it;
        /// before 2020 in days, the days worked and the days of paid leave raise it.
        /// </summary>
        public static void TavolletiNapokBeallit(TavolletiListaAdat adat, IEnumerable<Idoadat> napok, DateTime[] hok, bool orak)
        {
            List<Idoadat> n = napok.ToList();
            Func<Idoadat, bool> dolgozott = i => string.IsNullOrEmpty(i.tenyszabtipkod) && string.IsNullOrEmpty(i.tenytbkod);
            Func<Idoadat, bool> szabadsag = i => !string.IsNullOrEmpty(i.tenyszabtipkod);
            Func<Idoadat, DateTime> nap = i => i.datum;
            if (orak)
            {
                adat.NoveloNapok = new List<TavolletiErtekek>
                {
                    TavolletiSor(string.Empty, "Teljesített munkaórák", n.Where(dolgozott), nap, hok, e => (double)e.Sum(i => i.tenyora ?? 0)),
                    TavolletiSor(string.Empty, "Túlóra, többletmunka", n, nap, hok, e => (double)e.Sum(i => (i.tulora50 ?? 0) + (i.tulora100 ?? 0) + (i.tulmunka ?? 0))),
                    TavolletiSor(string.Empty, "Fizetett szabadság", n.Where(szabadsag), nap, hok, e => (double)e.Sum(i => i.tervora ?? 0))
                };
                adat.CsokkentoNapok = new List<TavolletiErtekek> { TavolletiSor(string.Empty, "Hiányzás", n, nap, hok, e => (double)e.Sum(i => i.hianyzas ?? 0)) };
            }
            else
            {
                adat.NoveloNapok = new List<TavolletiErtekek>
                {
                    TavolletiSor(string.Empty, "Ledolgozott napok", n.Where(i => dolgozott(i) && (i.tenyora ?? 0) > 0), nap, hok, e => e.Count()),
                    TavolletiSor(string.Empty, "Fizetett szabadság napjai", n.Where(szabadsag), nap, hok, e => e.Count())
                };
                adat.CsokkentoNapok = new List<TavolletiErtekek>();
            }
            adat.NoveloNapok = adat.NoveloNapok.Where(r => r.Ertek1 + r.Ertek2 + r.Ertek3 + r.Ertek4 + r.Ertek5 + r.Ertek6 != 0).ToList();
            adat.CsokkentoNapok = adat.CsokkentoNapok.Where(r => r.Ertek1 + r.Ertek2 + r.Ertek3 + r.Ertek4 + r.Ertek5 + r.Ertek6 != 0).ToList();
        }

        /// <summary>
        /// The absence fee base of the employments (DolgAlkSzuresTavolletihez 1: the selected ones, 2: of
        /// the selected units, 3: of the employment kinds in alkmodok): the six months before
        /// TavolletiDatum (set into honapok) and per month the sums of the year's absence fee pay items
        /// (GetAllTavolletiJogcim, each with its "take into account" flag), the divisor's hours or days
        /// (TavolletiNapokBeallit), and as "previous" the supplements and days brought over from the previous
        /// system (Epotlek, as the formula functions PO and PN read them) in the six months.
        /// </summary>
        public List<TavolletiListaAdat> GetTavolletiListaAdat(ListaParameter par, List<int> szervkodok, List<int> dolgalkidk, List<string> alkmodok, ref TavolletiHonapok honapok)
        {
            DateTime nap = par.TavolletiDatum ?? DateTime.Today;
            DateTime ho1 = new DateTime(nap.Year, nap.Month, 1).AddMonths(-6);
            DateTime[] hok = Enumerable.Range(0, 6).Select(i => ho1.AddMonths(i)).ToArray();
            string[] nevek = System.Globalization.CultureInfo.GetCultureInfo("hu-HU").DateTimeFormat.MonthNames;
            honapok.Ev1 = hok[0].Year; honapok.Ho1 = hok[0].Month; honapok.HoNev1 = nevek[hok[0].Month - 1];
            honapok.Ev2 = hok[1].Year; honapok.Ho2 = hok[1].Month; honapok.HoNev2 = nevek[hok[1].Month - 1];
            honapok.Ev3 = hok[2].Year; honapok.Ho3 = hok[2].Month; honapok.HoNev3 = nevek[hok[2].Month - 1];
            honapok.Ev4 = hok[3].Year; honapok.Ho4 = hok[3].Month; honapok.HoNev4 = nevek[hok[3].Month - 1];
            honapok.Ev5 = hok[4].Year; honapok.Ho5 = hok[4].Month; honapok.HoNev5 = nevek[hok[4].Month - 1];
            honapok.Ev6 = hok[5].Year; honapok.Ho6 = hok[5].Month; honapok.HoNev6 = nevek[hok[5].Month - 1];
            DateTime tol = hok[0], ig = hok[5].AddMonths(1).AddDays(-1);
            IQueryable<Dolgalk> q = ErvenyesAlkalmazasok(tol, nap);
            if (par.DolgAlkSzuresTavolletihez == 1) q = q.Where(a => dolgalkidk.Contains(a.dolg_alk_id));
            else if (par.DolgAlkSzuresTavolletihez == 2) q = q.Where(a => a.szerv_kod != null && szervkodok.Contains(a.szerv_kod.Value));
            List<Dolgalk> alk = q.ToList();
            if (par.DolgAlkSzuresTavolletihez == 3) alk = alk.Where(a => a.alk_azon != null && alkmodok != null && alkmodok.Contains(a.alk_azon)).ToList();
            List<int> dk = alk.Select(a => a.dolg_kod).Distinct().ToList();
            List<int> alkidk = alk.Select(a => a.dolg_alk_id).ToList();
            Dictionary<string, TavolletiJogcimKijel> tjogcimek = GetAllTavolletiJogcim((short)nap.Year).GroupBy(t => t.Jogcimkod).ToDictionary(g => g.Key, g => g.First());
            List<string> tkodok = tjogcimek.Keys.ToList();
            var sorok = Ceg.Szamsors.Where(sz => alkidk.Contains(sz.dolg_alk_id) && sz.fej_datum >= tol && sz.fej_datum <= ig && tkodok.Contains(sz.jogcimkod))
                .Select(sz => new { sz.dolg_alk_id, sz.jogcimkod, sz.fej_datum, sz.ertek }).ToList();
            ILookup<int, Idoadat> idoadatok = Ceg.Idoadats.Where(i => alkidk.Contains(i.dolg_alk_id) && i.datum >= tol && i.datum <= ig).ToList().ToLookup(i => i.dolg_alk_id);
            ILookup<int, Idopotlek> potlekorak = Ceg.Idopotleks.Where(p => alkidk.Contains(p.dolg_alk_id) && p.datum >= tol && p.datum <= ig).ToList().ToLookup(p => p.dolg_alk_id);
            int vasarnapok = Enumerable.Range(0, (ig - tol).Days + 1).Count(i => tol.AddDays(i).DayOfWeek == DayOfWeek.Sunday);
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            Dictionary<int, string> szervek = Ceg.Szervs.ToList().GroupBy(sz => sz.szerv_kod).ToDictionary(g => g.Key, g => g.First().szerv_megnev);
            Dictionary<string, string> alknevek = AlkmodNevek();
            Func<IEnumerable<decimal?>, double> osszeg = e => (double)e.Sum(x => x ?? 0m);
            List<TavolletiListaAdat> res = new List<TavolletiListaAdat>();
            foreach (Dolgalk a in alk.Where(a => dolgozok.ContainsKey(a.dolg_kod)))
            {
                TavolletiListaAdat adat = new TavolletiListaAdat
                {
                    Dolgkod = a.dolg_kod, AlkKapcs = a.alk_kapcs, DolgalkId = a.dolg_alk_id, DolgNev = DolgNev(dolgozok[a.dolg_kod]), DolgNevTitulusNelkul = DolgNev(dolgozok[a.dolg_kod], false),
                    DolgAdoszam = dolgozok[a.dolg_kod].adoszam, SzervKod = a.szerv_kod ?? 0, SzervNev = a.szerv_kod != null && szervek.ContainsKey(a.szerv_kod.Value) ? szervek[a.szerv_kod.Value] : "",
                    AlkKar = a.alk_azon, AlkMegnev = a.alk_azon != null && alknevek.ContainsKey(a.alk_azon) ? alknevek[a.alk_azon] : "", BelepDat = a.dolg_alk_belep ?? DateTime.MinValue,
                    Torzsszam = dolgozok[a.dolg_kod].torzsszam, HonapokSzama = 6,
                    Potlekok = sorok.Where(sz => sz.dolg_alk_id == a.dolg_alk_id).GroupBy(sz => sz.jogcimkod).OrderBy(g => tjogcimek[g.Key].JogSorrend)
                        .Select(g =>
                        {
                            TavolletiErtekek t = TavolletiSor(g.Key, tjogcimek[g.Key].JogcimMegnev, g, x => x.fej_datum, hok, e => osszeg(e.Select(x => x.ertek)));
                            t.Tavolleti = tjogcimek[g.Key].Tavolleti;
                            t.Figyelem = tjogcimek[g.Key].Figyelem;
                            return t;
                        }).ToList()
                };
                TavolletiNapokBeallit(adat, idoadatok[a.dolg_alk_id], hok, nap.Year > 2019);
                // the statutory tests of the allowances taken into account by law (Figyelem 2): Sundays worked on
                // at least a third of the Sundays, shift/night hours at least 30% of the scheduled hours, on-call
                // and standby hours 96 a month on average (the hours of the allowance codes prgvar lists for them)
                List<Idopotlek> porak = potlekorak[a.dolg_alk_id].ToList();
                Func<List<string>, double> potlekora = kodok => (double)porak.Where(p => kodok.Contains(p.jogcimkod)).Sum(p => p.potlek_ora);
                adat.VanTorvenySzerintMeghatarozott = adat.Potlekok.Any(p => p.Figyelem == 2);
                adat.Vasarnapokszama = vasarnapok;
                adat.PotlekosVasarnapok = idoadatok[a.dolg_alk_id].Count(i => i.datum.DayOfWeek == DayOfWeek.Sunday && (i.tenyora ?? 0) > 0 && string.IsNullOrEmpty(i.tenyszabtipkod) && string.IsNullOrEmpty(i.tenytbkod));
                adat.VasarnapipotlekKell = adat.PotlekosVasarnapok * 3 >= vasarnapok;
                adat.BeosztasSzerintiOra = idoadatok[a.dolg_alk_id].Sum(i => i.tervora ?? 0);
                adat.MuszakPotlekosOra = potlekora(prgvar.TavolletiMuszakEsEjszakaiOrak);
                adat.MuszakpotlekKell = adat.MuszakPotlekosOra >= 0.3 * (double)adat.BeosztasSzerintiOra;
                adat.KeszenletiPotlekOrak = potlekora(prgvar.TavolletiKeszenletiOrak);
                adat.KeszenletipotlekKell = adat.KeszenletiPotlekOrak / adat.HonapokSzama >= 96;
                List<Epotlek> epotlekok = hok.Select(h => (short)h.Year).Distinct().SelectMany(ev => GetAllEpotlekForEv(a.dolg_alk_id, ev)).ToList();
                Func<Epotlek, DateTime> epotlekho = e => new DateTime(e.epotlek_ev, e.epotlek_honap, 1);
                adat.ElozoPotlekok = TavolletiSor(string.Empty, "Előző pótlék", epotlekok, epotlekho, hok, e => osszeg(e.Select(x => x.epotlek_potlek)));
                adat.ElozoNapok = TavolletiSor(string.Empty, "Előző napok", epotlekok, epotlekho, hok, e => osszeg(e.Select(x => x.epotlek_nap)));
                res.Add(adat);
            }
            return res;
        }
        #endregion

        #region Paraméter ellenőrző listák
        /// <summary>
        /// The pay items of the year (all, or those in jogcimek) with their formulas per employment kind
        /// (all, or those in alkmodok); csakszamolt: only the items that have a formula.
        /// </summary>
        public List<ParameterListaAdat> GetParameterListaAdat(short ev, bool osszesjogcim, bool osszesalkmod, List<string> jogcimek, List<string> alkmodok, bool csakszamolt)
        {
            List<Jogcim> jq = Kozos.Jogcim.Where(j => j.ev == ev).OrderBy(j => j.jogsorrend).ToList();
            if (!osszesjogcim) jq = jq.Where(j => jogcimek.Contains(j.jogcimkod)).ToList();
            List<Parameter> pq = Kozos.Parameter.Where(p => p.ev == ev).ToList();
            if (!osszesalkmod) pq = pq.Where(p => alkmodok.Contains(p.alk_kar)).ToList();
            List<ParameterListaAdat> res = new List<ParameterListaAdat>();
            foreach (Jogcim j in jq)
            {
                List<ParameterAdat> par = pq.Where(p => p.jogcimkod == j.jogcimkod && (!csakszamolt || !string.IsNullOrWhiteSpace(p.par_keplet))).OrderBy(p => p.alk_kar)
                    .Select(p => new ParameterAdat
                    {
                        AlkAzon = p.alk_kar, Keplet = p.par_keplet, HaviMin = p.par_hmin ?? 0, HaviMinOsszeg = p.par_hminosszeg ?? 0, HaviMax = p.par_hmax ?? 0,
                        HaviMaxOsszeg = p.par_hmaxosszeg ?? 0, EvesMax = p.par_emax ?? 0, EvesMaxOsszeg = p.par_emaxosszeg ?? 0
                    }).ToList();
                if (csakszamolt && par.Count == 0) continue;
                res.Add(new ParameterListaAdat { Jogcimkod = j.jogcimkod, Jogcimnev = j.jogmegnev, Jogszamrog = j.jogszamrog, Parameterek = par });
            }
            return res;
        }

        /// <summary>
        /// As GetParameterListaAdat, only the formulas changed between tol and ig. The model keeps no
        /// change date for a formula (ParameterAdat.Modosult is not stored), so only those with one qualify.
        /// </summary>
        public List<ParameterListaAdat> GetParameterValtozasListaAdat(short ev, bool osszesjogcim, bool osszesalkmod, List<string> jogcimek, List<string> alkmodok, bool csakszamolt, DateTime tol, DateTime ig)
        {
            List<ParameterListaAdat> res = GetParameterListaAdat(ev, osszesjogcim, osszesalkmod, jogcimek, alkmodok, csakszamolt);
            foreach (ParameterListaAdat p in res) p.Parameterek = p.Parameterek.Where(x => x.Modosult != null && x.Modosult >= tol && x.Modosult <= ig).ToList();
            return res.Where(p => p.Parameterek.Count > 0).ToList();
        }

        /// <summary>The groups of the year with their member pay items per employment kind (all, or those in alkmodok).</summary>
        public List<CsoportListaAdat> GetCsoportListaAdat(short ev, bool osszesalkmod, List<string> alkmodok)
        {
            List<CsoportJogcim> cj = Kozos.CsoportJogcim.Where(c => c.ev == ev).ToList();
            if (!osszesalkmod) cj = cj.Where(c => alkmodok.Contains(c.alk_kar)).ToList();
            return Kozos.Csoport.Where(c => c.ev == ev).OrderBy(c => c.csop_kod).ToList().Select(c => new CsoportListaAdat
            {
                Csoportkod = c.csop_kod, Csoportnev = c.csop_megnev,
                Parameterek = cj.Where(x => x.csop_kod == c.csop_kod).GroupBy(x => x.alk_kar).OrderBy(g => g.Key).Select(g => new AlkmodCsoportAdat
                {
                    AlkAzon = g.Key,
                    NoveloJogcimek = g.Where(x => x.cskent_ncs == 1).Select(x => x.jogcimkod).ToList(),
                    CsokkentoJogcimek = g.Where(x => x.cskent_ncs == -1).Select(x => x.jogcimkod).ToList()
                }).ToList()
            }).ToList();
        }

        /// <summary>The groups of the year and the formulas (of the employment kind, all when empty) that use them (&lt;csop_kod&gt;).</summary>
        public List<EllenorzoAdat1> GetEllenorzoListaAdat1(short ev, string alkkar)
        {
            List<Parameter> pq = Kozos.Parameter.Where(p => p.ev == ev && (alkkar == null || alkkar == "" || p.alk_kar == alkkar)).ToList();
            Dictionary<string, string> jnevek = Kozos.Jogcim.Where(j => j.ev == ev).ToList().GroupBy(j => j.jogcimkod).ToDictionary(g => g.Key, g => g.First().jogmegnev);
            List<EllenorzoAdat1> res = new List<EllenorzoAdat1>();
            foreach (Csoport c in Kozos.Csoport.Where(c => c.ev == ev).OrderBy(c => c.csop_kod).ToList())
            {
                string minta = "<" + c.csop_kod.Trim() + ">";
                foreach (Parameter p in pq.Where(p => (p.par_keplet ?? "").Contains(minta)))
                {
                    res.Add(new EllenorzoAdat1 { CsoportKod = c.csop_kod, Megnevezes = c.csop_megnev, TartalmazoJogcim = p.jogcimkod, TartalmazoMegnevezes = jnevek.ContainsKey(p.jogcimkod) ? jnevek[p.jogcimkod] : "", TartalmazoKeplet = p.par_keplet });
                }
            }
            return res;
        }

        /// <summary>The pay items of the year (all, or those in jogcimek) and the formulas of the employment kind that use them.</summary>
        public List<EllenorzoAdat2> GetEllenorzoListaAdat2(short ev, string alkkar, bool osszesjogcim, List<string> jogcimek)
        {
            List<Parameter> pq = Kozos.Parameter.Where(p => p.ev == ev && (alkkar == null || alkkar == "" || p.alk_kar == alkkar)).ToList();
            List<Jogcim> jq = Kozos.Jogcim.Where(j => j.ev == ev).OrderBy(j => j.jogsorrend).ToList();
            Dictionary<string, string> jnevek = jq.GroupBy(j => j.jogcimkod).ToDictionary(g => g.Key, g => g.First().jogmegnev);
            List<EllenorzoAdat2> res = new List<EllenorzoAdat2>();
            foreach (Jogcim j in jq.Where(j => osszesjogcim || jogcimek.Contains(j.jogcimkod)))
            {
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"(?<![\w.])" + System.Text.RegularExpressions.Regex.Escape(j.jogcimkod.Trim()) + @"(?![\w.])");
                foreach (Parameter p in pq.Where(p => p.jogcimkod != j.jogcimkod && r.IsMatch(p.par_keplet ?? "")))
                {
                    res.Add(new EllenorzoAdat2 { Jogcim = j.jogcimkod, Megnevezes = j.jogmegnev, Tipus = p.alk_kar, TartalmazoJogcim = p.jogcimkod, TartalmazoMegnevezes = jnevek.ContainsKey(p.jogcimkod) ? jnevek[p.jogcimkod] : "", TartalmazoKeplet = p.par_keplet });
                }
            }
            return res;
        }

        /// <summary>
        /// The formulas of the year holding keresett (all when empty), by where they stand (hely): 0 and 10
        /// the pay item parameters, 1 the item visibility, 2 and 11 the groups, 3 and 8 the list parameters,
        /// 4 and 9 the ANYK forms, 5 the posting parameters, 6 the taxes to transfer, 7 the garnishments.
        /// </summary>
        public List<EllenorzoAdat3> GetEllenorzoListaAdat3(short ev, string keresett, int hely)
        {
            string k = keresett ?? string.Empty;
            Func<string, bool> tartalmaz = s => k.Length == 0 || (s ?? "").IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0;
            Dictionary<string, string> jnevek = Kozos.Jogcim.Where(j => j.ev == ev).ToList().GroupBy(j => j.jogcimkod).ToDictionary(g => g.Key, g => g.First().jogmegnev);
            Func<string, string> jnev = j => j != null && jnevek.ContainsKey(j) ? jnevek[j] : string.Empty;
            List<EllenorzoAdat3> res = new List<EllenorzoAdat3>();
            switch (hely)
            {
                case 0:
                case 10:
                    res.AddRange(Kozos.Parameter.Where(p => p.ev == ev).ToList().Where(p => !string.IsNullOrWhiteSpace(p.par_keplet) && tartalmaz(p.par_keplet))
                        .Select(p => new EllenorzoAdat3 { Jogcim = p.jogcimkod, Megnevezes = jnev(p.jogcimkod), AlkKar = p.alk_kar, Keplet = p.par_keplet }));
                    break;
                case 1:
                    res.AddRange(Kozos.Jogcim.Where(j => j.ev == ev).ToList().Where(j => !string.IsNullOrWhiteSpace(j.lathato) && tartalmaz(j.lathato))
                        .Select(j => new EllenorzoAdat3 { Jogcim = j.jogcimkod, Megnevezes = j.jogmegnev, Keplet = j.lathato, Lathato = j.lathato }));
                    break;
                case 2:
                case 11:
                    Dictionary<string, string> csnevek = Kozos.Csoport.Where(c => c.ev == ev).ToList().GroupBy(c => c.csop_kod).ToDictionary(g => g.Key, g => g.First().csop_megnev);
                    res.AddRange(Kozos.CsoportJogcim.Where(c => c.ev == ev).ToList().Where(c => tartalmaz(c.jogcimkod) || tartalmaz(c.csop_kod))
                        .Select(c => new EllenorzoAdat3 { Jogcim = c.jogcimkod, Megnevezes = jnev(c.jogcimkod), AlkKar = c.alk_kar, Csopkod = c.csop_kod, Csopnev = csnevek.ContainsKey(c.csop_kod) ? csnevek[c.csop_kod] : "", Keplet = c.jogcimkod,
                            NoCsokk = c.cskent_ncs == 1 ? "Növeli" : c.cskent_ncs == -1 ? "Csökkenti" : "" }));
                    break;
                case 3:
                case 8:
                    var sorok = (from s in Kozos.Bexsors join f in Kozos.Bexfejs on s.kexfejid equals f.kexfejid where f.exc_ev == ev select new { s, f }).ToList();
                    res.AddRange(sorok.Where(x => !string.IsNullOrWhiteSpace(x.s.range_keplet) && tartalmaz(x.s.range_keplet)).Select(x =>
                    {
                        KexsorParameter kp = KexsorParameterXmlbol(x.s.range_param);
                        return new EllenorzoAdat3
                        {
                            Keplet = x.s.range_keplet, RangeParam = x.s.range_param, FeltetelKeplet = kp.FeltetelKeplet, ListaNev = x.f.kexfejkod + " - " + x.f.megnevezes,
                            RangeNev = x.s.range_name, Oszlop = x.s.range_col1, Sor = x.s.range_row1 == null ? "" : x.s.range_row1.ToString(), RangeId = x.s.range_id
                        };
                    }));
                    break;
                case 4:
                case 9:
                    res.AddRange(Kozos.ApehNyomtKeplets.Where(a => a.ev == ev).ToList().Where(a => !string.IsNullOrWhiteSpace(a.sorparam) && tartalmaz(a.sorparam))
                        .Select(a => new EllenorzoAdat3 { Keplet = a.sorparam, NyomtipAzon = a.nyomtip_azon, Kod = a.kod, Lap = a.lap, Sor = a.sor == null ? "" : a.sor.ToString(), Oszlop = a.oszlop == null ? "" : a.oszlop.ToString() }));
                    break;
                case 5:
                    // FeladParamnev is the posting type ("Feladás típus"), Megnevezes the row's name
                    Dictionary<int, string> tipusnevek = Kozos.FeladParamTipus.Where(t => t.ev == ev).ToList().GroupBy(t => t.fpt_tip).ToDictionary(g => g.Key, g => g.First().fpt_megnev);
                    res.AddRange(Kozos.FeladParam.Where(f => f.ev == ev).OrderBy(f => f.fpt_tip).ThenBy(f => f.fp_sorrend).ToList().Where(f => !string.IsNullOrWhiteSpace(f.fp_keplet) && tartalmaz(f.fp_keplet))
                        .Select(f => new EllenorzoAdat3 { Keplet = f.fp_keplet, FeladParamnev = tipusnevek.ContainsKey(f.fpt_tip) ? tipusnevek[f.fpt_tip] : "", Megnevezes = f.fp_megnev, Tartozik = f.fp_T, Kovetel = f.fp_K }));
                    break;
                case 6:
                    res.AddRange(Kozos.Utalando.Where(u => u.ev == ev).ToList().Where(u => !string.IsNullOrWhiteSpace(u.utalando_keplet) && tartalmaz(u.utalando_keplet))
                        .Select(u => new EllenorzoAdat3 { Keplet = u.utalando_keplet, KerekKeplet = u.utalando_kerek, Megnevezes = u.utalando_megnev }));
                    break;
                case 7:
                    res.AddRange(Kozos.LetiltParam.Where(l => l.ev == ev).ToList().Where(l => tartalmaz(l.parameter))
                        .Select(l => new EllenorzoAdat3 { Keplet = l.parameter, LetiltKepletek = LetiltParameterXmlbol(l.parameter) }));
                    break;
            }
            return res;
        }
        #endregion

        #region Lista paraméterek importja
        /// <summary>Reads the &lt;table name=...&gt;&lt;fields&gt;&lt;f n="column"&gt;value&lt;/f&gt;... XML of a list parameter file, per table.</summary>
        private static Dictionary<string, List<Dictionary<string, string>>> ParamTablak(System.Xml.Linq.XDocument doc)
        {
            return doc.Descendants("table").GroupBy(t => (string)t.Attribute("name") ?? "").ToDictionary(g => g.Key,
                g => g.SelectMany(t => t.Elements("fields")).Select(f => f.Elements("f").GroupBy(x => (string)x.Attribute("n")).ToDictionary(x => x.Key, x => x.First().Value)).ToList());
        }

        /// <summary>Sets the entity's properties from the column values (types by the property), except those in kiveve.</summary>
        private static void Beallit(object rec, Dictionary<string, string> ertekek, params string[] kiveve)
        {
            foreach (var kv in ertekek)
            {
                if (kiveve.Contains(kv.Key)) continue;
                System.Reflection.PropertyInfo pi = rec.GetType().GetProperty(kv.Key);
                if (pi == null || !pi.CanWrite) continue;
                Type t = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                if (string.IsNullOrEmpty(kv.Value)) { if (t == typeof(string) || Nullable.GetUnderlyingType(pi.PropertyType) != null) pi.SetValue(rec, t == typeof(string) ? kv.Value : null, null); continue; }
                object v = t == typeof(DateTime) ? DateTime.Parse(kv.Value, System.Globalization.CultureInfo.InvariantCulture) : Convert.ChangeType(kv.Value, t, System.Globalization.CultureInfo.InvariantCulture);
                pi.SetValue(rec, v, null);
            }
        }

        /// <summary>The XML document of a parameter file that may come packed (zip, with the program's zip password).</summary>
        private static System.Xml.Linq.XDocument ParamFajl(string fajl)
        {
            if (Ionic.Zip.ZipFile.IsZipFile(fajl))
            {
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(fajl))
                {
                    zip.Password = prgvar.ZipPass;
                    Ionic.Zip.ZipEntry e = zip.Entries.First(x => x.FileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase));
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        e.Extract(ms);
                        ms.Position = 0;
                        return System.Xml.Linq.XDocument.Load(ms);
                    }
                }
            }
            return System.Xml.Linq.XDocument.Load(fajl);
        }

        /// <summary>
        /// Loads the system lists of the year from a list parameter file (tables Bexfej and Bexsor):
        /// the year's lists are replaced by those of the file, their rows following their new heads.
        /// </summary>
        public bool Excelparamimport(string fajl, int ev)
        {
            try
            {
                Dictionary<string, List<Dictionary<string, string>>> t = ParamTablak(ParamFajl(fajl));
                short e = (short)ev;
                List<int> regi = Kozos.Bexfejs.Where(b => b.exc_ev == e).Select(b => b.kexfejid).ToList();
                foreach (Bexsor s in Kozos.Bexsors.Where(s => regi.Contains(s.kexfejid)).ToList()) Kozos.Bexsors.DeleteObject(s);
                foreach (Bexfej b in Kozos.Bexfejs.Where(b => b.exc_ev == e).ToList()) Kozos.Bexfejs.DeleteObject(b);
                Kozos.SaveChanges();
                List<Dictionary<string, string>> sorok = t.ContainsKey("Bexsor") ? t["Bexsor"] : new List<Dictionary<string, string>>();
                foreach (Dictionary<string, string> f in t.ContainsKey("Bexfej") ? t["Bexfej"] : new List<Dictionary<string, string>>())
                {
                    Bexfej b = new Bexfej();
                    Beallit(b, f, "kexfejid");
                    b.exc_ev = e;
                    Kozos.Bexfejs.AddObject(b);
                    Kozos.SaveChanges();
                    string regiid;
                    f.TryGetValue("kexfejid", out regiid);
                    foreach (Dictionary<string, string> s in sorok.Where(x => x.ContainsKey("kexfejid") && x["kexfejid"] == regiid))
                    {
                        Bexsor bs = new Bexsor();
                        Beallit(bs, s, "kexfejid", "range_id");
                        bs.kexfejid = b.kexfejid;
                        Kozos.Bexsors.AddObject(bs);
                    }
                    Kozos.SaveChanges();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Unpacks the list templates (xlsx files of a zip) into the template folder.</summary>
        public bool ExcelTemplateimport(string fajl)
        {
            try
            {
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(fajl))
                {
                    zip.Password = prgvar.ZipPass;
                    foreach (Ionic.Zip.ZipEntry e in zip.Entries.Where(x => !x.IsDirectory))
                    {
                        e.Extract(mproc.ParameterezoTemplatePath(), Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Imports a user list exported by wind_felhparlista (a zip: felhparams.xml with the tables
        /// Felh_Bexfej and Felh_Bexsor, and the templates) as a new user list of the year; the templates
        /// go to sablonutvonal, which becomes the list's template folder. eredmeny gets the error text.
        /// </summary>
        public bool FelhExcelparamimport(string fajl, short ev, string sablonutvonal, ref string eredmeny)
        {
            string tmp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "felhimport" + Guid.NewGuid().ToString("N"));
            try
            {
                System.IO.Directory.CreateDirectory(tmp);
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(fajl)) zip.ExtractAll(tmp, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                string xml = System.IO.Directory.GetFiles(tmp, "felhparams.xml", System.IO.SearchOption.AllDirectories).FirstOrDefault();
                if (xml == null) { eredmeny = "A fájl nem felhasználói lista export."; return false; }
                Dictionary<string, List<Dictionary<string, string>>> t = ParamTablak(System.Xml.Linq.XDocument.Load(xml));
                List<Dictionary<string, string>> sorok = t.ContainsKey("Felh_Bexsor") ? t["Felh_Bexsor"] : new List<Dictionary<string, string>>();
                foreach (Dictionary<string, string> f in t.ContainsKey("Felh_Bexfej") ? t["Felh_Bexfej"] : new List<Dictionary<string, string>>())
                {
                    Felh_Bexfej b = new Felh_Bexfej();
                    Beallit(b, f, "kexfejid");
                    b.exc_ev = ev;
                    if (!string.IsNullOrEmpty(sablonutvonal))
                    {
                        KexfejParameter kp = KexfejParameterXmlbol(b.kexfej_param);
                        kp.SablonEleresiUt = sablonutvonal;
                        b.kexfej_param = KexfejParameterXmlbe(kp);
                    }
                    Kozos.Felh_Bexfej.AddObject(b);
                    Kozos.SaveChanges();
                    string regiid;
                    f.TryGetValue("kexfejid", out regiid);
                    foreach (Dictionary<string, string> s in sorok.Where(x => x.ContainsKey("kexfejid") && x["kexfejid"] == regiid))
                    {
                        Felh_Bexsor bs = new Felh_Bexsor();
                        Beallit(bs, s, "kexfejid", "range_id");
                        bs.kexfejid = b.kexfejid;
                        Kozos.Felh_Bexsor.AddObject(bs);
                    }
                    Kozos.SaveChanges();
                }
                string cel = string.IsNullOrEmpty(sablonutvonal) ? mproc.ParameterezoTemplatePath() : strproc.Teljesutvonal(sablonutvonal);
                foreach (string x in System.IO.Directory.GetFiles(tmp, "*.xls*", System.IO.SearchOption.AllDirectories))
                    System.IO.File.Copy(x, System.IO.Path.Combine(cel, System.IO.Path.GetFileName(x)), true);
                return true;
            }
            catch (Exception ex)
            {
                eredmeny = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return false;
            }
            finally
            {
                try { System.IO.Directory.Delete(tmp, true); } catch (Exception) { }
            }
        }
        #endregion
    }
}
