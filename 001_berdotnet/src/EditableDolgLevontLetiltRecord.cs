/*
 * Exposes one DolgLevontLetilt row to a bound editor, together with read-only display values taken
 * from the DolgLetilt, DolgLetiltFelbont and LetiltTipus rows that its dletilt_azon and
 * dlfelbont_azon point at. There are three ways to build it: take those related rows ready-made,
 * load them through berdataprovider by the ids already in the record, or start a fresh record for
 * a dolg_kod, dolg_alk_id and date without loading any related row. Setters write straight into
 * the wrapped record, so the caller's object changes at once. Each setter then raises change
 * notices for its own property and for values derived from it. Changing LetiltAzon or FelbontAzon
 * reloads the matching related row, which keeps the display names in step with the ids.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Security.Permissions;

namespace berdotnet
{
    /// <summary>
    /// Editable wrapper around one garnishment deduction row. BeginEdit snapshots the row,
    /// CancelEdit copies the snapshot back, and EndEdit drops it. Errors are reported per
    /// property through the string indexer.
    /// </summary>
    public class EditableDolgLevontLetiltRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private DolgLevontLetilt m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. While it is non-null an edit is open, and CancelEdit
        /// restores from it. EndEdit and CancelEdit both set it back to null.
        /// </summary>
        private DolgLevontLetilt m_Cache;
        /// <summary>
        /// Every constructor here starts this as false. Only the UjDolgLevontLetilt setter changes
        /// it.
        /// </summary>
        private bool m_UjDolgLevontLetilt;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Looked up once, at construction, from dolg_alk_id. It stays empty when the record has no
        /// dolg_alk_id, and nothing later refreshes it.
        /// </summary>
        private string m_AlkKar = string.Empty;

        /// <summary>
        /// Cached related rows that the display properties read. The LetiltAzon and FelbontAzon
        /// setters reload them, and m_LetiltTipusRecord always follows the letilt_tipus of the
        /// current DolgLetilt.
        /// </summary>
        private DolgLetilt m_DolgLetiltRecord = null;
        private DolgLetiltFelbont m_DolgLetiltFelbontRecord = null;
        private LetiltTipus m_LetiltTipusRecord = null;

        /// <summary>
        /// The caller's related rows are used as given, so only the AlkKar lookup and the
        /// LetiltTipus lookup reach the data provider. dlrecord must not be null, because its
        /// letilt_tipus is read straight away.
        /// </summary>
        public EditableDolgLevontLetiltRecord(berdataprovider DBClient, DolgLevontLetilt dolglevontletilt, DolgLetilt dlrecord, DolgLetiltFelbont dlfelbrecord)
        {
            dbclient = DBClient;
            m_Record = dolglevontletilt;
            m_InEditMode = false;
            m_UjDolgLevontLetilt = false;
            if (dolglevontletilt.dolg_alk_id.HasValue)
                m_AlkKar = dbclient.GetAlkKarForDolgAlk(dolglevontletilt.dolg_alk_id.Value);
            m_DolgLetiltRecord = dlrecord;
            m_DolgLetiltFelbontRecord = dlfelbrecord;
            m_LetiltTipusRecord = dbclient.GetLetiltTipus(m_DolgLetiltRecord.letilt_tipus);
        }
        /// <summary>
        /// Both related rows are loaded by the ids the record already holds. The type is then taken
        /// from the loaded DolgLetilt, so this order of the three loads is required.
        /// </summary>
        public EditableDolgLevontLetiltRecord(berdataprovider DBClient, DolgLevontLetilt dolglevontletilt)
        {
            dbclient = DBClient;
            m_Record = dolglevontletilt;
            m_InEditMode = false;
            m_UjDolgLevontLetilt = false;
            if (dolglevontletilt.dolg_alk_id.HasValue)
                m_AlkKar = dbclient.GetAlkKarForDolgAlk(dolglevontletilt.dolg_alk_id.Value);
            m_DolgLetiltRecord = dbclient.GetDolgLetilt(m_Record.dletilt_azon);
            m_DolgLetiltFelbontRecord = dbclient.GetDolgLetiltFelbont(m_Record.dlfelbont_azon);
            m_LetiltTipusRecord = dbclient.GetLetiltTipus(m_DolgLetiltRecord.letilt_tipus);
        }
        /// <summary>
        /// Starts a fresh record filled only with dolg_kod, dolg_alk_id and fej_datum. The related
        /// rows stay null here. Display properties that read them, such as LetiltMegnevezes,
        /// Jogcimkod and BehajtasiJutalek, need LetiltAzon and FelbontAzon set to a non-zero id
        /// first.
        /// </summary>
        public EditableDolgLevontLetiltRecord(berdataprovider DBClient, int dolgkod, int dolgalkid, DateTime szamfejtdat)
        {
            dbclient = DBClient;
            m_Record = new DolgLevontLetilt();
            m_InEditMode = false;
            m_UjDolgLevontLetilt = false;
            m_Record.dolg_alk_id = dolgalkid;
            m_Record.dolg_kod = dolgkod;
            m_Record.fej_datum = szamfejtdat;
            m_AlkKar = dbclient.GetAlkKarForDolgAlk(dolgalkid);
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public DolgLevontLetilt Record
        {
            get
            {
                return m_Record;
            }
        }
        /// <summary>
        /// Returns "*" only when levont_korlatfigy is exactly 1. Any other value, such as 0 or 2,
        /// gives an empty string.
        /// </summary>
        public string FigyelmenKivulhagy
        {
            get
            {
                if (m_Record.levont_korlatfigy == 1) return "*";
                else return string.Empty;
            }
        }
        /// <summary>
        /// Uses the same test as FigyelmenKivulhagy, with a full sentence in place of the marker.
        /// </summary>
        public string FigyelmenKivulhagySzoveg
        {
            get
            {
                if (m_Record.levont_korlatfigy == 1) return "Korlátozás nélkül végrehajtás alá vonható jövedelem figyelmen kívül hagyása beállítva";
                else return string.Empty;
            }
        }
        public bool UjDolgLevontLetilt
        {
            get
            {
                return m_UjDolgLevontLetilt;
            }
            set
            {
                if (m_UjDolgLevontLetilt == value)
                    return;
                m_UjDolgLevontLetilt = value;
                FirePropertyChanged("UjDolgLevontLetilt");
            }
        }
        public DateTime? FejDatum
        {
            get
            {
                return m_Record.fej_datum;
            }
            set
            {
                if (m_Record.fej_datum == value)
                    return;
                m_Record.fej_datum = value;
                FirePropertyChanged("FejDatum");
            }
        }
        public string AlkKar
        {
            get
            {
                return m_AlkKar;
            }
        }
        public decimal BehajtasiJutalek
        {
            get
            {
                // A dlfelbont_bejut of 0 on the breakdown row turns the result off entirely,
                // whatever the amount is.
                if (m_DolgLetiltFelbontRecord.dlfelbont_bejut == 0)
                {
                    return 0;
                }
                else
                {
                    // Computes amount × p / (100 + p), where p is bj_szaz. This is the part of the
                    // amount that sits p percent on top of the rest. It is rounded to whole units,
                    // with halves going away from zero. Examples: 1100 at p = 10 gives 100; 1005
                    // at p = 10 gives 91.36…, which rounds to 91; 5 at p = 100 gives 2.5, which
                    // rounds to 3. Both levont_letilt and bj_szaz must hold values, since .Value
                    // is read.
                    return Math.Round(m_Record.levont_letilt.Value * m_DolgLetiltRecord.bj_szaz.Value / (100 + m_DolgLetiltRecord.bj_szaz.Value), 0, MidpointRounding.AwayFromZero);
                }
            }
        }
        /// <summary>
        /// A static code table shared by every instance. LevontFajtaNev maps levont_fajta to a
        /// display name through it.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_LevonFajta = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){Kod=0,Nev="Program által számolt"}
            ,new KodTablaClass(){Kod=1,Nev="Felhasználó által rögzített"}
            ,new KodTablaClass(){Kod=2,Nev="Számfejtés átszámolásnál nem átvezetett"}
        };
        public string LevontFajtaNev
        {
            get
            {
                string retval = "";
                // A linear scan of the three entries. When levont_fajta is null or outside 0–2,
                // nothing matches and the result is an empty string.
                foreach (KodTablaClass k in m_LevonFajta)
                {
                    if (k.Kod == m_Record.levont_fajta)
                    {
                        retval = k.Nev;
                        break;
                    }
                }
                return retval;
            }
        }
        public short LevontFajta
        {
            get
            {
                // The getter needs levont_fajta to hold a value, because .Value is read.
                return m_Record.levont_fajta.Value;
            }
            set
            {
                if (m_Record.levont_fajta == value)
                    return;
                m_Record.levont_fajta = value;
                FirePropertyChanged("LevontFajta");
                // LevontFajtaNev is derived from this code, so it is announced alongside it.
                FirePropertyChanged("LevontFajtaNev");
            }
        }
        public string LetiltMegnevezes
        {
            get
            {
                return m_DolgLetiltRecord.dletilt_megnev;
            }
        }
        public string LetiltTipusNev
        {
            get
            {
                return m_LetiltTipusRecord.letilt_nev;
            }
        }
        public string LetiltFelbontNev
        {
            get
            {
                return m_DolgLetiltFelbontRecord.dlfelbont_nev;
            }
        }
        public string Jogcimkod
        {
            get
            {
                return m_LetiltTipusRecord.letilt_jogcim;
            }
        }
        public DolgLetilt DolgLetiltRecord
        {
            get
            {
                return m_DolgLetiltRecord;
            }
        }

        public decimal? LevontLetilt
        {
            get
            {
                return m_Record.levont_letilt;
            }
            set
            {
                if (m_Record.levont_letilt == value)
                    return;
                m_Record.levont_letilt = value;
                FirePropertyChanged("LevontLetilt");
                // BehajtasiJutalek is computed from this amount, so its notice is raised here as
                // well.
                FirePropertyChanged("BehajtasiJutalek");
            }
        }
        public int LetiltAzon
        {
            get
            {
                return m_Record.dletilt_azon;
            }
            set
            {
                if (m_Record.dletilt_azon == value)
                    return;
                m_Record.dletilt_azon = value;
                // The DolgLetilt is reloaded first, because the type lookup on the next line reads
                // its letilt_tipus. After that, LetiltMegnevezes, LetiltTipusNev and Jogcimkod
                // return values for the new id.
                m_DolgLetiltRecord = dbclient.GetDolgLetilt(m_Record.dletilt_azon);
                m_LetiltTipusRecord = dbclient.GetLetiltTipus(m_DolgLetiltRecord.letilt_tipus);
                FirePropertyChanged("LetiltAzon");
            }
        }
        public int FelbontAzon
        {
            get
            {
                return m_Record.dlfelbont_azon;
            }
            set
            {
                if (m_Record.dlfelbont_azon == value)
                    return;
                m_Record.dlfelbont_azon = value;
                // This reloads the breakdown row, whose dlfelbont_bejut decides whether
                // BehajtasiJutalek is zero.
                m_DolgLetiltFelbontRecord = dbclient.GetDolgLetiltFelbont(m_Record.dlfelbont_azon);
                FirePropertyChanged("FelbontAzon");
            }
        }
        public short KorlatFigyelmenkivul
        {
            get
            {
                return m_Record.levont_korlatfigy;
            }
            set
            {
                if (m_Record.levont_korlatfigy == value) return;
                m_Record.levont_korlatfigy = value;
                FirePropertyChanged("KorlatFigyelmenkivul");
            }
        }
        public int LevontLetiltAzon
        {
            get
            {
                return m_Record.levont_azon;
            }
        }
        public override void BeginEdit()
        {
            // While a snapshot exists this returns early. Repeated BeginEdit calls therefore keep
            // the values from the first call, so a later CancelEdit goes back to the state before
            // the whole edit.
            if (m_Cache != null)
                return;
            // The snapshot is a field-by-field copy rather than a second reference. The setters
            // change m_Record in place, and a shared reference would change along with the edits.
            m_Cache = new DolgLevontLetilt()
            {
                dolg_kod = m_Record.dolg_kod,
                dletilt_azon = m_Record.dletilt_azon,
                dlfelbont_azon = m_Record.dlfelbont_azon,
                levont_azon = m_Record.levont_azon,
                dolg_alk_id = m_Record.dolg_alk_id,
                fej_datum = m_Record.fej_datum,
                levont_letilt = m_Record.levont_letilt,
                levont_fajta = m_Record.levont_fajta,
                levont_korlatfigy = m_Record.levont_korlatfigy
            };
        }

        /// <summary>
        /// Copies the snapshot back into the record object, so a Record reference held from before
        /// sees the restored values. The ids go back through their setters, which reload the
        /// garnishment, breakdown and type rows when they change. Only the listed properties are
        /// re-announced.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            LetiltAzon = m_Cache.dletilt_azon;
            FelbontAzon = m_Cache.dlfelbont_azon;
            // These four fields are written directly, not through their setters, so no notice
            // fires for them until the list below.
            m_Record.fej_datum = m_Cache.fej_datum;
            m_Record.levont_letilt = m_Cache.levont_letilt;
            m_Record.levont_fajta = m_Cache.levont_fajta;
            m_Record.levont_korlatfigy = m_Cache.levont_korlatfigy;
            // Clearing the snapshot ends the edit. Another CancelEdit now returns at the null
            // check instead of restoring again.
            m_Cache = null;
            FirePropertyChanged("LetiltAzon");
            FirePropertyChanged("FelbontAzon");
            FirePropertyChanged("LevontFajta");
            FirePropertyChanged("LevontFajtaNev");
            FirePropertyChanged("LetiltMegnevezes");
            FirePropertyChanged("LetiltTipusNev");
            FirePropertyChanged("LetiltFelbontNev");
            FirePropertyChanged("Jogcimkod");
            FirePropertyChanged("LevontLetilt");
            FirePropertyChanged("FejDatum");
            FirePropertyChanged("BehajtasiJutalek");
            FirePropertyChanged("KorlatFigyelmenkivul");
        }

        /// <summary>
        /// Edits were already written into m_Record, so keeping them only means discarding the
        /// snapshot.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }
        /// <summary>
        /// This is the per-property hook of IDataErrorInfo. It returns null both for a valid value
        /// and for a property with no rule.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }
        /// <summary>
        /// Returns true when all three checks give null or empty. In this class the checks run
        /// whether or not InEditMode is set.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("LevontLetilt")) &&
                string.IsNullOrEmpty(IsValid("LetiltAzon")) &&
                string.IsNullOrEmpty(IsValid("FelbontAzon"));
        }

        /// <summary>
        /// Returns the first rule's message for the named property. Examples: LevontLetilt of -5
        /// gives the negative-amount message, null gives the required message, and 0 passes. Names
        /// that are not listed in the switch return null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string msg = null;
            switch (propertyName)
            {
                case "LevontLetilt":
                    if (LevontLetilt == null)
                    {
                        msg = "A levont összeg megadása kötelező!";
                    }
                    else
                    {
                        if (LevontLetilt < 0)
                        {
                            msg = "A levont összeg nem lehet kisebb 0-nál!";
                        }
                    }
                    break;
                case "LetiltAzon":
                    // An id of 0 counts as not chosen. This is also the default for the record
                    // from the third constructor.
                    if (LetiltAzon == 0)
                    {
                        msg = "A letiltás kiválasztása kötelező";
                    }
                    break;
                case "FelbontAzon":
                    if (FelbontAzon == 0)
                    {
                        msg = "A letiltás  felbontás kiválasztása kötelező";
                    }
                    break;
                default:
                    break;
            }
            return msg;
        }
        /// <summary>
        /// No object-level error is ever reported; messages come only per property through the
        /// indexer.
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
