/*
 * Edits one EditableSzulo30GyerekRecord in a modal dialog and saves it with
 * berdataprovider.Szulo30GyerekMuv. The caller also passes a list of EditableHozzatartozoRecord,
 * exposed read-only as Hozzatartozok for the window's bindings. BeginEdit in the constructor is
 * paired with EndEdit after a successful save, or with CancelEdit on Mégsem or on closing without
 * a DialogResult. A counter of binding validation errors drives Tarolhat, which gates the Alt+T
 * shortcut. The record's own IsValid check supplies the error text shown when saving is refused.
 */
using ExcelClassLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for SzuloGyerekPopup.xaml
    /// </summary>
    public partial class SzuloGyerekPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Notifies bindings when WindowTitle, SzuloGyerekRecord or Tarolhat change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private EditableSzulo30GyerekRecord m_SzuloGyerekRecord;
        private string m_WindowTitle = "";
        /// <summary>
        /// Count of active binding validation errors, kept by Validation_Error; zero means Tarolhat
        /// is true.
        /// </summary>
        private int m_ErrorCount = 0;
        berdataprovider dbclient = null;
        /// <summary>
        /// List handed in by the caller; this window only stores it and returns it through
        /// Hozzatartozok.
        /// </summary>
        private List<EditableHozzatartozoRecord> m_Hozzatartozok = null;

        public SzuloGyerekPopup(berdataprovider DBClient, EditableSzulo30GyerekRecord bhrec, List<EditableHozzatartozoRecord> hozzatok)
        {
            InitializeComponent();
            dbclient = DBClient;
            SzuloGyerekRecord = bhrec;
            SzuloGyerekRecord.BeginEdit();
            // DialogResult stays null only when the window is closed without either button, for
            // example with the close button. In that case the pending edit is rolled back here,
            // and the buttons' own paths are not touched.
            this.Closing += (s, e) => { if (this.DialogResult == null) SzuloGyerekRecord.CancelEdit(); };
            m_Hozzatartozok = hozzatok;
            // DataContext is assigned last, after the record and the list are in place, so the
            // first binding pass already sees both.
            this.DataContext = this;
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

        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }

        public EditableSzulo30GyerekRecord SzuloGyerekRecord
        {
            get { return m_SzuloGyerekRecord; }
            set
            {
                m_SzuloGyerekRecord = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzuloGyerekRecord"));
            }
        }

        /// <summary>
        /// Has no setter and raises no change notification, so bindings read the list as it was
        /// passed to the constructor.
        /// </summary>
        public List<EditableHozzatartozoRecord> Hozzatartozok
        {
            get
            {
                return m_Hozzatartozok;
            }

        }

        /// <summary>
        /// Added errors increment and removed errors decrement the count. With one invalid field
        /// the count is 1 and Tarolhat is false; once it is corrected the count returns to 0.
        /// Tarolhat is re-announced on every change.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }


        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF delivers Key.System and the pressed letter in SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // A raised ClickEvent calls the Click handler directly, so the Tarolhat
                        // test is what stops Alt+T while validation errors remain.
                        if ( Tarolhat )
                            TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left press on any part of the window that no child handles starts DragMove,
            // letting the user move the dialog.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string Hibaszoveg = string.Empty;
            // Unlike the plain IsValid of the other records, this overload returns the reason in
            // Hibaszoveg, which is shown as is when validation fails.
            if (SzuloGyerekRecord.IsValid(ref Hibaszoveg))
                {
                    string lastErrorText = string.Empty;
                    // New records (UjSzulo30Gyerek) are inserted and others modified.
                    // lastErrorText is passed by ref so any text the provider returns can be
                    // appended to the message on failure.
                    if (dbclient.Szulo30GyerekMuv(SzuloGyerekRecord.Record, SzuloGyerekRecord.UjSzulo30Gyerek ? (Int16)ERowAction.raInsert : (Int16)ERowAction.raModify, ref lastErrorText))
                    {
                        // Commit first, then set DialogResult; setting it closes the dialog with
                        // true for the caller.
                        SzuloGyerekRecord.EndEdit();
                        this.DialogResult = true;
                    }
                    else
                    {
                        // The dialog stays open and the edit session remains active, so the user
                        // can fix the data and press Tarol again.
                        MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + lastErrorText, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    MessageBox.Show(this, Hibaszoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The edit is rolled back here; the non-null DialogResult then keeps the Closing
            // handler from cancelling again.
            SzuloGyerekRecord.CancelEdit();
                this.DialogResult = false;
        }

    }
}
