/*
 * Presents the year's SzepKartya parameter record for viewing and editing, and stores it through
 * the data provider. The constructor builds an expression evaluator over a shared
 * BerKifejezesParameter, then loads the stored parameter for the active year or starts a new
 * record when none exists. Editing follows a Modosit, then Tarol or Megsem cycle that brackets the
 * record's BeginEdit, EndEdit and CancelEdit. Tarolhat gates saving on edit mode and on a count of
 * binding validation errors. The formula buttons record which formula is being edited in
 * m_ParSorSzam and open a modal expression editor, whose Closed handler writes the result back
 * into that formula.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

using System.Windows.Controls.Primitives;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_szepkartyaparam.xaml
    /// </summary>
    public partial class wind_szepkartyaparam : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Editable wrapper bound to the view; its Record is what gets persisted, and its
        /// SzepKartyaPar is converted into that record on save.
        /// </summary>
        private EditableSzepKartyaParameterRecord m_SzepKartyaParRecord;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Copied once from prgvar.Aktidoszak_id when the control is created, so loading and saving
        /// use that year even if the active period later changes.
        /// </summary>
        private short m_Ev = prgvar.Aktidoszak_id;
        /// <summary>
        /// Net number of active binding validation errors, maintained by Validation_Error; saving
        /// is blocked while it is above zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private BerKifejezesParameter m_BerPar = null;
        /// <summary>
        /// Evaluator shared by the record and by every expression editor opened here, so formulas
        /// are parsed with the same registered interpreters.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert = null;
        private bool m_IsSzallasFocused = false;
        private short m_UjRecord = 0;
        /// <summary>
        /// Which formula the open expression editor targets: 1 Szallas, 2 Szabadido (also used by
        /// the Aktív Magyarok button), 3 Vendeglatas; kifwind_Closed reads it back.
        /// </summary>
        private short m_ParSorSzam = 0;

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public wind_szepkartyaparam(berdataprovider DBClient)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;
            m_BerPar = new BerKifejezesParameter(dbclient);

            // All three interpreters share m_BerPar, so function, name and other-token resolution
            // see the same parameter set.
            m_KifKiert = new KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));

            // The calculation date is the first day of the active year, e.g. 2024 gives
            // 2024-01-01.
            m_BerPar.Szamfejtdat = new DateTime(prgvar.Aktidoszak_id, 1, 1);
            m_BerPar.GlobalisValtozoTolt();

            // m_UjRecord is 0 when the year has no stored parameter yet and 1 when one exists. It
            // is passed to EvdeVioParamParamMuv to choose how the record is written.
            EvdeVioParam asp = dbclient.GetEvdeVioParam(m_Ev, (short)Evdeviotipus.Szepkartya);
            if (asp == null)
            {
                m_SzepKartyaParRecord = new EditableSzepKartyaParameterRecord(dbclient, m_KifKiert);
                m_UjRecord = 0;
            }
            else 
            {
                m_SzepKartyaParRecord = new EditableSzepKartyaParameterRecord(dbclient, asp, m_KifKiert);
                m_UjRecord = 1;
            }          
        }

        public EditableSzepKartyaParameterRecord SzepKartyaParRecord
        {
            get
            {
                return m_SzepKartyaParRecord;
            }

            set
            {
                m_SzepKartyaParRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzepKartyaParRecord"));
            }
        }

        /// <summary>
        /// True only for years before 2023, e.g. 2022 gives true and 2023 gives false.
        /// </summary>
        public bool SzepKartyaBontva
        {
            get 
            {
                return prgvar.Aktidoszak_id < 2023;
            }
        }

        /// <summary>
        /// True from 2025 on; Szerkesztes uses the same threshold to rename the second formula.
        /// </summary>
        public bool AktivMagyarokKell
        {
            get
            {
                return prgvar.Aktidoszak_id > 2024;
            }
        }

        public bool Minovels
        {
            get
            {
                return prgvar.IsMinovels;
            }
        }

        public bool IsSzallasFocused
        {
            get
            {
                return m_IsSzallasFocused;
            }

            // Assigning the value it already holds first drops it to false and notifies, then sets
            // it again and notifies, so each ButtonModosit_Click presents bindings with a fresh
            // false-to-true change.
            set
            {
                if (m_IsSzallasFocused == value)
                {
                    m_IsSzallasFocused = false;
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsSzallasFocused"));
                }
                m_IsSzallasFocused = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsSzallasFocused"));
            }
        }

        /// <summary>
        /// Saving is allowed only while editing and with no validation errors; every change to
        /// either input raises PropertyChanged for this name.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0 && m_SzepKartyaParRecord.InEditMode);
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string err = String.Empty;
            // Converts the edited parameters into the record's parameter field before the write,
            // so the stored record carries the current values.
            m_SzepKartyaParRecord.Record.parameter = dbclient.SzepKartyaParamXmlbe(m_SzepKartyaParRecord.SzepKartyaPar);
            if (dbclient.EvdeVioParamParamMuv(m_SzepKartyaParRecord.Record,m_UjRecord,ref err))
            {
                // After a successful first save the record exists, so later saves in this session
                // use the existing-record mode.
                m_UjRecord = 1;
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // Commits the edit, leaves edit mode, then re-announces Tarolhat because it
                // depends on InEditMode. On failure the record stays in edit mode so the user can
                // retry.
                m_SzepKartyaParRecord.EndEdit();
                SzepKartyaParRecord.InEditMode = false;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Reverts to the values captured at BeginEdit and leaves edit mode.
            m_SzepKartyaParRecord.CancelEdit();
            SzepKartyaParRecord.InEditMode = false;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            SzepKartyaParRecord.InEditMode = true;
            SzepKartyaParRecord.BeginEdit();
            IsSzallasFocused = true;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Opens the modal expression editor for the formula chosen by m_ParSorSzam, starting from
        /// that formula's current text. With a value outside 1 to 3 the editor opens with an empty
        /// expression and no title suffix.
        /// </summary>
        private void Szerkesztes()
        {
            string kif = String.Empty;
            string title = String.Empty;
            switch (m_ParSorSzam)
            {
                case 1:
                    kif = m_SzepKartyaParRecord.SzallasKeplet;
                    title = "Szálláshely alszámlára utalandó";
                    break;
                case 2:
                    kif = m_SzepKartyaParRecord.SzabadidoKeplet;
                    // Same year threshold as AktivMagyarokKell: from 2025 the second formula is
                    // labelled Aktív Magyarok.
                    if (prgvar.Aktidoszak_id > 2024)
                    {
                        title = "Aktív Magyarok alszámlára utalandó";
                    } else
                    {
                        title = "Szabadido alszámlára utalandó";
                    }
                    break;
                case 3:
                    kif = m_SzepKartyaParRecord.VendeglatasKeplet;
                    title = "Vendeglátás alszámlára utalandó";
                    break;

            }
            KifSzerkWindow kifwind = new KifSzerkWindow(dbclient, kif, m_KifKiert);
            kifwind.Owner = Window.GetWindow(this);
            kifwind.WindowTitle = "Kifejezés szerkesztő - " + title;
            kifwind.Alkkar = String.Empty;
            kifwind.Jogcimkod = String.Empty;
            kifwind.SzamfejtPar = true;
            kifwind.Ev = m_Ev;
            // The handler is attached before ShowDialog; because the dialog is modal, m_ParSorSzam
            // cannot change before Closed fires.
            kifwind.Closed += new EventHandler(kifwind_Closed);
            kifwind.ShowDialog();
        }

        /// <summary>
        /// Writes the edited expression into the formula selected by m_ParSorSzam only when the
        /// dialog closed with a true DialogResult; any other result leaves the formula unchanged.
        /// </summary>
        void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow kif = sender as KifSzerkWindow;

            if (kif != null)
            {
                // Detaches itself so the closed window keeps no reference back to this control.
                kif.Closed -= kifwind_Closed;

                // Ha rákattintottak az Ok-ra a kifejezésszerkesztőben
                if (kif.DialogResult.HasValue && kif.DialogResult.Value)
                {
                    switch (m_ParSorSzam)
                    {
                        case 1:
                            m_SzepKartyaParRecord.SzallasKeplet = kif.Kifejezes;
                            break;
                        case 2:
                            m_SzepKartyaParRecord.SzabadidoKeplet = kif.Kifejezes;
                            break;
                        case 3:
                            m_SzepKartyaParRecord.VendeglatasKeplet = kif.Kifejezes;
                            break;
                    }
                }
            }
        }

        private void SzallasSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 1;
            Szerkesztes();
        }

        private void SzabadidoSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 2;
            Szerkesztes();
        }

        private void VendeglatasSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 3;
            Szerkesztes();
        }

        /// <summary>
        /// Alt+T acts as a save shortcut; with Alt held, WPF reports the letter in SystemKey rather
        /// than Key. The click is raised only when Tarolhat is true, matching the button's own
        /// gate.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Each Added increments and each Removed decrements the count, e.g. two added and one
        /// removed leaves 1, so Tarolhat stays false.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Uses slot 2, the same SzabadidoKeplet the Szabadido button edits; only the title differs
        /// by year.
        /// </summary>
        private void AktivMagyarokSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 2;
            Szerkesztes();
        }
    }
}
