/*
 * Shows an employee's wage datasheet record, binding the window to itself and closing with
 * DialogResult true from its single button. Unlike EgyeniBerekPopup, it keeps the year as passed
 * and reads the employment form from the text field V02 against FoglalkoztatasFormaja19. It also
 * takes the school name from the KSH-coded field only. Coded values are resolved in prgvar code
 * tables, in the KSH settlement list, or through berdataprovider on each read.
 */
using System.ComponentModel;
using System.Windows;
using System.Linq;

namespace berdotnet {
    /// <summary>
    /// Interaction logic for EgyeniBerekPopup_2019.xaml
    /// </summary>
    public partial class EgyeniBerekPopup_2019 : Window, INotifyPropertyChanged {

        private string m_WindowTitle = "";
        private EditableEgyeniBerekAdatlapRecord m_AdatlapRecord;
        private int m_Ev;
        private berdataprovider dbclient = null;

        public string WindowTitle {
            get {
                return m_WindowTitle;
            }
            set {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public string KifSzoveg {
            get {
                return m_Ev.ToString() + "-ban(ben) kifizetett";
            }
        }

        public string JKezdSzoveg {
            get {
                return "07. Munkavégzésre irányuló jogviszony kezdete " + m_Ev.ToString() + " -ben";
            }
        }

        public string JVegSzoveg {
            get {
                return "08. Munkavégzésre irányuló jogviszony vége " + m_Ev.ToString() + " -ben";
            }
        }

        public EditableEgyeniBerekAdatlapRecord AdatlapRecord {
            get {
                return m_AdatlapRecord;
            }
            set {
                m_AdatlapRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("AdatlapRecord"));
            }
        }


        public EgyeniBerekPopup_2019(berdataprovider DBClient, EditableEgyeniBerekAdatlapRecord adatlap, int ev) {
            InitializeComponent();
            dbclient = DBClient;
            this.DataContext = this;
            AdatlapRecord = adatlap;
            // The year is kept unchanged, so with ev = 2019 the labels read "2019-ban(ben)
            // kifizetett" and "... kezdete 2019 -ben".
            m_Ev = ev;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            Window win = (Window)sender;
            // Pressing the left mouse button on the window drags it.
            win.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
        }

        public string V02_Nev {
            get {
                string nev = string.Empty;
                foreach (KodTablaClass list in prgvar.FoglalkoztatasFormaja19) {
                    // V02 is text, so each code is converted with ToString before comparing; an
                    // unmatched value leaves the name empty, and the last match wins.
                    if (AdatlapRecord.V02 == list.Kod.ToString()) {
                        nev = list.Nev;
                    }
                }
                return nev;
            }
        }

        public string V03_Nev {
            get {
                string nev = string.Empty;
                foreach (KodTablaClass list in prgvar.NemTipus) {
                    // Gender code lookup, using the same empty-default, last-match scan.
                    if (AdatlapRecord.Neme == list.Kod) {
                        nev = list.Nev;
                    }
                }
                return nev;
            }
        }

        public string V05_Nev {
            get {
                string nev = string.Empty;
                foreach (KodTablaClass list in prgvar.MunkaszerzodesTipusa) {
                    if (AdatlapRecord.MSzerztip == list.Kod) {
                        nev = list.Nev;
                    }
                }
                return nev;
            }
        }

        public string V10_Nev {
            get {
                string nev = string.Empty;
                foreach (KodTablaClass list in prgvar.EtkezesiIdok) {
                    // Meal-time code lookup; V10 is text, so codes are compared as strings.
                    if (AdatlapRecord.V10 == list.Kod.ToString()) {
                        nev = list.Nev;
                    }
                }
                return nev;
            }
        }

        public string V13_Nev {
            get {
                string nev=string.Empty;
                // Only the KSH school code is resolved; no qualification level is appended here.
                if (AdatlapRecord.IskVegKSH != null) {
                    nev = dbclient.Iskveg_KSHNev((int)AdatlapRecord.IskVegKSH);
                }
                return nev;
            }
        }

        public string V14_Nev {
            get {
                string nev = string.Empty;
                // The FEOR name is fetched from the data provider on each read when V14 has
                // non-whitespace text.
                if (!string.IsNullOrWhiteSpace(AdatlapRecord.V14)) {
                    nev = dbclient.FeorNev(AdatlapRecord.V14);
                }
                return nev;
            }
        }

        public string V15_Nev {
            get {
                string nev = string.Empty;
                // Job name lookup through the provider, skipped when V15 is blank.
                if (!string.IsNullOrWhiteSpace(AdatlapRecord.V15)) {
                    nev = dbclient.MunkakorNev(AdatlapRecord.V15);
                }
                return nev;

            }
        }

        public string TelephelyKSH_Nev {
            get {
                string nev = string.Empty;
                if (!string.IsNullOrWhiteSpace(AdatlapRecord.TelephelyKSH)) {
                    // Takes the first settlement whose Kod equals the record's TelephelyKSH;
                    // FirstOrDefault yields null rather than an empty string when none matches.
                    nev = KSH.KSHTelepules.Where(t=>t.Kod == AdatlapRecord.TelephelyKSH).Select(t=>t.Nev).FirstOrDefault();
                }
                return nev;

            }
        }
    }
}
