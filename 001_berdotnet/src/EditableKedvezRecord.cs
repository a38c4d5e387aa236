/*
 * Wraps a Kedvez record and its extra-data object, parsed from kedvez_egyeb, as a bindable,
 * editable row with validation. Record-level properties write into m_Record, while the start-card
 * properties write into m_kedvezegyeb and set its KellStart flag. BeginEdit copies both,
 * CancelEdit restores them and EndEdit drops the copies. BeginEdit does not set the edit flag, so
 * validation messages appear only after InEditMode is set through its property. The date checks
 * combine the record's own start and end dates, an overlap lookup through dbclient keyed by
 * dolg_kod and kedvez_azon, and the year range of the chosen type in prgvar.KedvezTipusok.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    public class EditableKedvezRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// Live record shared with the caller that passed it in; setters mutate it in place.
        /// </summary>
        Kedvez m_Record;
        Kedvez m_Cache;
        bool m_UjKedvez;
        /// <summary>
        /// Extra data; its setters change only this object and never rewrite the kedvez_egyeb text
        /// in m_Record.
        /// </summary>
        kedvezmenyegyebtipus m_kedvezegyeb;
        kedvezmenyegyebtipus m_kedvezegyebCache;
        bool m_InEditMode = false;

        berdataprovider dbclient = null;

        /// <summary>
        /// Type codes for which StartAdat is true; 04 is an ordinary decimal literal equal to 4, so
        /// the array holds nine codes.
        /// </summary>
        short[] m_startosok = new short[] { 04, 100, 101, 102, 103, 104, 105, 106, 107 };

        /// <summary>
        /// New record for employee DolgKod: it starts today with no end date, type 0 and both flags
        /// at 0. Type 0 fails KedvezTipus validation until a type is chosen.
        /// </summary>
        public EditableKedvezRecord(berdataprovider DBClient,int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new Kedvez();
            m_Record.dolg_kod = DolgKod;
            m_Record.kedvez_kezddat = DateTime.Today;
            m_Record.kedvez_tipus = 0;
            m_Record.kerelem = 0;
            m_Record.cspotlek_igaz = 0;
            m_InEditMode = false;
            m_UjKedvez = true;
            m_kedvezegyeb = new kedvezmenyegyebtipus();
        }

        /// <summary>
        /// Existing record with UjKedvez false; the extra data is parsed once from kedvez_egyeb, so
        /// later changes to that text are not seen through KedvezEgyeb.
        /// </summary>
        public EditableKedvezRecord(berdataprovider DBClient, Kedvez kedvez)
        {
            dbclient = DBClient;
            m_Record = kedvez;
            m_InEditMode = false;
            m_UjKedvez = false;
            m_kedvezegyeb = dbclient.KedvezmenyEgyebAdatXmlbol(m_Record.kedvez_egyeb);

        }

        /// <summary>
        /// Raising the three validated names along with the flag makes bindings re-read them, which
        /// re-runs validation whose result depends on this flag.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("KedvezTipus");
                FirePropertyChanged("KedvezKezddat");
                FirePropertyChanged("KedvezVegdat");
            }
        }

        public Kedvez Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Re-evaluated on each enumeration against the current prgvar values. Evig 0 means no
        /// upper year; otherwise the rule is Evtol &lt;= start year &lt;= Evig. For a period
        /// starting in 2021, a type with Evtol 2019 and Evig 0 is listed, while one with Evig 2020
        /// is not.
        /// </summary>
        public static IEnumerable<KedvezKodTablaClass> KedvezmenyTipusok
        {
            get { return prgvar.KedvezTipusok.Where(cs => (cs.Evig == 0 || cs.Evig >= prgvar.Aktidoszak.idoszak_kezdete.Year) && cs.Evtol <= prgvar.Aktidoszak.idoszak_kezdete.Year); }
        }

        /// <summary>
        /// Recomputed on each read; KedvezTipus raises it whenever the type changes.
        /// </summary>
        public bool StartAdat
        {
            get { return Array.IndexOf(m_startosok, m_Record.kedvez_tipus) >= 0; }
        }

        public kedvezmenyegyebtipus KedvezEgyeb
        {
            get { return m_kedvezegyeb; }
        }

        /// <summary>
        /// True for type codes 23 to 26 inclusive; KedvezTipus raises it whenever the type changes.
        /// </summary>
        public bool KellKerelemBeker
        {
            get { return (m_Record.kedvez_tipus == 23 || m_Record.kedvez_tipus == 24 || m_Record.kedvez_tipus == 25 || m_Record.kedvez_tipus == 26); }
        }

        public bool UjKedvez
        {
            get { return m_UjKedvez; }
            set
            {
                if (m_UjKedvez == value)
                    return;
                m_UjKedvez = value;
                FirePropertyChanged("UjKedvez");
            }

        }

        /// <summary>
        /// Each setter here returns early on an equal value, so writing back the same value raises
        /// nothing.
        /// </summary>
        public DateTime KedvezKezddat
        {
            get { return m_Record.kedvez_kezddat; }
            set
            {
                if (m_Record.kedvez_kezddat == value)
                    return;
                m_Record.kedvez_kezddat = value; FirePropertyChanged("KedvezKezddat");
            }
        }

        public DateTime? KedvezVegdat
        {
            get { return m_Record.kedvez_vegdat; }
            set
            {
                if (m_Record.kedvez_vegdat == value)
                    return;
                m_Record.kedvez_vegdat = value; FirePropertyChanged("KedvezVegdat");
            }
        }

        /// <summary>
        /// Changing the type also raises every property derived from it, plus both dates, because
        /// their validation depends on the type's year range.
        /// </summary>
        public short KedvezTipus
        {
            get { return m_Record.kedvez_tipus; }
            set
            {
                if (m_Record.kedvez_tipus == value)
                    return;
                m_Record.kedvez_tipus = value;
                FirePropertyChanged("KedvezTipus");
                FirePropertyChanged("KedvezTipusNev");
                FirePropertyChanged("StartAdat");
                FirePropertyChanged("KedvezKezddat");
                FirePropertyChanged("KedvezVegdat");
                FirePropertyChanged("KellKerelemBeker");
            }
        }

        /// <summary>
        /// Linear search of prgvar.KedvezTipusok for the first entry whose Kod equals the type. The
        /// short is compared with a nullable int, so an entry with a null Kod never matches.
        /// Returns an empty string when nothing matches, for example for the initial type 0 unless
        /// the table has an entry coded 0.
        /// </summary>
        public string KedvezTipusNev
        {
            get
            {
                string msg = "";
                foreach (KedvezKodTablaClass kt in prgvar.KedvezTipusok)
                {
                    int? val = kt.Kod;
                    if (m_Record.kedvez_tipus == val)
                    {
                        msg = kt.Nev;
                        break;
                    }
                }
                return msg;

            }
        }

        /// <summary>
        /// Writes into the start-card part of the extra data and sets KellStart; BeginEdit copies
        /// that flag, so CancelEdit restores it as well.
        /// </summary>
        public string StartKartyaszam
        {
            get { return m_kedvezegyeb.StartKartyaAdat.Kartyaszam; }
            set
            {
                if (m_kedvezegyeb.StartKartyaAdat.Kartyaszam == value)
                    return;
                m_kedvezegyeb.StartKartyaAdat.Kartyaszam = value; m_kedvezegyeb.KellStart = true; FirePropertyChanged("Kartyaszam");
            }
        }

        /// <summary>
        /// Stored as a short, and only 1 reads as true. The guard returns only when the stored
        /// value already equals the target 1 or 0, so a stored 2 with false assigned is rewritten
        /// to 0.
        /// </summary>
        public bool Diplomas
        {
            get { return m_kedvezegyeb.StartKartyaAdat.Diplomas == 1; }
            set
            {
                if ((value == true && m_kedvezegyeb.StartKartyaAdat.Diplomas == 1) || (value == false && m_kedvezegyeb.StartKartyaAdat.Diplomas == 0))
                    return;
                m_kedvezegyeb.StartKartyaAdat.Diplomas = (value == true ? (short)1 : (short)0); m_kedvezegyeb.KellStart = true; FirePropertyChanged("Diplomas");
            }
        }

        /// <summary>
        /// Same short-backed flag pattern as Diplomas, applied to the record's kerelem field.
        /// </summary>
        public bool Kerelem
        {
            get { return m_Record.kerelem==1; }
            set
            {
                if ((value == true && m_Record.kerelem == 1) || (value == false && m_Record.kerelem == 0))
                    return;
                m_Record.kerelem = (value == true ? (short)1 : (short)0); FirePropertyChanged("Kerelem");
            }
        }


        public bool CsaladiPotlekIgazolas
        {
            get { return m_Record.cspotlek_igaz == 1; }
            set
            {
                if ((value == true && m_Record.cspotlek_igaz == 1) || (value == false && m_Record.cspotlek_igaz == 0))
                    return;
                m_Record.cspotlek_igaz = (value == true ? (short)1 : (short)0); FirePropertyChanged("CsaladiPotlekIgazolas");
            }
        }

        public DateTime? DiplomaDatum
        {
            get { return m_kedvezegyeb.StartKartyaAdat.DiplomaDatuma; }
            set
            {
                if (m_kedvezegyeb.StartKartyaAdat.DiplomaDatuma == value)
                    return;
                m_kedvezegyeb.StartKartyaAdat.DiplomaDatuma = value; m_kedvezegyeb.KellStart = true; FirePropertyChanged("DiplomaDatum");
            }
        }

        /// <summary>
        /// There is no re-entry guard, so each call replaces the snapshot with the current values,
        /// and m_InEditMode is left unchanged. The start-card object is copied into new instances
        /// because the setters mutate it in place. KellStart is copied too, so a cancel restores
        /// the flag as it was before the edit.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Kedvez()
            {
                dolg_kod = m_Record.dolg_kod,
                kedvez_azon = m_Record.kedvez_azon,
                kedvez_tipus = m_Record.kedvez_tipus,
                kedvez_kezddat = m_Record.kedvez_kezddat,
                kedvez_vegdat = m_Record.kedvez_vegdat,
                kedvez_egyeb = m_Record.kedvez_egyeb,
                kerelem = m_Record.kerelem,
                cspotlek_igaz = m_Record.cspotlek_igaz
            };
            m_kedvezegyebCache = new kedvezmenyegyebtipus()
            {
                KellStart = m_kedvezegyeb.KellStart,
                StartKartyaAdat = new startkartyaadattipus()
                {
                    Kartyaszam = m_kedvezegyeb.StartKartyaAdat.Kartyaszam,
                    DiplomaDatuma = m_kedvezegyeb.StartKartyaAdat.DiplomaDatuma,
                    Diplomas = m_kedvezegyeb.StartKartyaAdat.Diplomas
                }
            };
        }
        /// <summary>
        /// Restore requires a preceding BeginEdit. The snapshot's values are copied back into the
        /// record, then every bound property is re-raised.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.kedvez_azon = m_Cache.kedvez_azon;
            m_Record.kedvez_tipus = m_Cache.kedvez_tipus;
            m_Record.kedvez_kezddat = m_Cache.kedvez_kezddat;
            m_Record.kedvez_vegdat = m_Cache.kedvez_vegdat;
            m_Record.kedvez_egyeb = m_Cache.kedvez_egyeb;
            m_Record.kerelem = m_Cache.kerelem;
            m_Record.cspotlek_igaz = m_Cache.cspotlek_igaz;
            m_Cache = null;
            // Swaps in the snapshot object, so KedvezEgyeb afterwards returns a different instance
            // from the one read before the cancel.
            m_kedvezegyeb = m_kedvezegyebCache;
            m_kedvezegyebCache = null;
            m_InEditMode = false;
            FirePropertyChanged("KedvezKezddat");
            FirePropertyChanged("KedvezVegdat");
            FirePropertyChanged("KedvezTipus");
            FirePropertyChanged("KedvezTipusNev");
            FirePropertyChanged("DiplomaDatum");
            FirePropertyChanged("Diplomas");
            FirePropertyChanged("Kartyaszam");
            FirePropertyChanged("StartAdat");
            FirePropertyChanged("Kerelem");
            FirePropertyChanged("CsaladiPotlekIgazolas");
            FirePropertyChanged("KellKerelemBeker");
        }
        /// <summary>
        /// Commits by dropping the snapshots, since the edits already live in m_Record and
        /// m_kedvezegyeb.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_kedvezegyebCache = null;
            m_InEditMode = false;
        }

        /// <summary>
        /// IDataErrorInfo lookup used by bindings; null means the property is valid.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Requires all three messages to be empty; outside edit mode every lookup returns null, so
        /// this is true.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("KedvezKezddat")) && string.IsNullOrEmpty(IsValid("KedvezVegdat")) && string.IsNullOrEmpty(IsValid("KedvezTipus"));
        }

        /// <summary>
        /// Returns null for unknown names or outside edit mode. Within a date case the checks run
        /// one after another without else, so a later failure overwrites an earlier message. For
        /// example, if the end date is before the start and the start also hits the overlap lookup,
        /// the overlap message is returned.
        /// </summary>
        string IsValid(string propertyName)
        {
            string msg = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "KedvezKezddat":
                        if (KedvezKezddat==null)
                            msg = "A kedvezményes foglalkoztatás kezdetét kötelező kitölteni!";
                        else
                        {
                            if (KedvezVegdat!=null && KedvezVegdat<KedvezKezddat)
                                msg = "A kedvezményes foglalkoztatás kezdete nem lehet későbbi, mint a kedvezményes foglalkoztatás vége!";
                            // Runs on every validation read of the start date and passes
                            // kedvez_azon along with dolg_kod.
                            if (dbclient.KedvezIntben(m_Record.dolg_kod, m_Record.kedvez_azon,KedvezKezddat))
                                msg = "A foglalkoztatás kezdete beleesik egy másik kedvezményes foglalkoztatás időszakba!";
                            // Type 0 means no type is chosen, and a code missing from the table
                            // yields null, so both skip the year check. With Evtol 2020 and Evig
                            // 2022, a start in 2019 or 2023 fails, and a 0 in either bound leaves
                            // that side open.
                            if (KedvezTipus!=0)
                            {
                                var kedvIN = prgvar.KedvezTipusok.Where(k => k.Kod == KedvezTipus).FirstOrDefault();
                                if (kedvIN!=null)
                                {
                                    if (kedvIN.Evig != 0 && kedvIN.Evig < KedvezKezddat.Year)
                                        msg = "Ez a kedvezmény ilyen dátummal nem rendelhető a dolgozóhoz!";
                                    if (kedvIN.Evtol != 0 && kedvIN.Evtol > KedvezKezddat.Year)
                                        msg = "Ez a kedvezmény ilyen dátummal nem rendelhető a dolgozóhoz!";
                                }
                            }
                        }
                        break;
                    case "KedvezVegdat":
                        // InEditMode is always true here and KedvezKezddat is never null, so
                        // whenever an end date exists the ordering check runs. The overlap
                        // and year checks below then run as well.
                        if (KedvezVegdat!=null && InEditMode && KedvezKezddat != null)
                        {
                            if (KedvezVegdat < KedvezKezddat)
                                msg = "A kedvezményes foglalkoztatás vége nem lehet korábbi, mint a kedvezményes foglalkoztatás kezdete!";
                        }
                        // Applies the same overlap lookup and year-range checks to the end date,
                        // after the null test that guards the casts; with no end date, none of
                        // this runs.
                        if (KedvezVegdat != null)
                        {
                            if (dbclient.KedvezIntben(m_Record.dolg_kod, m_Record.kedvez_azon, (DateTime)KedvezVegdat))
                                msg = "A kedvezményes foglalkoztatás vége beleesik egy másik kedvezményes foglalkoztatás időszakba!";
                            if (KedvezTipus != 0)
                            {
                                var kedvIN = prgvar.KedvezTipusok.Where(k => k.Kod == KedvezTipus).FirstOrDefault();
                                if (kedvIN != null)
                                {
                                    if (kedvIN.Evig != 0 && kedvIN.Evig < ((DateTime)KedvezVegdat).Year)
                                        msg = "Ez a kedvezmény ilyen dátummal nem rendelhető a dolgozóhoz!";
                                    if (kedvIN.Evtol != 0 && kedvIN.Evtol > ((DateTime)KedvezVegdat).Year)
                                        msg = "Ez a kedvezmény ilyen dátummal nem rendelhető a dolgozóhoz!";
                                }
                            }
                        }

                        break;
                    case "KedvezTipus":
                        // 0 is the value set by the new-record constructor, so a fresh record
                        // fails here until a type is picked.
                        if (KedvezTipus==0)
                            msg = "A kedvezményes foglalkoztatás típusát kötelező kiválasztani!";
                        break;
                }
            }
            return msg;
        }

        /// <summary>
        /// Always null; errors are reported per property only.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
    }
}
