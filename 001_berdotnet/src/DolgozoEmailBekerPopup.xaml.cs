/*
 * Shows a dialog that edits one email recipient's address and whether lists may be emailed to
 * them, then writes the change back onto the matching employee record. The window is its own
 * DataContext, so the XAML binds straight to CimzettRecord, WindowTitle and Tarolhat. The record
 * is put into edit mode in the constructor. It is committed with EndEdit only after a successful
 * database update, and rolled back with CancelEdit on Cancel or on any close without a
 * DialogResult. Binding validation errors are counted to drive Tarolhat, which also gates the
 * Alt+T shortcut for saving.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace berdotnet
{
    public partial class DolgozoEmailBekerPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Number of binding validation errors currently active in the window; Validation_Error
        /// keeps it up to date and Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private EditableEmailCimzettRecord m_CimzettRecord;

        /// <summary>
        /// Data provider given to the constructor and used on save to read the employee and to
        /// write the update.
        /// </summary>
        private berdataprovider dbclient = null;

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region ctor
        /// <summary>
        /// cimzettrec must not be null, because BeginEdit is called on it straight away.
        /// </summary>
        public DolgozoEmailBekerPopup(berdataprovider DBClient, EditableEmailCimzettRecord cimzettrec)
        {
            InitializeComponent();

            DataContext = this;

            dbclient = DBClient;
            CimzettRecord = cimzettrec;
            // Editing starts before any binding can write to the record, so CancelEdit can restore
            // the values from before the dialog opened.
            CimzettRecord.BeginEdit();
            // A null DialogResult at closing means neither button set a result, for example when
            // the title bar close is used, so the edits are rolled back; both buttons set
            // DialogResult first, so this handler does nothing after them.
            this.Closing += (s, e) => { if (this.DialogResult == null) CimzettRecord.CancelEdit(); };
        }
        #endregion
        #region class prop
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
        public EditableEmailCimzettRecord CimzettRecord
        {
            get
            {
                return m_CimzettRecord;
            }
            set
            {
                m_CimzettRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CimzettRecord"));
            }
        }

        #endregion
        #region buttons events
        /// <summary>
        /// Saving reads the stored employee whose key is CimzettId, updates the email-list flag in
        /// its XML extra data, and sends a full Update with only dolg_egyeb and email changed.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (CimzettRecord.IsValid())
            {
                string Uzenet = string.Empty;
                Dolgozo dolg = dbclient.GetDolgozo(CimzettRecord.CimzettId);
                // dolg_egyeb holds XML that is parsed into an object so that one flag can be
                // changed and serialized back below.
                dolgegyebtipus curDolgEgyed = dbclient.DolgEgyedAdatXmlbol(dolg.dolg_egyeb);
                // KellEmail is stored as 1 (true) or 0 (false).
                curDolgEgyed.ListakMailben = (CimzettRecord.KellEmail) ? (short)1 : (short)0;
                // A new Dolgozo carrying the loaded values is built, so the Update call resends
                // every other field unchanged.
                Dolgozo modDolg = new Dolgozo
                {
                    dolg_kod = dolg.dolg_kod,
                    torzsszam = dolg.torzsszam,
                    dolg_kezddat = dolg.dolg_kezddat,
                    adoszam = dolg.adoszam,
                    tajszam = dolg.tajszam,
                    titulus = dolg.titulus,
                    vezeteknev = dolg.vezeteknev,
                    utonev1 = dolg.utonev1,
                    utonev2 = dolg.utonev2,
                    szvezeteknev = dolg.szvezeteknev,
                    szutonev1 = dolg.szutonev1,
                    szutonev2 = dolg.szutonev2,
                    avezeteknev = dolg.avezeteknev,
                    autonev1 = dolg.autonev1,
                    autonev2 = dolg.autonev2,
                    szulorszag = dolg.szulorszag,
                    szulhely = dolg.szulhely,
                    szuldat = dolg.szuldat,
                    neme = dolg.neme,
                    szemelyiszam = dolg.szemelyiszam,
                    nytorzsszam = dolg.nytorzsszam,
                    iskkod = dolg.iskkod,
                    nevnap = dolg.nevnap,
                    ekhos = dolg.ekhos,
                    lakcim = dolg.lakcim,
                    ideigleneslakcim = dolg.ideigleneslakcim,
                    csaladiallapot = dolg.csaladiallapot,
                    allampolg = dolg.allampolg,
                    szemigszam = dolg.szemigszam,
                    utlevel = dolg.utlevel,
                    bankszam = dolg.bankszam,
                    kedvezmenyezett = dolg.kedvezmenyezett,
                    evesnyug = dolg.evesnyug,
                    nyugjkezd = dolg.nyugjkezd,
                    telefon = dolg.telefon,
                    email = dolg.email,
                    dolg_tovabbi = dolg.dolg_tovabbi,
                    dolg_ucsop = dolg.dolg_ucsop,
                    dolg_tipus = dolg.dolg_tipus,
                    nemtermadat = dolg.nemtermadat,
                    dolg_egyeb = dolg.dolg_egyeb
                };
                modDolg.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(curDolgEgyed);
                modDolg.email = CimzettRecord.CimzettEmail;

                // On failure, Uzenet is filled by the provider through ref and is shown to the
                // user.
                if (dbclient.DolgozoMuv(modDolg, (int)DbAction.Update, ref Uzenet))
                {
                    // EndEdit comes before DialogResult, because setting DialogResult closes the
                    // window.
                    CimzettRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    // On failure the record stays in edit mode and the window stays open, so the
                    // user can retry or cancel.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            CimzettRecord.CancelEdit();
            DialogResult = false;
        }
        /// <summary>
        /// Added increments the counter and Removed decrements it; Tarolhat is re-announced each
        /// time so bound controls re-evaluate it.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #endregion

        #region shortCut events
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // In WPF, Alt combinations arrive as Key.System with the real key in SystemKey, which
            // is why SystemKey is switched on.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pressing the left mouse button anywhere on the window starts dragging the window.
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
