using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_efogl.xaml: the simplified-employment days (Efoglalk) of one
    /// employment in the chosen month, one EfoglNapControl a day.
    /// </summary>
    public partial class wind_efogl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private berdataprovider dbclient = null;
        private short m_KivalasztottHonap;
        private int m_KivalasztottEv;
        private EditableDolgAlkRecord m_Dolgalk = null;
        private EditableEfoglalkRecord m_KijeloltNap = null;

        private ObservableCollection<EditableEfoglalkRecord> m_Naptars = null;

        public static ObservableCollection<KodTablaClass> Honapok
        {
            get { return prgvar.Honapok; }
        }

        public short KivalasztottHonap
        {
            get { return m_KivalasztottHonap; }
            set
            {
                if (m_KivalasztottHonap == value) return;
                m_KivalasztottHonap = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottHonap"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ElozoHonapNev"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KovetkezoHonapNev"));
                }
            }
        }

        public int KivalasztottEv
        {
            get { return m_KivalasztottEv; }
            set
            {
                if (m_KivalasztottEv == value) return;
                m_KivalasztottEv = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottEv"));
                }
            }
        }

        public string ElozoHonapNev
        {
            get
            {
                string _honapnev = "";
                int _honapszam = 0;
                if (m_KivalasztottHonap == 1) _honapszam = 12; else _honapszam = m_KivalasztottHonap - 1;
                foreach (var _h in prgvar.Honapok)
                {
                    if (_h.Kod == _honapszam)
                    {
                        _honapnev = _h.Nev;
                        break;
                    }
                }
                return "◄   " + _honapnev;
            }
        }

        public string KovetkezoHonapNev
        {
            get
            {
                string _honapnev = "";
                int _honapszam = 0;
                if (m_KivalasztottHonap == 12) _honapszam = 1; else _honapszam = m_KivalasztottHonap + 1;
                foreach (var _h in prgvar.Honapok)
                {
                    if (_h.Kod == _honapszam)
                    {
                        _honapnev = _h.Nev;
                        break;
                    }
                }
                return _honapnev + "   ►";
            }
        }

        public wind_efogl(berdataprovider DBClient, EditableDolgAlkRecord DolgAlk, int KivalEv, int KivalHonap)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Dolgalk = DolgAlk;
            m_Naptars = new ObservableCollection<EditableEfoglalkRecord>();
            // The year is set before the month: the month combo's selection loads the days, so
            // both values are known by then.
            KivalasztottEv = KivalEv;
            KivalasztottHonap = (short)KivalHonap;
        }

        private void HonapCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap);
        }

        private void ElozoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap == 1)
            {
                KivalasztottEv = m_KivalasztottEv - 1;
                KivalasztottHonap = 12;
            }
            else
            {
                KivalasztottHonap -= 1;
            }
        }

        private void KovetkezoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap == 12)
            {
                KivalasztottEv = m_KivalasztottEv + 1;
                KivalasztottHonap = 1;
            }
            else
            {
                KivalasztottHonap += 1;
            }
        }

        /// <summary>
        /// One record a calendar day, built as the group time-data window builds a simplified
        /// employee's row: a stored day (ef_tol) wraps its Efoglalk, the later days of a stored
        /// period are shown read-only, the other days are empty records that a double click fills.
        /// </summary>
        private void HonapBetolt(int Ev, int Honap)
        {
            if (NapokGrid.Children != null)
            {
                foreach (var item in NapokGrid.Children)
                {
                    if (item is HetControl)
                    {
                        foreach (var ic in ((HetControl)item).HetRowGrid.Children)
                        {
                            if (ic is EfoglNapControl)
                            {
                                (ic as EfoglNapControl).MouseDoubleClick -= new MouseButtonEventHandler(napBox_MouseDoubleClick);
                            }
                        }
                        ((HetControl)item).HetRowGrid.Children.Clear();
                    }
                }
                NapokGrid.Children.Clear();
            }
            int _honapnapjai = DateTime.DaysInMonth(Ev, Honap);
            m_Naptars.Clear();
            List<Efoglalk> _list = dbclient.GetAllEfoglalk(m_Dolgalk.DolgAlkId, Ev, Honap);
            List<Naptar> _naptar = dbclient.GetAllNaptar(Ev, Honap);
            // Monday-first offset of day 1, as wind_idoadatNormal counts it.
            int _honapHanyadikNapjaKezdetHetnek = Convert.ToInt32(Enum.ToObject(typeof(System.DayOfWeek), new DateTime(Ev, Honap, 1).DayOfWeek));
            if (_honapHanyadikNapjaKezdetHetnek == 0) _honapHanyadikNapjaKezdetHetnek = 6; else _honapHanyadikNapjaKezdetHetnek--;
            int _aktivHetIndex = 0;
            HetControl _akthet = new HetControl();
            HetekToHonapGrid(_honapnapjai, _honapHanyadikNapjaKezdetHetnek);
            // The days that a stored period covers after its first day.
            List<DateTime> _idoszakNapjai = new List<DateTime>();
            foreach (Efoglalk _ef in _list)
            {
                for (DateTime _d = _ef.ef_tol.AddDays(1); _d <= _ef.ef_ig; _d = _d.AddDays(1)) _idoszakNapjai.Add(_d);
            }
            for (int _aktnap = 1; _aktnap <= _honapnapjai; _aktnap++)
            {
                DateTime _datum = new DateTime(Ev, Honap, _aktnap);
                Naptar _nap = _naptar.LastOrDefault(n => n.datum == _datum);
                short _naptipus = _nap != null ? _nap.naptipus : new EditableNaptarRecord(dbclient, _datum).NapTipus;
                Efoglalk _efrec = _list.FirstOrDefault(r => r.ef_tol == _datum);
                EditableEfoglalkRecord eh;
                if (_efrec != null)
                {
                    eh = new EditableEfoglalkRecord(dbclient, _efrec, m_Dolgalk.EgyszeruJelleg, _naptipus);
                    if (_efrec.ef_tol != _efrec.ef_ig) eh.Modosithato = false;
                }
                else if (_idoszakNapjai.Contains(_datum))
                {
                    eh = new EditableEfoglalkRecord(dbclient, m_Dolgalk.DolgAlkId, m_Dolgalk.EgyszeruJelleg, _datum, _naptipus);
                    eh.Modosithato = false;
                    eh.EfoglNap = true;
                    eh.ElozoRendszerbolNemElsoNap = true;
                }
                else
                {
                    eh = new EditableEfoglalkRecord(dbclient, m_Dolgalk.DolgAlkId, m_Dolgalk.EgyszeruJelleg, _datum, _naptipus);
                    // Days before entry or after leaving can't be entered.
                    if ((m_Dolgalk.DolgAlkBelep != null && _datum < m_Dolgalk.DolgAlkBelep) || (m_Dolgalk.DolgAlkKilep != null && _datum > m_Dolgalk.DolgAlkKilep))
                    {
                        eh.Modosithato = false;
                    }
                }
                m_Naptars.Add(eh);
                if (_aktnap != 1 && Math.IEEERemainder((double)(_aktnap + _honapHanyadikNapjaKezdetHetnek - 1), (double)7) == 0)
                {
                    Grid.SetRow(_akthet, _aktivHetIndex);
                    NapokGrid.Children.Add(_akthet);
                    _akthet = new HetControl();
                    _aktivHetIndex += 1;
                }
                EfoglNapControl enc = new EfoglNapControl(dbclient);
                enc.NapRecord = eh;
                enc.Tag = _aktnap;
                if (eh.Modosithato)
                {
                    enc.MouseDoubleClick += new MouseButtonEventHandler(napBox_MouseDoubleClick);
                }
                else
                {
                    enc.ToolTip = "Ez a nap itt nem módosítható!";
                }
                Grid.SetColumn(enc, _aktnap - _aktivHetIndex * 7 + _honapHanyadikNapjaKezdetHetnek);
                _akthet.HetRowGrid.Children.Add(enc);
            }
            ElozoNapAllit();
            Grid.SetRow(_akthet, _aktivHetIndex);
            NapokGrid.Children.Add(_akthet);
        }

        private void HetekToHonapGrid(int HonapNapjai, int Eltol)
        {
            NapokGrid.RowDefinitions.Clear();
            GridLength _sorsz = new GridLength(60, GridUnitType.Star);
            for (int i = 1; i <= (HonapNapjai + Eltol + 6) / 7; i++)
            {
                NapokGrid.RowDefinitions.Add(new RowDefinition() { Height = _sorsz });
            }
        }

        /// <summary>
        /// A double click opens PopupEfoglBeker on a copy of the day, as the group time-data
        /// window does for one selected cell; a day already deleted (Torolt) is not edited.
        /// </summary>
        private void napBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EfoglNapControl _enc = sender as EfoglNapControl;
            if (_enc == null || _enc.NapRecord == null) return;
            EditableEfoglalkRecord _nap = _enc.NapRecord;
            if (!_nap.Modosithato || _nap.Torolt != 0) return;
            _nap.Selected = true;
            _nap.BeginEdit();
            Efoglalk _orig = _nap.Record;
            Efoglalk ef = new Efoglalk()
            {
                dolg_alk_id = _orig.dolg_alk_id,
                ef_azon = _orig.ef_azon,
                ef_tol = _orig.ef_tol,
                ef_ig = _orig.ef_ig,
                fej_datum = _orig.fej_datum,
                ef_megj = _orig.ef_megj,
                ef_kozteher = _orig.ef_kozteher,
                ef_netto = _orig.ef_netto,
                ef_ora = _orig.ef_ora,
                ef_kozepfoku = _orig.ef_kozepfoku,
                ef_nber = _orig.ef_nber,
                ef_potlek = _orig.ef_potlek,
                ef_bejelent = _orig.ef_bejelent,
                ef_torolt = 0
            };
            // A new day takes the intermediate-level flag of the employment's latest earlier day.
            if (!_nap.EfoglNap)
                ef.ef_kozepfoku = dbclient.UtolsoEgyszeruFoglKozepfoku(ef.dolg_alk_id, ef.ef_tol);
            m_KijeloltNap = _nap;
            PopupEfoglBeker efPopup = new PopupEfoglBeker(dbclient, new EditableEfoglalkRecord(dbclient, ef, _nap.EgyszeruJelleg, _nap.Naptipus))
            {
                Owner = Window.GetWindow(this),
                EgyKijelolt = true,
                WindowTitle = "Egyszerűsített foglalkoztatás",
            };
            efPopup.Closed += PopupEfoglBeker_Closed;
            efPopup.ShowDialog();
        }

        /// <summary>
        /// On OK the entered values go into the day, which EfoglMuv stores (1 for a stored day, 0
        /// for a new one); the payroll from that day on is then flagged for recalculation.
        /// </summary>
        private void PopupEfoglBeker_Closed(object sender, EventArgs e)
        {
            PopupEfoglBeker egform = sender as PopupEfoglBeker;
            EditableEfoglalkRecord efnap = m_KijeloltNap;
            m_KijeloltNap = null;
            if (egform == null || efnap == null) return;
            egform.Closed -= PopupEfoglBeker_Closed;
            if (egform.DialogResult.HasValue && egform.DialogResult.Value)
            {
                Efoglalk efrec = egform.EfoglRecord.Record;
                efnap.Netto = efrec.ef_netto;
                efnap.Kozepfoku = efrec.ef_kozepfoku == 1;
                efnap.Kozteher = efrec.ef_kozteher;
                efnap.NemetBer = efrec.ef_nber;
                efnap.Potlek = efrec.ef_potlek;
                efnap.Ora = efrec.ef_ora;
                efnap.Megjegyzes = efrec.ef_megj;
                efnap.EfBejelent = efrec.ef_bejelent == 1;
                string hibauz = string.Empty;
                if (!dbclient.EfoglMuv(efnap.Record, (short)(efnap.EfoglNap ? 1 : 0), ref hibauz))
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    efnap.CancelEdit();
                }
                else
                {
                    string uzenet = string.Empty;
                    if (!dbclient.SzfejSetHibas(efnap.DolgAlkId, efnap.Datum, (short)e_szfejoldal.EfoglFoglalkoztatas, ref hibauz, ref uzenet))
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else if (!string.IsNullOrEmpty(uzenet))
                    {
                        MessageBox.Show("A dolgozónak volt már számfejtése " + uzenet + "dátummal. Kérjük számfejtse újra!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    efnap.EfoglNap = true;
                    efnap.EndEdit();
                    ElozoNapAllit();
                }
            }
            else
            {
                efnap.CancelEdit();
            }
            efnap.Selected = false;
        }

        /// <summary>
        /// A day is the first of an employment (VanElozoNap false) when the day before has no
        /// simplified-employment day; adding a day changes the flag of the day after it.
        /// </summary>
        private void ElozoNapAllit()
        {
            bool oknap = dbclient.EfoglNapLetezik(m_Dolgalk.DolgAlkId, new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1).AddDays(-1));
            foreach (var efnap in m_Naptars)
            {
                efnap.VanElozoNap = oknap;
                oknap = efnap.EfoglNap;
            }
        }
    }
}
