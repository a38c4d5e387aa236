/*
 * Hosts a modal dialog that adds or changes one day's deviation from the statutory working-time
 * calendar. The record is put into edit mode when the dialog opens. It is rolled back on Mégsem or
 * on any close that leaves DialogResult null. Storing first asks the data provider which payroll
 * calculation headers (Szfej) the change affects and, if there are any, asks the user to confirm
 * with their dates listed. A confirmed store writes the deviation and then marks and saves each
 * affected header. Only when every step succeeds is the edit committed and the dialog closed with
 * true.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupNaptarElter.xaml
    /// </summary>
    public partial class PopupNaptarElter : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableNaptarRecord m_NapRecord;
        /// <summary>
        /// Day type at open, so an existing day is written only when its type actually changed.
        /// </summary>
        private short m_EredetiTipus;
        /// <summary>
        /// True when the dialog creates a deviation for a date, false when it alters an existing
        /// one.
        /// </summary>
        private bool m_ujnap;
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
        public bool UjNap
        {
            get { return m_ujnap; }
            set
            {
                m_ujnap = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("UjNap"));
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

        public static ObservableCollection<KodTablaClass> NapTipusok { get { return prgvar.NapTipusok; } }


        public event PropertyChangedEventHandler PropertyChanged;

        public PopupNaptarElter(berdataprovider DBClient, EditableNaptarRecord naptarrec,bool ujnap)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            NapRecord = naptarrec;
            UjNap = ujnap;
            m_EredetiTipus = naptarrec.NapTipus;
            NapRecord.BeginEdit();
            // Closing the window other than through the buttons leaves DialogResult null, so the
            // edit is rolled back and the caller's record keeps its earlier values.
            this.Closing += (s, e) => { if (this.DialogResult == null) NapRecord.CancelEdit(); };
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            List<Szfej> szfejList = dbclient.VanSzfejNaptarElterhez(NapRecord.Record);

            bool kerdes = true;
            // Distinct keeps each calculation date once, so several headers from the same date
            // list that date a single time.
            IEnumerable<DateTime> datumk = szfejList.Select(sz=>sz.fej_datum).ToList().Distinct();

            if (szfejList != null && szfejList.Count != 0)
            {
                string s = string.Empty;

                foreach (DateTime datum in datumk)
                {
                    if (s != string.Empty)
                        s += ",";
                    // Dates are joined with commas in yyyy.MM.dd form for the confirmation text.
                    s += datum.ToString("yyyy.MM.dd");
                }
                // Choosing Cancel makes kerdes false, so the method ends with nothing written and
                // the dialog still open.
                kerdes = MessageBox.Show("A Törvényes munkaidőnaptártól való eltérés adatok módosítása befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine + s + Environment.NewLine + "Amennyiben módosítja a munkaidőnaptártól eltérés adatokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés",MessageBoxButton.OKCancel,MessageBoxImage.Question)==MessageBoxResult.OK;
            }

            if (kerdes)
            {
                bool hiba = false;
                string mu_azon = string.Empty;
                if (!m_ujnap)
                {
                    // If an existing day's type did not change, no deviation is written, but the
                    // header step below still runs.
                    if (m_NapRecord.NapTipus != m_EredetiTipus)
                    {
                        if (!dbclient.NaptarElterMuv(new NaptarElter() { datum = m_NapRecord.Record.datum, naptipus = m_NapRecord.Record.naptipus }, 1, ref mu_azon))
                        {
                            hiba = true;
                        }
                    }
                }
                else
                {
                    // A new deviation may not repeat a date that is already stored. The method
                    // returns early with the dialog open and the edit still pending.
                    if (dbclient.NaptarElterExists(m_NapRecord.Datum))
                    {
                        MessageBox.Show(this, "Ilyen dátummal már van naptár eltérés rögzítve!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // Operation code 0 is used here, where the existing-day branch uses 1.
                    if (!dbclient.NaptarElterMuv(new NaptarElter() { datum = m_NapRecord.Record.datum, naptipus = m_NapRecord.Record.naptipus }, 0, ref mu_azon))
                    {
                        hiba = true;
                    }
                }
                if (!hiba)
                {
                    if (szfejList != null && szfejList.Count != 0)
                    {
                        foreach (Szfej szf in szfejList)
                        {
                            // Each affected header gets fej_hibasszamfejt set to 9 and is saved
                            // with operation 1. The loop stops at the first save that fails.
                            szf.fej_hibasszamfejt = 9;
                            if (!dbclient.SzfejMuv(szf, 1, ref mu_azon))
                            {
                                hiba = true;
                                break;
                            }
                        }
                    }
                }

                if (hiba)
                {
                    // mu_azon holds whatever the last failing provider call put into it.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + mu_azon, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // A header save that fails after the deviation was written skips this line, so
                    // the deviation stays stored while the dialog remains open in edit mode.
                    NapRecord.EndEdit();
                    DialogResult = true;
                }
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
                        // Alt+T runs the same confirmation and save path as clicking Tárol.
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    
                }
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

    }
}
