/*
 * Edits a single task record in a dialog, either creating tasks for a year from a list of choices
 * or changing an existing task. Both constructors call BeginEdit on the record. A Closing handler
 * cancels the edit whenever the window closes with no DialogResult, so only a successful store
 * keeps the changes. Validation errors reported by the bindings are counted into Tarolhat, which
 * gates the store shortcut.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;
using Window = System.Windows.Window;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for FeladatPopup.xaml
    /// </summary>
    public partial class FeladatPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        int m_Ev;
        int m_ErrorCount = 0;
        private string m_WindowTitle = "";

        berdataprovider dbclient = null;
        private bool m_CsakMegjegyzestModosit = false;
        EditableFeladatRecord m_FeladatRecord;
        short m_Gyakorisag;

        /// <summary>
        /// New-task mode builds an empty record for year ev that offers the given choices.
        /// m_Gyakorisag stays 0, so HonapBeker is false until a frequency is chosen.
        /// </summary>
        public FeladatPopup(berdataprovider DBClient, int ev, ObservableCollection<KodTablaClassSorrenddel> valaszthato)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_Ev = ev;
            FeladatRecord = new EditableFeladatRecord(dbclient);
            FeladatRecord.Feladatok = valaszthato;
            FeladatRecord.Ev = ev;
            FeladatRecord.BeginEdit();
            this.Closing += (s, e) => { if (this.DialogResult == null) FeladatRecord.CancelEdit(); };
        }

        /// <summary>
        /// Edit mode for an existing record sets CsakMegjegyzestModosit and starts Gyakorisag at 1.
        /// </summary>
        public FeladatPopup(berdataprovider DBClient, EditableFeladatRecord feladat)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_Ev = feladat.Ev;
            FeladatRecord = feladat;
            m_CsakMegjegyzestModosit = true;
            m_Gyakorisag = 1;
            FeladatRecord.BeginEdit();
            this.Closing += (s, e) => { if (this.DialogResult == null) FeladatRecord.CancelEdit(); };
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

        public bool CsakMegjegyzestModosit
        {
            get { return m_CsakMegjegyzestModosit; }
            set
            {
                m_CsakMegjegyzestModosit = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CsakMegjegyzestModosit"));
            }
        }

        /// <summary>
        /// True only while no binding reports a validation error.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableFeladatRecord FeladatRecord
        {
            get { return m_FeladatRecord; }
            set
            {
                m_FeladatRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FeladatRecord"));
            }
        }

        public static ObservableCollection<KodTablaClass> Gyakorisagok
        {
            get
            {
                return prgvar.Gyakorisagok;
            }
        }

        /// <summary>
        /// The setter also raises HonapBeker, because that property is derived from this value.
        /// </summary>
        public short Gyakorisag
        {
            get { return m_Gyakorisag; }
            set
            {
                m_Gyakorisag = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Gyakorisag"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HonapBeker"));
                }
            }
        }
        /// <summary>
        /// True only when the frequency is 1.
        /// </summary>
        public bool HonapBeker
        {
            get { return m_Gyakorisag == (short)1; }
        }

        /// <summary>
        /// Edit mode stores the record with FeladatMuv in mode 1; new mode passes the chosen
        /// Gyakorisag to FeladatLetrehoz. On success, setting DialogResult to true closes the
        /// dialog. On failure, the returned message is shown and the window stays open.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibauzenet = string.Empty;

            if (m_CsakMegjegyzestModosit)
            {
                if (dbclient.FeladatMuv(FeladatRecord.Record, 1, ref hibauzenet))
                {
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                if (dbclient.FeladatLetrehoz(FeladatRecord.Record, Gyakorisag, ref hibauzenet))
                {
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// The record is restored before DialogResult is set, so the Closing handler sees a
        /// non-null result and does not cancel a second time.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            FeladatRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Added events raise the count and every other action lowers it, so the count returns to
        /// zero once each error is cleared; Tarolhat is re-raised each time.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)  // csak ha Alt van nyomva
            {
                switch (e.SystemKey)   // az Alt miatt figyelni kell a SystemKey-t
                {
                    case Key.T: // Alt+T
                        // The shortcut respects the same Tarolhat rule as the button before
                        // raising its Click event.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the window be dragged by pressing the left mouse button anywhere on its
            // surface.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }
    }
}
