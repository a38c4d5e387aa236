using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

namespace berdotnet
{
    /// <summary>
    /// The data provider members of the lists (part 6-listak): the tree window listak/treelistak and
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
            return EntityMuv(Kozos, Kozos.Berlistapar, rec, (short)muv, ref hiba);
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
            return EntityMuv(Kozos, Kozos.Bexfejs, rec, (short)muv, ref hiba);
        }

        /// <summary>The rows of a list head; with range_szulo given, the rows under that range.</summary>
        public List<Bexsor> GetAllBexsor(int kexfejid, string range_szulo = "")
        {
            string szulo = range_szulo ?? string.Empty;
            return Kozos.Bexsors.Where(s => s.kexfejid == kexfejid && (s.range_szulo ?? "") == szulo)
                .OrderBy(s => s.munkafuzet_id).ThenBy(s => s.range_id).ToList();
        }

        public bool BexsorMuv(Bexsor rec, int muv, ref string hiba) { return EntityMuv(Kozos, Kozos.Bexsors, rec, (short)muv, ref hiba); }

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
            return EntityMuv(Kozos, Kozos.Felh_Bexfej, rec, muv, ref hiba);
        }

        public List<Felh_Bexsor> GetAllFelh_Bexsor(int kexfejid, string range_szulo = "")
        {
            string szulo = range_szulo ?? string.Empty;
            return Kozos.Felh_Bexsor.Where(s => s.kexfejid == kexfejid && (s.range_szulo ?? "") == szulo)
                .OrderBy(s => s.munkafuzet_id).ThenBy(s => s.range_id).ToList();
        }

        public bool Felh_BexsorMuv(Felh_Bexsor rec, short muv, ref string hiba) { return EntityMuv(Kozos, Kozos.Felh_Bexsor, rec, muv, ref hiba); }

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

        /// <summary>The employment kinds in use in the year (all of them: the table has no year).</summary>
        public List<Alkmod> GetAllErvenyesAlkmod(short ev)
        {
            return Kozos.Alkmod.OrderBy(a => a.alk_kar).ToList();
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
        public bool EmailNaploMuv(EmailNaplo rec, int muv, ref string hiba) { return EntityMuv(Ceg, Ceg.EmailNaploes, rec, (short)muv, ref hiba); }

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

        /// <summary>The employments with a calculated pay slip dated tol..ig; szervkodok (when given) limits them to those units.</summary>
        public List<DolgDolgalk> GetSzamfejtettDolgDolgAlk(DateTime tol, DateTime ig, List<int> szervkodok, short termszemely)
        {
            IQueryable<int> szamfejtett = Ceg.Szfejs.Where(f => f.fej_datum >= tol && f.fej_datum <= ig && f.fej_szamfejt == 1).Select(f => f.dolg_alk_id);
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
        /// The employees as e-mail recipients (type 0, CimzettId the dolg_kod). szures: 1 employed today,
        /// 2 everybody, 3 left already, 4 employed at any time between kezd and veg.
        /// </summary>
        public List<EmailCimzettAdat> GetAllDolgozoForEmail(short szures, DateTime kezd, DateTime veg)
        {
            DateTime ma = DateTime.Today;
            IQueryable<Dolgozo> q = Ceg.Dolgozoes;
            if (szures == 1) q = q.Where(d => Ceg.Dolgalks.Any(a => a.dolg_kod == d.dolg_kod && (a.dolg_alk_belep == null || a.dolg_alk_belep <= ma) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= ma)));
            else if (szures == 3) q = q.Where(d => !Ceg.Dolgalks.Any(a => a.dolg_kod == d.dolg_kod && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= ma)));
            else if (szures == 4) q = q.Where(d => Ceg.Dolgalks.Any(a => a.dolg_kod == d.dolg_kod && (a.dolg_alk_belep == null || a.dolg_alk_belep <= veg) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= kezd)));
            return q.OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ToList().Select(d => new EmailCimzettAdat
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

        /// <summary>The employees that have a calculated pay slip on the pay day of the list (FizBizDatum).</summary>
        public List<int> GetFizbizListDolgok(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime nap = par.FizBizDatum ?? DateTime.Today;
            IQueryable<int> szamfejtett = Ceg.Szfejs.Where(f => f.fej_datum == nap && f.fej_szamfejt == 1).Select(f => f.dolg_alk_id);
            IQueryable<Dolgalk> q = Ceg.Dolgalks.Where(a => szamfejtett.Contains(a.dolg_alk_id));
            if (par.DolgozoSzures == (short)DolgozoSzuresTipus.dolgozo && dolgkodok != null) q = q.Where(a => dolgkodok.Contains(a.dolg_kod));
            else if (par.DolgozoSzures == (short)DolgozoSzuresTipus.szervezet && szervkodok != null) q = q.Where(a => a.szerv_kod != null && szervkodok.Contains(a.szerv_kod.Value));
            return ListaDolgozok(q).Select(d => d.dolg_kod).ToList();
        }
        #endregion

        #region Lista adatok
        /// <summary>Simplified employment records of the period (not deleted), by employee and start.</summary>
        public List<EfoglListaAdat> GetEfoglalkListAdat(ListaParameter par, List<int> szervkodok, List<int> dolgkodok)
        {
            DateTime tol = par.Datumtol ?? DateTime.MinValue, ig = par.Datumig ?? DateTime.MaxValue;
            List<Dolgalk> alk = ListaAlkalmazasok(par, szervkodok, dolgkodok, tol, ig).ToList();
            List<int> alkidk = alk.Select(a => a.dolg_alk_id).ToList();
            List<int> dkodok = alk.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dkodok.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            Dictionary<int, Dolgalk> alkk = alk.ToDictionary(a => a.dolg_alk_id);
            List<EfoglListaAdat> res = new List<EfoglListaAdat>();
            foreach (Efoglalk e in Ceg.Efoglalks.Where(e => alkidk.Contains(e.dolg_alk_id) && e.ef_torolt == 0 && e.ef_tol <= ig && (e.ef_ig == null || e.ef_ig >= tol)).ToList())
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
            return res.OrderBy(r => r.DolgNev).ThenBy(r => r.DolgKod).ThenBy(r => r.EfoglTol).ToList();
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
        public int FileDownLoadService(int tipus, int ev, ref string filenev, DateTime? datum)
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
    }
}
