/*
 * Edits one EU master-data record in a modal dialog that is its own binding source. The
 * constructor starts an edit on the passed record, and each way out ends it: a successful store
 * calls EndEdit, the cancel button calls CancelEdit, and any other close leaves DialogResult null,
 * which the Closing handler turns into CancelEdit. Binding validation errors are counted so that
 * Tarolhat can gate the Alt+T shortcut. Comparing prgvar.Aktidoszak_id with prgvar.EUValtEv picks
 * between the old-key and new-key record shapes and provider calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for EUTorzsPopup.xaml
    /// </summary>
    public partial class EUTorzsPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Count of validation errors currently reported; Validation_Error adds one per Added event
        /// and removes one otherwise, and Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private EditableEUTorzsRecord m_EUTorzsRecord;
        private berdataprovider dbclient = null;

        public EUTorzsPopup(berdataprovider DBClient, EditableEUTorzsRecord trec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            this.EUTorzsRecord = trec;
            this.EUTorzsRecord.BeginEdit();
            // Both buttons set DialogResult before closing, so only a close without them, such as
            // the title bar button, cancels here; CancelEdit is not called twice after Megsem.
            this.Closing += (s, e) => { if (this.DialogResult == null) this.EUTorzsRecord.CancelEdit(); };
        }

        // Implement INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }

        /// <summary>
        /// Evaluated on every read and never announced through PropertyChanged; it is true exactly
        /// when TarolButton_Click takes the old-key EUTorz branch.
        /// </summary>
        public bool KellAzonosito
        {
            get { return prgvar.Aktidoszak_id < prgvar.EUValtEv; }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableEUTorzsRecord EUTorzsRecord
        {
            get { return m_EUTorzsRecord; }
            set
            {
                m_EUTorzsRecord = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EUTorzsRecord"));
                }
            }
        }

        /// <summary>
        /// Nothing is sent unless IsValid passes; Rogzites goes to the provider for a new record
        /// (UjEUTorzs) and Modositas otherwise. On failure the provider's ret_msg is shown and the
        /// window stays open with the edit still pending.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.EUTorzsRecord.IsValid())
            {
                string ret_msg = string.Empty;
                bool tarolt_e;
                // régi vagy új kulcsú EU törzsbe tárolom az adatot
                if (prgvar.Aktidoszak_id < prgvar.EUValtEv)
                {
                    EUTorz ujrec = new EUTorz() { eu_azon = this.EUTorzsRecord.EUAzon, eu_nev = this.EUTorzsRecord.EUNev };
                    tarolt_e = dbclient.EUTorzsMuv(ujrec, (short)(this.EUTorzsRecord.UjEUTorzs ? MuvType.Rogzites : MuvType.Modositas), ref ret_msg);
                }
                else
                {
                    // After UjEUTorzsMuv returns, ujrec.ujeu_azon is copied back before the
                    // success check, so any value the call writes there reaches the edited record.
                    UJEUTorz ujrec = new UJEUTorz() { ujeu_azon = this.EUTorzsRecord.UJEUAzon, eu_nev = this.EUTorzsRecord.EUNev };
                    tarolt_e = dbclient.UjEUTorzsMuv(ujrec, (short)(this.EUTorzsRecord.UjEUTorzs ? MuvType.Rogzites : MuvType.Modositas), ref ret_msg);
                    // vigyük vissza az uj azonosítót
                    this.EUTorzsRecord.UJEUAzon = ujrec.ujeu_azon;
                }
                
                if (tarolt_e)
                {
                    // EndEdit comes first; setting true then closes a dialog shown with
                    // ShowDialog, and the Closing handler skips CancelEdit because DialogResult is
                    // no longer null.
                    this.EUTorzsRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + ret_msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.EUTorzsRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Example: two fields report errors (count 2) and one is corrected (Removed, count 1), so
        /// Tarolhat stays false until the second clears.
        /// </summary>
        void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                m_ErrorCount++;
            }
            else
            {
                m_ErrorCount--;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
        }

        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The comparison is exact, so Alt must be the only modifier; with Alt held, WPF
            // reports the letter in SystemKey.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:   // tárolás
                        // Raises the button's own Click event, so the shortcut goes through
                        // TarolButton_Click and its IsValid check; it does nothing while errors
                        // are counted.
                        if (this.Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Calling MouseDown/MouseUp event handlers inside results in invalid argument exception
            // as there is a presentation source mismatch between self and this window. So to fix that issue, we have
            // to subscribe self event handler on Load event to ensure proper dispatcher thread is selected.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }
    }
}
