/*
 * Wraps one form-field definition record and its row parameters as a bindable, editable and
 * self-validating object. Plain properties pass straight through to the record or the
 * row-parameter object and raise change notifications. The row-parameter formula string is also
 * split by KepletErtelmez into flags and texts: field type, display condition, page-first markers,
 * repeat marker with its options, and true/false texts. Every setter of those parts calls
 * KepletOsszerak, which rebuilds the formula string from them. BeginEdit snapshots the record and
 * parameters, CancelEdit restores and re-parses them, and EndEdit discards the snapshot.
 * Validation runs only in edit mode and checks expressions with the shared KifejezesKiertekelo,
 * replacing its current expression.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    /// <summary>
    /// IEditableObject is served by the BeginEdit, CancelEdit and EndEdit overrides, and
    /// IDataErrorInfo by the string indexer and Error. Change notification goes through the base
    /// class's FirePropertyChanged, always with the public property name so bindings can re-read
    /// it.
    /// </summary>
    public class EditableApehnyomtKepletRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped record. The pass-through setters write into it directly, and CancelEdit
        /// copies snapshot values back into this same object instead of replacing it.
        /// </summary>
        private ApehNyomtKeplet m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null outside an edit, which is how CancelEdit knows
        /// there is nothing to restore.
        /// </summary>
        private ApehNyomtKeplet m_Cache;

        /// <summary>
        /// Row parameters decoded from the record. Its Keplet string is what KepletOsszerak writes
        /// and KepletErtelmez reads. CancelEdit replaces this reference with the snapshot object.
        /// </summary>
        private apehnyomtsorparamtipus m_SorParam;
        /// <summary>
        /// Snapshot of the row parameters taken by BeginEdit and cleared again by CancelEdit and
        /// EndEdit.
        /// </summary>
        private apehnyomtsorparamtipus m_SorParam_Cache;

        /// <summary>
        /// Data provider passed in by the caller; the loading constructor uses it to turn the
        /// record's sorparam into m_SorParam.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Gates validation: the private IsValid reports errors only while this is true, so
        /// bindings see no errors outside an edit.
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// A mezőáltalános értelmezésével összefüggő változók
        /// </summary>
        private bool m_FeltetelesenMegjelenitendMezo = false;
        /// <summary>
        /// Condition text that sits between « and » in the formula. It only has an effect while
        /// m_FeltetelesenMegjelenitendMezo is set.
        /// </summary>
        private string m_KepletFeltetel = string.Empty;
        /// <summary>
        /// Working buffer of KepletErtelmez: the formula after the condition, shortened step by
        /// step as each leading marker is consumed. KepletOsszerak also falls back to it as the
        /// body when m_MezoTipus is outside 0, 1 and 2.
        /// </summary>
        private string m_FeltetelNelkuliKeplet = string.Empty;
        /// <summary>
        /// Expression of a calculated field (type 1), written after "=" or "*=" in the formula.
        /// </summary>
        private string m_KiszamolandoKeplet = string.Empty;
        /// <summary>
        /// Literal text of a text field (type 0); it forms the formula body as is.
        /// </summary>
        private string m_Szoveg = string.Empty;
        /// <summary>
        /// Texts of a type 2 field, written as {true;false} in the formula.
        /// </summary>
        private string m_IgazSzoveg = string.Empty;
        private string m_HamisSzoveg = string.Empty;

        /// <summary>
        /// Only meaningful with the "%" repeat marker; it is stored as a second "%" right after the
        /// marker.
        /// </summary>
        private bool m_EvesIsmetlodo = false;

        /// <summary>
        /// For type 1 fields it selects the "*=" prefix instead of "=".
        /// </summary>
        private bool m_AlkmodraOsszesit = false;

        /// <summary>
        /// Written as "&amp;" in the formula; m_AlkmodSzures and m_Alkmodok add a "(…)" filter
        /// right after it.
        /// </summary>
        private bool m_AlkmodOldalElsoMezo = false;
        /// <summary>
        /// Written as "ß" in the formula.
        /// </summary>
        private bool m_DolgozoOldalElsoMezo = false;
        private bool m_AlkmodSzures = false;
        private string m_Alkmodok = string.Empty;
        /// <summary>
        /// When set, m_IsmetlodoJel is emitted in the formula, followed by its options.
        /// </summary>
        private bool m_IsmetlodoAdat = false;
        private string m_IsmetlodoJel = string.Empty;
        /// <summary>
        /// 0, 1 or 2, matching the BiztositasSzuneteltetesek codes. In the formula they become no
        /// suffix, "-" or "+" after the "^" marker.
        /// </summary>
        private short m_Biztszun = 0;
        /// <summary>
        /// Number written last in the repeat segment. Null means it is left out.
        /// </summary>
        private short? m_IsmetlesUgras = null;
        /// <summary>
        /// Number written before a "/" in the repeat segment. Null means neither the number nor the
        /// "/" is written.
        /// </summary>
        private short? m_EgyoldalraKiirhatoIsmetlodoAdatokSzama = null;
        /// <summary>
        /// Codes of MezoTipusok: 0 text, 1 calculated, 2 true/false constant. SzovegMezo,
        /// SzamoltMezo and FeltMezo test these same values.
        /// </summary>
        private short m_MezoTipus = 0;

        /// <summary>
        /// Each of these three flags adds its own prefix (AT1, AT2, AT3) to the start of the
        /// formula.
        /// </summary>
        private bool m_AtalanyAdozoElsoHonapOldalElsoMezo = false;
        private bool m_AtalanyAdozoMasodikHonapOldalElsoMezo = false;
        private bool m_AtalanyAdozoHarmadikHonapOldalElsoMezo = false;

        /// <summary>
        /// Expression checker supplied by the caller and shared with it. Validation assigns its
        /// Kifejezes property, so its previous expression is lost.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert = null;

        /// <summary>
        /// Static, so all instances share one list for the combo box. The codes must stay equal to
        /// the m_MezoTipus values used in KepletOsszerak and KepletErtelmez.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_MezoTipusok =
            new ObservableCollection<KodTablaClass>()
            {
                new KodTablaClass() {Kod = 0, Nev = "Szöveges mező"},
                new KodTablaClass() {Kod = 1, Nev = "Számolt mező"},
                new KodTablaClass() {Kod = 2, Nev = "Feltétel értékétől függően megjelenítendő konstans"}
            };

        /// <summary>
        /// Static choice list for BiztSzun. Codes 1 and 2 are the ones KepletOsszerak turns into
        /// "-" and "+".
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_BiztositasSzuneteltetesek =
            new ObservableCollection<KodTablaClass>()
            {
                new KodTablaClass() {Kod = 0, Nev = "Minden kieső idő"},
                new KodTablaClass() {Kod = 1, Nev = "Csak a biztosítás szüneteltetése kieső idők"},
                new KodTablaClass() {Kod = 2, Nev = "Csak a nem biztosítás szüneteltetés kieső idők"}
            };

        /// <summary>
        /// Ismétlődő jelek listája
        /// Figyelem!!!!!!!!
        /// Ha ezen elemek valamelyikét módosítod, akkor a BERApeh nyomtatványok čsoportos feldolgozó
        /// gyujto.php programjának is ide illesztenie kell a módosítást.
        /// Itt is meg van jegyezve egy, hogy szinkronban kell tartani a módosítást: "(BerApeh_prgban_vanIlyenListaJelekbol)" 
        /// </summary>
        private static ObservableCollection<KodTablaStringClass> m_IsmetlodoJelek =
            new ObservableCollection<KodTablaStringClass>()
            {
                new KodTablaStringClass() {Kod = @"\", Nev = @"Nem rendszeres jövedelem adatok -\" },
                new KodTablaStringClass() {Kod = "^", Nev = "Kiesőidő adatok - ^"},
                new KodTablaStringClass() {Kod = "Ł", Nev = "Betegszabadság - Ł"},
                new KodTablaStringClass() {Kod = "÷", Nev = "Nem természetes - ÷"},
                new KodTablaStringClass() {Kod = @"~", Nev = @"Egyszerűsített foglalkoztatott - ~" },
                new KodTablaStringClass() {Kod = "Đ", Nev = "Szakképzettség - Đ"},
                new KodTablaStringClass() {Kod = "%", Nev = "Családi adókedvezmény - %"},
                new KodTablaStringClass() {Kod = "ł", Nev = "Anyasági ellátásban része(sült)sülő munkaerőpiacra lépő személy adatai - ł"},
                new KodTablaStringClass() {Kod = "#", Nev = "Kisadózó vállalkozás adatai - #"}
            };

        /// <summary>
        /// Üres Nyomtatvány bejegyzés object
        /// </summary>
        public EditableApehnyomtKepletRecord(berdataprovider DBClient, KifejezesKiertekelo kifkiert)
        {
            // Neither constructor parses the formula. The decomposed properties keep their
            // defaults until KepletErtelmez is called. If they are set first, KepletOsszerak
            // rebuilds Keplet from those defaults.
            this.dbclient = DBClient;
            m_Record = new ApehNyomtKeplet();
            m_SorParam = new apehnyomtsorparamtipus();
            m_KifKiert = kifkiert;
        }
        /// <summary>
        /// Konkrét nyomtabtványkeplet sor betöltése
        /// </summary>
        public EditableApehnyomtKepletRecord(berdataprovider DBClient, ApehNyomtKeplet keplet, KifejezesKiertekelo kifkiert)
        {
            this.dbclient = DBClient;
            m_Record = keplet;
            // The decoded row parameters come from the record's sorparam via the provider. The
            // formula they contain still has to be split with KepletErtelmez.
            m_SorParam = dbclient.ApehnyomtparXmlbol(keplet.sorparam);
            m_KifKiert = kifkiert;
        }

        /// <summary>
        /// The record being edited. The pass-through properties below read and write its fields.
        /// </summary>
        public ApehNyomtKeplet Record
        {
            get
            {
                return m_Record;
            }
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // The setter always notifies, even when the value is unchanged.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public KifejezesKiertekelo Kifkiert
        {
            get { return m_KifKiert; }
        }

        /// <summary>
        /// Static lists are returned through instance properties so the view can bind to them
        /// through this object.
        /// </summary>
        public ObservableCollection<KodTablaClass> MezoTipusok
        {
            get
            {
                return m_MezoTipusok;
            }
        }

        public ObservableCollection<KodTablaStringClass> IsmetlodoJelek
        {
            get
            {
                return m_IsmetlodoJelek;
            }
        }

        public ObservableCollection<KodTablaClass> BiztositasSzuneteltetesek
        {
            get
            {
                return m_BiztositasSzuneteltetesek;
            }
        }

        /// <summary>
        /// Each pass-through setter writes only when the value differs and then notifies under its
        /// own name. An equal assignment therefore raises no event.
        /// </summary>
        public short Ev
        {
            get
            {
                return m_Record.ev;
            }
            set
            {
                if (m_Record.ev != value)
                {
                    m_Record.ev = value;
                    FirePropertyChanged("Ev");
                }
            }
        }

        public string NyomtipAzon
        {
            get
            {
                return m_Record.nyomtip_azon;
            }
            set
            {
                if (m_Record.nyomtip_azon != value)
                {
                    m_Record.nyomtip_azon = value;
                    FirePropertyChanged("NyomtipAzon");
                }
            }
        }

        public string Kod
        {
            get
            {
                return m_Record.kod;
            }
            set
            {
                if (m_Record.kod != value)
                {
                    m_Record.kod = value;
                    FirePropertyChanged("Kod");
                }
            }
        }

        public string EAzon
        {
            get
            {
                return m_Record.eazon;
            }
            set
            {
                if (m_Record.eazon != value)
                {
                    m_Record.eazon = value;
                    FirePropertyChanged("EAzon");
                }
            }
        }

        public string AdoAzon
        {
            get
            {
                return m_Record.adoazon;
            }
            set
            {
                if (m_Record.adoazon != value)
                {
                    m_Record.adoazon = value;
                    FirePropertyChanged("AdoAzon");
                }
            }
        }

        public string AdatTip
        {
            get
            {
                return m_Record.adattip;
            }
            set
            {
                if (m_Record.adattip != value)
                {
                    m_Record.adattip = value;
                    FirePropertyChanged("AdatTip");
                }
            }
        }

        /// <summary>
        /// maxhossz is nullable and the getter reads .Value, which throws InvalidOperationException
        /// when the record holds no value. Sor and Oszlop read their fields the same way.
        /// </summary>
        public short MaxHossz
        {
            get
            {
                return m_Record.maxhossz.Value;
            }
            set
            {
                if (m_Record.maxhossz != value)
                {
                    m_Record.maxhossz = value;
                    FirePropertyChanged("MaxHossz");
                }
            }
        }

        public string Lap
        {
            get
            {
                return m_Record.lap;
            }
            set
            {
                if (m_Record.lap != value)
                {
                    m_Record.lap = value;
                    FirePropertyChanged("Lap");
                }
            }
        }

        /// <summary>
        /// Same nullable access as MaxHossz: reading throws when the record's sor has no value.
        /// </summary>
        public short Sor
        {
            get
            {
                return m_Record.sor.Value;
            }
            set
            {
                if (m_Record.sor != value)
                {
                    m_Record.sor = value;
                    FirePropertyChanged("Sor");
                }
            }
        }

        public short Oszlop
        {
            get
            {
                return m_Record.oszlop.Value;
            }
            set
            {
                if (m_Record.oszlop != value)
                {
                    m_Record.oszlop = value;
                    FirePropertyChanged("Oszlop");
                }
            }
        }

        /// <summary>
        /// CancelEdit swaps in the snapshot object, so this returns a different instance after a
        /// cancel than before it.
        /// </summary>
        public apehnyomtsorparamtipus SorParam
        {
            get
            {
                return m_SorParam;
            }
        }
        /// <summary>
        /// Writing this stores the raw string without re-parsing it, so the decomposed properties
        /// keep their old values. The next setter of any of them rebuilds Keplet and overwrites
        /// what was stored here.
        /// </summary>
        public string Keplet
        {
            get
            {
                return m_SorParam.Keplet;
            }
            set
            {
                if (m_SorParam.Keplet != value)
                {
                    m_SorParam.Keplet = value;
                    FirePropertyChanged("Keplet");
                }
            }
        }

        /// <summary>
        /// Public name differs from the underlying field: it maps to DinamikusIsm.
        /// </summary>
        public short Dinamikus
        {
            get
            {
                return m_SorParam.DinamikusIsm;
            }
            set
            {
                if (m_SorParam.DinamikusIsm != value)
                {
                    m_SorParam.DinamikusIsm = value;
                    FirePropertyChanged("Dinamikus");
                }
            }
        }

        public short DinamikusOldal
        {
            get
            {
                return m_SorParam.DinamikusOldal;
            }
            set
            {
                if (m_SorParam.DinamikusOldal != value)
                {
                    m_SorParam.DinamikusOldal = value;
                    FirePropertyChanged("DinamikusOldal");
                }
            }
        }

        public short Ezerre
        {
            get
            {
                return m_SorParam.Ezerre;
            }
            set
            {
                if (m_SorParam.Ezerre != value)
                {
                    m_SorParam.Ezerre = value;
                    FirePropertyChanged("Ezerre");
                }
            }
        }

        public string Feltetel
        {
            get
            {
                return m_SorParam.Feltetel;
            }
            set
            {
                if (m_SorParam.Feltetel != value)
                {
                    m_SorParam.Feltetel = value;
                    FirePropertyChanged("Feltetel");
                }
            }
        }

        public short IntervallEv
        {
            get
            {
                return m_SorParam.IntervallEv;
            }
            set
            {
                if (m_SorParam.IntervallEv != value)
                {
                    m_SorParam.IntervallEv = value;
                    FirePropertyChanged("IntervallEv");
                }
            }
        }

        public string IntervallKezd
        {
            get
            {
                return m_SorParam.IntervallKezd;
            }
            set
            {
                if (m_SorParam.IntervallKezd != value)
                {
                    m_SorParam.IntervallKezd = value;
                    FirePropertyChanged("IntervallKezd");
                }
            }
        }

        public string IntervallVeg
        {
            get
            {
                return m_SorParam.IntervallVeg;
            }
            set
            {
                if (m_SorParam.IntervallVeg != value)
                {
                    m_SorParam.IntervallVeg = value;
                    FirePropertyChanged("IntervallVeg");
                }
            }
        }

        public short KellNulla
        {
            get
            {
                return m_SorParam.KellNulla;
            }
            set
            {
                if (m_SorParam.KellNulla != value)
                {
                    m_SorParam.KellNulla = value;
                    FirePropertyChanged("KellNulla");
                }
            }
        }

        public short Hasznalt
        {
            get
            {
                return m_SorParam.Hasznalt;
            }
            set
            {
                if (m_SorParam.Hasznalt != value)
                {
                    m_SorParam.Hasznalt = value;
                    FirePropertyChanged("Hasznalt");
                }
            }
        }

        /// <summary>
        /// virtuális tulajdonság a "^" jelölőhöz, hogy bindelhető legyen bele az összes checkbox
        /// ahol ebben a jelben több alternatíva közül lehet választani
        /// </summary>
        public bool KiesIsmetles
        {
            // Read-only and derived. The IsmetlodoAdat and IsmetlodoJel setters raise its change
            // event, as they do for the other three marker flags.
            get
            {
                return m_IsmetlodoAdat && m_IsmetlodoJel == "^";
            }
        }

        /// <summary>
        /// virtuális tulajdonság a "%" jelölőhöz, hogy bindelhető legyen bele az összes checkbox
        /// </summary>
        public bool CsaladiIsmetles
        {
            get
            {
                return m_IsmetlodoAdat && m_IsmetlodoJel == "%";
            }
        }

        /// <summary>
        /// virtuális tulajdonság a "ł" jelölőhöz, hogy bindelhető legyen bele az összes checkbox
        /// </summary>
        public bool KerelemIsmetles
        {
            get
            {
                return m_IsmetlodoAdat && m_IsmetlodoJel == "ł";
            }
        }
        
        /// <summary>
        /// virtuális tulajdonság a "#" jelölőhöz, hogy bindelhető legyen bele az összes checkbox
        /// </summary>
        public bool KATAIsmetles
        {
            get
            {
                return m_IsmetlodoAdat && m_IsmetlodoJel == "#";
            }
        }

        /// <summary>
        /// a mezőértelmezés
        /// </summary>
        public short MezoTipus
        {
            get
            {
                return m_MezoTipus;
            }
            set
            {
                if (m_MezoTipus != value)
                {
                    // The formula is rebuilt before the notifications. The three derived type
                    // flags are announced because they all read m_MezoTipus.
                    m_MezoTipus = value;
                    KepletOsszerak();
                    FirePropertyChanged("MezoTipus");
                    FirePropertyChanged("SzamoltMezo");
                    FirePropertyChanged("SzovegMezo");
                    FirePropertyChanged("FeltMezo");
                }
            }
        }

        public bool FeltetelesenMegjelenitendMezo
        {
            get
            {
                return m_FeltetelesenMegjelenitendMezo;
            }
            set
            {
                if (m_FeltetelesenMegjelenitendMezo != value)
                {
                    // MezoTipus and KepletFeltetel are re-announced because their validation rules
                    // read this flag. Bindings that show errors then re-query them.
                    m_FeltetelesenMegjelenitendMezo = value;
                    KepletOsszerak();
                    FirePropertyChanged("FeltetelesenMegjelenitendMezo");
                    FirePropertyChanged("KepletFeltetel");
                    FirePropertyChanged("MezoTipus");
                }
            }
        }

        /// <summary>
        /// a képletmező, ha feltételesen megjelenítendő
        /// </summary>
        public string KepletFeltetel
        {
            get
            {
                return m_KepletFeltetel;
            }
            set
            {
                if (m_KepletFeltetel != value)
                {
                    // The condition only enters the formula while FeltetelesenMegjelenitendMezo is
                    // set. Changing it otherwise still rebuilds Keplet, but Keplet does not
                    // change.
                    m_KepletFeltetel = value;
                    KepletOsszerak();
                    FirePropertyChanged("KepletFeltetel");
                    FirePropertyChanged("FeltetelesenMegjelenitendMezo");
                    FirePropertyChanged("Keplet");
                }
            }
        }

        /// <summary>
        /// Ha ez számolt mező, akkor ez a képlete
        /// </summary>
        public string KiszamolandoKeplet
        {
            get
            {
                return m_KiszamolandoKeplet;
            }
            set
            {
                if (m_KiszamolandoKeplet != value)
                {
                    // This expression is used in the formula and validated only when MezoTipus is
                    // 1.
                    m_KiszamolandoKeplet = value;
                    KepletOsszerak();
                    FirePropertyChanged("KiszamolandoKeplet");
                }
            }
        }

        /// <summary>
        /// Ez egy sima szöveges mező
        /// </summary>
        public string Szoveg
        {
            get
            {
                return m_Szoveg;
            }
            set
            {
                if (m_Szoveg != value)
                {
                    // Used as the formula body only when MezoTipus is 0.
                    m_Szoveg = value;
                    KepletOsszerak();
                    FirePropertyChanged("Szoveg");
                }
            }
        }


        public string IgazSzoveg
        {
            get
            {
                return m_IgazSzoveg;
            }
            set
            {
                if (m_IgazSzoveg != value)
                {
                    // Used only when MezoTipus is 2. It is written before the ";" inside the
                    // braces, and HamisSzoveg after it.
                    m_IgazSzoveg = value;
                    KepletOsszerak();
                    FirePropertyChanged("IgazSzoveg");
                }
            }
        }

        public string HamisSzoveg
        {
            get
            {
                return m_HamisSzoveg;
            }
            set
            {
                if (m_HamisSzoveg != value)
                {
                    m_HamisSzoveg = value;
                    KepletOsszerak();
                    FirePropertyChanged("HamisSzoveg");
                }
            }
        }
        /// <summary>
        /// These three flags are derived from m_MezoTipus and have no setters. The MezoTipus setter
        /// and CancelEdit raise their change events.
        /// </summary>
        public bool SzamoltMezo
        {
            get { return m_MezoTipus == 1; }
        }
        public bool SzovegMezo
        {
            get { return m_MezoTipus == 0; }
        }
        public bool FeltMezo
        {
            get { return m_MezoTipus == 2; }
        }

        /// <summary>
        /// azt jelenti, hogy ez a mező az összes nyomtatvány alkalmazotthoz lesz osszesítve.
        /// </summary>
        public bool AlkmodraOsszesit
        {
            get
            {
                return m_AlkmodraOsszesit;
            }
            set
            {
                if (m_AlkmodraOsszesit != value)
                {
                    // Only affects calculated fields: type 1 gets "*=" when set and "=" when not.
                    m_AlkmodraOsszesit = value;
                    KepletOsszerak();
                    FirePropertyChanged("AlkmodraOsszesit");
                }
            }
        }

        /// <summary>
        /// ilyenkor ez a mező csak a minden nyomtatvány elején találhatónak számít
        /// </summary>
        public bool AlkmodOldalElsoMezo
        {
            get
            {
                return m_AlkmodOldalElsoMezo;
            }
            set
            {
                if (m_AlkmodOldalElsoMezo != value)
                {
                    // Adds "&" to the formula. The Alkmodok filter is written only when both this
                    // and AlkmodSzures are set.
                    m_AlkmodOldalElsoMezo = value;
                    KepletOsszerak();
                    FirePropertyChanged("AlkmodOldalElsoMezo");
                }
            }
        }

        /// <summary>
        /// ilyenkor ez a mező csak a minden nyomtatvány elején találhatónak számít
        /// </summary>
        public bool AtalanyAdozoElsoHonapOldalElsoMezo
        {
            get
            {
                return m_AtalanyAdozoElsoHonapOldalElsoMezo;
            }
            set
            {
                if (m_AtalanyAdozoElsoHonapOldalElsoMezo != value)
                {
                    // Adds the AT1 prefix. All three AT flags may be set at once, and each adds
                    // its prefix in order 1, 2, 3.
                    m_AtalanyAdozoElsoHonapOldalElsoMezo = value;
                    KepletOsszerak();
                    FirePropertyChanged("AtalanyAdozoElsoHonapOldalElsoMezo");
                }
            }
        }

        /// <summary>
        /// ilyenkor ez a mező csak a minden nyomtatvány elején találhatónak számít
        /// </summary>
        public bool AtalanyAdozoMasodikHonapOldalElsoMezo
        {
            get
            {
                return m_AtalanyAdozoMasodikHonapOldalElsoMezo;
            }
            set
            {
                if (m_AtalanyAdozoMasodikHonapOldalElsoMezo != value)
                {
                    m_AtalanyAdozoMasodikHonapOldalElsoMezo = value;
                    KepletOsszerak();
                    FirePropertyChanged("AtalanyAdozoMasodikHonapOldalElsoMezo");
                }
            }
        }

        /// <summary>
        /// ilyenkor ez a mező csak a minden nyomtatvány elején találhatónak számít
        /// </summary>
        public bool AtalanyAdozoHarmadikHonapOldalElsoMezo
        {
            get
            {
                return m_AtalanyAdozoHarmadikHonapOldalElsoMezo;
            }
            set
            {
                if (m_AtalanyAdozoHarmadikHonapOldalElsoMezo != value)
                {
                    m_AtalanyAdozoHarmadikHonapOldalElsoMezo = value;
                    KepletOsszerak();
                    FirePropertyChanged("AtalanyAdozoHarmadikHonapOldalElsoMezo");
                }
            }
        }
        /// <summary>
        /// ilyenkor ez a mező csak az összes prossz dolgozót tartalmazó nyomtatvány elején találhatónak számít
        /// </summary>
        public bool DolgozoOldalElsoMezo
        {
            get
            {
                return m_DolgozoOldalElsoMezo;
            }
            set
            {
                if (m_DolgozoOldalElsoMezo != value)
                {
                    // Adds "ß" after the "&" segment, if any.
                    m_DolgozoOldalElsoMezo = value;
                    KepletOsszerak();
                    FirePropertyChanged("DolgozoOldalElsoMezo");
                }
            }
        }

        /// <summary>
        /// ilyenkor ez a mező csak akkor számít értelmesnek, ha a felhasználó beállítja a szűrési kifejezést is,
        /// amely alapján ez eldőlhet
        /// </summary>
        public bool AlkmodSzures
        {
            get
            {
                return m_AlkmodSzures;
            }
            set
            {
                if (m_AlkmodSzures != value)
                {
                    // Has no effect on the formula unless AlkmodOldalElsoMezo is also set. In that
                    // case "(Alkmodok)" follows the "&".
                    m_AlkmodSzures = value;
                    KepletOsszerak();
                    FirePropertyChanged("AlkmodSzures");
                }
            }
        }

        /// <summary>
        /// Ilyenkor szűrést végez a nyomtatványalkalmazott adatok alapján
        /// </summary>
        public string Alkmodok
        {
            get
            {
                return m_Alkmodok;
            }
            set
            {
                if (m_Alkmodok != value)
                {
                    m_Alkmodok = value;
                    KepletOsszerak();
                    FirePropertyChanged("Alkmodok");
                }
            }
        }

        public bool IsmetlodoAdat
        {
            get
            {
                return m_IsmetlodoAdat;
            }
            set
            {
                if (m_IsmetlodoAdat != value)
                {
                    // The marker flags and EvesIsmetlodo are re-announced because they depend on
                    // this flag together with IsmetlodoJel.
                    m_IsmetlodoAdat = value;
                    KepletOsszerak();
                    FirePropertyChanged("IsmetlodoAdat");
                    FirePropertyChanged("KiesIsmetles");
                    FirePropertyChanged("EvesIsmetlodo");
                    FirePropertyChanged("CsaladiIsmetles");
                    FirePropertyChanged("KerelemIsmetles");
                    FirePropertyChanged("KATAIsmetles");
                }
            }
        }

        public string IsmetlodoJel
        {
            get
            {
                return m_IsmetlodoJel;
            }
            set
            {
                if (m_IsmetlodoJel != value)
                {
                    // Any string can be set here. KepletErtelmez recognises only the
                    // single-character codes listed in IsmetlodoJelek, and the option suffixes are
                    // added only for "^" and "%".
                    m_IsmetlodoJel = value;
                    KepletOsszerak();
                    FirePropertyChanged("IsmetlodoJel");
                    FirePropertyChanged("KiesIsmetles");
                    FirePropertyChanged("EvesIsmetlodo");
                    FirePropertyChanged("CsaladiIsmetles");
                    FirePropertyChanged("KerelemIsmetles");
                    FirePropertyChanged("KATAIsmetles");
                }
            }
        }
        /// <summary>
        /// Csak a családi adókedvezményhez
        /// </summary>
        public bool EvesIsmetlodo
        {
            get
            {
                return m_EvesIsmetlodo;
            }
            set
            {
                if (m_EvesIsmetlodo != value)
                {
                    // Written as a second "%" only when IsmetlodoAdat is set and the marker is
                    // "%".
                    m_EvesIsmetlodo = value;
                    KepletOsszerak();
                    FirePropertyChanged("EvesIsmetlodo");
                }
            }
        }
        /// <summary>
        /// Ez a mező csak akkor számít értelmesnek, ha az ismétlődő jel ^
        /// 0 - bármi .... 1 - szüneteltetés ... 2- nem szüneteltetés
        /// </summary>
        public short BiztSzun
        {
            get
            {
                return m_Biztszun;
            }
            set
            {
                if (m_Biztszun != value)
                {
                    // Written as a suffix only when IsmetlodoAdat is set and the marker is "^"; 0
                    // writes nothing.
                    m_Biztszun = value;
                    KepletOsszerak();
                    FirePropertyChanged("BiztSzun");
                }
            }
        }

        public short? IsmetlesUgras
        {
            get
            {
                return m_IsmetlesUgras;
            }
            set
            {
                if (m_IsmetlesUgras != value)
                {
                    // Null leaves the number out of the repeat segment.
                    m_IsmetlesUgras = value;
                    KepletOsszerak();
                    FirePropertyChanged("IsmetlesUgras");
                }
            }
        }

        public short? EgyoldalraKiirhatoIsmetlodoAdatokSzama
        {
            get
            {
                return m_EgyoldalraKiirhatoIsmetlodoAdatokSzama;
            }
            set
            {
                if (m_EgyoldalraKiirhatoIsmetlodoAdatokSzama != value)
                {
                    // When it has a value it is written with a trailing "/", before IsmetlesUgras.
                    m_EgyoldalraKiirhatoIsmetlodoAdatokSzama = value;
                    KepletOsszerak();
                    FirePropertyChanged("EgyoldalraKiirhatoIsmetlodoAdatokSzama");
                }
            }
        }

        public override void BeginEdit()
        {
            // The copy is made field by field into new objects. A second BeginEdit without an end
            // overwrites the snapshot with the current values, so a later cancel only goes back to
            // that point.
            m_Cache = new ApehNyomtKeplet
            {
                ev = m_Record.ev,
                nyomtip_azon = m_Record.nyomtip_azon,
                kod = m_Record.kod,
                eazon = m_Record.eazon,
                adoazon = m_Record.adoazon,
                adattip = m_Record.adattip,
                lap = m_Record.lap,
                maxhossz = m_Record.maxhossz,
                sorparam = m_Record.sorparam,
                oszlop = m_Record.oszlop,
                sor = m_Record.sor
            };

            // The row-parameter snapshot is a separate object. CancelEdit installs it as
            // m_SorParam instead of copying values back.
            m_SorParam_Cache = new apehnyomtsorparamtipus
            {
                DinamikusIsm = m_SorParam.DinamikusIsm,
                DinamikusOldal = m_SorParam.DinamikusOldal,
                Ezerre = m_SorParam.Ezerre,
                Feltetel = m_SorParam.Feltetel,
                Hasznalt = m_SorParam.Hasznalt,
                IntervallEv = m_SorParam.IntervallEv,
                IntervallKezd = m_SorParam.IntervallKezd,
                IntervallVeg = m_SorParam.IntervallVeg,
                KellNulla = m_SorParam.KellNulla,
                Keplet = m_SorParam.Keplet
            };
            // Entering edit mode switches validation on.
            InEditMode = true;
        }

        public override void CancelEdit()
        {
            // Copies the record snapshot back into the same Record object, so references to it see
            // the restored values; the row parameters are swapped in from their snapshot and the
            // options are parsed again from the restored formula. Without a prior BeginEdit there
            // is nothing to restore.
            if (m_Cache == null) return;
            m_Record.ev = m_Cache.ev;
            m_Record.nyomtip_azon = m_Cache.nyomtip_azon;
            m_Record.kod = m_Cache.kod;
            m_Record.eazon = m_Cache.eazon;
            m_Record.adoazon = m_Cache.adoazon;
            m_Record.adattip = m_Cache.adattip;
            m_Record.lap = m_Cache.lap;
            m_Record.maxhossz = m_Cache.maxhossz;
            m_Record.sorparam = m_Cache.sorparam;
            m_Record.oszlop = m_Cache.oszlop;
            m_Record.sor = m_Cache.sor;
            m_SorParam = m_SorParam_Cache;
            // Re-parsing is needed because the decomposed fields are not in the snapshot. They are
            // derived again from the restored Keplet string.
            KepletErtelmez();
            m_Cache = null;
            m_SorParam_Cache = null;
            InEditMode = false;

            // Change notifications are needed because the values were restored without
            // going through the setters.
            FirePropertyChanged("Ev");
            FirePropertyChanged("NyomtipAzon");
            FirePropertyChanged("Kod");
            FirePropertyChanged("EAzon");
            FirePropertyChanged("AdoAzon");
            FirePropertyChanged("AdatTip");
            FirePropertyChanged("MaxHossz");
            FirePropertyChanged("Lap");
            FirePropertyChanged("Sor");
            FirePropertyChanged("Oszlop");
            FirePropertyChanged("Keplet");
            FirePropertyChanged("Dinamikus");
            FirePropertyChanged("Ezerre");
            FirePropertyChanged("Feltetel");
            FirePropertyChanged("IntervallEv");
            FirePropertyChanged("IntervallKezd");
            FirePropertyChanged("IntervallVeg");
            FirePropertyChanged("KellNulla");
            FirePropertyChanged("Hasznalt");
            FirePropertyChanged("MezoTipus");
            FirePropertyChanged("SzamoltMezo");
            FirePropertyChanged("SzovegMezo");
            FirePropertyChanged("FeltMezo");
            FirePropertyChanged("FeltetelesenMegjelenitendMezo");
            FirePropertyChanged("KepletFeltetel");
            FirePropertyChanged("KiszamolandoKeplet");
            FirePropertyChanged("Szoveg");
            FirePropertyChanged("IgazSzoveg");
            FirePropertyChanged("HamisSzoveg");
            FirePropertyChanged("AlkmodraOsszesit");
            FirePropertyChanged("AlkmodOldalElsoMezo");
            FirePropertyChanged("AtalanyAdozoElsoHonapOldalElsoMezo");
            FirePropertyChanged("AtalanyAdozoMasodikHonapOldalElsoMezo");
            FirePropertyChanged("AtalanyAdozoHarmadikHonapOldalElsoMezo");
            FirePropertyChanged("DolgozoOldalElsoMezo");
            FirePropertyChanged("AlkmodSzures");
            FirePropertyChanged("Alkmodok");
            FirePropertyChanged("IsmetlodoAdat");
            FirePropertyChanged("IsmetlodoJel");
            FirePropertyChanged("EvesIsmetlodo");
            FirePropertyChanged("BiztSzun");
            FirePropertyChanged("IsmetlesUgras");
            FirePropertyChanged("EgyoldalraKiirhatoIsmetlodoAdatokSzama");
            FirePropertyChanged("KiesIsmetles");
            FirePropertyChanged("CsaladiIsmetles");
            FirePropertyChanged("KerelemIsmetles");
            FirePropertyChanged("KATAIsmetles");
        }

        public override void EndEdit()
        {
            // Edits stay in place. Dropping the snapshots makes a later CancelEdit return at once,
            // and leaving edit mode switches validation off.
            m_Cache = null;
            m_SorParam_Cache = null;
            InEditMode = false;
        }

        /// <summary>
        /// Per-property error lookup of IDataErrorInfo. Null or empty means no error, and
        /// properties without a rule always get null.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// True only when all seven checks return no message. &amp;&amp; stops at the first
        /// failure. Outside edit mode every check returns null, so this is always true there.
        /// </summary>
        public bool IsValid()
        {
            return
                (String.IsNullOrEmpty(IsValid("Keplet")) &&
                 String.IsNullOrEmpty(IsValid("Feltetel")) &&
                 String.IsNullOrEmpty(IsValid("IntervallKezd")) &&
                 String.IsNullOrEmpty(IsValid("IntervallVeg")) &&
                 String.IsNullOrEmpty(IsValid("KepletFeltetel")) &&
                 String.IsNullOrEmpty(IsValid("KiszamolandoKeplet")) &&
                 String.IsNullOrEmpty(IsValid("MezoTipus"))
                );
        }

        /// <summary>
        /// Each expression check assigns m_KifKiert.Kifejezes before calling SzintaktikaEllenorzes,
        /// so the evaluator is left holding the last checked expression. kifkeplet receives the
        /// expression with its "=" or "*=" stripped by KifejezesKonv.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string res = null;
            if (m_InEditMode)
            {
                string kifkeplet = string.Empty;
                switch (propertyName)
                {
                    case "KiszamolandoKeplet":
                        {
                            // A missing expression counts as an error only for calculated fields.
                            // Other types skip this check completely.
                            if (m_MezoTipus == 1)
                            {
                                if (!string.IsNullOrWhiteSpace(KiszamolandoKeplet))
                                {
                                    m_KifKiert.Kifejezes = KiszamolandoKeplet;
                                    if (!m_KifKiert.SzintaktikaEllenorzes())
                                    {
                                        res = $"Hibás képlet:{m_KifKiert.Hibauzenet}";
                                    }
                                } else
                                {
                                    res = "Ha számolt mező, akkor a képlet kitöltése kötelező";
                                }
                            }
                            break;
                        }
                    case "KepletFeltetel":
                        {
                            // Same pattern as the calculated-field check: required and
                            // syntax-checked only while the field is conditional.
                            if (FeltetelesenMegjelenitendMezo)
                            {
                                if (!string.IsNullOrWhiteSpace(KepletFeltetel))
                                {
                                    m_KifKiert.Kifejezes = KepletFeltetel;
                                    if (!m_KifKiert.SzintaktikaEllenorzes())
                                    {
                                        res = $"Hibás képlet:{m_KifKiert.Hibauzenet}";
                                    }
                                } else
                                {
                                    res = "Ha feltételesen megjelenítendő mező, akkor a feltétel kitöltése kötelező";
                                }
                            }
                            break;
                        }
                    case "Keplet":
                        {
                            // The whole formula is syntax-checked only when it starts directly
                            // with "=" or "*=". For example, "=A+" checks "A+". A formula such as
                            // "&(x)*=A+B" fails KifejezesKonv and so produces no message.
                            if (!string.IsNullOrWhiteSpace(Keplet))
                            {
                                if (KifejezesKonv(Keplet, ref kifkeplet))
                                {
                                    m_KifKiert.Kifejezes = kifkeplet;
                                    if (!m_KifKiert.SzintaktikaEllenorzes())
                                    {
                                        res = $"Hibás képlet:{m_KifKiert.Hibauzenet}";
                                    }
                                }
                            }
                            break;
                        }
                    case "Feltetel":
                        {
                            // Unlike Keplet, a non-empty condition without the "=" or "*=" prefix
                            // is reported as an error. The interval bounds below follow the same
                            // rule.
                            if (!string.IsNullOrWhiteSpace(Feltetel))
                            {
                                if (KifejezesKonv(Feltetel, ref kifkeplet))
                                {
                                    m_KifKiert.Kifejezes = kifkeplet;
                                    if (!m_KifKiert.SzintaktikaEllenorzes())
                                    {
                                        res = $"Hibás feltétel:{m_KifKiert.Hibauzenet}";
                                    }
                                }
                                else
                                {
                                    res = "Hibás feltétel: A képletnek = -el vagy *=-el kell kezdődnie";
                                }
                            }
                            break;
                        }
                    case "IntervallKezd":
                        {
                            if (!string.IsNullOrWhiteSpace(IntervallKezd))
                            {
                                if (KifejezesKonv(IntervallKezd, ref kifkeplet))
                                {
                                    m_KifKiert.Kifejezes = kifkeplet;
                                    if (!m_KifKiert.SzintaktikaEllenorzes())
                                    {
                                        res = $"Hibás intervallum kezdet:{m_KifKiert.Hibauzenet}";
                                    }
                                }
                                else
                                {
                                    res = "Hibás Intervallum kezdet: A képletnek = -el vagy *=-el kell kezdődnie";
                                }
                            }
                            break;
                        }
                    case "IntervallVeg":
                        {
                            if (!string.IsNullOrWhiteSpace(IntervallVeg))
                            {
                                if (KifejezesKonv(IntervallVeg, ref kifkeplet))
                                {
                                    m_KifKiert.Kifejezes = kifkeplet;
                                    if (!m_KifKiert.SzintaktikaEllenorzes())
                                    {
                                        res = $"Hibás intervallum vég:{m_KifKiert.Hibauzenet}";
                                    }
                                }
                                else
                                {
                                    res = "Hibás intervallum vég: A képletnek = -el vagy *=-el kell kezdődnie";
                                }
                            }
                            break;
                        }
                    case "MezoTipus":
                        {
                            // Type 2 is accepted only together with the conditional flag. The
                            // FeltetelesenMegjelenitendMezo setter re-announces MezoTipus so this
                            // message updates.
                            if (MezoTipus == 2 && !m_FeltetelesenMegjelenitendMezo)
                            {
                                res = "Ez a mező típus, csak deltételesen megjelenítendő mező esetén választható";
                            }
                            break;
                        }
                }
            }
            return res;
        }

        public string Error
        {
            get
            {
                // No object-level message is produced; the public IsValid() is the whole-record
                // check.
                return null;
            }
        }

        /// <summary>
        /// kivágja a képlet elejérő az = vagy a *= jelet
        /// </summary>
        private bool KifejezesKonv(string keplet, ref string kifkeplet)
        {
            // For example, "=A+B" yields "A+B" and "*=X" yields "X", both returning true. "A" or
            // an empty string returns false and leaves kifkeplet unchanged. "=" is tested first,
            // which cannot misfire because "*=" does not start with "=".
            bool res = true;
            if (keplet.Length > 0 && keplet.Substring(0, 1) == "=")
            {
                kifkeplet = keplet.Substring(1, keplet.Length - 1);
            }
            else if (keplet.Length > 1 && keplet.Substring(0, 2) == "*=")
            {
                kifkeplet = keplet.Substring(2, keplet.Length - 2);
            }
            else
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Összerakja az m_SorParam.Keplet tartalmát aktuális mezőérték alapján
        /// </summary>
        public void KepletOsszerak()
        {
            // The formula is rebuilt from scratch in a fixed order: AT prefixes, «condition», &
            // with optional filter, ß, repeat segment, then the body. KepletErtelmez consumes the
            // segments in this same order. For example, a type 1 field with AlkmodraOsszesit,
            // AlkmodOldalElsoMezo, AlkmodSzures, Alkmodok "x" and expression "A+B" gives
            // "&(x)*=A+B".
            m_SorParam.Keplet = string.Empty;
            if (m_AtalanyAdozoElsoHonapOldalElsoMezo)
            {
                m_SorParam.Keplet += "AT1"; ;
            }
            if (m_AtalanyAdozoMasodikHonapOldalElsoMezo)
            {
                m_SorParam.Keplet += "AT2"; ;
            }
            if (m_AtalanyAdozoHarmadikHonapOldalElsoMezo)
            {
                m_SorParam.Keplet += "AT3"; ;
            }
            if (m_FeltetelesenMegjelenitendMezo)
            {
                // The condition goes between « and »; KepletErtelmez reads up to the first ».
                m_SorParam.Keplet = m_SorParam.Keplet + "«" + m_KepletFeltetel + "»";
            }
            if (m_AlkmodOldalElsoMezo)
            {
                // Only the "&" marks the page-first field. The parenthesised filter depends on
                // AlkmodSzures as well.
                m_SorParam.Keplet += "&";
                if (m_AlkmodSzures)
                {
                    m_SorParam.Keplet = m_SorParam.Keplet + "(" + m_Alkmodok + ")";
                }
            }
            if (m_DolgozoOldalElsoMezo)
            {
                m_SorParam.Keplet += "ß";
            }
            if (m_IsmetlodoAdat)
            {
                // Repeat segment: marker, then "-" or "+" for "^", or a second "%" for "%", then
                // the optional count and "/", then the optional jump number. For example, marker
                // "^", BiztSzun 1, count 5 and jump 2 give "^-5/2".
                m_SorParam.Keplet = m_SorParam.Keplet + m_IsmetlodoJel;
                if (m_IsmetlodoJel == "^")
                {
                    if (m_Biztszun == 1) m_SorParam.Keplet += "-"; else if (m_Biztszun == 2) m_SorParam.Keplet += "+";
                }
                if (m_IsmetlodoJel == "%")
                {
                    if (m_EvesIsmetlodo)
                    {
                        m_SorParam.Keplet += "%";
                    }
                }
                if (m_EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                {
                    // short?.ToString() gives the plain number, such as "5"; the trailing "/"
                    // separates it from the jump number.
                    m_SorParam.Keplet = m_SorParam.Keplet + m_EgyoldalraKiirhatoIsmetlodoAdatokSzama.ToString().Trim() + "/";
                }
                if (m_IsmetlesUgras.HasValue)
                {
                    m_SorParam.Keplet += m_IsmetlesUgras.ToString().Trim();
                }

            }
            // The body depends on the type: "=" or "*=" plus the expression, "{true;false}", or
            // the literal text.
            if (m_MezoTipus == 1)
            {
                if (m_AlkmodraOsszesit) m_SorParam.Keplet += "*="; else m_SorParam.Keplet += "=";
                m_SorParam.Keplet += m_KiszamolandoKeplet;
            } else if (MezoTipus == 2)
            {
                m_SorParam.Keplet = m_SorParam.Keplet + "{" + m_IgazSzoveg + ";" + m_HamisSzoveg + "}";
            } else if (m_MezoTipus == 0)
            {
                m_SorParam.Keplet += m_Szoveg;
            } else
            {
                // Reached only for a MezoTipus outside 0, 1 and 2. The remainder left by the last
                // parse is reused unchanged.
                m_SorParam.Keplet += m_FeltetelNelkuliKeplet;
            }

            // Announced here because every decomposed setter calls this method and the bound
            // formula text changes with it.
            FirePropertyChanged("Keplet");
        }

        /// <summary>
        ///  Kiolvassa a paraméter értékéből azt értelmezés-függő tulajdonságokat
        /// </summary>
        public void KepletErtelmez()
        {
            // All decomposed fields are reset first so nothing survives from an earlier parse. No
            // change events are raised here, so a caller that needs a refresh must raise them, as
            // CancelEdit does.
            m_KepletFeltetel = string.Empty;
            m_FeltetelNelkuliKeplet = string.Empty;
            m_MezoTipus = 0;
            m_AlkmodraOsszesit = false;
            m_KiszamolandoKeplet = string.Empty;
            m_AlkmodOldalElsoMezo = false;
            m_AtalanyAdozoElsoHonapOldalElsoMezo = false;
            m_AtalanyAdozoHarmadikHonapOldalElsoMezo = false;
            m_AtalanyAdozoMasodikHonapOldalElsoMezo = false;
            m_DolgozoOldalElsoMezo = false;
            m_AlkmodSzures = false;
            m_IsmetlodoAdat = false;
            m_IsmetlodoJel = string.Empty;
            m_IsmetlesUgras = null;
            m_EvesIsmetlodo = false;
            m_EgyoldalraKiirhatoIsmetlodoAdatokSzama = null;
            m_FeltetelesenMegjelenitendMezo = false;
            m_Szoveg = string.Empty;
            m_IgazSzoveg = string.Empty;
            m_HamisSzoveg = string.Empty;
            m_Alkmodok = string.Empty;
            m_Biztszun = 0;
            // An empty or whitespace-only formula leaves the defaults: a text field with empty
            // text.
            if (string.IsNullOrWhiteSpace(m_SorParam.Keplet)) return;
            // Trimming means leading and trailing spaces of the formula, including those of a text
            // field, are not kept. The remainder is trimmed again below.
            string keplet = m_SorParam.Keplet.Trim();
            int kepletlen = keplet.Length;
            // Only the first three characters are tested, so at most one of AT1, AT2 and AT3 is
            // recognised. Anything after it stays in keplet.
            if (kepletlen > 2)
            {
                if (keplet.Substring(0, 3) == @"AT1")
                {
                    m_AtalanyAdozoElsoHonapOldalElsoMezo = true;
                    keplet = keplet.Substring(3, kepletlen - 3);
                } else if (keplet.Substring(0, 3) == @"AT2")
                {
                    m_AtalanyAdozoMasodikHonapOldalElsoMezo = true;
                    keplet = keplet.Substring(3, kepletlen - 3);
                } else if (keplet.Substring(0, 3) == @"AT3")
                {
                    m_AtalanyAdozoHarmadikHonapOldalElsoMezo = true;
                    keplet = keplet.Substring(3, kepletlen - 3);
                }
            }
            if (string.IsNullOrWhiteSpace(keplet)) return;
            // Example: "«X>0»=A" gives KepletFeltetel "X>0" and remainder "=A". Index 0 is skipped
            // because it is the opening «. Every » is consumed as a marker and is never copied to
            // either part.
            if (keplet.Substring(0, 1) == "«") // ez egy feltételes mező
            {
                bool feltetelresz = true;
                m_FeltetelesenMegjelenitendMezo = true;
                for (int i = 0; i < keplet.Length; i++)
                {
                    if (i > 0) 
                    {
                        string kar = keplet.Substring(i, 1);
                        if (kar == "»") // ez a feltétel vége
                            feltetelresz = false; 
                        else if (feltetelresz) // ez feltételrészbeli karakter
                        {
                            m_KepletFeltetel += kar;
                        } else // ez feltétel utáni rész
                        {
                            m_FeltetelNelkuliKeplet += kar;
                        }
                    }
                }
            } else
            {
                m_FeltetelesenMegjelenitendMezo = false;
                m_FeltetelNelkuliKeplet = keplet;
            }

            // From here on the remainder is read left to right. Each recognised marker is cut off
            // its front before the next one is looked at.
            m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Trim();
            kepletlen = m_FeltetelNelkuliKeplet.Length;
            if (kepletlen > 0)
            {
                // "&" and "ß" are alternatives in the parser: only one of them is read at this
                // position.
                if (m_FeltetelNelkuliKeplet.Substring(0, 1) == "&") // ez dolgozó alkalmazott mező szűréssel
                {
                    m_AlkmodOldalElsoMezo = true;
                    int fejrekepletfigmaradt = 0;
                    if (kepletlen > 1)
                    {
                        // For "&(x)*=A+B" the loop starts at index 2, collects "x" into m_Alkmodok
                        // and stops at ")" with index 3.
                        if (m_FeltetelNelkuliKeplet.Substring(0, 2) == "&(") // ez dolgozó alkalmazott szűrés
                        {
                            m_AlkmodSzures = true;
                            m_Alkmodok = string.Empty;
                            for (int i = 0; i < m_FeltetelNelkuliKeplet.Length; i++)
                            {
                                if (i > 1)
                                {
                                    string kar = m_FeltetelNelkuliKeplet.Substring(i, 1);
                                    if (kar == ")")
                                    {
                                        fejrekepletfigmaradt = i;
                                        break;
                                    }
                                    m_Alkmodok += kar;
                                }
                            }
                        }
                        // The remainder starts after index fejrekepletfigmaradt. With ")" at 3,
                        // "&(x)*=A+B" becomes "*=A+B". Without a filter the index stays 0, so only
                        // the "&" is removed, for example "&abc" becomes "abc".
                        if (fejrekepletfigmaradt < m_FeltetelNelkuliKeplet.Length) m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(fejrekepletfigmaradt + 1, m_FeltetelNelkuliKeplet.Length - 1 - fejrekepletfigmaradt);
                        else m_FeltetelNelkuliKeplet = String.Empty;
                    }
                } else if (m_FeltetelNelkuliKeplet.Substring(0, 1) == "ß") // ez dolgozó kimeneti oldali első mező
                {
                    // Drops the leading "ß" and continues with the rest.
                    m_DolgozoOldalElsoMezo = true;
                    m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(1, kepletlen - 1);
                }
                kepletlen = m_FeltetelNelkuliKeplet.Length;
                if (kepletlen > 0) // Ismétlődő adat jelölő
                {
                    // The first character is compared with each code of IsmetlodoJelek. A match
                    // marks repeated data and records which marker it was.
                    string kar = m_FeltetelNelkuliKeplet.Substring(0, 1);
                    foreach (KodTablaStringClass mj in m_IsmetlodoJelek)
                    {
                        if (mj.Kod == kar)
                        {
                            m_IsmetlodoAdat = true;
                            m_IsmetlodoJel = mj.Kod;
                        }
                    }
                    if (m_IsmetlodoAdat)
                    {
                        m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(1, kepletlen - 1);
                        // A second "%" directly after the "%" marker sets EvesIsmetlodo and is
                        // removed.
                        if (m_IsmetlodoJel == "%") // családi ádókedvezmény egyéb hatásai
                        {
                            kepletlen = m_FeltetelNelkuliKeplet.Length;
                            if (kepletlen > 0)
                            {
                                kar = m_FeltetelNelkuliKeplet.Substring(0, 1);
                                if (kar == "%")
                                {
                                    m_EvesIsmetlodo = true;
                                    m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(1, kepletlen - 1);
                                }
                            }
                        }
                        // After "^", a "-" means BiztSzun 1 and a "+" means 2; anything else
                        // leaves 0 and is not consumed.
                        if (m_IsmetlodoJel == "^") // Kiesőidő biztsosítás szüneteltetése
                        {
                            m_Biztszun = 0;
                            kepletlen = m_FeltetelNelkuliKeplet.Length;
                            if (kepletlen > 0)
                            {
                                kar = m_FeltetelNelkuliKeplet.Substring(0, 1);
                                if (kar == "-")
                                {
                                    m_Biztszun = 1;
                                    m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(1, kepletlen - 1);
                                }
                                else if (kar == "+")
                                {
                                    m_Biztszun = 2;
                                    m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(1, kepletlen - 1);
                                }
                            }
                        }
                        kepletlen = m_FeltetelNelkuliKeplet.Length;
                        if (kepletlen > 0)
                        {
                            // Reads the count and jump numbers up to the first "$". Example:
                            // "5/2$abc" sets the count to 5 at the "/", the jump to 2 at the "$",
                            // and leaves "$abc" as the remainder.
                            if (m_FeltetelNelkuliKeplet.Substring(0, 1) != "$") // kiolvas egy azonosítót
                            {
                                int fejrekepletfigmaradt = 0;
                                string azton = string.Empty;
                                for (int i = 0; i < kepletlen; i++)
                                {
                                    if (m_FeltetelNelkuliKeplet.Substring(i, 1) == "$")
                                    {
                                        fejrekepletfigmaradt = i;
                                        break;
                                    }
                                    else if (m_FeltetelNelkuliKeplet.Substring(i, 1) == "/")
                                    {
                                        try
                                        {
                                            // A non-numeric or out-of-range count makes
                                            // Convert.ToInt16 throw, which leaves the count null
                                            // while the scan goes on.
                                            m_EgyoldalraKiirhatoIsmetlodoAdatokSzama = Convert.ToInt16(azton);
                                        } catch
                                        {
                                            m_EgyoldalraKiirhatoIsmetlodoAdatokSzama = null;
                                        }
                                        azton = string.Empty;
                                    } else
                                    {
                                        azton += m_FeltetelNelkuliKeplet.Substring(i, 1);
                                    }
                                }
                                try
                                {
                                    // If no "$" was found, azton holds everything after the last
                                    // "/". Non-digits there make Convert.ToInt16 throw, so the
                                    // jump becomes null and the Substring is skipped, leaving the
                                    // remainder as it was.
                                    m_IsmetlesUgras = string.IsNullOrEmpty(azton) ? (short?)null : Convert.ToInt16(azton);
                                    m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(fejrekepletfigmaradt, kepletlen - fejrekepletfigmaradt);
                                }
                                catch
                                {
                                    m_IsmetlesUgras = null;
                                }
                            }
                        }
                    }
                }
                kepletlen = m_FeltetelNelkuliKeplet.Length;
                if (kepletlen > 0)
                {
                    // Body classification. A leading "=" is a calculated field, and the rest is
                    // its expression.
                    if (m_FeltetelNelkuliKeplet.Substring(0, 1) == "=") // normál kifejezésértékelős mező
                    {
                        m_MezoTipus = 1;
                        m_AlkmodraOsszesit = false;
                        m_KiszamolandoKeplet = m_FeltetelNelkuliKeplet.Substring(1, kepletlen - 1);
                    }
                    else if (m_FeltetelNelkuliKeplet.Substring(0, 1) == "*")
                    {
                        // A "*" not followed by "=" sets no type, so the field stays type 0 and
                        // the whole remainder becomes its text.
                        if (kepletlen > 1)
                        {
                            if (m_FeltetelNelkuliKeplet.Substring(0, 2) == "*=") // hónapokra összesítő kifejezésértékeléses mező
                            {
                                m_MezoTipus = 1;
                                m_AlkmodraOsszesit = true;
                                m_KiszamolandoKeplet = m_FeltetelNelkuliKeplet.Substring(2, kepletlen - 2);
                            }
                        }
                    }
                    else if (m_FeltetelNelkuliKeplet.Substring(0, 1) == "{") // igaz hamis válaszot adó szöveges mező
                    {
                        // Example: "{Igen;Nem}" gives true text "Igen" and false text "Nem", with
                        // an empty remainder. Each ";" switches to the false text and is dropped.
                        // Only the closing "}" sets type 2.
                        m_IgazSzoveg = string.Empty;
                        m_HamisSzoveg = string.Empty;
                        bool igaz = true;
                        int fejrekepletfigmaradt = -1;
                        for (int i = 1; i < m_FeltetelNelkuliKeplet.Length; i++)
                        {
                            string kar = m_FeltetelNelkuliKeplet.Substring(i, 1);
                            if (kar == "}")
                            {
                                m_MezoTipus = 2;
                                fejrekepletfigmaradt = i;
                                break;
                            }
                            else if (kar == ";") igaz = false;
                            else
                            {
                                if (igaz) m_IgazSzoveg += kar;
                                else m_HamisSzoveg += kar;
                            }

                        }
                        // With no "}" the index stays -1 and the whole remainder is kept. The type
                        // stays 0, so the text becomes the full "{…" string.
                        if (fejrekepletfigmaradt < m_FeltetelNelkuliKeplet.Length) m_FeltetelNelkuliKeplet = m_FeltetelNelkuliKeplet.Substring(fejrekepletfigmaradt + 1, m_FeltetelNelkuliKeplet.Length - 1 - fejrekepletfigmaradt);
                        else m_FeltetelNelkuliKeplet = String.Empty;
                    }
                    kepletlen = m_FeltetelNelkuliKeplet.Length;
                    if (kepletlen > 0)
                    {
                        // Only a type 0 field takes what is left as its text; leftovers after a
                        // type 1 or type 2 body are not stored anywhere else.
                        if (m_MezoTipus == 0) m_Szoveg = m_FeltetelNelkuliKeplet.Substring(0, kepletlen);
                    }
                }
            }
        }
    }
}
