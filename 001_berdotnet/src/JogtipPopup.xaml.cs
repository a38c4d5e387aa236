/*
 * The same dialog pattern, this time for an EditableJogtipRecord. Saving first checks the record's
 * own IsValid. It then asks the provider for a fresh code when UjJogtip marks a new record,
 * converts Megjel through MegjelXmlbe, and calls JogtipMuv with Rogzites or Modositas. The colour
 * and font buttons always show their dialogs, but they write display attributes only when
 * prgvar.IsMinovels is set. The edit opened in the constructor ends with EndEdit on a successful
 * store, or with CancelEdit on cancel or close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;



namespace berdotnet
{
    public partial class JogtipPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        EditableJogtipRecord m_JogtipRecord;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        string m_WindowTitle = "";
        /// <summary>
        /// Holds the count of active validation errors reported by Validation_Error. Tarolhat is
        /// true only while it is zero.
        /// </summary>
        int m_ErrorCount = 0;
        berdataprovider dbclient = null;

        public JogtipPopup(berdataprovider DBClient,EditableJogtipRecord jogtiprec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            this.JogtipRecord = jogtiprec;
            this.JogtipRecord.BeginEdit();
            // A close without a DialogResult rolls the edit back. A close after either button has
            // set DialogResult does nothing here.
            this.Closing += (s, e) => { if (this.DialogResult == null) this.JogtipRecord.CancelEdit(); };

        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set 
            { 
                m_WindowTitle = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableJogtipRecord JogtipRecord
        {
            get { return m_JogtipRecord; }
            set
            {
                m_JogtipRecord = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("JogtipRecord"));
            }
        }

        /// <summary>
        /// Exposes prgvar.IsMinovels for binding. It raises no PropertyChanged, so bindings are not
        /// told if the flag changes while the window is open.
        /// </summary>
        public bool Minovels
        {
            get { return prgvar.IsMinovels; }
        }


        private void TarolButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsValid is the record's own check and is separate from Tarolhat, which here only
            // gates Alt+T. Failing it shows a message and leaves the edit open.
            if (JogtipRecord.IsValid())
            {
                // A new record gets its code from the provider just before insert; the
                // prgvar.IsMinovels flag is passed to it.
                if (JogtipRecord.UjJogtip)
                {
                    JogtipRecord.Record.jogtip_kod = dbclient.UjJogtipKod(prgvar.IsMinovels);
                }
                // Runs for both insert and update, so jogtip_megjel is always rebuilt from the
                // current Megjel before storing.
                JogtipRecord.Record.jogtip_megjel = dbclient.MegjelXmlbe(JogtipRecord.Megjel);
                // If this call fails, the generated code stays on the record. A retry asks the
                // provider for a code again as long as UjJogtip is still true.
                if (dbclient.JogtipMuv(JogtipRecord.Record, JogtipRecord.UjJogtip ? (short)MuvType.Rogzites : (short)MuvType.Modositas))
                {   
                    // The edit is committed only after the provider reports success; closing with
                    // DialogResult true then skips the Closing rollback.
                    JogtipRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this,"Hiba történt az adatok tárolása közben!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JogtipRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // The Added action increments the count and any other action decrements it. Tarolhat
            // is then re-announced so its bindings refresh.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                this.m_ErrorCount++;
            else
                this.m_ErrorCount--;
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Alt combinations arrive in SystemKey. Alt+T clicks the store button only when no
            // validation error is pending.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        if (this.Tarolhat)
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Lets the user drag the window with the left mouse button once it has loaded.
            this.MouseLeftButtonDown += delegate { this.DragMove(); };
        }

        /// <summary>
        /// The dialog is always shown, but the chosen colour is applied only when
        /// prgvar.IsMinovels is set and the user pressed OK.
        /// </summary>
        private void BackColorButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog d = new System.Windows.Forms.ColorDialog();
            // The dialog starts from the record's current background, converted by
            // strproc.GetColor.
            d.Color = strproc.GetColor(this.JogtipRecord.BackColor);
            System.Windows.Forms.DialogResult result = d.ShowDialog();
            if (prgvar.IsMinovels)
            {
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // The System.Drawing colour is copied channel by channel, alpha included, into
                    // a WPF colour and wrapped in a new brush.
                    System.Windows.Media.Color clr = System.Windows.Media.Color.FromArgb(d.Color.A, d.Color.R, d.Color.G, d.Color.B);
                    this.JogtipRecord.BackColor = new System.Windows.Media.SolidColorBrush(clr);
                }
            }
        }

        /// <summary>
        /// Follows the same rule as the background button: the dialog always opens, but the colour
        /// is stored only when IsMinovels is set and OK was pressed.
        /// </summary>
        private void FontColorButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog d = new System.Windows.Forms.ColorDialog();
            d.Color = strproc.GetColor(this.JogtipRecord.FontColor);
            System.Windows.Forms.DialogResult result = d.ShowDialog();
            if (prgvar.IsMinovels)
            {
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    System.Windows.Media.Color clr = System.Windows.Media.Color.FromArgb(d.Color.A, d.Color.R, d.Color.G, d.Color.B);
                    this.JogtipRecord.FontColor = new System.Windows.Media.SolidColorBrush(clr);
                }
            }
        }

        private void BetuTipusButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unlike the colour dialogs, this one opens without the record's current font
            // preselected.
            System.Windows.Forms.FontDialog d = new System.Windows.Forms.FontDialog();

            System.Windows.Forms.DialogResult result = d.ShowDialog();
            if (prgvar.IsMinovels)
            {
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Only size, name, bold and italic are copied to the record; any other
                    // attributes chosen in the dialog are not kept.
                    this.JogtipRecord.FontSize = d.Font.Size;
                    this.JogtipRecord.FontName = d.Font.Name;
                    this.JogtipRecord.FontBold = d.Font.Bold;
                    this.JogtipRecord.FontItalic = d.Font.Italic;
                }
            }
        }

    }
}
