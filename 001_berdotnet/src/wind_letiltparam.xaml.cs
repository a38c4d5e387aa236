/*
 * Provides an editor control for the LetiltParam record of the active period year. The constructor
 * builds an expression evaluator around a shared BerKifejezesParameter, then loads the stored
 * record for that year or starts an empty one. Editing follows a fixed cycle: Modosit enters edit
 * mode through BeginEdit, and each formula button opens a modal expression editor whose accepted
 * result is written back. Tarol serializes the parameters and saves them, while Megsem reverts
 * through CancelEdit. Tarolhat gates saving and combines a running count of validation errors with
 * the record's edit mode.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_letiltparam.xaml
    /// </summary>
    public partial class wind_letiltparam : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider handed in by the caller; it is used for loading, serialization and saving,
        /// and is passed on to the record and to every expression editor window.
        /// </summary>
        private berdataprovider dbclient = null;

        private EditableLetiltParamRecord m_LetiltParRecord;
        /// <summary>
        /// Read once when the control is created, so the year used for loading, for the evaluator
        /// date and for the editor window stays fixed even if prgvar.Aktidoszak_id changes later.
        /// </summary>
        private short m_Ev = prgvar.Aktidoszak_id;

        /// <summary>
        /// Net number of WPF validation errors currently shown; saving is allowed only while it is
        /// zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private BerKifejezesParameter m_BerPar = null;
        private KifejezesKiertekelo m_KifKiert = null;

        private bool m_IsLetiltAlapFocused = false;
        /// <summary>
        /// Passed to LetiltParamMuv on save: 0 when no record existed for the year, 1 when one was
        /// loaded or after a successful save.
        /// </summary>
        private short m_UjRecord = (short)0;
        /// <summary>
        /// Set by each formula button right before Szerkesztes and read again in kifwind_Closed, so
        /// the value chosen when the editor opened decides which formula receives the result; the
        /// initial 0 matches no case.
        /// </summary>
        private short m_LetiltParamFajta = (short)0;
        /* -----------------------------------------------------------
            1-   letiltAlapKeplet,
            2-   minimumNettoKeplet,
            3-   letiltassalCsokkentettNettoKeplet,
            4-   korlatozasNelkuliJovedelemHatarKeplet,
            5-   letiltGyerektartasAlapKeplet*/

        public event PropertyChangedEventHandler PropertyChanged;
        public wind_letiltparam(berdataprovider DBClient)
        {
            InitializeComponent();
            // XAML bindings resolve against this control, so LetiltParRecord, Tarolhat and
            // IsLetiltAlapFocused are the binding sources.
            this.DataContext = this;

            dbclient = DBClient;

            m_BerPar = new BerKifejezesParameter(dbclient);
            // One evaluator instance is shared with the record and with every editor window, and
            // all three interpreters registered below work over the same m_BerPar.
            m_KifKiert = new KifejezesKiertekelo(true);

            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));

            // The evaluation date is set to the first day of the active year before
            // GlobalisValtozoTolt runs on the same parameter object.
            m_BerPar.Szamfejtdat = new DateTime((int)prgvar.Aktidoszak_id, 1, 1);
            m_BerPar.GlobalisValtozoTolt();


            // A null result means nothing is stored yet for m_Ev; the branch chosen here also sets
            // the m_UjRecord flag that TarolButton_Click passes to the save.
            LetiltParam item = dbclient.GetLetiltParam(m_Ev);
            if (item == null)
            {
                ///Ha meg nincs adat tárolva
                m_LetiltParRecord = new EditableLetiltParamRecord(dbclient, m_KifKiert);
                m_UjRecord = (short)0;
            }
            else
            {
                m_LetiltParRecord = new EditableLetiltParamRecord(dbclient, item, m_KifKiert);
                m_UjRecord = (short)1;
            }
        }

        public EditableLetiltParamRecord LetiltParRecord
        {
            get { return m_LetiltParRecord; }
            set
            {
                m_LetiltParRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltParRecord"));
            }
        }
        /// <summary>
        /// Read from prgvar on each access and never announced through PropertyChanged, so bindings
        /// see only the value present when they evaluate.
        /// </summary>
        public bool Minovels { get { return prgvar.IsMinovels; } }

        public bool IsLetiltAlapFocused
        {
            get { return m_IsLetiltAlapFocused; }
            set
            {
                // When the value is unchanged, a false notification is raised first and then the
                // real value again, so a binding sees a change even if focus was already
                // requested, for example on a second press of Modosit.
                if (m_IsLetiltAlapFocused == value)
                {
                    m_IsLetiltAlapFocused = false;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLetiltAlapFocused"));
                }

                m_IsLetiltAlapFocused = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsLetiltAlapFocused"));
            }
        }


        /// <summary>
        /// Computed on demand and never raised by itself, so every handler that changes the error
        /// count or the edit mode raises PropertyChanged for Tarolhat explicitly.
        /// </summary>
        public bool Tarolhat { get { return (m_ErrorCount == 0) && m_LetiltParRecord.InEditMode; } }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string _error = string.Empty;
            // The parameter set is converted to XML into Record.parameter before the save, because
            // LetiltParamMuv receives only Record.
            m_LetiltParRecord.Record.parameter = dbclient.LetiltParameterXmlbe(m_LetiltParRecord.LetiltPar);
            // On failure the error text filled by the call is shown, and the record stays in edit
            // mode with its changes so the user can retry or cancel.
            if (dbclient.LetiltParamMuv(m_LetiltParRecord.Record, m_UjRecord, ref _error))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_LetiltParRecord.EndEdit();
                LetiltParRecord.InEditMode = false;
                // After a successful save the record exists in the store, so later saves from this
                // control pass 1.
                m_UjRecord = (short)1;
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
            m_LetiltParRecord.CancelEdit();
            LetiltParRecord.InEditMode = false;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // Edit mode is switched on before BeginEdit; focus is then requested and Tarolhat is
            // refreshed, becoming true only if no validation error remains.
            LetiltParRecord.InEditMode = true;
            LetiltParRecord.BeginEdit();
            IsLetiltAlapFocused = true;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Opens a modal expression editor on the formula chosen by m_LetiltParamFajta, with a
        /// matching title; a value that matches no case opens the editor on an empty expression
        /// with a title ending in the separator.
        /// </summary>
        private void Szerkesztes()
        {
            string _kifejezes = string.Empty;
            string _labelName = string.Empty;

            switch (m_LetiltParamFajta)
            {
                case (short)1:
                    _kifejezes = m_LetiltParRecord.LetiltAlapKeplet;
                    _labelName = "Letiltás alapjának képlete";
                    break;
                case (short)2: _kifejezes = m_LetiltParRecord.MinimumNettoKeplet; _labelName = "Figyelembe veendő minimum nettó érték képlete"; break;
                case (short)3: _kifejezes = m_LetiltParRecord.LetiltassalCsokkentettNettoKeplet; _labelName = "Letiltásokkal csökkentett nettó bér képlete"; break;
                case (short)4: _kifejezes = m_LetiltParRecord.KorlatozasNelkuliJovedelemHatarKeplet; _labelName = "Korlátozás nélkül végrehajtás alá vonható jövedelem alsó határának képlete"; break;
                case (short)5: _kifejezes = m_LetiltParRecord.LetiltGyerektartasAlapKeplet; _labelName = "Gyerektartás letiltás alapjának képlete"; break;
            }


            // Passing the shared evaluator lets the editor interpret the expression with the same
            // interpreters the record uses.
            KifSzerkWindow kifwind = new KifSzerkWindow(dbclient, _kifejezes, m_KifKiert);
            kifwind.Owner = Window.GetWindow(this);
            kifwind.WindowTitle = "Kifejezés szerkesztő - " + _labelName;
            kifwind.Alkkar = string.Empty;
            kifwind.Jogcimkod = string.Empty;

            kifwind.SzamfejtPar = true;
            kifwind.Ev = m_Ev;

            // The handler is attached before ShowDialog because ShowDialog blocks until the window
            // closes; Closed is raised before it returns, so the write-back happens inside
            // kifwind_Closed.
            kifwind.Closed += new EventHandler(kifwind_Closed);
            kifwind.ShowDialog();
        }

        private void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow kifwind = sender as KifSzerkWindow;
            if (kifwind != null)
            {
                // Each Szerkesztes creates a new window, so the subscription is removed once it
                // has handled its single close.
                kifwind.Closed -= kifwind_Closed;
                // Only an explicit true result copies Kifejezes back; false or null, such as
                // closing through the title bar, leaves the formula unchanged.
                if (kifwind.DialogResult.HasValue && kifwind.DialogResult.Value)
                {
                    switch (m_LetiltParamFajta)
                    {
                        case (short)1: m_LetiltParRecord.LetiltAlapKeplet = kifwind.Kifejezes; break;
                        case (short)2: m_LetiltParRecord.MinimumNettoKeplet = kifwind.Kifejezes; break;
                        case (short)3: m_LetiltParRecord.LetiltassalCsokkentettNettoKeplet = kifwind.Kifejezes; break;
                        case (short)4: m_LetiltParRecord.KorlatozasNelkuliJovedelemHatarKeplet = kifwind.Kifejezes; break;
                        case (short)5: m_LetiltParRecord.LetiltGyerektartasAlapKeplet = kifwind.Kifejezes; break;
                    }
                }
            }
        }

        private void LetiltAlapSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_LetiltParamFajta = 1;
            Szerkesztes();
        }

        private void LetiltGyerektartasAlapSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_LetiltParamFajta = 5;
            Szerkesztes();
        }

        private void MinimumNettoKepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_LetiltParamFajta = 2;
            Szerkesztes();
        }

        private void LetiltassalCsokkentettNettoKepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_LetiltParamFajta = 3;
            Szerkesztes();
        }

        private void KorlatozasNelkuliJovedelemHatarKepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_LetiltParamFajta = 4;
            Szerkesztes();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // Alt combinations arrive as Key.System with the actual key in SystemKey; the equality
            // check requires Alt alone, so Ctrl+Alt+T is ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising the routed Click runs TarolButton_Click exactly as a mouse click
                        // would, and only while saving is allowed.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Any action other than Added decrements the count, after which the Tarolhat
            // notification is raised.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
