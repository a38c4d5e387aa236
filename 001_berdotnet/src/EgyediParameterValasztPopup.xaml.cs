/*
 * Modal picker listing custom parameter rows for one year, AlkKar and jogcimkod, from which the
 * user chooses one. The constructor wraps each EgyediParameter in a Parameter and then in an
 * EditableBerParameterRecord carrying its assigned employee names. The collection is exposed
 * through a default collection view positioned on the first row. Each selection change copies that
 * row's name list into Dolgozok, and the chosen row stays as the view's CurrentItem when Kivalaszt
 * sets DialogResult to true.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Data;


using System.Windows.Input;
using System.Collections.ObjectModel;
using NumericTextBox;


namespace berdotnet
{
    public partial class EgyediParameterValasztPopup : Window, INotifyPropertyChanged
    {
        private short m_Ev;
        private string m_AlkKar;
        private string m_Jogcimkod;
        private List<string> m_Dolgozok;

        /// <summary>
        /// m_EgyediParameters comes from its field initializer, which runs before this body, so the
        /// loop can add to it. An empty paramsorok leaves the view empty, with no current item
        /// after MoveCurrentToFirst.
        /// </summary>
        public EgyediParameterValasztPopup(berdataprovider DBClient, short ev, string alkkar, string jogcimkod, List<EgyediParameter> paramsorok)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            m_Ev = ev;
            m_AlkKar = alkkar;
            m_Jogcimkod = jogcimkod;
            // Only the listed fields are copied into each Parameter; egyedipar_azon goes to the
            // record constructor separately and also, with 0 as first argument, to the name
            // lookup.
            foreach (EgyediParameter sor in paramsorok)
            {
                Parameter p = new Parameter()
                {
                    alk_kar = sor.alk_kar,
                    jogcimkod = sor.jogcimkod,
                    ev = sor.ev,
                    par_emax = sor.par_emax,
                    par_emaxosszeg = sor.par_emaxosszeg,
                    par_hmin = sor.par_hmin,
                    par_hminosszeg = sor.par_hminosszeg,
                    par_hmax = sor.par_hmax,
                    par_hmaxosszeg = sor.par_hmaxosszeg,
                    par_keplet = sor.par_keplet
                };
                EditableBerParameterRecord ber = new EditableBerParameterRecord(dbclient, p, sor.egyedipar_azon, null);
                ber.HozzarendeltDolgozok = dbclient.GetDolgNevekForEgyedipar(0, sor.egyedipar_azon);
                m_EgyediParameters.Add(ber);
            }
            // GetDefaultView returns the shared view for this collection, so every control bound
            // to it shares one CurrentItem; Refresh and MoveCurrentToFirst start the list on its
            // first row.
            EgyediParameterRecords = CollectionViewSource.GetDefaultView(m_EgyediParameters);
            EgyediParameterRecords.Refresh();
            EgyediParameterRecords.MoveCurrentToFirst();
            m_AlkmodNev = dbclient.AlkmodNev(alkkar);
            // m_JogcimKod is set here while the JogcimKod property reads m_Jogcimkod; both hold
            // the same jogcimkod value.
            m_JogcimKod = jogcimkod;
            m_JogcimMegnev = dbclient.JogcimNev(ev, jogcimkod);

        }
        public event PropertyChangedEventHandler PropertyChanged;

        private berdataprovider dbclient = null;
        private ObservableCollection<EditableBerParameterRecord> m_EgyediParameters = new ObservableCollection<EditableBerParameterRecord>();
        private ICollectionView m_EgyediParametersView = null;
        private string m_WindowTitle = "";
        private string m_AlkmodNev = string.Empty;
        private string m_JogcimKod = string.Empty;
        private string m_JogcimMegnev = string.Empty;

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }

        public ICollectionView EgyediParameterRecords
        {
            get
            {
                return m_EgyediParametersView;
            }
            set
            {
                m_EgyediParametersView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EgyediParameterRecords"));
                }
            }
        }

        public string AlkmodNev
        {
            get
            {
                return m_AlkmodNev;
            }
        }
        public string JogcimKod
        {
            get
            {
                return m_Jogcimkod;
            }
        }

        public string JogcimMegnev
        {
            get
            {
                return m_JogcimMegnev;
            }
        }

        /// <summary>
        /// Null until the first selection change; the setter notifies so bindings on the name list
        /// refresh.
        /// </summary>
        public List<string> Dolgozok
        {
            get
            {
                return m_Dolgozok;
            }
            set
            {
                m_Dolgozok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Dolgozok"));
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed on each Loaded; lets the window be dragged with the left mouse button.
            MouseLeftButtonDown += delegate { DragMove(); };
        }

        private void KivalasztButton_Click(object sender, RoutedEventArgs e)
        {
            // Confirms the choice; the selected row remains EgyediParameterRecords.CurrentItem
            // after the window closes.
            DialogResult = true;
        }

        /// <summary>
        /// The view wraps a collection of EditableBerParameterRecord, so the cast matches every
        /// item. With no current item, Dolgozok keeps its previous value.
        /// </summary>
        private void EgyediParameterDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (EgyediParameterRecords != null)
            {
                if ( EgyediParameterRecords.CurrentItem != null)
                {
                    Dolgozok = (EgyediParameterRecords.CurrentItem as EditableBerParameterRecord).HozzarendeltDolgozok;
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt presses arrive as system keys, so SystemKey is checked. Alt+K chooses and Alt+S
            // cancels, by raising each button's Click event so the same handlers run as for a
            // mouse click.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.K:
                        KivalasztButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, KivalasztButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }
    }
}
