/*
 * Wraps a KATAVall record and its parsed seat address (cimtipus) as a bindable, editable row with
 * validation. The constructor that takes an existing record parses its vall_szekhely text through
 * dbclient into m_szekhely. After that, the Vall* properties write straight into the record and
 * the Cim* properties write into m_szekhely, each raising change notifications. BeginEdit takes
 * copies of both, CancelEdit writes them back and EndEdit drops them, so BeginEdit must come
 * before either. Validation through the indexer and IsValid() checks only the name and tax number,
 * and reports messages only while m_InEditMode is set.
 */
using System.Windows;
using System.ComponentModel;
using Microsoft.Win32;

namespace berdotnet
{
    public class EditableKATAVallRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live record, shared with whoever passed it in: setters mutate it in place, so both
        /// the edits and a later CancelEdit's restore show in that caller's object.
        /// </summary>
        KATAVall m_Record;
        /// <summary>
        /// Field-by-field copy of m_Record taken by BeginEdit; null outside an edit.
        /// </summary>
        KATAVall m_Cache;
        bool m_UjVall;
        /// <summary>
        /// Address parsed from vall_szekhely; the Cim* setters change only this object and never
        /// rewrite the vall_szekhely text in m_Record.
        /// </summary>
        cimtipus m_szekhely;
        cimtipus m_szekhelyCache;
        bool m_VallKijelolt;
        /// <summary>
        /// Gates validation: IsValid(string) returns null for every property while this is false.
        /// </summary>
        bool m_InEditMode = false;

        /// <summary>
        /// Used for address parsing and formatting and for the tax-number lookup; SzekhelyCim calls
        /// it on every read.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>
        /// Blank record for a new entry: its string fields start empty rather than null and the
        /// address is an empty cimtipus. UjVall and VallKijelolt stay false until set.
        /// </summary>
        public EditableKATAVallRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new KATAVall() { vall_adoszam = string.Empty, vall_megj = string.Empty, vall_nev = string.Empty, vall_szekhely = string.Empty };
            m_szekhely = new cimtipus();
        }

        /// <summary>
        /// Wraps an existing record; the address text is parsed once here, so later changes to
        /// vall_szekhely are not reflected in Szekhely. kijelolt defaults to true.
        /// </summary>
        public EditableKATAVallRecord(berdataprovider DBClient, KATAVall vall, bool kijelolt = true)
        {
            dbclient = DBClient;
            m_Record = vall;
            m_szekhely = dbclient.CimXmlbol(m_Record.vall_szekhely);
            m_VallKijelolt = kijelolt;
        }

        /// <summary>
        /// BeginEdit and EndEdit set the field directly; only this setter raises an InEditMode
        /// notification.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public KATAVall Record
        {
            get { return m_Record; }
        }

        public cimtipus Szekhely
        {
            get { return m_szekhely; }
        }

        /// <summary>
        /// Marks a new record; only then does VallAdoszam validation ask dbclient whether the tax
        /// number already exists.
        /// </summary>
        public bool UjVall
        {
            get { return m_UjVall; }
            set
            {
                if (m_UjVall == value)
                    return;
                m_UjVall = value;
                FirePropertyChanged("UjVall");
            }

        }

        /// <summary>
        /// Each Vall* setter returns early on an equal value, so a binding writing back the same
        /// value raises nothing.
        /// </summary>
        public int VallId
        {
            get { return m_Record.vall_id; }
            set
            {
                if (m_Record.vall_id == value)
                    return;
                m_Record.vall_id = value; FirePropertyChanged("VallId");
            }
        }

        public string VallNev
        {
            get { return m_Record.vall_nev; }
            set
            {
                if (m_Record.vall_nev == value)
                    return;
                m_Record.vall_nev = value; FirePropertyChanged("VallNev");
            }
        }

        public string VallAdoszam
        {
            get { return m_Record.vall_adoszam; }
            set
            {
                if (m_Record.vall_adoszam == value)
                    return;
                m_Record.vall_adoszam = value; FirePropertyChanged("VallAdoszam");
            }
        }

        public string VallMegjegyzes
        {
            get { return m_Record.vall_megj; }
            set
            {
                if (m_Record.vall_megj == value)
                    return;
                m_Record.vall_megj = value; FirePropertyChanged("VallMegjegyzes");

            }
        }
        /// <summary>
        /// Recomputed on every read by formatting m_szekhely through dbclient. It has no setter, so
        /// each Cim* setter raises this name after its own to refresh the formatted text.
        /// </summary>
        public string SzekhelyCim
        {
            get { return dbclient.CimtipusToStringOrszaggal(m_szekhely); }
        }

        public bool VallKijelolt
        {
            get { return m_VallKijelolt; }
            set
            {
                if (m_VallKijelolt == value)
                    return;
                m_VallKijelolt = value;
                FirePropertyChanged("VallKijelolt");
            }
        }


        public string CimOrszag
        {
            get { return m_szekhely.Orszag; }
            set
            {
                if (m_szekhely.Orszag == value)
                    return;
                m_szekhely.Orszag = value;
                FirePropertyChanged("CimOrszag");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimIrszam
        {
            get { return m_szekhely.Irszam; }
            set
            {
                if (m_szekhely.Irszam == value)
                    return;
                m_szekhely.Irszam = value;
                FirePropertyChanged("CimIrszam");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimTelepules
        {
            get { return m_szekhely.Telepules; }
            set
            {
                if (m_szekhely.Telepules == value)
                    return;
                m_szekhely.Telepules = value;
                FirePropertyChanged("CimTelepules");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimKozterulet
        {
            get { return m_szekhely.Kozterulet; }
            set
            {
                if (m_szekhely.Kozterulet == value)
                    return;
                m_szekhely.Kozterulet = value;
                FirePropertyChanged("CimKozterulet");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimKozteruletJelleg
        {
            get { return m_szekhely.KozteruletJelleg; }
            set
            {
                if (m_szekhely.KozteruletJelleg == value)
                    return;
                m_szekhely.KozteruletJelleg = value;
                FirePropertyChanged("CimKozteruletJelleg");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimHazszam
        {
            get { return m_szekhely.Hazszam; }
            set
            {
                if (m_szekhely.Hazszam == value)
                    return;
                m_szekhely.Hazszam = value;
                FirePropertyChanged("CimHazszam");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimEpulet
        {
            get { return m_szekhely.Epulet; }
            set
            {
                if (m_szekhely.Epulet == value)
                    return;
                m_szekhely.Epulet = value;
                FirePropertyChanged("CimEpulet");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimLepcsohaz
        {
            get { return m_szekhely.Lepcsohaz; }
            set
            {
                if (m_szekhely.Lepcsohaz == value)
                    return;
                m_szekhely.Lepcsohaz = value;
                FirePropertyChanged("CimLepcsohaz");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimEmelet
        {
            get { return m_szekhely.Emelet; }
            set
            {
                if (m_szekhely.Emelet == value)
                    return;
                m_szekhely.Emelet = value;
                FirePropertyChanged("CimEmelet");
                FirePropertyChanged("SzekhelyCim");

            }
        }
        public string CimAjto
        {
            get { return m_szekhely.Ajto; }
            set
            {
                if (m_szekhely.Ajto == value)
                    return;
                m_szekhely.Ajto = value;
                FirePropertyChanged("CimAjto");
                FirePropertyChanged("SzekhelyCim");

            }
        }

        /// <summary>
        /// Returns at once when already editing, so repeated calls keep the first snapshot and a
        /// later CancelEdit goes back to the state before the first call. The address is copied
        /// field by field into a new cimtipus because the Cim* setters mutate m_szekhely in place;
        /// keeping only the reference would let the snapshot follow the edits. The flag is set
        /// directly, so no InEditMode notification is raised.
        /// </summary>
        public override void BeginEdit()
        {
            if (m_InEditMode)
                return;
            m_Cache = new KATAVall() { vall_id = m_Record.vall_id, vall_adoszam = m_Record.vall_adoszam, vall_nev = m_Record.vall_nev
                ,vall_megj= m_Record.vall_megj,vall_szekhely=m_Record.vall_szekhely};
            m_szekhelyCache = new cimtipus() { Orszag = m_szekhely.Orszag, Irszam = m_szekhely.Irszam, Telepules = m_szekhely.Telepules
                , Kozterulet = m_szekhely.Kozterulet, KozteruletJelleg = m_szekhely.KozteruletJelleg, Hazszam = m_szekhely.Hazszam
                , Epulet = m_szekhely.Epulet, Lepcsohaz = m_szekhely.Lepcsohaz, Emelet = m_szekhely.Emelet, Ajto = m_szekhely.Ajto };
            m_InEditMode = true;
        }
        /// <summary>
        /// Copies the record snapshot back into the record, swaps in the address snapshot and then
        /// re-raises every bound property, so the UI reads the restored values. The cache must
        /// come from BeginEdit.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.vall_id = m_Cache.vall_id;
            m_Record.vall_adoszam = m_Cache.vall_adoszam;
            m_Record.vall_nev = m_Cache.vall_nev;
            m_Record.vall_megj = m_Cache.vall_megj;
            m_Record.vall_szekhely = m_Cache.vall_szekhely;
            // From here Szekhely returns the snapshot object; an address reference read before the
            // cancel still points at the edited instance, which no longer belongs to this record.
            m_szekhely = m_szekhelyCache;
            m_Cache = null;
            m_szekhelyCache = null;
            m_InEditMode = false;
            FirePropertyChanged("VallMegjegyzes");
            FirePropertyChanged("VallAdoszam");
            FirePropertyChanged("VallNev");
            FirePropertyChanged("VallId");
            FirePropertyChanged("CimOrszag");
            FirePropertyChanged("CimIrszam");
            FirePropertyChanged("CimTelepules");
            FirePropertyChanged("CimKozterulet");
            FirePropertyChanged("CimKozteruletJelleg");
            FirePropertyChanged("CimHazszam");
            FirePropertyChanged("CimEpulet");
            FirePropertyChanged("CimLepcsohaz");
            FirePropertyChanged("CimEmelet");
            FirePropertyChanged("CimAjto");
        }
        /// <summary>
        /// Commits by dropping the snapshots, since the edits already sit in m_Record and
        /// m_szekhely; nothing is stored through dbclient here.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_szekhelyCache = null;
            m_InEditMode = false;
        }

        /// <summary>
        /// IDataErrorInfo lookup used by bindings; a null or empty result means the property has no
        /// error.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Checks only the two validated properties; outside edit mode both lookups return null, so
        /// this returns true whatever the content.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("VallAdoszam")) && string.IsNullOrEmpty(IsValid("VallNev"));
        }

        /// <summary>
        /// Returns at most one message, or null. The tax-number checks are nested in order: blank,
        /// then the format check in SzamellClass.AdoszamEll, then the lookup for new records only,
        /// so a blank value never reaches the other two. Any other property name falls through the
        /// switch and yields null.
        /// </summary>
        string IsValid(string propertyName)
        {
            string msg = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "VallNev":
                        if (string.IsNullOrWhiteSpace(VallNev))
                            msg = "A vállakozás nevének kitöltése kötelező!";
                        break;
                    case "VallAdoszam":
                        if (string.IsNullOrWhiteSpace(VallAdoszam))
                            msg = "Az adószám kitöltése kötelező!";
                        else
                        {
                            if (!SzamellClass.AdoszamEll(VallAdoszam))
                                msg = "Hibás adószám!";
                            else
                            {
                                if (UjVall)
                                {
                                    // Runs on every indexer read of VallAdoszam while UjVall is
                                    // true, so each validation refresh repeats this dbclient call.
                                    if (dbclient.AdoszamExists(VallAdoszam))
                                        msg = "Ezt az adószámot már rögzitette!";
                                }
                            }
                        }

                        break;
                }
            }
            return msg;
        }

        /// <summary>
        /// Always null; all messages come through the indexer.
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
