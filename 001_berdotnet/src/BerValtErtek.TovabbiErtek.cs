/*
 * Turns stored values and dates into text for the record selected by m_DolgKod and m_DolgAlkId
 * over the window m_Datumtol to m_Datumig. TovabbiErtek looks up a variable's definition through
 * dbclient and then its value. VegDatIntervallumban and KezdDatIntervallumban clamp a date to that
 * window and to the entry and exit dates in m_DolgAlkAdat. KedvezIgStr and KedvezTolStr pick the
 * latest end or earliest start among fetched records and pass it through those clamps. The other
 * helpers format an object by type code, spell out an elapsed span, and read one setting from an
 * XML file.
 */
using NumericTextBox;
using System;
using System.Collections.Generic;
using System.Xml;

namespace berdotnet
{
    public partial class BerValtErtek
    {
        #region metódusok
        /// <summary>
        /// Any exception from either lookup is caught, and the method then returns whatever
        /// EredErtek held at that point, usually empty.
        /// </summary>
        public string TovabbiErtek(string Valtnev)
        {
            string EredErtek = string.Empty;

            try
            {
                BPValt ValtozoAdat = dbclient.GetBPValt(Valtnev);
                if (ValtozoAdat != null)
                {
                    // The value is keyed by the definition's own name and valt_dolgalk together
                    // with the current m_DolgKod and m_DolgAlkId.
                    EredErtek = dbclient.GetBPValtErtek(ValtozoAdat.valt_nev, ValtozoAdat.valt_dolgalk, m_DolgKod, m_DolgAlkId);
                    // Ha se állandó, se jogviszonyból jön, akkor lehet hogy változótérből jön,
                    // és az létezőségének vizsgálatánál nem létező esetén nullás adatot ad vissza
                    if (string.IsNullOrWhiteSpace(EredErtek)
                        && ValtozoAdat.valt_nulla == 1)
                    {
                        // Only an empty or whitespace result with valt_nulla equal to 1 becomes
                        // "0"; with any other flag it stays empty.
                        EredErtek = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                string hibinfo = ex.ToString();
            }

            return EredErtek;
        }

        /// <summary>
        /// Clamps an end date. If there is no exit date or it is after m_Datumig, the result is
        /// vegdat capped at m_Datumig. If vegdat falls before the exit date, vegdat is used.
        /// Otherwise the exit date is used. Any result not after m_Datumtol gives empty. Example:
        /// window Jan 1 to Jan 31, no exit date, vegdat Jan 20 gives Jan 20, and a null vegdat
        /// gives Jan 31.
        /// </summary>
        private String VegDatIntervallumban(DateTime? vegdat, string formatstr)
        {
            string Ertek = string.Empty;

            if (m_DolgAlkAdat.dolg_alk_kilep > m_Datumig
                || m_DolgAlkAdat.dolg_alk_kilep == null)
            {
                // A null vegdat counts as open-ended, so it is capped to m_Datumig, which must not
                // be null here.
                if (vegdat > m_Datumig || vegdat == null)
                {
                    Ertek = m_Datumig.Value.ToString(formatstr);
                }
                else if (vegdat > m_Datumtol)
                {
                    Ertek = vegdat.Value.ToString(formatstr);
                }
            }
            else if (vegdat < m_DolgAlkAdat.dolg_alk_kilep
               && vegdat != null
               && vegdat != DateTime.MinValue)
            {
                if (vegdat > m_Datumtol)
                {
                    Ertek = vegdat.Value.ToString(formatstr);
                }
            }
            else if (m_DolgAlkAdat.dolg_alk_kilep != null)
            {
                Ertek = m_DolgAlkAdat.dolg_alk_kilep.Value.ToString(formatstr);
            }

            return Ertek;
        }

        /// <summary>
        /// Start-date counterpart. With an entry date before m_Datumtol, a kezddat before the
        /// window becomes m_Datumtol, one inside it stays, and one on or after m_Datumig gives
        /// empty. Example: window Mar 1 to Mar 31, entry Jan 10, kezddat Feb 5 gives Mar 1.
        /// </summary>
        private String KezdDatIntervallumban(DateTime kezddat, string formatstr)
        {
            string Ertek = string.Empty;

            if (m_DolgAlkAdat.dolg_alk_belep < m_Datumtol
                && m_DolgAlkAdat.dolg_alk_belep != null)
            {
                if (kezddat < m_Datumtol)
                {
                    Ertek = m_Datumtol.Value.ToString(formatstr);
                }
                else if (kezddat < m_Datumig)
                {
                    Ertek = kezddat.ToString(formatstr);
                }
            }
            else if (kezddat < m_DolgAlkAdat.dolg_alk_belep
                && m_DolgAlkAdat.dolg_alk_belep != null)
            {
                Ertek = m_DolgAlkAdat.dolg_alk_belep.Value.ToString(formatstr);
            }
            else
            {
                // Reached when the entry date is missing or not before the window and kezddat is
                // not before it; kezddat is not capped at m_Datumig here.
                Ertek = kezddat.ToString(formatstr);
            }

            return Ertek;
        }

        /// <summary>
        /// m_Datumtol and m_Datumig are cast to DateTime, so both must be set before calling.
        /// </summary>
        private string KedvezIgStr(List<Int16> kkodok, string formatstr)
        {
            string Ertek = string.Empty;

            List<Kedvez> Kedvezmenyek = dbclient.DolgozoKedvezmenyesFoglalkoztatasIdoszakban
                (m_DolgKod, (DateTime)m_Datumtol, (DateTime)m_Datumig, kkodok);
            if (Kedvezmenyek != null &&
                Kedvezmenyek.Count > 0)
            {
                DateTime? MaxVegDat = null;

                foreach (Kedvez Ked in Kedvezmenyek)
                {
                    if (MaxVegDat == null || Ked.kedvez_vegdat > MaxVegDat)
                        MaxVegDat = Ked.kedvez_vegdat;
                    if (Ked.kedvez_vegdat == null)
                        MaxVegDat = DateTime.MaxValue;
                }
                Ertek = VegDatIntervallumban(MaxVegDat, formatstr);
            }

            return Ertek;
        }

        private string KedvezTolStr(List<Int16> kkodok, string formatstr)
        {
            string Ertek = string.Empty;

            List<Kedvez> Kedvezmenyek = dbclient.DolgozoKedvezmenyesFoglalkoztatasIdoszakban
                (m_DolgKod, (DateTime)m_Datumtol, (DateTime)m_Datumig, kkodok);
            if (Kedvezmenyek != null &&
                Kedvezmenyek.Count > 0)
            {
                // MaxValue as the seed means any record's start lowers it; with no records the
                // method returns empty before this is used.
                DateTime MinKezdDat = DateTime.MaxValue;

                foreach (Kedvez Ked in Kedvezmenyek)
                {
                    if (Ked.kedvez_kezddat < MinKezdDat)
                        MinKezdDat = Ked.kedvez_kezddat;
                }
                Ertek = KezdDatIntervallumban(MinKezdDat, formatstr);
            }
            
            return Ertek;
        }

        /// <summary>
        /// Type codes other than "C", "D" and "N", or a null object, give empty. A non-string under
        /// "C" or a non-DateTime under "D" also yields empty.
        /// </summary>
        private string ObjToString(object oc, BValt valt)
        {
            string tartalom = string.Empty;

            if (oc != null)
            {
                if (valt.valt_tipus == "C")
                {
                    tartalom = oc as string;
                }
                else if (valt.valt_tipus == "D")
                {
                    DateTime? oc_dt = oc as DateTime?;
                    if (!string.IsNullOrWhiteSpace(valt.valt_formatum))
                    {
                        tartalom = oc_dt == null ? "" : oc_dt.Value.ToString(valt.valt_formatum);
                    }
                    else
                    {
                        // Without an explicit valt_formatum, m_Apehfelad equal to 1 selects the
                        // compact yyyyMMdd form; otherwise dots separate the parts.
                        if (this.m_Apehfelad == 1)
                        {
                            tartalom = oc_dt == null ? "" : oc_dt.Value.ToString("yyyyMMdd");
                        }
                        else
                        {
                            tartalom = oc_dt == null ? "" : oc_dt.Value.ToString("yyyy.MM.dd");
                        }
                    }
                }
                else if (valt.valt_tipus == "N")
                {
                    IConvertible oc_i = oc as IConvertible;
                    double? oc_i_d;
                    if (oc_i != null)
                    {
                        oc_i_d = oc_i.ToDouble(null);
                    }
                    else
                    {
                        oc_i_d = 0;
                    }
                    if (!string.IsNullOrWhiteSpace(valt.valt_formatum))
                    {
                        tartalom = oc_i_d == null ? "" : ((double)oc_i_d).ToString(valt.valt_formatum);
                    }
                    else
                    {
                        tartalom = oc_i_d == null ? "" : ((double)oc_i_d).ToString("#0");
                    }
                }

            }

            return tartalom;
        }

        /// <summary>
        /// Counts whole years, then whole months, then days by stepping forward from toldat until
        /// passing igdat. Example: 2020.01.15 to 2021.03.20 gives 1 year and 2 months to
        /// 2021.03.15, then 5 days plus 1, so "1 év 2 hónap 6 nap". Zero years or months are
        /// omitted, but days are always shown.
        /// </summary>
        private string KetDatumKoztElteltIdoSzovegesen(DateTime toldat, DateTime igdat)
        {
            string eredStr = string.Empty;
            int evek;      // minden lefutáskor nullázódnak 
            int hoanapok;
            int anapok;

            int i = 1;
            while (true)
            {
                if (toldat.AddYears(i) > igdat)
                {
                    evek = i - 1;
                    break;
                }
                i++;
            }
            i = 1;
            while (true)
            {
                DateTime datum1 = toldat.AddYears(evek);

                if (datum1.AddMonths(i) > igdat)
                {
                    hoanapok = i - 1;
                    break;
                }
                i++;
            }
            i = 1;
            while (true)
            {
                DateTime datum1 = toldat.AddYears(evek);
                datum1 = datum1.AddMonths(hoanapok);

                if (datum1.AddDays(i) > igdat)
                {
                    anapok = i - 1;
                    break;
                }
                i++;
            }

            // Adding one day counts both end days. Equal dates give "0 nap", and an igdat before
            // toldat gives "1 nap".
            if (toldat != igdat)
            {
                anapok++;
            }

            eredStr = (evek == 0 ? "" : evek.ToString("#0") + " év ") +
                      (hoanapok == 0 ? "" : hoanapok.ToString("#0") + " hónap ") +
                      anapok.ToString("#0") + " nap";

            return eredStr;
        }

        /// <summary>
        /// Returns 0 when the file is missing, malformed or has no matching node. If Convert fails
        /// partway, the value read before the failure is kept.
        /// </summary>
        private Int16 GetNavAtadasElso()
        {
            Int16 retnav2 = 0;

            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps the loader from fetching any DTD or external entity the
                // file references.
                doc.XmlResolver = null;
                doc.Load(prgvar.AbsPath() + prgvar.naploinfnavxmlfile);
                if (doc != null)
                {
                    XmlNode nd_param = doc.SelectSingleNode("param");
                    if (nd_param != null)
                    {
                        XmlNodeList nv_param = nd_param.ChildNodes;

                        foreach (XmlNode rec in nv_param)
                        {
                            // The name is lowercased, so "NAV" also matches; if several such
                            // elements exist, the last one wins.
                            switch (rec.Name.ToLower())
                            {
                                case "nav":
                                    retnav2 = Convert.ToInt16(rec.InnerText);
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            return retnav2;
        }
        #endregion
    }
}
