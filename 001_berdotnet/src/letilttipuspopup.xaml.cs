/*
 * A WPF dialog for editing one blocking-type record; bindings resolve against the window itself,
 * and the record is placed in edit mode on open and either committed or cancelled on close. A
 * lookup list is embedded in a popup, and focusing or typing in the code or name boxes filters it.
 * A double-click, Enter, Tab or the popup button copies the selected item's code into the record.
 * Saving asks the data provider for a new code and priority on new records, then writes through it
 * and closes only on success. Validation errors are counted so that saving is enabled only at zero
 * errors.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for LetiltTipusPopup.xaml
    /// </summary>
    public partial class LetiltTipusPopup : Window, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private EditableLetiltTipusRecord m_LetiltTipusRecord = null;

        private string m_WindowTitle = "";

        /// <summary>
        /// Running count of validation errors currently shown by bound controls, kept by
        /// Validation_Error; Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        private berdataprovider dbclient = null;

        private bool m_JogcimPopupVisible = false;
        /// <summary>
        /// Window hosting the code text box, captured on first load so its move and resize handlers
        /// can be detached in Dispose.
        /// </summary>
        private Window wj;

        private wind_jogcimValaszt jogcimwind = null;

        private bool disposed;

        public LetiltTipusPopup(berdataprovider DBClient, EditableLetiltTipusRecord letilttiprec)
        {
            InitializeComponent();

            // Bindings in the markup resolve against this window's properties, such as
            // LetiltTipusRecord, Tarolhat and JogcimPopupVisible.
            this.DataContext = this;

            dbclient = DBClient;

            LetiltTipusRecord = letilttiprec;

            // Every exit path must end this edit: EndEdit after a successful save, and CancelEdit
            // from the Cancel button or from the Closing handler.
            LetiltTipusRecord.BeginEdit();
            // DialogResult is still null only when the window closes without Store or Cancel, for
            // example from the title bar. Cancel sets it to false after its own CancelEdit, so the
            // edit is not cancelled twice.
            this.Closing += (s, e) => { if (this.DialogResult == null) LetiltTipusRecord.CancelEdit(); };

            // The lookup is built for the record's Ev value and lives inside the popup's panel for
            // the whole life of the dialog.
            jogcimwind = new wind_jogcimValaszt(dbclient,letilttiprec.Ev, false,4);
            stJogcim.Children.Add(jogcimwind);

            jogcimwind.JogcimListDataGrid.MouseDoubleClick += JogcimListDataGrid_MouseDoubleClick;

            this.Loaded += LetiltTipusPopup_Loaded;

            // Closes the popup whenever the application loses activation, so it does not stay open
            // over other windows.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void LetiltTipusPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once so the host window handlers are attached a single time, even if
            // Loaded fires again.
            Loaded -= LetiltTipusPopup_Loaded;

            wj = Window.GetWindow(tbLetiltJogcim);
            if (wj != null)
            {
                wj.LocationChanged += wj_LocationChanged;
                wj.SizeChanged += wj_SizeChanged;
            }
        }

        private void wj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Moving the offset away and back forces the popup to recalculate its position,
            // because it does not follow its target when the host window is resized.
            var offset = popupJogcim.HorizontalOffset;
            popupJogcim.HorizontalOffset = offset + .01;
            popupJogcim.HorizontalOffset = offset;
        }

        private void wj_LocationChanged(object sender, EventArgs e)
        {
            // Same nudge as for resizing, so the popup stays attached to the text box when the
            // window is dragged.
            var offset = popupJogcim.HorizontalOffset;
            popupJogcim.HorizontalOffset = offset + .01;
            popupJogcim.HorizontalOffset = offset;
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
            get { return m_ErrorCount == 0; }
        }

        public EditableLetiltTipusRecord LetiltTipusRecord
        {
            get { return m_LetiltTipusRecord; }
            set
            {
                m_LetiltTipusRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltTipusRecord"));
                }
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // On new records the code and priority are fetched only after validation passes. On a
            // failed save the dialog stays open with the edit still active, so the user can retry
            // or cancel.
            if (LetiltTipusRecord.IsValid())
            {
                if (LetiltTipusRecord.UjLetiltTipus)
                {
                    LetiltTipusRecord.Record.letilt_kod = dbclient.UjLetiltTipusKod(prgvar.IsPelnevexas);
                    LetiltTipusRecord.LetiltPrior = dbclient.LetiltTipusUjPrior();
                }
                string hibalist = string.Empty;
                // The operation type is chosen from UjLetiltTipus, and any error text from the
                // provider comes back through hibalist for the message box.
                if(dbclient.LetiltTipusMuv(LetiltTipusRecord.Record,LetiltTipusRecord.UjLetiltTipus ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibalist))
                {
                    LetiltTipusRecord.EndEdit();
                    // Setting DialogResult closes the window, and because it is no longer null the
                    // Closing handler leaves the committed edit alone.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibalist, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            LetiltTipusRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count and each removal lowers it; for example, two invalid
            // fields give 2, and fixing one leaves 1, so Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held WPF reports the letter in SystemKey rather than Key. Alt+T
                // clicks Store only if Tarolhat allows it, matching the button's enabled state.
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
            MouseLeftButtonDown += delegate { DragMove(); };
        }

        public bool JogcimPopupVisible
        {
            get { return m_JogcimPopupVisible; }
            set
            {
                // The equality check stops repeated focus events from raising change notifications
                // that change nothing.
                if (m_JogcimPopupVisible == value) return;
                m_JogcimPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("JogcimPopupVisible"));
            }
        }

        private void JogcimVisszaAd()
        {
            // Nothing happens without a current item, so the popup stays open; otherwise the
            // chosen code replaces the record's code and the popup closes.
            if (jogcimwind.JogcimRecords.CurrentItem != null)
            {
                m_LetiltTipusRecord.LetiltJogcim = ((EditableJogcimRecord)jogcimwind.JogcimRecords.CurrentItem).JogcimKod;
                JogcimPopupVisible = false;
            }
        }

        private void JogcimListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            JogcimVisszaAd();
        }

        private void tbLetiltJogcim_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // Sorrend is set to 1 here and to 0 in the name box handler, and the current code is
            // passed as the search text before the popup opens.
            jogcimwind.Sorrend = 1;
            jogcimwind.Keresett = LetiltTipusRecord.LetiltJogcim;
            JogcimPopupVisible = true;
        }

        private void tbLetiltJogcim_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (jogcimwind != null && m_LetiltTipusRecord != null)
            {
                jogcimwind.Keresett = m_LetiltTipusRecord.LetiltJogcim;
            }
        }

        private void tbLetiltJogcim_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab accepts the lookup's current item only when the box holds non-blank
            // text, so an empty field can be left without picking anything.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(LetiltTipusRecord.LetiltJogcim))
                    JogcimVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    JogcimPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            JogcimVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            JogcimPopupVisible = false;
        }

        private void tbLetiltJogcimNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // Unlike the code box, this handler leaves Keresett as it is; the search text is
            // updated only when the name text changes.
            jogcimwind.Sorrend = 0;
            JogcimPopupVisible = true;
        }

        private void tbLetiltJogcimNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (jogcimwind != null && m_LetiltTipusRecord != null)
            {
                jogcimwind.Keresett = m_LetiltTipusRecord.LetiltJogcimNev;
            }
        }

        private void tbLetiltJogcimNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Same accept rule as the code box, but it checks the name text.
                if (!String.IsNullOrWhiteSpace(LetiltTipusRecord.LetiltJogcimNev))
                    JogcimVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    JogcimPopupVisible = false;
                }
            }
        }

        private void NoPopupGotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// A single place to close every lookup popup; focus handlers on other fields and
        /// application deactivation both call it before anything else opens.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            JogcimPopupVisible = false;
        }


        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the detach work has already run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Host window handlers and the lookup's grid handler are removed so the host and the
        /// lookup stop referencing this dialog. Because the work runs even when disposing is false,
        /// calling it from a finalizer would touch managed objects. The
        /// Application.Current.Deactivated handler is removed here too.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, which matters because jogcimwind is set to null below
            // and a second pass would dereference it.
            if (disposed)
                return;

            if (disposing)
            {
                // Free any other managed objects here.
            }

            if (wj != null)
            {
                wj.LocationChanged -= wj_LocationChanged;
                wj.SizeChanged -= wj_SizeChanged;
            }

            jogcimwind.JogcimListDataGrid.MouseDoubleClick -= JogcimListDataGrid_MouseDoubleClick;
            jogcimwind = null;
            // Removes the lookup control from the popup panel, so the panel no longer holds it
            // after its grid handler is detached.
            stJogcim.Children.Clear();
            // Drops every PropertyChanged subscriber, including bindings, so none of them keeps a
            // reference to this window.
            PropertyChanged = null;
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
    }
}
