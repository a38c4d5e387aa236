/*
 * Wraps one SzamfejtSegedAdat employment record for a single year and month as a bindable view
 * model. It exposes three per-day record collections, fixed slot accessors for days one to
 * thirty-one, and totals for the month. The constructor sets the month range and employment id on
 * a BerKifejezesParameter and reads two day counts from berdataprovider once; every other total is
 * recomputed on each read, either from the collections or by a call into m_BerPar. Because the
 * totals are plain getters, a caller that edits day records must call Napfrissit, EfoglNapfrissit
 * or KeretesOsszNapfrissit so bound views re-read them. Replacing a whole collection raises change
 * events for its slot properties.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Data;
using System.Xml.XPath;
using System.Xml.Linq;
using BerKifejezesKiertekelo;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Derives from ModelBase, which supplies FirePropertyChanged and the virtual BeginEdit,
    /// CancelEdit and EndEdit overridden at the end. It also lists IEditableObject, so a WPF
    /// DataGrid bound to it calls those three methods around row edits. Apart from Kivalasztott and
    /// the three collection setters, nothing here raises change events by itself; the three refresh
    /// methods do that for every computed value.
    /// </summary>
    public class EditableDolgalkHaviIdoAdat : ModelBase, System.ComponentModel.IEditableObject
    {
        /// <summary>
        /// The employment record passed to the constructor. Every identity and text property below
        /// reads straight through it on each access, so it must be non-null for them and for the
        /// constructor itself.
        /// </summary>
        private SzamfejtSegedAdat m_Record;
        /// <summary>
        /// Per-day records for the normal calendar, read by the NapNRecord slots and by day totals
        /// such as MunkaNapok and LedolgOra. An element's position in the list is its slot: index 0
        /// backs Nap1Record.
        /// </summary>
        private ObservableCollection<EditableIdoadatRecord> m_Naptars;
        /// <summary>
        /// Per-day records for the Keretes view. Only the KeretesNapNRecord slots read this list;
        /// the Keretes totals come from m_BerPar instead.
        /// </summary>
        private ObservableCollection<EditableKeretesIdoadatRecord> m_KeretesNaptars;
        /// <summary>
        /// Per-day records that feed OsszNap, OsszOra and the other Ossz totals, which filter them
        /// on EfoglNap and Torolt.
        /// </summary>
        private ObservableCollection<EditableEfoglalkRecord> m_EfoglalkNaptars;
        /// <summary>
        /// Data access object passed in. The constructor uses it to build m_BerPar and to read the
        /// two counts stored in the _tobbi fields.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>
        /// Selection flag for the UI. It is changed only through Kivalasztott, so every real change
        /// raises an event.
        /// </summary>
        bool m_Kivalasztott = false;

        /// <summary>
        /// Year and month given to the constructor. There they are passed, with the record's ids,
        /// to the two berdataprovider counts.
        /// </summary>
        int m_Ev = 0;
        int m_Honap = 0;
        /// <summary>
        /// Counts read once in the constructor from berdataprovider. OsszNapEv and OsszNapHonap add
        /// them to the live count of m_EfoglalkNaptars. They are never re-read, so a database
        /// change made elsewhere shows only in a newly built object.
        /// </summary>
        double m_OsszNapEv_tobbi = 0;
        double m_OsszNapHonap_tobbi = 0;
        /// <summary>
        /// Parameter object that every Keretes-side property delegates to. It carries the
        /// employment id and the month range set in the constructor.
        /// </summary>
        BerKifejezesParameter m_BerPar = null;


        /// <summary>
        /// The order of steps matters here. m_Record is assigned before m_BerPar.DolgAlkId is set,
        /// because DolgAlkId reads m_Record; a null dolgalk throws at that point. The three
        /// collections start empty rather than null, so every slot property returns null and every
        /// total returns zero until a caller supplies records.
        /// </summary>
        public EditableDolgalkHaviIdoAdat(berdataprovider DBClient, SzamfejtSegedAdat dolgalk, int ev, int honap)
        {
            m_Record = dolgalk;
            dbclient = DBClient;
            m_Ev = ev;
            m_Honap = honap;
            m_Naptars = new ObservableCollection<EditableIdoadatRecord>();
            m_KeretesNaptars = new ObservableCollection<EditableKeretesIdoadatRecord>();
            m_EfoglalkNaptars = new ObservableCollection<EditableEfoglalkRecord>();
            // m_BerPar is created from the same dbclient and filled in field by field below;
            // KepletTipus is set to 1 as given.
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_BerPar.KepletTipus = 1;
            m_BerPar.DolgAlkId = DolgAlkId;
            // The range covers the whole month. For honap 4, a 30-day month, Datumtol is day 1 and
            // Datumig is day 30. The last day comes from DateTime.DaysInMonth, so honap 2 in a
            // leap year ends on day 29. A honap outside 1 to 12 makes DateTime throw
            // ArgumentOutOfRangeException.
            m_BerPar.Datumtol = new DateTime(ev, honap, 1);
            m_BerPar.Datumig = new DateTime(ev, honap, DateTime.DaysInMonth(ev, honap));
            // Both counts use the record's DolgKod and DolgAlkID together with m_Ev and m_Honap.
            // The results are kept as doubles in the _tobbi fields for the lifetime of this
            // object.
            m_OsszNapEv_tobbi = dbclient.CountEfoglalkTobbiEvben(dolgalk.DolgKod, dolgalk.DolgAlkID, m_Ev, m_Honap);
            m_OsszNapHonap_tobbi = dbclient.CountEfoglalkTobbiHoban(dolgalk.DolgKod, dolgalk.DolgAlkID, m_Ev, m_Honap);
        }

        #region public properties

        public bool Kivalasztott
        {
            get { return m_Kivalasztott; }
            set
            {
                // Returning early on an equal value keeps bindings from getting an event when
                // nothing changed.
                if (m_Kivalasztott == value) return;
                m_Kivalasztott = value;
                FirePropertyChanged("Kivalasztott");
            }
        }

        /// <summary>
        /// Tells bindings to re-read every total computed from m_Naptars. These totals are getters
        /// that recount on each read, so after a day record's TenyFajta or Tenyora is edited the
        /// displayed numbers stay stale until this is called. A new total derived from m_Naptars
        /// needs its name added to this list.
        /// </summary>
        public void Napfrissit()
        {
            FirePropertyChanged("LedolgOra");
            FirePropertyChanged("MunkaNapok");
            FirePropertyChanged("PihenoNapok");
            FirePropertyChanged("MunkaszunetiNapok");
            FirePropertyChanged("SzabadNapok");
            FirePropertyChanged("SzabadsagNapokNormal");
            FirePropertyChanged("SzabadsagNapok");
            FirePropertyChanged("KiesoNapok");
            FirePropertyChanged("FizetettTavolletNapok");
            FirePropertyChanged("NemDolgozikNapok");
            FirePropertyChanged("IskolaNapok");
            FirePropertyChanged("IskolaSzunetNapok");
            FirePropertyChanged("GyakorlatUnnepNapok");

            // KikuldetesNapok, KikuldetesOra and VanKikuldetes all read TenyFajta code 11, and the
            // HomeOffice trio reads code 12, so each trio is raised together.
            FirePropertyChanged("KikuldetesNapok");
            FirePropertyChanged("KikuldetesOra");
            FirePropertyChanged("VanKikuldetes");
            FirePropertyChanged("HomeOfficeNapok");
            FirePropertyChanged("HomeOfficeOra");
            FirePropertyChanged("VanHomeOffice");
        }

        /// <summary>
        /// Raises change events for the totals read from m_EfoglalkNaptars. OsszNapEv and
        /// OsszNapHonap are included because they recount the collection on each read, even though
        /// their _tobbi parts never change.
        /// </summary>
        public void EfoglNapfrissit()
        {
            FirePropertyChanged("OsszNap");
            FirePropertyChanged("OsszNetto");
            FirePropertyChanged("OsszOra");
            FirePropertyChanged("OsszKozteher");
            FirePropertyChanged("OsszNemetBer");
            FirePropertyChanged("OsszPotlek");
            FirePropertyChanged("OsszNapEv");
            FirePropertyChanged("OsszNapHonap");

        }

        /// <summary>
        /// Refreshes the Keretes totals, all of which delegate to m_BerPar or, for
        /// TervTenyKulonbseg and OrakTenyAdatokSzerint, combine such calls.
        /// </summary>
        public void KeretesOsszNapfrissit()
        {
            // IdoAdatValtozoUrit is called on m_BerPar before any event is raised. That way every
            // getter that a binding re-reads in response to these events queries m_BerPar after
            // the call. Moving it after the notifications would let the bindings read values from
            // before it.
            m_BerPar.IdoAdatValtozoUrit();
            FirePropertyChanged("PihenoNapTerv");
            FirePropertyChanged("Tervora");
            FirePropertyChanged("Elteres");
            FirePropertyChanged("PihenoNapTeny");
            FirePropertyChanged("SzabadsagOraTeny");
            FirePropertyChanged("BetegSzabadsagOraTeny");
            FirePropertyChanged("KiesoIdoOraTenyMunkanapon");
            FirePropertyChanged("FiztavOraTeny");
            FirePropertyChanged("Tenyora");
            FirePropertyChanged("KeretesOrak");
            FirePropertyChanged("KeretenfeluliOrak");
            FirePropertyChanged("TervTenyKulonbseg");
            FirePropertyChanged("Potlekora");
            FirePropertyChanged("Tulora100");
            FirePropertyChanged("Tulora50");
            FirePropertyChanged("Tulmunka");
            FirePropertyChanged("Allasido");
            FirePropertyChanged("Allasido0");
            FirePropertyChanged("AllasidoEgy");
            FirePropertyChanged("Hianyzas");
            // OrakTenyAdatokSzerint is a sum of several properties raised above, so it is raised
            // with them and its display follows a change in any part.
            FirePropertyChanged("OrakTenyAdatokSzerint");
            FirePropertyChanged("LedolgozhatoOrak");
            FirePropertyChanged("KKikuldetesNap");
            FirePropertyChanged("KKikuldetesOra");
            FirePropertyChanged("VanKKikuldetes");
            FirePropertyChanged("KHomeOfficeNap");
            FirePropertyChanged("KHomeOfficeOra");
            FirePropertyChanged("VanKHomeOffice");
        }

        /// <summary>
        /// Replacing the collection raises events for the collection and for all 62 slot
        /// properties, because each NapNRecord and VanNapNRecord reads the new list. Equality is by
        /// reference: assigning the same instance raises nothing, and adding or editing items
        /// inside the collection never passes through this setter. Day totals such as MunkaNapok
        /// are raised by Napfrissit, not here.
        /// </summary>
        public ObservableCollection<EditableIdoadatRecord> Naptars
        {
            get { return m_Naptars; }
            set
            {
                if (m_Naptars == value) return;
                m_Naptars = value;
                FirePropertyChanged("Naptars");
                FirePropertyChanged("Nap1Record");
                FirePropertyChanged("Nap2Record");
                FirePropertyChanged("Nap3Record");
                FirePropertyChanged("Nap4Record");
                FirePropertyChanged("Nap5Record");
                FirePropertyChanged("Nap6Record");
                FirePropertyChanged("Nap7Record");
                FirePropertyChanged("Nap8Record");
                FirePropertyChanged("Nap9Record");
                FirePropertyChanged("Nap10Record");
                FirePropertyChanged("Nap11Record");
                FirePropertyChanged("Nap12Record");
                FirePropertyChanged("Nap13Record");
                FirePropertyChanged("Nap14Record");
                FirePropertyChanged("Nap15Record");
                FirePropertyChanged("Nap16Record");
                FirePropertyChanged("Nap17Record");
                FirePropertyChanged("Nap18Record");
                FirePropertyChanged("Nap19Record");
                FirePropertyChanged("Nap20Record");
                FirePropertyChanged("Nap21Record");
                FirePropertyChanged("Nap22Record");
                FirePropertyChanged("Nap23Record");
                FirePropertyChanged("Nap24Record");
                FirePropertyChanged("Nap25Record");
                FirePropertyChanged("Nap26Record");
                FirePropertyChanged("Nap27Record");
                FirePropertyChanged("Nap28Record");
                FirePropertyChanged("Nap29Record");
                FirePropertyChanged("Nap30Record");
                FirePropertyChanged("Nap31Record");

                // The Van flags are computed from the slot records, so they are raised after them.
                FirePropertyChanged("VanNap1Record");
                FirePropertyChanged("VanNap2Record");
                FirePropertyChanged("VanNap3Record");
                FirePropertyChanged("VanNap4Record");
                FirePropertyChanged("VanNap5Record");
                FirePropertyChanged("VanNap6Record");
                FirePropertyChanged("VanNap7Record");
                FirePropertyChanged("VanNap8Record");
                FirePropertyChanged("VanNap9Record");
                FirePropertyChanged("VanNap10Record");
                FirePropertyChanged("VanNap11Record");
                FirePropertyChanged("VanNap12Record");
                FirePropertyChanged("VanNap13Record");
                FirePropertyChanged("VanNap14Record");
                FirePropertyChanged("VanNap15Record");
                FirePropertyChanged("VanNap16Record");
                FirePropertyChanged("VanNap17Record");
                FirePropertyChanged("VanNap18Record");
                FirePropertyChanged("VanNap19Record");
                FirePropertyChanged("VanNap20Record");
                FirePropertyChanged("VanNap21Record");
                FirePropertyChanged("VanNap22Record");
                FirePropertyChanged("VanNap23Record");
                FirePropertyChanged("VanNap24Record");
                FirePropertyChanged("VanNap25Record");
                FirePropertyChanged("VanNap26Record");
                FirePropertyChanged("VanNap27Record");
                FirePropertyChanged("VanNap28Record");
                FirePropertyChanged("VanNap29Record");
                FirePropertyChanged("VanNap30Record");
                FirePropertyChanged("VanNap31Record");

            }
        }

        /// <summary>
        /// Same pattern as Naptars, for m_EfoglalkNaptars: one event for the collection and one for
        /// each of its 62 slot properties. The Ossz totals are raised separately by
        /// EfoglNapfrissit.
        /// </summary>
        public ObservableCollection<EditableEfoglalkRecord> EfoglalkNaptars
        {
            get { return m_EfoglalkNaptars; }
            set
            {
                if (m_EfoglalkNaptars == value) return;
                m_EfoglalkNaptars = value;
                FirePropertyChanged("EfoglalkNaptars");

                FirePropertyChanged("EfoglalkNap1Record");
                FirePropertyChanged("EfoglalkNap2Record");
                FirePropertyChanged("EfoglalkNap3Record");
                FirePropertyChanged("EfoglalkNap4Record");
                FirePropertyChanged("EfoglalkNap5Record");
                FirePropertyChanged("EfoglalkNap6Record");
                FirePropertyChanged("EfoglalkNap7Record");
                FirePropertyChanged("EfoglalkNap8Record");
                FirePropertyChanged("EfoglalkNap9Record");
                FirePropertyChanged("EfoglalkNap10Record");
                FirePropertyChanged("EfoglalkNap11Record");
                FirePropertyChanged("EfoglalkNap12Record");
                FirePropertyChanged("EfoglalkNap13Record");
                FirePropertyChanged("EfoglalkNap14Record");
                FirePropertyChanged("EfoglalkNap15Record");
                FirePropertyChanged("EfoglalkNap16Record");
                FirePropertyChanged("EfoglalkNap17Record");
                FirePropertyChanged("EfoglalkNap18Record");
                FirePropertyChanged("EfoglalkNap19Record");
                FirePropertyChanged("EfoglalkNap20Record");
                FirePropertyChanged("EfoglalkNap21Record");
                FirePropertyChanged("EfoglalkNap22Record");
                FirePropertyChanged("EfoglalkNap23Record");
                FirePropertyChanged("EfoglalkNap24Record");
                FirePropertyChanged("EfoglalkNap25Record");
                FirePropertyChanged("EfoglalkNap26Record");
                FirePropertyChanged("EfoglalkNap27Record");
                FirePropertyChanged("EfoglalkNap28Record");
                FirePropertyChanged("EfoglalkNap29Record");
                FirePropertyChanged("EfoglalkNap30Record");
                FirePropertyChanged("EfoglalkNap31Record");

                FirePropertyChanged("VanEfoglalkNap1Record");
                FirePropertyChanged("VanEfoglalkNap2Record");
                FirePropertyChanged("VanEfoglalkNap3Record");
                FirePropertyChanged("VanEfoglalkNap4Record");
                FirePropertyChanged("VanEfoglalkNap5Record");
                FirePropertyChanged("VanEfoglalkNap6Record");
                FirePropertyChanged("VanEfoglalkNap7Record");
                FirePropertyChanged("VanEfoglalkNap8Record");
                FirePropertyChanged("VanEfoglalkNap9Record");
                FirePropertyChanged("VanEfoglalkNap10Record");
                FirePropertyChanged("VanEfoglalkNap11Record");
                FirePropertyChanged("VanEfoglalkNap12Record");
                FirePropertyChanged("VanEfoglalkNap13Record");
                FirePropertyChanged("VanEfoglalkNap14Record");
                FirePropertyChanged("VanEfoglalkNap15Record");
                FirePropertyChanged("VanEfoglalkNap16Record");
                FirePropertyChanged("VanEfoglalkNap17Record");
                FirePropertyChanged("VanEfoglalkNap18Record");
                FirePropertyChanged("VanEfoglalkNap19Record");
                FirePropertyChanged("VanEfoglalkNap20Record");
                FirePropertyChanged("VanEfoglalkNap21Record");
                FirePropertyChanged("VanEfoglalkNap22Record");
                FirePropertyChanged("VanEfoglalkNap23Record");
                FirePropertyChanged("VanEfoglalkNap24Record");
                FirePropertyChanged("VanEfoglalkNap25Record");
                FirePropertyChanged("VanEfoglalkNap26Record");
                FirePropertyChanged("VanEfoglalkNap27Record");
                FirePropertyChanged("VanEfoglalkNap28Record");
                FirePropertyChanged("VanEfoglalkNap29Record");
                FirePropertyChanged("VanEfoglalkNap30Record");
                FirePropertyChanged("VanEfoglalkNap31Record");

            }
        }

        /// <summary>
        /// Same pattern for the Keretes collection. Its totals come from m_BerPar and are raised by
        /// KeretesOsszNapfrissit, not by this setter.
        /// </summary>
        public ObservableCollection<EditableKeretesIdoadatRecord> KeretesNaptars
        {
            get { return m_KeretesNaptars; }
            set
            {
                if (m_KeretesNaptars == value) return;
                m_KeretesNaptars = value;
                FirePropertyChanged("KeretesNaptars");
                FirePropertyChanged("KeretesNap1Record");
                FirePropertyChanged("KeretesNap2Record");
                FirePropertyChanged("KeretesNap3Record");
                FirePropertyChanged("KeretesNap4Record");
                FirePropertyChanged("KeretesNap5Record");
                FirePropertyChanged("KeretesNap6Record");
                FirePropertyChanged("KeretesNap7Record");
                FirePropertyChanged("KeretesNap8Record");
                FirePropertyChanged("KeretesNap9Record");
                FirePropertyChanged("KeretesNap10Record");
                FirePropertyChanged("KeretesNap11Record");
                FirePropertyChanged("KeretesNap12Record");
                FirePropertyChanged("KeretesNap13Record");
                FirePropertyChanged("KeretesNap14Record");
                FirePropertyChanged("KeretesNap15Record");
                FirePropertyChanged("KeretesNap16Record");
                FirePropertyChanged("KeretesNap17Record");
                FirePropertyChanged("KeretesNap18Record");
                FirePropertyChanged("KeretesNap19Record");
                FirePropertyChanged("KeretesNap20Record");
                FirePropertyChanged("KeretesNap21Record");
                FirePropertyChanged("KeretesNap22Record");
                FirePropertyChanged("KeretesNap23Record");
                FirePropertyChanged("KeretesNap24Record");
                FirePropertyChanged("KeretesNap25Record");
                FirePropertyChanged("KeretesNap26Record");
                FirePropertyChanged("KeretesNap27Record");
                FirePropertyChanged("KeretesNap28Record");
                FirePropertyChanged("KeretesNap29Record");
                FirePropertyChanged("KeretesNap30Record");
                FirePropertyChanged("KeretesNap31Record");
                FirePropertyChanged("VanKeretesNap1Record");
                FirePropertyChanged("VanKeretesNap2Record");
                FirePropertyChanged("VanKeretesNap3Record");
                FirePropertyChanged("VanKeretesNap4Record");
                FirePropertyChanged("VanKeretesNap5Record");
                FirePropertyChanged("VanKeretesNap6Record");
                FirePropertyChanged("VanKeretesNap7Record");
                FirePropertyChanged("VanKeretesNap8Record");
                FirePropertyChanged("VanKeretesNap9Record");
                FirePropertyChanged("VanKeretesNap10Record");
                FirePropertyChanged("VanKeretesNap11Record");
                FirePropertyChanged("VanKeretesNap12Record");
                FirePropertyChanged("VanKeretesNap13Record");
                FirePropertyChanged("VanKeretesNap14Record");
                FirePropertyChanged("VanKeretesNap15Record");
                FirePropertyChanged("VanKeretesNap16Record");
                FirePropertyChanged("VanKeretesNap17Record");
                FirePropertyChanged("VanKeretesNap18Record");
                FirePropertyChanged("VanKeretesNap19Record");
                FirePropertyChanged("VanKeretesNap20Record");
                FirePropertyChanged("VanKeretesNap21Record");
                FirePropertyChanged("VanKeretesNap22Record");
                FirePropertyChanged("VanKeretesNap23Record");
                FirePropertyChanged("VanKeretesNap24Record");
                FirePropertyChanged("VanKeretesNap25Record");
                FirePropertyChanged("VanKeretesNap26Record");
                FirePropertyChanged("VanKeretesNap27Record");
                FirePropertyChanged("VanKeretesNap28Record");
                FirePropertyChanged("VanKeretesNap29Record");
                FirePropertyChanged("VanKeretesNap30Record");
                FirePropertyChanged("VanKeretesNap31Record");

            }
        }

        /// <summary>
        /// Each VanKeretesNapNRecord is true when the matching slot holds a record. With 30
        /// records, VanKeretesNap31Record is false and the other thirty are true.
        /// </summary>
        public bool VanKeretesNap1Record
        {
            get { return KeretesNap1Record != null; }
        }

        public bool VanKeretesNap2Record
        {
            get { return KeretesNap2Record != null; }
        }

        public bool VanKeretesNap3Record
        {
            get { return KeretesNap3Record != null; }
        }

        public bool VanKeretesNap4Record
        {
            get { return KeretesNap4Record != null; }
        }

        public bool VanKeretesNap5Record
        {
            get { return KeretesNap5Record != null; }
        }

        public bool VanKeretesNap6Record
        {
            get { return KeretesNap6Record != null; }
        }

        public bool VanKeretesNap7Record
        {
            get { return KeretesNap7Record != null; }
        }

        public bool VanKeretesNap8Record
        {
            get { return KeretesNap8Record != null; }
        }

        public bool VanKeretesNap9Record
        {
            get { return KeretesNap9Record != null; }
        }

        public bool VanKeretesNap10Record
        {
            get { return KeretesNap10Record != null; }
        }

        public bool VanKeretesNap11Record
        {
            get { return KeretesNap11Record != null; }
        }

        public bool VanKeretesNap12Record
        {
            get { return KeretesNap12Record != null; }
        }

        public bool VanKeretesNap13Record
        {
            get { return KeretesNap13Record != null; }
        }

        public bool VanKeretesNap14Record
        {
            get { return KeretesNap14Record != null; }
        }

        public bool VanKeretesNap15Record
        {
            get { return KeretesNap15Record != null; }
        }

        public bool VanKeretesNap16Record
        {
            get { return KeretesNap16Record != null; }
        }

        public bool VanKeretesNap17Record
        {
            get { return KeretesNap17Record != null; }
        }

        public bool VanKeretesNap18Record
        {
            get { return KeretesNap18Record != null; }
        }

        public bool VanKeretesNap19Record
        {
            get { return KeretesNap19Record != null; }
        }

        public bool VanKeretesNap20Record
        {
            get { return KeretesNap20Record != null; }
        }

        public bool VanKeretesNap21Record
        {
            get { return KeretesNap21Record != null; }
        }

        public bool VanKeretesNap22Record
        {
            get { return KeretesNap22Record != null; }
        }

        public bool VanKeretesNap23Record
        {
            get { return KeretesNap23Record != null; }
        }

        public bool VanKeretesNap24Record
        {
            get { return KeretesNap24Record != null; }
        }

        public bool VanKeretesNap25Record
        {
            get { return KeretesNap25Record != null; }
        }

        public bool VanKeretesNap26Record
        {
            get { return KeretesNap26Record != null; }
        }

        public bool VanKeretesNap27Record
        {
            get { return KeretesNap27Record != null; }
        }

        public bool VanKeretesNap28Record
        {
            get { return KeretesNap28Record != null; }
        }

        public bool VanKeretesNap29Record
        {
            get { return KeretesNap29Record != null; }
        }

        public bool VanKeretesNap30Record
        {
            get { return KeretesNap30Record != null; }
        }

        public bool VanKeretesNap31Record
        {
            get { return KeretesNap31Record != null; }
        }

        /// <summary>
        /// Slot N returns element N-1. It returns null when the collection is null or has N-1 or
        /// fewer elements. Positions are taken as they stand in the list: nothing here checks a
        /// record's own day against the slot number.
        /// </summary>
        public EditableKeretesIdoadatRecord KeretesNap1Record
        {
            get {if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 0) return m_KeretesNaptars[0];else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap2Record
        {
            get {if (m_KeretesNaptars != null){if (m_KeretesNaptars.Count > 1) return m_KeretesNaptars[1]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap3Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 2) return m_KeretesNaptars[2]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap4Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 3) return m_KeretesNaptars[3]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap5Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 4) return m_KeretesNaptars[4]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap6Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 5) return m_KeretesNaptars[5]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap7Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 6) return m_KeretesNaptars[6]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap8Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 7) return m_KeretesNaptars[7]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap9Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 8) return m_KeretesNaptars[8]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap10Record
        {
            get {if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 9) return m_KeretesNaptars[9]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap11Record
        {
            get {if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 10) return m_KeretesNaptars[10]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap12Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 11) return m_KeretesNaptars[11]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap13Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 12) return m_KeretesNaptars[12]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap14Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 13) return m_KeretesNaptars[13]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap15Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 14) return m_KeretesNaptars[14]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap16Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 15) return m_KeretesNaptars[15]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap17Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 16) return m_KeretesNaptars[16]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap18Record
        {
            get {if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 17) return m_KeretesNaptars[17]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap19Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 18) return m_KeretesNaptars[18]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap20Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 19) return m_KeretesNaptars[19]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap21Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 20) return m_KeretesNaptars[20]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap22Record
        {
            get {if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 21) return m_KeretesNaptars[21]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap23Record
        {
            get {if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 22) return m_KeretesNaptars[22]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap24Record
        {
            get { if (m_KeretesNaptars != null){if (m_KeretesNaptars.Count > 23) return m_KeretesNaptars[23]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap25Record
        {
            get { if (m_KeretesNaptars != null){if (m_KeretesNaptars.Count > 24) return m_KeretesNaptars[24]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap26Record
        {
            get {if (m_KeretesNaptars != null){if (m_KeretesNaptars.Count > 25) return m_KeretesNaptars[25]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap27Record
        {
            get { if (m_KeretesNaptars != null){if (m_KeretesNaptars.Count > 26) return m_KeretesNaptars[26]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap28Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 27) return m_KeretesNaptars[27]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap29Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 28) return m_KeretesNaptars[28]; else return null;}else return null; }
        }
        public EditableKeretesIdoadatRecord KeretesNap30Record
        {
            get {if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 29) return m_KeretesNaptars[29]; else return null;}else return null; }
        }
        /// <summary>
        /// Slot 31 is the last one. An element beyond index 30 has no slot property and can be
        /// reached only through KeretesNaptars.
        /// </summary>
        public EditableKeretesIdoadatRecord KeretesNap31Record
        {
            get { if (m_KeretesNaptars != null){ if (m_KeretesNaptars.Count > 30) return m_KeretesNaptars[30]; else return null; }else return null; }
        }




        /// <summary>
        /// VanNapNRecord works like VanKeretesNapNRecord, but for m_Naptars. For a 28-element list,
        /// VanNap29Record through VanNap31Record are false.
        /// </summary>
        public bool VanNap1Record
        {
            get { return Nap1Record != null; }
        }

        public bool VanNap2Record
        {
            get { return Nap2Record != null; }
        }

        public bool VanNap3Record
        {
            get { return Nap3Record != null; }
        }

        public bool VanNap4Record
        {
            get { return Nap4Record != null; }
        }

        public bool VanNap5Record
        {
            get { return Nap5Record != null; }
        }

        public bool VanNap6Record
        {
            get { return Nap6Record != null; }
        }

        public bool VanNap7Record
        {
            get { return Nap7Record != null; }
        }

        public bool VanNap8Record
        {
            get { return Nap8Record != null; }
        }

        public bool VanNap9Record
        {
            get { return Nap9Record != null; }
        }

        public bool VanNap10Record
        {
            get { return Nap10Record != null; }
        }

        public bool VanNap11Record
        {
            get { return Nap11Record != null; }
        }

        public bool VanNap12Record
        {
            get { return Nap12Record != null; }
        }

        public bool VanNap13Record
        {
            get { return Nap13Record != null; }
        }

        public bool VanNap14Record
        {
            get { return Nap14Record != null; }
        }

        public bool VanNap15Record
        {
            get { return Nap15Record != null; }
        }

        public bool VanNap16Record
        {
            get { return Nap16Record != null; }
        }

        public bool VanNap17Record
        {
            get { return Nap17Record != null; }
        }

        public bool VanNap18Record
        {
            get { return Nap18Record != null; }
        }

        public bool VanNap19Record
        {
            get { return Nap19Record != null; }
        }

        public bool VanNap20Record
        {
            get { return Nap20Record != null; }
        }

        public bool VanNap21Record
        {
            get { return Nap21Record != null; }
        }

        public bool VanNap22Record
        {
            get { return Nap22Record != null; }
        }

        public bool VanNap23Record
        {
            get { return Nap23Record != null; }
        }

        public bool VanNap24Record
        {
            get { return Nap24Record != null; }
        }

        public bool VanNap25Record
        {
            get { return Nap25Record != null; }
        }

        public bool VanNap26Record
        {
            get { return Nap26Record != null; }
        }

        public bool VanNap27Record
        {
            get { return Nap27Record != null; }
        }

        public bool VanNap28Record
        {
            get { return Nap28Record != null; }
        }

        public bool VanNap29Record
        {
            get { return Nap29Record != null; }
        }

        public bool VanNap30Record
        {
            get { return Nap30Record != null; }
        }

        public bool VanNap31Record
        {
            get { return Nap31Record != null; }
        }



        /// <summary>
        /// Nap1Record through Nap31Record index m_Naptars the same way: slot N is element N-1, or
        /// null when the list is null or shorter.
        /// </summary>
        public EditableIdoadatRecord Nap1Record
        {
            get { 
                    if (m_Naptars != null)
                        { 
                            if ( m_Naptars.Count > 0) return m_Naptars[0];else return null;
                        }
                    else return null;
                }
        }
        public EditableIdoadatRecord Nap2Record
        {
            get { if (m_Naptars != null)
                { if(m_Naptars.Count > 1) return m_Naptars[1]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap3Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 2) return m_Naptars[2]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap4Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 3) return m_Naptars[3]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap5Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 4) return m_Naptars[4]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap6Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 5) return m_Naptars[5]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap7Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 6) return m_Naptars[6]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap8Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 7) return m_Naptars[7]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap9Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 8) return m_Naptars[8]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap10Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 9) return m_Naptars[9]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap11Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 10) return m_Naptars[10]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap12Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 11) return m_Naptars[11]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap13Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 12) return m_Naptars[12]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap14Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 13) return m_Naptars[13]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap15Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 14) return m_Naptars[14]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap16Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 15) return m_Naptars[15]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap17Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 16) return m_Naptars[16]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap18Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 17) return m_Naptars[17]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap19Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 18) return m_Naptars[18]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap20Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 19) return m_Naptars[19]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap21Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 20) return m_Naptars[20]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap22Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 21) return m_Naptars[21]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap23Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 22) return m_Naptars[22]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap24Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 23) return m_Naptars[23]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap25Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 24) return m_Naptars[24]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap26Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 25) return m_Naptars[25]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap27Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 26) return m_Naptars[26]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap28Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 27) return m_Naptars[27]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap29Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 28) return m_Naptars[28]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap30Record
        {
            get {if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 29) return m_Naptars[29]; else return null;
                }
                else return null;
            }
        }
        public EditableIdoadatRecord Nap31Record
        {
            get { if (m_Naptars != null)
                {
                    if (m_Naptars.Count > 30) return m_Naptars[30]; else return null;
                }
                else return null;
            }
        }




        /// <summary>
        /// VanEfoglalkNapNRecord is true when the matching EfoglalkNapNRecord slot holds a record,
        /// whatever that record's EfoglNap or Torolt value is.
        /// </summary>
        public bool VanEfoglalkNap1Record
        {
            get { return EfoglalkNap1Record != null; }
        }

        public bool VanEfoglalkNap2Record
        {
            get { return EfoglalkNap2Record != null; }
        }

        public bool VanEfoglalkNap3Record
        {
            get { return EfoglalkNap3Record != null; }
        }

        public bool VanEfoglalkNap4Record
        {
            get { return EfoglalkNap4Record != null; }
        }

        public bool VanEfoglalkNap5Record
        {
            get { return EfoglalkNap5Record != null; }
        }

        public bool VanEfoglalkNap6Record
        {
            get { return EfoglalkNap6Record != null; }
        }

        public bool VanEfoglalkNap7Record
        {
            get { return EfoglalkNap7Record != null; }
        }

        public bool VanEfoglalkNap8Record
        {
            get { return EfoglalkNap8Record != null; }
        }

        public bool VanEfoglalkNap9Record
        {
            get { return EfoglalkNap9Record != null; }
        }

        public bool VanEfoglalkNap10Record
        {
            get { return EfoglalkNap10Record != null; }
        }

        public bool VanEfoglalkNap11Record
        {
            get { return EfoglalkNap11Record != null; }
        }

        public bool VanEfoglalkNap12Record
        {
            get { return EfoglalkNap12Record != null; }
        }

        public bool VanEfoglalkNap13Record
        {
            get { return EfoglalkNap13Record != null; }
        }

        public bool VanEfoglalkNap14Record
        {
            get { return EfoglalkNap14Record != null; }
        }

        public bool VanEfoglalkNap15Record
        {
            get { return EfoglalkNap15Record != null; }
        }

        public bool VanEfoglalkNap16Record
        {
            get { return EfoglalkNap16Record != null; }
        }

        public bool VanEfoglalkNap17Record
        {
            get { return EfoglalkNap17Record != null; }
        }

        public bool VanEfoglalkNap18Record
        {
            get { return EfoglalkNap18Record != null; }
        }

        public bool VanEfoglalkNap19Record
        {
            get { return EfoglalkNap19Record != null; }
        }

        public bool VanEfoglalkNap20Record
        {
            get { return EfoglalkNap20Record != null; }
        }

        public bool VanEfoglalkNap21Record
        {
            get { return EfoglalkNap21Record != null; }
        }

        public bool VanEfoglalkNap22Record
        {
            get { return EfoglalkNap22Record != null; }
        }

        public bool VanEfoglalkNap23Record
        {
            get { return EfoglalkNap23Record != null; }
        }

        public bool VanEfoglalkNap24Record
        {
            get { return EfoglalkNap24Record != null; }
        }

        public bool VanEfoglalkNap25Record
        {
            get { return EfoglalkNap25Record != null; }
        }

        public bool VanEfoglalkNap26Record
        {
            get { return EfoglalkNap26Record != null; }
        }

        public bool VanEfoglalkNap27Record
        {
            get { return EfoglalkNap27Record != null; }
        }

        public bool VanEfoglalkNap28Record
        {
            get { return EfoglalkNap28Record != null; }
        }

        public bool VanEfoglalkNap29Record
        {
            get { return EfoglalkNap29Record != null; }
        }

        public bool VanEfoglalkNap30Record
        {
            get { return EfoglalkNap30Record != null; }
        }

        public bool VanEfoglalkNap31Record
        {
            get { return EfoglalkNap31Record != null; }
        }



        /// <summary>
        /// Slot N of m_EfoglalkNaptars sits at index N-1; a null collection or one with fewer than
        /// N elements gives null. These slots return records regardless of EfoglNap and Torolt,
        /// unlike the Ossz totals, which filter on both.
        /// </summary>
        public EditableEfoglalkRecord EfoglalkNap1Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 0) return m_EfoglalkNaptars[0]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap2Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 1) return m_EfoglalkNaptars[1]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap3Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 2) return m_EfoglalkNaptars[2]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap4Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 3) return m_EfoglalkNaptars[3]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap5Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 4) return m_EfoglalkNaptars[4]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap6Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 5) return m_EfoglalkNaptars[5]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap7Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 6) return m_EfoglalkNaptars[6]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap8Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 7) return m_EfoglalkNaptars[7]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap9Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 8) return m_EfoglalkNaptars[8]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap10Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 9) return m_EfoglalkNaptars[9]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap11Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 10) return m_EfoglalkNaptars[10]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap12Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 11) return m_EfoglalkNaptars[11]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap13Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 12) return m_EfoglalkNaptars[12]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap14Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 13) return m_EfoglalkNaptars[13]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap15Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 14) return m_EfoglalkNaptars[14]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap16Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 15) return m_EfoglalkNaptars[15]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap17Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 16) return m_EfoglalkNaptars[16]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap18Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 17) return m_EfoglalkNaptars[17]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap19Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 18) return m_EfoglalkNaptars[18]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap20Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 19) return m_EfoglalkNaptars[19]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap21Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 20) return m_EfoglalkNaptars[20]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap22Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 21) return m_EfoglalkNaptars[21]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap23Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 22) return m_EfoglalkNaptars[22]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap24Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 23) return m_EfoglalkNaptars[23]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap25Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 24) return m_EfoglalkNaptars[24]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap26Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 25) return m_EfoglalkNaptars[25]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap27Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 26) return m_EfoglalkNaptars[26]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap28Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 27) return m_EfoglalkNaptars[27]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap29Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 28) return m_EfoglalkNaptars[28]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap30Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 29) return m_EfoglalkNaptars[29]; else return null;
                }
                else return null;
            }
        }
        public EditableEfoglalkRecord EfoglalkNap31Record
        {
            get
            {
                if (m_EfoglalkNaptars != null)
                {
                    if (m_EfoglalkNaptars.Count > 30) return m_EfoglalkNaptars[30]; else return null;
                }
                else return null;
            }
        }


        /// <summary>
        /// Returns the same record instance that was passed to the constructor.
        /// </summary>
        public SzamfejtSegedAdat Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Identity properties read m_Record on each call, so they follow later changes made to
        /// that object.
        /// </summary>
        public int DolgKod
        {
            get { return m_Record.DolgKod; }
        }

        /// <summary>
        /// The constructor copies this value into m_BerPar.DolgAlkId only once. A later change to
        /// the record's DolgAlkID is seen here but does not reach m_BerPar.
        /// </summary>
        public int DolgAlkId
        {
            get { return m_Record.DolgAlkID; }
        }


        public string Adoszam
        {
            get { return m_Record.Adoszam; }
        }

        /// <summary>
        /// A missing SzervKod becomes 0, so a stored 0 cannot be told apart from no value.
        /// </summary>
        public int SzervKod
        {
            get { return m_Record.SzervKod.HasValue?m_Record.SzervKod.Value:0; }
        }

        public string AlkAzon
        {
            get { return m_Record.AlkAzon; }
        }

        public string AlkMegnev
        {
            get { return m_Record.AlkMegnev; }
        }

        public string DolgozoNev
        {
            get { return m_Record.DolgNev; }
        }

        /// <summary>
        /// Joins the entry and exit dates, each formatted as yyyy.MM.dd, with " - " between them.
        /// The dots in the format are literal. A missing date leaves its side empty: with only an
        /// entry date the text ends in " - ", and with neither date it is just " - ".
        /// </summary>
        public string BelepKilepSzoveg
        {
            get { return (m_Record.BelepDat.HasValue ? m_Record.BelepDat.Value.ToString("yyyy.MM.dd") : "") + " - " +
                         (m_Record.KilepDat.HasValue ? m_Record.KilepDat.Value.ToString("yyyy.MM.dd") : ""); }
        }

        /// <summary>
        /// The raw short value. IsKeretesIdoAdat and IsNormalIdoAdat interpret it by comparing it
        /// to keretestipus.keretes.
        /// </summary>
        public short Keretes
        {
            get { return m_Record.Keretes; }
        }

        /// <summary>
        /// True when Keretes equals keretestipus.keretes; the enum is cast to int for the
        /// comparison.
        /// </summary>
        public bool IsKeretesIdoAdat
        {
            get { return m_Record.Keretes == (int)keretestipus.keretes; }
        }

        /// <summary>
        /// True for any non-empty EgyszeruJelleg; null and empty both count as absent.
        /// </summary>
        public bool IsEgyszerusitettIdoAdat
        {
            get { return !string.IsNullOrEmpty(m_Record.EgyszeruJelleg); }
        }

        /// <summary>
        /// True only when neither flag above holds. A non-empty EgyszeruJelleg is checked first,
        /// then a Keretes value. A record can be both simplified and Keretes, so those two flags
        /// are not exclusive, but this one is false whenever either of them is true.
        /// </summary>
        public bool IsNormalIdoAdat
        {
            get
            {
                if (!string.IsNullOrEmpty(m_Record.EgyszeruJelleg))
                {
                    return false;
                }
                else
                    if (m_Record.Keretes==(int)keretestipus.keretes)
                {
                    return false;
                }
                else return true;
            }
        }

        /// <summary>
        /// The colour brushes are read from prgvar on each access rather than stored here, so a
        /// change to the shared values shows the next time a binding reads them. This class raises
        /// no change event for them.
        /// </summary>
        public SolidColorBrush MunkanapSzin
        {
            get { return prgvar.MunkanapSzin; }
        }

        public SolidColorBrush PihenonapSzin
        {
            get { return prgvar.PihenonapSzin; }
        }

        public SolidColorBrush MunkaszunetinapSzin
        {
            get { return prgvar.MunkaszunetinapSzin; }
        }

        public SolidColorBrush SzabadnapSzin
        {
            get { return prgvar.SzabadnapSzin; }
        }

        public SolidColorBrush SzabadsagSzin
        {
            get { return prgvar.SzabadsagSzin; }
        }

        public SolidColorBrush KiesoidoSzin
        {
            get { return prgvar.KiesoidoSzin; }
        }

        public SolidColorBrush FizetettTavolletSzin
        {
            get { return prgvar.FizetettTavolletSzin; }
        }

        /// <summary>
        /// Reads prgvar.NemdolgozikSzin, whose casing differs from this property's name.
        /// </summary>
        public SolidColorBrush NemDolgozikSzin
        {
            get { return prgvar.NemdolgozikSzin; }
        }

        public SolidColorBrush IskolaSzin
        {
            get { return prgvar.IskolaSzin; }
        }

        public SolidColorBrush IskolaSzunetSzin
        {
            get { return prgvar.IskolaSzunetSzin; }
        }

        public SolidColorBrush GyakorlatUnnepSzin
        {
            get { return prgvar.GyakorlatUnnepSzin; }
        }

        public SolidColorBrush KikuldetesSzin
        {
            get { return prgvar.KikuldetesSzin; }
        }

        public SolidColorBrush HomeOfficeSzin
        {
            get { return prgvar.HomeOfficeSzin; }
        }

        /// <summary>
        /// Sums Tenyora over records whose TenyFajta is 0, 11 or 12, the same set that MunkaNapok
        /// counts. Take 20 records of code 0 at 8 hours, 2 of code 11 at 8 hours and 1 of code 12
        /// at 6 hours: the result is 160 + 16 + 6 = 182. Cast only retypes the already typed
        /// collection, and an empty list sums to 0.
        /// </summary>
        public Decimal LedolgOra
        {
            get
            {
                // A null collection, possible only after the setter was given null, makes each
                // m_Naptars total return 0 or false instead of throwing.
                if (m_Naptars == null) return 0;
                else 
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                        Where(n => (n.TenyFajta == 0 || n.TenyFajta == 11 ||
                                    n.TenyFajta == 12)).Select(n=>n.Tenyora).Sum();
            }
        }

        /// <summary>
        /// Counts the same three TenyFajta codes as LedolgOra, so KikuldetesNapok plus
        /// HomeOfficeNapok never exceeds this value. In the example above it gives 23.
        /// </summary>
        public int MunkaNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                        Where(n => (n.TenyFajta == 0 || n.TenyFajta == 11 ||   
                                    n.TenyFajta == 12)).Count();
            }
        }

        /// <summary>
        /// Counts only code 11, a subset of MunkaNapok.
        /// </summary>
        public int KikuldetesNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                        Where(n => n.TenyFajta == 11).Count();
            }
        }

        /// <summary>
        /// Hours on code 11 days. A code 11 day with 0 Tenyora adds nothing here but still counts
        /// in KikuldetesNapok.
        /// </summary>
        public Decimal KikuldetesOra
        {
            get
            {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                        Where(n => n.TenyFajta == 11).Select(n => n.Tenyora).Sum();
            }
        }

        /// <summary>
        /// True when any record has code 11, the same answer as KikuldetesNapok &gt; 0; Napfrissit
        /// raises it together with that property.
        /// </summary>
        public bool VanKikuldetes
        {
            get
            {
                if (m_Naptars == null) return false;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 11).Count() > 0;
            }
        }

        /// <summary>
        /// Code 12 days; like code 11 days, they also count in MunkaNapok and LedolgOra.
        /// </summary>
        public int HomeOfficeNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                        Where(n => n.TenyFajta == 12).Count();
            }
        }

        /// <summary>
        /// Hours on code 12 days, which are also part of LedolgOra.
        /// </summary>
        public Decimal HomeOfficeOra
        {
            get
            {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                        Where(n => n.TenyFajta == 12).Select(n => n.Tenyora).Sum();
            }
        }

        /// <summary>
        /// Returns the same answer as HomeOfficeNapok &gt; 0 by filtering and counting the whole
        /// list again.
        /// </summary>
        public bool VanHomeOffice
        {
            get
            {
                if (m_Naptars == null) return false;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 12).Count() > 0;
            }
        }

        /// <summary>
        /// This counter and each one after it test a single TenyFajta value: 1 here, then 3, 2, 4,
        /// 5, 6, 7, 8, 9 and 10. A record whose code is in none of the tested sets adds to no day
        /// total.
        /// </summary>
        public int PihenoNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                        Where(n=>n.TenyFajta == 1).Count();
            }
        }

        public int MunkaszunetiNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 3).Count();
            }
        }

        public int SzabadNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 2).Count();
            }
        }

        /// <summary>
        /// Counts code 4 records except those whose TenySzabtipKod is "04". The string comparison
        /// is ordinal, and a record with a null code is counted. With five code 4 days, one of them
        /// carrying "04", this gives 4.
        /// </summary>
        public int SzabadsagNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 4 && n.TenySzabtipKod != "04").Count();
            }
        }

        /// <summary>
        /// Counts every code 4 record regardless of TenySzabtipKod, so it is never smaller than
        /// SzabadsagNapok. In the example above it gives 5.
        /// </summary>
        public int SzabadsagNapokNormal
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 4).Count();
            }
        }

        public int FizetettTavolletNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 5).Count();
            }
        }

        /// <summary>
        /// Code 6 records are counted only here; they add nothing to MunkaNapok or LedolgOra.
        /// </summary>
        public int KiesoNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 6).Count();
            }
        }

        public int NemDolgozikNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 7).Count();
            }
        }

        public int IskolaNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 8).Count();
            }
        }

        public int IskolaSzunetNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 9).Count();
            }
        }

        public int GyakorlatUnnepNapok
        {
            get {
                if (m_Naptars == null) return 0;
                else
                    return m_Naptars.Cast<EditableIdoadatRecord>().
                       Where(n => n.TenyFajta == 10).Count();
            }
        }


        /// <summary>
        /// Counts m_EfoglalkNaptars records that have EfoglNap set and Torolt equal to 0; any other
        /// Torolt value is left out. The int count is widened to double.
        /// </summary>
        public double OsszNap
        {
            get {
                // The Efoglalk totals read m_EfoglalkNaptars without a null check. The constructor
                // supplies an empty collection, but after null is assigned through EfoglalkNaptars
                // these reads throw NullReferenceException.
                return m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap  && n.Torolt==0).Count();
            }
        }

        /// <summary>
        /// Sums the nullable Ora values over the same filter as OsszNap. Sum skips nulls, and
        /// DefaultIfEmpty(0) supplies a single zero when no record passes. The ?? 0 covers a null
        /// sum before the cast to double.
        /// </summary>
        public double OsszOra
        {
            get
            {
                return (double)(m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap && n.Torolt == 0).Select(n => n.Ora).DefaultIfEmpty(0).Sum() ?? 0);
            }
        }

        /// <summary>
        /// The net total uses the same EfoglNap and Torolt == 0 filter as OsszOra.
        /// </summary>
        public double OsszNetto
        {
            get
            {
                return (double)(m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap && n.Torolt == 0).Select(n => n.Netto).DefaultIfEmpty(0).Sum() ?? 0);
            }
        }

        /// <summary>
        /// Unlike the other totals, this one also includes records with Torolt equal to 2. With
        /// Kozteher 100 on a Torolt 0 record, 50 on a Torolt 2 record and 30 on a Torolt 1 record,
        /// the result is 150.
        /// </summary>
        public double OsszKozteher
        {
            get
            {
                return (double)(m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap && (n.Torolt == 0 || n.Torolt==2)).Select(n => n.Kozteher).DefaultIfEmpty(0).Sum() ?? 0);
            }
        }

        public double OsszNemetBer
        {
            get
            {
                return (double)(m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap && n.Torolt == 0).Select(n => n.NemetBer).DefaultIfEmpty(0).Sum() ?? 0);
            }
        }

        public double OsszPotlek
        {
            get
            {
                return (double)(m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap && n.Torolt == 0).Select(n => n.Potlek).DefaultIfEmpty(0).Sum() ?? 0);
            }
        }

        /// <summary>
        /// Adds the live count of included records to m_OsszNapEv_tobbi, read in the constructor.
        /// Three records with EfoglNap set and Torolt 0, plus a stored 12, give 15. Only the first
        /// part changes as the collection is edited.
        /// </summary>
        public double OsszNapEv
        {
            get
            {
                return m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap && n.Torolt == 0).Count()+m_OsszNapEv_tobbi;
            }
        }


        /// <summary>
        /// Same as OsszNapEv, but adds m_OsszNapHonap_tobbi instead.
        /// </summary>
        public double OsszNapHonap
        {
            get
            {
                return m_EfoglalkNaptars.Cast<EditableEfoglalkRecord>().
                       Where(n => n.EfoglNap && n.Torolt == 0).Count()+m_OsszNapHonap_tobbi;
            }
        }

        /// <summary>
        /// From here on, the Keretes totals delegate to m_BerPar, which carries the employment id
        /// and month range set in the constructor. Every read calls m_BerPar again, and
        /// KeretesOsszNapfrissit raises their events after calling IdoAdatValtozoUrit.
        /// </summary>
        public double PihenoNapTerv
        {
            get { return m_BerPar.GetPihenonapTerv(); }
        }

        /// <summary>
        /// The same GetTervorak call is the subtrahend in TervTenyKulonbseg.
        /// </summary>
        public double Tervora
        {
            get {
                return m_BerPar.GetTervorak();
            }
        }

        public double Elteres
        {
            get {
                return m_BerPar.GetElteresTorvenyesMunkaidoKerettol();
            }
        }

        public double PihenoNapTeny
        {
            get { return m_BerPar.GetPihenonapTeny(); 
        }
        }

        /// <summary>
        /// Adds four separate m_BerPar figures: GetKivettSzabadsagOra, the two Apa variants and
        /// GetKivettSzuloSzabadsagOra. With 16, 8, 0 and 8 hours the result is 32. The sum is also
        /// one addend of OrakTenyAdatokSzerint.
        /// </summary>
        public double SzabadsagOraTeny
        {
            get {
                return m_BerPar.GetKivettSzabadsagOra()
                    + m_BerPar.GetKivettApa1SzabadsagOra()
                    + m_BerPar.GetKivettApa2SzabadsagOra()
                    + m_BerPar.GetKivettSzuloSzabadsagOra();
            }
        }

        public double BetegSzabadsagOraTeny
        {
            get
            {
                return m_BerPar.GetKivettBetegSzabadsagOra();
            }
        }

        /// <summary>
        /// Returns GetKiesoidoOra. OrakTenyAdatokSzerint does not use this value; it builds its own
        /// term from GetKiesoidoNap.
        /// </summary>
        public double KiesoIdoOraTenyMunkanapon
        {
            get
            {
                return m_BerPar.GetKiesoidoOra();
            } 
        }

        /// <summary>
        /// FiztavOraTeny and BetegSzabadsagOraTeny both feed OrakTenyAdatokSzerint.
        /// </summary>
        public double FiztavOraTeny
        {
            get
            {
                return m_BerPar.GetFizetettTavolletOrak();
            }
        }

        /// <summary>
        /// Reads GetTenyorakRogzitett, the same call that TervTenyKulonbseg makes.
        /// </summary>
        public double Tenyora
        {
            get {
                return m_BerPar.GetTenyorakRogzitett();
            }
        }

        /// <summary>
        /// KeretesOrak is the first addend of OrakTenyAdatokSzerint.
        /// </summary>
        public double KeretesOrak
        {
            get {
                return m_BerPar.GetLedolgozottNormalOrak();
            }
        }

        public double KeretenfeluliOrak
        {
            get {
                return m_BerPar.GetKeretenFeluliOrak();
            }
        }


        /// <summary>
        /// The difference of the two calls behind Tenyora and Tervora. 170 recorded hours against
        /// 168 planned give 2; fewer recorded than planned hours give a negative value.
        /// </summary>
        public double TervTenyKulonbseg{
            get
            {
                return m_BerPar.GetTenyorakRogzitett()-
                        m_BerPar.GetTervorak();
            }
        }

        public double Potlekora
        {
            get {
                return m_BerPar.GetPotlekOra();
            }
        }

        public double Tulora100
        {
            get {
                return m_BerPar.GetTulora100();
            }
        }

        public double Tulora50
        {
            get {
                return m_BerPar.GetTulora50();
            }
        }

        public double Tulmunka
        {
            get {
                return m_BerPar.GetTulmunka();
            }
        }

        /// <summary>
        /// The three Allasido variants each come from their own m_BerPar call, and all three are
        /// added into OrakTenyAdatokSzerint.
        /// </summary>
        public double Allasido
        {
            get {
                return m_BerPar.GetAllasidoNormal();
            }
        }

        public double Allasido0
        {
            get {
                return m_BerPar.GetAllasido0();
            }
        }

        public double AllasidoEgy
        {
            get {
                return m_BerPar.GetAllasidoEgy();
            }
        }
        public double Hianyzas
        {
            get
            {
                return m_BerPar.GetHianyzasNormal();
            }
        }

        /// <summary>
        /// KKikuldetesNap and KKikuldetesOra come from m_BerPar. They are separate from
        /// KikuldetesNapok and KikuldetesOra, which count m_Naptars records of code 11, and the two
        /// pairs are refreshed by different methods.
        /// </summary>
        public double KKikuldetesNap
        {
            get
            {
                return m_BerPar.GetKikuldetesNap();
            }
        }

        /// <summary>
        /// Calls GetKikuldetesNap again instead of reading KKikuldetesNap; any positive value gives
        /// true.
        /// </summary>
        public bool VanKKikuldetes
        {
            get
            {
                return m_BerPar.GetKikuldetesNap() > 0;
            }
        }

        public double KKikuldetesOra
        {
            get
            {
                return m_BerPar.GetKikuldetesOra();
            }
        }

        /// <summary>
        /// Likewise separate from HomeOfficeNapok, which counts m_Naptars code 12 records and is
        /// raised by Napfrissit.
        /// </summary>
        public double KHomeOfficeNap
        {
            get
            {
                return m_BerPar.GetHomeOfficeNap();
            }
        }

        /// <summary>
        /// Same test as VanKKikuldetes, applied to GetHomeOfficeNap.
        /// </summary>
        public bool VanKHomeOffice
        {
            get
            {
                return m_BerPar.GetHomeOfficeNap() > 0;
            }
        }

        public double KHomeOfficeOra
        {
            get
            {
                return m_BerPar.GetHomeOfficeOra();
            }
        }

        /// <summary>
        /// Adds KeretesOrak, SzabadsagOraTeny, Allasido, Allasido0, AllasidoEgy, FiztavOraTeny and
        /// BetegSzabadsagOraTeny to a term built from GetKiesoidoNap and GetHetiMunkaIdoOra. That
        /// term multiplies first and then divides by 5: 2 days with a weekly figure of 40 give 2 *
        /// 40 / 5 = 16. Each read re-evaluates every part through m_BerPar.
        /// </summary>
        public double OrakTenyAdatokSzerint
        {
            get {
                return KeretesOrak + SzabadsagOraTeny + m_BerPar.GetKiesoidoNap()*m_BerPar.GetHetiMunkaIdoOra()/5+
                        Allasido + Allasido0 + AllasidoEgy + FiztavOraTeny + BetegSzabadsagOraTeny;
            }
        }

        /// <summary>
        /// Delegates to GetLedolgozhatoMunkaidoKeretesOrakHonapban.
        /// </summary>
        public double LedolgozhatoOrak
        {
            get {
                return m_BerPar.GetLedolgozhatoMunkaidoKeretesOrakHonapban();
            }
        }

        /// <summary>
        /// True only when AlkAzon equals "X" exactly. The string == is ordinal, so a null or
        /// differently cased value gives false. No change event is raised for it.
        /// </summary>
        public bool KellIskola
        {
            get
            {
                return m_Record.AlkAzon == "X";
            }
        }

        #endregion public properties

        #region IEditableObject

        /// <summary>
        /// All three IEditableObject overrides are empty. BeginEdit takes no snapshot, so
        /// CancelEdit restores nothing and edits made through the properties stay in effect;
        /// EndEdit has nothing to commit.
        /// </summary>
        public override void BeginEdit()
        {
        }

        public override void CancelEdit()
        {
        }

        public override void EndEdit()
        {
        }
        #endregion IEditableObject
    }
}
