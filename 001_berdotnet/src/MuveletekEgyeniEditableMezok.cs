/*
 * Two bindable record classes hold the fields of an individual wage data sheet (one row per
 * record) and of its cover sheet. Each property setter returns early when the new value equals the
 * stored one; otherwise it stores the value and raises a change notification through
 * ModelBase.FirePropertyChanged, so bindings refresh only on a real change. A few read-only
 * properties look up display names in code tables: a static two-entry table here, prgvar.NemTipus
 * and KSH.KSHIskVeg. The cover record links some properties: setting Letszam recomputes Letszam50,
 * and setting MindenMunkaVallaloEgyTelephelyen to 0 clears Telepules. The IEditableObject methods
 * have empty bodies, so a value set during an edit stays set even after CancelEdit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Holds one editable row of the sheet. The fields fall into identity and employment data
    /// (DolgKod, BelepDat, TeljesResz and so on) and the V01–V26 values, which default to 0 or an
    /// empty string rather than null.
    /// </summary>
    public class EditableEgyeniBerekAdatlapRecord : ModelBase,IEditableObject
    {
        /// <summary>
        /// Static, so every record shares one instance of this table. TeljesReszNev resolves codes
        /// 0 and 1 through it. Changing its contents changes the names shown by all records.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_MunkaidoTeljesResz = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){Kod=0,Nev="Teljes munkaidő" },
            new KodTablaClass(){Kod=1,Nev="Részmunkaidő" }
        };

        /// <summary>
        /// Nullable, so null means not set. Lifted == treats null == null as equal, so assigning
        /// null to an already-null property raises no notification.
        /// </summary>
        short? m_FoglForma, m_Neme,m_MSzerztip,m_Hetiora,m_TeljesResz;
        DateTime? m_EBeDat, m_BelepDat, m_KilepDat, m_UKiDat;
        int? m_IskVeg,m_IskVegKSH,m_SzakkSzint;
        /// <summary>
        /// New rows start with Kijelol set to true.
        /// </summary>
        bool m_Kijelol = true;
        int m_DolgKod = 0,m_DolgAlkId=0,m_AlkKapcs=0;
        string m_AlkAzon = string.Empty, m_AlkNev = string.Empty, m_DolgNev = string.Empty, m_DolgNevTitulusNelkul = string.Empty;
        /// <summary>
        /// Starts at DateTime.MinValue, not null. A null check on Szuldat does not catch a record
        /// whose birth date was never assigned.
        /// </summary>
        DateTime? m_Szuldat = DateTime.MinValue;
        string m_TelephelyKSH = string.Empty;
        /// <summary>
        /// Starts at 0 rather than null, unlike the other nullable fields above.
        /// </summary>
        int? m_AlkNemSzuntMeg = 0;

        /// <summary>
        /// The V fields start at 0 or string.Empty, never null. A string one becomes null only if a
        /// caller assigns null through its setter.
        /// </summary>
        int m_V01 = 0;
        string m_V02 = string.Empty,
                m_V03 = string.Empty,
                m_V04 = string.Empty,
                m_szev = string.Empty,
                m_szhonap = string.Empty,
                m_V05 = string.Empty,
                m_V06 = string.Empty;
        decimal m_V07 = 0, m_V08 = 0,
                m_V09 = 0;
        string m_V10 = string.Empty;
        decimal m_V11 = 0;
        string m_V12 = string.Empty,
                    m_V13 = string.Empty,
                    m_V14 = string.Empty,
                    m_V15 = string.Empty;
        decimal m_V16 = 0,
                    m_V17 = 0,
                    m_V18 = 0,
                    m_V19 = 0,
                    m_V20 = 0,
                    m_V21 = 0,
                    m_V22 = 0,
                    m_V23 = 0,
                    m_V24 = 0,
                    m_V25 = 0,
                    m_V26=0;
        string m_jkezdnap = string.Empty,
               m_jkezdhonap = string.Empty,
               m_jvegnap = string.Empty,
               m_jveghonap = string.Empty,
               m_szolgev = string.Empty,
               m_szolghonap = string.Empty;

        /// <summary>
        /// Every plain property follows this pattern: skip when equal, store, then notify. Some
        /// pass the name as a string literal and others use nameof. When a property is renamed, its
        /// literal must be changed by hand, or the event will carry the old name and bindings will
        /// not refresh.
        /// </summary>
        public bool Kijelol { get { return m_Kijelol; } set { if (m_Kijelol == value) return; m_Kijelol = value; FirePropertyChanged("Kijelol"); } }
        public int DolgKod { get { return m_DolgKod; } set { if (m_DolgKod == value) return; m_DolgKod = value; FirePropertyChanged("DolgKod"); } }
        public int DolgAlkId { get { return m_DolgAlkId; } set { if (m_DolgAlkId == value) return; m_DolgAlkId = value; FirePropertyChanged("DolgAlkId"); } }
        public int AlkKapcs { get { return m_AlkKapcs; } set { if (m_AlkKapcs == value) return; m_AlkKapcs = value; FirePropertyChanged("AlkKapcs"); } }
        public int? AlkNemSzuntMeg { get { return m_AlkNemSzuntMeg; } set { if (m_AlkNemSzuntMeg == value) return; m_AlkNemSzuntMeg = value; FirePropertyChanged(nameof(AlkNemSzuntMeg)); } }
        public string DolgNev { get { return m_DolgNev; } set { if (m_DolgNev == value) return; m_DolgNev = value; FirePropertyChanged("DolgNev"); } }
        public string DolgNevTitulusNelkul { get { return m_DolgNevTitulusNelkul; } set { if (m_DolgNevTitulusNelkul == value) return; m_DolgNevTitulusNelkul = value; FirePropertyChanged("DolgNevTitulusNelkul"); } }
        public string AlkAzon { get { return m_AlkAzon; } set { if (m_AlkAzon == value) return; m_AlkAzon = value; FirePropertyChanged("AlkAzon"); } }
        public string AlkNev { get { return m_AlkNev; } set { if (m_AlkNev == value) return; m_AlkNev = value; FirePropertyChanged("AlkNev"); } }
        public DateTime? Szuldat { get { return m_Szuldat; } set { if (m_Szuldat == value) return; m_Szuldat = value; FirePropertyChanged("Szuldat"); } }
        public DateTime? BelepDat { get { return m_BelepDat; } set { if (m_BelepDat == value) return; m_BelepDat = value; FirePropertyChanged("BelepDat"); } }
        public DateTime? EBeDat { get { return m_EBeDat; } set { if (m_EBeDat == value) return; m_EBeDat = value; FirePropertyChanged("EBeDat"); } }
        public DateTime? KilepDat { get { return m_KilepDat; } set { if (m_KilepDat == value) return; m_KilepDat = value; FirePropertyChanged("KilepDat"); } }
        public DateTime? UKiDat { get { return m_UKiDat; } set { if (m_UKiDat == value) return; m_UKiDat = value; FirePropertyChanged("UKiDat"); } }
        public int? IskVeg { get { return m_IskVeg; } set { if (m_IskVeg == value) return; m_IskVeg = value; FirePropertyChanged("IskVeg"); } }
        public int? IskVegKSH { get { return m_IskVegKSH; } set { if (m_IskVegKSH == value) return; m_IskVegKSH = value; FirePropertyChanged("IskVegKSH"); } }
        public string TelephelyKSH { get { return m_TelephelyKSH; } set { if (m_TelephelyKSH == value) return; m_TelephelyKSH = value; FirePropertyChanged("TelephelyKSH"); } }
        public int? SzakkSzint { get { return m_SzakkSzint; } set { if (m_SzakkSzint == value) return; m_SzakkSzint = value; FirePropertyChanged("SzakkSzint"); } }
        /// <summary>
        /// Also notifies TeljesReszNev, because that value is computed from m_TeljesResz and has no
        /// setter of its own. Any other property derived from m_TeljesResz would need its own
        /// notification added here.
        /// </summary>
        public short? TeljesResz { get { return m_TeljesResz; } set { if (m_TeljesResz == value) return; m_TeljesResz = value; FirePropertyChanged("TeljesResz");FirePropertyChanged(nameof(TeljesReszNev)); } }

        /// <summary>
        /// Scans the shared table and returns the name of the first entry whose Kod equals
        /// m_TeljesResz. It returns "" when nothing matches. Example: TeljesResz = 1 gives
        /// "Részmunkaidő", while TeljesResz = 5 or null gives "".
        /// </summary>
        public string TeljesReszNev
        {
            get
            {
                string retval ="";
                foreach (KodTablaClass ktc in m_MunkaidoTeljesResz)
                {
                    // When m_TeljesResz is null, this lifted comparison is false for every entry,
                    // so the result stays "".
                    if (ktc.Kod == m_TeljesResz)
                    {
                        retval = ktc.Nev;
                        // Stops at the first match, so if the table ever held duplicate codes, the
                        // earlier entry would win.
                        break;
                    }
                }
                return retval;
            }
        }

        public short? FoglForma { get { return m_FoglForma; } set { if (m_FoglForma == value) return; m_FoglForma = value; FirePropertyChanged("FoglForma"); } }
        public short? Neme { get { return m_Neme; } set { if (m_Neme == value) return; m_Neme = value; FirePropertyChanged("Neme"); } }
        public short? MSzerztip { get { return m_MSzerztip; } set { if (m_MSzerztip == value) return; m_MSzerztip = value; FirePropertyChanged("MSzerztip"); } }
        public short? Hetiora { get { return m_Hetiora; } set { if (m_Hetiora == value) return; m_Hetiora = value; FirePropertyChanged("Hetiora"); } }
        /// <summary>
        /// Compares against the V01 getter instead of m_V01. The getter returns the field
        /// unchanged, so the effect is the same.
        /// </summary>
        public int V01 { get { return m_V01; } set { if (V01 == value) return; m_V01 = value; FirePropertyChanged("V01"); } }
        public string V02 { get { return m_V02; } set { if (m_V02 == value) return; m_V02 = value; FirePropertyChanged("V02"); } }
        public string V03 { get { return m_V03; } set { if (m_V03 == value) return; m_V03 = value; FirePropertyChanged("V03"); } }
        /// <summary>
        /// Resolves m_Neme, not m_V03, against prgvar.NemTipus. There is no break, so when codes
        /// repeat, the last matching entry wins. A null Neme matches nothing and yields
        /// string.Empty. No setter raises a change notification for V03_Nev, so bindings read it
        /// again only when they refresh for another reason.
        /// </summary>
        public string V03_Nev
        {
            get
            {
                string retval = string.Empty;
                foreach (KodTablaClass ktc in prgvar.NemTipus)
                {
                    if (ktc.Kod == m_Neme)
                    {
                        retval = ktc.Nev;
                    }
                }
                return retval;
            }
        }
        public string V04 { get { return m_V04; } set { if (m_V04 == value) return; m_V04 = value; FirePropertyChanged("V04"); } }
        public string SzEv { get { return m_szev; } set { if (m_szev == value) return; m_szev = value; FirePropertyChanged(nameof(SzEv)); } }
        public string SzHonap { get { return m_szhonap; } set { if (m_szhonap == value) return; m_szhonap = value; FirePropertyChanged(nameof(SzHonap)); } }
        public string SzolgEv { get { return m_szolgev; } set { if (m_szolgev == value) return; m_szolgev = value; FirePropertyChanged(nameof(SzolgEv)); } }
        public string SzolgHonap { get { return m_szolghonap; } set { if (m_szolghonap == value) return; m_szolghonap = value; FirePropertyChanged(nameof(SzolgHonap)); } }
        public string JKezdNap { get { return m_jkezdnap; } set { if (m_jkezdnap == value) return; m_jkezdnap = value; FirePropertyChanged(nameof(JKezdNap)); } }
        public string JKezdHonap { get { return m_jkezdhonap; } set { if (m_jkezdhonap == value) return; m_jkezdhonap = value; FirePropertyChanged(nameof(JKezdHonap)); } }
        public string JVegNap { get { return m_jvegnap; } set { if (m_jvegnap == value) return; m_jvegnap = value; FirePropertyChanged(nameof(JVegNap)); } }
        public string JVegHonap { get { return m_jveghonap; } set { if (m_jveghonap == value) return; m_jveghonap = value; FirePropertyChanged(nameof(JVegHonap)); } }
        public string V05 { get { return m_V05; } set { if (m_V05 == value) return; m_V05 = value; FirePropertyChanged("V05"); } }
        public string V06 { get { return m_V06; } set { if (m_V06 == value) return; m_V06 = value; FirePropertyChanged("V06"); } }
        public decimal V07 { get { return m_V07; } set { if (m_V07 == value) return; m_V07 = value; FirePropertyChanged("V07"); } }
        public decimal V08 { get { return m_V08; } set { if (m_V08 == value) return; m_V08 = value; FirePropertyChanged("V08"); } }
        public decimal V09 { get { return m_V09; } set { if (m_V09 == value) return; m_V09 = value; FirePropertyChanged("V09"); } }
        public string V10 { get { return m_V10; } set { if (m_V10 == value) return; m_V10 = value; FirePropertyChanged("V10"); } }
        public decimal V11 { get { return m_V11; } set { if (m_V11 == value) return; m_V11 = value; FirePropertyChanged("V11"); } }
        public string V12 { get { return m_V12; } set { if (m_V12 == value) return; m_V12 = value; FirePropertyChanged("V12"); } }
        public string V13 { get { return m_V13; } set { if (m_V13 == value) return; m_V13 = value; FirePropertyChanged("V13"); } }
        /// <summary>
        /// Resolves m_IskVegKSH against the string-coded KSH.KSHIskVeg table. It returns
        /// string.Empty when IskVegKSH is null or has no match. As in V03_Nev, there is no break,
        /// so the last match wins, and no setter raises a notification for this name.
        /// </summary>
        public string V13_Nev {
            get
            {
                string retval = string.Empty;
                if (m_IskVegKSH != null)
                {
                    foreach (KodTablaStringClass ktc in KSH.KSHIskVeg)
                    {
                        // The int is cast to short and then formatted with no padding, and the
                        // string comparison is exact. For example, IskVegKSH = 3 matches the code
                        // "3" but not "03".
                        if (((short)m_IskVegKSH.Value).ToString() == ktc.Kod)
                        {
                            retval = ktc.Nev;
                        }
                    }
                }
                return retval;
            }
        }
        public string V14 { get { return m_V14; } set { if (m_V14 == value) return; m_V14 = value; FirePropertyChanged("V14"); } }
        public string V15 { get { return m_V15; } set { if (m_V15 == value) return; m_V15 = value; FirePropertyChanged("V15"); } }
        public decimal V16 { get { return m_V16; } set { if (m_V16 == value) return; m_V16 = value; FirePropertyChanged("V16"); } }
        public decimal V17 { get { return m_V17; } set { if (m_V17 == value) return; m_V17 = value; FirePropertyChanged("V17"); } }
        public decimal V18 { get { return m_V18; } set { if (m_V18 == value) return; m_V18 = value; FirePropertyChanged("V18"); } }
        public decimal V19 { get { return m_V19; } set { if (m_V19 == value) return; m_V19 = value; FirePropertyChanged("V19"); } }
        public decimal V20 { get { return m_V20; } set { if (m_V20 == value) return; m_V20 = value; FirePropertyChanged("V20"); } }
        public decimal V21 { get { return m_V21; } set { if (m_V21 == value) return; m_V21 = value; FirePropertyChanged("V21"); } }
        public decimal V22 { get { return m_V22; } set { if (m_V22 == value) return; m_V22 = value; FirePropertyChanged("V22"); } }
        public decimal V23 { get { return m_V23; } set { if (m_V23 == value) return; m_V23 = value; FirePropertyChanged("V23"); } }
        public decimal V24 { get { return m_V24; } set { if (m_V24 == value) return; m_V24 = value; FirePropertyChanged("V24"); } }
        public decimal V25 { get { return m_V25; } set { if (m_V25 == value) return; m_V25 = value; FirePropertyChanged("V25"); } }
        public decimal V26 { get { return m_V26; } set { if (m_V26 == value) return; m_V26 = value; FirePropertyChanged("V26"); } }
        #region interface implementation
        /// <summary>
        /// This and the next two overrides have empty bodies. No snapshot is taken, so CancelEdit
        /// restores nothing and EndEdit commits nothing extra; setters take effect at once.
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
        #endregion
    }

    /// <summary>
    /// Holds the cover-sheet data: company identity and address, two contact persons (J* and K*
    /// fields), headcount split into full-time and part-time parts, wage-agreement values and a
    /// list of site records.
    /// </summary>
    public class EditableEgyeniBerekBoritoRecord : ModelBase, IEditableObject
    {
        /// <summary>
        /// Not initialized, so until it is set, this is default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        DateTime m_BererkezesiHatarIdo;
        string m_Szamjel = string.Empty,
            m_Szakagazat = string.Empty,
            m_Telepules = string.Empty,
            m_Megye = string.Empty;
        decimal m_Teljes = 0, m_TeljesFizikai = 0, m_TeljesSzellemi = 0, m_Resz = 0, m_ReszFizikai = 0, m_ReszSzellemi = 0;
        string m_BelAra = string.Empty,
            m_KulAra = string.Empty,
            m_BerMeg1 = string.Empty,
            m_BerMeg2 = string.Empty,
            m_BerMeg3 = string.Empty;
        /// <summary>
        /// These shorts act as flags, set and tested against 0 by the code here. Letszam50 is
        /// derived from Letszam.
        /// </summary>
        short m_BerMegallapodas = 0, m_MindenMunkaVallaloEgyTelephelyen=0,m_Letszam50=0;
        decimal m_Letszam = 0;
        /// <summary>
        /// Public field, also exposed through TelepHelyek. Adding to or removing from the list,
        /// whether through the field or the property, raises no notification. Only replacing the
        /// whole list through the property setter does.
        /// </summary>
        public List<EditableEgyeniBerekTelephelyRecord> m_TelepHelyek = new List<EditableEgyeniBerekTelephelyRecord>();
        string m_CegNev = string.Empty,
            m_CegIrsz = string.Empty,
            m_CegCim = string.Empty,
            m_CegVaros = string.Empty,
            m_JHNEV = string.Empty,
            m_JBEOSZTAS = string.Empty,
            m_JTELEFON = string.Empty,
            m_JEMAIL = string.Empty,
            m_KNEV = string.Empty,
            m_KBEOSZTAS = string.Empty,
            m_KTELEFON = string.Empty,
            m_KEMAIL = string.Empty;
        /// <summary>
        /// Captured from prgvar.Aktidoszak_id when the object is constructed. A later change to
        /// prgvar does not update existing records.
        /// </summary>
        int m_Ev = prgvar.Aktidoszak_id;
        public string JHNEV { get { return m_JHNEV; } set { if (m_JHNEV == value) return; m_JHNEV = value; FirePropertyChanged("JHNEV"); } }
        public string JTELEFON { get { return m_JTELEFON; } set { if (m_JTELEFON == value) return; m_JTELEFON = value; FirePropertyChanged("JTELEFON"); } }
        public string JEMAIL { get { return m_JEMAIL; } set { if (m_JEMAIL == value) return; m_JEMAIL = value; FirePropertyChanged("JEMAIL"); } }
        public string JBEOSZTAS { get { return m_JBEOSZTAS; } set { if (m_JBEOSZTAS == value) return; m_JBEOSZTAS = value; FirePropertyChanged("JBEOSZTAS"); } }
        public string KNEV { get { return m_KNEV; } set { if (m_KNEV == value) return; m_KNEV = value; FirePropertyChanged("KNEV"); } }
        public string KTELEFON { get { return m_KTELEFON; } set { if (m_KTELEFON == value) return; m_KTELEFON = value; FirePropertyChanged("KTELEFON"); } }
        public string KEMAIL { get { return m_KEMAIL; } set { if (m_KEMAIL == value) return; m_KEMAIL = value; FirePropertyChanged("KEMAIL"); } }
        public string KBEOSZTAS { get { return m_KBEOSZTAS; } set { if (m_KBEOSZTAS == value) return; m_KBEOSZTAS = value; FirePropertyChanged("KBEOSZTAS"); } }
        public short BerMegAllapodas { get { return m_BerMegallapodas; } set { if (m_BerMegallapodas == value) return; m_BerMegallapodas = value; FirePropertyChanged(nameof(BerMegAllapodas)); } }
        public DateTime BeerkezesiHatarido { get { return m_BererkezesiHatarIdo; } set { if (m_BererkezesiHatarIdo == value) return; m_BererkezesiHatarIdo = value; FirePropertyChanged(nameof(BeerkezesiHatarido)); } }
        /// <summary>
        /// Setting this to 0 also sets Telepules to empty through its property, so Telepules raises
        /// its own notification, when its value changes, before this property's notification fires.
        /// A non-zero value leaves Telepules untouched.
        /// </summary>
        public short MindenMunkaVallaloEgyTelephelyen { get { return m_MindenMunkaVallaloEgyTelephelyen; } set { if (m_MindenMunkaVallaloEgyTelephelyen == value) return; m_MindenMunkaVallaloEgyTelephelyen = value;
                if (m_MindenMunkaVallaloEgyTelephelyen == 0)
                {
                    Telepules = string.Empty;
                }
                FirePropertyChanged(nameof(MindenMunkaVallaloEgyTelephelyen)); } }
        /// <summary>
        /// Raises no notification itself. The Letszam setter raises the Letszam50 event after
        /// calling it, but a direct assignment to Letszam50 does not refresh bindings. The same
        /// holds for Ev.
        /// </summary>
        public short Letszam50 { get { return m_Letszam50; } set { if (m_Letszam50 == value) return; m_Letszam50 = value; } }
        public int Ev { get { return m_Ev; } set { if (m_Ev == value) return; m_Ev = value; } }
        /// <summary>
        /// Format "#0.00" always shows at least one integer digit and exactly two decimals. For
        /// example, 49.5 gives "49.50" and 0 gives "0.00". The decimal separator follows the
        /// current culture.
        /// </summary>
        public string LetszamString { get { return m_Letszam.ToString("#0.00"); } }
            /// <summary>
            /// The threshold is inclusive. Letszam = 50 sets Letszam50 to 1, while 49.99 sets it to
            /// 0. All three notifications fire on every real change of Letszam, even if Letszam50
            /// kept its value.
            /// </summary>
            public decimal Letszam { get { return m_Letszam; }
            set { if (m_Letszam == value) return; m_Letszam = value;
                if (m_Letszam >= 50)
                {
                    Letszam50 = 1;
                }
                else
                {
                    Letszam50 = 0;
                }
                FirePropertyChanged(nameof(Letszam));FirePropertyChanged(nameof(Letszam50));FirePropertyChanged(nameof(LetszamString));
                }
        }
        public string CegNev { get { return m_CegNev; } set { if (m_CegNev == value) return; m_CegNev = value; FirePropertyChanged("CegNev"); } }
        public string CegIrsz { get { return m_CegIrsz; } set { if (m_CegIrsz == value) return; m_CegIrsz = value; FirePropertyChanged("CegIrsz"); } }
        public string CegCim { get { return m_CegCim; } set { if (m_CegCim == value) return; m_CegCim = value; FirePropertyChanged("CegCim"); } }
        public string CegVaros { get { return m_CegVaros; } set { if (m_CegVaros == value) return; m_CegVaros = value; FirePropertyChanged("CegVaros"); } }
        public string Szamjel { get { return m_Szamjel; } set { if (m_Szamjel == value) return; m_Szamjel = value; FirePropertyChanged(nameof(Szamjel)); } }
        public string Szakagazat { get { return m_Szakagazat; } set { if (m_Szakagazat == value) return; m_Szakagazat = value; FirePropertyChanged(nameof(Szakagazat)); } }
        public string Telepules { get { return m_Telepules; } set { if (m_Telepules == value) return; m_Telepules = value; FirePropertyChanged(nameof(Telepules)); } }
        public string Megye { get { return m_Megye; } set { if (m_Megye == value) return; m_Megye = value; FirePropertyChanged(nameof(Megye)); } }
        public decimal Teljes { get { return m_Teljes; } set { if (m_Teljes == value) return; m_Teljes = value; FirePropertyChanged(nameof(Teljes)); } }
        public decimal TeljesFizikai { get { return m_TeljesFizikai; } set { if (m_TeljesFizikai == value) return; m_TeljesFizikai = value; FirePropertyChanged(nameof(TeljesFizikai)); } }
        public decimal TeljesSzellemi { get { return m_TeljesSzellemi; } set { if (m_TeljesSzellemi == value) return; m_TeljesSzellemi = value; FirePropertyChanged(nameof(TeljesSzellemi)); } }
        public decimal Resz { get { return m_Resz; } set { if (m_Resz == value) return; m_Resz = value; FirePropertyChanged(nameof(Resz)); } }
        public decimal ReszFizikai { get { return m_ReszFizikai; } set { if (m_ReszFizikai == value) return; m_ReszFizikai = value; FirePropertyChanged(nameof(ReszFizikai)); } }
        public decimal ReszSzellemi { get { return m_ReszSzellemi; } set { if (m_ReszSzellemi == value) return; m_ReszSzellemi = value; FirePropertyChanged(nameof(ReszSzellemi)); } }
        public string BelAra { get { return m_BelAra; } set { if (m_BelAra == value) return; m_BelAra = value; FirePropertyChanged(nameof(BelAra)); } }
        public string KulAra { get { return m_KulAra; } set { if (m_KulAra == value) return; m_KulAra = value; FirePropertyChanged(nameof(KulAra)); } }
        public string BerMeg1 { get { return m_BerMeg1; } set { if (m_BerMeg1 == value) return; m_BerMeg1 = value; FirePropertyChanged(nameof(BerMeg1)); } }
        public string BerMeg2 { get { return m_BerMeg2; } set { if (m_BerMeg2 == value) return; m_BerMeg2 = value; FirePropertyChanged(nameof(BerMeg2)); } }
        public string BerMeg3 { get { return m_BerMeg3; } set { if (m_BerMeg3 == value) return; m_BerMeg3 = value; FirePropertyChanged(nameof(BerMeg3)); } }
        /// <summary>
        /// The equality check compares list references, so assigning a different list with the same
        /// contents still notifies, while reassigning the same list object does not.
        /// </summary>
        public List<EditableEgyeniBerekTelephelyRecord> TelepHelyek { get { return m_TelepHelyek; } set { if (m_TelepHelyek == value) return; m_TelepHelyek = value; FirePropertyChanged(nameof(TelepHelyek)); } }
        #region interface implementation
        /// <summary>
        /// This and the next two overrides have empty bodies, as in the data-sheet record. Edits
        /// apply immediately, and CancelEdit does not roll back fields or the site list.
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
        #endregion
    }

}
