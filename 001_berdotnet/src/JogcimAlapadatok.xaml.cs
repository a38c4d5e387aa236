/*
 * Hosts an editing panel for one EditableJogcimRecord, bound to itself, with a list of Jogtip
 * choices loaded once through berdataprovider. The constructor builds that list and opens an edit
 * session when the record is in edit mode. The first Loaded event then sets IsJogcimKodFocused or
 * IsJogMegnevFocused. Saving serializes JogcimPar into the record's jogcimpar string, calls
 * JogcimMuv as an insert or a modification, and commits with EndEdit only on success. Tarolhat
 * combines a validation-error count with the edit mode, and a modal KifSzerkWindow edits the
 * LathatoKeplet expression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for JogcimAlapadatok.xaml
    /// </summary>
    public partial class JogcimAlapadatok : UserControl, INotifyPropertyChanged
    {
        #region Private data

        private EditableJogcimRecord m_JogcimRecord;
        private List<EditableJogtipRecord> m_jogtipek;
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private bool m_IsJogcimKodFocused = false;
        private bool m_IsJogMegnevFocused = false;

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        public JogcimAlapadatok(berdataprovider DBClient, EditableJogcimRecord jogcrec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_jogtipek = new List<EditableJogtipRecord>();
            List<Jogtip> alljogtipek = dbclient.GetAllJogtip();
            // An extra entry with JogtipKod 0 is put first, ahead of the loaded ones, so the list
            // is never empty even when GetAllJogtip returns no rows.
            EditableJogtipRecord ures = new EditableJogtipRecord(dbclient) { JogtipKod = 0, JogtipMegnev = "Normál sor" };
            m_jogtipek.Add(ures);
            foreach (Jogtip jt in alljogtipek)
            {
                m_jogtipek.Add(new EditableJogtipRecord(dbclient, jt));
            }

            JogcimRecord = jogcrec;
            // A record outside edit mode gets no BeginEdit, and Tarolhat stays false for it.
            if (JogcimRecord.InEditMode)
            {
                JogcimRecord.BeginEdit();
            }

            Loaded += new RoutedEventHandler(JogcimAlapadatok_Loaded);
        }

        private void JogcimAlapadatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing a fresh delegate instance works because delegates compare by target and
            // method; it limits the focus setup to the first Loaded event, even if the control is
            // loaded again.
            Loaded -= new RoutedEventHandler(JogcimAlapadatok_Loaded);
            if (JogcimRecord.InEditMode)
            {
                // A new record starts with IsJogcimKodFocused true, an existing one with
                // IsJogMegnevFocused true; outside edit mode both flags are false.
                IsJogcimKodFocused = JogcimRecord.UjJogcim;
                IsJogMegnevFocused = !JogcimRecord.UjJogcim;
            }
            else
            {
                IsJogcimKodFocused = false;
                IsJogMegnevFocused = false;
            }
        }

        #endregion

        #region Gombnyomások kezelése

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            bool sikeres = true;
            string errorMessage = string.Empty;
            //Ki kell tölteni a jogcímparaméter "xml" stringet
            m_JogcimRecord.Record.jogcimpar = dbclient.JogcimparXmlbe(m_JogcimRecord.JogcimPar);

            // jogcimpar has to be filled before this call because Record is what gets sent;
            // UjJogcim selects MuvType.Rogzites for a new record and MuvType.Modositas otherwise.
            if (!dbclient.JogcimMuv(m_JogcimRecord.Record, m_JogcimRecord.UjJogcim ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errorMessage))
            {
                sikeres = false;
            }

            // On failure the record stays in its edit session and the provider's errorMessage is
            // appended to the shown text.
            if (sikeres)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.");
                m_JogcimRecord.EndEdit();
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errorMessage,
                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_JogcimRecord.CancelEdit();
        }

        #endregion

        #region Public Properties

        public EditableJogcimRecord JogcimRecord
        {
            get { return m_JogcimRecord; }
            set
            {
                m_JogcimRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimRecord"));
                }
            }
        }

        public List<EditableJogtipRecord> Jogtipek
        {
            get { return m_jogtipek; }
        }

        public bool Tarolhat
        {
            get
            {
                // Both conditions must hold: a single pending validation error or a record not in
                // edit mode makes this false, which also blocks the Alt+T shortcut.
                return m_ErrorCount == 0 && m_JogcimRecord.InEditMode;
            }
        }

        public bool Minovels
        {
            get
            {
                return prgvar.IsMinovels;
            }
        }

        public bool IsJogcimKodFocused
        {
            get { return m_IsJogcimKodFocused; }
            set
            {
                // Assigning the value the flag already has first drops it to false with its own
                // notification, so listeners see a false-then-true change. For example, assigning
                // true to an already true flag raises two notifications instead of none.
                if (m_IsJogcimKodFocused == value)
                {
                    m_IsJogcimKodFocused = false;
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsJogcimKodFocused"));
                }
                m_IsJogcimKodFocused = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsJogcimKodFocused"));
            }
        }

        public bool IsJogMegnevFocused
        {
            get { return m_IsJogMegnevFocused; }
            set
            {
                // Same forced false-then-value notification as IsJogcimKodFocused.
                if (m_IsJogMegnevFocused == value)
                {
                    m_IsJogMegnevFocused = false;
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsJogMegnevFocused"));
                }
                m_IsJogMegnevFocused = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsJogMegnevFocused"));
            }
        }

        #endregion

        #region Billentyűk kezelése

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Alt modifier matches; with Alt held WPF reports the key in SystemKey,
            // and T raises the save button's Click only when Tarolhat is true.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion

        #region Validálási szabályok kezelése

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Tarolhat is computed from this count, so its change is announced after every Added
            // or Removed error.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #endregion

        #region Láthatóság szerkesztése

        private void LathatoSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            // The editor gets the current LathatoKeplet and Kifkiert, and Owner is set to the
            // window containing this control so the modal dialog is tied to it.
            KifSzerkWindow lathatokifwind = new KifSzerkWindow(dbclient, m_JogcimRecord.LathatoKeplet, m_JogcimRecord.Kifkiert);
            lathatokifwind.Owner = Window.GetWindow(this);
            lathatokifwind.WindowTitle = "Kifejezés szerkesztő - " + m_JogcimRecord.JogcimKod + "-" + m_JogcimRecord.JogMegnev + " Láthatóság";
            lathatokifwind.Jogcimkod = m_JogcimRecord.JogcimKod;
            lathatokifwind.SzamfejtPar = true;
            lathatokifwind.Ev = m_JogcimRecord.Ev;
            lathatokifwind.Closed += new EventHandler(lathatokifwind_Closed);
            lathatokifwind.ShowDialog();
        }

        private void lathatokifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow kifszerkoldal = sender as KifSzerkWindow;
            if (kifszerkoldal != null)
            {
                // The handler removes itself so the closed editor keeps no delegate pointing back
                // at this control.
                kifszerkoldal.Closed -= new EventHandler(lathatokifwind_Closed);
                // Only an explicit true result copies Kifejezes back into LathatoKeplet; false or
                // no result leaves the expression unchanged.
                if (kifszerkoldal.DialogResult.HasValue && kifszerkoldal.DialogResult.Value)
                {
                    m_JogcimRecord.LathatoKeplet = kifszerkoldal.Kifejezes;
                }
            }
        }

        #endregion
    }
}
