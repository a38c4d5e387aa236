/*
 * Edits the single Bceg record returned by GetBcegAdat; the constructor loads it or starts an
 * empty one and notes whether a stored record existed. Modosit starts editing, Tarol converts
 * MunkarendPar to XML in munkarendkapcs and saves through BcegMuv, and Megsem reverts through
 * CancelEdit. Tarolhat also gates the Alt+T shortcut and is true only while editing with no
 * validation errors.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_munkarendparam.xaml
    /// </summary>
    public partial class wind_munkarendparam : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Net count of validation errors reported to Validation_Error; Tarolhat requires it to be
        /// zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        private EditableBcegRecord m_BcegRecord;
        private bool m_IsMunkarendCegGuidFocused = false;
        /// <summary>
        /// Passed to BcegMuv on save: 0 while no Bceg record was found at load, and 1 when one was
        /// loaded or after a successful save.
        /// </summary>
        private short m_ujadat = (short)0;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_munkarendparam(berdataprovider DBClient)
        {
            InitializeComponent();
            // XAML bindings resolve against this control's BcegRecord, Tarolhat and
            // IsMunkarendCegGuidFocused properties.
            this.DataContext = this;

            dbclient = DBClient;
           
            Bceg item = dbclient.GetBcegAdat();
            if (item == null)
            {
                ///Ha meg nincs adat tárolva
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = (short)0;
            }
            else
            {
                m_BcegRecord = new EditableBcegRecord(dbclient, item);
                m_ujadat = (short)1;
            }


        }

        public EditableBcegRecord BcegRecord
        {
            get { return m_BcegRecord; }
            set
            {
                m_BcegRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        public bool IsMunkarendCegGuidFocused
        {
            get { return m_IsMunkarendCegGuidFocused; }
            set
            {
                // Setting the same value again raises a false notification before the real one, so
                // the focus binding reacts to every request and not only the first.
                if (m_IsMunkarendCegGuidFocused == value)
                {
                    m_IsMunkarendCegGuidFocused = false;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("IsMunkarendCegGuidFocused"));
                }

                m_IsMunkarendCegGuidFocused = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsMunkarendCegGuidFocused"));
            }
        }

        /// <summary>
        /// Never raised by itself; each handler that changes the edit mode or the error count
        /// raises the Tarolhat notification afterwards.
        /// </summary>
        public bool Tarolhat { get { return (m_ErrorCount == 0) && m_BcegRecord.InEditMode; } }
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // Only Alt alone with T triggers saving, because SystemKey carries the real key of Alt
            // combinations.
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

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            BcegRecord.InEditMode = true;
            BcegRecord.BeginEdit();
            IsMunkarendCegGuidFocused = true;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string _error = string.Empty;
            // MunkarendPar must be written into munkarendkapcs first, since BcegMuv saves only
            // Record.
            m_BcegRecord.Record.munkarendkapcs = dbclient.MunkarendParameterXmlbe(m_BcegRecord.MunkarendPar);
            // If the save fails, edit mode and the unsaved values remain so the user can retry or
            // cancel.
            if (dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref _error))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_BcegRecord.EndEdit();
                // Once saved, the record exists in the store, so later saves pass 1.
                m_ujadat = (short)1;
                BcegRecord.InEditMode = false;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            ///visszavonja a beüzemelési adatokon végzett műveleteket
            m_BcegRecord.CancelEdit();
            BcegRecord.InEditMode = false;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increments the count and any other action decrements it; Tarolhat is then
            // refreshed.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
