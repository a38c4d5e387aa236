/*
 * A modal dialog that asks for a modifier name and saves it, together with the machine name given
 * to the constructor, through MegjegyzesModositoMuv. On success it exposes the record's mod_azon
 * as ModositoAzon and reloads the shared EditableJogcimMegjegyzesRecord.Modositok list, then
 * closes with a true DialogResult. Alt+T triggers the same save path as the button, and the cancel
 * button closes with false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for ModositoNevBeker.xaml
    /// </summary>
    public partial class ModositoNevBeker : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        private string m_ModositoNev = string.Empty;

        private string m_GepNev = string.Empty;

        /// <summary>
        /// Stays 0 unless a save succeeds. It is exposed read-only through ModositoAzon.
        /// </summary>
        private int m_ModositoAzon = 0;

        private berdataprovider dbclient = null;

        public ModositoNevBeker(berdataprovider DBClient,string computernev)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;
            m_GepNev = computernev;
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

        public int ModositoAzon
        {
            get { return m_ModositoAzon; }
        }

        public string ModositoNev
        {
            get { return m_ModositoNev; }
            set
            {
                m_ModositoNev = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ModositoNev"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Null, empty and whitespace-only names are rejected with a message, and the dialog
            // stays open.
            if (!String.IsNullOrWhiteSpace(m_ModositoNev))
            {
                string hibalist = string.Empty;
                MegjegyzesModosito record = new MegjegyzesModosito()
                {
                    mod_gepnev = m_GepNev,
                    mod_nev = m_ModositoNev
                };
                if (dbclient.MegjegyzesModositoMuv(record,0, ref hibalist))
                {
                    // mod_azon is read from the record after the call, so it holds whatever value
                    // the save left on the record.
                    m_ModositoAzon = record.mod_azon;
                    // Reloads the static list held by EditableJogcimMegjegyzesRecord, so the newly
                    // saved name appears in it.
                    EditableJogcimMegjegyzesRecord.Modositok = dbclient.GetMegjegyzesModositokInKodtabla();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibalist, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "A módosító nevét kötelező kitölteni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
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
                    case Key.T:
                        // There is no error gate here as in LetiltTipusPopup. Instead,
                        // TarolButton_Click itself rejects an empty name.
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left-button press anywhere on the window starts DragMove.
            MouseLeftButtonDown += delegate { DragMove(); };
        }

    }
}
