/*
 * Hosts an edit dialog for one EditableAnyaGyerekRecord, with a list of EditableHozzatartozoRecord
 * items exposed to bindings through Hozzatartozok and not changed here. The constructor opens an
 * edit transaction on the record. A successful save commits it, while the cancel button or any
 * close without a DialogResult rolls it back. Saving first runs the record's own validation, then
 * passes the record to the data provider as an insert or an update. Binding validation errors are
 * counted to enable saving, and Alt shortcuts click the two buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for AnyaGyerekPopup.xaml
    /// </summary>
    public partial class AnyaGyerekPopup : Window, INotifyPropertyChanged
    {
        public AnyaGyerekPopup(berdataprovider DBClient, EditableAnyaGyerekRecord bhrec, List<EditableHozzatartozoRecord> hozzatok)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;

            AnyaGyerekRecord = bhrec;
            AnyaGyerekRecord.BeginEdit();
            // DialogResult is still null only when the window closes without either button, so the
            // pending edit is discarded then.
            this.Closing += (s, e) => { if (this.DialogResult == null) AnyaGyerekRecord.CancelEdit(); };

            m_Hozzatartozok = hozzatok;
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

        public Boolean Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }
        public EditableAnyaGyerekRecord AnyaGyerekRecord
        {
            get
            {
                return m_AnyaGyerekRecord;
            }
            set
            {
                m_AnyaGyerekRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AnyaGyerekRecord"));
            }
        }
        public List<EditableHozzatartozoRecord> Hozzatartozok
        {
            get { return m_Hozzatartozok; }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added errors raise the count and removals lower it, so Tarolhat turns true again
            // only after every reported error is gone.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Alt matches, and while Alt is held WPF delivers the letter in SystemKey.
            // Alt+T is ignored while errors remain.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            String errmess = String.Empty;

            // IsValid fills errmess, which becomes the text of the error box when validation
            // fails.
            if (AnyaGyerekRecord.IsValid(ref errmess))
            {
                String err = String.Empty;
                // UjAnyaGyerek chooses insert for a new record, otherwise update. err receives the
                // provider's message when the call fails.
                if (dbclient.AnyaGyerekMuv(AnyaGyerekRecord.Record, AnyaGyerekRecord.UjAnyaGyerek ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref err))
                {
                    AnyaGyerekRecord.EndEdit();
                    // Setting DialogResult closes the window. Because it is no longer null, the
                    // Closing handler does not cancel the committed edit.
                    this.DialogResult = true;
                }
                else
                {
                    // The edit stays open after a failed store, so the values can be corrected and
                    // saved again.
                    System.Windows.MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                System.Windows.MessageBox.Show(this, errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            AnyaGyerekRecord.CancelEdit();
            this.DialogResult = false;
        }

        private EditableAnyaGyerekRecord m_AnyaGyerekRecord;
        private String m_WindowTitle = "";
        /// <summary>
        /// Tarolhat is true only while this is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        public event PropertyChangedEventHandler PropertyChanged;
        private berdataprovider dbclient = null;
        private List<EditableHozzatartozoRecord> m_Hozzatartozok = null;
    }
}
