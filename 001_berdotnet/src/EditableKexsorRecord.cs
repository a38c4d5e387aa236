/*
 * Wraps one range-definition record (a Bexsor plus its KexsorParameter) so a WPF grid or form can
 * edit it through bound properties. Each setter writes straight into the wrapped objects and
 * raises change notifications for every derived property whose value or validation message depends
 * on the field. IEditableObject support snapshots both objects in BeginEdit, restores them in
 * CancelEdit and drops the snapshot in EndEdit. IDataErrorInfo validation runs only while an edit
 * is open and consults the data provider for duplicates, the shared expression evaluator for
 * formula syntax, and the BerCsvcreate instance for named-range cell counts. Records of type 3
 * load their child records, recursively, into a collection exposed through its default collection
 * view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using alteto;

namespace berdotnet
{
    /// <summary>
    /// The indexer from IDataErrorInfo sends each property name to the private IsValid(string), and
    /// Error always returns null, so errors are reported per property only.
    /// </summary>
    public class EditableKexsorRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live record that every range property reads and writes directly; the loading
        /// constructor for Bexsor keeps the caller's object, so edits show up in that object as
        /// well.
        /// </summary>
        private Bexsor m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit and read back by CancelEdit; it is null outside an edit.
        /// </summary>
        private Bexsor m_Cache;

        private bool m_UjKexsor;

        /// <summary>
        /// Display list for range_type codes 0 to 5; the Is...Range flags and KellKeplet compare
        /// range_type against these same codes, and RangeTipusNev looks names up here.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_RangeTipusok = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass() { Kod = 0, Nev = "Változókat tartalmazó szöveg"},
            new KodTablaClass() { Kod = 1, Nev = "Számolt mező"},
            new KodTablaClass() { Kod = 2, Nev = "Xml paraméter" },
            new KodTablaClass() { Kod = 3, Nev = "Ismétlődő táblázat mező" },
            new KodTablaClass() { Kod = 4, Nev = "Karton bontás mező" },
            new KodTablaClass() { Kod = 5, Nev = "Feltétel értékétől függően megjelenítendő konstans" }
        };

        /// <summary>
        /// Same as the full list but without code 2. RangeTipusNev still searches the full list, so
        /// a code-2 record still gets a name.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_FelhRangeTipusok = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass() { Kod = 0, Nev = "Változókat tartalmazó szöveg"},
            new KodTablaClass() { Kod = 1, Nev = "Számolt mező"},
            new KodTablaClass() { Kod = 3, Nev = "Ismétlődő táblázat mező" },
            new KodTablaClass() { Kod = 4, Nev = "Karton bontás mező" },
            new KodTablaClass() { Kod = 5, Nev = "Feltétel értékétől függően megjelenítendő konstans" }
        };
        /// <summary>
        /// Static, so it is shared by every instance; assigning through the instance setter
        /// replaces the list for all records, and MunkafuzetNev looks names up in it.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Munkafuzetek = new ObservableCollection<KodTablaClass>();
        /// <summary>
        /// Static and shared; RangeName validation rejects any name not contained in this list.
        /// </summary>
        private static ObservableCollection<string> m_RangeNames = new ObservableCollection<string>();

        /// <summary>
        /// Per-row parameters. The loading constructors parse them from range_param through the
        /// data provider, and the cache copy exists only between BeginEdit and EndEdit or
        /// CancelEdit.
        /// </summary>
        private KexsorParameter m_SorParam;
        private KexsorParameter m_SorParam_Cache;

        private bool m_InEditMode = false;
        /// <summary>
        /// Read only by TablazatBontas validation: 1 requires a TablazatBontas of at least 3, and 2
        /// requires at least 4; the constructors set it to 0, which imposes no limit.
        /// </summary>
        private short m_Osszesit = 0;

        private bool m_AlarendeltNyitva =  false;

        /// <summary>
        /// Child records of a type-3 (repeating) range; the ICollectionView below wraps this
        /// collection and tracks which child is current.
        /// </summary>
        private ObservableCollection<EditableKexsorRecord> m_AlarendeltRangek = new ObservableCollection<EditableKexsorRecord>();
        private ICollectionView m_AlarendeltRangekView = null;
        berdataprovider dbclient = null;

        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;

        private BerCsvcreate m_exc = null;

        /// <summary>
        /// 0 when built from a Bexsor, 1 when built from a Felh_Bexsor; validation uses it to
        /// choose between the BexsorLetezik and Felh_BexsorLetezik duplicate checks.
        /// </summary>
        private short m_FelhasznaloiLista = 0;

        /// <summary>
        /// Creates a blank record with default values; no child records are loaded, and Ev starts
        /// from prgvar.Aktidoszak_id instead of being parsed from XML.
        /// </summary>
        public EditableKexsorRecord(
            berdataprovider DBClient, 
            KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert,
            BerCsvcreate exc)
        {
            dbclient = DBClient;
            m_Record = new Bexsor();
            m_KifKiert = kifkiert;
            m_exc = exc;

            // Only these record fields get explicit defaults; range_name, the cell coordinates and
            // range_param keep whatever a new Bexsor holds.
            m_Record.range_id = 0;
            m_Record.range_type = 0;
            m_Record.range_keplet = string.Empty;
            m_Record.munkafuzet_id = 0;
            m_Record.range_szulo = string.Empty;

            m_SorParam = new KexsorParameter();
            m_SorParam.Ev = prgvar.Aktidoszak_id;
            m_SorParam.KartonBontas = 0;
            m_SorParam.TablazatBontas = 0;
            m_SorParam.FeltetelesenMegjelenitendo = false;
            m_SorParam.FeltetelKeplet = string.Empty;
            m_SorParam.IgazSzoveg = string.Empty;
            m_SorParam.HamisSzoveg = string.Empty;
            m_SorParam.Kapcsolva = 0;

            m_Osszesit = 0;
            m_FelhasznaloiLista = 0;

            // Assigning through the property raises VanAlarendelt and AlarendeltIsXml, and the
            // CurrentChanged subscription re-raises AlarendeltIsXml whenever the selected child
            // changes.
            AlarendeltRangek = CollectionViewSource.GetDefaultView(m_AlarendeltRangek);
            AlarendeltRangek.CurrentChanged += AlarendeltRangek_CurrentChanged;

        }

        /// <summary>
        /// AlarendeltIsXml depends on the view's current item, so it has to be re-read after every
        /// selection change.
        /// </summary>
        private void AlarendeltRangek_CurrentChanged(object sender, EventArgs e)
        {
            FirePropertyChanged("AlarendeltIsXml");
        }

        /// <summary>
        /// Wraps an existing Bexsor without copying it, so edits and CancelEdit restores act on the
        /// caller's object.
        /// </summary>
        public EditableKexsorRecord(
            berdataprovider DBClient,
            Bexsor bexsorrec, 
            KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert,
            BerCsvcreate exc)
        {
            dbclient = DBClient;
            m_Record = bexsorrec;
            m_KifKiert = kifkiert;
            m_exc = exc;
            m_FelhasznaloiLista = 0;

            // Rebuilds the row parameters from the XML stored in range_param; every later SorParam
            // edit goes to this parsed object.
            m_SorParam = dbclient.KexsorParameterXmlbol(m_Record.range_param);
            m_Osszesit = 0;

            m_AlarendeltRangek.Clear();

            // Children are fetched by kexfejid and this record's range_name. Each child is built
            // with this same constructor, so a child of type 3 would load its own children in
            // turn.
            if (m_Record.range_type == (short)3)
            {
                // ismétlődő rekordhoz nézzük, hogy van-e alárendelt rekord

                List<Bexsor> BexsorRekordok = dbclient.GetAllBexsor(m_Record.kexfejid, m_Record.range_name);
                foreach (Bexsor bexs in BexsorRekordok)
                {
                    m_AlarendeltRangek.Add(new EditableKexsorRecord(dbclient, bexs, kifkiert, exc));
                }
            }

            AlarendeltRangek = CollectionViewSource.GetDefaultView(m_AlarendeltRangek);
            AlarendeltRangek.CurrentChanged += AlarendeltRangek_CurrentChanged;
        }


        /// <summary>
        /// Copies every field of the Felh_Bexsor into a new Bexsor, so edits here leave the passed
        /// object unchanged, and it marks the record with FelhasznaloiLista 1.
        /// </summary>
        public EditableKexsorRecord(
            berdataprovider DBClient,
            Felh_Bexsor bexsorrec,
            KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert,
            BerCsvcreate exc)
        {
            dbclient = DBClient;
            m_Record = new Bexsor { kexfejid = bexsorrec.kexfejid, munkafuzet_id = bexsorrec.munkafuzet_id, range_col1 = bexsorrec.range_col1,
                range_col2 = bexsorrec.range_col2, range_din = bexsorrec.range_din, range_id = bexsorrec.range_id, range_keplet = bexsorrec.range_keplet,
                range_name = bexsorrec.range_name, range_param = bexsorrec.range_param, range_row1 = bexsorrec.range_row1, range_row2 = bexsorrec.range_row2,
                range_szulo = bexsorrec.range_szulo, range_type = bexsorrec.range_type };
            m_KifKiert = kifkiert;
            m_exc = exc;
            m_FelhasznaloiLista = 1;

            m_SorParam = dbclient.KexsorParameterXmlbol(m_Record.range_param);
            m_Osszesit = 0;

            m_AlarendeltRangek.Clear();

            // Same child loading as the Bexsor constructor, but it reads from GetAllFelh_Bexsor,
            // and each child is also copied into a new Bexsor with FelhasznaloiLista set to 1.
            if (m_Record.range_type == (short)3)
            {
                // ismétlődő rekordhoz nézzük, hogy van-e alárendelt rekord

                List<Felh_Bexsor> BexsorRekordok = dbclient.GetAllFelh_Bexsor(m_Record.kexfejid, m_Record.range_name);
                foreach (Felh_Bexsor bexs in BexsorRekordok)
                {
                    m_AlarendeltRangek.Add(new EditableKexsorRecord(dbclient, bexs, kifkiert, exc));
                }
            }

            AlarendeltRangek = CollectionViewSource.GetDefaultView(m_AlarendeltRangek);
            AlarendeltRangek.CurrentChanged += AlarendeltRangek_CurrentChanged;
        }

        public Bexsor Record { get { return m_Record; } }

        public short FelhasznaloiLista
        {
            get { return m_FelhasznaloiLista; }
            set
            {
                if (m_FelhasznaloiLista == value) return;
                m_FelhasznaloiLista = value;
                FirePropertyChanged("FelhasznaloiLista");
            }
        }

        public KexsorParameter SorParam { get { return m_SorParam; } }

        /// <summary>
        /// The setter always notifies. BeginEdit and EndEdit change the field directly without
        /// notifying, and CancelEdit raises InEditMode explicitly.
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
        /// Also raises AlarendeltGombKep, because the button text follows this flag: "-" when open
        /// and "+" when closed.
        /// </summary>
        public bool AlarendeltNyitva
        {
            get { return m_AlarendeltNyitva; }
            set
            {
                m_AlarendeltNyitva = value;
                FirePropertyChanged("AlarendeltNyitva");
                FirePropertyChanged("AlarendeltGombKep");
            }
        }

        public string AlarendeltGombKep
        {
            get
            {
                if (m_AlarendeltNyitva)
                    return "-";
                else
                    return "+";
            }
        }


        public bool UjKexsor
        {
            get { return m_UjKexsor; }
            set
            {
                if (m_UjKexsor == value) return;
                m_UjKexsor = value;
                FirePropertyChanged("UjKexsor");
            }
        }

        public short Osszesit
        {
            get { return m_Osszesit; }
            set
            {
                if (m_Osszesit == value) return;
                m_Osszesit = value;
                FirePropertyChanged("Osszesit");
            }
        }

        public static ObservableCollection<KodTablaClass> RangeTipusok { get { return m_RangeTipusok; } }

        public static ObservableCollection<KodTablaClass> FelhRangeTipusok { get { return m_FelhRangeTipusok; } }

        /// <summary>
        /// Replaces the static shared list, so every instance sees the new list; only this instance
        /// raises the notification.
        /// </summary>
        public ObservableCollection<KodTablaClass> Munkafuzetek
        {
            get { return m_Munkafuzetek; }
            set
            {
                m_Munkafuzetek = value;
                FirePropertyChanged("Munkafuzetek");
            }
        }

        public ObservableCollection<string> RangeNames
        {
            get { return m_RangeNames; }
            set
            {
                m_RangeNames = value;
                FirePropertyChanged("RangeNames");
            }
        }

        public KifejezesKiertekeloLib.KifejezesKiertekelo Kifkiert { get { return m_KifKiert; } }

        public int RangeId
        {
            get { return m_Record.range_id; }
            set
            {
                if (m_Record.range_id == value) return;
                m_Record.range_id = value;
                FirePropertyChanged("RangeId");
            }
        }

        /// <summary>
        /// AlarendeltRange is derived from range_szulo, so it is raised together with SzuloRange.
        /// Any non-blank parent name makes the record count as a child.
        /// </summary>
        public string SzuloRange
        {
            get { return m_Record.range_szulo; }
            set
            {
                if (m_Record.range_szulo == value) return;
                m_Record.range_szulo = value;
                FirePropertyChanged("SzuloRange");
                FirePropertyChanged("AlarendeltRange");
            }
        }

        public bool AlarendeltRange { get { return !string.IsNullOrWhiteSpace(m_Record.range_szulo); } }

        public int KexFejId
        {
            get { return m_Record.kexfejid; }
            set
            {
                if (m_Record.kexfejid == value) return;
                m_Record.kexfejid = value;
                FirePropertyChanged("KexFejId");
            }
        }

        /// <summary>
        /// A null value is ignored and the record keeps its previous workbook id. Both the id and
        /// the looked-up name are notified on change.
        /// </summary>
        public short? MunkafuzetId
        {
            get { return m_Record.munkafuzet_id; }
            set
            {
                if (m_Record.munkafuzet_id == value) return;
                if (value.HasValue)
                {
                    m_Record.munkafuzet_id = value.Value;
                    FirePropertyChanged("MunkafuzetId");
                    FirePropertyChanged("MunkafuzetNev");
                }
                
            }
        }

        /// <summary>
        /// Returns null when no entry in the shared workbook list has a matching Kod.
        /// </summary>
        public string MunkafuzetNev 
        { 
            get { 
                return m_Munkafuzetek.Cast<KodTablaClass>().Where(r => r.Kod == m_Record.munkafuzet_id).Select(r => r.Nev).FirstOrDefault(); 
            } 
        }

        public bool NincsKivalasztottRange { get { return string.IsNullOrWhiteSpace(m_Record.range_name); } }

        /// <summary>
        /// A non-blank range name replaces a single-cell address, so row1 and col1 are cleared.
        /// Clearing the name leaves them as they are. Row and column are notified in both cases
        /// because their validation messages depend on the name.
        /// </summary>
        public string RangeName
        { 
            get { return m_Record.range_name; } 
            set {
                if (m_Record.range_name == value)
                    return;
                m_Record.range_name = value;
                if (!string.IsNullOrWhiteSpace(m_Record.range_name))
                {
                    // ha van megadva a range név, akkor törölni kell a sort és az oszlopot!
                    m_Record.range_row1 = null;
                    m_Record.range_col1 = null;
                }
                FirePropertyChanged("RangeRow1");
                FirePropertyChanged("RangeCol1");
                FirePropertyChanged("RangeName");
                FirePropertyChanged("NincsKivalasztottRange");
            } 
        }

        /// <summary>
        /// RangeRow1 and RangeName are raised as well, because their validation results depend on
        /// the column, and a notification makes bound controls query the error again.
        /// </summary>
        public string RangeCol1
        {
            get { return m_Record.range_col1; }
            set
            {
                if (m_Record.range_col1 == value)
                    return;
                m_Record.range_col1 = value;
                FirePropertyChanged("RangeRow1");
                FirePropertyChanged("RangeCol1");
                FirePropertyChanged("RangeName");
            }
        }

        public string RangeCol2
        {
            get { return m_Record.range_col2; }
            set
            {
                if (m_Record.range_col2 == value)
                    return;
                m_Record.range_col2 = value;
                FirePropertyChanged("RangeCol2");
            }
        }

        /// <summary>
        /// Raises the column and name too, because the duplicate-cell check and the name-versus-row
        /// checks depend on the row value.
        /// </summary>
        public int? RangeRow1
        {
            get { return m_Record.range_row1; }
            set
            {
                if (m_Record.range_row1 == value)
                    return;
                m_Record.range_row1 = value;
                FirePropertyChanged("RangeRow1");
                FirePropertyChanged("RangeCol1");
                FirePropertyChanged("RangeName");
            }
        }

        public int? RangeRow2
        {
            get { return m_Record.range_row2; }
            set
            {
                if (m_Record.range_row2 == value)
                    return;
                m_Record.range_row2 = value;
                FirePropertyChanged("RangeRow2");
            }
        }

        /// <summary>
        /// Choosing type 5 switches conditional display on and empties range_keplet. Changing to
        /// another type leaves FeltetelesenMegjelenitendo as it was. The long notification list
        /// covers every flag, formula and conditional field whose value or visibility depends on
        /// the type.
        /// </summary>
        public short? RangeType
        { 
            get { return m_Record.range_type; } 
            set
            {
                if (m_Record.range_type == value)
                    return;
                m_Record.range_type = value;

                if(m_Record.range_type == (short)5)
                {
                    m_SorParam.FeltetelesenMegjelenitendo = true;
                    m_Record.range_keplet = string.Empty;
                }

                FirePropertyChanged("RangeType");
                FirePropertyChanged("RangeTipusNev");
                FirePropertyChanged("RangeKeplet");
                FirePropertyChanged("IsSzamoltRange");
                FirePropertyChanged("IsXmlRange");
                FirePropertyChanged("IsSzovegesRange");
                FirePropertyChanged("IsIsmetlendoRange");
                FirePropertyChanged("TablazatBontas");
                FirePropertyChanged("IsKartonRange");
                FirePropertyChanged("KellKeplet");
                FirePropertyChanged("FeltetelesenMegjelenitendo");
                FirePropertyChanged("FeltetelKeplet");
                FirePropertyChanged("IgazSzoveg");
                FirePropertyChanged("HamisSzoveg");
                FirePropertyChanged("IsIgazHamis");
                FirePropertyChanged("Keplet");
                FirePropertyChanged("Kapcsolva");
            } 
        }

        /// <summary>
        /// True for types 1 and 4, the same two types for which RangeKeplet validation checks
        /// formula syntax.
        /// </summary>
        public bool KellKeplet { get { return ((m_Record.range_type == 1) || (m_Record.range_type == 4)); } }

        public bool IsIsmetlendoRange { get { return (m_Record.range_type == 3); } }

        public bool IsXmlRange { get { return (m_Record.range_type == 2); } }

        public bool IsSzamoltRange { get { return (m_Record.range_type == 1); } }

        public bool IsSzovegesRange { get { return (m_Record.range_type == 0); } }

        public bool IsKartonRange { get { return (m_Record.range_type == 4); } }

        public bool IsIgazHamis { get { return (m_Record.range_type == (short)5); } }

        /// <summary>
        /// Returns null when range_type matches no code in the full type list.
        /// </summary>
        public string RangeTipusNev
        {
            get
            {
                return m_RangeTipusok.Cast<KodTablaClass>().Where(r => r.Kod == m_Record.range_type).Select(r => r.Nev).FirstOrDefault();
            }
        }

        /// <summary>
        /// False only for a type-3 record that already has children. For example, type 3 with two
        /// children gives false, and type 3 with none gives true.
        /// </summary>
        public bool TipusValtozhat
        {
            get
            {
                return !((m_Record.range_type == 3) && (m_AlarendeltRangek.Count > 0));
            }
        }

        /// <summary>
        /// Also raises both truncated grid views of the formula, which are computed from
        /// range_keplet.
        /// </summary>
        public string RangeKeplet
        {
            get { return m_Record.range_keplet; }
            set
            {
                if (m_Record.range_keplet == value) return;
                m_Record.range_keplet = value;
                FirePropertyChanged("RangeKeplet");
                FirePropertyChanged("KepletGridben");
                FirePropertyChanged("KepletFelhGridben");
            }
        }

        /// <summary>
        /// Cuts long formulas for grid display. A 150-character formula shows its first 99
        /// characters, a 100-character one also shows 99, and a 99-character one is shown whole.
        /// </summary>
        public string KepletGridben
        {
            get 
            {
                return m_Record.range_keplet.Length >= 100 ? m_Record.range_keplet.Substring(0, 99) : m_Record.range_keplet; 
            }
        }

        /// <summary>
        /// XML-parameter ranges (type 2) show a fixed placeholder in place of their content; every
        /// other type gets the same truncation as KepletGridben.
        /// </summary>
        public string KepletFelhGridben
        {
            get
            {
                if (m_Record.range_type == 2)
                {
                    return "<params>";
                }
                else
                {
                    return m_Record.range_keplet.Length >= 100 ? m_Record.range_keplet.Substring(0, 99) : m_Record.range_keplet;
                }
            }
        }

        public static ObservableCollection<KodTablaClass> KartonBontasok { get { return prgvar.KartonBontasok; } }

        public static ObservableCollection<KodTablaClass> TablazatBontasok { get { return prgvar.TablazatBontasok; } }

        public short Ev
        {
            get { return m_SorParam.Ev; }
            set
            {
                if (m_SorParam.Ev == value) return;

                m_SorParam.Ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public short KartonBontas
        {
            get { return m_SorParam.KartonBontas; }
            set
            {
                if (m_SorParam.KartonBontas == value) return;

                m_SorParam.KartonBontas = value;
                FirePropertyChanged("KartonBontas");
                FirePropertyChanged("KartonBontasNev");
            }
        }

        public string TablazatBontasNev
        {
            get
            {
                return prgvar.TablazatBontasok.Cast<KodTablaClass>().Where(r => r.Kod == m_SorParam.TablazatBontas).Select(r => r.Nev).FirstOrDefault();
            }
        }


        /// <summary>
        /// Kapcsolva only applies when TablazatBontas is 3 (see KellKapcsolvaBekeres), so any other
        /// value resets it to 0 and raises it together with the prompt flag.
        /// </summary>
        public short TablazatBontas
        {
            get { return m_SorParam.TablazatBontas; }
            set
            {
                if (m_SorParam.TablazatBontas == value) return;

                m_SorParam.TablazatBontas = value;

                if(m_SorParam.TablazatBontas != 3)
                {
                    m_SorParam.Kapcsolva = 0;
                }

                FirePropertyChanged("TablazatBontas");
                FirePropertyChanged("TablazatBontasNev");
                FirePropertyChanged("KellKapcsolvaBekeres");
                FirePropertyChanged("Kapcsolva");
            }
        }

        public short Kapcsolva
        {
            get { return m_SorParam.Kapcsolva; }
            set
            {
                if (m_SorParam.Kapcsolva == value) return;

                m_SorParam.Kapcsolva = value;
                FirePropertyChanged("Kapcsolva");
            }
        }

        public bool KellKapcsolvaBekeres
        {
            get { return (m_SorParam.TablazatBontas == 3); }
        }

        /// <summary>
        /// Raises the condition formula and the true and false texts, because whether the condition
        /// formula is required depends on this flag.
        /// </summary>
        public bool FeltetelesenMegjelenitendo
        {
            get { return m_SorParam.FeltetelesenMegjelenitendo; }
            set
            {
                if (m_SorParam.FeltetelesenMegjelenitendo == value) return;

                m_SorParam.FeltetelesenMegjelenitendo = value;
                FirePropertyChanged("FeltetelesenMegjelenitendo");
                FirePropertyChanged("FeltetelKeplet");
                FirePropertyChanged("IgazSzoveg");
                FirePropertyChanged("HamisSzoveg");
            }
        }

        /// <summary>
        /// Raises the flag as well, so bound controls re-query the related validation state
        /// together.
        /// </summary>
        public string FeltetelKeplet
        {
            get { return m_SorParam.FeltetelKeplet; }
            set
            {
                if (m_SorParam.FeltetelKeplet == value) return;

                m_SorParam.FeltetelKeplet = value;
                FirePropertyChanged("FeltetelKeplet");
                FirePropertyChanged("FeltetelesenMegjelenitendo");
            }
        }

        public string IgazSzoveg
        {
            get { return m_SorParam.IgazSzoveg; }
            set
            {
                if (m_SorParam.IgazSzoveg == value) return;

                m_SorParam.IgazSzoveg = value;
                FirePropertyChanged("IgazSzoveg");
            }
        }

        public string HamisSzoveg
        {
            get { return m_SorParam.HamisSzoveg; }
            set
            {
                if (m_SorParam.HamisSzoveg == value) return;

                m_SorParam.HamisSzoveg = value;
                FirePropertyChanged("HamisSzoveg");
            }
        }

        /// <summary>
        /// Returns an empty string for every type except 4; for type 4 it returns null when the
        /// KartonBontas code is not in prgvar.KartonBontasok.
        /// </summary>
        public string KartonBontasNev
        {
            get
            {
                if (m_Record.range_type == 4)
                {
                    return prgvar.KartonBontasok.Cast<KodTablaClass>().Where(r => r.Kod == m_SorParam.KartonBontas).Select(r => r.Nev).FirstOrDefault();
                } else
                {
                    return "";
                }
                
            }
        }

        /// <summary>
        /// The setter is used only by the constructors, after the view has been built over
        /// m_AlarendeltRangek.
        /// </summary>
        public ICollectionView AlarendeltRangek 
        { 
            get { return m_AlarendeltRangekView; } 
            set {
                m_AlarendeltRangekView = value;
                FirePropertyChanged("AlarendeltRangek");
                FirePropertyChanged("VanAlarendelt");
                FirePropertyChanged("AlarendeltIsXml");
            }
        }

        public bool VanAlarendelt { get { return (m_AlarendeltRangek.Count > 0); } }

        /// <summary>
        /// Reads the view's current child. The result is false when there are no children or
        /// nothing is selected, and otherwise follows that child's IsXmlRange (type 2).
        /// </summary>
        public bool AlarendeltIsXml
        {
            get
            { 
                if(m_AlarendeltRangek.Count == 0)
                {
                    return false;
                } else
                {
                    if( m_AlarendeltRangekView.CurrentItem == null)
                    {
                        return false;
                    } else
                    {
                        return ((EditableKexsorRecord)m_AlarendeltRangekView.CurrentItem).IsXmlRange;
                    }                    
                }
            }
        }

        /// <summary>
        /// Changes the underlying child collection, and the view follows it; no notifications are
        /// raised from these two methods.
        /// </summary>
        public void RemoveFromAlartendeltek(EditableKexsorRecord rec)
        {
            m_AlarendeltRangek.Remove(rec);
        }
        public void AddAlarendeltek(EditableKexsorRecord rec)
        {
            m_AlarendeltRangek.Add(rec);
        }

        /// <summary>
        /// Copies each field into new objects, so later edits to m_Record and m_SorParam cannot
        /// reach the snapshot. Calling it again overwrites the earlier snapshot. The field is set
        /// without notifying, so validation becomes active without a refresh.
        /// </summary>
        public override void BeginEdit()
        {
            m_InEditMode = true;

            m_Cache = new Bexsor
            {
                kexfejid = m_Record.kexfejid,
                range_id = m_Record.range_id,
                munkafuzet_id = m_Record.munkafuzet_id,
                range_name = m_Record.range_name,
                range_col1 = m_Record.range_col1,
                range_row1 = m_Record.range_row1,
                range_col2 = m_Record.range_col2,
                range_row2 = m_Record.range_row2,
                range_din = m_Record.range_din,
                range_keplet = m_Record.range_keplet,
                range_type = m_Record.range_type,
                range_param = m_Record.range_param,
                range_szulo = m_Record.range_szulo
            };

            m_SorParam_Cache = new KexsorParameter
            {
                Ev = m_SorParam.Ev,
                KartonBontas = m_SorParam.KartonBontas,
                TablazatBontas = m_SorParam.TablazatBontas,
                FeltetelesenMegjelenitendo = m_SorParam.FeltetelesenMegjelenitendo,
                FeltetelKeplet = m_SorParam.FeltetelKeplet,
                IgazSzoveg = m_SorParam.IgazSzoveg,
                HamisSzoveg = m_SorParam.HamisSzoveg,
                Kapcsolva = m_SorParam.Kapcsolva
            };
        }

        /// <summary>
        /// Precondition: BeginEdit must have run, because m_Cache is read without a null check. The
        /// record is restored field by field in place, so the Record reference stays the same
        /// object. m_SorParam instead becomes the cached object itself.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.kexfejid = m_Cache.kexfejid;
            m_Record.range_id = m_Cache.range_id;
            m_Record.munkafuzet_id = m_Cache.munkafuzet_id;
            m_Record.range_name = m_Cache.range_name;
            m_Record.range_col1 = m_Cache.range_col1;
            m_Record.range_row1 = m_Cache.range_row1;
            m_Record.range_col2 = m_Cache.range_col2;
            m_Record.range_row2 = m_Cache.range_row2;
            m_Record.range_din = m_Cache.range_din;
            m_Record.range_keplet = m_Cache.range_keplet;
            m_Record.range_type = m_Cache.range_type;
            m_Record.range_param = m_Cache.range_param;
            m_Record.range_szulo = m_Cache.range_szulo;
            m_Cache = null;
            m_InEditMode = false;

            if (m_SorParam_Cache != null)
                m_SorParam = m_SorParam_Cache;
            m_SorParam_Cache = null;

            // After the restore, each bound property is raised so grid cells and flags show the
            // restored values.
            FirePropertyChanged("RangeKeplet");
            FirePropertyChanged("InEditMode");
            FirePropertyChanged("KepletGridben");
            FirePropertyChanged("KepletFelhGridben");
            FirePropertyChanged("RangeType");
            FirePropertyChanged("IsSzamoltRange");
            FirePropertyChanged("IsXmlRange");
            FirePropertyChanged("AlarendeltIsXml");
            FirePropertyChanged("IsSzovegesRange");
            FirePropertyChanged("IsIsmetlendoRange");
            FirePropertyChanged("IsKartonRange");
            FirePropertyChanged("RangeRow2");
            FirePropertyChanged("RangeRow1");
            FirePropertyChanged("RangeCol1");
            FirePropertyChanged("RangeCol2");
            FirePropertyChanged("RangeName");
            FirePropertyChanged("NincsKivalasztottRange");
            FirePropertyChanged("MunkafuzetId");
            FirePropertyChanged("RangeId");
            FirePropertyChanged("KexfejId");
            FirePropertyChanged("KellKeplet");
            FirePropertyChanged("IsIgazHamis");
            FirePropertyChanged("IgazSzoveg");
            FirePropertyChanged("HamisSzoveg");
        }

        /// <summary>
        /// Keeps the current values and only drops both snapshots; nothing is raised, so InEditMode
        /// bindings keep their last value until the next notification.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;

            m_SorParam_Cache = null;
        }

        public string this[string propertyName] { get { return this.IsValid(propertyName); } }

        /// <summary>
        /// The &amp;&amp; chain stops at the first property that returns a message. Outside edit
        /// mode every check returns null, so the result is true. On failure the listed properties
        /// are raised so bound controls fetch and show their messages.
        /// </summary>
        public bool IsValid()
        {
            bool valid = (string.IsNullOrEmpty(this.IsValid("RangeCol1")) &&
                string.IsNullOrEmpty(this.IsValid("RangeRow1")) &&
                string.IsNullOrEmpty(this.IsValid("RangeName")) &&
                string.IsNullOrEmpty(this.IsValid("RangeKeplet")) &&
                string.IsNullOrEmpty(this.IsValid("KartonBontas")) &&
                string.IsNullOrEmpty(this.IsValid("TablazatBontas")) &&
                string.IsNullOrEmpty(this.IsValid("RangeType")) &&
                string.IsNullOrEmpty(this.IsValid("FeltetelKeplet")));

            if (!valid)
            {
                FirePropertyChanged("RangeKeplet");
                FirePropertyChanged("FeltetelKeplet");
                FirePropertyChanged("RangeRow1");
                FirePropertyChanged("RangeCol1");
                FirePropertyChanged("RangeName");
                FirePropertyChanged("KartonBontas");
                FirePropertyChanged("TablazatBontas");
                FirePropertyChanged("RangeType");
            }

            return valid;
        }

        /// <summary>
        /// Checks run only while an edit is open. Inside each case later checks overwrite
        /// returnVal, so the last failing check decides the message. For example, RangeCol1 "ABC"
        /// with a range name filled in returns the both-filled message, not the length message.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string returnVal = null;

            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    // A column longer than two letters is rejected. Duplicate-cell lookup runs
                    // only when a row is also set, and it queries the table that matches
                    // FelhasznaloiLista. An empty column is an error only when no range name is
                    // given either.
                    case "RangeCol1":
                        if (!string.IsNullOrWhiteSpace(RangeCol1))
                        {
                            if (RangeCol1.Length > 2)
                            {
                                returnVal = "Az oszlop azonosító maximum két betű lehet";
                            }

                            if (!string.IsNullOrWhiteSpace(RangeName))
                            {
                                returnVal = "A range és az oszlop nem lehet egyszerre kitöltve!";
                            }

                            if (RangeRow1.HasValue)
                            {
                                if (m_FelhasznaloiLista == 0)
                                {
                                    if (dbclient.BexsorLetezik(m_Record.kexfejid, m_Record.range_id, m_Record.munkafuzet_id, RangeCol1, RangeRow1.Value))
                                    {
                                        returnVal = "Ez a cella már rögzítésre került!";
                                    }
                                } else
                                {
                                    if (dbclient.Felh_BexsorLetezik(m_Record.kexfejid, m_Record.range_id, m_Record.munkafuzet_id, RangeCol1, RangeRow1.Value))
                                    {
                                        returnVal = "Ez a cella már rögzítésre került!";
                                    }
                                }
                            }

                        } else
                        {
                            if (string.IsNullOrWhiteSpace(RangeName))
                            {
                                returnVal = "Ha a range nincs kiválasztva, akkor az oszlop megadása kötelező!";
                            }
                        }
                        break;

                    // The 20-character limit is checked last, so a name that is too long reports
                    // that limit even when it is also unknown or already recorded. A blank name
                    // requires both a column and a row other than 0.
                    case "RangeName":
                        if (!string.IsNullOrWhiteSpace(RangeName))
                        {
                            if (!string.IsNullOrWhiteSpace(RangeCol1))
                            {
                                returnVal = "A range és az oszlop nem lehet egyszerre kitöltve!";
                            }

                            // A row of 0 counts as empty here, as it does in the RangeRow1 case.
                            if (RangeRow1.HasValue && (RangeRow1.GetValueOrDefault() != 0))
                            {
                                returnVal = "A range és az sor nem lehet egyszerre kitöltve!";
                            }

                            if (!m_RangeNames.Contains(RangeName))
                            {
                                returnVal = "Ezen a munkafüzeten ilyen nevű range nem található!";
                            }

                            if (m_FelhasznaloiLista == 0)
                            {
                                if (dbclient.BexsorLetezik(m_Record.kexfejid, m_Record.range_id, m_Record.munkafuzet_id, RangeName))
                                {
                                    returnVal = "Ez a range már rögzítésre került!";
                                }
                            } else
                            {
                                if (dbclient.Felh_BexsorLetezik(m_Record.kexfejid, m_Record.range_id, m_Record.munkafuzet_id, RangeName))
                                {
                                    returnVal = "Ez a range már rögzítésre került!";
                                }
                            }

                            if (RangeName.Length > 20)
                            {
                                returnVal = "A range név maximum 20 karakter lehet!";
                            }
                        } else
                        {
                            if (string.IsNullOrWhiteSpace(RangeCol1) || !(RangeRow1.HasValue && (RangeRow1.GetValueOrDefault() != 0)))
                            {
                                returnVal = "Vagy a ranget vagy a sort és az oszlopot kötelező kitölteni!";
                            }
                        }
                        break;

                    // Row 0 and null are treated alike, so a row of 0 without a range name gets
                    // the row-required message. The duplicate-cell check runs only when a column
                    // is present.
                    case "RangeRow1":
                        if (RangeRow1.HasValue && (RangeRow1.GetValueOrDefault() != 0))
                        {
                            if (!string.IsNullOrWhiteSpace(RangeName))
                            {
                                returnVal = "A range és az sor nem lehet egyszerre kitöltve!";
                            }

                            if (!string.IsNullOrWhiteSpace(RangeCol1))
                            {
                                if (m_FelhasznaloiLista == 0)
                                {
                                    if (dbclient.BexsorLetezik(m_Record.kexfejid, m_Record.range_id, m_Record.munkafuzet_id, RangeCol1, RangeRow1.Value))
                                    {
                                        returnVal = "Ez a cella már rögzítésre került!";
                                    }
                                } else
                                {
                                    if (dbclient.Felh_BexsorLetezik(m_Record.kexfejid, m_Record.range_id, m_Record.munkafuzet_id, RangeCol1, RangeRow1.Value))
                                    {
                                        returnVal = "Ez a cella már rögzítésre került!";
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(RangeName))
                            {
                                returnVal = "Ha a range nincs kiválasztva, akkor a sor megadása kötelező!";
                            }
                        }

                        break;

                    // Only types 1 and 4 are checked, and a blank formula passes. The leading "="
                    // is removed before the syntax check; for example, "=A+B" is checked as "A+B",
                    // and "A+B" without "=" gets the must-start-with-= message.
                    case "RangeKeplet":
                        if ((RangeType == 1) || (RangeType == 4))
                        {

                            if (!string.IsNullOrWhiteSpace(RangeKeplet))
                            {
                                string kifkeplet = string.Empty;
                                if (KifejezesKonv(RangeKeplet, ref kifkeplet))
                                {
                                    // The evaluator instance is shared, because the constructors
                                    // pass the same one to every child. Its Kifejezes is
                                    // overwritten on each check, and Hibauzenet is read right
                                    // after.
                                    m_KifKiert.Kifejezes = kifkeplet;

                                    if (!m_KifKiert.SzintaktikaEllenorzes())
                                    {
                                        returnVal = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                                    }
                                }
                                else
                                {
                                    returnVal = "A képletnek = jellel kell kezdődnie!";
                                }

                            }
                        }
                        break;

                    // Applies only when conditional display is on. Here the formula goes to the
                    // evaluator unchanged, without the "=" stripping used for RangeKeplet, and an
                    // empty condition is an error.
                    case "FeltetelKeplet":
                        if (FeltetelesenMegjelenitendo)
                        {
                            if (!string.IsNullOrWhiteSpace(FeltetelKeplet))
                            {
                                m_KifKiert.Kifejezes = FeltetelKeplet;

                                if (!m_KifKiert.SzintaktikaEllenorzes())
                                {
                                    returnVal = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                                }
                            }
                            else
                            {
                                returnVal = "Ha az adott range feltételesen megjelenítendő, akkor a feltétel képletét is meg kell adni!";
                            }

                        }
                        break;

                    // A type-4 record without a range name is an error. Every other case,
                    // including records of other types, counts the cells of the named range. The
                    // expected counts are 12 for code 1, 4 for code 2, 2 for code 3 and 1 for code
                    // 4; for example, code 2 with a 6-cell range fails, and any other code never
                    // fails.
                    case "KartonBontas":
                        if (m_Record.range_type == 4 && string.IsNullOrWhiteSpace(RangeName))
                        {
                            returnVal = "Karton bontáshoz meg kell adni a range nevét!";
                        }
                        else
                        {
                            int rangecellakszame = m_exc.GetCellCountInNamedRange(RangeName);
                            if (
                                (KartonBontas == 1 && rangecellakszame != 12) ||
                                (KartonBontas == 2 && rangecellakszame != 4) ||
                                (KartonBontas == 3 && rangecellakszame != 2) ||
                                (KartonBontas == 4 && rangecellakszame != 1)
                                )
                            {
                                returnVal = "A range mezőinek száma nem felel meg a kartonbontásnak!";
                            }
                        }
                        break;


                    // Only repeating ranges (type 3) are limited by m_Osszesit: with Osszesit 1, a
                    // TablazatBontas of 2 fails and 3 passes; with Osszesit 2, 3 fails and 4
                    // passes.
                    case "TablazatBontas":

                        if (m_Record.range_type == 3)
                        {
                            if ((m_Osszesit == 1) && (TablazatBontas < 3))
                            {
                                returnVal = "Dolgozóra vonatkozó listánál, csak dolgozó alkalmazás mód vagy számfejtés szerinti bontás lehetséges";
                            }
                            else
                            if ((m_Osszesit == 2) && (TablazatBontas < 4))
                            {
                                returnVal = "Dolgozó alkalmazás módra vonatkozó listánál, csak számfejtés szerinti bontás lehetséges";
                            }
                        }
                        break;

                    // A child record, meaning one with a non-blank parent name, cannot itself be
                    // type 3.
                    case "RangeType":
                        if (!string.IsNullOrWhiteSpace(SzuloRange))
                        {
                            if(RangeType == 3)
                            {
                                returnVal = "Az ismétlendő rangen belül nem szerepelhet ismétlendő range!";
                            }
                        }

                        break;
                }
            }

            return returnVal;
        }

        public string Error { get { return null; } }


        /// <summary>
        /// Returns false when the text is empty or does not start with "=", and kifkeplet is then
        /// left unchanged. For "=SUM(A)" it returns true and outputs "SUM(A)", and for "=" alone it
        /// returns true with an empty string.
        /// </summary>
        private bool KifejezesKonv(string keplet, ref string kifkeplet)
        {
            bool retval = true;

            if (keplet.Length > 0 && keplet.Substring(0, 1) == "=")
            {
                kifkeplet = keplet.Substring(1, keplet.Length - 1);
            }
            else
            {
                retval = false;
            }

            return retval;
        }

    }
}
