/*
 * Lets the user view, edit and save one stored record of formula strings used for wage-subsidy
 * calculations in the current period year. The constructor builds an expression evaluator around a
 * shared parameter object set to January of that year, then loads the record fetched for (year, 3)
 * or starts an empty one. Each edit button stores a slot number from 1 to 20 in m_ParSorSzam and
 * calls Szerkesztes, which opens a modal expression editor. The editor's Closed handler reads the
 * same slot number to write the result back. Tarolhat is recomputed from the validation error
 * count and edit mode and re-announced after every change to either.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BerKifejezesKiertekelo;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_BerkoltselszamoloParam.xaml
    /// </summary>
    public partial class wind_berkoltselszamoloparam : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider passed in by the host; it is used for loading, saving, XML conversion and
        /// handed on to the evaluator parameters and the editor window.
        /// </summary>
        private berdataprovider dbclient = null;
        private EditableBerTamogatasParameterRecord m_BertamParRecord;
        /// <summary>
        /// Initialized from the global period before the constructor runs; the same value also
        /// builds the January dates below.
        /// </summary>
        private short m_Ev = prgvar.Aktidoszak_id;
        /// <summary>
        /// Net count of current binding validation errors, kept by Validation_Error; any value
        /// above zero blocks saving through Tarolhat.
        /// </summary>
        private int m_ErrorCount = 0;
        private BerKifejezesParameter m_BerPar = null;
        /// <summary>
        /// One evaluator instance is shared by the record and by every editor window opened from
        /// here, so they all use the same registered interpreters.
        /// </summary>
        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
        private short m_UjRecord = 0;
        /// <summary>
        /// Slot number of the formula being edited. Szerkesztes and kifwind_Closed both switch on
        /// it, so it must not change between opening the editor and its closing; ShowDialog's
        /// modality keeps it stable.
        /// </summary>
        private short m_ParSorSzam = 0;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public wind_berkoltselszamoloparam(berdataprovider DBClient)
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this control, so BertamParRecord, Tarolhat and
            // Minovels are the bindable surface.
            this.DataContext = this;
            dbclient = DBClient;

            m_BerPar = new BerKifejezesParameter(dbclient);
            
            m_KifKiert = new KifejezesKiertekeloLib.KifejezesKiertekelo(true);
            // All three interpreters receive the same m_BerPar, so the dates and globals set on it
            // below apply to whatever they evaluate.
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));
            
            // Settlement date and the from/to range cover January 1 to 31 of the active year,
            // giving the interpreters a one-month window inside that year.
            m_BerPar.Szamfejtdat = new DateTime(prgvar.Aktidoszak_id, 1, 1);
            m_BerPar.Datumtol = new DateTime(prgvar.Aktidoszak_id, 1, 1);
            m_BerPar.Datumig = new DateTime(prgvar.Aktidoszak_id, 1, 31);
            
            // Called only after the three dates are assigned, so anything it reads from m_BerPar
            // already sees them.
            m_BerPar.GlobalisValtozoTolt();

            EvdeVioParam adsz = dbclient.GetEvdeVioParam(m_Ev, 3);

            // A null result means nothing is stored yet for this year, so an empty record is
            // created and the first save inserts it.
            if (adsz == null)
            {
                m_BertamParRecord = new EditableBerTamogatasParameterRecord(dbclient, m_KifKiert);
                // m_UjRecord is passed to EvdeVioParamParamMuv when saving: 0 for a record that
                // does not exist yet, 1 for one already stored.
                m_UjRecord = 0;
            }
            else
            {
                m_BertamParRecord = new EditableBerTamogatasParameterRecord(dbclient, adsz, m_KifKiert);
                m_UjRecord = 1;   // update-kell majd
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged so bindings pick up a replaced record; the constructor
        /// writes the field directly because bindings are not yet in use at that point.
        /// </summary>
        public EditableBerTamogatasParameterRecord BertamParRecord
        {
            get
            {
                return m_BertamParRecord;
            }
            set
            {
                m_BertamParRecord = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("BertamParRecord"));

            }
        }

        /// <summary>
        /// Read straight from the global flag with no change notification, so bindings see whatever
        /// value it has when they evaluate.
        /// </summary>
        public bool Minovels
        {
            get
            {
                return prgvar.IsMinovels;
            }
        }

        /// <summary>
        /// True only while no validation error is pending and the record is in edit mode. Because
        /// it is computed, each method that changes either input raises PropertyChanged for it by
        /// hand.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0) && m_BertamParRecord.InEditMode;
            }
        }

        /// <summary>
        /// Maps the current slot number to the formula text to edit and the caption shown in the
        /// editor title, then opens the editor modally. For slot 4 the editor starts with
        /// Tamogatas_Keplet and the title ends with the 100% support caption. A slot outside 1–20
        /// leaves both strings empty, and the closing handler then writes nothing back.
        /// </summary>
        private void Szerkesztes()
        {
            string kif = string.Empty;
            string felirat = string.Empty;

            switch (m_ParSorSzam)
            {
                case 1:
                    kif = m_BertamParRecord.LedolgNap_Keplet;
                    felirat = "Ledolgozott munkanapok száma";
                    break;
                case 2:
                    kif = m_BertamParRecord.Brutto_Keplet;
                    felirat = "Számfejtett bruttó bér";
                    break;
                case 3:
                    kif = m_BertamParRecord.Szocho_Keplet;
                    felirat = "Szociális hozzájárulási adó tényleges átutalt összege";
                    break;
                case 4:
                    kif = m_BertamParRecord.Tamogatas_Keplet;
                    felirat = "6+3 havi 100% igényelt támogatás összege";
                    break;
                case 5:
                    kif = m_BertamParRecord.Tamogatas50_Keplet;
                    felirat = "5 havi 50% igényelt támogatás összege";
                    break;
                case 6:
                    kif = m_BertamParRecord.Tamogatas31_Keplet;
                    felirat = "3+1 havi 50% munkahelymegőrző bértámogatás ";
                    break;
                case 7:
                    kif = m_BertamParRecord.Tamogatas84_Keplet;
                    felirat = "8+4 havi 100% bérköltség támogatás ";
                    break;
                case 8:
                    kif = m_BertamParRecord.Tamogatas33_Keplet;
                    felirat = "3+3 havi kutatási, fejlesztési és innovációs szektor bértámogatás ";
                    break;
                case 9:
                    kif = m_BertamParRecord.DiakMunka_Keplet;
                    felirat = "Nyári diákmunka";
                    break;
                case 10:
                    kif = m_BertamParRecord.Tamogatas_6havi50_Keplet;
                    felirat = "6 havi 50% bér+járulék, max 100 eFT támogatás";
                    break;
                case 11:
                    kif = m_BertamParRecord.Tamogatas_Ifjusagi_Keplet;
                    felirat = "90 napos Ifjúsági operatív program támogatás";
                    break;
                case 12:
                    kif = m_BertamParRecord.UtAMunkaeropiacra_Keplet;
                    felirat = "Út a munkaerőpiacra 50%";
                    break;
                case 13:
                    kif = m_BertamParRecord.Tamogatas_Hatranyos_Keplet;
                    felirat = "Hátrányos helyzetűek munkatapasztalat-szerzést elősegítő támogatása";
                    break;
                case 14:
                    kif = m_BertamParRecord.UtAMunkaeropiacra75_Keplet;
                    felirat = "Út a munkaerőpiacra 75%";
                    break;
                case 15:
                    kif = m_BertamParRecord.Tamogatas_Minimis6havi50_Keplet;
                    felirat = "Legfeljebb 6 havi 50% vállalkozások munkaerő (de minimis) támogatás";
                    break;
                case 16:
                    felirat = "Ifjúsági garancia Plusz program bértámogatás";
                    kif = m_BertamParRecord.IfiPlusBertam_Keplet;
                    break;
                case 17:
                    felirat = "Ifjúsági garancia Plusz program lakhatási támogatás";
                    kif = m_BertamParRecord.IfiPlusLakhatas_Keplet;
                    break;
                case 18:
                    felirat = "Ifjúsági garancia Plusz program utazási támogatás";
                    kif = m_BertamParRecord.IfiPlusUtazas_Keplet;
                    break;
                case 19:
                    felirat = "Ifjúsági garancia Plusz program képzési támogatás";
                    kif = m_BertamParRecord.IfiPlusKepzes_Keplet;
                    break;
                case 20:
                    kif = m_BertamParRecord.Tamogatas_Fix60HaviCsoportmentesseg_Keplet;
                    felirat = "Fix 6 havi 50%-os a csoportmentességi rendelet 32. cikke szerinti bértámogatás";
                    break;
            }

            // The editor starts from the current formula and evaluates with the shared evaluator,
            // so it sees the same interpreters and January parameters.
            KifSzerkWindow kifwind = new KifSzerkWindow(dbclient, kif, m_KifKiert);
            // Setting the owner keeps the modal editor above the window that hosts this control.
            kifwind.Owner = Window.GetWindow(this);
            kifwind.WindowTitle = "Kifejezés szerkesztő - " + felirat;
            kifwind.Alkkar = string.Empty;
            kifwind.Jogcimkod = string.Empty;
            kifwind.SzamfejtPar = true;
            kifwind.Ev = m_Ev;
            // Subscribed before ShowDialog so the result is handled when the dialog closes;
            // ShowDialog returns only after Closed has run, so the record is already updated when
            // Szerkesztes returns.
            kifwind.Closed += new EventHandler(kifwind_Closed);
            kifwind.ShowDialog();
        }

        /// <summary>
        /// Writes the edited expression back into the formula property selected by m_ParSorSzam,
        /// which still holds the slot chosen by the button because the dialog was modal.
        /// </summary>
        private void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow kifwind = sender as KifSzerkWindow;
            if (kifwind != null)
            {
                // A fresh delegate for the same target and method compares equal, so this removes
                // the subscription made in Szerkesztes and does not leave the window referenced
                // through the handler.
                kifwind.Closed -= new EventHandler(kifwind_Closed);

                // Only a true DialogResult counts as acceptance; cancelling or closing the window
                // leaves it false or null and the formula unchanged.
                if (kifwind.DialogResult.HasValue && kifwind.DialogResult.Value)
                {
                    // Slot numbers here must match the cases in Szerkesztes one for one, or an
                    // edited formula would be stored in a different field than the one that was
                    // shown.
                    switch (m_ParSorSzam)
                    {
                        case 1:
                            m_BertamParRecord.LedolgNap_Keplet = kifwind.Kifejezes;
                            break;
                        case 2:
                            m_BertamParRecord.Brutto_Keplet = kifwind.Kifejezes;
                            break;
                        case 3:
                            m_BertamParRecord.Szocho_Keplet = kifwind.Kifejezes;
                            break;
                        case 4:
                            m_BertamParRecord.Tamogatas_Keplet = kifwind.Kifejezes;
                            break;
                        case 5:
                            m_BertamParRecord.Tamogatas50_Keplet = kifwind.Kifejezes;
                            break;
                        case 6:
                            m_BertamParRecord.Tamogatas31_Keplet = kifwind.Kifejezes;
                            break;
                        case 7:
                            m_BertamParRecord.Tamogatas84_Keplet = kifwind.Kifejezes;
                            break;
                        case 8:
                            m_BertamParRecord.Tamogatas33_Keplet = kifwind.Kifejezes;
                            break;
                        case 9:
                            m_BertamParRecord.DiakMunka_Keplet = kifwind.Kifejezes;
                            break;
                        case 10:
                            m_BertamParRecord.Tamogatas_6havi50_Keplet = kifwind.Kifejezes;
                            break;
                        case 11:
                            m_BertamParRecord.Tamogatas_Ifjusagi_Keplet = kifwind.Kifejezes;
                            break;
                        case 12:
                            m_BertamParRecord.UtAMunkaeropiacra_Keplet = kifwind.Kifejezes;
                            break;
                        case 13:
                            m_BertamParRecord.Tamogatas_Hatranyos_Keplet = kifwind.Kifejezes;
                            break;
                        case 14:
                            m_BertamParRecord.UtAMunkaeropiacra75_Keplet = kifwind.Kifejezes;
                            break;
                        case 15:
                            m_BertamParRecord.Tamogatas_Minimis6havi50_Keplet = kifwind.Kifejezes;
                            break;
                        case 16:
                            m_BertamParRecord.IfiPlusBertam_Keplet = kifwind.Kifejezes;
                            break;
                        case 17:
                            m_BertamParRecord.IfiPlusLakhatas_Keplet = kifwind.Kifejezes;
                            break;
                        case 18:
                            m_BertamParRecord.IfiPlusUtazas_Keplet = kifwind.Kifejezes;
                            break;
                        case 19:
                            m_BertamParRecord.IfiPlusKepzes_Keplet = kifwind.Kifejezes;
                            break;
                        case 20:
                            m_BertamParRecord.Tamogatas_Fix60HaviCsoportmentesseg_Keplet = kifwind.Kifejezes;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each edit button handler only picks a slot and opens the editor. The slot numbers follow
        /// the switch cases, not the order of the handlers: the 75% button sets 14 while the next
        /// handler sets 13.
        /// </summary>
        private void DiakMunkaSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 9;
            Szerkesztes();
        }

        private void LedolgNapSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 1;
            Szerkesztes();
        }

        private void BruttoSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 2;
            Szerkesztes();
        }

        private void SzochoSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 3;
            Szerkesztes();
        }

        private void TamogatasSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 4;
            Szerkesztes();
        }

        private void Tamogatas50SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 5;
            Szerkesztes();
        }

        private void Tamogatas31SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 6;
            Szerkesztes();
        }

        private void Tamogatas84SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 7;
            Szerkesztes();
        }

        private void Tamogatas33SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 8;
            Szerkesztes();
        }

        private void Hathavi50SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 10;
            Szerkesztes();
        }

        private void IfjusagiSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 11;
            Szerkesztes();
        }

        private void UtAMunkaeropiacraSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 12;
            Szerkesztes();
        }

        private void UtAMunkaeropiacra75SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 14;
            Szerkesztes();
        }

        private void HatranyosSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 13;
            Szerkesztes();
        }

        private void Minimis6havi50SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 15;
            Szerkesztes();
        }

        private void Fix60HaviCsoportmentessegSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 20;
            Szerkesztes();
        }

        private void IfiPlusBertam_KepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 16;
            Szerkesztes();
        }

        private void IfiPlusLakhatas_KepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 17;
            Szerkesztes();
        }

        private void IfiPlusUtazas_KepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 18;
            Szerkesztes();
        }

        private void IfiPlusKepzes_KepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_ParSorSzam = 19;
            Szerkesztes();
        }

        /// <summary>
        /// Saves the record. Parameters are converted to XML first, then the provider inserts or
        /// updates according to m_UjRecord, and the edit session is committed only on success.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string errmes = string.Empty;

            // The structured parameters are serialized into the record's parameter field right
            // before the write, so edits made since loading are what get stored.
            m_BertamParRecord.Record.parameter = dbclient.BertamParamXmlbe(m_BertamParRecord.BertamPar);

            // The provider reports success as a bool and fills errmes with the failure text, which
            // is shown in the error box below.
            if (dbclient.EvdeVioParamParamMuv(m_BertamParRecord.Record, m_UjRecord, ref errmes))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                // Commits the edit session and leaves edit mode, so Tarolhat turns false and the
                // save button disables after the notification below.
                m_BertamParRecord.EndEdit();
                BertamParRecord.InEditMode = false;
                // After a successful first insert the record exists, so later saves go through the
                // update path.
                m_UjRecord = 1;

                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                // On failure the record stays in edit mode with its changes, so the user can
                // correct them and save again.
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmes, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Drops the edit session and leaves edit mode; Tarolhat is re-announced so the save button
        /// disables.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BertamParRecord.CancelEdit();
            BertamParRecord.InEditMode = false;

            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));

        }

        /// <summary>
        /// Enters edit mode and starts an edit session that CancelEdit can roll back or EndEdit can
        /// commit. Without the notification the save button would keep its old disabled state.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            BertamParRecord.InEditMode = true;
            m_BertamParRecord.BeginEdit();

            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));

        }

        /// <summary>
        /// Alt+T shortcut for saving. While Alt is held WPF reports the letter in SystemKey instead
        /// of Key, and requiring Alt as the only modifier keeps Ctrl+Alt+T from triggering it.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        // The same Tarolhat condition that governs the button is checked here, so
                        // the shortcut cannot save while errors are pending or outside edit mode.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;

                }
            }

        }

        /// <summary>
        /// Counts binding validation errors: each Added increments and each removal decrements, so
        /// the counter returns to zero once every reported error is cleared. Tarolhat is
        /// re-announced after every change so the save button follows it.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;


            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));

        }
    }
}
