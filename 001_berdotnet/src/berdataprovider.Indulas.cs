using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace berdotnet
{
    /// <summary>
    /// The members that the start calls: login, the period list, the user's last period, the
    /// checks of the company import and the pension status conversion at opening.
    /// </summary>
    public partial class berdataprovider
    {
        /// <summary>
        /// Looks the user up by name and password and makes it the current user with its rights
        /// (those of its group and its own rights valid today). A wrong name or password leaves
        /// a user with id 0; false only when the database could not be read.
        /// </summary>
        public bool UserAdatKiolvasUj(string nev, string jelszo)
        {
            try
            {
                DateTime ma = DateTime.Today;
                kruser_ber user = Ceg.kruser_ber.Where(u => u.krusernev == nev).ToList()
                    .FirstOrDefault(u => (u.jelszo ?? string.Empty) == (jelszo ?? string.Empty) && (u.ervveg == null || u.ervveg >= ma));
                prgvar.Aktuseradat = user ?? new kruser_ber();
                prgvar.Userjogok = new List<UserJog>();
                if (user == null) return true;
                foreach (short jog in Ceg.krgrjog_ber.Where(j => j.krusergroupid == user.krusergroupid).Select(j => j.jog).ToList())
                    prgvar.Userjogok.Add(new UserJog() { jogkod = jog, pager = 1, van = true, ervkezd = ma });
                foreach (kruserjog_ber j in Ceg.kruserjog_ber.Where(j => j.kruserid == user.kruserid && j.ervkezd <= ma && (j.ervveg == null || j.ervveg >= ma)).ToList())
                    prgvar.Userjogok.Add(new UserJog() { jogkod = j.jog, pager = 1, van = true, ervkezd = j.ervkezd, ervveg = j.ervveg });
                // The period the user worked in last time (UserParamWrite) is taken up again.
                if (!string.IsNullOrWhiteSpace(user.userprofile))
                {
                    XAttribute idoszak = XElement.Parse(user.userprofile).Attribute("aktidoszak");
                    if (idoszak != null) prgvar.Aktidoszak_id = Convert.ToInt16(idoszak.Value);
                }
                // Closing the company resets the user's fields, its key among them, which a tracked entity refuses.
                Ceg.Detach(user);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Stores the current period as the current user's setting; true when stored.</summary>
        public bool UserParamWrite()
        {
            try
            {
                kruser_ber user = Ceg.kruser_ber.FirstOrDefault(u => u.kruserid == prgvar.Aktuseradat.kruserid);
                if (user == null) return false;
                user.userprofile = new XElement("userparam", new XAttribute("aktidoszak", prgvar.Aktidoszak_id)).ToString();
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Fills prgvar.idoszakok with the stored periods, the latest first.</summary>
        public void GetAllIdoszakWidthParams()
        {
            prgvar.idoszakok.Clear();
            foreach (Idoszak_ber i in Kozos.Idoszak_ber.OrderByDescending(i => i.idoszak_kezdete).ThenByDescending(i => i.idoszak_azonosito).ToList())
            {
                prgvar.idoszakok.Add(new idoszakwidthparams()
                {
                    idoszak_azonosito = i.idoszak_azonosito,
                    idoszak_nev = i.idoszak_nev,
                    idoszak_kezdete = i.idoszak_kezdete ?? DateTime.MinValue,
                    idoszak_vege = i.idoszak_vege,
                    hpparam = i.hpparam,
                    hasznalt = i.hasznalt ?? 0
                });
            }
        }

        /// <summary>True when the company database already holds employees.</summary>
        public bool VanCegAdat()
        {
            return Ceg.Dolgozoes.Any();
        }

        /// <summary>True when the common database already holds periods.</summary>
        public bool VanKozosAdat()
        {
            return Kozos.Idoszak_ber.Any();
        }

        /// <summary>
        /// Downloads the base parameter file of the current year into the template folder for the
        /// import, which loads it into the imported periods.
        /// </summary>
        public bool DownloadAlapParForImportFromServer(ref string hiba)
        {
            try
            {
                string letoltott = string.Empty;
                int status = FileDownLoadService(AlapParFajlTipus, DateTime.Now.Year, ref letoltott, null);
                if (status != 0)
                {
                    hiba = prgvar.DownloadHibak.Where(h => h.Kod == status).Select(h => h.Nev).FirstOrDefault() ?? ("Sikertelen letöltés: " + status.ToString());
                    return false;
                }
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(letoltott))
                {
                    zip.Password = prgvar.ZipPass;
                    using (System.IO.FileStream fs = System.IO.File.Create(mproc.TemplatePath() + prgvar.BerAlapParamNev)) zip.Entries.First().Extract(fs);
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
        /// Stores the pensioner status in the pension periods: an employee with a pension
        /// entitlement start (nyugjkezd) but no pension period gets one from that day.
        /// </summary>
        public bool NyugdijStatuszConvert(ref string hiba)
        {
            try
            {
                List<int> vanidoszak = Ceg.Dolgnyugs.Select(n => n.dolg_kod).Distinct().ToList();
                foreach (Dolgozo d in Ceg.Dolgozoes.Where(d => d.nyugjkezd != null && !vanidoszak.Contains(d.dolg_kod)).ToList())
                {
                    Ceg.Dolgnyugs.AddObject(new Dolgnyug() { dolg_kod = d.dolg_kod, dny_id = 1, dny_naptol = d.nyugjkezd.Value });
                }
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                return false;
            }
        }
    }
}
