/*
 * Wraps one new-employee record for a bound edit form. Each property reads or writes a field of
 * the wrapped UjDolgozoAdat, or of the address and extra-data objects parsed from its XML text,
 * and most setters raise PropertyChanged only when the value really changes. Code fields that have
 * a display name (country of birth, citizenship, employment type, feor08_kod, work site) come in
 * pairs: setting the code looks up the name, and setting a non-blank name looks up the code, both
 * through the berdataprovider. Yes/no flags stored as a short 0 or 1 are exposed as two
 * complementary booleans. Validation goes through IDataErrorInfo: the indexer and the
 * parameterless IsValid both call the private IsValid(string), which reports errors only while
 * InEditMode is true and queries the provider for some checks.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.ComponentModel;
using static berdotnet.SzamellClass;
using static berdotnet.strproc;

namespace berdotnet
{
    /// <summary>
    /// IDataErrorInfo is met by the string indexer and the Error property near the end. BeginEdit,
    /// CancelEdit and EndEdit are overrides, so the base class declares them.
    /// </summary>
    public class EditableUjDolgozoRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped record. Nearly every property reads and writes its nested data objects
        /// directly, so this record holds the edited values themselves.
        /// </summary>
        UjDolgozoAdat m_Record;
        UjDolgozoAdat m_Cache;
        /// <summary>
        /// Parsed by the constructor from the lakcim XML of DolgozoAdat. The Cim* properties edit
        /// this parsed object, not the XML text.
        /// </summary>
        cimtipus m_lakcim;
        /// <summary>
        /// Parsed from ideigleneslakcim in the same way and edited by the IdeigCim* properties.
        /// </summary>
        cimtipus m_ideigleneslakcim;
        /// <summary>
        /// Parsed from dolg_egyeb. The SzepkartyaAdat member behind the Szallas*, Szabadido* and
        /// Vendeglatas* properties and their validation lives here.
        /// </summary>
        dolgegyebtipus m_dolgegyeb;
        /// <summary>
        /// Gates all validation. While this is false, IsValid(string) returns null for every
        /// property name.
        /// </summary>
        private bool m_InEditMode = false;
        /// <summary>
        /// Serves the code/name lookups and the database-backed checks. The constructor uses it
        /// straight away, so a null provider throws a NullReferenceException there.
        /// </summary>
        berdataprovider dbclient = null;

        public EditableUjDolgozoRecord(berdataprovider DBClient, UjDolgozoAdat dolg)
        {
            // The provider has to be stored first, because the parsing and lookup calls below go
            // through this field.
            dbclient = DBClient;
            m_Record = dolg;
            // The address and extra-data XML is parsed only here. Later edits change the parsed
            // objects, not the XML strings in DolgozoAdat.
            m_lakcim = dbclient.CimXmlbol(m_Record.DolgozoAdat.lakcim);
            m_ideigleneslakcim = dbclient.CimXmlbol(m_Record.DolgozoAdat.ideigleneslakcim);
            m_dolgegyeb = dbclient.DolgEgyedAdatXmlbol(m_Record.DolgozoAdat.dolg_egyeb);
            // Only FeorNev and AlkMegnev are resolved on construction, and a blank code gives an
            // empty name without calling the provider. SzulorszagNev, AllampolgNev and
            // MunkavegzesHelye keep whatever the passed record already holds until their code side
            // is set.
            m_Record.FeorNev = string.IsNullOrWhiteSpace(m_Record.DolgAlkAdat.feor08_kod) ? "" : dbclient.FeorNev(m_Record.DolgAlkAdat.feor08_kod);
            m_Record.AlkMegnev = string.IsNullOrWhiteSpace(m_Record.DolgAlkAdat.alk_azon) ? "" : dbclient.AlkmodNev(m_Record.DolgAlkAdat.alk_azon);
        }

        /// <summary>
        /// The setter has no equality guard, so it notifies on every assignment. It also notifies
        /// FeorNevBeker, which is computed from this flag.
        /// </summary>
        public bool InEditMode { get => m_InEditMode;
            set
            {
                m_InEditMode = value;
                FirePropertyChanged(nameof(InEditMode));
                FirePropertyChanged(nameof(FeorNevBeker));
            }
        }

        /// <summary>
        /// These getters return the record's nested data objects and the parsed address and
        /// extra-data fields whole. Changes made through them raise no PropertyChanged from this
        /// class.
        /// </summary>
        public Dolgozo DolgozoAdat { get => m_Record.DolgozoAdat; }
        public Dolgalk DolgalkAdat { get => m_Record.DolgAlkAdat; }
        public Besber BesberAdat { get => m_Record.BesorolasiBerAdat; }
        public BDolgszak SzakkepzettsegAdat { get => m_Record.SzakkepzettsegAdat; }
        public DolgIskVeg IskolaivegzettsegAdat { get => m_Record.IskolaivegzettsegAdat; }
        public Dolgnyug NyugdijasAdat { get => m_Record.NyugdijasAdat; }
        public MunkVegHely MunkavegzesHelyeAdat { get => m_Record.MunkavegzesHelyeAdat; }
        public dolgegyebtipus DolgEgyeb { get => m_dolgegyeb; }
        public cimtipus Lakcim { get => m_lakcim;}
        public cimtipus IdeiglenesLakcim { get => m_ideigleneslakcim;}
        
        /// <summary>
        /// This value is passed together with the tax number to LetezoAdoazon when Adoszam is
        /// validated.
        /// </summary>
        public int DolgKod
        {
            get { return m_Record.DolgozoAdat.dolg_kod; }
            set
            {
                // Like the other simple setters, this one returns early when the stored value
                // already equals the new one, so a no-op assignment raises no PropertyChanged.
                if (m_Record.DolgozoAdat.dolg_kod == value) return;
                m_Record.DolgozoAdat.dolg_kod = value;
                FirePropertyChanged(nameof(DolgKod));
            }
        }

        /// <summary>
        /// Validation looks the title up with TitulusExists only when it is non-blank. A blank or
        /// whitespace-only title is accepted.
        /// </summary>
        public string Titulus
        {
            get
            {
                return m_Record.DolgozoAdat.titulus;
            }
            set
            {
                if (m_Record.DolgozoAdat.titulus == value) return;
                m_Record.DolgozoAdat.titulus = value;
                FirePropertyChanged(nameof(Titulus));
            }
        }

        /// <summary>
        /// Required: while editing, a null, empty or whitespace-only family name produces a
        /// validation message.
        /// </summary>
        public string Vezeteknev
        {
            get
            {
                return m_Record.DolgozoAdat.vezeteknev;
            }
            set
            {
                if (m_Record.DolgozoAdat.vezeteknev == value) return;
                m_Record.DolgozoAdat.vezeteknev = value;
                FirePropertyChanged(nameof(Vezeteknev));
            }
        }

        /// <summary>
        /// Required in the same way as Vezeteknev. Utonev2 below is not checked at all.
        /// </summary>
        public string Utonev1
        {
            get
            {
                return m_Record.DolgozoAdat.utonev1;
            }
            set
            {
                if (m_Record.DolgozoAdat.utonev1 == value) return;
                m_Record.DolgozoAdat.utonev1 = value;
                FirePropertyChanged(nameof(Utonev1));
            }
        }

        public string Utonev2
        {
            get
            {
                return m_Record.DolgozoAdat.utonev2;
            }
            set
            {
                if (m_Record.DolgozoAdat.utonev2 == value) return;
                m_Record.DolgozoAdat.utonev2 = value;
                FirePropertyChanged(nameof(Utonev2));
            }
        }

        /// <summary>
        /// Validation treats a blank value as an error. A non-blank value is first tested for
        /// duplicates and then, only if Szuldat is set, checked against the birth date with
        /// AdoazonEll.
        /// </summary>
        public string Adoszam
        {
            get
            {
                return m_Record.DolgozoAdat.adoszam;
            }
            set
            {
                if (m_Record.DolgozoAdat.adoszam == value) return;
                m_Record.DolgozoAdat.adoszam = value;
                FirePropertyChanged(nameof(Adoszam));
            }
        }

        /// <summary>
        /// The nullable comparison is lifted, so null to null is treated as unchanged and returns
        /// early.
        /// </summary>
        public DateTime? Szuldat
        {
            get
            {
                return m_Record.DolgozoAdat.szuldat;
            }
            set
            {
                if (m_Record.DolgozoAdat.szuldat == value) return;
                m_Record.DolgozoAdat.szuldat = value;
                FirePropertyChanged(nameof(Szuldat));
                // Adoszam is notified as well because its validation uses the birth date. The
                // notification makes bindings re-read Adoszam and query its error again.
                FirePropertyChanged(nameof(Adoszam));
            }
        }

        /// <summary>
        /// Checked with TajszamEll only when non-blank.
        /// </summary>
        public string Tajszam
        {
            get
            {
                return m_Record.DolgozoAdat.tajszam;
            }
            set
            {
                if (m_Record.DolgozoAdat.tajszam == value) return;
                m_Record.DolgozoAdat.tajszam = value;
                FirePropertyChanged(nameof(Tajszam));
            }
        }

        /// <summary>
        /// The SzVezeteknev, SzUtonev1/2 and AVezeteknev, AUtonev1/2 properties map to the szv* and
        /// av* fields of DolgozoAdat and take no part in validation.
        /// </summary>
        public string SzVezeteknev
        {
            get
            {
                return m_Record.DolgozoAdat.szvezeteknev;
            }
            set
            {
                if (m_Record.DolgozoAdat.szvezeteknev == value) return;
                m_Record.DolgozoAdat.szvezeteknev = value;
                FirePropertyChanged(nameof(SzVezeteknev));
            }
        }

        public string SzUtonev1
        {
            get
            {
                return m_Record.DolgozoAdat.szutonev1;
            }
            set
            {
                if (m_Record.DolgozoAdat.szutonev1 == value) return;
                m_Record.DolgozoAdat.szutonev1 = value;
                FirePropertyChanged(nameof(SzUtonev1));
            }
        }

        public string SzUtonev2
        {
            get
            {
                return m_Record.DolgozoAdat.szutonev2;
            }
            set
            {
                if (m_Record.DolgozoAdat.szutonev2 == value) return;
                m_Record.DolgozoAdat.szutonev2 = value;
                FirePropertyChanged(nameof(SzUtonev2));
            }
        }

        public string AVezeteknev
        {
            get
            {
                return m_Record.DolgozoAdat.avezeteknev;
            }
            set
            {
                if (m_Record.DolgozoAdat.avezeteknev == value) return;
                m_Record.DolgozoAdat.avezeteknev = value;
                FirePropertyChanged(nameof(AVezeteknev));
            }
        }

        public string AUtonev1
        {
            get
            {
                return m_Record.DolgozoAdat.autonev1;
            }
            set
            {
                if (m_Record.DolgozoAdat.autonev1 == value) return;
                m_Record.DolgozoAdat.autonev1 = value;
                FirePropertyChanged(nameof(AUtonev1));
            }
        }

        public string AUtonev2
        {
            get
            {
                return m_Record.DolgozoAdat.autonev2;
            }
            set
            {
                if (m_Record.DolgozoAdat.autonev2 == value) return;
                m_Record.DolgozoAdat.autonev2 = value;
                FirePropertyChanged(nameof(AUtonev2));
            }
        }

        /// <summary>
        /// The country-of-birth code. Validation checks it with AllamkodExists when non-blank.
        /// </summary>
        public string Szulorszag
        {
            get
            {
                return m_Record.DolgozoAdat.szulorszag;
            }
            set
            {
                if (m_Record.DolgozoAdat.szulorszag == value) return;
                m_Record.DolgozoAdat.szulorszag = value;
                // A blank code clears the name to an empty string without a provider call;
                // otherwise AllamNev supplies the name. The name field is written directly rather
                // than through SzulorszagNev, so that setter's reverse lookup does not run.
                m_Record.SzulorszagNev = string.IsNullOrWhiteSpace(m_Record.DolgozoAdat.szulorszag) ? "" : dbclient.AllamNev(m_Record.DolgozoAdat.szulorszag);
                FirePropertyChanged(nameof(Szulorszag));
                FirePropertyChanged(nameof(SzulorszagNev));
            }
        }

        public string SzulorszagNev
        {
            get
            {
                return m_Record.SzulorszagNev;
            }
            set
            {
                if (m_Record.SzulorszagNev == value) return;
                m_Record.SzulorszagNev = value;
                // Only a non-blank name is turned back into a code with AllamKod. Clearing the
                // name leaves the previous Szulorszag code in place. The code is written to the
                // field directly, which keeps the two setters from calling each other.
                if (!string.IsNullOrWhiteSpace(m_Record.SzulorszagNev)) m_Record.DolgozoAdat.szulorszag = dbclient.AllamKod(m_Record.SzulorszagNev);
                FirePropertyChanged(nameof(Szulorszag));
                FirePropertyChanged(nameof(SzulorszagNev));
            }
        }

        public string Szulhely
        {
            get
            {
                return m_Record.DolgozoAdat.szulhely;
            }
            set
            {
                if (m_Record.DolgozoAdat.szulhely == value) return;
                m_Record.DolgozoAdat.szulhely = value;
                FirePropertyChanged(nameof(Szulhely));
            }
        }

        /// <summary>
        /// A static table, so all instances share one collection. Its codes 0 and 1 are the values
        /// Neme stores and NemMegnev searches for.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_NemTipus = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass{ Kod = 0, Nev = "Férfi" },
            new KodTablaClass{ Kod = 1, Nev = "Nő" }
        };
        public static ObservableCollection<KodTablaClass> NemTipusok
        {
            get { return m_NemTipus; }
        }
        /// <summary>
        /// The setter also notifies NemMegnev, because that name is derived from this code.
        /// </summary>
        public short? Neme
        {
            get
            {
                return m_Record.DolgozoAdat.neme;
            }
            set
            {
                if (m_Record.DolgozoAdat.neme == value) return;
                m_Record.DolgozoAdat.neme = value;
                FirePropertyChanged(nameof(Neme));
                FirePropertyChanged(nameof(NemMegnev));
            }
        }

        /// <summary>
        /// Searches the gender table from the start and takes the first entry whose Kod equals
        /// neme. Example: neme 1 matches the second entry and returns its Nev. A null neme, or a
        /// code not in the table, matches nothing and gives the empty string.
        /// </summary>
        public string NemMegnev
        {
            get
            {
                string result = "";
                foreach (var v in m_NemTipus)
                {
                    if (v.Kod == m_Record.DolgozoAdat.neme)
                    {
                        result = v.Nev;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Stored on the record itself rather than in DolgozoAdat, and not validated here.
        /// </summary>
        public DateTime? NyugdijKezd
        {
            get
            {
                return m_Record.NyugdijKezd;
            }
            set
            {
                if (m_Record.NyugdijKezd == value) return;
                m_Record.NyugdijKezd = value;
                FirePropertyChanged(nameof(NyugdijKezd));
            }
        }

        /// <summary>
        /// Maps to nytorzsszam and has no validation rule.
        /// </summary>
        public string NyugTorzsszam
        {
            get
            {
                return m_Record.DolgozoAdat.nytorzsszam;
            }
            set
            {
                if (m_Record.DolgozoAdat.nytorzsszam == value) return;
                m_Record.DolgozoAdat.nytorzsszam = value;
                FirePropertyChanged(nameof(NyugTorzsszam));
            }
        }

        /// <summary>
        /// Each Cim* property edits the m_lakcim object parsed in the constructor and notifies only
        /// its own name.
        /// </summary>
        public string CimIrszam
        {
            get
            {
                return m_lakcim.Irszam;
            }
            set
            {
                if (m_lakcim.Irszam == value) return;
                m_lakcim.Irszam = value;
                FirePropertyChanged(nameof(CimIrszam));
            }
        }

        public string CimTelepules
        {
            get
            {
                return m_lakcim.Telepules;
            }
            set
            {
                if (m_lakcim.Telepules == value) return;
                m_lakcim.Telepules = value;
                FirePropertyChanged(nameof(CimTelepules));
            }
        }

        public string CimKozterulet
        {
            get
            {
                return m_lakcim.Kozterulet;
            }
            set
            {
                if (m_lakcim.Kozterulet == value) return;
                m_lakcim.Kozterulet = value;
                FirePropertyChanged(nameof(CimKozterulet));
            }
        }

        public string CimKozteruletJelleg
        {
            get
            {
                return m_lakcim.KozteruletJelleg;
            }
            set
            {
                if (m_lakcim.KozteruletJelleg == value) return;
                m_lakcim.KozteruletJelleg = value;
                FirePropertyChanged(nameof(CimKozteruletJelleg));
            }
        }

        public string CimHazszam
        {
            get
            {
                return m_lakcim.Hazszam;
            }
            set
            {
                if (m_lakcim.Hazszam == value) return;
                m_lakcim.Hazszam = value;
                FirePropertyChanged(nameof(CimHazszam));
            }
        }

        public string CimEpulet
        {
            get
            {
                return m_lakcim.Epulet;
            }
            set
            {
                if (m_lakcim.Epulet == value) return;
                m_lakcim.Epulet = value;
                FirePropertyChanged(nameof(CimEpulet));
            }
        }

        public string CimLepcsohaz
        {
            get
            {
                return m_lakcim.Lepcsohaz;
            }
            set
            {
                if (m_lakcim.Lepcsohaz == value) return;
                m_lakcim.Lepcsohaz = value;
                FirePropertyChanged(nameof(CimLepcsohaz));
            }
        }

        public string CimEmelet
        {
            get
            {
                return m_lakcim.Emelet;
            }
            set
            {
                if (m_lakcim.Emelet == value) return;
                m_lakcim.Emelet = value;
                FirePropertyChanged(nameof(CimEmelet));
            }
        }

        public string CimAjto
        {
            get
            {
                return m_lakcim.Ajto;
            }
            set
            {
                if (m_lakcim.Ajto == value) return;
                m_lakcim.Ajto = value;
                FirePropertyChanged(nameof(CimAjto));
            }
        }

        /// <summary>
        /// Each IdeigCim* property edits m_ideigleneslakcim in the same way as the Cim* properties
        /// edit the permanent address.
        /// </summary>
        public string IdeigCimIrszam
        {
            get
            {
                return m_ideigleneslakcim.Irszam;
            }
            set
            {
                if (m_ideigleneslakcim.Irszam == value) return;
                m_ideigleneslakcim.Irszam = value;
                FirePropertyChanged(nameof(IdeigCimIrszam));
            }
        }

        public string IdeigCimTelepules
        {
            get
            {
                return m_ideigleneslakcim.Telepules;
            }
            set
            {
                if (m_ideigleneslakcim.Telepules == value) return;
                m_ideigleneslakcim.Telepules = value;
                FirePropertyChanged(nameof(IdeigCimTelepules));
            }
        }

        public string IdeigCimKozterulet
        {
            get
            {
                return m_ideigleneslakcim.Kozterulet;
            }
            set
            {
                if (m_ideigleneslakcim.Kozterulet == value) return;
                m_ideigleneslakcim.Kozterulet = value;
                FirePropertyChanged(nameof(IdeigCimKozterulet));
            }
        }

        public string IdeigCimKozteruletJelleg
        {
            get
            {
                return m_ideigleneslakcim.KozteruletJelleg;
            }
            set
            {
                if (m_ideigleneslakcim.KozteruletJelleg == value) return;
                m_ideigleneslakcim.KozteruletJelleg = value;
                FirePropertyChanged(nameof(IdeigCimKozteruletJelleg));
            }
        }

        public string IdeigCimHazszam
        {
            get
            {
                return m_ideigleneslakcim.Hazszam;
            }
            set
            {
                if (m_ideigleneslakcim.Hazszam == value) return;
                m_ideigleneslakcim.Hazszam = value;
                FirePropertyChanged(nameof(IdeigCimHazszam));
            }
        }

        public string IdeigCimEpulet
        {
            get
            {
                return m_ideigleneslakcim.Epulet;
            }
            set
            {
                if (m_ideigleneslakcim.Epulet == value) return;
                m_ideigleneslakcim.Epulet = value;
                FirePropertyChanged(nameof(IdeigCimEpulet));
            }
        }

        public string IdeigCimLepcsohaz
        {
            get
            {
                return m_ideigleneslakcim.Lepcsohaz;
            }
            set
            {
                if (m_ideigleneslakcim.Lepcsohaz == value) return;
                m_ideigleneslakcim.Lepcsohaz = value;
                FirePropertyChanged(nameof(IdeigCimLepcsohaz));
            }
        }

        public string IdeigCimEmelet
        {
            get
            {
                return m_ideigleneslakcim.Emelet;
            }
            set
            {
                if (m_ideigleneslakcim.Emelet == value) return;
                m_ideigleneslakcim.Emelet = value;
                FirePropertyChanged(nameof(IdeigCimEmelet));
            }
        }

        public string IdeigCimAjto
        {
            get
            {
                return m_ideigleneslakcim.Ajto;
            }
            set
            {
                if (m_ideigleneslakcim.Ajto == value) return;
                m_ideigleneslakcim.Ajto = value;
                FirePropertyChanged(nameof(IdeigCimAjto));
            }
        }

        /// <summary>
        /// The setter also notifies CsaladiAllapotNev, which is derived from this code.
        /// </summary>
        public short? CsaladiAllapot
        {
            get
            {
                return m_Record.DolgozoAdat.csaladiallapot;
            }
            set
            {
                if (m_Record.DolgozoAdat.csaladiallapot == value) return;
                m_Record.DolgozoAdat.csaladiallapot = value;
                FirePropertyChanged(nameof(CsaladiAllapot));
                FirePropertyChanged(nameof(CsaladiAllapotNev));
            }
        }

        /// <summary>
        /// Uses the same first-match search as NemMegnev, over the marital-status table whose codes
        /// run from 1 to 4. A null or 0 value, or any other unlisted code, gives an empty string.
        /// </summary>
        public string CsaladiAllapotNev
        {
            get
            {
                string result = "";
                foreach (var v in m_CsaladiAllapotTipus)
                {
                    if (v.Kod == m_Record.DolgozoAdat.csaladiallapot)
                    {
                        result = v.Nev;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Static field initializers run before any instance of the class exists, so declaring this
        /// table after CsaladiAllapotNev does not matter. All instances share the collection.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_CsaladiAllapotTipus = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass{ Kod = 1, Nev = "Nőtlen/Hajadon" },
            new KodTablaClass{ Kod = 2, Nev = "Házas" },
            new KodTablaClass{ Kod = 3, Nev = "Elvált" },
            new KodTablaClass{ Kod = 4, Nev = "Özvegy" }
        };
        public static ObservableCollection<KodTablaClass> CsaladiAllapotTipusok
        {
            get { return m_CsaladiAllapotTipus; }
        }

        /// <summary>
        /// The citizenship code. It uses AllamPolgNev for its name, a separate lookup from the
        /// AllamNev used by Szulorszag.
        /// </summary>
        public string Allampolg
        {
            get
            {
                return m_Record.DolgozoAdat.allampolg;
            }
            set
            {
                if (m_Record.DolgozoAdat.allampolg == value) return;
                m_Record.DolgozoAdat.allampolg = value;
                // As with Szulorszag, a blank code clears the name without a provider call, and
                // the name field is written directly.
                m_Record.AllampolgNev = string.IsNullOrWhiteSpace(m_Record.DolgozoAdat.allampolg) ? "" : dbclient.AllamPolgNev(m_Record.DolgozoAdat.allampolg);
                FirePropertyChanged(nameof(Allampolg));
                FirePropertyChanged(nameof(AllampolgNev));
            }
        }

        public string AllampolgNev
        {
            get
            {
                return m_Record.AllampolgNev;
            }
            set
            {
                if (m_Record.AllampolgNev == value) return;
                m_Record.AllampolgNev = value;
                // A non-blank name is resolved with AllamKodforAllamp. A blank name leaves the
                // citizenship code unchanged.
                if (!string.IsNullOrWhiteSpace(m_Record.AllampolgNev)) m_Record.DolgozoAdat.allampolg = dbclient.AllamKodforAllamp(m_Record.AllampolgNev);
                FirePropertyChanged(nameof(Allampolg));
                FirePropertyChanged(nameof(AllampolgNev));
            }
        }

        /// <summary>
        /// Maps to szemigszam and has no validation rule.
        /// </summary>
        public string SzemigSzam
        {
            get
            {
                return m_Record.DolgozoAdat.szemigszam;
            }
            set
            {
                if (m_Record.DolgozoAdat.szemigszam == value) return;
                m_Record.DolgozoAdat.szemigszam = value;
                FirePropertyChanged(nameof(SzemigSzam));
            }
        }

        /// <summary>
        /// Normalizes a non-empty giro account number of fewer than 26 characters into three
        /// dash-separated blocks of 8 digits. Each block is trimmed and right-padded with '0', and
        /// missing blocks are filled with zeros. For example,
        /// "11773016-1111-2" becomes "11773016-11110000-20000000", which is 8+1+8+1+8 = 26
        /// characters. Empty values and values of 26 or more characters are stored as typed, and
        /// null is stored as null. The equality check runs before normalization, so re-entering the already
        /// normalized string is a no-op.
        /// </summary>
        public string Bankszam
        {
            get
            {
                return m_Record.DolgozoAdat.bankszam;
            }
            set
            {
                if (m_Record.DolgozoAdat.bankszam == value) return;
                if (value != null)
                {
                    string tempbankszam = "";
                    // Only lengths 1 to 25 are normalized. Example without dashes: "12345678" is
                    // one block, which becomes "12345678-"; appending the zero blocks and cutting
                    // at 26 gives "12345678-00000000-00000000".
                    if (value.Length > 0 && value.Length < 26)
                    {
                        // Splitting on '-' always yields at least one block, and an empty block
                        // between two dashes becomes eight zeros.
                        string[] blokkok = value.Split('-');
                        foreach (var v in blokkok)
                        {
                            // Each block is cut or padded to exactly 8 characters, so a
                            // 10-character block such as "1234567890" keeps only "12345678". A
                            // dash follows every block, the last included, and the cut below
                            // removes it.
                            tempbankszam += (v.AllTrim() + new string('0', 8)).Substring(0, 8) + "-";
                        }
                        // Fills missing blocks with zeros, then drops the trailing dash and any
                        // blocks past the third, so the stored form is exactly 26 characters.
                        tempbankszam = (tempbankszam + "00000000-00000000-").Substring(0, 26);
                    }
                    else
                    {
                        tempbankszam = value;
                    }
                    m_Record.DolgozoAdat.bankszam = tempbankszam;
                }
                else
                {
                    m_Record.DolgozoAdat.bankszam = value;
                }
                // The notification fires for null and for normalized values alike, once the stored
                // value has changed.
                FirePropertyChanged(nameof(Bankszam));
            }
        }

        /// <summary>
        /// Stored as typed and never validated.
        /// </summary>
        public string Telefon
        {
            get
            {
                return m_Record.DolgozoAdat.telefon;
            }
            set
            {
                if (m_Record.DolgozoAdat.telefon == value) return;
                m_Record.DolgozoAdat.telefon = value;
                FirePropertyChanged(nameof(Telefon));
            }
        }

        /// <summary>
        /// The indexer validates a non-blank value with IsEmailValid. Email is not in the list
        /// checked by the public IsValid(), so an invalid email does not make that method return
        /// false.
        /// </summary>
        public string Email
        {
            get
            {
                return m_Record.DolgozoAdat.email;
            }
            set
            {
                if (m_Record.DolgozoAdat.email == value) return;
                m_Record.DolgozoAdat.email = value;
                FirePropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// Unlike Bankszam, the three account numbers in SzepkartyaAdat are stored exactly as
        /// typed. Validation passes this raw text to GiroEll when it is non-blank.
        /// </summary>
        public string SzallasBanksz
        {
            get
            {
                return m_dolgegyeb.SzepkartyaAdat.SzallasBanksz;
            }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzallasBanksz == value) return;
                m_dolgegyeb.SzepkartyaAdat.SzallasBanksz = value;
                FirePropertyChanged(nameof(SzallasBanksz));
            }
        }

        /// <summary>
        /// The *Kedvez strings have no validation rule.
        /// </summary>
        public string SzallasKedvez
        {
            get
            {
                return m_dolgegyeb.SzepkartyaAdat.SzallasKedvez;
            }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzallasKedvez == value) return;
                m_dolgegyeb.SzepkartyaAdat.SzallasKedvez = value;
                FirePropertyChanged(nameof(SzallasKedvez));
            }
        }

        public string SzabadidoBanksz
        {
            get
            {
                return m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz;
            }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz == value) return;
                m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz = value;
                FirePropertyChanged(nameof(SzabadidoBanksz));
            }
        }

        public string SzabadidoKedvez
        {
            get
            {
                return m_dolgegyeb.SzepkartyaAdat.SzabadidoKedvez;
            }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzabadidoKedvez == value) return;
                m_dolgegyeb.SzepkartyaAdat.SzabadidoKedvez = value;
                FirePropertyChanged(nameof(SzabadidoKedvez));
            }
        }

        public string VendeglatasBanksz
        {
            get
            {
                return m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz;
            }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz == value) return;
                m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz = value;
                FirePropertyChanged(nameof(VendeglatasBanksz));
            }
        }

        public string VendeglatasKedvez
        {
            get
            {
                return m_dolgegyeb.SzepkartyaAdat.VendeglatasKedvez;
            }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.VendeglatasKedvez == value) return;
                m_dolgegyeb.SzepkartyaAdat.VendeglatasKedvez = value;
                FirePropertyChanged(nameof(VendeglatasKedvez));
            }
        }

        /// <summary>
        /// A short code whose choices come from BelepoAlkalmazasModok.
        /// </summary>
        public short Alkalmazas
        {
            get
            {
                return m_Record.Alkalmazas;
            }
            set
            {
                if (m_Record.Alkalmazas == value) return;
                m_Record.Alkalmazas = value;
                FirePropertyChanged(nameof(Alkalmazas));
            }
        }

        /// <summary>
        /// Returns prgvar's collection on each read. The static property gives every record the
        /// same choice list.
        /// </summary>
        public static ObservableCollection<KodTablaClass> BelepoAlkalmazasModok
        {
            get { return prgvar.BelepoAlkalmazasModok; }
        }

        /// <summary>
        /// Validated only while RogzitAlkmodot is true. In that case it is required and may not
        /// fall in a year later than the latest period in prgvar.idoszakok.
        /// </summary>
        public DateTime? DolgAlkBelep
        {
            get
            {
                return m_Record.DolgAlkAdat.dolg_alk_belep;
            }
            set
            {
                if (m_Record.DolgAlkAdat.dolg_alk_belep == value) return;
                m_Record.DolgAlkAdat.dolg_alk_belep = value;
                FirePropertyChanged(nameof(DolgAlkBelep));
            }
        }

        /// <summary>
        /// Stored on the record itself and not validated here.
        /// </summary>
        public DateTime? ElozoJogVege
        {
            get
            {
                return m_Record.ElozoJogVege;
            }
            set
            {
                if (m_Record.ElozoJogVege == value) return;
                m_Record.ElozoJogVege = value;
                FirePropertyChanged(nameof(ElozoJogVege));
            }
        }

        /// <summary>
        /// The employment-type code. It also decides, through AlkmodKellHetiora, whether Hetiora is
        /// required when RogzitAlkmodot is set.
        /// </summary>
        public string AlkAzon
        {
            get
            {
                return m_Record.DolgAlkAdat.alk_azon;
            }
            set
            {
                if (m_Record.DolgAlkAdat.alk_azon == value) return;
                m_Record.DolgAlkAdat.alk_azon = value;
                // A blank code clears AlkMegnev without a provider call; otherwise AlkmodNev
                // supplies the name.
                m_Record.AlkMegnev = string.IsNullOrWhiteSpace(m_Record.DolgAlkAdat.alk_azon) ? "" : dbclient.AlkmodNev(m_Record.DolgAlkAdat.alk_azon);
                FirePropertyChanged(nameof(AlkAzon));
                FirePropertyChanged(nameof(AlkMegnev));
            }
        }

        public string AlkMegnev
        {
            get
            {
                return m_Record.AlkMegnev;
            }
            set
            {
                if (m_Record.AlkMegnev == value) return;
                m_Record.AlkMegnev = value;
                // Unlike the other name setters, a blank name here also clears alk_azon to an
                // empty string. A non-blank name is translated with AlkmodKod.
                m_Record.DolgAlkAdat.alk_azon = string.IsNullOrWhiteSpace(m_Record.AlkMegnev) ? "" : dbclient.AlkmodKod(m_Record.AlkMegnev);
                FirePropertyChanged(nameof(AlkAzon));
                FirePropertyChanged(nameof(AlkMegnev));
            }
        }

        /// <summary>
        /// Besides the name, this setter notifies FeorNevBeker, which is true only while this code
        /// is blank during editing.
        /// </summary>
        public string FeorKod
        {
            get
            {
                return m_Record.DolgAlkAdat.feor08_kod;
            }
            set
            {
                if (m_Record.DolgAlkAdat.feor08_kod == value) return;
                m_Record.DolgAlkAdat.feor08_kod = value;
                // The name is written directly to the record field, so the FeorNev setter's
                // reverse lookup is not triggered.
                m_Record.FeorNev = string.IsNullOrWhiteSpace(m_Record.DolgAlkAdat.feor08_kod) ? "" : dbclient.FeorNev(m_Record.DolgAlkAdat.feor08_kod);
                FirePropertyChanged(nameof(FeorKod));
                FirePropertyChanged(nameof(FeorNev));
                FirePropertyChanged(nameof(FeorNevBeker));
            }
        }

        /// <summary>
        /// When this changes, Hetiora and DolgAlkBelep are notified as well, because their
        /// validation applies only while this flag is true. The notification makes bindings query
        /// both errors again.
        /// </summary>
        public bool RogzitAlkmodot
        {
            get
            {
                return m_Record.RogzitAlkmodot;
            }
            set
            {
                if (m_Record.RogzitAlkmodot == value) return;
                m_Record.RogzitAlkmodot = value;
                FirePropertyChanged(nameof(RogzitAlkmodot));
                FirePropertyChanged(nameof(Hetiora));
                FirePropertyChanged(nameof(DolgAlkBelep));
            }
        }

        public bool FeorNevBeker
        {
            // Example: with InEditMode true and feor08_kod null, empty or whitespace-only, this is
            // true. Outside edit mode it is false whatever the code holds.
            get { return string.IsNullOrWhiteSpace(m_Record.DolgAlkAdat.feor08_kod) && m_InEditMode; }
        }

        public string FeorNev
        {
            get
            {
                return m_Record.FeorNev;
            }
            set
            {
                if (m_Record.FeorNev == value) return;
                m_Record.FeorNev = value;
                // This calls the provider's FeorKod method, not the property of the same name on
                // this class. A blank name leaves the previous code in place.
                if (!string.IsNullOrWhiteSpace(m_Record.FeorNev)) m_Record.DolgAlkAdat.feor08_kod = dbclient.FeorKod(m_Record.FeorNev);
                FirePropertyChanged(nameof(FeorKod));
                FirePropertyChanged(nameof(FeorNev));
            }
        }

        public string MunkavegzesHelye
        {
            get
            {
                return m_Record.MunkavegzesHelye;
            }
            set
            {
                if (m_Record.MunkavegzesHelye == value) return;
                // The name is stored and notified first. Only a non-blank name is then resolved to
                // telephely_id with the provider's TelephelyId, and a blank name leaves the id
                // unchanged.
                m_Record.MunkavegzesHelye = value;
                FirePropertyChanged(nameof(MunkavegzesHelye));
                // The id is written to the field directly, so the TelephelyId setter's reverse
                // name lookup does not run.
                if (!string.IsNullOrWhiteSpace(m_Record.MunkavegzesHelye)) m_Record.MunkavegzesHelyeAdat.telephely_id = dbclient.TelephelyId(m_Record.MunkavegzesHelye);
                FirePropertyChanged(nameof(TelephelyId));
            }
        }

        /// <summary>
        /// Maps to dolg_alk_munk and has no validation rule.
        /// </summary>
        public string Munkakor
        {
            get
            {
                return m_Record.DolgAlkAdat.dolg_alk_munk;
            }
            set
            {
                if (m_Record.DolgAlkAdat.dolg_alk_munk == value) return;
                m_Record.DolgAlkAdat.dolg_alk_munk = value;
                FirePropertyChanged(nameof(Munkakor));
            }
        }

        /// <summary>
        /// In validation, a value of 0 counts as missing just as null does.
        /// </summary>
        public short? Hetiora
        {
            get
            {
                return m_Record.DolgAlkAdat.dolg_alk_ora;
            }
            set
            {
                if (m_Record.DolgAlkAdat.dolg_alk_ora == value) return;
                m_Record.DolgAlkAdat.dolg_alk_ora = value;
                FirePropertyChanged(nameof(Hetiora));
            }
        }

        /// <summary>
        /// One short flag exposed as two booleans: SzakkepzettsegIgen is true for 1 and
        /// SzakkepzettsegNem for 0. If the short holds any other value, both read false until one
        /// of them is set.
        /// </summary>
        public bool SzakkepzettsegIgen
        {
            get
            {
                return m_Record.Szakkepzettseg == 1;
            }
            set
            {
                // && binds tighter than ||, so this returns when asked for true and the flag is
                // already 1, or asked for false and the flag is already 0. Example: with the flag
                // at 1, setting false writes 0, and both properties are notified, so
                // SzakkepzettsegNem then reads true.
                if (value && m_Record.Szakkepzettseg == 1 || !value && m_Record.Szakkepzettseg == 0) return;
                m_Record.Szakkepzettseg = value ? (short)1 : (short)0;
                FirePropertyChanged(nameof(SzakkepzettsegIgen));
                FirePropertyChanged(nameof(SzakkepzettsegNem));
            }
        }

        public bool SzakkepzettsegNem
        {
            get
            {
                return m_Record.Szakkepzettseg == 0;
            }
            set
            {
                // The mirror of the SzakkepzettsegIgen guard: true needs the flag to be 0 already,
                // and false needs it to be 1.
                if (value && m_Record.Szakkepzettseg == 0 || !value && m_Record.Szakkepzettseg == 1) return;
                m_Record.Szakkepzettseg = value ? (short)0 : (short)1;
                FirePropertyChanged(nameof(SzakkepzettsegNem));
                FirePropertyChanged(nameof(SzakkepzettsegIgen));
            }
        }

        /// <summary>
        /// The date of the qualification, kept in SzakkepzettsegAdat. It is not validated and not
        /// tied to the yes/no flag.
        /// </summary>
        public DateTime? DolgSzakDatum
        {
            get
            {
                return m_Record.SzakkepzettsegAdat.dolgszak_datum ;
            }
            set
            {
                if (m_Record.SzakkepzettsegAdat.dolgszak_datum == value) return;
                m_Record.SzakkepzettsegAdat.dolgszak_datum = value;
                FirePropertyChanged(nameof(DolgSzakDatum));
            }
        }

        /// <summary>
        /// The same two-boolean scheme over CsaladiKedvezmeny. Each setter notifies both properties
        /// because one short backs them both.
        /// </summary>
        public bool CsaladiKedvezmenyIgen
        {
            get
            {
                return m_Record.CsaladiKedvezmeny == 1;
            }
            set
            {
                if (value && m_Record.CsaladiKedvezmeny == 1 || !value && m_Record.CsaladiKedvezmeny == 0) return;
                m_Record.CsaladiKedvezmeny = value ? (short)1 : (short)0;
                FirePropertyChanged(nameof(CsaladiKedvezmenyIgen));
                FirePropertyChanged(nameof(CsaladiKedvezmenyNem));
            }
        }

        public bool CsaladiKedvezmenyNem
        {
            get
            {
                return m_Record.CsaladiKedvezmeny == 0;
            }
            set
            {
                if (value && m_Record.CsaladiKedvezmeny == 0 || !value && m_Record.CsaladiKedvezmeny == 1) return;
                m_Record.CsaladiKedvezmeny = value ? (short)0 : (short)1;
                FirePropertyChanged(nameof(CsaladiKedvezmenyNem));
                FirePropertyChanged(nameof(CsaladiKedvezmenyIgen));
            }
        }

        /// <summary>
        /// The same two-boolean scheme over Nyugdijas.
        /// </summary>
        public bool NyugdijasIgen
        {
            get
            {
                return m_Record.Nyugdijas == 1;
            }
            set
            {
                if (value && m_Record.Nyugdijas == 1 || !value && m_Record.Nyugdijas == 0) return;
                m_Record.Nyugdijas = value ? (short)1 : (short)0;
                FirePropertyChanged(nameof(NyugdijasIgen));
                FirePropertyChanged(nameof(NyugdijasNem));
            }
        }

        public bool NyugdijasNem
        {
            get
            {
                return m_Record.Nyugdijas == 0;
            }
            set
            {
                if (value && m_Record.Nyugdijas == 0 || !value && m_Record.Nyugdijas == 1) return;
                m_Record.Nyugdijas = value ? (short)0 : (short)1;
                FirePropertyChanged(nameof(NyugdijasNem));
                FirePropertyChanged(nameof(NyugdijasIgen));
            }
        }

        /// <summary>
        /// The same two-boolean scheme over IfjuHazas.
        /// </summary>
        public bool IfjuHazasIgen
        {
            get
            {
                return m_Record.IfjuHazas == 1;
            }
            set
            {
                if (value && m_Record.IfjuHazas == 1 || !value && m_Record.IfjuHazas == 0) return;
                m_Record.IfjuHazas = value ? (short)1 : (short)0;
                FirePropertyChanged(nameof(IfjuHazasIgen));
                FirePropertyChanged(nameof(IfjuHazasNem));
            }
        }

        public bool IfjuHazasNem
        {
            get
            {
                return m_Record.IfjuHazas == 0;
            }
            set
            {
                if (value && m_Record.IfjuHazas == 0 || !value && m_Record.IfjuHazas == 1) return;
                m_Record.IfjuHazas = value ? (short)0 : (short)1;
                FirePropertyChanged(nameof(IfjuHazasNem));
                FirePropertyChanged(nameof(IfjuHazasIgen));
            }
        }

        /// <summary>
        /// The same two-boolean scheme over TartosanAllasKereso.
        /// </summary>
        public bool TartosanAllasKeresoIgen
        {
            get
            {
                return m_Record.TartosanAllasKereso == 1;
            }
            set
            {
                if (value && m_Record.TartosanAllasKereso == 1 || !value && m_Record.TartosanAllasKereso == 0) return;
                m_Record.TartosanAllasKereso = value ? (short)1 : (short)0;
                FirePropertyChanged(nameof(TartosanAllasKeresoIgen));
                FirePropertyChanged(nameof(TartosanAllasKeresoNem));
            }
        }

        public bool TartosanAllasKeresoNem
        {
            get
            {
                return m_Record.TartosanAllasKereso == 0;
            }
            set
            {
                if (value && m_Record.TartosanAllasKereso == 0 || !value && m_Record.TartosanAllasKereso == 1) return;
                m_Record.TartosanAllasKereso = value ? (short)0 : (short)1;
                FirePropertyChanged(nameof(TartosanAllasKeresoNem));
                FirePropertyChanged(nameof(TartosanAllasKeresoIgen));
            }
        }

        /// <summary>
        /// The same two-boolean scheme over SulyosFogyatekos.
        /// </summary>
        public bool SulyosFogyatekosIgen
        {
            get
            {
                return m_Record.SulyosFogyatekos == 1;
            }
            set
            {
                if (value && m_Record.SulyosFogyatekos == 1 || !value && m_Record.SulyosFogyatekos == 0) return;
                m_Record.SulyosFogyatekos = value ? (short)1 : (short)0;
                FirePropertyChanged(nameof(SulyosFogyatekosIgen));
                FirePropertyChanged(nameof(SulyosFogyatekosNem));
            }
        }

        public bool SulyosFogyatekosNem
        {
            get
            {
                return m_Record.SulyosFogyatekos == 0;
            }
            set
            {
                if (value && m_Record.SulyosFogyatekos == 0 || !value && m_Record.SulyosFogyatekos == 1) return;
                m_Record.SulyosFogyatekos = value ? (short)0 : (short)1;
                FirePropertyChanged(nameof(SulyosFogyatekosNem));
                FirePropertyChanged(nameof(SulyosFogyatekosIgen));
            }
        }

        /// <summary>
        /// The same two-boolean scheme over VanMasikJogviszonya.
        /// </summary>
        public bool VanMasikJogviszonyaIgen
        {
            get
            {
                return m_Record.VanMasikJogviszonya == 1;
            }
            set
            {
                if (value && m_Record.VanMasikJogviszonya == 1 || !value && m_Record.VanMasikJogviszonya == 0) return;
                m_Record.VanMasikJogviszonya = value ? (short)1 : (short)0;
                FirePropertyChanged(nameof(VanMasikJogviszonyaIgen));
                FirePropertyChanged(nameof(VanMasikJogviszonyaNem));
            }
        }

        public bool VanMasikJogviszonyaNem
        {
            get
            {
                return m_Record.VanMasikJogviszonya == 0;
            }
            set
            {
                if (value && m_Record.VanMasikJogviszonya == 0 || !value && m_Record.VanMasikJogviszonya == 1) return;
                m_Record.VanMasikJogviszonya = value ? (short)0 : (short)1;
                FirePropertyChanged(nameof(VanMasikJogviszonyaNem));
                FirePropertyChanged(nameof(VanMasikJogviszonyaIgen));
            }
        }

        /// <summary>
        /// A short code whose choices come from BelepoSzochoKedv.
        /// </summary>
        public short SzochoKezdvezmenyreJogosult
        {
            get
            {
                return m_Record.SzochoKezdvezmenyreJogosult;
            }
            set
            {
                if (m_Record.SzochoKezdvezmenyreJogosult == value) return;
                m_Record.SzochoKezdvezmenyreJogosult = value;
                FirePropertyChanged(nameof(SzochoKezdvezmenyreJogosult));
            }
        }

        public static ObservableCollection<KodTablaClass> BelepoSzochoKedv
        {
            get { return prgvar.BelepoSzochoKedv; }
        }

        /// <summary>
        /// Stored as given. No range check is made, so zero and negative counts are accepted here.
        /// </summary>
        public int GyerekekSzama
        {
            get
            {
                return m_Record.GyerekekSzama;
            }
            set
            {
                if (m_Record.GyerekekSzama == value) return;
                m_Record.GyerekekSzama = value;
                FirePropertyChanged(nameof(GyerekekSzama));
            }
        }

        /// <summary>
        /// A nullable amount kept in BesorolasiBerAdat and not validated here.
        /// </summary>
        public decimal? Ber
        {
            get
            {
                return m_Record.BesorolasiBerAdat.ber;
            }
            set
            {
                if (m_Record.BesorolasiBerAdat.ber == value) return;
                m_Record.BesorolasiBerAdat.ber = value;
                FirePropertyChanged(nameof(Ber));
            }
        }

        /// <summary>
        /// The type code for the amount in Ber. Its choices come from BesorolasiberTipusok.
        /// </summary>
        public short BesberTipus
        {
            get
            {
                return m_Record.BesorolasiBerAdat.tipus;
            }
            set
            {
                if (m_Record.BesorolasiBerAdat.tipus == value) return;
                m_Record.BesorolasiBerAdat.tipus = value;
                FirePropertyChanged(nameof(BesberTipus));
            }
        }

        public static ObservableCollection<KodTablaClass> BesorolasiberTipusok
        {
            get { return prgvar.BesorolasiberTipusok; }
        }

        /// <summary>
        /// Vegzettseg, Kibocsato and Okiratsz are text fields of SzakkepzettsegAdat with no
        /// validation rule.
        /// </summary>
        public string Vegzettseg
        {
            get
            {
                return m_Record.SzakkepzettsegAdat.vegzettseg;
            }
            set
            {
                if (m_Record.SzakkepzettsegAdat.vegzettseg == value) return;
                m_Record.SzakkepzettsegAdat.vegzettseg = value;
                FirePropertyChanged(nameof(Vegzettseg));
            }
        }

        public string Kibocsato
        {
            get
            {
                return m_Record.SzakkepzettsegAdat.kibocsato;
            }
            set
            {
                if (m_Record.SzakkepzettsegAdat.kibocsato == value) return;
                m_Record.SzakkepzettsegAdat.kibocsato = value;
                FirePropertyChanged(nameof(Kibocsato));
            }
        }

        public string Okiratsz
        {
            get
            {
                return m_Record.SzakkepzettsegAdat.okiratsz;
            }
            set
            {
                if (m_Record.SzakkepzettsegAdat.okiratsz == value) return;
                m_Record.SzakkepzettsegAdat.okiratsz = value;
                FirePropertyChanged(nameof(Okiratsz));
            }
        }

        /// <summary>
        /// The school-level code in IskolaivegzettsegAdat. Its choices come from BelepoIskVeg.
        /// </summary>
        public int IskVegKod
        {
            get
            {
                return m_Record.IskolaivegzettsegAdat.isk_veg;
            }
            set
            {
                if (m_Record.IskolaivegzettsegAdat.isk_veg == value) return;
                m_Record.IskolaivegzettsegAdat.isk_veg = value;
                FirePropertyChanged(nameof(IskVegKod));
            }
        }

        public int TelephelyId
        {
            get
            {
                return m_Record.MunkavegzesHelyeAdat.telephely_id;
            }
            set
            {
                if (m_Record.MunkavegzesHelyeAdat.telephely_id == value) return;
                m_Record.MunkavegzesHelyeAdat.telephely_id = value;
                FirePropertyChanged(nameof(TelephelyId));
                // Id 0 clears the site name to an empty string without a provider call; any other
                // id is resolved by TelephelyNev. The name field is written directly, so
                // MunkavegzesHelye's reverse lookup does not run.
                m_Record.MunkavegzesHelye = m_Record.MunkavegzesHelyeAdat.telephely_id == 0 ? "" : dbclient.TelephelyNev(m_Record.MunkavegzesHelyeAdat.telephely_id);
                FirePropertyChanged(nameof(MunkavegzesHelye));
            }
        }

        public static ObservableCollection<KodTablaClass> BelepoIskVeg
        {
            get { return prgvar.BelepoIskVeg; }
        }

        public override void BeginEdit()
        {
        }

        public override void CancelEdit()
        {
        }

        public override void EndEdit()
        {
        }

        public string this[string propertyName]
        {
            get
            {
                // A null or empty result means the property has no error. Because this forwards to
                // the private IsValid, every property reports no error outside edit mode.
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // These 13 checks must all return null or empty for the result to be true. The &&
            // chain stops at the first failure, so later checks, including provider queries, are
            // skipped. Outside edit mode each check returns null, so the method returns true.
            bool result = string.IsNullOrEmpty(IsValid("Vezeteknev")) &&
                          string.IsNullOrEmpty(IsValid("Titulus")) &&
                          string.IsNullOrEmpty(IsValid("Utonev1")) &&
                          string.IsNullOrEmpty(IsValid("Adoszam")) &&
                          string.IsNullOrEmpty(IsValid("Tajszam")) &&
                          string.IsNullOrEmpty(IsValid("Szulorszag")) &&
                          string.IsNullOrEmpty(IsValid("Allampolg")) &&
                          string.IsNullOrEmpty(IsValid("Bankszam")) &&
                          string.IsNullOrEmpty(IsValid("SzallasBanksz")) &&
                          string.IsNullOrEmpty(IsValid("VendeglatasBanksz")) &&
                          string.IsNullOrEmpty(IsValid("SzabadidoBanksz")) &&
                          string.IsNullOrEmpty(IsValid("DolgAlkBelep")) && 
                          string.IsNullOrEmpty(IsValid("Hetiora"));
            return result;
        }

        /// <summary>
        /// Returns null when there is no error, or a Hungarian message for the rule that failed.
        /// Property names are matched as literal strings, so renaming a property means updating its
        /// case here and its entry in IsValid(). Names without a case fall through to default and
        /// never report an error.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string result = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "Titulus":
                        if (!string.IsNullOrWhiteSpace(Titulus))
                        {
                            // The check only runs for a non-blank title, and the provider decides
                            // whether the title is known.
                            if (!dbclient.TitulusExists(Titulus))
                            {
                                result = "Nem létező titulus!";
                            }
                        };
                        break;
                    case "Vezeteknev":
                        if (string.IsNullOrWhiteSpace(Vezeteknev))
                        {
                            result = "A vezetéknév kitöltése kötelező!";
                        }
                        break;
                    case "Utonev1":
                        if (string.IsNullOrWhiteSpace(Utonev1))
                        {
                            result = "Az utónév kitöltése kötelező!";
                        }
                        break;
                    case "Adoszam":
                        if (!string.IsNullOrWhiteSpace(Adoszam))
                        {
                            // The duplicate check runs before the format check, so a number that
                            // is both already in use and malformed reports only the duplicate
                            // message.
                            if (dbclient.LetezoAdoazon(Adoszam, DolgKod))
                            {
                                result = "Már létező adóazonosító jel!";
                            }
                            else if (Szuldat.HasValue)
                            {
                                // Without a birth date this format check is skipped, and a
                                // non-duplicate number passes.
                                if (!AdoazonEll(Adoszam, Szuldat.Value))
                                {
                                    result = "Hibás adószám!";
                                }
                            }
                        }
                        else
                        {
                            // A null, empty or whitespace-only tax number is always an error while
                            // editing.
                            result = "Az adóazonosító jel kitöltése kötelező!";
                        }
                        break;
                    case "Tajszam":
                        if (!string.IsNullOrWhiteSpace(Tajszam))
                        {
                            if (!TajszamEll(Tajszam))
                            {
                                result = "Hibás tajszám!";
                            }
                        };
                        break;
                    case "Szulorszag":
                        if (!string.IsNullOrWhiteSpace(Szulorszag))
                        {
                            // The same existence check, with the same extra arguments, serves both
                            // country of birth and citizenship.
                            if (!dbclient.AllamkodExists(Szulorszag, 0, false, ""))
                            {
                                result = "Nem létező ország!";
                            }
                        };
                        break;
                    case "Allampolg":
                        if (!string.IsNullOrWhiteSpace(Allampolg))
                        {
                            if (!dbclient.AllamkodExists(Allampolg, 0, false, ""))
                            {
                                result = "Nem létező ország!";
                            }
                        };
                        break;
                    case "Bankszam":
                        if (!string.IsNullOrWhiteSpace(Bankszam))
                        {
                            // For inputs shorter than 26 characters, GiroEll sees the normalized
                            // dashed form, because the Bankszam setter stored it that way.
                            if (!GiroEll(Bankszam))
                            {
                                result = "Hibás bankszámlaszám!";
                            }
                        };
                        break;
                    case "SzallasBanksz":
                        if (!string.IsNullOrWhiteSpace(m_dolgegyeb.SzepkartyaAdat.SzallasBanksz))
                        {
                            // These three checks read the raw values from SzepkartyaAdat, since
                            // their setters do not normalize.
                            if (!GiroEll(m_dolgegyeb.SzepkartyaAdat.SzallasBanksz))
                            {
                                result = "Hibás bankszámlaszám!";
                            }
                        };
                        break;
                    case "SzabadidoBanksz":
                        if (!string.IsNullOrWhiteSpace(m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz))
                        {
                            if (!GiroEll(m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz))
                            {
                                result = "Hibás bankszámlaszám!";
                            }
                        };
                        break;
                    case "VendeglatasBanksz":
                        if (!string.IsNullOrWhiteSpace(m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz))
                        {
                            if (!GiroEll(m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz))
                            {
                                result = "Hibás bankszámlaszám!";
                            }
                        };
                        break;
                    case "Email":
                        if (!string.IsNullOrWhiteSpace(Email))
                        {
                            // IsEmailValid runs only on a non-blank address. A blank email is
                            // accepted.
                            if(!IsEmailValid(Email))
                            {
                                result = "Hibás email cím!";
                            }
                        };
                        break;
                    case "Hetiora":
                        if (RogzitAlkmodot)
                        {
                            // With a nullable short, Hetiora == 0 is false for null, hence the
                            // separate HasValue test. Null and 0 both count as missing, but the
                            // rule applies only when AlkmodKellHetiora says the employment type
                            // needs weekly hours.
                            if (Hetiora == 0 || !Hetiora.HasValue)
                            {
                                if (dbclient.AlkmodKellHetiora(AlkAzon))
                                {
                                    result = "A heti munkaidő órák kitöltése kötelező!";
                                }
                            }
                        }
                        break;
                    case "DolgAlkBelep":
                        if (RogzitAlkmodot)
                        {
                            if (!DolgAlkBelep.HasValue)
                            {
                                result = "A belépés dátumának kitöltése kötelező!";
                            }
                            else if (DolgAlkBelep.Value.Year > prgvar.idoszakok.Select(i => i.idoszak_azonosito).Max())
                            {
                                result = "A belépés dátumának megnyitott évbe kell esnie!";
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        public string Error
        {
            // No object-level error is ever reported. All messages come from the indexer, per
            // property.
            get { return null; }
        }
    }
}
