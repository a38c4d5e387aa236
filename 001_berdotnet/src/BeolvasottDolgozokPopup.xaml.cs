/*
 * Shows an imported batch of employee data in a grid sorted by name, lets the user search and mark
 * rows, and writes the marked employees to the database in one transaction. The constructor wraps
 * each imported employee in a MarkableBeolvasottDolgozoAdat, and all wrappers share one code list.
 * They are exposed through a default collection view, and DolgozoRecord follows that view's
 * current item as the selection or the search moves it. Tarol_Click walks the same view and stores
 * each marked employee whose tax id is new, together with every row keyed to its employee code. It
 * collects each failure message instead of stopping; any failure rolls the whole batch back and
 * lists the messages, otherwise the batch is committed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for BeolvasottDolgozokPopup.xaml
    /// </summary>
    public partial class BeolvasottDolgozokPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by each bindable setter with the property's name; the window is its own
        /// DataContext, so this is what refreshes the bindings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing list for the grid; the rest of the class reaches it only through m_DolgozokView,
        /// which adds the name sort and current-item tracking.
        /// </summary>
        ObservableCollection<MarkableBeolvasottDolgozoAdat> m_Dolgozok;
        private string m_WindowTitle = "";
        berdataprovider dbclient = null;
        private ICollectionView m_DolgozokView = null;
        /// <summary>
        /// Editable wrapper of the imported company data, built once in the constructor and exposed
        /// through BcegRecord.
        /// </summary>
        EditableBcegRecord m_BcegRecord;
        BeolvasottAdatok m_Beolvasott;
        string m_KeresettDolgozo = string.Empty;
        /// <summary>
        /// Period bounds copied from the import; either may be null, which ElszKezdS and ElszVegS
        /// render as an empty string.
        /// </summary>
        DateTime? m_ElszKezd = null;
        DateTime? m_ElszVeg = null;
        /// <summary>
        /// Record shown in the detail area; it is never left null, because the constructor and the
        /// selection handler fall back to a blank record.
        /// </summary>
        MarkableBeolvasottDolgozoAdat m_DolgozoRecord = null;
        

        public BeolvasottDolgozokPopup(berdataprovider DBClient, BeolvasottAdatok beolv)
        {
            InitializeComponent();
            // The window binds to itself, so the public properties below are the whole binding
            // surface.
            DataContext = this;
            dbclient = DBClient;
            m_Beolvasott = beolv;
            m_Dolgozok = new ObservableCollection<MarkableBeolvasottDolgozoAdat>();
            // BcegRecord wraps cegadat for display; Tarol_Click stores the raw cegadat itself when
            // no company row exists yet.
            m_BcegRecord=new EditableBcegRecord(dbclient, beolv.cegadat);
            m_ElszKezd = beolv.BevallTol;
            m_ElszVeg = beolv.BevallIg;

            // The employment-mode code table is read once, mapping alk_kar to Kod and alk_megnev
            // to Nev. The same collection is handed to every row wrapper, so any number of
            // employees costs one GetAllAlkmod call.
            ObservableCollection<KodTablaStringClass> alkmod = new ObservableCollection<KodTablaStringClass>();
            List<Alkmod> list;
            list = dbclient.GetAllAlkmod();
            foreach (Alkmod item in list)
            {
                alkmod.Add(new KodTablaStringClass() { Kod = item.alk_kar, Nev = item.alk_megnev });
            }

            foreach (var item in beolv.dolgozok)
            {
                m_Dolgozok.Add(new MarkableBeolvasottDolgozoAdat(DBClient, item, alkmod));
            }

            // The grid, the mark buttons, the search and Tarol_Click all iterate this view, so its
            // sort order is the order in which rows are searched and stored.
            DolgozoRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Dolgozok);
            SetOrder();
           
            // A newly created view starts on its first item, here the alphabetically first name;
            // when there is none, as with an empty import, a blank record keeps DolgozoRecord
            // non-null.
            if (DolgozoRecords.CurrentItem != null)
            {
                m_DolgozoRecord = (MarkableBeolvasottDolgozoAdat)DolgozoRecords.CurrentItem;
            }
            else
            {
                m_DolgozoRecord = new MarkableBeolvasottDolgozoAdat(dbclient);
            }
        }

        /// <summary>
        /// Replaces any existing sort with a single ascending sort on DolgozoNev; clearing first
        /// keeps repeated calls from stacking duplicate sort keys.
        /// </summary>
        private void SetOrder()
        {
            DolgozoRecords.SortDescriptions.Clear();
            DolgozoRecords.SortDescriptions.Add(new SortDescription("DolgozoNev", ListSortDirection.Ascending));

        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        /// <summary>
        /// Period start as text, e.g. 2024-01-01 becomes "2024.01.01"; empty when no start date was
        /// imported.
        /// </summary>
        public string ElszKezdS
        {
            get {
                if (m_ElszKezd == null)
                    return string.Empty;
                else
                    return ((DateTime)m_ElszKezd).ToString("yyyy.MM.dd");
            }
        }
        /// <summary>
        /// Period end as text, in the same format as ElszKezdS.
        /// </summary>
        public string ElszVegS
        {
            get {
                if (m_ElszVeg == null)
                    return string.Empty;
                else
                    return ((DateTime)m_ElszVeg).ToString("yyyy.MM.dd");
            } 
        }

        public MarkableBeolvasottDolgozoAdat DolgozoRecord
        {
            get { return m_DolgozoRecord; }
            set
            {
                m_DolgozoRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }

        public EditableBcegRecord BcegRecord
        {
            get { return m_BcegRecord; }
            set
            {
                m_BcegRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        /// <summary>
        /// Setting it raises DolgozoRecords so the grid rebinds; the constructor assigns it before
        /// SetOrder, which needs a non-null view.
        /// </summary>
        public ICollectionView DolgozoRecords
        {
            get { return m_DolgozokView; }
            set
            {
                m_DolgozokView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecords"));
                }
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// For each row in view order it skips unmarked rows and rows whose Adoazon already exists.
        /// Otherwise it inserts the employee and uses the resulting dolg_kod for the dependent
        /// rows: employment slots with leave rows, spouse and spouse benefit, family and mother
        /// benefits, up to twelve children with benefit links, subsidised employment and two form
        /// assignments. Data calls report failure by returning false and filling hibauzenet;
        /// failures are collected rather than thrown, so one run lists every problem.
        /// </summary>
        private void Tarol_Click(object sender, RoutedEventArgs e)
        {
            string hibauzenet = string.Empty;
            List<string> hibak = new List<string>();

            // The connection is opened here and closed in the finally block; an exception thrown by
            // any data call leaves the transaction uncommitted, and disposing it rolls it back.
            dbclient.wkdc.Connection.Open();
            System.Data.Common.DbTransaction transaction = dbclient.wkdc.Connection.BeginTransaction();
            try
            {

            Bceg ceg;
            // When no company row exists yet, the imported company data is inserted first, in the
            // same transaction and with mode 0 like every other insert here.
            ceg = dbclient.GetBcegAdat();
            if (ceg == null)
            {
                if (!dbclient.BcegMuv(m_Beolvasott.cegadat, 0, ref hibauzenet))
                {
                    //Hiba kiírása
                    hibak.Add(hibauzenet);
                }
            }
            
            foreach (var item in DolgozoRecords)
            {
                // Unmarked rows are skipped without any message.
                if (((MarkableBeolvasottDolgozoAdat)item).Kijelol)
                {
                    // An employee whose tax id is already stored is skipped silently, along with
                    // all of its dependent rows, so running the same import again adds no second
                    // copy of that employee.
                    if (!dbclient.AdoazonExists(((MarkableBeolvasottDolgozoAdat)item).Adoazon))
                    {
                        List<TovabbiAdat> tovabbi = new List<TovabbiAdat>();
                        // i_tbjment holds one value per employment slot; the first slot's value
                        // is kept, stored as a character-typed extra value.
                        tovabbi.Add(new TovabbiAdat() { ValtNev = "i_tbjment", Certek = ((MarkableBeolvasottDolgozoAdat)item).Record.i_tbjment[0], ValtTipus = "C" });

                        ((MarkableBeolvasottDolgozoAdat)item).Record.dolgadat.dolg_tovabbi = dbclient.TovabbiAdatXmlbe(tovabbi);

                        // dolg_kod is read from the record only after this insert returns true,
                        // and every dependent row below is keyed to it. If the insert fails, none
                        // of those rows are attempted and a single message is added.
                        if (dbclient.DolgozoMuv(((MarkableBeolvasottDolgozoAdat)item).Record.dolgadat, 0, ref hibauzenet))
                        {
                            int dolg_kod = ((MarkableBeolvasottDolgozoAdat)item).Record.dolgadat.dolg_kod;
                            // The imported record carries five employment slots, and a slot is
                            // stored only when its alkmin_kod is non-blank; each stored slot gets
                            // its i_ujkod value as a numeric extra value.
                            for (int i = 0; i < 5; i++)
                            {
                                if (!string.IsNullOrWhiteSpace(((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].alkmin_kod))
                                {
                                    // The extra-value list built for the employee is reused here,
                                    // so it is cleared before it holds this slot's single entry.
                                    tovabbi.Clear();

                                    tovabbi.Add(new TovabbiAdat() { ValtNev = "i_ujkod", Nertek = Convert.ToInt32(((MarkableBeolvasottDolgozoAdat)item).Record.i_ujkod[i]), ValtTipus = "N" });

                                    // When the wrapper's DolgAlkRecords view has an item at
                                    // position i, that item's AlkAzon replaces the slot's
                                    // alk_azon; otherwise the imported alk_azon is kept. The call
                                    // also moves that view's current item.
                                    if (((MarkableBeolvasottDolgozoAdat)item).DolgAlkRecords.MoveCurrentToPosition(i))
                                    {
                                        ((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].alk_azon = ((EditableDolgAlkRecord)((MarkableBeolvasottDolgozoAdat)item).DolgAlkRecords.CurrentItem).AlkAzon;
                                    }

                                    ((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].dolg_kod = dolg_kod;
                                    ((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].dolg_alk_tovabbi = dbclient.TovabbiAdatXmlbe(tovabbi);

                                    if (!dbclient.DolgAlkMuv(((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i], 0, ref hibauzenet))
                                    {
                                        //Hiba kiírása
                                        hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba az alkalmazás mód adatok tárolása közben: " + hibauzenet);
                                    }
                                    else
                                    {
                                        //Pótszabadság rögzítése, ha előírás van rá 
                                        if (!prgvar.NemkellSzabadsagotLetrehozni.Contains(((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].alk_azon))
                                        {
                                            // Leave is computed for the new slot from its entry
                                            // date, with no exit date, for the active period
                                            // prgvar.Aktidoszak_id. DolgalkSzabadsagSzamol fills
                                            // the two day counts through ref, and they are
                                            // narrowed to short.
                                            DolgAlkSzabadsag ujdolgszab = new DolgAlkSzabadsag() { DolgAlkId = ((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].dolg_alk_id, DolgAlkBelep = ((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].dolg_alk_belep, DolgAlkKilep = null };
                                            int figyelembe = 0;
                                            int fizetesnelkuli = 0;
                                            ujdolgszab.Szabadsagok = dbclient.DolgalkSzabadsagSzamol(((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].dolg_alk_id, prgvar.Aktidoszak_id, ref figyelembe, ref fizetesnelkuli, false);
                                            ujdolgszab.FigyelembevettNapok = (short)figyelembe;
                                            ujdolgszab.FizetesNelkuliNapok = (short)fizetesnelkuli;
                                            // Only leave types whose recorded days differ from the
                                            // proportional days are written, using the
                                            // proportional value. For example, Rogzitett 0 with
                                            // Aranyos 13 writes 13 days, while 13 with 13 writes
                                            // nothing.
                                            foreach (var szab in ujdolgszab.Szabadsagok)
                                            {
                                                if (szab.Rogzitett != szab.Aranyos)
                                                {
                                                    Szab szabnap = new Szab() { dolg_alk_id = ujdolgszab.DolgAlkId, ev = prgvar.Aktidoszak_id, szabtip_azon = szab.SzabtipKod, szab_nap = (short)szab.Aranyos };
                                                    short iuj = 0;
                                                    // The operation mode is 1 when a row for this slot,
                                                    // period and leave type already exists and 0
                                                    // otherwise, so SzabMuv is told whether such a row
                                                    // is already there.
                                                    if (dbclient.DolgSzabExists(ujdolgszab.DolgAlkId, prgvar.Aktidoszak_id, szab.SzabtipKod))
                                                    {
                                                        iuj = 1;
                                                    }

                                                    if (!dbclient.SzabMuv(szabnap, iuj, ref hibauzenet))
                                                    {
                                                        //Hiba kiírása
                                                        hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " nem sikerült a szabadság napok rögzítése:" + hibauzenet);
                                                    }

                                                }
                                            }
                                            // Days for leave type "04" are counted separately and
                                            // stored with mode 0 only when the count is non-zero.
                                            // hibauzenet is emptied first, so a failure message
                                            // cannot carry text from an earlier call.
                                            short betegszab = dbclient.SzabadsagNapSzamol(((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].dolg_alk_id, prgvar.Aktidoszak_id, "04");
                                            if (betegszab != 0)
                                            {
                                                Szab szabnap = new Szab() { dolg_alk_id = ((MarkableBeolvasottDolgozoAdat)item).Record.dolgalkok[i].dolg_alk_id, ev = prgvar.Aktidoszak_id, szabtip_azon = "04", szab_nap = betegszab };
                                                hibauzenet = string.Empty;
                                                if (!dbclient.SzabMuv(szabnap, 0, ref hibauzenet))
                                                {
                                                    //Hiba kiírása
                                                    hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " nem sikerült a betegszabadság napok rögzítése:" + hibauzenet);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The spouse is stored only when a tax id is present, with type 3 and
                            // this dolg_kod. Its benefit row takes the spouse's hozzat_azon, so
                            // that row is written only after the spouse insert succeeds.
                            if (!string.IsNullOrWhiteSpace(((MarkableBeolvasottDolgozoAdat)item).Record.hazastars.hozzat_adosz))
                            {
                                ((MarkableBeolvasottDolgozoAdat)item).Record.hazastars.dolg_kod = dolg_kod;
                                ((MarkableBeolvasottDolgozoAdat)item).Record.hazastars.hozzat_tipus = 3;

                                if (!dbclient.HozzatartozoMuv(((MarkableBeolvasottDolgozoAdat)item).Record.hazastars, 0, ref hibauzenet))
                                {
                                    //Hiba kiírása
                                    hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a hozzátartozó adatok tárolása közben: " + hibauzenet);
                                }
                                else
                                {
                                    //Ha van elsőházasként kedvezmény
                                    if (((MarkableBeolvasottDolgozoAdat)item).Record.VanElsohazas)
                                    {
                                        ((MarkableBeolvasottDolgozoAdat)item).Record.hazkedv.dolg_kod = dolg_kod;
                                        ((MarkableBeolvasottDolgozoAdat)item).Record.hazkedv.hozzat_azon = ((MarkableBeolvasottDolgozoAdat)item).Record.hazastars.hozzat_azon;
                                        ((MarkableBeolvasottDolgozoAdat)item).Record.hazkedv.hkedv_tol = (DateTime)(m_Beolvasott.BevallTol);
                                        // The benefit starts at the imported BevallTol; the cast
                                        // throws InvalidOperationException when that date is
                                        // missing, and the same holds for the other benefits
                                        // below.
                                        if (!dbclient.HazkedvMuv(((MarkableBeolvasottDolgozoAdat)item).Record.hazkedv, 0, ref hibauzenet))
                                        {
                                            //Hiba kiírása
                                            hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba az első házas kedvezmény tárolása közben: " + hibauzenet);
                                        }
                                    }
                                }

                            }

                            // ha van családi kedvezemnye
                            if (((MarkableBeolvasottDolgozoAdat)item).VanCsaladiKedv)
                            {
                                ((MarkableBeolvasottDolgozoAdat)item).Record.adokev.dolg_kod = dolg_kod;
                                ((MarkableBeolvasottDolgozoAdat)item).Record.adokev.akedv_tol = (DateTime)(m_Beolvasott.BevallTol);
                                // The family benefit is stored before the children loop, which
                                // links each child's benefit row to Record.adokev.adokedv_azon.
                                if (!dbclient.AdokedvMuv(((MarkableBeolvasottDolgozoAdat)item).Record.adokev, 0, ref hibauzenet))
                                {
                                    //Hiba kiírása
                                    hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a családi kedvezmény tárolása közben: " + hibauzenet);
                                }
                            }

                            // ha van négygyerekes anya kedvezménye
                            if (((MarkableBeolvasottDolgozoAdat)item).VanNegyGyerek)
                            {
                                ((MarkableBeolvasottDolgozoAdat)item).Record.anyakedv.dolg_kod = dolg_kod;
                                ((MarkableBeolvasottDolgozoAdat)item).Record.anyakedv.akedv_tol = (DateTime)(m_Beolvasott.BevallTol);
                                // The mother benefit also comes before the children loop, so each
                                // child's AnyaGyerek row can take anyakedv_azon.
                                if (!dbclient.AnyakedvMuv(((MarkableBeolvasottDolgozoAdat)item).Record.anyakedv, 0, ref hibauzenet))
                                {
                                    //Hiba kiírása
                                    hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a négygyerekes kedvezmény tárolása közben: " + hibauzenet);
                                }
                            }

                            // There are twelve child slots; a slot is stored when it has a tax id
                            // or a birth date, with type 0. kedveztipus then decides the links:
                            // "1" adds a family benefit row, "2" a mother benefit row, and "3"
                            // both.
                            for (int i = 0; i < 12; i++)
                            {
                                if (!string.IsNullOrWhiteSpace(((MarkableBeolvasottDolgozoAdat)item).Record.gyerekek[i].hozzat_adosz) || ((MarkableBeolvasottDolgozoAdat)item).Record.gyerekek[i].hozzat_szuldat != null)
                                {
                                    ((MarkableBeolvasottDolgozoAdat)item).Record.gyerekek[i].dolg_kod = dolg_kod;
                                    ((MarkableBeolvasottDolgozoAdat)item).Record.gyerekek[i].hozzat_tipus = 0;

                                    if (!dbclient.HozzatartozoMuv(((MarkableBeolvasottDolgozoAdat)item).Record.gyerekek[i], 0, ref hibauzenet))
                                    {
                                        //Hiba kiírása
                                        hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a hozzátartozó adatok tárolása közben:" + hibauzenet);
                                    }
                                    else
                                    {
                                        // Csaladikedv
                                        if (((MarkableBeolvasottDolgozoAdat)item).Record.kedveztipus[i] == "1" || ((MarkableBeolvasottDolgozoAdat)item).Record.kedveztipus[i] == "3")
                                        {
                                            ((MarkableBeolvasottDolgozoAdat)item).Record.csaladikedv[i].dolg_kod = dolg_kod;
                                            ((MarkableBeolvasottDolgozoAdat)item).Record.csaladikedv[i].hozzat_azon = ((MarkableBeolvasottDolgozoAdat)item).Record.gyerekek[i].hozzat_azon;
                                            ((MarkableBeolvasottDolgozoAdat)item).Record.csaladikedv[i].akedv_azon = ((MarkableBeolvasottDolgozoAdat)item).Record.adokev.adokedv_azon;

                                            if (!dbclient.BakhminMuv(((MarkableBeolvasottDolgozoAdat)item).Record.csaladikedv[i], 0, ref hibauzenet))
                                            {
                                                //Hiba kiírása
                                                hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a családi kedvezmény adatok tárolása közben:" + hibauzenet);
                                            }

                                        }

                                        // AnyuGyerek
                                        if (((MarkableBeolvasottDolgozoAdat)item).Record.kedveztipus[i] == "2" || ((MarkableBeolvasottDolgozoAdat)item).Record.kedveztipus[i] == "3")
                                        {
                                            AnyaGyerek anyag = new AnyaGyerek() { dolg_kod = dolg_kod, hozzat_azon = ((MarkableBeolvasottDolgozoAdat)item).Record.gyerekek[i].hozzat_azon, anyakedv_azon = ((MarkableBeolvasottDolgozoAdat)item).Record.anyakedv.anyakedv_azon };

                                            if (!dbclient.AnyaGyerekMuv(anyag, 0, ref hibauzenet))
                                            {
                                                //Hiba kiírása
                                                hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a négygyerekes kedvezmény adatok tárolása közben:" + hibauzenet);
                                            }
                                        }
                                    }
                                }
                            }

                            // Subsidised employment starts at BevallTol as well and is keyed to
                            // this dolg_kod.
                            if (((MarkableBeolvasottDolgozoAdat)item).VanKedvFogl)
                            {
                                ((MarkableBeolvasottDolgozoAdat)item).Record.kedvezmeny.kedvez_kezddat = (DateTime)(m_Beolvasott.BevallTol);
                                ((MarkableBeolvasottDolgozoAdat)item).Record.kedvezmeny.dolg_kod = dolg_kod;

                                // ha van kedvezményes foglalkoztatás
                                if (!dbclient.KedvezMuv(((MarkableBeolvasottDolgozoAdat)item).Record.kedvezmeny, 0, ref hibauzenet))
                                {
                                    //Hiba kiírása
                                    hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a kedvezményes foglalkoztatás adatok tárolása közben:" + hibauzenet);
                                }
                            }

                            // Two form assignments are added for the active period unless they
                            // already exist. The form code is two characters of the period id,
                            // starting at index 2, plus a suffix. For Aktidoszak_id 2024,
                            // "2024".Substring(2, 2) gives "24", making "2408M" here and "2408A"
                            // below. A period id shorter than four characters makes Substring
                            // throw.
                            ApehDolgNyomt apehdn = new ApehDolgNyomt();
                            apehdn.dolg_kod = dolg_kod;
                            apehdn.nyomtip_azon = prgvar.Aktidoszak_id.ToString().Trim().Substring(2, 2) + "08M";
                            apehdn.ev = prgvar.Aktidoszak_id;
                            if (!dbclient.ApehDolgNyomtExists(apehdn))
                            {
                                if (!dbclient.ApehDolgNyomtMuv(apehdn, 0, ref hibauzenet))
                                {
                                    //Hiba kiírása
                                    hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba az anyk nyomtatvány hozzárendelés tárolása közben:" + hibauzenet);
                                }
                            }

                            // Second assignment for the same employee and period, with suffix 08A.
                            apehdn = new ApehDolgNyomt();
                            apehdn.dolg_kod = dolg_kod;
                            apehdn.nyomtip_azon = prgvar.Aktidoszak_id.ToString().Trim().Substring(2, 2) + "08A";
                            apehdn.ev = prgvar.Aktidoszak_id;
                            if (!dbclient.ApehDolgNyomtExists(apehdn))
                            {
                                if (!dbclient.ApehDolgNyomtMuv(apehdn, 0, ref hibauzenet))
                                {
                                    //Hiba kiírása
                                    hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba az anyk nyomtatvány hozzárendelés tárolása közben:" + hibauzenet);
                                }
                            }
                        }
                        else
                        {
                            //Hiba kiírása
                            hibak.Add(((MarkableBeolvasottDolgozoAdat)item).DolgozoNev + " hiba a dolgozó adatok tárolása közben:" + hibauzenet);
                        }
                    }
                }
            }

            // A single failure anywhere rolls back every employee of the run, and the messages
            // appear in a modeless window owned by this popup; with no failures, the commit makes
            // all rows permanent at once.
            if (hibak.Count > 0)
            {
                transaction.Rollback();
                HibauzWindow dlg = new HibauzWindow();
                dlg.Owner = Window.GetWindow(this);
                dlg.WindowTitle = "Tárolási hibák";
                dlg.Hibauzenetek = hibak;
                dlg.Show();
            }
            else
            {
                transaction.Commit();
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            }
            finally
            {
                transaction.Dispose();
                dbclient.wkdc.Connection.Close();
            }

        }
        
        /// <summary>
        /// Marks every row in the view, so the next Tarol_Click considers all of them.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in DolgozoRecords)
            {
                ((MarkableBeolvasottDolgozoAdat)item).Kijelol = true;
            }
        }

        /// <summary>
        /// Clears every mark, so the next Tarol_Click stores nothing.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in DolgozoRecords)
            {
                ((MarkableBeolvasottDolgozoAdat)item).Kijelol = false;
            }
        }

        /// <summary>
        /// Bindable search text; the search itself runs in the TextChanged handler, which reads the
        /// box's own text.
        /// </summary>
        public string KeresettDolgozo
        {
            get { return m_KeresettDolgozo; }
            set
            {
                m_KeresettDolgozo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }
        /// <summary>
        /// Moves the current item to the first name, in sorted order, that starts with the typed
        /// text, ignoring case via ToUpper. Math.Min keeps Substring inside the name: for the name
        /// "Kis" and the text "Kiss", the prefix is "Kis", which does not match "KISS". Empty text
        /// or no match leaves the position unchanged.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string value = (sender as TextBox).Text;
            if (value != "")
            {
                foreach (var item in DolgozoRecords)
                {
                    if (((MarkableBeolvasottDolgozoAdat)item).DolgozoNev.Substring(0, Math.Min(value.Length, ((MarkableBeolvasottDolgozoAdat)item).DolgozoNev.Length)).ToUpper() == value.ToUpper())
                    {
                        DolgozoRecords.MoveCurrentTo(item);
                        // Brings the grid's selected item into view after the move.
                        DolgozokDataGrid.ScrollIntoView(DolgozokDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Keeps DolgozoRecord equal to the view's current item, or a blank record when there is
        /// none, so the detail bindings never see null.
        /// </summary>
        private void DolgozokDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DolgozoRecords.CurrentItem != null)
            {
                DolgozoRecord = (MarkableBeolvasottDolgozoAdat)DolgozoRecords.CurrentItem;
            }
            else
            {
                DolgozoRecord = new MarkableBeolvasottDolgozoAdat(dbclient);
            }
        }
    }
}
