/*
 * A WPF dialog that edits one EditableKexsorRecord, bound to itself as DataContext. The
 * constructor starts an edit, and closing without a DialogResult rolls it back. Validation errors
 * are counted to give Tarolhat, which gates the Alt+T shortcut. Saving stores the record through
 * BexsorMuv as an insert or a modify. The edit ends and the dialog closes with true only on
 * success, while Mégsem cancels the edit and closes with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    public partial class kexsorpopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableKexsorRecord m_KexsorRecord;
        /// <summary>
        /// Number of active validation errors; Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private berdataprovider dbclient = null;
        public kexsorpopup(berdataprovider DBClient, EditableKexsorRecord kexsorrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            KexsorRecord = kexsorrec;
            KexsorRecord.BeginEdit();
            // A close without DialogResult, such as from the window frame, cancels the pending
            // edit; button-driven closes set DialogResult first.
            this.Closing += (s, e) => { if (this.DialogResult == null) KexsorRecord.CancelEdit(); };
        }
        public string WindowTitle { get { return m_WindowTitle; } set { m_WindowTitle = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle")); } }
        public EditableKexsorRecord KexsorRecord { get { return m_KexsorRecord; } set { m_KexsorRecord = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KexsorRecord")); } }

        public bool Tarolhat { get { return m_ErrorCount == 0; } }
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (KexsorRecord.IsValid())
            {
                string sHiba = string.Empty;
                // UjKexsor picks Rogzites for a new row and Modositas otherwise; sHiba receives
                // the error text on failure.
                if (dbclient.BexsorMuv(KexsorRecord.Record, KexsorRecord.UjKexsor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sHiba))
                {
                    KexsorRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    // The store failed, so the dialog stays open and the edit stays pending, which
                    // lets the user correct the data and retry.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!"+ Environment.NewLine + sHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            KexsorRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Added increments the count and any other action decrements it, then Tarolhat is
            // re-notified for bound controls.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt alone counts; with Alt held, WPF puts the pressed letter in SystemKey, and
            // T raises the Click of TarolButton when Tarolhat allows.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));

                        break;
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Added on Loaded so that a left click the children do not handle drags the window.
            MouseLeftButtonDown += new MouseButtonEventHandler((a, b) =>
            {
                DragMove();
            });
        }
    }
}
