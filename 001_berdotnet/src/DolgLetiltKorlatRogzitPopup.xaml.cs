/*
 * Two modal editors, each working on one editable record. The first,
 * `DolgLetiltKorlatRogzitPopup`, handles `EditableDolgLetiltKorlatRecord`; the second,
 * `DolgLetiltMasuttPopup`, handles `EditableDolgLetiltMasuttRecord`. Each calls `BeginEdit` when
 * constructed. A save that the provider accepts is committed with `EndEdit` and closes the dialog
 * with `DialogResult` true. Cancelling, or closing with no result, rolls back with `CancelEdit`.
 * Binding validation errors are counted so that `Tarolhat` is true only at zero, and Alt+T (store,
 * gated by `Tarolhat`) and Alt+S (cancel) mirror the two buttons. The first editor also warns
 * about related `Szfej` entries and marks them after saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.ComponentModel;

namespace berdotnet
{
    // Letiltás korlátozás figyelmen kívül hagyása adatainak a rögzítése popup
    public partial class DolgLetiltKorlatRogzitPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        /// <summary>
        /// Number of validation errors currently reported by bindings; `Tarolhat` is derived from
        /// it.
        /// </summary>
        private int m_ErrorCount = 0;

        private EditableDolgLetiltKorlatRecord m_DolgLetiltKorlatRecord;
        /// <summary>
        /// Set once an insert has succeeded. Example: a new record is inserted, then an `Szfej`
        /// save fails and the dialog stays open. Pressing store again sends `Modositas` instead of
        /// a second `Rogzites`.
        /// </summary>
        private bool m_LetiltKorlatTarolva = false;

        private berdataprovider dbclient = null;
        public DolgLetiltKorlatRogzitPopup(berdataprovider DBClient, EditableDolgLetiltKorlatRecord letoltkorlatrec)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            DolgLetiltKorlatRecord = letoltkorlatrec;
            // Editing starts before the window is shown, so every exit path must end with either
            // `EndEdit` or `CancelEdit`.
            DolgLetiltKorlatRecord.BeginEdit();
            // Closing through the title bar or `Close()` leaves `DialogResult` null and rolls the
            // edit back. Setting `DialogResult` closes the window with a non-null value, so this
            // rollback is skipped after store or cancel.
            this.Closing += (s, e) => { if (this.DialogResult == null) DolgLetiltKorlatRecord.CancelEdit(); };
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

        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }

        // Letiltás korlátozás figyelmen kívül hagyás adatának rögzítése
        public EditableDolgLetiltKorlatRecord DolgLetiltKorlatRecord
        {
            get { return m_DolgLetiltKorlatRecord; }
            set
            {
                m_DolgLetiltKorlatRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltKorlatRecord"));
            }
        }

        /// <summary>
        /// Each `Added` action increments the count and any other action decrements it. `Tarolhat`
        /// is re-announced so that bindings depending on it update.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Confirms first when the provider reports related `Szfej` entries, listing their distinct
        /// dates. The record is then validated, saved as insert or update, and each related entry
        /// is marked. On any failure the error box is shown and the window stays open with the edit
        /// still pending, so the user can retry or cancel.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            bool mehet = true;

            List<Szfej> szfejek = dbclient.VanSzfejLetiltKorlathoz(DolgLetiltKorlatRecord.Record);

            var datumok = szfejek.Select(sz => sz.fej_datum).ToList().Distinct();

            if (szfejek != null && szfejek.Count > 0)
            {
                mehet = (MessageBox.Show("A letiltás korlátozás nélküli végrehajtásának figyelmen kívül hagyása befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine +
                            datumok.Aggregate("", (current, d) => current + ((current != "" ? "," : "") + d.ToString("yyyy.MM.dd"))) + Environment.NewLine +
                            "Amennyiben módosítja, számoltassa át a fenti számfejtéseket." + Environment.NewLine +
                            "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK);
            }

            bool mentesbolhiba=false;

            if (mehet)
            {
                if (DolgLetiltKorlatRecord.IsValid())
                {
                    string sreturn = string.Empty;
                    // Inserts only for a new record that has not yet been stored by an earlier
                    // attempt in this dialog; otherwise it updates.
                    if (!dbclient.DolgLetiltKorlatMuv(DolgLetiltKorlatRecord.Record, (DolgLetiltKorlatRecord.UjLetiltKorlat && !m_LetiltKorlatTarolva) ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sreturn))
                    {
                        mentesbolhiba = true;
                    }
                    else
                    {
                        m_LetiltKorlatTarolva = true;
                    }
                    if (!mentesbolhiba)
                    {
                        if (szfejek != null && szfejek.Count > 0)
                        {
                            foreach (Szfej szf in szfejek)
                            {
                                // Same marking as in the delete path of the list window: value 6,
                                // saved with code 1, stopping at the first failure.
                                szf.fej_hibasszamfejt = 6;
                                if (!dbclient.SzfejMuv(szf, 1, ref sreturn))
                                {
                                    mentesbolhiba = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (mentesbolhiba)
                    {
                        MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + sreturn, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Commits the edit before closing. The true `DialogResult` is what the
                        // parent's `Closed` handler checks.
                        DolgLetiltKorlatRecord.EndEdit();
                        this.DialogResult = true;
                    }
                }
                else
                {
                    MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rolls back first, so the false result closes the window without the `Closing`
            // handler cancelling again.
            DolgLetiltKorlatRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The modifiers must be exactly Alt. With Alt held, WPF reports the letter in
            // `SystemKey` and not in `Key`.
            if (e.KeyboardDevice.Modifiers == (System.Windows.Input.ModifierKeys.Alt))
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        // Checks `Tarolhat` so the shortcut cannot store while validation errors
                        // are present.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case System.Windows.Input.Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += delegate { this.DragMove(); };
        }
    }


    // LetiltMegfizetetMasutt adatainak a rögzítése popup
    public partial class DolgLetiltMasuttPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        /// <summary>
        /// Counts active binding validation errors, as in the other editor; `Tarolhat` is true only
        /// at zero.
        /// </summary>
        private int m_ErrorCount = 0;

        private EditableDolgLetiltMasuttRecord m_DolgLetiltMasuttRecord;

        private berdataprovider dbclient = null;
        public DolgLetiltMasuttPopup(berdataprovider DBClient, EditableDolgLetiltMasuttRecord megfizrec)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            DolgLetiltMasuttRecord = megfizrec;
            // Editing starts here, and store, cancel or a close without result ends it.
            DolgLetiltMasuttRecord.BeginEdit();
            // A close with no `DialogResult` rolls back the edit, as in the other editor.
            this.Closing += (s, e) => { if (this.DialogResult == null) DolgLetiltMasuttRecord.CancelEdit(); };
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

        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }

        // Letiltás Megfizetett masrészlet rekord
        public EditableDolgLetiltMasuttRecord DolgLetiltMasuttRecord
        {
            get { return m_DolgLetiltMasuttRecord; }
            set
            {
                m_DolgLetiltMasuttRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltMasuttRecord"));
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // No related-entry check here: after validation, the record is saved once and the
            // dialog closes on success.
            if (DolgLetiltMasuttRecord.IsValid())
            {
                string sreturn = String.Empty;
                // The operation is chosen only by `UjDolgLetiltMasutt`; there is no flag for a
                // record that was already stored.
                if (!dbclient.DolgLetiltMasuttMuv(DolgLetiltMasuttRecord.Record, DolgLetiltMasuttRecord.UjDolgLetiltMasutt ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sreturn))
                {
                    // On failure the window stays open with the edit still pending.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + sreturn, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    DolgLetiltMasuttRecord.EndEdit();
                    // Closes the dialog so the opener can read a true result.
                    this.DialogResult = true;
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DolgLetiltMasuttRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Same exact-Alt check and `SystemKey` use as in the other editor.
            if (e.KeyboardDevice.Modifiers == (System.Windows.Input.ModifierKeys.Alt))
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case System.Windows.Input.Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += delegate { this.DragMove(); };
        }
    }
}
