/*
 * Lists email recipients loaded through the data provider in a WPF user control. Users can add,
 * edit or delete recipients through a popup, generate a code for a recipient and email that code
 * using the SMTP settings read at construction. The control is its own DataContext, so its
 * bindings read CimzettRecords, VanCimzett, VanJelszo and CsatoltFajlKodolt. m_Cimzetts is the
 * backing collection and CimzettRecords is its default collection view. The edit, delete, generate
 * and send handlers all act on the view's current item. After an add or a delete the collection is
 * changed in place and PropertyChanged is raised by hand, with no reload from the database.
 */
using BerKifejezesKiertekelo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.Entity.Infrastructure;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_emailcimzett.xaml
    /// </summary>
    public partial class wind_emailcimzett : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list of wrapped records. LoadDataToGrid clears and refills it, and the add and
        /// delete handlers change it directly, so the view shows the change without a reload.
        /// </summary>
        private ObservableCollection<EditableEmailCimzettRecord> m_Cimzetts;

        private System.ComponentModel.ICollectionView m_CimzettsView = null;

        private berdataprovider dbclient = null;

        /// <summary>
        /// SMTP settings are read once in the constructor and reused by CsatoltFajlKodolt and by
        /// every send. Later changes to the stored settings are not seen until a new control is
        /// built.
        /// </summary>
        private SmptBeallitas stmp;

        public wind_emailcimzett(berdataprovider DBClient)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;

            m_Cimzetts = new ObservableCollection<EditableEmailCimzettRecord>();

            // Order matters: dbclient must be assigned before this call, and m_Cimzetts must exist
            // before LoadDataToGrid, which starts by clearing it.
            stmp = dbclient.SmtpKiolvasKiolvas();

            LoadDataToGrid(null);
        }

        /// <summary>
        /// Replacing the view can change the row count, so the setter also raises VanCimzett.
        /// </summary>
        public System.ComponentModel.ICollectionView CimzettRecords
        {
            get { return m_CimzettsView; }
            set
            {
                m_CimzettsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("CimzettRecords"));
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("VanCimzett"));
                }
            }
        }

        /// <summary>
        /// Derived from the collection count and not recomputed on its own. The add and delete
        /// handlers raise PropertyChanged for it after changing the collection.
        /// </summary>
        public bool VanCimzett
        {
            get
            {
                if (m_Cimzetts == null) return false;
                else
                    return (m_Cimzetts.Count > 0);
            }
        }

        public bool CsatoltFajlKodolt
        {
            get
            {
                // True only when the stored value is exactly 1. For example, 0 or 2 both give
                // false.
                return stmp.CsatoltFajlKodolt == 1;
            }
        }


        public bool VanJelszo
        {
            get
            {
                if (m_Cimzetts == null) return false;
                else
                {
                    if (m_Cimzetts.Count > 0)
                    {
                        // The result follows the selection: it is true only when the current row's
                        // CimzettKod holds non-whitespace text.
                        if (string.IsNullOrWhiteSpace(((EditableEmailCimzettRecord)CimzettRecords.CurrentItem).CimzettKod))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the wrappers from the database and then chooses the current row. A null aktrec
        /// selects the first row. Otherwise the row with the same CimzettId is selected: if id 5 is
        /// still present after the reload, it becomes current; if it is gone, the first row is
        /// selected instead.
        /// </summary>
        private void LoadDataToGrid(EditableEmailCimzettRecord aktrec)
        {
            m_Cimzetts.Clear();

            List<EmailCimzettek> cimzettlist = dbclient.GetAllEmailCimzettek();


            foreach (EmailCimzettek cimzett in cimzettlist)
            {
                EditableEmailCimzettRecord uj = new EditableEmailCimzettRecord(dbclient, cimzett);
                m_Cimzetts.Add(uj);
            }

            // GetDefaultView returns the shared view for this collection. Assigning it through the
            // property raises the change notifications.
            CimzettRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Cimzetts);

            CimzettRecords.Refresh();

            if (aktrec == null)
                CimzettRecords.MoveCurrentToFirst();
            else
            {
                bool kinn = false;

                foreach (EditableEmailCimzettRecord rec in CimzettRecords)
                {
                    if (rec.CimzettId == aktrec.CimzettId)
                    {
                        CimzettRecords.MoveCurrentTo(rec);
                        kinn = true;
                        break;
                    }
                }
                if (!kinn)
                    CimzettRecords.MoveCurrentToFirst();
            }

        }

        private void UjCimzettButton_Click(object sender, RoutedEventArgs e)
        {
            // The popup is owned by the host window and shown modally. Its Closed handler decides
            // what happens to the list.
            EmailCimzettPopup popup = new EmailCimzettPopup(dbclient, new EditableEmailCimzettRecord(dbclient, 1));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új email címzett";
            // This flag tells CimzettPopup_Closed to append a new row rather than just refresh the
            // view.
            popup.CimzettRecord.UjCimzett = true;
            popup.Closed += new EventHandler(CimzettPopup_Closed);
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The current wrapper itself is passed to the popup, so edits land in the listed
            // object and only a Refresh is needed afterwards.
            EmailCimzettPopup popup = new EmailCimzettPopup(dbclient, (EditableEmailCimzettRecord)m_CimzettsView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Email címzett módosítás";
            popup.CimzettRecord.UjCimzett = false;
            popup.Closed += new EventHandler(CimzettPopup_Closed);
            popup.ShowDialog();
        }

        private void CimzettPopup_Closed(object sender, EventArgs e)
        {
            EmailCimzettPopup popup = sender as EmailCimzettPopup;
            if (popup != null)
            {
                // Detaching the handler means it runs once per popup.
                popup.Closed -= CimzettPopup_Closed;
                // A null or false DialogResult means the dialog was cancelled, and the list is
                // left untouched.
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.CimzettRecord.UjCimzett)
                    {
                        // A fresh wrapper is built around the popup's underlying record rather
                        // than reusing the popup's wrapper. It is then added and made current.
                        EditableEmailCimzettRecord uj = new EditableEmailCimzettRecord(dbclient, popup.CimzettRecord.EmailCimzettekRecord);
                        m_Cimzetts.Add(uj);
                        CimzettRecords.MoveCurrentTo(uj);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("CimzettRecords"));
                            PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("VanCimzett"));
                        }
                    }
                    else
                    {
                        CimzettRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableEmailCimzettRecord cimzett = (EditableEmailCimzettRecord)m_CimzettsView.CurrentItem;
                string hiba = string.Empty;
                // The record is passed with operation 2. On failure, hiba carries the message and
                // the row stays in the list.
                if (!dbclient.EmailCimzettekMuv(cimzett.EmailCimzettekRecord, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The row is removed from the list only after the database call succeeds, so
                    // list and database stay in step.
                    m_Cimzetts.Remove(cimzett);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("CimzettRecords"));
                        PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("VanCimzett"));
                    }
                }
            }
        }


        /// <summary>
        /// Every notification in this control is raised through this event, each time after a null
        /// check.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        private void GeneralButton_Click(object sender, RoutedEventArgs e)
        {
            EditableEmailCimzettRecord cimzett = (EditableEmailCimzettRecord)m_CimzettsView.CurrentItem;

            bool gendir = true;

            // An existing code is replaced only after the user confirms, because mails sent
            // earlier were tied to the old code.
            if (!string.IsNullOrWhiteSpace(cimzett.CimzettKod))
            {
                string kerdes = "Ennek a címzettnek már generált korábban kódot.";
                kerdes += Environment.NewLine + "Amennyiben újra generálja, a továbbiakban kiküldött listákat csak ezzel az új kóddal tudja megnyitni, így ismét ki kell küldeni a kódot.";
                kerdes += Environment.NewLine + "Generáljam újra?";
                gendir = (MessageBox.Show(kerdes, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
            }

            if (gendir)
            {
                // The new password is stored Base64-encoded in CimzettKod. KuldButton_Click
                // decodes it back into plain text for the mail body.
                string ujjelszo = Crypto.GeneratePassword(10, 3);

                cimzett.CimzettKod = strproc.Base64Encode(ujjelszo);

                string hiba = string.Empty;
                // Saves the changed record with operation 1. A failure is reported along with the
                // provider's message.
                if (!dbclient.EmailCimzettekMuv(cimzett.EmailCimzettekRecord, 1, ref hiba))
                {
                    MessageBox.Show("Hiba történt a jelszó generálás közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void KuldButton_Click(object sender, RoutedEventArgs e)
        {
            EditableEmailCimzettRecord cimzett = (EditableEmailCimzettRecord)m_CimzettsView.CurrentItem;

            // Both checks return before any mail object is built, so nothing is sent without an
            // address and a generated code.
            if (string.IsNullOrEmpty(cimzett.CimzettEmail))
            {
                MessageBox.Show("Nincs kitöltve a címzett email címe!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (string.IsNullOrEmpty(cimzett.CimzettKod))
            {
                MessageBox.Show("Még nem generálta a címzett jelszavát!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }


            MailKuldo mailkld = new MailKuldo(stmp, cimzett.CimzettEmail);

            Bceg cegadat = dbclient.GetBcegAdatForList();

            mailkld.Targy = "Bérszámfejtéssel kapcsolatos információk";

            // Every occurrence of each placeholder is replaced. For example, the template "Dear
            // $nev" with the name X becomes "Dear X", and $jelszo becomes the decoded code.
            string szoveg = prgvar.JelszoMailSzoveg;
            szoveg = szoveg.Replace("$nev", cimzett.CimzettNev);
            szoveg = szoveg.Replace("$cegnev", cegadat.ceg_nev);
            szoveg = szoveg.Replace("$jelszo", strproc.Base64Decode(cimzett.CimzettKod));
            mailkld.MailSzoveg = szoveg;

            mailkld.CimzettNev = cimzett.CimzettNev;

            string hiba = string.Empty;

            // After a successful send, a log record is written with the current user id, the
            // address, the time, the name and the subject. The success message follows the logging
            // call.
            if (mailkld.Kuld(ref hiba))
            {
                EmailNaplo mailnaplo = new EmailNaplo()
                {
                    kruserid = prgvar.Aktuseradat.kruserid,
                    cimzett_email = cimzett.CimzettEmail,
                    kuldes_ido = DateTime.Now,
                    cimzett_nev = cimzett.CimzettNev,
                    level_targy = mailkld.Targy
                };

                dbclient.EmailNaploMuv(mailnaplo, 0, ref hiba);

                MessageBox.Show("Az email küldés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                // hiba is filled in by Kuld when sending fails.
                MessageBox.Show(hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
