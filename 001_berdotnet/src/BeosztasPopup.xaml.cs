/*
 * A modal dialog that edits one EditableBeosztasRecord in place, with the window itself as the
 * binding source. The constructor starts an edit on the record, and any close that is not a save
 * rolls it back. Saving runs IsValid and then dbclient.BeosztasMuv, and commits with EndEdit only
 * when the store call reports success. Binding validation errors are counted into Tarolhat, which
 * gates the Alt+T shortcut.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    public partial class BeosztasPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The caller's own instance, changed in place: BeginEdit in the constructor, then EndEdit
        /// on a successful save or CancelEdit otherwise, so the caller sees either the saved values
        /// or the original ones.
        /// </summary>
        private EditableBeosztasRecord m_BeosztasRecord;
        private string m_WindowTitle = "";
        /// <summary>
        /// Number of binding validation errors currently active on the form. It goes up on Added
        /// and down on Removed, so it returns to zero once every error has cleared.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private bool m_MeglevoAlapjan = false;
        private int m_MasolandoBeosztasAzon = 0;

        /// <summary>
        /// The list the caller passes in; VanSablon reads its Count, so that property needs a
        /// non-null list.
        /// </summary>
        private List<EditableBeosztasRecord> m_Beosztasok = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public BeosztasPopup(berdataprovider DBClient, EditableBeosztasRecord beosztrec, List<EditableBeosztasRecord> beosztasok)
        {
            InitializeComponent();

            // XAML bindings resolve against this window's own properties, which is why each setter
            // raises PropertyChanged.
            this.DataContext = this;

            dbclient = DBClient;
            BeosztasRecord = beosztrec;

            // The edit starts before the window is shown, so every later CancelEdit restores the
            // values the record had on entry.
            BeosztasRecord.BeginEdit();
            // DialogResult is still null only when the window closes by some route other than the
            // two buttons, such as the title bar. The cancel button has already called CancelEdit
            // and sets false, and a successful save sets true, so neither is rolled back a second
            // time.
            this.Closing += (s, e) => { if (this.DialogResult == null) BeosztasRecord.CancelEdit(); };

            m_Beosztasok = beosztasok;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public List<EditableBeosztasRecord> Beosztasok
        {
            get { return m_Beosztasok; }
        }

        public bool Tarolhat
        {
            // True only while no binding validation error is active. With one field in error the
            // count is 1 and this returns false.
            get { return m_ErrorCount == 0; } 
        }

        public EditableBeosztasRecord BeosztasRecord
        {
            get { return m_BeosztasRecord; }
            set 
            {
                m_BeosztasRecord = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("BeosztasRecord"));
            }
        }

        public bool VanSablon
        {
            get
            {
                // True when the caller supplied at least one existing record.
                return m_Beosztasok.Count > 0;
            }
        }

        public bool MeglevoAlapjan
        {
            get { return m_MeglevoAlapjan; }
            set
            {
                m_MeglevoAlapjan = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MeglevoAlapjan"));
            }
        }

        public int MasolandoBeosztasAzon
        {
            get { return m_MasolandoBeosztasAzon; }
            set
            {
                m_MasolandoBeosztasAzon = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MasolandoBeosztasAzon"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks the record's own rules, separately from the binding error count behind
            // Tarolhat.
            if (BeosztasRecord.IsValid())
            {
                String strHiba = String.Empty;
                // A new record is sent with the Rogzites code and an existing one with Modositas.
                // On failure, the store call writes its error text into strHiba, which is appended
                // to the message below.
                if (dbclient.BeosztasMuv(BeosztasRecord.Record, BeosztasRecord.UjBeosztas ? (Int16)MuvType.Rogzites : (Int16)MuvType.Modositas, ref strHiba))
                {
                    // The edit is committed only after the store call succeeds; on failure the
                    // record stays in edit mode and the dialog stays open for another attempt.
                    BeosztasRecord.EndEdit();
                    // Setting DialogResult on a window opened with ShowDialog closes it, and the
                    // Closing handler then sees a non-null result and leaves the record alone.
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + strHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {   // validálási hiba
                System.Windows.MessageBox.Show(this, "Hibás adatok!",
                    "Hiba", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            BeosztasRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Removed notification cancels an earlier Added one, so the counter tracks the
            // number of fields currently in error.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat has no setter, so bindings refresh only through this notification.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));                
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports Key.System in Key and puts the pressed letter in
            // SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:        // Tárol
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pressing the left mouse button anywhere on the window starts dragging it.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };        
        }
    }
}
