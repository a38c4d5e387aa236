/*
 * Edits one EUOraber record in a modal dialog and stores it through the data provider. The
 * constructor fills the currency list and opens an edit session on the record with BeginEdit. The
 * session ends with EndEdit after a successful store, or with CancelEdit on cancel or on a close
 * that leaves DialogResult null. Binding validation errors are counted so that Tarolhat can tell
 * whether saving is allowed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet.parameterek
{
    public partial class EUOraberPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Number of validation errors currently reported. Validation_Error adds one for each Added
        /// action and removes one otherwise, and Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        private EditableEUOraberRecord m_EUOraberRecord;

        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        public new event PropertyChangedEventHandler PropertyChanged;

        public EUOraberPopup(berdataprovider DBClient, EditableEUOraberRecord oraberrec)
        {
            InitializeComponent();
            DataContext = this;

            // dbclient must be assigned before DevizaComboTolt runs, because that method reads the
            // currency types through it.
            dbclient = DBClient;
            DevizaComboTolt();
            m_EUOraberRecord = oraberrec;
            m_EUOraberRecord.BeginEdit();
            // If the window is closed without a DialogResult, for example from its close button,
            // the edit is rolled back so that unsaved changes are not left on the record.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_EUOraberRecord.CancelEdit(); };

            m_EUOraberRecord.IsValid();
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
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }

        public EditableEUOraberRecord EUOraberRecord
        {
            get
            {
                return m_EUOraberRecord;
            }
            set
            {
                m_EUOraberRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("EUOraberRecord"));
            }
        }

        public List<KodTablaStringClass> Devizak
        {
            get { return m_Devizak; }
        }

        public void DevizaComboTolt()
        {
            List<BDevizaTip> lstl = dbclient.GetAllDevizaTip();
            if ((lstl != null) && (lstl.Count > 0))
            {
                foreach (BDevizaTip l in lstl)
                {
                    // Kod holds devrovnev and Nev shows devnev followed by devrovnev in
                    // parentheses, e.g. "Euro" and "EUR" give "Euro (EUR)".
                    m_Devizak.Add(new KodTablaStringClass {Kod = l.devrovnev, Nev = l.devnev + " (" + l.devrovnev + ")" });
                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Notifying Tarolhat lets bindings on it re-read the error count after each change.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (EUOraberRecord.IsValid())
            {
                string Error = string.Empty;
                bool Result = true;
                // A start year before prgvar.EUValtEv stores an EUOraber, which has no devrovnev.
                // A later start year stores an UJEUOraber that carries devrovnev. In both cases
                // UjOraber chooses Rogzites for a new record and Modositas for an existing one.
                if (EUOraberRecord.EUTol.Year < prgvar.EUValtEv)
                {
                    EUOraber parameter = new EUOraber() { eu_azon = EUOraberRecord.EUAzon, eu_tol = EUOraberRecord.EUTol, eu_oraber = EUOraberRecord.Oraber };
                    Result = dbclient.EUOraberMuv(parameter, ((EUOraberRecord.UjOraber) ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref Error);
                }
                else
                {
                    UJEUOraber parameter = new UJEUOraber() { ujeu_azon = EUOraberRecord.UJEUAzon, eu_tol = EUOraberRecord.EUTol, eu_oraber = EUOraberRecord.Oraber, devrovnev = EUOraberRecord.DevRovnev };
                    Result = dbclient.UJEUOraberMuv(parameter, ((EUOraberRecord.UjOraber) ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref Error);
                }

                // Only a successful store commits the edit and closes with true. On failure the
                // dialog stays open, shows the provider's Error text, and keeps the edit session
                // open.
                if (Result)
                {
                    EUOraberRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + Error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            EUOraberRecord.CancelEdit();
            // By this point CancelEdit has already run, and DialogResult is no longer null, so the
            // Closing handler does not cancel a second time.
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports Key.System and puts the real key in SystemKey.
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            // Raising ClickEvent runs TarolButton_Click just as a mouse click
                            // would, but only while there are no validation errors.
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                            break;
                        }
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }
    }
}
