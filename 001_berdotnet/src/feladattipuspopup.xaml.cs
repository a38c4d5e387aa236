/*
 * A WPF dialog that edits one EditableFeladatTipusRecord inside an edit transaction. The
 * constructor starts the edit. The record is committed only when IsValid passes and
 * dbclient.UtemezhetoMuv succeeds; otherwise Cancel or a plain close rolls it back. The window is
 * its own binding source, and a count of binding validation errors drives Tarolhat, which also
 * gates the Alt+T shortcut.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;

namespace berdotnet
{
    public partial class FeladatTipusPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        EditableFeladatTipusRecord m_FeladatTipusRecord;
        string m_WindowTitle = "";
        /// <summary>
        /// Number of validation errors currently reported by bindings; Tarolhat is true only while
        /// it is zero.
        /// </summary>
        int m_ErrorCount = 0;
        berdataprovider dbclient = null;

        public FeladatTipusPopup(berdataprovider DBClient, EditableFeladatTipusRecord nyelvrec)
        {
            InitializeComponent();

            // Bindings resolve against this window's own properties, so each setter raises
            // PropertyChanged.
            this.DataContext = this;

            dbclient = DBClient;
            
            FeladatTipusRecord = nyelvrec;
            // BeginEdit is paired with EndEdit on a successful store or with CancelEdit on any
            // other way out.
            FeladatTipusRecord.BeginEdit();
            // Closing from the title bar leaves DialogResult null, so this rolls the edit back;
            // the buttons set DialogResult, so they never cancel twice here.
            this.Closing += (s, e) => { if (this.DialogResult == null) FeladatTipusRecord.CancelEdit(); };

        }

        #region Public properties
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;

            }
        }

        public EditableFeladatTipusRecord FeladatTipusRecord 
        {
            get
            {
                return m_FeladatTipusRecord;
            }
            set
            {
                m_FeladatTipusRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladatTipusRecord"));
            }
        }

       
        #endregion

        #region Event handlers

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.FeladatTipusRecord.IsValid())
            {
                string tmpErrStr = string.Empty;
                // A new record is sent as MuvType.Rogzites and an existing one as Modositas; on
                // failure tmpErrStr carries the text shown in the message box.
                if (dbclient.UtemezhetoMuv(FeladatTipusRecord.Record, FeladatTipusRecord.UjFeladatTipus ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref tmpErrStr))
                {
                    FeladatTipusRecord.EndEdit();

                    // Setting DialogResult closes the dialog, and because it is non-null the
                    // Closing handler leaves the committed edit alone.
                    this.DialogResult = true;
                }
                else
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + tmpErrStr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            else
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
        }
        
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            FeladatTipusRecord.CancelEdit();
            this.DialogResult = false;
        }
        

        /// <summary>
        /// Added errors raise the count and removed ones lower it; for example, two errors then one
        /// fixed leaves 1, so Tarolhat stays false.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));

        }
        
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising Click reuses the store path, only when no validation errors are
                        // pending.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any left press that reaches the window starts a drag.
            MouseLeftButtonDown += delegate { DragMove(); }; 
        }
            
        #endregion

       
    }

    

  
}
