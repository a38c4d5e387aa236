/*
 * A WPF user control that shows and edits one parameter record per year, whose numbered rows hold
 * expression strings, and saves it through the data provider. The constructor builds one
 * expression evaluator, registers three interpreters that share a single parameter object dated to
 * 1 January of the active year, and then loads the stored record for that year or creates an empty
 * one. Editing runs as a cycle: the modify button enters edit mode and calls BeginEdit, and then
 * store ends it with EndEdit after a successful save, or cancel ends it with CancelEdit. Each
 * row's edit button writes the row number into m_ParSorSzam and opens a modal expression editor,
 * and the editor's Closed handler writes the result back into the row named by that same field.
 * Validation errors are counted so that Tarolhat, which also gates the Alt+T shortcut, is true
 * only in edit mode with no errors.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_evdevioparam : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        // deklaraciók
        private EditableEvdeVioParamRecord m_EvdeVioParRecord;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Captured once when the control is created, so the record loaded, the 2019 label switch
        /// and the KSH flag all follow the year that was active at that moment. The header texts
        /// read prgvar.Aktidoszak_id again on each get.
        /// </summary>
        private short m_Ev = prgvar.Aktidoszak_id;
        /// <summary>
        /// Running count of validation errors reported through Validation_Error. It rises on each
        /// Added and falls on each Removed, and Tarolhat needs it to be exactly zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Shared by all three interpreters registered in the constructor, so the date and globals
        /// set on it apply to every expression they read.
        /// </summary>
        private BerKifejezesKiertekelo.BerKifejezesParameter m_BerPar = null;
        /// <summary>
        /// The one evaluator passed both to the record and to every expression editor window this
        /// control opens.
        /// </summary>
        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
        private bool m_IsV09Focused = false;
        /// <summary>
        /// Passed to EvdeVioParamParamMuv on save: 0 when no stored record exists yet for the
        /// year, 1 when one was loaded or has been saved.
        /// </summary>
        private Int16 m_UjRecord = 0;
        /// <summary>
        /// Row number of the formula being edited. It is set by a row button before Szerkesztes
        /// runs and read again in kifwind_Closed, so both must see the same value for the edited
        /// text to land in the right row.
        /// </summary>
        private Int16 m_ParSorSzam = 0;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // konstruktor
        public wind_evdevioparam(berdataprovider DBClient)
        {
            // InitializeComponent comes first so the XAML elements exist before anything else
            // runs, and DataContext = this makes the properties below the binding source.
            this.InitializeComponent();
            this.DataContext = this;
            this.dbclient = DBClient;

            m_BerPar = new BerKifejezesKiertekelo.BerKifejezesParameter(dbclient);
            m_KifKiert = new KifejezesKiertekeloLib.KifejezesKiertekelo(true);
            // The three interpreters are registered before the parameter date is set and the
            // globals are loaded. Every one receives the same m_BerPar instance.
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerOtherTokenErtelmezo(m_BerPar));

            // Sets the date to 1 January of the active year, for example 2020-01-01 when
            // Aktidoszak_id is 2020, before GlobalisValtozoTolt loads the globals.
            m_BerPar.Szamfejtdat = new DateTime(prgvar.Aktidoszak_id, 1, 1);
            m_BerPar.GlobalisValtozoTolt();

            // Asks for the stored record of the captured year with a second argument of 1. A null
            // result means nothing is stored yet, so the first save will pass 0 as m_UjRecord.
            EvdeVioParam EvdeVioParamRecord = dbclient.GetEvdeVioParam(this.m_Ev, 1);
            if (EvdeVioParamRecord == null)
            {
                m_EvdeVioParRecord = new EditableEvdeVioParamRecord(this.dbclient,m_KifKiert);
                m_UjRecord = 0;
            }
            else
            {
                m_EvdeVioParRecord = new EditableEvdeVioParamRecord(this.dbclient,EvdeVioParamRecord,m_KifKiert);
                m_UjRecord = 1;
            }
        }

        // propertik
        public EditableEvdeVioParamRecord EvdeVioParRecord
        {
            get { return this.m_EvdeVioParRecord; }
            set
            {
                this.m_EvdeVioParRecord = value;
                if (this.PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EvdeVioParRecord"));
            }
        }
        public Boolean Minovels
        {
            get { return prgvar.IsMinovels; }
        }
        public Boolean KSH
        {
            // True from 2019 on. 2018 gives false, and 2019 gives true.
            get { return this.m_Ev >= 2019; }
        }
        public Boolean IsV09Focused
        {
            get
            {
                return m_IsV09Focused;
            }
            set
            {
                // When the new value equals the current one, the property first drops to false and
                // notifies, then takes the value and notifies again. Setting true while already
                // true therefore sends false followed by true, so a binding sees a real change
                // each time ButtonModosit_Click sets it.
                if (m_IsV09Focused == value)
                {
                    m_IsV09Focused = false;
                    if (this.PropertyChanged != null)
                        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsV09Focused"));
                }
                m_IsV09Focused = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsV09Focused"));
            }
        }
        public Boolean Tarolhat
        {
            // Saving is allowed only while editing and with no outstanding validation errors.
            // Nothing raises this property on its own, so each method that changes either input
            // raises PropertyChanged for Tarolhat itself.
            get { return (this.m_ErrorCount == 0 && EvdeVioParRecord.InEditMode); }
        }
        public string ElozoEvSzoveg
        {
            // Uses the year before the active one, so an active year of 2020 yields "2019-ban
            // kifizetett:".
            get { return (prgvar.Aktidoszak_id-1).ToString() + "-ban kifizetett:"; }
        }
        public string EvSzoveg
        {
            get { return prgvar.Aktidoszak_id.ToString() + ". évben kifizetett:"; }
        }
        public string OktSzoveg
        {
            get { return prgvar.Aktidoszak_id.ToString() + ". október hónapra ténylegesen kifizett:"; }
        }

        // gombok
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            // The editable values are converted into Record.parameter first, because the save call
            // sends only the Record, and without this step the values last stored would be written
            // again.
            m_EvdeVioParRecord.Record.parameter = dbclient.EvdeVioParamXmlbe(m_EvdeVioParRecord.EvdeVioPar);
            // m_UjRecord tells the provider whether a stored record already exists. On failure the
            // provider fills hiba, which is shown in the error box, and edit mode stays on so the
            // user can try again.
            if (dbclient.EvdeVioParamParamMuv(this.m_EvdeVioParRecord.Record, this.m_UjRecord, ref hiba) == true)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_EvdeVioParRecord.EndEdit();
                // After the first successful save a record is now stored, so later saves from this
                // control pass 1.
                this.m_UjRecord = 1;
                EvdeVioParRecord.InEditMode = false;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Throws away changes made since BeginEdit and leaves edit mode, which makes Tarolhat
        /// false.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_EvdeVioParRecord.CancelEdit();
            EvdeVioParRecord.InEditMode = false;
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // Edit mode is switched on before BeginEdit. Setting IsV09Focused to true always
            // notifies, through the setter's false-then-true step, even when it is already true.
            EvdeVioParRecord.InEditMode = true;
            EvdeVioParRecord.BeginEdit();
            this.IsV09Focused = true;
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }
        /// <summary>
        /// Picks the formula text and the window title for the row in m_ParSorSzam, then opens the
        /// expression editor as a modal dialog. The title label set depends on whether the captured
        /// year is before 2019.
        /// </summary>
        private void Szerkesztes()
        {
            string kepletstring = string.Empty;
            string tnev = string.Empty;

            // A value with no matching case, such as the initial 0, leaves both strings empty, and
            // the editor then opens with an empty formula and only the title prefix.
            switch (this.m_ParSorSzam)
            {
                case 9:
                    kepletstring = m_EvdeVioParRecord.V09_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "9. Május havi fizetett munkaóráinak száma";
                    }
                    else
                    {
                        tnev = "14. Október hónapra ténylegesen kifizetett munkaórák száma";
                    }
                    break;
                case 11:
                    kepletstring = m_EvdeVioParRecord.V11_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "11. Túlórák száma";
                    }
                    else
                    {
                        tnev = "15. Október hónapra ténylegesen kifizetett túl órák száma";
                    }
                    break;
                case 18:
                    kepletstring = m_EvdeVioParRecord.V18_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "18. Összes bruttó kereset";
                    }
                    else
                    {
                        tnev = "16. Összes bruttó kereset";
                    }
                    break;
                case 19:
                    kepletstring = m_EvdeVioParRecord.V19_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "19. Havi rendszerességű prémium, jutalom";
                    }
                    else
                    {
                        tnev = "21. Havi rendszerességel fizetett prémium, jutalom illetve 13. havi és további havi fizetés";
                    }
                    break;
                case 20:
                    kepletstring = m_EvdeVioParRecord.V20_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "20. Jutalék";
                    }
                    else
                    {
                        tnev = "20. Jutalék";
                    }
                    break;
                case 21:
                    kepletstring = m_EvdeVioParRecord.V21_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "21. Túlmunka";
                    }
                    else
                    {
                        tnev = "18. Túlóra alapdíja és pótléka vagy túlóra átalány";
                    }
                    break;
                case 22:
                    kepletstring = m_EvdeVioParRecord.V22_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "22. Műszak, éjszakai pótlék";
                    }
                    else
                    {
                        tnev = "17. Műszakpótlék, éjszakai pótlék";
                    }
                    break;
                case 23:
                    kepletstring = m_EvdeVioParRecord.V23_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "23. Egyéb bérpótlék";
                    }
                    else
                    {
                        tnev = "19. Egyéb bérpótlékok";
                    }
                    break;
                // Only the before-2019 branch gives a label here. From 2019 on, tnev stays empty
                // and the title is just "Kifejezés szerkesztő - ".
                case 24:
                    kepletstring = m_EvdeVioParRecord.V24_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "24. Havi rendszerességű egyéb munkajövedelem";
                    }
                    break;
                case 25:
                    kepletstring = m_EvdeVioParRecord.V25_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "25. Nem havi rendszerességű egyéb munkajövedelem";
                    }
                    else
                    {
                        tnev = "22. Egyéb bruttó munkajövedelem";
                    }
                    break;
                case 26:
                    kepletstring = m_EvdeVioParRecord.V26_Keplet;
                    if (this.m_Ev < 2019)
                    {
                        tnev = "26. Kifizetett nem havi rendszerességű prémium, jutalom";
                    }
                    else
                    {
                        tnev = "23. Nem havi rendszerességel fizetett prémium, jutalom, 13. és további havi fizetése";
                    }
                    break;
            }

            KifSzerkWindow kifwind = new KifSzerkWindow(this.dbclient, kepletstring,this.m_KifKiert);
            // Owning the dialog by the window that hosts this control keeps it tied to that window
            // while it is shown.
            kifwind.Owner = Window.GetWindow(this);
            kifwind.WindowTitle = "Kifejezés szerkesztő - " + tnev;
            kifwind.Alkkar = string.Empty;
            kifwind.Jogcimkod = string.Empty;
            kifwind.SzamfejtPar = true;
            kifwind.Ev = m_Ev;
            // The Closed handler is attached before ShowDialog, which blocks until the editor
            // closes, so the result is handled while m_ParSorSzam still holds the row chosen for
            // this call.
            kifwind.Closed += new System.EventHandler(this.kifwind_Closed);
            kifwind.ShowDialog();
        }
        private void kifwind_Closed(object sender, System.EventArgs e)
        {
            KifSzerkWindow kifwind = sender as KifSzerkWindow;
            if (kifwind != null)
            {
                // Detaching the handler means a window reused later cannot call this handler
                // again.
                kifwind.Closed -= new System.EventHandler(this.kifwind_Closed);
                // Only an accepted dialog, with DialogResult true, changes the record. A closed or
                // cancelled editor, where DialogResult is false or null, leaves the formula as it
                // was.
                if (kifwind.DialogResult.HasValue && kifwind.DialogResult.Value == true)
                {
                    // This switch must list the same row numbers as the one in Szerkesztes. A
                    // number missing here would open the editor but silently drop its result.
                    switch (this.m_ParSorSzam)
                    {
                        case 9:
                            m_EvdeVioParRecord.V09_Keplet = kifwind.Kifejezes;
                            break;
                        case 11:
                            m_EvdeVioParRecord.V11_Keplet = kifwind.Kifejezes;
                            break;
                        case 18:
                            m_EvdeVioParRecord.V18_Keplet = kifwind.Kifejezes;
                            break;
                        case 19:
                            m_EvdeVioParRecord.V19_Keplet = kifwind.Kifejezes;
                            break;
                        case 20:
                            m_EvdeVioParRecord.V20_Keplet = kifwind.Kifejezes;
                            break;
                        case 21:
                            m_EvdeVioParRecord.V21_Keplet = kifwind.Kifejezes;
                            break;
                        case 22:
                            m_EvdeVioParRecord.V22_Keplet = kifwind.Kifejezes;
                            break;
                        case 23:
                            m_EvdeVioParRecord.V23_Keplet = kifwind.Kifejezes;
                            break;
                        case 24:
                            m_EvdeVioParRecord.V24_Keplet = kifwind.Kifejezes;
                            break;
                        case 25:
                            m_EvdeVioParRecord.V25_Keplet = kifwind.Kifejezes;
                            break;
                        case 26:
                            m_EvdeVioParRecord.V26_Keplet = kifwind.Kifejezes;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each row button only chooses the row number and passes control to Szerkesztes. The same
        /// pattern repeats for rows 9, 11 and 18 to 26.
        /// </summary>
        private void V18SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 18;
            Szerkesztes();
        
        }
        private void V19SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 19;
            Szerkesztes();
        }
        private void V20SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 20;
            Szerkesztes();
        }
        private void V21SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 21;
            Szerkesztes();
        }
        private void V22SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 22;
            Szerkesztes();
        }
        private void V23SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 23;
            Szerkesztes();
        }
        private void V24SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 24;
            Szerkesztes();
        }
        private void V25SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 25;
            Szerkesztes();
        }
        private void V26SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 26;
            Szerkesztes();
        }
        private void V09SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 9;
            Szerkesztes();
        }
        private void V11SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_ParSorSzam = 11;
            Szerkesztes();
        }
        
        // eseménykezelők
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The check needs Alt alone. With Alt held, WPF reports the pressed letter in
            // SystemKey rather than Key, which is why the switch reads SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T goes through the same Click handler as the store button, but only
                        // when Tarolhat is true, so the shortcut cannot save outside edit mode or
                        // while errors remain.
                        if (Tarolhat) this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Keeps m_ErrorCount in step with the errors that bindings add and remove, then raises
        /// Tarolhat. For example, two Added events followed by one Removed leave a count of 1, so
        /// saving stays blocked.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                this.m_ErrorCount++;
            else
                this.m_ErrorCount--;

            if (this.PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        
        }
    }
}
