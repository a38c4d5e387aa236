using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    public partial class DevizaErtekPopup : Window, INotifyPropertyChanged
    {
        // A számsor rekord tárolására való:
        private EditableSzamsorRecord m_SzamsorRecord;

        public event PropertyChangedEventHandler PropertyChanged;

        // Ebben adjuk meg az aktuálisan választott devizanevet
        private string m_DevrovNev = string.Empty;

        // Ezzel tudjuk beírni a devizás összeget
        private decimal m_Ertek = 0;

        // A devizanevek lista tárolására használt mező:
        private List<string> m_Devizak = null;

        // A devizás árfolyamok listájának tárolására használt privát mező:
        private List<DevizaArfolyam> m_DevizaArfolyamok;

        // Az ablak címének tárolására használt privát mező:
        private string m_WindowTitle = "";

        // Megmondja, hogy a képernyőn lévő beviteli mezők közül hány van hibásan kitöltve:
        private int m_ErrorCount = 0;

        // Az adatbázis evdevioáltatója:
        berdataprovider dbclient = null;

        // Inicializálás:
        public DevizaErtekPopup(berdataprovider DBClient, EditableSzamsorRecord szrec, List<DevizaArfolyam> devarf)
        {
            // Dialog that converts a foreign-currency amount into the forint value of a pay item
            // using the supplied exchange-rate list.
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            m_DevizaArfolyamok = devarf;

            // A devizanevek definiálása:
            m_Devizak = new List<string>();
            foreach (DevizaArfolyam d in m_DevizaArfolyamok)
            {
                // The combo box choices come from the rate list in its order, so each name has a
                // rate to look up.
                m_Devizak.Add(d.DevrovNev);
            }

            // A szamsor rekord beállítása:
            m_SzamsorRecord = szrec;

            // Alapból az elsőt:
            m_DevrovNev = m_Devizak.First();

            // The edit is opened here and is closed by either EndEdit on save or CancelEdit on
            // cancel.
            SzamsorRecord.BeginEdit();
            this.Closing += (s, e) => { if (this.DialogResult == null) SzamsorRecord.CancelEdit(); };
        }

        // Az ablak nevének lekérdezésére és beállítására szolgáló tulajdonság:
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        // A devizanév lekérdezésére és beállítására szolgáló tulajdonság:
        public string DevrovNev
        {
            get
            {
                return m_DevrovNev;
            }
            set
            {
                m_DevrovNev = value;
                // Changing either the currency or the amount recalculates the forint value at
                // once.
                DevizaSzamol();
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DevrovNev"));
            }
        }

        // A devizás érték lekérdezésére és beállítására szolgáló tulajdonság:
        public decimal Ertek
        {
            get
            {
                return m_Ertek;
            }
            set
            {
                m_Ertek = value;
                DevizaSzamol();
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Ertek"));
            }
        }

        // A forintérték kiszámítása a választott deviza árfolyamával:
        public void DevizaSzamol()
        {
            // An unknown currency name yields the default rate, giving a forint value of 0.
            var arfo = m_DevizaArfolyamok.Where(d => d.DevrovNev == m_DevrovNev).Select(d => d.devertk).FirstOrDefault();
            // Rounded to the pay item's decimal places, halves away from zero: 12.5 units at rate
            // 390.25 is 4878.125, which becomes 4878.13 with 2 decimals or 4878 with 0.
            SzamsorRecord.Ertek = Math.Round(Convert.ToDouble(m_Ertek) * Convert.ToDouble(arfo), m_SzamsorRecord.JogcimTizedes, MidpointRounding.AwayFromZero);
        }

        // A devizanevek listájának lekérdezésére:
        public List<string> Devizak
        {
            get
            {
                return m_Devizak;
            }
        }

        // A számsor rekord lekérdezésére és beállítására szolgáló tulajdonság:
        public EditableSzamsorRecord SzamsorRecord
        {
            get
            {
                return m_SzamsorRecord;
            }
            set
            {
                m_SzamsorRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SzamsorRecord"));
            }
        }

        // Csak akkor true, ha a képernyőn minden adat helyes:
        public bool Tarolhat
        {
            get
            {
                // m_ErrorCount is never changed in this class, so this is always true here.
                return m_ErrorCount == 0;
            }
        }

        // Az adatok tárolása, amikor a tároló gombra kattintottak a felhasználók:
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            bool hibavan = false;

            Szamsor sz = new Szamsor
            {
                fej_datum = m_SzamsorRecord.FejDatum,
                dolg_alk_id = m_SzamsorRecord.DolgAlkId,
                jogcimkod = m_SzamsorRecord.JogcimKod,
                ertek = Convert.ToDecimal(m_SzamsorRecord.Ertek)
            };

            string hibauz = string.Empty;

            // A zero forint value deletes an existing item using operation 2, and inserts nothing
            // when the item does not exist.
            if (m_SzamsorRecord.Ertek == 0)
            {
                // Levesszük esetleg a jogcímet:
                if (dbclient.SzamsorExists(sz))
                {
                    if (!dbclient.SzamsorMuv(sz, 2, ref hibauz))
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        hibavan = true;
                    }
                }
            }
            else
            {
                // Ha létezik, akkor módosítjuk:
                if (dbclient.SzamsorExists(sz))
                {
                    // An existing item is updated with operation 1; otherwise a new one is
                    // inserted with operation 0.
                    if (!dbclient.SzamsorMuv(sz, 1, ref hibauz))
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        hibavan = true;
                    }
                }
                else
                {
                    // Beszúrjuk a szamsor rekordot
                    if (!dbclient.SzamsorMuv(sz, 0, ref hibauz))
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        hibavan = true;
                    }
                }
            }

            // Ha minden rendben ment:
            if (!hibavan)
            {
                SzamsorRecord.EndEdit();
                this.DialogResult = true;
            }
        }

        // A módosítás visszavonásának a gombnyomásra bekövetkező eseménye:
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            SzamsorRecord.CancelEdit();
            this.DialogResult = false;
        }

        // Gyorsbillentyűk: alt+T, alt+S
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // WPF reports Alt combinations in SystemKey, not Key.
                        if (Tarolhat) this.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, this.TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            this.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, this.MegsemButton));
                        }
                        break;
                }
            }
        }

        // Az ablak egérrel mozgathatóvá tétele betöltéskor:
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window has no title bar, so dragging anywhere on it moves it.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }
    }
}
