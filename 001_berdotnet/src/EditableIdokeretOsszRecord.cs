/*
 * Keeps the time figures for one DolgAlkId over a whole date range, together with one
 * EditableIdokeretHonapRecord child per calendar month the range touches. Each constructor builds
 * a BerKifejezesParameter and fills the range totals through IdoadatOsszegez. HonapokAdd then
 * splits the range at month boundaries and creates the children, each of which runs its own
 * queries in its constructor. Only after the list is filled is its default collection view stored
 * in HonapRecords. An optional selected year and month mark the matching child as highlighted, and
 * the setters use the same equal-value guard and notifications as the monthly record.
 */
using BerKifejezesKiertekelo;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Has the same figures as EditableIdokeretHonapRecord, but without Ev, Honap, HonapNev,
    /// HonapHatter or a selection flag, and adds the child list and its view.
    /// </summary>
    public class EditableIdokeretOsszRecord : ModelBase, IEditableObject
    {
        private DateTime m_Kezddat;
        private DateTime m_Vegdat;
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;

        private double m_LedolgozhatoOrak = 0.0;
        private double m_KeretesOrak = 0.0;
        private double m_KeretenfeluliOrak = 0.0;
        private double m_Elteres = 0.0;
        private double m_PihenoNapTeny = 0.0;
        private double m_SzabadsagOraTeny = 0.0;
        private double m_BetegSzabadsagOraTeny = 0.0;
        private double m_FiztavOraTeny = 0.0;
        private double m_KiesodoNapTeny = 0.0;
        private double m_PihenoNapTerv = 0.0;
        private double m_Tervora = 0.0;
        private double m_Tenyora = 0.0;
        private double m_KiesoIdoOraTenyMunkanapon = 0.0;
        private double m_Potlekora = 0.0;
        private double m_Tulora100 = 0.0;
        private double m_Tulora50 = 0.0;
        private double m_Tulmunka = 0.0;
        private double m_Allasido = 0.0;
        private double m_Allasido0 = 0.0;
        private double m_AllasidoEgy = 0.0;
        private double m_Hianyzas = 0.0;
        private double m_KikuldetesNap = 0.0;
        private double m_KikuldetesOra = 0.0;
        private double m_HomeOfficeNap = 0.0;
        private double m_HomeOfficeOra = 0.0;

        /// <summary>
        /// The year and month of the child to highlight. The four-argument constructor leaves both
        /// at 0, and since DateTime.Month is never 0, no child matches in that case.
        /// </summary>
        private int m_KivalEv = 0;
        private int m_KivalHo = 0;

        /// <summary>
        /// Reused across refreshes; DolgAlkId and the dates are set on it inside IdoadatOsszegez.
        /// </summary>
        private BerKifejezesParameter m_BerPar = null;

        //========== DETAILS ======================
        private ObservableCollection<EditableIdokeretHonapRecord> m_HonapokAdatai = new ObservableCollection<EditableIdokeretHonapRecord>();

        /// <summary>
        /// Default view over m_HonapokAdatai, assigned only after the list has been filled.
        /// </summary>
        private ICollectionView m_HonapAdatoksView = null;

        //=========================================

        public EditableIdokeretOsszRecord(berdataprovider DBClient, int DolgAlkId, DateTime kezddat, DateTime vegdat)
        {
            dbclient = DBClient;
            m_Kezddat = kezddat;
            m_Vegdat = vegdat;
            m_DolgAlkId = DolgAlkId;
            // Must come before IdoadatOsszegez, which dereferences m_BerPar.
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_BerPar.KepletTipus = 1;
            IdoadatOsszegez();
            // Children are built after the totals. Each child creates its own
            // BerKifejezesParameter and reads its own span, so construction work grows with the
            // number of months.
            HonapokAdd();
            // GetDefaultView returns the view WPF keeps for this collection, so other bindings to
            // m_HonapokAdatai share its sorting, filtering and current item.
            HonapRecords = CollectionViewSource.GetDefaultView(m_HonapokAdatai);
        }

        /// <summary>
        /// Performs the same steps as the other constructor, plus the year and month to highlight.
        /// These must be stored before HonapokAdd, which reads them.
        /// </summary>
        public EditableIdokeretOsszRecord(berdataprovider DBClient, int DolgAlkId, DateTime kezddat, DateTime vegdat, int kivalev, int kivalho)
        {
            dbclient = DBClient;
            m_Kezddat = kezddat;
            m_Vegdat = vegdat;
            m_DolgAlkId = DolgAlkId;
            m_KivalEv = kivalev;
            m_KivalHo = kivalho;

            m_BerPar = new BerKifejezesParameter(dbclient);
            m_BerPar.KepletTipus = 1;
            IdoadatOsszegez();
            HonapokAdd();
            HonapRecords = CollectionViewSource.GetDefaultView(m_HonapokAdatai);
        }

        /// <summary>
        /// Unlike the monthly record, DolgAlkId is set on m_BerPar here on every call.
        /// LedolgozhatoOrak and the three Allasido values come from the Idokeretben getters; the
        /// rest match the monthly calls. Calling it again refreshes only these totals, not the
        /// children in HonapokAdatai.
        /// </summary>
        public void IdoadatOsszegez()
        {
            m_BerPar.DolgAlkId = m_DolgAlkId;
            m_BerPar.Datumtol = m_Kezddat;
            m_BerPar.Datumig = m_Vegdat;
            m_BerPar.IdoAdatValtozoUrit();
            SzabadsagOraTeny = m_BerPar.GetKivettSzabadsagOra() + m_BerPar.GetKivettApa1SzabadsagOra() + m_BerPar.GetKivettApa2SzabadsagOra() + m_BerPar.GetKivettSzuloSzabadsagOra();
            BetegSzabadsagOraTeny = m_BerPar.GetKivettBetegSzabadsagOra();
            FiztavOraTeny = m_BerPar.GetFizetettTavolletOrak();
            KiesodoNapTeny = m_BerPar.GetKiesoidoNap();
            KiesoIdoOraTenyMunkanapon = m_BerPar.GetKiesoidoOra();
            LedolgozhatoOrak = m_BerPar.GetLedolgozhatoMunkaidoKetretesOrakIdokeretben();
            KeretesOrak = m_BerPar.GetLedolgozottNormalOrak();
            KeretenfeluliOrak = m_BerPar.GetKeretenFeluliOrak();
            Elteres = m_BerPar.GetElteresTorvenyesMunkaidoKerettol();
            PihenoNapTeny = m_BerPar.GetPihenonapTeny();
            PihenoNapTerv = m_BerPar.GetPihenonapTerv();
            Tervora = m_BerPar.GetTervorak();
            Tenyora = m_BerPar.GetTenyorakRogzitett();
            Potlekora = m_BerPar.GetPotlekOra();
            Tulora100 = m_BerPar.GetTulora100();
            Tulora50 = m_BerPar.GetTulora50();
            Tulmunka = m_BerPar.GetTulmunka();
            Allasido = m_BerPar.GetAllasidoNormal_Idokeretben();
            Allasido0 = m_BerPar.GetAllasido0_Idokeretben();
            AllasidoEgy = m_BerPar.GetAllasidoEgy_Idokeretben();
            KikuldetesNap = m_BerPar.GetKikuldetesNap();
            KikuldetesOra = m_BerPar.GetKikuldetesOra();
            HomeOfficeNap = m_BerPar.GetHomeOfficeNap();
            HomeOfficeOra = m_BerPar.GetHomeOfficeOra();

            Hianyzas = m_BerPar.GetHianyzasNormal();            
        }

        /// <summary>
        /// Steps a cursor month by month from m_Kezddat while it is not past the last day of
        /// m_Vegdat's month, clamping each month's first and last day to the range. For example,
        /// the 15th of one month to the 10th of the month two later gives three children: the 15th
        /// to month end, a full month, then the 1st to the 10th. If m_Vegdat is in an earlier month
        /// than m_Kezddat, no child is added.
        /// </summary>
        private void HonapokAdd()
        {
            // AddMonths keeps the day where it can and clamps it in shorter months, so a start on
            // the 31st drifts to an earlier day. Only the cursor's year and month are used, so
            // each month is still visited once.
            for(DateTime dt = m_Kezddat; dt <= new DateTime(m_Vegdat.Year, m_Vegdat.Month, DateTime.DaysInMonth(m_Vegdat.Year, m_Vegdat.Month)); dt = dt.AddMonths(1))
            {
                DateTime kezddt = new DateTime(dt.Year, dt.Month, 1);
                // Can hold only in the first month; later months start on day 1.
                if (m_Kezddat > kezddt)
                {
                    kezddt = m_Kezddat;
                }
                DateTime vegdt = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
                // Cuts the final month short at m_Vegdat.
                if(vegdt > m_Vegdat)
                {
                    vegdt = m_Vegdat;
                }
                bool kivh = false;
                // Compares against the cursor's month. When m_KivalEv and m_KivalHo are 0, nothing
                // matches.
                if(dt.Year == m_KivalEv && dt.Month == m_KivalHo)
                {
                    kivh = true;
                }
                // Each child's constructor reads its own span immediately, using the same dbclient
                // and DolgAlkId.
                m_HonapokAdatai.Add(new EditableIdokeretHonapRecord(dbclient, m_DolgAlkId, kezddt, vegdt, kivh));
            }
        }

        public DateTime Kezddat
        {
            get { return m_Kezddat; }
        }
        public DateTime Vegdat
        {
            get { return m_Vegdat; }
        }
        /// <summary>
        /// Filled from the Idokeretben getter, which covers the whole range rather than a single
        /// month.
        /// </summary>
        public double LedolgozhatoOrak
        {
            get { return m_LedolgozhatoOrak; }
            set
            {
                if (m_LedolgozhatoOrak == value) return;
                m_LedolgozhatoOrak = value;
                FirePropertyChanged("LedolgozhatoOrak");
            }
        }
        /// <summary>
        /// A term of OrakTenyAdatokSzerint, hence the second notification.
        /// </summary>
        public double KeretesOrak
        {
            get { return m_KeretesOrak; }
            set
            {
                if (m_KeretesOrak == value) return;
                m_KeretesOrak = value;
                FirePropertyChanged("KeretesOrak");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        public double KeretenfeluliOrak
        {
            get { return m_KeretenfeluliOrak; }
            set
            {
                if (m_KeretenfeluliOrak == value) return;
                m_KeretenfeluliOrak = value;
                FirePropertyChanged("KeretenfeluliOrak");
            }
        }
        public double Elteres
        {
            get { return m_Elteres; }
            set
            {
                if (m_Elteres == value) return;
                m_Elteres = value;
                FirePropertyChanged("Elteres");
            }
        }
        public double PihenoNapTeny 
        {
            get { return m_PihenoNapTeny; }
            set
            {
                if (m_PihenoNapTeny == value) return;
                m_PihenoNapTeny = value;
                FirePropertyChanged("PihenoNapTeny");
            }
        }
        public double PihenoNapTerv
        {
            get { return m_PihenoNapTerv; }
            set
            {
                if (m_PihenoNapTerv == value) return;
                m_PihenoNapTerv = value;
                FirePropertyChanged("PihenoNapTerv");
            }
        }
        public double SzabadsagOraTeny
        {
            get { return m_SzabadsagOraTeny; }
            set
            {
                if (m_SzabadsagOraTeny == value) return;
                m_SzabadsagOraTeny = value;
                FirePropertyChanged("SzabadsagOraTeny");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        public double BetegSzabadsagOraTeny
        {
            get { return m_BetegSzabadsagOraTeny; }
            set
            {
                if (m_BetegSzabadsagOraTeny == value) return;
                m_BetegSzabadsagOraTeny = value;
                FirePropertyChanged("BetegSzabadsagOraTeny");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        public double FiztavOraTeny
        {
            get { return m_FiztavOraTeny; }
            set
            {
                if (m_FiztavOraTeny == value) return;
                m_FiztavOraTeny = value;
                FirePropertyChanged("FiztavOraTeny");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        /// <summary>
        /// Raises OrakTenyAdatokSzerint even though this field is not among that sum's terms.
        /// </summary>
        public double KiesodoNapTeny
        {
            get { return m_KiesodoNapTeny; }
            set
            {
                if (m_KiesodoNapTeny == value) return;
                m_KiesodoNapTeny = value;
                FirePropertyChanged("KiesodoNapTeny");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }

        /// <summary>
        /// Notifies TervTenyKulonbseg because that difference reads this field.
        /// </summary>
        public double Tervora
        {
            get { return m_Tervora; }
            set
            {
                if (m_Tervora == value) return;
                m_Tervora = value;
                FirePropertyChanged("Tervora");
                FirePropertyChanged("TervTenyKulonbseg");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }

        public double Tenyora
        {
            get { return m_Tenyora; }
            set
            {
                if (m_Tenyora == value) return;
                m_Tenyora = value;
                FirePropertyChanged("Tenyora");
                FirePropertyChanged("TervTenyKulonbseg");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        /// <summary>
        /// Computed on each read; for example, Tenyora 330 and Tervora 336 give -6.
        /// </summary>
        public double TervTenyKulonbseg
        {
            get { return m_Tenyora - m_Tervora; }
        }
        

        /// <summary>
        /// A term of OrakTenyAdatokSzerint whose setter notifies only its own name.
        /// </summary>
        public double KiesoIdoOraTenyMunkanapon
        {
            get { return m_KiesoIdoOraTenyMunkanapon; }
            set
            {
                if (m_KiesoIdoOraTenyMunkanapon == value) return;
                m_KiesoIdoOraTenyMunkanapon = value;
                FirePropertyChanged("KiesoIdoOraTenyMunkanapon");
            }
        }
        public double Potlekora
        {
            get { return m_Potlekora; }
            set
            {
                if (m_Potlekora == value) return;
                m_Potlekora = value;
                FirePropertyChanged("Potlekora");
            }
        }
        public double Tulora100
        {
            get { return m_Tulora100; }
            set
            {
                if (m_Tulora100 == value) return;
                m_Tulora100 = value;
                FirePropertyChanged("Tulora100");
            }
        }
        public double Tulora50
        {
            get { return m_Tulora50; }
            set
            {
                if (m_Tulora50 == value) return;
                m_Tulora50 = value;
                FirePropertyChanged("Tulora50");
            }
        }
        public double Tulmunka
        {
            get { return m_Tulmunka; }
            set
            {
                if (m_Tulmunka == value) return;
                m_Tulmunka = value;
                FirePropertyChanged("Tulmunka");
            }
        }
        /// <summary>
        /// Filled from GetAllasidoNormal_Idokeretben; like Allasido0 and AllasidoEgy, it is a term
        /// of OrakTenyAdatokSzerint.
        /// </summary>
        public double Allasido
        {
            get { return m_Allasido; }
            set
            {
                if (m_Allasido == value) return;
                m_Allasido = value;
                FirePropertyChanged("Allasido");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        public double Allasido0
        {
            get { return m_Allasido0; }
            set
            {
                if (m_Allasido0 == value) return;
                m_Allasido0 = value;
                FirePropertyChanged("Allasido0");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        public double AllasidoEgy
        {
            get { return m_AllasidoEgy; }
            set
            {
                if (m_AllasidoEgy == value) return;
                m_AllasidoEgy = value;
                FirePropertyChanged("AllasidoEgy");
                FirePropertyChanged("OrakTenyAdatokSzerint");
            }
        }
        public double Hianyzas
        {
            get { return m_Hianyzas; }
            set
            {
                if (m_Hianyzas == value) return;
                m_Hianyzas = value;
                FirePropertyChanged("Hianyzas");
            }
        }
        public double KikuldetesNap
        {
            get { return m_KikuldetesNap; }
            set
            {
                if (m_KikuldetesNap == value) return;
                m_KikuldetesNap = value;
                FirePropertyChanged("KikuldetesNap");
            }
        }
        public double KikuldetesOra
        {
            get { return m_KikuldetesOra; }
            set
            {
                if (m_KikuldetesOra == value) return;
                m_KikuldetesOra = value;
                FirePropertyChanged("KikuldetesOra");
            }
        }

        public double HomeOfficeNap
        {
            get { return m_HomeOfficeNap; }
            set
            {
                if (m_HomeOfficeNap == value) return;
                m_HomeOfficeNap = value;
                FirePropertyChanged("HomeOfficeNap");
            }
        }
        public double HomeOfficeOra
        {
            get { return m_HomeOfficeOra; }
            set
            {
                if (m_HomeOfficeOra == value) return;
                m_HomeOfficeOra = value;
                FirePropertyChanged("HomeOfficeOra");
            }
        }

        /// <summary>
        /// The same eight-term sum as in the monthly record, for example 300 + 16 + 8 + 0 + 0 + 0 +
        /// 0 + 8 = 332. It is computed from the range totals, not by adding up the children.
        /// </summary>
        public double OrakTenyAdatokSzerint
        {
            get { return m_KeretesOrak + m_SzabadsagOraTeny + m_KiesoIdoOraTenyMunkanapon+m_Allasido+m_Allasido0+m_AllasidoEgy+m_FiztavOraTeny + m_BetegSzabadsagOraTeny; }
        }

        /// <summary>
        /// Exposes the live list that HonapRecords wraps.
        /// </summary>
        public ObservableCollection<EditableIdokeretHonapRecord> HonapokAdatai
        {
            get { return m_HonapokAdatai; }
        }

        /// <summary>
        /// The setter raises its notification unconditionally, without the equal-value check the
        /// numeric setters use.
        /// </summary>
        public ICollectionView HonapRecords
        {
            get { return m_HonapAdatoksView; }
            set
            {
                m_HonapAdatoksView = value;
                FirePropertyChanged("HonapRecords");
            }
        }

        /// <summary>
        /// The IEditableObject overrides have empty bodies, so edit transactions leave the totals
        /// and children untouched.
        /// </summary>
        public override void BeginEdit()
        {
        }

        public override void CancelEdit()
        {
        }

        public override void EndEdit()
        {
        }

    }
}
