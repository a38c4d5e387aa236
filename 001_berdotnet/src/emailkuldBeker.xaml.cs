/*
 * Collects the settings for sending lists by email: the target mode, an optional message template
 * and the recipients, without sending anything itself. KivalTipusSzures picks mode 1, which sends
 * to separately chosen email recipients, or mode 0, which sends directly to the employees in
 * KijDolgok. In either mode, EmailBeallitasPopup sub-dialogs let the user pick or maintain
 * recipients, and their Closed handlers rebuild CimzettekKuldeshez. Switching modes empties that
 * list. The constructor reads the SMTP settings once, and SablonComboTolt has to be called to fill
 * the template list before SablonRecord can be resolved. OK checks the collected recipients and
 * sets DialogResult true only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class EmailKuldBeker : Window, INotifyPropertyChanged, IDataErrorInfo
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Count of active binding validation errors, maintained by Validation_Error; Tarolhat is
        /// true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_Megjelenit = true;
        /// <summary>
        /// Set in the constructor to the negation of vanosszes.
        /// </summary>
        private bool m_DolgozonakKuldheto = false;
        /// <summary>
        /// Employee ids used in mode 0, both for the maintenance popup and for loading recipients
        /// when none were collected.
        /// </summary>
        private List<int> m_KijDolgok = new List<int>();
        /// <summary>
        /// Ids of the recipients chosen in the mode 1 selection popup; they are passed back into
        /// that popup on the next open and are rebuilt when it closes.
        /// </summary>
        private List<int> m_KijeloltCimzettek = new List<int>();
        /// <summary>
        /// Records that will receive the email. The popups fill this list, or, in mode 0,
        /// TarolButton_Click loads it from KijDolgok.
        /// </summary>
        private List<EditableEmailCimzettRecord> m_CimzettekKuldeshez = new List<EditableEmailCimzettRecord>();
        /// <summary>
        /// 1 or 0, matching the codes in m_TipusSzuresek.
        /// </summary>
        private short m_KivalTipusSzures = 1;
        bool m_MegjelenitesKell = true;
        private berdataprovider dbclient = null;
        /// <summary>
        /// SMTP settings read once in the constructor; CsatoltFajlKodolt decides whether recipients
        /// need a CimzettKod.
        /// </summary>
        private SmptBeallitas smtp;
        private bool m_Kivalaszthat = false;
        private EditableEmailSablonRecord m_SablonRecord;
        private List<EditableEmailSablonRecord> m_Sablonok = new List<EditableEmailSablonRecord>();
        /// <summary>
        /// Id of the selected template, where 0 is the placeholder entry added first by
        /// SablonComboTolt.
        /// </summary>
        private int m_SablonKod = 0;


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region ctor
        /// <summary>
        /// vanosszes set to true makes DolgozonakKuldheto false. Setting KivalTipusSzures to 1
        /// through the property does not clear anything, because the field already starts at 1.
        /// </summary>
        public EmailKuldBeker(berdataprovider DBClient, bool vanosszes)
        {
            InitializeComponent();

            DataContext = this;

            dbclient = DBClient;
            m_DolgozonakKuldheto = !vanosszes;
            KivalTipusSzures = 1;
        smtp = dbclient.SmtpKiolvasKiolvas();
        }
        #endregion
        #region class prop
        public List<EditableEmailSablonRecord> Sablonok
        {
            get
            {
                return m_Sablonok;
            }
        }
        public bool Kivalaszthat
        {
            get
            {
                return m_Kivalaszthat;
            }
            set
            {
                m_Kivalaszthat = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Kivalaszthat"));
                }
            }
        }
        public int SablonKod
        {
            get
            {
                return m_SablonKod;
            }
            set
            {
                m_SablonKod = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SablonKod"));
                }
            }
        }
        public EditableEmailSablonRecord SablonRecord
        {
            get
            {
                return m_SablonRecord;
            }
            set
            {
                m_SablonRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SablonRecord"));
                }
            }
        }
        /// <summary>
        /// Each call appends to m_Sablonok without clearing it: first a placeholder with id 0 and
        /// empty subject and text, then every template from the database. It then sets SablonKod to
        /// skod and always returns true; SablonRecord is resolved only later, in
        /// sablonCombo_SelectionChanged.
        /// </summary>
        public bool SablonComboTolt(int skod = 0)
        {
            EmailSablon ures = new EmailSablon { sablon_id = 0, sablon_megnev = "Nem választ az előre megadott sablonok közül", sablon_szoveg = string.Empty, sablon_targy = string.Empty };
            m_Sablonok.Add(new EditableEmailSablonRecord(dbclient,ures));

            List<EmailSablon> all = dbclient.GetAllEmailSablon(); ;
            foreach (EmailSablon s in all)
            {
                m_Sablonok.Add(new EditableEmailSablonRecord(dbclient, s));
            }
            SablonKod = skod;
            return true;
        }

        public bool DolgozonakKuldheto
        {
            get { return m_DolgozonakKuldheto; }
            set
            {
                m_DolgozonakKuldheto = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozonakKuldheto"));
            }
        }

        public List<int> KijDolgok
        {
            get { return m_KijDolgok; }
            set { m_KijDolgok = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KijDolgok"));
            }
        }
        public List<int> KijeloltCimzettek
        {
            get { return m_KijeloltCimzettek; }
            set { m_KijeloltCimzettek = value; 
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KijeloltCimzettek"));
            }
        }
        public List<EditableEmailCimzettRecord> CimzettekKuldeshez
        {
            get { return m_CimzettekKuldeshez; }
            set
            {
                m_CimzettekKuldeshez = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CimzettekKuldeshez"));
            }
        }
        /// <summary>
        /// Changing the mode empties the collected recipients in place, so records gathered for one
        /// mode are never sent in the other; EgyebCimzett is re-announced because it is derived
        /// from this value.
        /// </summary>
        public short KivalTipusSzures
        {
            get { return m_KivalTipusSzures; }
            set
            {
                if (m_KivalTipusSzures != value)
                    m_CimzettekKuldeshez.Clear();
                m_KivalTipusSzures = value;
                if (PropertyChanged != null) 
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("KivalTipusSzures"));
                        PropertyChanged(this, new PropertyChangedEventArgs("EgyebCimzett"));
                    }
            }
        }
        public bool EgyebCimzett
        {
            get
            {
                return (m_KivalTipusSzures == 1);
            }
        }
        /// <summary>
        /// Static, so every instance of the window shares the same two mode entries.
        /// </summary>
        public static ObservableCollection<KodTablaClass> TipusSzuresek
        {
            get
            {
                return m_TipusSzuresek;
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
        public bool Megjelenit
        {
            get 
            {
                return m_Megjelenit;
            }
            set
            {
                if (m_Megjelenit == value)
                    return;
                m_Megjelenit = value;
                if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Megjelenit"));
            }
        }
        public bool MegjelenitesKell
        {
            get
            {
                return m_MegjelenitesKell;
            }
            set
            {
                if (m_MegjelenitesKell == value)
                    return;
                m_MegjelenitesKell = value;
                if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("MegjelenitesKell"));
            }
        }
        #endregion
        #region buttons events
        /// <summary>
        /// Mode 1 only requires at least one collected recipient. Mode 0 first loads the KijDolgok
        /// employees as selected records if nothing was collected. It then checks each selected
        /// record, and the first failure shows a message and stops the loop. Any other mode value
        /// passes straight through.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {

            bool mehet = true;
            if(m_KivalTipusSzures == 1)
            {
                if(m_CimzettekKuldeshez.Count() == 0)
                {
                    MessageBox.Show("Nincs kijelöve egyetlen címzett sem!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    mehet = false;
                }
            }
            else if (m_KivalTipusSzures == 0)
            {
                if (m_CimzettekKuldeshez.Count() == 0)
                {
                    // Records loaded here stay in CimzettekKuldeshez even if a later check fails,
                    // so the next OK does not load them again.
                    List<EmailCimzettAdat> Dolgozok = dbclient.GetKijeloltDolgozokForEmail(m_KijDolgok);
                    foreach (var dolg in Dolgozok)
                    {
                        EditableEmailCimzettRecord curDolg = new EditableEmailCimzettRecord(dbclient, dolg);
                        curDolg.Kijelolt = true;
                        m_CimzettekKuldeshez.Add(curDolg);
                    }
                }
                foreach (EditableEmailCimzettRecord c in m_CimzettekKuldeshez)
                {
                    if (c.Kijelolt)
                    {
                        if (!c.KellEmail)
                        {
                            MessageBox.Show(c.CimzettNev + Environment.NewLine +  "Nincs engedélyezve az email küldés!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            mehet = false;
                            break;
                        }

                        if (string.IsNullOrEmpty(c.CimzettEmail))
                        {
                            MessageBox.Show(c.CimzettNev + Environment.NewLine + "Nincs kitöltve a címzett email címe!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            mehet = false;
                            break;
                        }
                        // When attached files are encrypted (CsatoltFajlKodolt == 1), each
                        // selected recipient must already have a CimzettKod.
                        if (smtp.CsatoltFajlKodolt == 1)
                        {
                            if (string.IsNullOrEmpty(c.CimzettKod))
                            {
                                MessageBox.Show(c.CimzettNev + Environment.NewLine + "Még nem generálta a címzett jelszavát!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                mehet = false;
                                break;
                            }
                        }
                    }
                }
            }

            if (mehet)
            {
                DialogResult = true;
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        #region IDataErrorInfo Members

        /// <summary>
        /// IDataErrorInfo indexer used by bindings; IsValid(string) returns null for every name, so
        /// no property reports an error from here.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("Megjelenit"));
        }
        private string IsValid(string propertyName)
        {
            // Return the error message if any, else return null
            string result = null;

            switch (propertyName)
            {
                case "Megjelenit":
                    break;
                default:
                    break;
            }

            return result;
        }

        public string Error
        {
            get { return null; }
        }

        #endregion

        private static ObservableCollection<KodTablaClass> m_TipusSzuresek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass{Kod = 1, Nev = "Listák küldése egyéb email címzetteknek egyben"},
            new KodTablaClass{Kod = 0, Nev = "Listák küldése közvetlenül a dolgozóknak"}
        };

        /// <summary>
        /// Opens the selector in mode 1 with the current ids preselected; the dialog is modal, so
        /// Ebeall_Closed has already run when ShowDialog returns.
        /// </summary>
        private void KijelButton_Click(object sender, RoutedEventArgs e)
        {
            EmailBeallitasPopup Ebeall = new EmailBeallitasPopup(dbclient, 1, KijeloltCimzettek);
            Ebeall.Owner = Window.GetWindow(this);
            Ebeall.WindowTitle = "Email címzettek kiválasztása";
            Ebeall.Closed += new EventHandler(Ebeall_Closed);
            Ebeall.ShowDialog();
        }

        /// <summary>
        /// Closed fires however the popup ends, so the selection is always replaced with the
        /// records the popup marks as Kijelolt.
        /// </summary>
        void Ebeall_Closed(object sender, EventArgs e)
        {
            EmailBeallitasPopup ebpopup = sender as EmailBeallitasPopup;
            if (ebpopup != null)
            {
                // Both lists are cleared and refilled together, so KijeloltCimzettek holds exactly
                // the ids of the records in CimzettekKuldeshez.
                KijeloltCimzettek.Clear();
                CimzettekKuldeshez.Clear();
                foreach (EditableEmailCimzettRecord curRec in ebpopup.CimzettRecords)
                {
                    if (curRec.Kijelolt)
                    {
                        KijeloltCimzettek.Add(curRec.CimzettId);
                        CimzettekKuldeshez.Add(curRec);
                    }
                }
            }
        }

        private void DolgEmailkarbButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens employee email maintenance in mode 0 for KijDolgok and passes on whether rows
            // may be selected there.
            EmailBeallitasPopup Ebeall = new EmailBeallitasPopup(dbclient, 0, m_KijDolgok);
            Ebeall.Owner = Window.GetWindow(this);
            Ebeall.WindowTitle = "Dolgozók email címének karbantartása";
            Ebeall.Kivalaszthat = m_Kivalaszthat;
            Ebeall.Closed += new EventHandler(Ebeall_Closed1);
            Ebeall.ShowDialog();
        }

        void Ebeall_Closed1(object sender, EventArgs e)
        {
            EmailBeallitasPopup ebpopup = sender as EmailBeallitasPopup;
            if (ebpopup != null)
            {
                // Only the recipient records are rebuilt; KijDolgok keeps the ids it had before.
                CimzettekKuldeshez.Clear();
                foreach (EditableEmailCimzettRecord curRec in ebpopup.CimzettRecords)
                {
                    if (curRec.Kijelolt)
                    {
                        CimzettekKuldeshez.Add(curRec);
                    }
                }
            }
        }

        private void sablonCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Looks up the template whose id equals SablonKod; the result is null if no entry
            // matches, for example before SablonComboTolt has filled the list.
            SablonRecord = Sablonok.Where(s => s.SablonId == SablonKod).FirstOrDefault();
        }
    }

}
