/*
 * Lets the user edit one parameter record in a modal dialog and store it through the data
 * provider. The constructor opens an edit on the record with BeginEdit, and each way out ends it:
 * a successful save calls EndEdit, while the cancel button and any close without a DialogResult
 * call CancelEdit. The formula is edited in a separate KifSzerkWindow, and its result is copied
 * into the record when that window closes. A counter fed by binding validation errors drives
 * Tarolhat, which gates the Alt+T shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for FeladParamModiPopup.xaml
    /// </summary>
    public partial class FeladParamModiPopup : Window, INotifyPropertyChanged
    {
        private EditableFeladParamRecord m_FeladParamRecord;

        private String m_WindowTitle = "";
        private Int32 m_ErrorCount = 0;

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public FeladParamModiPopup(berdataprovider DBClient, EditableFeladParamRecord feladparrec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            FeladParamRecord = feladparrec;
            FeladParamRecord.BeginEdit();
            // DialogResult is still null only when the window closes without going through the two
            // buttons, which set it to true or false first. This way the edit is not cancelled
            // after EndEdit or cancelled twice.
            this.Closing += (s, e) => { if (this.DialogResult == null) FeladParamRecord.CancelEdit(); };
        }

        public String WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public Boolean Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        public EditableFeladParamRecord FeladParamRecord
        {
            get
            {
                return m_FeladParamRecord;
            }
            set
            {
                m_FeladParamRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FeladParamRecord"));
            }
        }

        private void KepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            Szerkesztes();
        }

        private void Szerkesztes()
        {
            String keplet = m_FeladParamRecord.Keplet;
            String windowtitle = m_FeladParamRecord.Megnevezes + " képlete";
            // The editor receives the current formula and the record's KifKiert and Ev, with
            // Alkkar and Jogcimkod cleared, and ShowDialog blocks until it closes.
            KifSzerkWindow kifwind = new KifSzerkWindow(dbclient, keplet, m_FeladParamRecord.KifKiert);
            kifwind.Owner = this;
            kifwind.WindowTitle = "Kifejezés szerkesztő - " + windowtitle;
            kifwind.Alkkar = String.Empty;
            kifwind.Jogcimkod = String.Empty;
            kifwind.SzamfejtPar = true;
            kifwind.Ev = m_FeladParamRecord.Ev;
            kifwind.Closed += kifwind_Closed;
            kifwind.ShowDialog();
        }

        private void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow kifwind = sender as KifSzerkWindow;
            if (kifwind != null)
            {
                // A new editor is created for each edit, so the handler is detached from the
                // closed one.
                kifwind.Closed -= kifwind_Closed;
                // Only an explicit true result copies Kifejezes into Keplet; false or null leaves
                // the formula unchanged.
                if (kifwind.DialogResult.HasValue && kifwind.DialogResult.Value)
                {
                    FeladParamRecord.Keplet = kifwind.Kifejezes;
                }
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (FeladParamRecord.IsValid())
            {
                String sische = String.Empty;

                // A new record gets its code from the provider before the save. If the save then
                // fails, that code stays on the record, and a retry requests another one because
                // UjFeladParam is still set.
                if (FeladParamRecord.UjFeladParam)
                    FeladParamRecord.FeladParamKod = dbclient.UjFeladParamKod(m_FeladParamRecord.Ev, m_FeladParamRecord.FeladParamTipusKod, prgvar.IsMinovels);

                // The operation kind follows UjFeladParam, and sische receives the provider's
                // error text for the message below.
                if (dbclient.FeladParamMuv(FeladParamRecord.Record, FeladParamRecord.UjFeladParam ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sische))
                {
                    FeladParamRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    // The window stays open with the edit still active, so the user can correct
                    // the data and try again.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + sische, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            FeladParamRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the letter in SystemKey rather than Key. The exact
            // comparison means Alt combined with Ctrl or Shift does not match.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T: // Tárolás
                        // The shortcut obeys the same Tarolhat check, so a form with validation
                        // errors cannot be stored from the keyboard.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => DragMove();
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each reported error increments the counter and its removal decrements it. For
            // example, two invalid fields give 2; fixing one gives 1, and Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

    }
}
