/*
 * Edits one EditableBerParameterRecord in a user control that is its own DataContext, and
 * re-enters edit mode on construction if the record already reports InEditMode. Saving writes the
 * record through ParameterMuv, using Rogzites for a new parameter and Modositas otherwise, and
 * ends the edit only when the provider reports success; Mégsem rolls the edit back. ParKeplet can
 * be replaced from a KifSzerkWindow dialog. ParKeplet and the yearly and monthly limit fields can
 * also be copied from the parameter stored under the KivAlk picked in a ParameterAttoltPopup.
 * Validation errors from bound controls are counted, so Tarolhat can gate both saving and the
 * Alt+T shortcut.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class BerParameterAdatok : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Bound record. It is assigned only through the BerParRecord setter, so bindings are
        /// notified.
        /// </summary>
        private EditableBerParameterRecord m_BerParRecord;
        /// <summary>
        /// Live validation error count. It goes up on each Added and down on each other action, so
        /// it returns to 0 only when every added error has been removed.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Backing value for IsKepletFocused. Its setter can pulse it through false before storing
        /// the new value.
        /// </summary>
        private bool m_IsKepletFocused = false;

        /// <summary>
        /// Read only by KepletModosithato. For example, 1 or 2 gives true, while 0 or 3 gives
        /// false.
        /// </summary>
        private short m_JogcimFajta = 0;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public BerParameterAdatok(berdataprovider DBClient, EditableBerParameterRecord berpar, short JogcimFajta)
            : base()
        {
            this.InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties, such as
            // BerParRecord, Tarolhat and IsKepletFocused.
            this.DataContext = this;

            dbclient = DBClient;

            m_JogcimFajta = JogcimFajta;
            BerParRecord = berpar;
            // BeginEdit is called only for a record that is already in edit mode. A record shown
            // read-only stays out of edit, so Tarolhat stays false for it.
            if (BerParRecord.InEditMode)
            {
                BerParRecord.BeginEdit();
            }

            this.Loaded += BerParameterAdatok_Loaded;
        }

        private void BerParameterAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler unsubscribes itself, so the focus choice runs on the first Loaded only,
            // not each time the control is loaded again.
            this.Loaded -= BerParameterAdatok_Loaded;
            if (BerParRecord.InEditMode)
            {
                IsKepletFocused = true;
            }
            else
            {
                IsKepletFocused = false;
            }
        }

        public EditableBerParameterRecord BerParRecord
        {
            get
            {
                return m_BerParRecord;
            }
            set
            {
                m_BerParRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("BerParRecord"));
                }
            }
        }

        public bool Minovels
        {
            get
            {
                return prgvar.IsMinovels;
            }
        }

        public bool KepletModosithato
        {
            get
            {
                return (m_JogcimFajta == 1) || (m_JogcimFajta == 2);
            }
        }

        public bool Tarolhat
        {
            get
            {
                // Saving also requires edit mode. Only Validation_Error raises the change
                // notification for Tarolhat here, so edit-mode changes are not announced from this
                // class.
                return (m_ErrorCount == 0) && m_BerParRecord.InEditMode;
            }
        }
        
        public bool IsKepletFocused
        {
            get { return m_IsKepletFocused; }
            // If the value equals the current one, listeners first see false and then the value
            // again. For example, setting true while already true gives false, then true, so a
            // bound focus trigger fires again.
            set
            {
                if (m_IsKepletFocused == value)
                {
                    m_IsKepletFocused = false;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsKepletFocused"));
                }
                m_IsKepletFocused = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsKepletFocused"));
            }
        }


        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            bool tarolva = true;
            string hibauzenet = String.Empty;
            // hibauzenet is passed by ref so the provider can fill in the error text shown on
            // failure.
            if (dbclient.ParameterMuv(m_BerParRecord.Record, (m_BerParRecord.UjParameter ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref hibauzenet))
            {
                // minden rendben
            }
            else
            {
                tarolva = false;
            }

            if (tarolva)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // EndEdit runs only after a successful store. After a failure the record stays in
                // edit mode with the user's changes, so Tárol can be retried.
                m_BerParRecord.EndEdit();
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BerParRecord.CancelEdit();
        }

        private void SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            // The editor starts from the record's current ParKeplet and Kifkiert values.
            KifSzerkWindow szerkeszto = new KifSzerkWindow(dbclient, m_BerParRecord.ParKeplet, m_BerParRecord.Kifkiert);
            szerkeszto.Owner = System.Windows.Window.GetWindow(this);
            szerkeszto.WindowTitle = "Kifejezés szerkesztő - " + m_BerParRecord.AlkMegnev + ": " + m_BerParRecord.JogcimKod + "-" + m_BerParRecord.JogMegnev;
            szerkeszto.Alkkar = m_BerParRecord.AlkKar;
            szerkeszto.Jogcimkod = m_BerParRecord.JogcimKod;
            szerkeszto.SzamfejtPar = true;
            szerkeszto.Ev = m_BerParRecord.Ev;
            // Closed is hooked before ShowDialog. ShowDialog blocks until the window closes, so
            // kifwind_Closed has run by the time it returns.
            szerkeszto.Closed += kifwind_Closed;
            szerkeszto.ShowDialog();
        }

        private void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow kifvalaszt = sender as KifSzerkWindow;
            if (kifvalaszt != null)
            {
                // The handler is detached so the closed window no longer references this control.
                kifvalaszt.Closed -= kifwind_Closed;
                // Only DialogResult true replaces ParKeplet. A null or false result leaves the
                // record unchanged.
                if (kifvalaszt.DialogResult.HasValue && kifvalaszt.DialogResult.Value)
                {
                    m_BerParRecord.ParKeplet = kifvalaszt.Kifejezes;
                }
            }
        }
        

        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Equality with Alt means Alt alone: Alt+Shift+T does not match. While Alt is held,
            // WPF reports the pressed key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T: // Alt + T
                        // Raising Click directly bypasses the button's enabled state, so Tarolhat
                        // is checked here as well.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;

                }
            }
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Fires for bound controls that raise validation error events. Any action other than
            // Added is a removal.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                ++m_ErrorCount;
            else
                --m_ErrorCount;
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        private void AttoltButton_Click(object sender, RoutedEventArgs e)
        {
            // The list holds the modes that have a parameter for this JogcimKod in the record's
            // year. An empty list only shows a message.
            List<Alkmod> alkmodlist = dbclient.GetAlkmodWhereJogcimInParameter(m_BerParRecord.Ev, m_BerParRecord.JogcimKod);
            if (alkmodlist.Count > 0)
            {
                List<EditableAlkmodRecord> alks = new List<EditableAlkmodRecord>();
                foreach(Alkmod alk in alkmodlist)
                {
                    // Each Alkmod is wrapped so the popup can bind to EditableAlkmodRecord items.
                    alks.Add(new EditableAlkmodRecord(dbclient, alk));
                }

                ParameterAttoltPopup attoltopup = new ParameterAttoltPopup(alks);
                attoltopup.Owner = System.Windows.Window.GetWindow(this);
                attoltopup.WindowTitle = "Paraméterezés áttöltése";
                // As with the editor, this handler runs before ShowDialog returns.
                attoltopup.Closed += ParameterAttoltPopup_Closed;
                attoltopup.ShowDialog();

            }
            else
            {
                MessageBox.Show("Nincs olyan alkalmazás mód amihez a jogcím hozzá van rendelve");
            }
        }
      private void ParameterAttoltPopup_Closed(object sender, EventArgs e)
      {
        ParameterAttoltPopup attoltablakeredmeny = sender as ParameterAttoltPopup;
        if (attoltablakeredmeny != null)
        {
          string hibauzenet = string.Empty;
          attoltablakeredmeny.Closed -= ParameterAttoltPopup_Closed;
          if (attoltablakeredmeny.DialogResult.HasValue && attoltablakeredmeny.DialogResult.Value)
          {
            // The parameter is looked up by year, JogcimKod and the popup's KivAlk.
            Parameter param = dbclient.GetParameter(m_BerParRecord.Ev, m_BerParRecord.JogcimKod, attoltablakeredmeny.KivAlk);
            m_BerParRecord.ParKeplet = param.par_keplet;
            // Each limit flag is true only when the stored value is 1, while the amount is copied
            // regardless. For example, par_emax 0 with par_emaxosszeg 5000 gives VanEvesMaximum
            // false and EvesMaximum 5000.
            m_BerParRecord.VanEvesMaximum = (param.par_emax == 1);
            m_BerParRecord.EvesMaximum = param.par_emaxosszeg;
            m_BerParRecord.VanHaviMaximum = (param.par_hmax == 1);
            m_BerParRecord.HaviMaximum = param.par_hmaxosszeg;
            m_BerParRecord.VanHaviMinimum = (param.par_hmin == 1);
            m_BerParRecord.HaviMinimum = param.par_hminosszeg;
          }
        }
      }
    }
}
