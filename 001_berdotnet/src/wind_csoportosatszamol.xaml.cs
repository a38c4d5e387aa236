/*
 * Runs a group recalculation over a chosen SzamfejtesFejekKivalasztashoz header, optionally
 * narrowed by a filter mode. SzamfejtComboTolt must be called first to fill Szamfejtek and select
 * its first entry, because ButtonIndit_Click reads the selected header. Mode 1 narrows the run to
 * ids picked in DolgAlkKijelolPopup, which are collected when it closes. Modes 2 and 3 narrow it
 * to Szerv records marked in SzervKijelPopup, loaded once and kept. ButtonIndit_Click validates
 * the selection, asks for confirmation, configures a SzamfejtClass from the header and the two
 * deletion flags, runs it and shows the success and failure counts. Its messages replace Uzenetek,
 * which ButtonKuld_Click copies to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_csoportosatszamol.xaml
    /// </summary>
    public partial class wind_csoportosatszamol : UserControl, INotifyPropertyChanged
    {
        private berdataprovider dbclient = null;
        private List<SzamfejtesFejekKivalasztashoz> m_Szamfejtek = new List<SzamfejtesFejekKivalasztashoz>();
        private SzamfejtesFejekKivalasztashoz m_KivalasztottSzamfejtes;
        /// <summary>
        /// When true, also forces LetiltTorol on for the run.
        /// </summary>
        private bool m_MindentTorol = false;
        private bool m_LetiltTorol = false;
        /// <summary>
        /// Filter mode: 1 uses KijeloltDolgAlkIdk, 2 and 3 use KijeloltSzervek; other values need
        /// no selection here.
        /// </summary>
        private short m_DolgAlkSzures = 0;
        /// <summary>
        /// Replaced by the calculator's own list after a run.
        /// </summary>
        private List<string> m_Uzenetek = new List<string>();
        /// <summary>
        /// Null until mode 2 or 3 first opens the selection popup; kept afterwards so marks survive
        /// between openings.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        private List<int> KijeloltDolgAlkIdk = new List<int>();
        private List<int> KijeloltSzervek = new List<int>();

        public event PropertyChangedEventHandler PropertyChanged;
        public wind_csoportosatszamol(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
        }

        /// <summary>
        /// Filled only by SzamfejtComboTolt.
        /// </summary>
        public List<SzamfejtesFejekKivalasztashoz> Szamfejtek
        {
            get
            {
                return m_Szamfejtek;
            }
        }

        public SzamfejtesFejekKivalasztashoz KivalasztottSzamfejtes
        {
            get
            {
                return m_KivalasztottSzamfejtes;
            }
            set
            {
                if (m_KivalasztottSzamfejtes == value) return;
                m_KivalasztottSzamfejtes = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottSzamfejtes"));
            }
        }

        public bool MindentTorol
        {
            get
            {
                return m_MindentTorol;
            }
            set
            {
                if (m_MindentTorol == value) return;
                m_MindentTorol = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("MindentTorol"));
            }
        }

        public bool LetiltTorol
        {
            get
            {
                return m_LetiltTorol;
            }
            set
            {
                if (m_LetiltTorol == value) return;
                m_LetiltTorol = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("LetiltTorol"));
            }
        }

        public static ObservableCollection<KodTablaClass> DolgAlkSzuresek
        {
            get
            {
                return prgvar.DolgAlkSzuresekIdoadatImporthoz;
            }
        }

        /// <summary>
        /// Also announces KellKijelol, which is derived from this value.
        /// </summary>
        public short DolgAlkSzures
        {
            get
            {
                return m_DolgAlkSzures;
            }
            set
            {
                if (m_DolgAlkSzures == value) return;
                m_DolgAlkSzures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgAlkSzures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KellKijelol"));
                }
            }
        }

        public bool KellKijelol
        {
            get
            {
                // Example: mode 2 gives true, mode 0 gives false.
                return m_DolgAlkSzures == 1 || m_DolgAlkSzures == 2 || m_DolgAlkSzures == 3;
            }
        }

        /// <summary>
        /// Appends the provider's headers for the active period without clearing, so a second call
        /// adds them again. Returns false and leaves the selection unchanged when the provider
        /// returns null or an empty list; otherwise it selects the first header and returns true.
        /// </summary>
        public bool SzamfejtComboTolt()
        {
            bool ret = false;
            List<SzamfejtesFejekKivalasztashoz> sfk = dbclient.GetAllSzamfejForKivalaszt(prgvar.Aktidoszak_id);
            if (sfk != null && sfk.Count > 0)
            {
                foreach (SzamfejtesFejekKivalasztashoz sz in sfk)
                {
                    m_Szamfejtek.Add(sz);
                }

                KivalasztottSzamfejtes = m_Szamfejtek.ElementAt(0);
                ret = true;
            }

            return ret;
        }

        private void ButtonKuld_Click(object sender, RoutedEventArgs e)
        {
            // Joins the messages one per line, each ended by a line break, before copying.
            StringBuilder szk = new StringBuilder();
            foreach (string s in m_Uzenetek)
            {
                szk.AppendLine(s);
            }
            Clipboard.SetText(szk.ToString());
        }

        public List<string> Uzenetek
        {
            get
            {
                return m_Uzenetek;
            }
            set
            {
                m_Uzenetek = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Uzenetek"));
            }
        }

        private void ButtonIndit_Click(object sender, RoutedEventArgs e)
        {
            // Clears whatever list Uzenetek holds now, which after a run is the calculator's list.
            Uzenetek.Clear();
            if (m_DolgAlkSzures == 1 && KijeloltDolgAlkIdk.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó-alkalmazás mód sem kijelölve az átszámoltatáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Modes 2 and 3 require at least one marked Szerv; a list that was never loaded counts
            // as zero marks.
            if (m_DolgAlkSzures == 2 || m_DolgAlkSzures == 3)
            {
                int szc = 0;
                if (m_Szervs != null)
                {
                    szc = m_Szervs.Where(sz => sz.SzervKijelolt).Count();
                }
                if (szc == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve az átszámoltatáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            // Recollected from the current marks on every start; in other modes the previous
            // KijeloltSzervek is passed unchanged.
            if (m_DolgAlkSzures == 2 || m_DolgAlkSzures == 3)
            {
                KijeloltSzervek = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
            }

            if (MessageBox.Show("Ha ezt a funkciót elindítja a program automatikusan átszámolja az összes számfejtés sort, az esetleges módosításai elvesznek. Biztos, hogy el szeretné indítani a számfejtések újraszámoltatását?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                SzamfejtClass szc = new SzamfejtClass(dbclient);
                szc.Szamfejtdat = KivalasztottSzamfejtes.SzamfejtDat;
                szc.ElszKezd = KivalasztottSzamfejtes.ElszKezd.Value;
                szc.ElszVeg = KivalasztottSzamfejtes.ElszVeg.Value;
                szc.CsoportMod = 0;
                szc.HokoziSzamfejtes = 0;
                szc.MindentTorol = MindentTorol;
                // MindentTorol implies LetiltTorol: MindentTorol true with LetiltTorol false still
                // passes true.
                szc.LetiltTorol = LetiltTorol || MindentTorol;
                int oksz = 0;
                int hibasz = 0;
                // Both counters start at 0 and are filled by the calculator through ref; both id
                // lists are passed whatever the mode.
                szc.CsoportSzamfejtAtszamol(m_DolgAlkSzures, KijeloltDolgAlkIdk, KijeloltSzervek, ref oksz, ref hibasz);
                MessageBox.Show("Sikeresen elkészült számfejtések száma:" + oksz.ToString() + Environment.NewLine + "Hiba miatt nem készült el:" + hibasz.ToString(), "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // Assigning through the setter raises PropertyChanged, so bound views show the new
                // messages.
                Uzenetek = szc.Uzenetek;
            }
        }

        /// <summary>
        /// Other modes open nothing.
        /// </summary>
        private void dakijelolButton_Click(object sender, RoutedEventArgs e)
        {
            switch (m_DolgAlkSzures)
            {
                case 1:
                    // The popup receives the current ids; the Closed handler, not a dialog result,
                    // copies the new marks back.
                    DolgAlkKijelolPopup dakpup = new DolgAlkKijelolPopup(dbclient, KijeloltDolgAlkIdk);
                    dakpup.Owner = Window.GetWindow(this);
                    dakpup.WindowTitle = "Dolgozó - alkalmazás módok kijelölése";
                    dakpup.Closed += dolgalkkijel_Closed;
                    dakpup.ShowDialog();
                    break;

                case 2:
                case 3:
                    // Loads the Szerv records once; later openings reuse the same collection, and
                    // ButtonIndit_Click reads SzervKijelolt from it.
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }
                    SzervKijelPopup szpup = new SzervKijelPopup(m_Szervs);
                    szpup.WindowTitle = "Szervezeti egységek kijelölése";
                    szpup.ShowDialog();
                    break;
            }

        }

        /// <summary>
        /// Runs on every close, so the id list reflects the popup's final marks; it is cleared
        /// first so unmarked ids drop out.
        /// </summary>
        private void dolgalkkijel_Closed(object sender, EventArgs e)
        {
            DolgAlkKijelolPopup dakpup = sender as DolgAlkKijelolPopup;
            if (dakpup != null)
            {
                KijeloltDolgAlkIdk.Clear();
                foreach (MarkableDolgAlkRecord mr in dakpup.DolgAlkRecords)
                {
                    if (mr.Kijelolt) KijeloltDolgAlkIdk.Add(mr.DolgAlkId);
                }
            }
        }

        private void SzervBetolt()
        {
            // Every Szerv starts unmarked.
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> lszerv = dbclient.GetAllSzerv();
            foreach (Szerv xszerv in lszerv)
            {
                m_Szervs.Add(new MarkableSzervRecord(xszerv, false));
            }
        }

    }
}
