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
    }
}
