/*
 * Dialog that asks for confirmation before a calendar is regenerated, in one of two modes picked
 * by Tipus. Mode 0 asks for hours in Ora, which starts at 8. Mode 1 offers the other
 * EditableBeosztasRecord entries to copy from. The constructor loads that list only for mode 1.
 * Szoveg and OraBeker follow Tipus, and the OK and Cancel buttons only set DialogResult, leaving
 * the entered values on the bound properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupBeosztasNaptarGeneral.xaml
    /// </summary>
    public partial class PopupBeosztasNaptarGeneral : Window, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private short m_Tipus = 0;
        private decimal m_Ora = 8;
        private int m_MasolandoBeosztasAzon = 0;
        private int m_BeosztasAzon = 0;
        /// <summary>
        /// Stays null unless the constructor ran with tipus 1; changing Tipus later does not load
        /// it.
        /// </summary>
        private List<EditableBeosztasRecord> m_Beosztasok = null;

        private berdataprovider dbclient = null;

        public PopupBeosztasNaptarGeneral(berdataprovider DBClient,short tipus, int beosztasazon)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Tipus = tipus;
            m_BeosztasAzon = beosztasazon;
            if (tipus == 1)
            {
                this.BeosztasTolt();
            }
        }

        /// <summary>
        /// Builds a fresh list on each call from GetAllBeosztas, wrapping each record in an
        /// EditableBeosztasRecord. The record whose beosztas_azon equals m_BeosztasAzon is left
        /// out: with ids 1, 2 and 3 and m_BeosztasAzon = 2, the list holds 1 and 3.
        /// </summary>
        private void BeosztasTolt()
        {
            m_Beosztasok = new List<EditableBeosztasRecord>();
            m_Beosztasok.Clear();
            var lista = dbclient.GetAllBeosztas();
            foreach (Beoszta item in lista)
            {
                if (item.beosztas_azon != m_BeosztasAzon)
                {
                    EditableBeosztasRecord itemrecord = new EditableBeosztasRecord(this.dbclient, item);
                    m_Beosztasok.Add(itemrecord);
                }
            }

        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public List<EditableBeosztasRecord> Beosztasok
        {
            get
            {
                return m_Beosztasok;
            }
        }

        public int MasolandoBeosztasAzon
        {
            get
            {
                return m_MasolandoBeosztasAzon;
            }
            set
            {
                m_MasolandoBeosztasAzon = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MasolandoBeosztasAzon"));
            }
        }
        /// <summary>
        /// Changing BeosztasAzon after construction does not rebuild Beosztasok, so the excluded
        /// record stays the one given to the constructor.
        /// </summary>
        public int BeosztasAzon
        {
            get
            {
                return m_BeosztasAzon;
            }
            set
            {
                m_BeosztasAzon = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("BeosztasAzon"));
            }
        }
        /// <summary>
        /// Prompt text picked by Tipus; only the mode 0 wording asks for the daily hour count,
        /// which matches OraBeker.
        /// </summary>
        public string Szoveg
        {
            get
            {
                if (m_Tipus == 0)
                {
                    return "A Rendben gombra kattintva a program újragenerálja a munkaidő beosztás naptárt a törvényes munkaidőnaptár alapján." +
                    " Ha ezt a funkciót elindítja a naptárban eddig elvégzett minden módosítás elveszik." +
                    " Kérem adja meg, hogy a munkanapokon az adott beosztáshoz tartozó dolgozók általában hány órát dolgoznak. (Ez a továbbiakban majd napi szinten módosítható)";
                }
                else
                {
                    return "A Rendben gombra kattintva a program újragenerálja a munkaidő beosztás naptárt a kiválasztott munkaidő beosztás alapján." +
                        " Ha ezt a funkciót elindítja a naptárban eddig elvégzett minden módosítás elveszik. ";

                }

            }
        }
        /// <summary>
        /// Also raises OraBeker and Szoveg, because both are computed from m_Tipus.
        /// </summary>
        public short Tipus
        {
            get
            {
                return m_Tipus;
            }
            set
            {
                m_Tipus = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tipus"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("OraBeker"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Szoveg"));
                }
            }
        }

        public bool OraBeker
        {
            get
            {
                // True only in mode 0, the only mode in which hours are entered.
                return (m_Tipus == 0);
            }
        }
        public decimal Ora
        {
            get
            {
                return m_Ora;
            }
            set
            {
                m_Ora = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Ora"));
            }
        }
        /// <summary>
        /// Only closes with true; Ora, MasolandoBeosztasAzon and Tipus keep what the user entered
        /// and remain readable on the dialog after it closes.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // ALT-R és ALT-S események kezelése
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {

                // With Alt as the only modifier, Alt+R always triggers OK. Alt+S triggers Cancel
                // only while MegsemButton is enabled, so a disabled Cancel cannot be reached from
                // the keyboard. Other keys fall through untouched.
                switch (e.SystemKey)
                {
                    case Key.R:
                        this.TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.TarolButton));
                        break;
                    case Key.S:
                        if (this.MegsemButton.IsEnabled)
                        {
                            this.MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.MegsemButton));
                        }
                        break;

                }

            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Drag & Move
            this.MouseLeftButtonDown += (a, b) =>
            {
                this.DragMove();
            };
        }
    }
}
