/*
 * Collects the parameters for a list: whether it is annual or quarterly (Eves), the year and the
 * quarter, all as bindable properties that raise change notification. The constructor presets the
 * year to the current one and the quarter to whichever entry of prgvar.Negyedevek contains today,
 * then binds the window to itself. The OK and cancel buttons only set DialogResult, so the caller
 * reads Eves, Ev and Negyedev after ShowDialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet {
    /// <summary>
    /// Interaction logic for AtalanyListaPopup.xaml
    /// </summary>
    public partial class AtalanyListaPopup : Window, INotifyPropertyChanged {

        private string m_WindowTitle = "";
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

        /// <summary>
        /// Zero selects the quarterly list, matching the Kod 0 entry of EvNegyedev; the field
        /// starts at zero, so a new dialog defaults to quarterly.
        /// </summary>
        private short m_Eves;
        private short m_Ev;
        private short m_Negyedev;

        public AtalanyListaPopup(berdataprovider DBClient) {
            InitializeComponent();
            InitializeComponent();
            m_Ev = Convert.ToInt16(DateTime.Today.Year);
            // Fallback for when no quarter range contains today; if several ranges match, the last
            // one in list order wins because the loop never stops early.
            m_Negyedev = 1;
            foreach (NegyedevAdat neg in Negyedevek) {
                // Each quarter's month/day bounds are placed in the current year; DateTime.Today
                // has no time part, so a day equal to either bound counts as inside.
                DateTime tol = new DateTime(m_Ev, neg.TolHo, neg.TolNap);
                DateTime ig = new DateTime(m_Ev, neg.IgHo, neg.IgNap);
                if ((DateTime.Today >= tol) && (DateTime.Today <= ig)) {
                    m_Negyedev = neg.Sorszam;
                }
            }
            // Bindings in the XAML resolve against this window's own properties.
            DataContext = this;
            dbclient = DBClient;
        }

        static ObservableCollection<KodTablaClass> m_EvNegyedev = new ObservableCollection<KodTablaClass>() {
           new KodTablaClass () {Kod = 0, Nev = "Negyedéves lista"},
           new KodTablaClass () {Kod = 1, Nev = "Éves lista"}
        };
        public static ObservableCollection<KodTablaClass> EvNegyedev {
            get {
                return m_EvNegyedev;
            }
        }
        public List<idoszakwidthparams> Idoszakok { get { return prgvar.idoszakok; } }
        public List<NegyedevAdat> Negyedevek { get { return prgvar.Negyedevek; } }

        public short Eves {
            get {
                return m_Eves;
            }
            set {
                m_Eves = value;
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs("Eves"));
                    // NegyedevBeker is derived from m_Eves, so it is announced here too, letting
                    // its bindings refresh whenever the list type changes.
                    PropertyChanged(this, new PropertyChangedEventArgs("NegyedevBeker"));
                }
            }
        }

        public short Ev {
            get {
                return m_Ev;
            }
            set {
                m_Ev = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
            }
        }

        public bool NegyedevBeker {
            get {
                return m_Eves == 0;
            }
        }

        public short Negyedev {
            get {
                return m_Negyedev;
            }
            set {
                m_Negyedev = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Negyedev"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Pressing the left mouse button on the window starts a drag that moves the window
            // with the mouse.
            this.MouseLeftButtonDown += new MouseButtonEventHandler((a, b) => { DragMove(); });
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
