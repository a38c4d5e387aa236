/*
 * A WPF dialog edits one EditableJogcimMegjegyzesRecord that it binds to itself as DataContext.
 * The constructor calls BeginEdit on the record. The record is rolled back by CancelEdit on the
 * cancel button or when the window is closed without a result, and committed by EndEdit only after
 * a successful JogcimMegjegyzesMuv call on the berdataprovider. Validation errors reported by the
 * bindings are counted to drive Tarolhat, which gates the keyboard shortcut for storing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
    {
    /// <summary>
    /// Interaction logic for JogcimMegjegyzesPopup.xaml
    /// </summary>
    public partial class JogcimMegjegyzesPopup : Window, INotifyPropertyChanged
        {
        
        private EditableJogcimMegjegyzesRecord m_JogcimMegjRecord;

        private string m_WindowTitle = "";
        /// <summary>
        /// Net count of binding validation errors currently shown; Tarolhat is true only while it
        /// is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public JogcimMegjegyzesPopup(berdataprovider DBClient, EditableJogcimMegjegyzesRecord jmegjrec)
            {
            InitializeComponent();

            this.DataContext = this;
            dbclient = DBClient;
            JogcimMegjRecord = jmegjrec;
            // BeginEdit must come before any binding writes, so that CancelEdit can restore the
            // values the record had when the dialog opened.
            JogcimMegjRecord.BeginEdit();
            // DialogResult is still null only when the window closes without either button setting
            // it, for example through the title bar, so only that path rolls back here.
            // MegsemButton_Click has already cancelled by then.
            this.Closing += (s, e) => { if (this.DialogResult == null) JogcimMegjRecord.CancelEdit(); };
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
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }

        /// <summary>
        /// Recomputed on each read from the error count; Validation_Error raises its change
        /// notification.
        /// </summary>
        public bool Tarolhat
            {
            get
                {
                return (m_ErrorCount == 0);
                }
            }

        public EditableJogcimMegjegyzesRecord JogcimMegjRecord
            {
            get
                {
                return m_JogcimMegjRecord;
                }
            set
                {
                m_JogcimMegjRecord = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("JogcimMegjRecord"));
                }
            }


        private void Validation_Error(object sender, ValidationErrorEventArgs e)
            {
            // Every Added is paired with a later Removed for the same error, so the counter
            // returns to zero once all fields are valid.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
            {
            if (JogcimMegjRecord.IsValid())
                {
                string ErrMsg = string.Empty;




                // Only new records get their Modosito and ModiDat set here. An existing record is
                // saved with the Modosito it already carries.
                if (JogcimMegjRecord.UjJogcimMegj)
                    {
                    string hostName = dbclient.GetComputerName();

                    JogcimMegjRecord.Modosito = dbclient.GetModositoAzonosito(hostName);

                    // Zero means no Modosito is on record for this host name, so the user is
                    // prompted. If that dialog is not confirmed, Modosito stays zero and the save
                    // is refused below.
                    if (JogcimMegjRecord.Modosito == 0)
                        {
                        ModositoNevBeker modositoped = new ModositoNevBeker(dbclient, hostName);
                        modositoped.Owner = Window.GetWindow(this);
                        modositoped.WindowTitle = "Módosító nevének bekérése";
                        bool? dlgopenres = modositoped.ShowDialog();
                        if (dlgopenres == true)
                            {
                            JogcimMegjRecord.Modosito = modositoped.ModositoAzon;
                            }

                        }

                    JogcimMegjRecord.ModiDat = DateTime.Today;
                    }

                if (JogcimMegjRecord.Modosito != 0)
                    {
                    // Success means the record is committed and the dialog closes with true. On
                    // failure the edit stays open and ErrMsg, filled through ref, is shown.
                    if (dbclient.JogcimMegjegyzesMuv(JogcimMegjRecord.Record, JogcimMegjRecord.UjJogcimMegj ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref ErrMsg))
                        {
                        // commit edit
                        JogcimMegjRecord.EndEdit();

                        DialogResult = true;
                        }
                    else
                        {
                        MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + ErrMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                    }
                else
                    {
                    MessageBox.Show(this, "Hiba történt  módosító meghatározása közben!" + Environment.NewLine + ErrMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    }


                }
            else
                {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);

                }

            }
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
            {
            // CancelEdit runs before DialogResult is set, because setting DialogResult closes the
            // window. From then on the Closing handler sees a non-null result and does not cancel
            // a second time.
            JogcimMegjRecord.CancelEdit();
            DialogResult = false;
            }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
            {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than Key. Alt+T
            // is ignored while validation errors exist, matching Tarolhat.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                {
                switch (e.SystemKey)
                    {
                    case Key.T: //"&Tárol"
                        if (Tarolhat)
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                    case Key.S: //"&Mégse"
                        this.MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.MegsemButton));
                        break;
                    }
                }
            }
        private void Window_Loaded(object sender, RoutedEventArgs e)
            {
            // The handler is attached once the window has loaded, so pressing the left button
            // anywhere not handled by a child control drags the window.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
            } // Window_Loaded()
        }
    }
