/*
 * Shows one employee's wage datasheet record, with labels built from a year and with code fields
 * turned into display names. Coded fields are looked up in the prgvar code tables, while school,
 * FEOR and job names come from berdataprovider calls made each time the getter is read. The window
 * binds to itself, and its only button closes it with DialogResult true; nothing here writes the
 * record back.
 */
using System.ComponentModel;
using System.Windows;

namespace berdotnet {
    /// <summary>
    /// Interaction logic for EgyeniBerekPopup.xaml
    /// </summary>
    public partial class EgyeniBerekPopup : Window, INotifyPropertyChanged {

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
                // With ev = 2020 passed to the constructor, this reads "2019-ban(ben) kifizetett".
                return m_Ev.ToString() + "-ban(ben) kifizetett";
            }
        }

        public string BelepSzoveg {
            get {
                return "12. " + m_Ev.ToString() + ". évi belépés hónapja";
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


        public EgyeniBerekPopup(berdataprovider DBClient, EditableEgyeniBerekAdatlapRecord adatlap, int ev) {
            InitializeComponent();
            dbclient = DBClient;
            this.DataContext = this;
            AdatlapRecord = adatlap;
            // Stores ev - 1, so KifSzoveg and BelepSzoveg refer to the year before the one passed
            // in.
            m_Ev = ev - 1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            Window win = (Window)sender;
            win.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
        }

        public string V02_Nev {
            get {
                string nev = string.Empty;
                // Linear scan of the code table; if no code matches the result stays empty, and
                // with duplicate codes the last match wins.
                foreach (KodTablaClass list in prgvar.FoglalkoztatasFormaja) {
                    if (AdatlapRecord.FoglForma == list.Kod) {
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
                    // Gender code lookup, using the same scan: empty when unmatched, last match
                    // wins.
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
                    // V10 is stored as text, so each code is converted with ToString for
                    // comparison; a value such as "01" would not match code 1.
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
                // The school name and the qualification level name are joined with a space; if
                // IskVeg is null but a level matches, the result is " " + Nev, starting with a
                // space.
                if (AdatlapRecord.IskVeg != null) {
                    nev = dbclient.IskvegNev((int)AdatlapRecord.IskVeg);
                }
                foreach (KodTablaClass list in prgvar.SzakkepesitesSzintje) {
                    if (AdatlapRecord.SzakkSzint == list.Kod) {
                        nev = nev + " " + list.Nev;
                    }
                }
                return nev;
            }
        }

        public string V14_Nev {
            get {
                string nev = string.Empty;
                if (!string.IsNullOrWhiteSpace(AdatlapRecord.V14)) {
                    // Looked up through the data provider on every read, and only when V14 holds
                    // non-whitespace text.
                    nev = dbclient.FeorNev(AdatlapRecord.V14);
                }
                return nev;
            }
        }

        public string V15_Nev {
            get {
                string nev = string.Empty;
                if (!string.IsNullOrWhiteSpace(AdatlapRecord.V15)) {
                    // Same pattern as V14_Nev, using the job code in V15.
                    nev = dbclient.MunkakorNev(AdatlapRecord.V15);
                }
                return nev;

            }
        }
    }
}
