/*
 * Runs a modal WPF dialog that edits an EditableApehNyomtRecord in place. The constructor loads
 * the list of related form identifiers from the data provider, binds the window to itself and
 * opens an edit on the record. Saving calls the provider's ApehNyomtMuv with operation code 1 and
 * commits the edit only if that call succeeds; Mégsem, or a close with no DialogResult, rolls the
 * edit back. A validation-error counter drives Tarolhat, which gates the Alt+T shortcut. The
 * variable picker's last sort, tab and tree position are kept in fields and passed back in on each
 * open, and its chosen string is inserted at the caret of tbNyomtInf.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for ApehNyomtAdatBekerPopup.xaml
    /// </summary>
    public partial class ApehNyomtAdatBekerPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private EditableApehNyomtRecord m_ApehNyomtRecord;
        private List<String> m_KapcsolodoNyomtatvanyok = new List<String>();
        /// <summary>
        /// Net count of validation errors currently raised by bound controls; Tarolhat is true only
        /// while this is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        //Változók, további adatok kiválasztásának hívásához szükséges, legutóbbi eredmények tárolására
        private Int16 m_ValtKivalSorrend = 0;
        private Int16 m_ValtKivalSorrendTovabbi = 0;
        private Int16 m_ValtKivalTab = 0;
        private string m_ValtKivalTreeItem = string.Empty;

        public ApehNyomtAdatBekerPopup(berdataprovider DBClient, EditableApehNyomtRecord nyomtrec)
        {
            InitializeComponent();

            // Binding against the window itself lets the XAML reach WindowTitle, ApehNyomtRecord,
            // KapcsolodoNyomtatvanyok and Tarolhat directly.
            DataContext = this;

            dbclient = DBClient;

            // The record's year, form kind and form type id select the list, so nyomtrec must be
            // non-null here, before it is stored.
            m_KapcsolodoNyomtatvanyok = dbclient.GetAllApehNyomtAzon(nyomtrec.Ev, nyomtrec.NyomtFajta, nyomtrec.NyomtipAzon);

            ApehNyomtRecord = nyomtrec;
            // The edit starts before the window is shown, so every later change can be committed
            // with EndEdit or undone with CancelEdit.
            ApehNyomtRecord.BeginEdit();
            // Closing from the title bar leaves DialogResult null, so the edit is rolled back
            // here; after Tárol or Mégsem, DialogResult is already set and this handler does
            // nothing, so CancelEdit is not called twice.
            this.Closing += (s, e) => { if (this.DialogResult == null) ApehNyomtRecord.CancelEdit(); };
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

        public List<String> KapcsolodoNyomtatvanyok { get { return m_KapcsolodoNyomtatvanyok; } }

        public Boolean Tarolhat { get { return m_ErrorCount == 0; } }

        public EditableApehNyomtRecord ApehNyomtRecord
        {
            get { return m_ApehNyomtRecord; }
            set
            {
                m_ApehNyomtRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecord"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (ApehNyomtRecord.IsValid())
            {
                string hiba = string.Empty;

                // hiba receives the provider's error text; on failure the edit stays open and the
                // dialog remains up, so the user can correct the data and retry.
                if (dbclient.ApehNyomtMuv(ApehNyomtRecord.Record, 1, ref hiba))
                {
                    // Committing only after a successful store keeps the in-memory record from
                    // showing values that were not written.
                    ApehNyomtRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba",
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            ApehNyomtRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increments and every other action decrements: for example, two invalid fields
            // give 2, and fixing one gives 1, so Tarolhat stays false until both are fixed.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey rather than Key, and Modifiers
            // must be exactly Alt, so Ctrl+Alt+T does not match.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising Click routes through TarolButton_Click, so the shortcut gets the
                        // same validation and store logic as a mouse click.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    default:
                        break;
                }
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the window be dragged by a left click anywhere on it that a child control does
            // not handle.
            this.MouseLeftButtonDown +=
                (a, b) =>
                {
                    DragMove();
                };
        }

        private void ValtKivalButton_Click(object sender, RoutedEventArgs e)
        {
            ValtozoValasztPopup w = new ValtozoValasztPopup(dbclient, m_ValtKivalSorrend, m_ValtKivalSorrendTovabbi, m_ValtKivalTab, m_ValtKivalTreeItem);
            w.Owner = this;
            w.WindowTitle = "Változók, további adatok kiválasztása";
            // Subscribing before ShowDialog ensures the handler runs when the modal picker closes.
            w.Closed += new EventHandler(valtwind_Closed);
            w.ShowDialog();
        }

        private void valtwind_Closed(object sender, EventArgs e)
        {
            ValtozoValasztPopup w = sender as ValtozoValasztPopup;
            if (w != null)
            {
                w.Closed -= new EventHandler(valtwind_Closed);

                // The picker state is kept even when the picker is cancelled, so the next open
                // starts where the user left off.
                m_ValtKivalSorrend = w.Sorrend;
                m_ValtKivalSorrendTovabbi = w.SorrendTovabbi;
                m_ValtKivalTab = w.SelectedTab;
                m_ValtKivalTreeItem = w.AkttreeItem;

                if (w.DialogResult.HasValue && w.DialogResult.Value)
                {
                    tbNyomtInf.Text = tbNyomtInf.Text.Insert(tbNyomtInf.CaretIndex, w.Kivalstring);
                }
            }
        }
    }
}
