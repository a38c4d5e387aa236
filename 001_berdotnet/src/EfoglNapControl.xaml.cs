/*
 * Shows one simplified-employment day and handles three actions on it: deleting it, undoing a
 * logical deletion, and entering foreign minimum-wage hours. The control binds to itself, so its
 * XAML reads NapRecord and RogzitEUOrat directly. Every button handler works on the record in
 * m_NapRecord through the berdataprovider passed to the constructor, so NapRecord must be set
 * before any button is clicked. Each successful database change is followed by SzfejSetHibas for
 * the same employee assignment and start date. The record's flags and amounts are then changed in
 * memory to match.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


using navonline;

using KifejezesKiertekeloLib;
using System.ComponentModel.Design;
using System.Security.Policy;

namespace berdotnet
{
    public partial class EfoglNapControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Day record the buttons act on; its Record supplies the keys (dolg_alk_id, ef_tol,
        /// ef_azon) sent to the data provider.
        /// </summary>
        private EditableEfoglalkRecord m_NapRecord;

        /// <summary>
        /// Setting DataContext to the control itself makes bindings resolve against NapRecord and
        /// RogzitEUOrat; DBClient is kept for every later database call.
        /// </summary>
        public EfoglNapControl(berdataprovider DBClient)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter raises PropertyChanged only when a different record reference arrives, so
        /// assigning the same object again causes no rebinding.
        /// </summary>
        public EditableEfoglalkRecord NapRecord
        {
            get { return m_NapRecord; }
            set {
                if (m_NapRecord == value) return;
                m_NapRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NapRecord"));
                }
            }
        }

        /// <summary>
        /// True only when the company setting RogzitEUOrat equals exactly 1; any other value gives
        /// false. It is read on each access and no PropertyChanged is raised for it, so bindings
        /// see a later change only when they re-read.
        /// </summary>
        public bool RogzitEUOrat
        {
            get { return prgvar.CegAltPar.RogzitEUOrat == 1; }
        }

        /// <summary>
        /// Assigned once in the constructor and used by every handler below, so the control needs a
        /// non-null instance.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Chooses between physical and logical deletion through a chain of prompts; Cancel on the
        /// first prompt changes nothing. With Torolt at 0 and a No to the NAV reporting question,
        /// the row goes through EfoglMuv with 2. A Yes leads to a third question, whose No sets
        /// logical flag 2 and whose Yes sets flag 1. When Torolt is already non-zero, EfoglMuv runs
        /// with no further questions.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Both strings are passed by ref through the provider calls; a non-empty uzenet is
            // added to the success text as the date of an existing payroll calculation, with a
            // request to recalculate.
            string hiba = string.Empty;
            string uzenet = string.Empty;
            if (MessageBox.Show("Biztosan törölni szeretné az egyszerűsített foglalkoztatás napot?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                if (m_NapRecord.Torolt == 0)
                {
                    if (MessageBox.Show("Bejelentette a foglalkoztatást a nav felé, amit most törölni szeretne?", "Kérdés", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        // SzfejSetHibas runs only after EfoglMuv succeeds. If it then fails, its
                        // error is shown, but EfoglNap is still cleared because the EfoglMuv call
                        // has already succeeded.
                        if (dbclient.EfoglMuv(m_NapRecord.Record, 2, ref hiba))
                        {
                            // Every branch in this file calls SzfejSetHibas with the day's
                            // dolg_alk_id, its ef_tol date and the fixed value 5.
                            if (!dbclient.SzfejSetHibas(m_NapRecord.Record.dolg_alk_id, m_NapRecord.Record.ef_tol, 5, ref hiba, ref uzenet))
                            {
                                MessageBox.Show("Hiba történt az adatok törlése közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                // If uzenet comes back empty, the success message is a single
                                // line; otherwise a second line naming uzenet's value is appended.
                                string UzenetAgazatelotorm = string.Empty;
                                if (!string.IsNullOrEmpty(uzenet))
                                {
                                    UzenetAgazatelotorm = Environment.NewLine + "A dolgozónak volt már számfejtése " + uzenet + "dátummal. Kérjük számfejtse újra!";
                                }
                                MessageBox.Show("Az egyszerűsített foglalkoztatás nap törlése sikeresen megtörtént." + UzenetAgazatelotorm, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            m_NapRecord.EfoglNap = false;
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        if (MessageBox.Show("A nap törlése már be lett/lesz jelentve az adott nap 9 óráig?", "Kérdés", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        {
                            // Logical deletion keeps the row and flags it with 2; the same value
                            // is copied into Torolt below, so a later delete click skips the
                            // prompts and takes the EfoglMuv branch.
                            if (dbclient.EfoglLogikaiTorolAllit(m_NapRecord.Record.ef_azon, 2, ref hiba))
                            {
                                if (!dbclient.SzfejSetHibas(m_NapRecord.Record.dolg_alk_id, m_NapRecord.Record.ef_tol, 5, ref hiba, ref uzenet))
                                {
                                    MessageBox.Show("Hiba történt az adatok bejelentés utáni törlése közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                else
                                {
                                    string UzenetAgazatelotorm = string.Empty;
                                    if (!string.IsNullOrEmpty(uzenet))
                                    {
                                        UzenetAgazatelotorm = Environment.NewLine + "A dolgozónak volt már számfejtése " + uzenet + "dátummal. Kérjük számfejtse újra!";
                                    }
                                    MessageBox.Show("Az egyszerűsített foglalkoztatás nap bejelentés utáni törlése sikeresen megtörtént." + UzenetAgazatelotorm, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                // new decimal() is 0m, so the amounts are zeroed in memory once
                                // flagging succeeds. This branch leaves Kozteher unchanged; the
                                // flag-1 branch below zeroes it as well.
                                m_NapRecord.Torolt = 2;
                                m_NapRecord.Netto = new decimal();
                                m_NapRecord.Potlek = new decimal();
                                m_NapRecord.NemetBer = new decimal();
                                m_NapRecord.Ora = new decimal();
                            }
                            else
                            {
                                MessageBox.Show("Hiba történt a bejelentés utáni törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        else
                        {
                            // Same flow as the flag-2 branch, but with flag 1, reached when the
                            // user answers Yes to the question about reporting by 9 o'clock.
                            if (dbclient.EfoglLogikaiTorolAllit(m_NapRecord.Record.ef_azon, 1, ref hiba))
                            {
                                if (!dbclient.SzfejSetHibas(m_NapRecord.Record.dolg_alk_id, m_NapRecord.Record.ef_tol, 5, ref hiba, ref uzenet))
                                {
                                    MessageBox.Show("Hiba történt az adatok bejelentés utáni törlése közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                else
                                {
                                    string UzenetAgazatelotorm = string.Empty;
                                    if (!string.IsNullOrEmpty(uzenet))
                                    {
                                        UzenetAgazatelotorm = Environment.NewLine + "A dolgozónak volt már számfejtése " + uzenet + "dátummal. Kérjük számfejtse újra!";
                                    }
                                    MessageBox.Show("Az egyszerűsített foglalkoztatás nap bejelentés utáni törlése sikeresen megtörtént." + UzenetAgazatelotorm, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                m_NapRecord.Torolt = 1;
                                m_NapRecord.Netto = new decimal();
                                m_NapRecord.Kozteher = new decimal();
                                m_NapRecord.Potlek = new decimal();
                                m_NapRecord.NemetBer = new decimal();
                                m_NapRecord.Ora = new decimal();
                            }
                            else
                            {
                                MessageBox.Show("Hiba történt a bejelentés utáni törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
                else
                {
                    // Torolt is non-zero here, as set by a logical deletion above. The row goes
                    // through EfoglMuv, and both EfoglNap and Torolt are reset so the record reads
                    // as neither deleted nor a simplified-employment day.
                    if (dbclient.EfoglMuv(m_NapRecord.Record, 2, ref hiba))
                    {
                        if (!dbclient.SzfejSetHibas(m_NapRecord.Record.dolg_alk_id, m_NapRecord.Record.ef_tol, 5, ref hiba, ref uzenet))
                        {
                            MessageBox.Show("Hiba történt az adatok törlése közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            string UzenetAgazatelotorm = string.Empty;
                            if (!string.IsNullOrEmpty(uzenet))
                            {
                                UzenetAgazatelotorm = Environment.NewLine + "A dolgozónak volt már számfejtése " + uzenet + "dátummal. Kérjük számfejtse újra!";
                            }
                            MessageBox.Show("Az egyszerűsített foglalkoztatás nap törlése sikeresen megtörtént." + UzenetAgazatelotorm, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        m_NapRecord.EfoglNap = false;
                        m_NapRecord.Torolt = 0;
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the hour-entry dialog modally for this day's employee assignment and date, owned
        /// by the window hosting the control; nothing is read back from it afterwards.
        /// </summary>
        private void EUOraButton_Click(object sender, RoutedEventArgs e)
        {
            EUOraBekerPopup szerwin = new EUOraBekerPopup(dbclient, m_NapRecord.Record.dolg_alk_id, m_NapRecord.Datum, true);
            szerwin.WindowTitle = "Külföldi minimál béres órák rögzítése ";
            szerwin.Owner = Window.GetWindow(this);
            szerwin.ShowDialog();
        }

        /// <summary>
        /// Undoes a logical deletion by writing flag 0, then runs the same SzfejSetHibas call.
        /// Torolt is reset in memory once the first call succeeds, even if the second one fails.
        /// </summary>
        private void TorolVisszaButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            string uzenet = string.Empty;
            if (MessageBox.Show("Biztosan vissza szeretné állítani az egyszerűsített foglalkoztatás napot?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                if (dbclient.EfoglLogikaiTorolAllit(m_NapRecord.Record.ef_azon, 0, ref hiba))
                {
                    if (!dbclient.SzfejSetHibas(m_NapRecord.Record.dolg_alk_id, m_NapRecord.Record.ef_tol, 5, ref hiba, ref uzenet))
                    {
                        MessageBox.Show("Hiba történt a bejelentés utáni törlés visszaállítása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        {
                            string UzenetAgazatelotorm = string.Empty;
                            if (!string.IsNullOrEmpty(uzenet))
                            {
                                UzenetAgazatelotorm = Environment.NewLine + "A dolgozónak volt már számfejtése " + uzenet + "dátummal. Kérjük számfejtse újra!";
                            }
                            MessageBox.Show("A bejelentés utáni törlése visszaállítása sikeresen megtörtént." + UzenetAgazatelotorm, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    m_NapRecord.Torolt = 0;
                }
                else
                {
                    MessageBox.Show("Hiba történt a bejelentés utáni törlés visszaállítása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
