/*
 * Provides three view models that wrap employee data rows for selection and display lists.
 * MarkableBeolvasottDolgozoAdat wraps an imported employee record, builds editable wrappers for up
 * to five of its employment entries and exposes them through a default collection view.
 * MarkableDolgAlkRecord and MarkableDolgozoRecord wrap selectable employment and employee rows,
 * and the first of these loads the preceding employment through the data provider. Display names
 * are built from name parts, and a per-employee XML extra-data block is parsed through the
 * provider to show the ListakMailben flag. Only MarkableDolgozoRecord keeps an edit snapshot; the
 * other two implement the edit methods as no-ops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Data;

namespace berdotnet
{
    public class MarkableBeolvasottDolgozoAdat : ModelBase,
                           IEditableObject
    {
        private BeolvasottDolgozoAdat m_Record;
        private ObservableCollection<EditableDolgAlkRecord> m_Dolgalkok;
        private ICollectionView m_DolgalkokView = null;

        private berdataprovider dbclient = null;


        /// <summary>
        /// Static list shared by all instances. The three-argument constructor replaces it, so the
        /// last wrapper built that way decides what AlkalmazasModok returns for every instance.
        /// </summary>
        static ObservableCollection<KodTablaStringClass> m_AlkalmazasModok = new ObservableCollection<KodTablaStringClass>();

        public static ObservableCollection<KodTablaStringClass> AlkalmazasModok
        {
            get { return m_AlkalmazasModok; }
        }

        /// <summary>
        /// Leaves the employment list and its view null, so DolgAlkRecords is null for wrappers
        /// made this way.
        /// </summary>
        public MarkableBeolvasottDolgozoAdat(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new BeolvasottDolgozoAdat();
        }

        public MarkableBeolvasottDolgozoAdat(berdataprovider DBClient, BeolvasottDolgozoAdat dolg, ObservableCollection<KodTablaStringClass> alkmodok)
        {
            m_AlkalmazasModok = alkmodok;
            dbclient = DBClient;
            m_Record = dolg;

            // The list must exist before the default view is requested for it, so these two steps
            // must stay in this order.
            DolgalkokAdd();

            // GetDefaultView returns the default view kept for that collection, and assigning it
            // through the property raises DolgAlkRecords.
            DolgAlkRecords = CollectionViewSource.GetDefaultView(m_Dolgalkok);
        }

        /// <summary>
        /// Reads exactly indices 0 to 4 of dolgalkok, so the record must carry at least five
        /// entries. Slots with a blank alkmin_kod are skipped: if only slots 0 and 3 hold codes,
        /// two wrappers are produced.
        /// </summary>
        private void DolgalkokAdd()
        {
            m_Dolgalkok = new ObservableCollection<EditableDolgAlkRecord>();
            for(int i = 0; i < 5; i++)
            {
                if (!string.IsNullOrWhiteSpace(m_Record.dolgalkok[i].alkmin_kod))
                {
                    m_Dolgalkok.Add(new EditableDolgAlkRecord(dbclient, m_Record.dolgalkok[i]));
                }
            }
        }

        public BeolvasottDolgozoAdat Record
        {
            get { return m_Record; }
        }

        public ICollectionView DolgAlkRecords
        {
            get { return m_DolgalkokView; }
            set
            {
                m_DolgalkokView = value;
                FirePropertyChanged("DolgAlkRecords");
            }
        }
        /// <summary>
        /// Writes straight to the record and notifies even when the value did not change.
        /// </summary>
        public bool Kijelol
        {
            get { return m_Record.Kijelol; }
            set
            {
                m_Record.Kijelol = value;
                FirePropertyChanged("Kijelol");
            }
        }

        /// <summary>
        /// Each present part after the title gets a leading space, and the final Trim removes the
        /// one left over when the title is empty. An empty title with surname X and first name Y
        /// gives " X Y", which trims to "X Y".
        /// </summary>
        public string DolgozoNev
        {
            get
            {
                string res = string.IsNullOrEmpty(m_Record.dolgadat.titulus) ? "" : m_Record.dolgadat.titulus;
                res = res + (string.IsNullOrEmpty(m_Record.dolgadat.vezeteknev) ? "" : " " + m_Record.dolgadat.vezeteknev);
                res = res + (string.IsNullOrEmpty(m_Record.dolgadat.utonev1) ? "" : " " + m_Record.dolgadat.utonev1);
                res = res + (string.IsNullOrEmpty(m_Record.dolgadat.utonev2) ? "" : " " + m_Record.dolgadat.utonev2);
                res = res.Trim();
                return res;
            }
        }

        /// <summary>
        /// Follows the same pattern with no title; every present part gets a leading space and Trim
        /// removes the first one.
        /// </summary>
        public string AnyjaNeve
        {
            get
            {
                string res = string.IsNullOrEmpty(m_Record.dolgadat.avezeteknev) ? "" : " " + m_Record.dolgadat.avezeteknev;
                res = res + (string.IsNullOrEmpty(m_Record.dolgadat.autonev1) ? "" : " " + m_Record.dolgadat.autonev1);
                res = res + (string.IsNullOrEmpty(m_Record.dolgadat.autonev2) ? "" : " " + m_Record.dolgadat.autonev2);
                res = res.Trim();
                return res;
            }
        }
        public string Adoazon
        {
            get
            {
                return m_Record.dolgadat.adoszam;
            }
        }

        public string Szuletesihely
        {
            get
            {
                return m_Record.dolgadat.szulhely;
            }
        }
        public DateTime? Szuldat
        {
            get
            {
                return m_Record.dolgadat.szuldat;
            }
        }

        public string Tajszam
        {
            get
            {
                return m_Record.dolgadat.tajszam;
            }
        }

        public bool VanNegyGyerek
        {
            get
            {
                return m_Record.VanNegyGyerek;
            }
        }
        public bool VanCsaladiKedv
        {
            get
            {
                return m_Record.VanCsaladiKedv;
            }
        }

        public bool VanElsohazas
        {
            get
            {
                return m_Record.VanElsohazas;
            }
        }
        public bool VanKedvFogl
        {
            get
            {
                return m_Record.VanKedvFogl;
            }
        }

        #region Interface implementations

        /// <summary>
        /// The edit methods are empty: changes go straight to the wrapped record, and a cancel
        /// restores nothing.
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
    /// Wraps one employment row for selection. The constructor may fill the row's Elozo fields, so
    /// it changes the object passed in.
    /// </summary>
    public class MarkableDolgAlkRecord : ModelBase,
                           IEditableObject
    {
        private DolgAlkKijelolAdat m_Record;
        private dolgegyebtipus m_dolgegyeb;
        private berdataprovider dbclient = null;

        #region Constructors

        public MarkableDolgAlkRecord(berdataprovider DBClient, DolgAlkKijelolAdat dolgalk)
        {
            m_Record = dolgalk;
            dbclient = DBClient;

            // An entry date that differs from the first entry date means an earlier employment
            // exists. With nullable dates, two nulls count as equal, so the lookup is skipped.
            if (m_Record.BelepDat != m_Record.ElsoBelepes)
            {
                Dolgalk regirekord = dbclient.DolgAlkElozo(m_Record.DolgAlkId, m_Record.AlkKapcs);
                // When the provider finds no earlier row, the Elozo fields keep the values they
                // already had.
                if (regirekord != null)
                {
                    m_Record.ElozoBelep = regirekord.dolg_alk_belep;
                    m_Record.ElozoKilep = regirekord.dolg_alk_kilep;
                    m_Record.ElozoAlkKar = regirekord.alk_azon;
                    // The previous employment name is looked up from the code copied just above,
                    // so this line must follow the assignment of ElozoAlkKar.
                    m_Record.ElozoAlkMegnev = dbclient.AlkmodNev(m_Record.ElozoAlkKar);
                }
            }

            // The extra-data XML is parsed once here; ListakMailben and its text read this parsed
            // object.
            m_dolgegyeb = dbclient.DolgEgyedAdatXmlbol(m_Record.DolgEgyeb);

        }

        public DolgAlkKijelolAdat Record
        {
            get
            {
                return m_Record;
            }
        }


        #endregion 

        #region Properties
        public int DolgKod
        {
            get
            {
                return m_Record.DolgKod;
            }
        }

        public int DolgAlkId
        {
            get
            {
                return m_Record.DolgAlkId;
            }
        }

        public string Torzsszam
        {
            get
            {
                return m_Record.Torzsszam;
            }
        }

        public string Adoszam
        {
            get
            {
                return m_Record.Adoszam;
            }
        }

        public DateTime? Szuldat
        {
            get
            {
                return m_Record.Szuldat;
            }
        }
        public DateTime? BelepDat
        {
            get
            {
                return m_Record.BelepDat;
            }
        }
        public DateTime? KilepDat
        {
            get
            {
                return m_Record.KilepDat;
            }
        }
        public string AlkKar
        {
            get
            {
                return m_Record.AlkKar;
            }
        }

        public string AlkMegnev
        {
            get
            {
                return m_Record.AlkMegnev;
            }
        }

        public DateTime? ElsoBelepes
        {
            get
            {
                return m_Record.ElsoBelepes;
            }
        }

        /// <summary>
        /// Uses the same test as the constructor, so it is true even when the lookup found no
        /// earlier row.
        /// </summary>
        public bool VanElozo
        {
            get
            {
                return m_Record.BelepDat != m_Record.ElsoBelepes;
            }
        }

        public string ElozoAlkKar
        {
            get
            {
                return m_Record.ElozoAlkKar;
            }
        }

        /// <summary>
        /// Produces the name, two spaces, the start date, a dash and the end date, with dates in
        /// yyyy.MM.dd. A null date leaves its side empty, so an open employment ends in a bare
        /// dash.
        /// </summary>
        public string ElozoAlk
        {
            get
            {
                return m_Record.ElozoAlkMegnev + "  " + (m_Record.ElozoBelep == null ? "" : m_Record.ElozoBelep.Value.ToString("yyyy.MM.dd")) + "-" + (m_Record.ElozoKilep == null ? "" : m_Record.ElozoKilep.Value.ToString("yyyy.MM.dd"));
            }
        }
        public string DolgozoNev
        {
            get
            {
                string res = string.IsNullOrEmpty(m_Record.Titulus) ? "" : m_Record.Titulus;
                res = res + (string.IsNullOrEmpty(m_Record.Vezeteknev) ? "" : " " + m_Record.Vezeteknev);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev1) ? "" : " " + m_Record.Utonev1);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev2) ? "" : " " + m_Record.Utonev2);
                res = res.Trim();
                return res;
            }
        }

        public string DolgozoNevTitulusNelkul
        {
            get
            {
                string res =  string.IsNullOrEmpty(m_Record.Vezeteknev) ? "" : " " + m_Record.Vezeteknev;
                res = res + (string.IsNullOrEmpty(m_Record.Utonev1) ? "" : " " + m_Record.Utonev1);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev2) ? "" : " " + m_Record.Utonev2);
                res = res.Trim();
                return res;
            }
        }
        public bool Kijelolt
        {
            get { return m_Record.Kijelolt; }
            set
            {
                if (m_Record.Kijelolt == value)
                    return;
                m_Record.Kijelolt = value;

                FirePropertyChanged("Kijelolt");
            }
        }

        public short ListakMailben
        {
            get { return m_dolgegyeb.ListakMailben; }
        }

        public string ListakMailbenSzoveg
        {
            // Only the value 1 shows "Igen"; 0 or any other value shows "Nem".
            get { return m_dolgegyeb.ListakMailben == 1 ? "Igen" : "Nem"; }
        }

        #endregion

        #region Interface implementations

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
    /// Wraps an employee row for assignment lists. Unlike the other two classes, it can undo a
    /// change to the Hozzarendelt flag through an edit snapshot.
    /// </summary>
    public class MarkableDolgozoRecord : ModelBase,
                           IEditableObject
    {
        private DolgozoKijelolAdat m_Record;
        private DolgozoKijelolAdat m_Cache = null;
        private dolgegyebtipus m_dolgegyeb;
        private bool m_InEditMode = false;
        private List<string> m_KijeloltNyomtok = new List<string>();
        private berdataprovider dbclient = null;


        #region Constructors

       /// <summary>
       /// Creates an empty extra-data object so that ListakMailbenSzoveg works without any parsing.
       /// </summary>
       public MarkableDolgozoRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new DolgozoKijelolAdat();
            m_dolgegyeb = new dolgegyebtipus();
        }


        public MarkableDolgozoRecord(berdataprovider DBClient, DolgozoKijelolAdat dolg)
        {
            dbclient = DBClient;
            m_Record = dolg;

            m_dolgegyeb = dbclient.DolgEgyedAdatXmlbol(m_Record.DolgEgyeb);
        }

        public DolgozoKijelolAdat Record
        {
            get
            {
                return m_Record;
            }
        }


        #endregion

        #region Properties

        public int DolgKod
        {
            get
            {
                return m_Record.DolgKod;
            }
        }

        public string Torzsszam
        {
            get
            {
                return m_Record.Torzsszam;
            }
        }

        public string Adoszam
        {
            get
            {
                return m_Record.Adoszam;
            }
        }

        public DateTime? Szuldat
        {
            get
            {
                return m_Record.Szuldat;
            }
        }

        public short DolgTipus
        {
            get
            {
                return m_Record.DolgTipus;
            }
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if (m_InEditMode == value)
                    return;
                m_InEditMode = value;

                FirePropertyChanged("InEditMode");
            }
        }

        public string DolgozoNev
        {
            get
            {
                string res = string.IsNullOrEmpty(m_Record.Titulus) ? "" : m_Record.Titulus;
                res = res + (string.IsNullOrEmpty(m_Record.Vezeteknev) ? "" : " " + m_Record.Vezeteknev);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev1) ? "" : " " + m_Record.Utonev1);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev2) ? "" : " " + m_Record.Utonev2);
                res = res.Trim();
                return res;
            }
        }

        /// <summary>
        /// Gives the same name as DolgozoNev followed by " - " and the tax number; a null Adoszam
        /// leaves the text ending in " - ".
        /// </summary>
        public string DolgozoNevAdoaz
        {
            get
            {
                string res = string.IsNullOrEmpty(m_Record.Titulus) ? "" : m_Record.Titulus;
                res = res + (string.IsNullOrEmpty(m_Record.Vezeteknev) ? "" : " " + m_Record.Vezeteknev);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev1) ? "" : " " + m_Record.Utonev1);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev2) ? "" : " " + m_Record.Utonev2);
                res = res.Trim();
                res = res + " - " + m_Record.Adoszam;
                return res;
            }
        }

        public string DolgozoNevTitulusNelkul
        {
            get
            {
                string res = string.IsNullOrEmpty(m_Record.Vezeteknev) ? "" : " " + m_Record.Vezeteknev;
                res = res + (string.IsNullOrEmpty(m_Record.Utonev1) ? "" : " " + m_Record.Utonev1);
                res = res + (string.IsNullOrEmpty(m_Record.Utonev2) ? "" : " " + m_Record.Utonev2);
                res = res.Trim();
                return res;
            }
        }

        public bool DolgozoHozzarendelt
        {
            get { return m_Record.Hozzarendelt; }
            set
            {
                if (m_Record.Hozzarendelt == value)
                    return;
                m_Record.Hozzarendelt = value;

                FirePropertyChanged("DolgozoHozzarendelt");
            }
        }

        /// <summary>
        /// The setter compares references, so changing the contents of the same list raises
        /// nothing.
        /// </summary>
        public List<string> KijeloltNyomtok
        {
            get { return m_KijeloltNyomtok; }
            set
            {
                if (m_KijeloltNyomtok == value)
                    return;
                m_KijeloltNyomtok = value;

                FirePropertyChanged("KijeloltNyomtok");
            }
        }

        public string ListakMailbenSzoveg
        {
            get { return m_dolgegyeb.ListakMailben == 1 ? "Igen" : "Nem"; }
        }

        #endregion

        #region Interface implementations

        /// <summary>
        /// Copies the listed fields into a new object, and CancelEdit installs that copy as the
        /// record. Fields not copied here, such as DolgTipus and DolgEgyeb, are therefore not
        /// carried over after a cancel.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new DolgozoKijelolAdat() { Hozzarendelt = m_Record.Hozzarendelt, DolgKod = m_Record.DolgKod, Adoszam = m_Record.Adoszam, Torzsszam = m_Record.Torzsszam, Szuldat = m_Record.Szuldat, 
                Titulus = m_Record.Titulus, Utonev1 = m_Record.Utonev1, Utonev2 = m_Record.Utonev2, Vezeteknev = m_Record.Vezeteknev};
        }

        /// <summary>
        /// Replaces the record reference instead of copying values back, so the object passed to
        /// the constructor keeps the edited values. Only DolgozoHozzarendelt is re-raised, and a
        /// prior BeginEdit is required.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record = m_Cache;
            m_Cache = null;
            FirePropertyChanged("DolgozoHozzarendelt");
        }

        /// <summary>
        /// Keeps the edits and drops the snapshot.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }
        #endregion
    }

}
