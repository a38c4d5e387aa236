using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet.parameterek
{
    /// <summary>
    /// SMTP beállítás (treeparam T010): the e-mail sending settings as SmtpKiolvasKiolvas reads
    /// them, either the general ones (Altalano.alt_smtp, egyedi 0) or the company's own ones
    /// (Bceg.ceg_smtp, egyedi 1), with the sending mode (KuldesMod).
    /// </summary>
    public partial class wind_smtpbeall : UserControl, INotifyPropertyChanged
    {
        private berdataprovider dbclient = null;
        /// <summary>The general settings (egyedi 0).</summary>
        private EditableAltparRecord m_AltalanosRecord;
        /// <summary>The company's own settings (egyedi 1); null when there is no company row.</summary>
        private EditableAltparRecord m_CegRecord;
        private Bceg m_Ceg;
        /// <summary>Passed to AltalanosMuv on storing: 0 when there is no general row yet, 1 when one was loaded.</summary>
        private short m_UjAltalanos = 0;
        private bool m_Egyedi = false;
        /// <summary>
        /// Counts the validation errors currently active; Added raises it and Removed lowers it.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>The sending modes as MailKuldo takes KuldesMod: 0 the given SMTP server, 1 Microsoft, 2 Google.</summary>
        private static ObservableCollection<KodTablaClass> m_KuldesModok = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "SMTP kiszolgáló" },
            new KodTablaClass() { Kod = 1, Nev = "Microsoft (Office 365)" },
            new KodTablaClass() { Kod = 2, Nev = "Google (Gmail)" },
        };

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_smtpbeall(berdataprovider DBClient)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;

            Altalano a = dbclient.GetAltalanosAdat();
            m_UjAltalanos = (short)(a == null ? 0 : 1);
            m_AltalanosRecord = a == null ? new EditableAltparRecord(dbclient) : new EditableAltparRecord(dbclient, a);

            m_Ceg = dbclient.GetBcegAdat();
            if (m_Ceg != null)
            {
                m_CegRecord = new EditableAltparRecord(dbclient, m_Ceg);
                m_Egyedi = CegEgyediTarolt;
            }
        }

        /// <summary>
        /// Whether the company's own settings are in force: stored and marked egyedi, as
        /// SmtpKiolvasKiolvas takes them.
        /// </summary>
        private bool CegEgyediTarolt
        {
            get { return m_Ceg != null && !string.IsNullOrWhiteSpace(m_Ceg.ceg_smtp) && dbclient.SmtpParameterXmlbol(m_Ceg.ceg_smtp, 1).Egyedi == 1; }
        }

        public ObservableCollection<KodTablaClass> KuldesModok
        {
            get { return m_KuldesModok; }
        }

        /// <summary>The settings shown: the company's own ones when Egyedi, else the general ones.</summary>
        public EditableAltparRecord AltparRecord
        {
            get { return m_Egyedi ? m_CegRecord : m_AltalanosRecord; }
        }

        /// <summary>Whether the company's own settings are used (egyedi 1) instead of the general ones.</summary>
        public bool Egyedi
        {
            get { return m_Egyedi; }
            set
            {
                if (m_Egyedi == value || (value && m_CegRecord == null)) return;
                m_Egyedi = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Egyedi"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AltparRecord"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
            }
        }

        /// <summary>The company's own settings can be chosen only when the company has a row.</summary>
        public bool VanCeg
        {
            get { return m_CegRecord != null; }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0 && AltparRecord.InEditMode; }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.T)
            {
                if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            }
        }

        /// <summary>
        /// The company's own settings are stored in Bceg.ceg_smtp as egyedi 1. The general ones go
        /// to Altalano.alt_smtp, and the company's settings, when it has any, are kept as egyedi 0,
        /// so that SmtpKiolvasKiolvas reads the general ones.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            bool sikerult;
            if (m_Egyedi)
            {
                m_CegRecord.SmtpBeall.Egyedi = 1;
                m_Ceg.ceg_smtp = dbclient.SmtpParameterXmlbe(m_CegRecord.SmtpBeall);
                sikerult = dbclient.BcegMuv(m_Ceg, 1, ref hiba);
            }
            else
            {
                m_AltalanosRecord.SmtpBeall.Egyedi = 0;
                m_AltalanosRecord.Record.alt_smtp = dbclient.SmtpParameterXmlbe(m_AltalanosRecord.SmtpBeall);
                sikerult = dbclient.AltalanosMuv(m_AltalanosRecord.Record, m_UjAltalanos, ref hiba);
                if (sikerult && m_Ceg != null && !string.IsNullOrWhiteSpace(m_Ceg.ceg_smtp))
                {
                    m_CegRecord.SmtpBeall.Egyedi = 0;
                    m_Ceg.ceg_smtp = dbclient.SmtpParameterXmlbe(m_CegRecord.SmtpBeall);
                    sikerult = dbclient.BcegMuv(m_Ceg, 1, ref hiba);
                }
            }

            if (sikerult)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                if (!m_Egyedi) m_UjAltalanos = 1;
                Szerkesztes(false, false);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            Szerkesztes(false, true);
            // Back to the settings that are in force.
            m_Egyedi = CegEgyediTarolt;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Egyedi"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AltparRecord"));
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            Szerkesztes(true, false);
            tbKiszolgalo.Focus();
        }

        /// <summary>
        /// Both settings are edited together, so Egyedi can be switched while editing: bekapcs
        /// starts the edit of both, else they are closed (visszavon: cancelled).
        /// </summary>
        private void Szerkesztes(bool bekapcs, bool visszavon)
        {
            foreach (EditableAltparRecord r in new[] { m_AltalanosRecord, m_CegRecord })
            {
                if (r == null) continue;
                if (bekapcs)
                {
                    r.InEditMode = true;
                    r.BeginEdit();
                }
                else
                {
                    if (visszavon) r.CancelEdit(); else r.EndEdit();
                    r.InEditMode = false;
                }
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
