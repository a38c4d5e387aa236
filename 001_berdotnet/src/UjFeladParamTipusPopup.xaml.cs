/*
 * A dialog for creating a new EditableFeladParamTipusRecord for year m_Ev. The record is edited
 * inside a BeginEdit session. CancelEdit rolls it back on Mégsem or on a close without a result,
 * and EndEdit keeps it after a successful save. The constructor loads the existing types of m_Ev
 * and of the year before, so the user can pick one as the source of parameter rows. Ures, Aktualis
 * and Elozo act as one three-way choice stored in m_ParamAlap. On save, TarolButton_Click gets a
 * new type code, stores the record, and copies parameter rows from the chosen type when a source
 * is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for UjFeladParamTipusPopup.xaml
    /// </summary>
    public partial class UjFeladParamTipusPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Types already defined for m_Ev, one per row returned by GetAllFeladParamTipus.
        /// </summary>
        private List<EditableFeladParamTipusRecord> m_AktFeladParamTipusok;
        /// <summary>
        /// Types of year m_Ev - 1, offered as a copy source.
        /// </summary>
        private List<EditableFeladParamTipusRecord> m_ElozoFeladParamTipusok;
        private EditableFeladParamTipusRecord m_FeladParamTipusRecord;

        public event PropertyChangedEventHandler PropertyChanged;
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        /// <summary>
        /// Stays -1 when m_Ev has no types; otherwise it holds the first type's code after loading.
        /// </summary>
        private int m_AktTipus = -1;
        private int m_ElozoTipus = -1;
        /// <summary>
        /// 0 means no copy, 1 means copy from AktTipus in m_Ev, and 2 means copy from ElozoTipus in
        /// m_Ev - 1.
        /// </summary>
        private short m_ParamAlap = 0;
        private berdataprovider dbclient = null;
        private short m_Ev;

        public UjFeladParamTipusPopup(berdataprovider DBClient, short ev)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_Ev = ev;
            m_FeladParamTipusRecord = new EditableFeladParamTipusRecord(dbclient) { FeladParamTipusEv = ev };
            // The flag makes TarolButton_Click request a new code and store with Rogzites.
            FeladParamTipusRecord.UjFeladParamTipus = true;
            // Starts the edit session that CancelEdit reverts and EndEdit commits.
            FeladParamTipusRecord.BeginEdit();
            // Closing with the title bar or Alt+F4 leaves DialogResult null, so the edit is rolled
            // back. Mégsem has already set false at that point, so it is not cancelled twice.
            this.Closing += (s, e) => { if (this.DialogResult == null) FeladParamTipusRecord.CancelEdit(); };
            m_AktFeladParamTipusok = new List<EditableFeladParamTipusRecord>();
            m_ElozoFeladParamTipusok = new List<EditableFeladParamTipusRecord>();
            // The lists are appended to and never cleared, so each further call to
            // FeladParamTipusComboTolt adds the same types again.
            FeladParamTipusComboTolt();
        }

        public void FeladParamTipusComboTolt()
        {
            // A null or empty result leaves the list empty and AktTipus at -1.
            List<FeladParamTipus> aktList = dbclient.GetAllFeladParamTipus(m_Ev);

            if (aktList != null && aktList.Count > 0)
            {
                foreach (FeladParamTipus rec in aktList)
                {
                    m_AktFeladParamTipusok.Add(new EditableFeladParamTipusRecord(dbclient, rec));
                }

                // The first loaded type is preselected as the copy source.
                m_AktTipus = m_AktFeladParamTipusok[0].FeladParamTipusKod;
            }

            // The cast is needed because short arithmetic yields an int.
            aktList = dbclient.GetAllFeladParamTipus((short)(m_Ev - 1));

            if (aktList != null && aktList.Count > 0)
            {
                foreach (FeladParamTipus rec in aktList)
                {
                    m_ElozoFeladParamTipusok.Add(new EditableFeladParamTipusRecord(dbclient, rec));
                }

                m_ElozoTipus = m_ElozoFeladParamTipusok[0].FeladParamTipusKod;
            }
        }

        public String WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public EditableFeladParamTipusRecord FeladParamTipusRecord
        {
            get
            {
                return m_FeladParamTipusRecord;
            }
            set
            {
                m_FeladParamTipusRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FeladParamTipusRecord"));
            }
        }

        public List<EditableFeladParamTipusRecord> AktFeladParamTipusok
        {
            get
            {
                return m_AktFeladParamTipusok;
            }
        }

        public int AktTipus
        {
            get
            {
                return m_AktTipus;
            }
            set
            {
                m_AktTipus = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AktTipus"));
            }
        }

        public int ElozoTipus
        {
            get
            {
                return m_ElozoTipus;
            }
            set
            {
                m_ElozoTipus = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ElozoTipus"));
            }
        }

        public List<EditableFeladParamTipusRecord> ElozoFeladParamTipusok
        {
            get
            {
                return m_ElozoFeladParamTipusok;
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T saves only while no binding error is shown.
                        if (Tarolhat) this.TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.TarolButton));
                        break;
                    default:
                        break;
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // The record's own validation runs as well, because Tarolhat covers only the errors
            // the bindings report.
            if (this.FeladParamTipusRecord.IsValid())
            {
                if (this.FeladParamTipusRecord.UjFeladParamTipus)
                {
                    // The code is allocated only now, so cancelling the dialog uses up no type
                    // code.
                    this.FeladParamTipusRecord.Record.fpt_tip = this.dbclient.UjFeladParamTipusKod(m_Ev, prgvar.IsMinovels);
                }

                String hibauzenet = String.Empty;
                // On failure, FeladParamTipusMuv writes its reason into hibauzenet through the ref
                // parameter.
                if (this.dbclient.FeladParamTipusMuv(this.FeladParamTipusRecord.Record, this.FeladParamTipusRecord.UjFeladParamTipus ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibauzenet))
                {
                    if (m_ParamAlap != 0)
                    {
                        // With m_ParamAlap 1, rows come from type AktTipus of year m_Ev; with 2,
                        // from type ElozoTipus of year m_Ev - 1. Either way they go to the new
                        // code in m_Ev. For example, with m_ParamAlap 2 and m_Ev N, the source is
                        // year N-1.
                        if (!this.dbclient.FeladParamAttolt((short)(m_ParamAlap == 1 ? m_Ev : m_Ev - 1), m_ParamAlap == 1 ? m_AktTipus : m_ElozoTipus, m_Ev, this.FeladParamTipusRecord.Record.fpt_tip, ref hibauzenet))
                        {
                            // A failed copy is only reported: the type is already stored, and the
                            // dialog still closes with true.
                            MessageBox.Show(this, "Hiba történt a paramétersorok áttöltése közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                    }

                    // Az adatrekord atvevese!
                    this.FeladParamTipusRecord.EndEdit();
                    // Reached only after a successful store, so the caller gets true only when the
                    // record exists in the database.
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rolls back first. DialogResult is then false, not null, so the Closing handler does
            // not cancel again.
            this.FeladParamTipusRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Ures, Aktualis and Elozo share m_ParamAlap. Setting one to true announces all three, so
        /// the other two read false. Setting any of them to false changes nothing.
        /// </summary>
        public bool Ures
        {
            get
            {
                return m_ParamAlap == 0;
            }
            set
            {
                if (value)
                {
                    if (m_ParamAlap != 0)
                    {
                        this.m_ParamAlap = 0;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("Ures"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Elozo"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Aktualis"));
                        }
                    }
                }
            }
        }

        public bool VanAktualisFeladParamTipus
        {
            get
            {
                // The lists are created in the constructor, so this guard only matters before they
                // exist.
                if (m_AktFeladParamTipusok == null) return false;

                return m_AktFeladParamTipusok.Count > 0;
            }
        }

        public bool VanElozoFeladParamTipus
        {
            get
            {
                if (m_ElozoFeladParamTipusok == null) return false;

                return m_ElozoFeladParamTipusok.Count > 0;
            }
        }

        /// <summary>
        /// True when rows will be copied from a type of the current year.
        /// </summary>
        public bool Aktualis
        {
            get
            {
                return m_ParamAlap == 1;
            }
            set
            {
                if (value)
                {
                    if (m_ParamAlap != 1)
                    {
                        this.m_ParamAlap = 1;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("Ures"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Elozo"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Aktualis"));
                        }
                    }
                }
            }
        }

        public bool Elozo
        {
            get
            {
                return m_ParamAlap == 2;
            }
            set
            {
                // Elozo selects the previous year's type ElozoTipus as the copy source.
                if (value)
                {
                    if (m_ParamAlap != 2)
                    {
                        this.m_ParamAlap = 2;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("Ures"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Elozo"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Aktualis"));
                        }
                    }
                }
            }
        }
    }
}
