/*
 * Hosts a modal dialog for editing one EditableBeosztasNaptarRecord day, with the window itself as
 * the binding source for its title, the record, the Csoportos flag and the shared day-type list.
 * The Pótlék button opens a BeosztasPotlekPopup for the same schedule id and date. When that child
 * closes, the record's Potlekok list is rebuilt from the child's rows and its hours are
 * recomputed. WPF validation errors are counted so that Tarolhat can gate storing. Tárol and
 * Mégsem only set DialogResult; the record is edited in place and nothing is written to the
 * database here.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;



namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupBeosztasNaptipus.xaml
    /// </summary>
    public partial class PopupBeosztasNaptipus : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableBeosztasNaptarRecord m_NapRecord;
        /// <summary>
        /// Number of binding validation errors currently on the form; Tarolhat is true only while
        /// it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_Csoportos = false;
        /// <summary>
        /// Used here only to pass on to the BeosztasPotlekPopup.
        /// </summary>
        private berdataprovider dbclient = null;

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Csoportos
        {
            get { return m_Csoportos; }
            set
            {
                m_Csoportos = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Csoportos"));
            }
        }

        public EditableBeosztasNaptarRecord NapRecord
        {
            get { return m_NapRecord; }
            set
            {
                m_NapRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("NapRecord"));
            }
        }

        /// <summary>
        /// Returns the shared list held in prgvar rather than a per-window copy, so every instance
        /// offers the same day types.
        /// </summary>
        public static ObservableCollection<KodTablaClass> NapTipusok { get { return prgvar.IdoadatNapTipusokBeosztas; } }


        public event PropertyChangedEventHandler PropertyChanged;

        public PopupBeosztasNaptipus(berdataprovider DBClient,EditableBeosztasNaptarRecord naptarrec)
        {
            InitializeComponent();
            // Bindings with no explicit source resolve against this window's own properties.
            DataContext = this;

            dbclient = DBClient;
            NapRecord = naptarrec;
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    // While Alt is held, WPF reports the pressed letter in SystemKey rather than
                    // in Key.
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        // Alt+S and Alt+T only fire when their button is enabled, so the shortcuts
                        // cannot bypass a disabled button.
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    
                }
            }

        }



        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any left-button press on the window starts a drag that moves it.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

        private void PotlekButton_Click(object sender, RoutedEventArgs e)
        {
            // The child gets the record's own Potlekok collection along with the schedule id and
            // the date.
            BeosztasPotlekPopup porec = new BeosztasPotlekPopup(dbclient, m_NapRecord.Record.beosztas_azon, m_NapRecord.Datum, m_NapRecord.Potlekok);
            porec.WindowTitle = "Pótlék órák  ";
            porec.Owner = this;
            // Subscribed before ShowDialog, which blocks until the child closes, so the handler
            // has run by the time this method returns.
            porec.Closed += BeosztasPotlekPopup_Closed;
            porec.ShowDialog();
        }

        private void BeosztasPotlekPopup_Closed(object sender, System.EventArgs e)
        {
            BeosztasPotlekPopup porec = sender as BeosztasPotlekPopup;
            if (porec != null)
            {
                porec.Closed -= BeosztasPotlekPopup_Closed;
                // However the child closed, the allowance list is cleared and refilled with the
                // underlying Record of each of the child's rows. PotlekoraSzamol then recomputes
                // from the new list.
                m_NapRecord.Potlekok.Clear();
                foreach (EditableBeosztasPotlekRecord rec in porec.BeosztasPotlekRecords)
                {
                    m_NapRecord.Potlekok.Add(rec.Record);
                }
                m_NapRecord.PotlekoraSzamol();
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increments the count and any other action decrements it. For example, two
            // errors added and one removed leaves 1, so Tarolhat stays false until the second
            // error clears.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Raising Tarolhat after every change makes bindings on it re-read the count.
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

    }
}
