/*
 * Edits one EditableDolgozoRecord in place, with the control set as its own DataContext so the
 * XAML can bind to DolgozoRecord and Tarolhat. Validation errors from the bindings are counted,
 * and saving is allowed only while that count is zero and the record is in edit mode. Saving first
 * writes DolgEgyeb into dolg_egyeb through dbclient. It then sends the record to DolgozoMuv with 1
 * and ends the edit only on success, while Megsem cancels the edit. Alt+T and Alt+S drive the two
 * buttons.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.ComponentModel;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for OstermeloAdatok.xaml
    /// </summary>
    public partial class OstermeloAdatok : UserControl, INotifyPropertyChanged
    {
        private EditableDolgozoRecord m_DolgozoRecord;
        /// <summary>
        /// Number of validation errors currently open in the bound fields, kept up to date by
        /// Validation_Error.
        /// </summary>
        private int m_ErrorCount = 0;
        berdataprovider dbclient = null;
        public OstermeloAdatok(berdataprovider DBClient, EditableDolgozoRecord dolgrec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            this.DolgozoRecord = dolgrec;
            // BeginEdit runs only for a record that already reports InEditMode, so a record that
            // is not in edit mode is shown without starting an edit.
            if (this.DolgozoRecord.InEditMode)
            {
                DolgozoRecord.BeginEdit();
            }
        }

        public EditableDolgozoRecord DolgozoRecord
        {
            get { return m_DolgozoRecord; }
            set
            {
                m_DolgozoRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }

        public Boolean Tarolhat
        {
            get
            {
                return m_ErrorCount == 0 && m_DolgozoRecord.InEditMode;
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Requires Alt alone: while Alt is held, WPF reports the letter in SystemKey, and Alt
            // pressed with any other modifier matches neither case.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    default:
                        break;
                }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // magát az XML-t kell generálni a mozgóból!
            m_DolgozoRecord.Record.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(m_DolgozoRecord.DolgEgyeb);
            string opstatus = string.Empty;
            // DolgozoMuv fills opstatus, which is shown only on failure. EndEdit runs only after a
            // successful store, so a failed store leaves the record in edit mode.
            if (dbclient.DolgozoMuv(m_DolgozoRecord.Record, 1, ref opstatus))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_DolgozoRecord.EndEdit();
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + opstatus, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgozoRecord.CancelEdit();
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added raises the count and any other action lowers it: two errors added and one
            // removed leave 1, so Tarolhat stays false until the second is removed.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
