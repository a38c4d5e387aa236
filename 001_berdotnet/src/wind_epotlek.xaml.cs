/*
 * Edits twelve monthly Epotlek rows for one m_DolgAlkId and a year picked from Evek. Setting
 * KivalasztottEv loads that year's records, fills missing months with empty records and places one
 * EpotlekControl per month in HonapokGrid. Edit mode comes from the constructor. Storing and
 * cancelling end or undo the edit on each row, and Alt+T and Alt+S trigger those buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_epotlek.xaml
    /// </summary>
    public partial class wind_epotlek : UserControl, INotifyPropertyChanged
    {
        private short m_KivalasztottEv;
        private berdataprovider sqlkapcsolat = null;
        private int m_DolgAlkId;
        private bool m_InEditMode;
        private ObservableCollection<EditableElozoPotlekRecord> m_Epotleks;
        /// <summary>
        /// Filled in the constructor with the years 2010 (i = 0) to 2050 (i = 40).
        /// </summary>
        private short[] m_Evek = new short[41];
        public event PropertyChangedEventHandler PropertyChanged;

        public wind_epotlek(berdataprovider DBClient, int DolgAlkId, bool Edital)
        {
            InitializeComponent();
            this.DataContext = this;
            sqlkapcsolat = DBClient;
            m_DolgAlkId = DolgAlkId;
            m_InEditMode = Edital;
            m_Epotleks = new ObservableCollection<EditableElozoPotlekRecord>();
            // Évek feltöltése
            for (int i = 0; i < 41; i++)
            {
                m_Evek[i] = (short)(i + 2010);
            }
        }

        public short[] Evek
        {
            get
            {
                return m_Evek;
            }
            set
            {
                if (m_Evek == value) return;
                m_Evek = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Evek"));
            }
        }

        /// <summary>
        /// m_KivalasztottEv starts at 0, so the first real selection loads data. Setting the same
        /// year again does not reload, and the load runs before the change notification.
        /// </summary>
        public short KivalasztottEv
        {
            get
            {
                return m_KivalasztottEv;
            }
            set
            {
                if (m_KivalasztottEv == value) return;
                m_KivalasztottEv = value;
                EvBetolt(KivalasztottEv);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KivalasztottEv"));
            }
        }

        public bool InEditMode
        {
            get {
                return m_InEditMode;
            }
            set {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("InEditMode"));
            }
        }
        /// <summary>
        /// For each month from 1 to 12 it uses the loaded record for that month, or a new empty one
        /// for m_DolgAlkId, Ev and that month. If several records share a month, the last one wins.
        /// In edit mode each row calls BeginEdit, so CancelEdit can restore it later.
        /// </summary>
        private void EvBetolt(short Ev)
        {
            m_Epotleks.Clear();
            List<Epotlek> epotleklist = sqlkapcsolat.GetAllEpotlekForEv(m_DolgAlkId, Ev);
            for (short honap = 1; honap <= 12; honap++)
            {
                EditableElozoPotlekRecord epotlekrec = null;
                foreach (var item in epotleklist)
                {
                    if (item.epotlek_honap == honap)
                    {
                        epotlekrec = new EditableElozoPotlekRecord(sqlkapcsolat, item);
                    }
                }
                if (epotlekrec == null)
                {
                    epotlekrec = new EditableElozoPotlekRecord(sqlkapcsolat, m_DolgAlkId, Ev, honap);
                }
                epotlekrec.InEditMode = m_InEditMode;
                if (m_InEditMode) epotlekrec.BeginEdit();
                m_Epotleks.Add(epotlekrec);
            }
            // The month controls are rebuilt from scratch; month n goes into grid row n - 1, and
            // in edit mode January gets keyboard focus.
            HonapokGrid.Children.Clear();
            foreach (var epotlek in m_Epotleks)
            {
                EpotlekControl epotlekControl = new EpotlekControl(epotlek);
                Grid.SetRow(epotlekControl, epotlek.Honap - 1);
                HonapokGrid.Children.Add(epotlekControl);
                if (epotlek.Honap == 1 && m_InEditMode)
                {
                    epotlekControl.nedPotlek.Focus();
                }
            }
        }

        /// <summary>
        /// Per row, a nonzero Potlek or Nap saves with operation 1 if the record exists and 0 if
        /// not. Both zero deletes an existing record with operation 2 and does nothing otherwise.
        /// Every row is processed even after a failure, and all errors are shown together in one
        /// message.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            List<string> hibak = new List<string>();
            foreach (var epotlek in m_Epotleks)
            {
                epotlek.EndEdit();
                epotlek.InEditMode = false;
                if (epotlek.Potlek != 0 || epotlek.Nap != 0)
                {
                    if (sqlkapcsolat.EpotlekExists(epotlek.Record))
                    {
                        if (!sqlkapcsolat.EpotlekMuv(epotlek.Record, 1, ref hiba)) hibak.Add(hiba);
                    }
                    else
                    {
                        if (!sqlkapcsolat.EpotlekMuv(epotlek.Record, 0, ref hiba)) hibak.Add(hiba);
                    }
                }
                else
                {
                    if (sqlkapcsolat.EpotlekExists(epotlek.Record))
                    {
                        if (!sqlkapcsolat.EpotlekMuv(epotlek.Record, 2, ref hiba)) hibak.Add(hiba);
                    }
                }
            }
            if (hibak.Count > 0)
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + string.Join(Environment.NewLine, hibak),
                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Undoes each row's pending edit and leaves row edit mode without reloading from the
        /// database.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var epotlek in m_Epotleks)
            {
                epotlek.CancelEdit();
                epotlek.InEditMode = false;
            }
        }

        /// <summary>
        /// While Alt is held, WPF reports the letter in SystemKey. Only Alt alone counts, so
        /// Ctrl+Alt does not trigger the buttons. A button is clicked only when it is enabled.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled) MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        break;
                }
            }
        }
    }
}
