/*
 * Lets the user pick a date for a payroll preparation for one employee engagement, identified by
 * the id passed to the constructor. The date defaults to the last day of the current month. It is
 * validated through IDataErrorInfo against the database, so a date that already has a preparation
 * for this engagement is flagged. Validation_Error counts the errors shown, and that count gates
 * the Alt+T shortcut through Tarolhat. The buttons only set DialogResult; the caller then reads
 * FejDatum.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    /// Interaction logic for UjElokeszitPopup.xaml
    public partial class UjElokeszitPopup : Window, System.ComponentModel.INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        private DateTime m_FejDatum;
        private berdataprovider dbclient = null;
        /// <summary>
        /// The engagement id that the duplicate-date check is scoped to.
        /// </summary>
        private Int32 m_DolgAlkId;

        public UjElokeszitPopup(berdataprovider DBClient, Int32 dolgalkid)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_DolgAlkId = dolgalkid;
            // In a 31-day month, for example, the default is the 31st.
            m_FejDatum = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));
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
        public DateTime FejDatum
        {
            get { return m_FejDatum; }
            set
            {
                m_FejDatum = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FejDatum"));
            }
        }
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Any action other than Added counts as a removal, and Tarolhat is re-announced
            // afterwards.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes with true without running the duplicate-date check again.
            this.DialogResult = true;            
        }
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T depends on the error count, while Alt+S depends on the cancel
                        // button's enabled state.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled == true)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += delegate { DragMove(); };
        }

        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }
        public bool IsValid()
        {
            // Runs the same database lookup as the indexer, so every call queries berdataprovider.
            return
                string.IsNullOrEmpty(IsValid("FejDatum"));
        }
        private string IsValid(string propertyName)
        {
            string Result = null;

            switch (propertyName)
            {
                case "FejDatum":
                    {
                        // Queries the database each time WPF asks for this property's error, which
                        // happens whenever the bound date changes.
                        if( dbclient.SzelokeszitDatumraDatumExists(m_DolgAlkId,FejDatum) )
                        {
                            Result = "Erre a dátumra már készített számfejtés előkészítést!";
                        }
                    }
                    break;
                default:
                    break;
            }
            return Result;
        }
        public string Error
        {
            // No object-level error is reported; the only message belongs to FejDatum.
            get { return null; }
        }
        #endregion IDataErrorInfo Members
    }
}
