/*
 * Collects report options in a modal window bound to itself: report kind, year and month, whether
 * to limit the report to flagged businesses, and a zero-value flag. ListaFajta and KijeloltVall
 * also raise notices for the derived KellIdoszak and KellVallKival, so dependent controls update.
 * The flags live in the collection handed in, which the selection sub-dialog also receives. The OK
 * handler refuses to close while a limited report has nothing flagged, and the chosen values
 * remain readable on the properties after the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows;

namespace berdotnet
{
    public partial class KataListaPopup : Window, INotifyPropertyChanged
    {
        private String m_WindowTitle = "";
        /// <summary>
        /// These are static code tables shared by every instance. Their Kod values 0 and 1 match
        /// the values that KijeloltVall and ListaFajta are compared against.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_VallalkozoSzuresek = new ObservableCollection<KodTablaClass>{
                new KodTablaClass(){Kod = (short)0,Nev="Összes vállalkozó"},
                new KodTablaClass(){Kod=(short)1,Nev="Kijelölt vállalkozók"}
            };
        private static ObservableCollection<KodTablaClass> m_ListaFajtak = new ObservableCollection<KodTablaClass>{
                new KodTablaClass(){Kod = (short)0,Nev="Összesített"},
                new KodTablaClass(){Kod=(short)1,Nev="Vállalkozónként"}
            };
        private short m_ListaFajta;
        private short m_Ev;
        private short m_Honap;

        /// <summary>
        /// 0 means no limit. Only 1 turns on KellVallKival and the selection check in
        /// TarolButton_Click.
        /// </summary>
        private short m_KijeloltVall = 0;

        /// <summary>
        /// This field is kept as 0 or 1 and exposed through the bool NullaIsKell.
        /// </summary>
        private short m_NullaIsKell = 0;

        private System.Collections.Generic.List<string> m_ListazandoAdoazonok = new List<string>();

        private ObservableCollection<EditableKATAVallRecord> m_KATAValls;

        berdataprovider dbclient = null;

        public KataListaPopup(berdataprovider DBClient,ObservableCollection<EditableKATAVallRecord> katavalls)
        {
            InitializeComponent();

            // The period defaults to the current year and month.
            m_Ev = Convert.ToInt16(DateTime.Today.Year);
            m_Honap = Convert.ToInt16(DateTime.Today.Month);

            DataContext = this;
            dbclient = DBClient;
            m_KATAValls = katavalls;
        }

        public static ObservableCollection<KodTablaClass> VallalkozoSzuresek { get { return m_VallalkozoSzuresek; } }

        public static ObservableCollection<KodTablaClass> ListaFajtak { get { return m_ListaFajtak; } }

        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public ObservableCollection<EditableKATAVallRecord> KATAValls
        {
            get { return m_KATAValls; }
        }

        public System.Collections.Generic.List<idoszakwidthparams> Idoszakok { get { return prgvar.idoszakok; } }
        public static ObservableCollection<KodTablaClass> Honapok { get { return prgvar.Honapok; } }

        /// <summary>
        /// The month selection applies only to the summary report (0); the per-business report
        /// takes the whole chosen year.
        /// </summary>
        public bool KellIdoszak { get { 
                return this.m_ListaFajta == 0;
            } 
        }

        public bool KellVallKival { get { return this.m_KijeloltVall == 1; } }

        public short ListaFajta { get { return m_ListaFajta; }
            set
            {
                m_ListaFajta = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ListaFajta"));
                    // KellIdoszak is derived from m_ListaFajta, so its notice must be raised here
                    // too. Setting ListaFajta to 1 makes KellIdoszak false.
                    PropertyChanged(this, new PropertyChangedEventArgs("KellIdoszak"));
                }
            }
        }

        public short Ev { get { return m_Ev; }
            set
            {
                m_Ev = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
            }
        }

        public short Honap { get { return m_Honap; }
            set
            {
                m_Honap = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Honap"));
            }
        }

        public short KijeloltVall
        {
            get { return m_KijeloltVall; }
            set
            {
                m_KijeloltVall = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KijeloltVall"));
                    // KellVallKival is derived from m_KijeloltVall, so it is notified alongside;
                    // setting 1 makes it true.
                    PropertyChanged(this, new PropertyChangedEventArgs("KellVallKival"));
                }
            }
        }

        public bool NullaIsKell
        {
            get { return m_NullaIsKell == 1; }
            set 
            {
                // This returns early when the stored 0/1 already matches the bool, so an unchanged
                // value raises no notice. The other setters raise a notice on every assignment.
                if ((m_NullaIsKell == 1 && value) || (m_NullaIsKell == 0 && !value) ) return;

                m_NullaIsKell = value ? (short)1 : (short)0;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("NullaIsKell"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // With the limited filter (1), at least one record must have VallKijelolt set. For
            // example, three records with none flagged count 0, so the message shows and the
            // window stays open. With filter 0 the flags are not checked.
            if (this.KijeloltVall == 1 && KATAValls.Where(k => k.VallKijelolt).Select(k=> k.VallId).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen vállalkozás sem kijelölve a listázáshoz.","Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            this.DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window can be dragged by pressing the left button anywhere on it.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // This window's own collection is passed to KataKijelPopup, and ShowDialog's result is
            // not used. TarolButton_Click later reads VallKijelolt from that same collection.
            var kiegypopup = new KataKijelPopup(m_KATAValls);
            kiegypopup.WindowTitle = "Vállalkozások kijelölése";
            kiegypopup.ShowDialog();
        }

    }
}
