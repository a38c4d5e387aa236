/*
 * Wraps one Hozzat record as a bindable editor model. It exposes the record's columns, its two
 * addresses and the derived name texts as properties that raise change notifications. The second
 * constructor reads the addresses and the citizenship name through the berdataprovider, and later
 * edits look up codes and names through it again. BeginEdit snapshots the record and both
 * addresses, CancelEdit copies the snapshot back and re-raises every property, and EndEdit drops
 * the snapshot. Validation through the IDataErrorInfo indexer and IsValid() reports errors only
 * while InEditMode is true.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// ModelBase supplies FirePropertyChanged and the virtual BeginEdit/CancelEdit/EndEdit that
    /// this class overrides, so the edit cycle is reached through both IEditableObject and the base
    /// type.
    /// </summary>
    public class EditableHozzatartozoRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live record that every Hozzat* property reads and writes; the second constructor
        /// stores the caller's instance here, so edits land in that object.
        /// </summary>
        private Hozzat m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; null outside an edit, which CancelEdit uses as its "nothing
        /// to restore" signal.
        /// </summary>
        private Hozzat m_Cache;
        /// <summary>
        /// True only for a record built by the DolgKod constructor; the Hozzat constructor sets it
        /// false.
        /// </summary>
        private bool m_UjHozzat;
        /// <summary>
        /// Address setters change only these cimtipus objects, and nothing shown here writes them
        /// back into m_Record.hozzat_cim or hozzat_ideiglenes.
        /// </summary>
        private cimtipus m_lakcim;
        private cimtipus m_ideigleneslakcim;
        /// <summary>
        /// Copies of the two addresses made by BeginEdit; CancelEdit installs them as the live
        /// addresses and EndEdit discards them.
        /// </summary>
        private cimtipus m_lakcimCache;
        private cimtipus m_ideigleneslakcimCache;

        /// <summary>
        /// Gates validation: the private IsValid returns null for every property while this is
        /// false, so the indexer and IsValid() then report no errors.
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// Static, so one list is shared by every instance and by the HozzatartozoTipusok binding;
        /// its order is display order and differs from Kod order, with Kod 5 second. Kod 5 is the
        /// value that validation and HozzatNevForCskedv test for.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_HozzatartozoTipus = new ObservableCollection<KodTablaClass>() {
                        new KodTablaClass(){Kod=0, Nev="Gyerek"},
                        new KodTablaClass(){Kod=5, Nev="Magzat"},
                        new KodTablaClass(){Kod=1, Nev="Szülő"},
                        new KodTablaClass(){Kod=2, Nev="Testvér"},
                        new KodTablaClass(){Kod=3, Nev="Házastárs"},
                        new KodTablaClass(){Kod=4, Nev="Egyéb"}};

        /// <summary>
        /// Display name matching hozzat_allamp, cached so the getter needs no database call; it is
        /// refreshed by the constructors, the HozzatAllamp setter and CancelEdit.
        /// </summary>
        private string m_AllamPolgNev = "";
        /// <summary>
        /// Used for address parsing, citizenship code and name lookups, and titulus and country
        /// checks; both constructors assign it and neither checks for null.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Creates an unsaved relative for the given employee code, type 0 and empty name parts,
        /// with empty addresses and no citizenship, so no lookup is made.
        /// </summary>
        public EditableHozzatartozoRecord(berdataprovider DBClient, int DolgKod) : base()
        {
            dbclient = DBClient;
            // Name parts start as empty strings rather than null; HozzatNev treats empty and null
            // alike, so both give an empty display name.
            m_Record = new Hozzat() { dolg_kod = DolgKod, hozzat_tipus = 0, hozzat_titulus = "", hozzat_vezeteknev = "", hozzat_utonev1 = "" };
            m_InEditMode = false;
            // Marks the record as new; the other constructor leaves this false for a record loaded
            // from storage.
            m_UjHozzat = true;
            m_lakcim = new cimtipus();
            m_ideigleneslakcim = new cimtipus();
            m_AllamPolgNev = "";
        }

        /// <summary>
        /// Wraps an existing record without copying it, so changes through this wrapper show in the
        /// caller's Hozzat object.
        /// </summary>
        public EditableHozzatartozoRecord(berdataprovider DBClient, Hozzat hozzat) : base()
        {
            dbclient = DBClient;
            m_Record = hozzat;
            m_InEditMode = false;
            m_UjHozzat = false;
            // Both address columns are converted into cimtipus objects here, once; what CimXmlbol
            // returns for a null or empty column is decided by the provider.
            m_lakcim = dbclient.CimXmlbol(m_Record.hozzat_cim);
            m_ideigleneslakcim = dbclient.CimXmlbol(m_Record.hozzat_ideiglenes);
            // A blank citizenship code skips the lookup and leaves the name empty; the same rule
            // is repeated in the HozzatAllamp setter and in CancelEdit.
            m_AllamPolgNev = string.IsNullOrWhiteSpace(m_Record.hozzat_allamp) ? "" : dbclient.AllamPolgNev(m_Record.hozzat_allamp);
        }

        #region Properties

        /// <summary>
        /// Set by the caller to switch validation on; BeginEdit does not set it, so a view must set
        /// this for errors to appear during an edit.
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

        /// <summary>
        /// Returns the live instance. CancelEdit restores values into this same object, so a
        /// caller's reference stays valid across a cancel.
        /// </summary>
        public Hozzat Record { get { return m_Record; } }

        public static ObservableCollection<KodTablaClass> HozzatartozoTipusok { get { return m_HozzatartozoTipus; } }

        /// <summary>
        /// Unlike InEditMode, this setter skips the event when the value does not change.
        /// </summary>
        public bool UjHozzat
        {
            get { return m_UjHozzat; }
            set
            {
                if (m_UjHozzat == value) return;
                m_UjHozzat = value;
                FirePropertyChanged("UjHozzat");
            }
        }

        /// <summary>
        /// Read-only because the identifier comes from storage; a new record keeps the Hozzat
        /// default until something else assigns it.
        /// </summary>
        public int HozzatAzon
        {
            get { return m_Record.hozzat_azon; }
        }

        /// <summary>
        /// Returns the current object. After CancelEdit this is the snapshot instance, so a
        /// reference taken before the cancel still holds the edited values.
        /// </summary>
        public cimtipus HozzatCim { get { return m_lakcim; } }
        public cimtipus HozzatIdeiglenes { get { return m_ideigleneslakcim; } }

        /// <summary>
        /// Each Cim* property writes straight into m_lakcim and raises only its own name; the
        /// record's hozzat_cim column is left unchanged.
        /// </summary>
        public string CimIrszam
        {
            get { return m_lakcim.Irszam; }
            set
            {
                if (m_lakcim.Irszam == value) return;
                m_lakcim.Irszam = value;
                FirePropertyChanged("CimIrszam");
            }
        }

        public string CimTelepules
        {
            get { return m_lakcim.Telepules; }
            set
            {
                if (m_lakcim.Telepules == value) return;
                m_lakcim.Telepules = value;
                FirePropertyChanged("CimTelepules");
            }
        }

        public string CimKozterulet
        {
            get { return m_lakcim.Kozterulet; }
            set
            {
                if (m_lakcim.Kozterulet == value) return;
                m_lakcim.Kozterulet = value;
                FirePropertyChanged("CimKozterulet");
            }
        }

        public string CimKozteruletJelleg
        {
            get { return m_lakcim.KozteruletJelleg; }
            set
            {
                if (m_lakcim.KozteruletJelleg == value) return;
                m_lakcim.KozteruletJelleg = value;
                FirePropertyChanged("CimKozteruletJelleg");
            }
        }

        public string CimHazszam
        {
            get { return m_lakcim.Hazszam; }
            set
            {
                if (m_lakcim.Hazszam == value) return;
                m_lakcim.Hazszam = value;
                FirePropertyChanged("CimHazszam");
            }
        }

        public string CimEpulet
        {
            get { return m_lakcim.Epulet; }
            set
            {
                if (m_lakcim.Epulet == value) return;
                m_lakcim.Epulet = value;
                FirePropertyChanged("CimEpulet");
            }
        }

        public string CimLepcsohaz
        {
            get { return m_lakcim.Lepcsohaz; }
            set
            {
                if (m_lakcim.Lepcsohaz == value) return;
                m_lakcim.Lepcsohaz = value;
                FirePropertyChanged("CimLepcsohaz");
            }
        }

        public string CimEmelet
        {
            get { return m_lakcim.Emelet; }
            set
            {
                if (m_lakcim.Emelet == value) return;
                m_lakcim.Emelet = value;
                FirePropertyChanged("CimEmelet");
            }
        }

        public string CimAjto
        {
            get { return m_lakcim.Ajto; }
            set
            {
                if (m_lakcim.Ajto == value) return;
                m_lakcim.Ajto = value;
                FirePropertyChanged("CimAjto");
            }
        }

        /// <summary>
        /// The IdeigCim* properties mirror the Cim* ones against the temporary address object
        /// m_ideigleneslakcim.
        /// </summary>
        public string IdeigCimIrszam
        {
            get { return m_ideigleneslakcim.Irszam; }
            set
            {
                if (m_ideigleneslakcim.Irszam == value) return;
                m_ideigleneslakcim.Irszam = value;
                FirePropertyChanged("IdeigCimIrszam");
            }
        }

        public string IdeigCimTelepules
        {
            get { return m_ideigleneslakcim.Telepules; }
            set
            {
                if (m_ideigleneslakcim.Telepules == value) return;
                m_ideigleneslakcim.Telepules = value;
                FirePropertyChanged("IdeigCimTelepules");
            }
        }

        public string IdeigCimKozterulet
        {
            get { return m_ideigleneslakcim.Kozterulet; }
            set
            {
                if (m_ideigleneslakcim.Kozterulet == value) return;
                m_ideigleneslakcim.Kozterulet = value;
                FirePropertyChanged("IdeigCimKozterulet");
            }
        }

        public string IdeigCimKozteruletJelleg
        {
            get { return m_ideigleneslakcim.KozteruletJelleg; }
            set
            {
                if (m_ideigleneslakcim.KozteruletJelleg == value) return;
                m_ideigleneslakcim.KozteruletJelleg = value;
                FirePropertyChanged("IdeigCimKozteruletJelleg");
            }
        }

        public string IdeigCimHazszam
        {
            get { return m_ideigleneslakcim.Hazszam; }
            set
            {
                if (m_ideigleneslakcim.Hazszam == value) return;
                m_ideigleneslakcim.Hazszam = value;
                FirePropertyChanged("IdeigCimHazszam");
            }
        }

        public string IdeigCimEpulet
        {
            get { return m_ideigleneslakcim.Epulet; }
            set
            {
                if (m_ideigleneslakcim.Epulet == value) return;
                m_ideigleneslakcim.Epulet = value;
                FirePropertyChanged("IdeigCimEpulet");
            }
        }
        public string IdeigCimLepcsohaz
        {
            get { return m_ideigleneslakcim.Lepcsohaz; }
            set
            {
                if (m_ideigleneslakcim.Lepcsohaz == value) return;
                m_ideigleneslakcim.Lepcsohaz = value;
                FirePropertyChanged("IdeigCimLepcsohaz");
            }
        }

        public string IdeigCimEmelet
        {
            get { return m_ideigleneslakcim.Emelet; }
            set
            {
                if (m_ideigleneslakcim.Emelet == value) return;
                m_ideigleneslakcim.Emelet = value;
                FirePropertyChanged("IdeigCimEmelet");
            }
        }

        public string IdeigCimAjto
        {
            get { return m_ideigleneslakcim.Ajto; }
            set
            {
                if (m_ideigleneslakcim.Ajto == value) return;
                m_ideigleneslakcim.Ajto = value;
                FirePropertyChanged("IdeigCimAjto");
            }
        }

        /// <summary>
        /// Each name-part setter also raises HozzatNev and HozzatNevForCskedv, because both are
        /// built from these parts at read time.
        /// </summary>
        public string HozzatTitulus
        {
            get { return m_Record.hozzat_titulus; }
            set
            {
                if (m_Record.hozzat_titulus == value) return;
                m_Record.hozzat_titulus = value;
                FirePropertyChanged("HozzatTitulus");
                FirePropertyChanged("HozzatNev");
                FirePropertyChanged("HozzatNevForCskedv");
            }
        }

        public string HozzatVezeteknev
        {
            get { return m_Record.hozzat_vezeteknev; }
            set
            {
                if (m_Record.hozzat_vezeteknev == value) return;
                m_Record.hozzat_vezeteknev = value;
                FirePropertyChanged("HozzatVezeteknev");
                FirePropertyChanged("HozzatNev");
                FirePropertyChanged("HozzatNevForCskedv");
            }
        }

        public string HozzatUtonev1
        {
            get { return m_Record.hozzat_utonev1; }
            set
            {
                if (m_Record.hozzat_utonev1 == value) return;
                m_Record.hozzat_utonev1 = value;
                FirePropertyChanged("HozzatUtonev1");
                FirePropertyChanged("HozzatNev");
                FirePropertyChanged("HozzatNevForCskedv");
            }
        }

        public string HozzatUtonev2
        {
            get { return m_Record.hozzat_utonev2; }
            set
            {
                if (m_Record.hozzat_utonev2 == value) return;
                m_Record.hozzat_utonev2 = value;
                FirePropertyChanged("HozzatUtonev2");
                FirePropertyChanged("HozzatNev");
                FirePropertyChanged("HozzatNevForCskedv");
            }
        }

        /// <summary>
        /// Joins titulus, surname and both given names with single spaces, skipping null or empty
        /// parts. Example: titulus null, vezeteknev "V", utonev1 "U" gives "" + " V" + " U", and
        /// Trim turns that into "V U".
        /// </summary>
        public string HozzatNev
        {
            get
            {
                // The first part gets no leading space; later parts carry one, so when the titulus
                // is missing the string begins with a space that the Trim below removes.
                string tmp = string.IsNullOrEmpty(m_Record.hozzat_titulus) ? "" : m_Record.hozzat_titulus;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_vezeteknev) ? "" : " " + m_Record.hozzat_vezeteknev;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_utonev1) ? "" : " " + m_Record.hozzat_utonev1;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_utonev2) ? "" : " " + m_Record.hozzat_utonev2;
                // Only the ends are trimmed; a part that is whitespace but not empty still adds
                // its spaces inside the result.
                tmp = tmp.Trim();
                return tmp;
            }
        }

        /// <summary>
        /// Same joined name as HozzatNev, with the type name added when hozzat_tipus is 5.
        /// </summary>
        public string HozzatNevForCskedv
        {
            get
            {
                string tmp = string.IsNullOrEmpty(m_Record.hozzat_titulus) ? "" : m_Record.hozzat_titulus;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_vezeteknev) ? "" : " " + m_Record.hozzat_vezeteknev;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_utonev1) ? "" : " " + m_Record.hozzat_utonev1;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_utonev2) ? "" : " " + m_Record.hozzat_utonev2;
                string retval = tmp.Trim();
                // The type name is appended with no separator. Example: the name "V U" with type 5
                // gives "V U" + "Magzat" = "V UMagzat".
                retval += (m_Record.hozzat_tipus == 5) ? HozzatTipusNev : "";
                return retval;
            }
        }

        /// <summary>
        /// The mother's-name setters each raise HozzatAnyjaNeve as well, since that text is rebuilt
        /// from these four fields.
        /// </summary>
        public string HozzatATitulus
        {
            get { return m_Record.hozzat_atitulus; }
            set
            {
                if (m_Record.hozzat_atitulus == value) return;
                m_Record.hozzat_atitulus = value;
                FirePropertyChanged("HozzatATitulus");
                FirePropertyChanged("HozzatAnyjaNeve");
            }
        }

        public string HozzatAVezeteknev
        {
            get { return m_Record.hozzat_avezeteknev; }
            set
            {
                if (m_Record.hozzat_avezeteknev == value) return;
                m_Record.hozzat_avezeteknev = value;
                FirePropertyChanged("HozzatAVezeteknev");
                FirePropertyChanged("HozzatAnyjaNeve");
            }
        }

        public string HozzatAUtonev1
        {
            get { return m_Record.hozzat_autonev1; }
            set
            {
                if (m_Record.hozzat_autonev1 == value) return;
                m_Record.hozzat_autonev1 = value;
                FirePropertyChanged("HozzatAUtonev1");
                FirePropertyChanged("HozzatAnyjaNeve");
            }
        }

        public string HozzatAUtonev2
        {
            get { return m_Record.hozzat_autonev2; }
            set
            {
                if (m_Record.hozzat_autonev2 == value) return;
                m_Record.hozzat_autonev2 = value;
                FirePropertyChanged("HozzatAUtonev2");
                FirePropertyChanged("HozzatAnyjaNeve");
            }
        }

        /// <summary>
        /// Builds the mother's full name the same way HozzatNev does, from the hozzat_a* fields.
        /// </summary>
        public string HozzatAnyjaNeve
        {
            get
            {
                // Unlike HozzatNev, the titulus here also gets a leading space; the Trim below
                // removes it, so the result is the same.
                string tmp = string.IsNullOrEmpty(m_Record.hozzat_atitulus) ? "" : " " + m_Record.hozzat_atitulus;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_avezeteknev) ? "" : " " + m_Record.hozzat_avezeteknev;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_autonev1) ? "" : " " + m_Record.hozzat_autonev1;
                tmp += string.IsNullOrEmpty(m_Record.hozzat_autonev2) ? "" : " " + m_Record.hozzat_autonev2;
                tmp = tmp.Trim();
                return tmp;
            }
        }

        /// <summary>
        /// Changing the type raises HozzatTipusNev and HozzatNevForCskedv, since both depend on it,
        /// and it also changes whether the name checks in validation apply.
        /// </summary>
        public short? HozzatTipus
        {
            get { return m_Record.hozzat_tipus; }
            set
            {
                // Nullable comparison: a null type equals only null, so setting null over null
                // returns early.
                if (m_Record.hozzat_tipus == value) return;
                m_Record.hozzat_tipus = value;
                FirePropertyChanged("HozzatTipus");
                FirePropertyChanged("HozzatTipusNev");
                FirePropertyChanged("HozzatNevForCskedv");
            }
        }

        /// <summary>
        /// Linear search of the static code table; a null type or a code not in the table gives "",
        /// and Kod 3 gives "Házastárs".
        /// </summary>
        public string HozzatTipusNev
        {
            get
            {
                string retval = "";
                // The list has six items, so a scan per read is cheap; break keeps the first match
                // if codes were ever duplicated.
                foreach (var egyTipus in m_HozzatartozoTipus)
                {
                    if (egyTipus.Kod == m_Record.hozzat_tipus)
                    {
                        retval = egyTipus.Nev;
                        break;
                    }
                }
                return retval;
            }
        }

        /// <summary>
        /// Setting the code also refreshes the cached display name and raises both properties, so
        /// code and name stay matched.
        /// </summary>
        public string HozzatAllamp
        {
            get { return m_Record.hozzat_allamp; }
            set
            {
                if (m_Record.hozzat_allamp == value) return;
                m_Record.hozzat_allamp = value;
                // A blank code clears the name without a database call; a non-blank code is looked
                // up through the provider on every change.
                m_AllamPolgNev = string.IsNullOrWhiteSpace(m_Record.hozzat_allamp) ? "" : dbclient.AllamPolgNev(m_Record.hozzat_allamp);
                FirePropertyChanged("HozzatAllamp");
                FirePropertyChanged("AllamPolgNev");
            }
        }

        /// <summary>
        /// The reverse of HozzatAllamp: setting a name looks up and stores its code.
        /// </summary>
        public string AllamPolgNev
        {
            get { return m_AllamPolgNev; }
            set
            {
                if (m_AllamPolgNev == value) return;
                m_AllamPolgNev = value;
                // A blank name leaves hozzat_allamp unchanged, so clearing the name alone does not
                // clear the stored code, yet both events still fire.
                if (!string.IsNullOrWhiteSpace(m_AllamPolgNev))
                    m_Record.hozzat_allamp = dbclient.AllamKod(m_AllamPolgNev);
                FirePropertyChanged("HozzatAllamp");
                FirePropertyChanged("AllamPolgNev");
            }
        }

        /// <summary>
        /// Depends on the birth date for validation; HozzatSzuldat raises this property so the tax
        /// ID check runs again.
        /// </summary>
        public string HozzatAdosz
        {
            get { return m_Record.hozzat_adosz; }
            set
            {
                if (m_Record.hozzat_adosz == value) return;
                m_Record.hozzat_adosz = value;
                FirePropertyChanged("HozzatAdosz");
            }
        }

        public string HozzatSzulhely
        {
            get { return m_Record.hozzat_szulhely; }
            set
            {
                if (m_Record.hozzat_szulhely == value) return;
                m_Record.hozzat_szulhely = value;
                FirePropertyChanged("HozzatSzulhely");
            }
        }

        /// <summary>
        /// Raises HozzatAdosz too, because the tax ID check uses the birth date and a bound view
        /// must ask again for its error.
        /// </summary>
        public DateTime? HozzatSzuldat
        {
            get { return m_Record.hozzat_szuldat; }
            set
            {
                if (m_Record.hozzat_szuldat == value) return;
                m_Record.hozzat_szuldat = value;
                FirePropertyChanged("HozzatSzuldat");
                // Without this event a tax ID marked wrong against the old birth date would keep
                // its error display after the date is corrected.
                FirePropertyChanged("HozzatAdosz");
            }
        }

        public string HozzatTaj
        {
            get { return m_Record.hozzat_taj; }
            set
            {
                if (m_Record.hozzat_taj == value) return;
                m_Record.hozzat_taj = value;
                FirePropertyChanged("HozzatTaj");
            }
        }

        /// <summary>
        /// Each start/end setter raises both properties of its pair, because validation compares
        /// the two and both fields should update their error state together.
        /// </summary>
        public DateTime? HozzatGyszabiTol
        {
            get { return m_Record.hozzat_gyszabi_tol; }
            set
            {
                if (m_Record.hozzat_gyszabi_tol == value) return;
                m_Record.hozzat_gyszabi_tol = value;
                FirePropertyChanged("HozzatGyszabiTol");
                // Example: start is one day after end, so both properties report the ordering
                // error; moving either date fixes both displays through these paired events.
                FirePropertyChanged("HozzatGyszabiIg");
            }
        }
        /// <summary>
        /// Mirrors the start setter; the same pairing holds for the Fogyszab and Adokedv date
        /// ranges below.
        /// </summary>
        public DateTime? HozzatGyszabiIg
        {
            get { return m_Record.hozzat_gyszabi_ig; }
            set
            {
                if (m_Record.hozzat_gyszabi_ig == value) return;
                m_Record.hozzat_gyszabi_ig = value;
                FirePropertyChanged("HozzatGyszabiTol");
                FirePropertyChanged("HozzatGyszabiIg");
            }
        }
        public DateTime? HozzatFogyszabTol
        {
            get { return m_Record.hozzat_fogyszab_tol; }
            set
            {
                if (m_Record.hozzat_fogyszab_tol == value) return;
                m_Record.hozzat_fogyszab_tol = value;
                FirePropertyChanged("HozzatFogyszabTol");
                FirePropertyChanged("HozzatFogyszabIg");
            }
        }
        public DateTime? HozzatFogyszabIg
        {
            get { return m_Record.hozzat_fogyszab_ig; }
            set
            {
                if (m_Record.hozzat_fogyszab_ig == value) return;
                m_Record.hozzat_fogyszab_ig = value;
                FirePropertyChanged("HozzatFogyszabTol");
                FirePropertyChanged("HozzatFogyszabIg");
            }
        }
        public DateTime? HozzatAdokedvTol
        {
            get { return m_Record.hozzat_adokedv_tol; }
            set
            {
                if (m_Record.hozzat_adokedv_tol == value) return;
                m_Record.hozzat_adokedv_tol = value;
                FirePropertyChanged("HozzatAdokedvTol");
                FirePropertyChanged("HozzatAdokedvIg");
            }
        }
        public DateTime? HozzatAdokedvIg
        {
            get { return m_Record.hozzat_adokedv_ig; }
            set
            {
                if (m_Record.hozzat_adokedv_ig == value) return;
                m_Record.hozzat_adokedv_ig = value;
                FirePropertyChanged("HozzatAdokedvTol");
                FirePropertyChanged("HozzatAdokedvIg");
            }
        }
        #endregion

        #region KÖteles tagok

        #region IEditableObject

        /// <summary>
        /// Does not set InEditMode and does not check for an edit already in progress; a second
        /// call replaces the earlier snapshot.
        /// </summary>
        public override void BeginEdit()
        {
            // The snapshot copies each column by hand. A column added to Hozzat must be added here
            // too, or a cancel does not restore its value.
            m_Cache = new Hozzat()
            {
                dolg_kod = m_Record.dolg_kod,
                hozzat_azon = m_Record.hozzat_azon,
                hozzat_titulus = m_Record.hozzat_titulus,
                hozzat_vezeteknev = m_Record.hozzat_vezeteknev,
                hozzat_utonev1 = m_Record.hozzat_utonev1,
                hozzat_utonev2 = m_Record.hozzat_utonev2,
                hozzat_atitulus = m_Record.hozzat_atitulus,
                hozzat_avezeteknev = m_Record.hozzat_avezeteknev,
                hozzat_autonev1 = m_Record.hozzat_autonev1,
                hozzat_autonev2 = m_Record.hozzat_autonev2,
                hozzat_cim = m_Record.hozzat_cim,
                hozzat_ideiglenes = m_Record.hozzat_ideiglenes,
                hozzat_szulhely = m_Record.hozzat_szulhely,
                hozzat_szuldat = m_Record.hozzat_szuldat,
                hozzat_tipus = m_Record.hozzat_tipus,
                hozzat_allamp = m_Record.hozzat_allamp,
                hozzat_gyszabi_tol = m_Record.hozzat_gyszabi_tol,
                hozzat_gyszabi_ig = m_Record.hozzat_gyszabi_ig,
                hozzat_adokedv_tol = m_Record.hozzat_adokedv_tol,
                hozzat_adokedv_ig = m_Record.hozzat_adokedv_ig,
                hozzat_adosz = m_Record.hozzat_adosz,
                hozzat_taj = m_Record.hozzat_taj,
                hozzat_fogyszab_tol = m_Record.hozzat_fogyszab_tol,
                hozzat_fogyszab_ig = m_Record.hozzat_fogyszab_ig,
                
            };
            // Both addresses are copied into new cimtipus objects field by field, so later edits
            // to m_lakcim and m_ideigleneslakcim leave the snapshots untouched.
            m_ideigleneslakcimCache = new cimtipus() {
                            Irszam= m_ideigleneslakcim.Irszam,
                            Telepules= m_ideigleneslakcim.Telepules,
                            Kozterulet= m_ideigleneslakcim.Kozterulet,
                            KozteruletJelleg= m_ideigleneslakcim.KozteruletJelleg,
                            Hazszam= m_ideigleneslakcim.Hazszam,
                            Epulet= m_ideigleneslakcim.Epulet,
                            Lepcsohaz= m_ideigleneslakcim.Lepcsohaz,
                            Emelet= m_ideigleneslakcim.Emelet,
                            Ajto= m_ideigleneslakcim.Ajto };
            m_lakcimCache = new cimtipus()
            {
                Irszam = m_lakcim.Irszam,
                Telepules = m_lakcim.Telepules,
                Kozterulet = m_lakcim.Kozterulet,
                KozteruletJelleg = m_lakcim.KozteruletJelleg,
                Hazszam = m_lakcim.Hazszam,
                Epulet = m_lakcim.Epulet,
                Lepcsohaz = m_lakcim.Lepcsohaz,
                Emelet = m_lakcim.Emelet,
                Ajto = m_lakcim.Ajto };
        }

        /// <summary>
        /// Restores the record and both addresses to their state at BeginEdit, refreshes the
        /// citizenship name, clears the snapshots and notifies every bound property.
        /// </summary>
        public override void CancelEdit()
        {
            // Without a BeginEdit there is nothing to restore.
            if (m_Cache == null) return;
            // Cancelling copies the snapshot's fields back into the record, so Record keeps
            // returning the same Hozzat instance, now holding its values from before BeginEdit.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.hozzat_azon = m_Cache.hozzat_azon;
            m_Record.hozzat_titulus = m_Cache.hozzat_titulus;
            m_Record.hozzat_vezeteknev = m_Cache.hozzat_vezeteknev;
            m_Record.hozzat_utonev1 = m_Cache.hozzat_utonev1;
            m_Record.hozzat_utonev2 = m_Cache.hozzat_utonev2;
            m_Record.hozzat_atitulus = m_Cache.hozzat_atitulus;
            m_Record.hozzat_avezeteknev = m_Cache.hozzat_avezeteknev;
            m_Record.hozzat_autonev1 = m_Cache.hozzat_autonev1;
            m_Record.hozzat_autonev2 = m_Cache.hozzat_autonev2;
            m_Record.hozzat_cim = m_Cache.hozzat_cim;
            m_Record.hozzat_ideiglenes = m_Cache.hozzat_ideiglenes;
            m_Record.hozzat_szulhely = m_Cache.hozzat_szulhely;
            m_Record.hozzat_szuldat = m_Cache.hozzat_szuldat;
            m_Record.hozzat_tipus = m_Cache.hozzat_tipus;
            m_Record.hozzat_allamp = m_Cache.hozzat_allamp;
            m_Record.hozzat_gyszabi_tol = m_Cache.hozzat_gyszabi_tol;
            m_Record.hozzat_gyszabi_ig = m_Cache.hozzat_gyszabi_ig;
            m_Record.hozzat_adokedv_tol = m_Cache.hozzat_adokedv_tol;
            m_Record.hozzat_adokedv_ig = m_Cache.hozzat_adokedv_ig;
            m_Record.hozzat_adosz = m_Cache.hozzat_adosz;
            m_Record.hozzat_taj = m_Cache.hozzat_taj;
            m_Record.hozzat_fogyszab_tol = m_Cache.hozzat_fogyszab_tol;
            m_Record.hozzat_fogyszab_ig = m_Cache.hozzat_fogyszab_ig;
            // The addresses are restored by swapping in the snapshot objects instead of copying
            // field by field, so HozzatCim and HozzatIdeiglenes return new instances from here on.
            m_ideigleneslakcim = m_ideigleneslakcimCache;
            m_lakcim = m_lakcimCache;
            // The citizenship name is looked up again from the restored code rather than
            // snapshotted, so it matches whatever the provider returns now.
            m_AllamPolgNev = string.IsNullOrWhiteSpace(m_Record.hozzat_allamp) ? "" : dbclient.AllamPolgNev(m_Record.hozzat_allamp);
            // Clearing the snapshots makes a second CancelEdit a no-op through the null check
            // above.
            m_Cache = null;
            m_lakcimCache = null;
            m_ideigleneslakcimCache = null;
            // Every bound property is raised after the restore because the backing values were
            // replaced wholesale. No setter fires on a cancel, so without these events the UI
            // would keep showing the edited values.
            FirePropertyChanged("CimIrszam");
            FirePropertyChanged("CimTelepules");
            FirePropertyChanged("CimKozterulet");
            FirePropertyChanged("CimKozteruletJelleg");
            FirePropertyChanged("CimHazszam");
            FirePropertyChanged("CimEpulet");
            FirePropertyChanged("CimLepcsohaz");
            FirePropertyChanged("CimEmelet");
            FirePropertyChanged("CimAjto");
            FirePropertyChanged("IdeigCimIrszam");
            FirePropertyChanged("IdeigCimTelepules");
            FirePropertyChanged("IdeigCimKozterulet");
            FirePropertyChanged("IdeigCimKozteruletJelleg");
            FirePropertyChanged("IdeigCimHazszam");
            FirePropertyChanged("IdeigCimEpulet");
            FirePropertyChanged("IdeigCimLepcsohaz");
            FirePropertyChanged("IdeigCimEmelet");
            FirePropertyChanged("IdeigCimAjto");
            FirePropertyChanged("HozzatTitulus");
            FirePropertyChanged("HozzatVezeteknev");
            FirePropertyChanged("HozzatNev");
            FirePropertyChanged("HozzatUtonev1");
            FirePropertyChanged("HozzatUtonev2");
            FirePropertyChanged("HozzatATitulus");
            FirePropertyChanged("HozzatAnyjaNeve");
            FirePropertyChanged("HozzatAVezeteknev");
            FirePropertyChanged("HozzatAUtonev1");
            FirePropertyChanged("HozzatAUtonev2");
            FirePropertyChanged("HozzatTipus");
            FirePropertyChanged("HozzatTipusNev");
            FirePropertyChanged("HozzatAllamp");
            FirePropertyChanged("AllamPolgNev");
            FirePropertyChanged("HozzatAdosz");
            FirePropertyChanged("HozzatSzulhely");
            FirePropertyChanged("HozzatSzuldat");
            FirePropertyChanged("HozzatTaj");
            FirePropertyChanged("HozzatGyszabiTol");
            FirePropertyChanged("HozzatGyszabiIg");
            FirePropertyChanged("HozzatAdokedvTol");
            FirePropertyChanged("HozzatAdokedvIg");
            FirePropertyChanged("HozzatFogyszabTol");
            FirePropertyChanged("HozzatFogyszabIg");
            FirePropertyChanged("HozzatNevForCskedv");
        }

        /// <summary>
        /// Commits by discarding the snapshots, since edits were already written into m_Record and
        /// the address objects; a later CancelEdit then returns early.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_lakcimCache = null;
            m_ideigleneslakcimCache = null;
        }
        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// IDataErrorInfo entry point: returns null for a valid property, for any name the switch
        /// does not handle and whenever InEditMode is false.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Checks twelve properties without stopping at the first failure, so every invalid field
        /// gets its event and error display in one call.
        /// </summary>
        public bool IsValid()
        {
            bool retval = true;
            // Raising PropertyChanged for a failing property makes a bound view read the indexer
            // again and show the message even if the user never touched that field.
            if (!string.IsNullOrEmpty(IsValid("HozzatVezeteknev")))
            {
                retval = false;
                FirePropertyChanged("HozzatVezeteknev");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatTitulus")))
            {
                retval = false;
                FirePropertyChanged("HozzatTitulus");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatUtonev1")))
            {
                retval = false;
                FirePropertyChanged("HozzatUtonev1");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatAdosz")))
            {
                retval = false;
                FirePropertyChanged("HozzatAdosz");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatTaj")))
            {
                retval = false;
                FirePropertyChanged("HozzatTaj");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatAllamp")))
            {
                retval = false;
                FirePropertyChanged("HozzatAllamp");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatGyszabiTol")))
            {
                retval = false;
                FirePropertyChanged("HozzatGyszabiTol");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatGyszabiIg")))
            {
                retval = false;
                FirePropertyChanged("HozzatGyszabiIg");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatAdokedvTol")))
            {
                retval = false;
                FirePropertyChanged("HozzatAdokedvTol");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatAdokedvIg")))
            {
                retval = false;
                FirePropertyChanged("HozzatAdokedvIg");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatFogyszabTol")))
            {
                retval = false;
                FirePropertyChanged("HozzatFogyszabTol");
            }
            if (!string.IsNullOrEmpty(IsValid("HozzatFogyszabIg")))
            {
                retval = false;
                FirePropertyChanged("HozzatFogyszabIg");
            }

            // Returns true outside edit mode, because the private check then returns null for
            // every property.
            return retval;
        }

        /// <summary>
        /// Returns an error message, or null when the value is valid or the property is not
        /// checked.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string retval = null;

            // Outside edit mode, no rule is evaluated at all.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "HozzatTitulus":
                        if (!string.IsNullOrWhiteSpace(HozzatTitulus))
                        {
                            // An empty or whitespace titulus is allowed; only a non-blank value is
                            // checked against the provider.
                            if (!dbclient.TitulusExists(HozzatTitulus))
                            {
                                retval = "Nem létező titulus!";
                            }
                        }
                        break;
                    case "HozzatVezeteknev":
                        // Surname and first given name are required except for type 5, where they
                        // may stay blank.
                        if (m_Record.hozzat_tipus != 5)
                        {
                            if (string.IsNullOrWhiteSpace(HozzatVezeteknev))
                            {
                                retval = "A vezetéknév kitöltése kötelező!";
                            }
                        }
                        break;
                    case "HozzatUtonev1":
                        if (m_Record.hozzat_tipus != 5)
                        {
                            if (string.IsNullOrWhiteSpace(HozzatUtonev1))
                            {
                                retval = "Az utónév kitöltése kötelező!";
                            }
                        }
                        break;
                    case "HozzatAdosz":
                        // The tax ID can only be checked together with a birth date; if either is
                        // missing, the field passes.
                        if ((!string.IsNullOrWhiteSpace(HozzatAdosz)) && (HozzatSzuldat != null))
                        {
                            // The cast is sound because the condition above already excludes a
                            // null birth date.
                            if (!SzamellClass.AdoazonEll(HozzatAdosz, (DateTime)HozzatSzuldat))
                            {
                                retval = "Hibás adóazonosító jel!";
                            }
                        }
                        break;
                    case "HozzatTaj":
                        if (!string.IsNullOrWhiteSpace(HozzatTaj))
                        {
                            if (!SzamellClass.TajszamEll(HozzatTaj))
                            {
                                retval = "Hibás tajszám!";
                            }
                        }
                        break;
                    case "HozzatAllamp":
                        if (!string.IsNullOrWhiteSpace(HozzatAllamp))
                        {
                            // The extra arguments 0, false and "" are passed as given; their
                            // meaning is defined by the provider method.
                            if (!dbclient.AllamkodExists(HozzatAllamp, 0, false, ""))
                            {
                                retval = "Nem létező ország!";
                            }
                        }
                        break;
                    case "HozzatGyszabiTol":
                    case "HozzatGyszabiIg":
                        // A range with either end empty is accepted; only two filled dates are
                        // compared.
                        if ((HozzatGyszabiTol != null) && (HozzatGyszabiIg != null))
                        {
                            // Equal dates pass, since only a start strictly later than the end is
                            // rejected; the two other date ranges follow the same rule.
                            if (HozzatGyszabiTol > HozzatGyszabiIg)
                            {
                                retval = "A gyerek után járó szabadság vége nem lehet korábbi, mint a kezdete!";
                            }
                        }
                        break;
                    // These disability leave dates are checked by the indexer and by IsValid().
                    case "HozzatFogyszabTol":
                    case "HozzatFogyszabIg":
                        if ((HozzatFogyszabTol != null) && (HozzatFogyszabIg != null))
                        {
                            if (HozzatFogyszabTol > HozzatFogyszabIg)
                            {
                                retval = "A fogyatékkal élő gyerek után járó szabadság vége nem lehet korábbi, mint a kezdete!";
                            }
                        }
                        break;
                    case "HozzatAdokedvTol":
                    case "HozzatAdokedvIg":
                        if ((HozzatAdokedvTol != null) && (HozzatAdokedvIg != null))
                        {
                            if (HozzatAdokedvTol > HozzatAdokedvIg)
                            {
                                retval = "Az adókedvezmény vége nem lehet korábbi, mint a kezdete!";
                            }
                        }
                        break;
                }
            }

            return retval;
        }

        /// <summary>
        /// Always null, so no object-level error is reported and all messages come from the
        /// per-property indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
        #endregion
        #endregion
    }
}
