/*
 * Hosts a modal dialog for changing the day type of one calendar record, offering the shared
 * NapTipusok list as the choices. The record enters edit mode when the dialog opens. Mégsem, or a
 * close that leaves DialogResult null, rolls it back. Tárol writes through NaptarMuv with
 * operation 1 only when the type differs from the one at open, then commits the edit and closes
 * with true on success. An unchanged type commits without any database call.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupNaptipus.xaml
    /// </summary>
    public partial class PopupNaptipus : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableNaptarRecord m_NapRecord;
        /// <summary>
        /// Day type when the dialog opened. Storing compares against it to skip a write when
        /// nothing changed.
        /// </summary>
        private short m_EredetiTipus;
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

        public EditableNaptarRecord NapRecord
        {
            get { return m_NapRecord; }
            set
            {
                m_NapRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("NapRecord"));
            }
        }

        public static ObservableCollection<KodTablaClass> NapTipusok {  get { return prgvar.NapTipusok; } }


        public event PropertyChangedEventHandler PropertyChanged;

        public PopupNaptipus(berdataprovider DBClient, EditableNaptarRecord naptarrec)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            NapRecord = naptarrec;
            m_EredetiTipus = naptarrec.NapTipus;
            NapRecord.BeginEdit();
            // A close that did not go through the buttons leaves DialogResult null, so the pending
            // edit is cancelled.
            this.Closing += (s, e) => { if (this.DialogResult == null) NapRecord.CancelEdit(); };
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // For example, if the type at open was 1 and is still 1, the else branch commits and
            // closes without calling the provider.
            if (m_NapRecord.NapTipus != m_EredetiTipus)
            {
                string mu_azon = string.Empty;
                if (dbclient.NaptarMuv(m_NapRecord.Record, 1, ref mu_azon))
                {
                    NapRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    // On failure the edit stays pending and the dialog stays open, so the user can
                    // retry or cancel. The message shows whatever the provider set in mu_azon.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + mu_azon, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                NapRecord.EndEdit();
                DialogResult = true;
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            NapRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T raises Tárol's Click directly, so it follows the same
                        // compare-and-write path as a mouse click.
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;

                }
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any left-button press on the window starts a drag that moves it.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

    }
}
