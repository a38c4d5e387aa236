/*
 * Keeps the time figures for one DolgAlkId over a date span. The span is labelled by the year and
 * month of its start date. The constructor stores the span and the selection flag, configures a
 * BerKifejezesParameter and calls IdoadatOsszegez. IdoadatOsszegez sets the span on that object,
 * calls IdoAdatValtozoUrit and copies each getter result through the matching property setter.
 * Each setter ignores a value equal to the current one; otherwise it raises a notification for its
 * own name, and some also raise one for the computed TervTenyKulonbseg and OrakTenyAdatokSzerint.
 * HonapNev and HonapHatter turn the year, month and selection flag into a display label and a
 * background brush.
 */
using BerKifejezesKiertekelo;
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace berdotnet
{
    /// <summary>
    /// The IEditableObject members have empty bodies, so a grid's edit transaction neither buffers
    /// nor restores anything; setters write straight into the fields.
    /// </summary>
    public class EditableIdokeretHonapRecord : ModelBase, IEditableObject
    {
        /// <summary>
        /// The start and end of the span are assigned only in the constructor and serve as the
        /// query range for every IdoadatOsszegez call.
        /// </summary>
        private DateTime m_Kezddat;
        private DateTime m_Vegdat;
        private int m_DolgAlkId;
        /// <summary>
        /// Ev and Honap come from kezddat alone, so a span whose end falls in a later month is
        /// still labelled by its start month.
        /// </summary>
        private int m_Ev;
        private int m_Honap;
        /// <summary>
        /// Used here only to build m_BerPar.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// These cache the results of IdoadatOsszegez. Because they start at 0.0, the first refresh
        /// raises notifications only for getters that return a non-zero value.
        /// </summary>
        private double m_LedolgozhatoOrak = 0.0;
        private double m_KeretesOrak = 0.0;
        private double m_KeretenfeluliOrak = 0.0;
        private double m_Elteres = 0.0;
        private double m_PihenoNapTeny = 0.0;
        private double m_PihenoNapTerv = 0.0;
        private double m_SzabadsagOraTeny = 0.0;
        private double m_BetegSzabadsagOraTeny = 0;
        private double m_FiztavOraTeny = 0.0;
        private double m_KiesodoNapTeny = 0.0;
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
        /// Created once per record and reused by every refresh. KepletTipus 1 and DolgAlkId are
        /// fixed in the constructor, and each call resets only the dates.
        /// </summary>
        private BerKifejezesParameter m_BerPar = null;
        /// <summary>
        /// Read by HonapHatter; written by the constructor and by the KivalasztottHonap setter.
        /// </summary>
        private bool m_KivalasztottHonap = false;

        public EditableIdokeretHonapRecord(berdataprovider DBClient, int DolgAlkId, DateTime kezddat, DateTime vegdat, bool kivalasztott)
        {
            dbclient = DBClient;
            m_Ev = kezddat.Year;
            m_Honap = kezddat.Month;
            m_Kezddat = kezddat;
            m_Vegdat = vegdat;
            m_KivalasztottHonap = kivalasztott;
            m_DolgAlkId = DolgAlkId;

            // The parameter object must exist and be configured before IdoadatOsszegez runs,
            // because that method dereferences m_BerPar and sets only the dates.
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_BerPar.KepletTipus = 1;
            m_BerPar.DolgAlkId = DolgAlkId;
            // Fills every figure at construction, so the getter calls on m_BerPar run inside the
            // constructor.
            IdoadatOsszegez();
        }

        /// <summary>
        /// Can be called again to refresh the figures for the same span. The dates are set and
        /// IdoAdatValtozoUrit is called before any getter, so every read uses this record's range.
        /// Results go through the property setters rather than the fields, so bound views hear
        /// about each value that changed.
        /// </summary>
        public void IdoadatOsszegez()
        {
            m_BerPar.Datumtol = m_Kezddat;
            m_BerPar.Datumig = m_Vegdat;
            m_BerPar.IdoAdatValtozoUrit();
            // Adds four getter results; for example 16 + 0 + 8 + 0 gives 24.
            SzabadsagOraTeny = m_BerPar.GetKivettSzabadsagOra() + m_BerPar.GetKivettApa1SzabadsagOra() + m_BerPar.GetKivettApa2SzabadsagOra() + m_BerPar.GetKivettSzuloSzabadsagOra();
            BetegSzabadsagOraTeny = m_BerPar.GetKivettBetegSzabadsagOra();
            FiztavOraTeny = m_BerPar.GetFizetettTavolletOrak();
            KiesodoNapTeny = m_BerPar.GetKiesoidoNap();
            KiesoIdoOraTenyMunkanapon = m_BerPar.GetKiesoidoOra();
            // Uses the Honapban getter, whereas EditableIdokeretOsszRecord uses the Idokeretben
            // getter for its whole range.
            LedolgozhatoOrak = m_BerPar.GetLedolgozhatoMunkaidoKeretesOrakHonapban();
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
            // These are the plain Allasido getters; the range-level record calls the _Idokeretben
            // variants instead.
            Allasido = m_BerPar.GetAllasidoNormal();
            Allasido0 = m_BerPar.GetAllasido0();
            AllasidoEgy = m_BerPar.GetAllasidoEgy();
            Hianyzas = m_BerPar.GetHianyzasNormal();
            KikuldetesNap = m_BerPar.GetKikuldetesNap();
            KikuldetesOra = m_BerPar.GetKikuldetesOra();
            HomeOfficeNap = m_BerPar.GetHomeOfficeNap();
            HomeOfficeOra = m_BerPar.GetHomeOfficeOra();
        }

        public int Ev
        {
            get { return m_Ev; }
        }

        public int Honap
        {
            get { return m_Honap; }
        }

        /// <summary>
        /// Builds the label from the year, a dot and a space, then the Nev of the first
        /// prgvar.Honapok entry whose Kod equals m_Honap. With no matching entry the label ends
        /// after the dot and space; for example, Ev 7 with no match gives "7. ".
        /// </summary>
        public string HonapNev
        {
            get
            {
                string ret = m_Ev.ToString() + ". ";
                foreach(KodTablaClass der in prgvar.Honapok)
                {
                    if(der.Kod == m_Honap)
                    {
                        ret += der.Nev;
                        // Stops at the first match, so a later entry with a duplicate Kod is
                        // ignored.
                        break;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// A selected record gets the shared prgvar.KijeloltHatterszin brush and any other record
        /// gets the system ControlLightBrush. The KivalasztottHonap setter also notifies this name,
        /// so a bound background re-reads it.
        /// </summary>
        public SolidColorBrush HonapHatter
        {
            get
            {
                if(m_KivalasztottHonap)
                {
                    return prgvar.KijeloltHatterszin;
                } else
                {
                    return System.Windows.SystemColors.ControlLightBrush;
                }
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
        /// Every numeric setter below returns early on an exactly equal double, so a refresh that
        /// brings back unchanged values raises no notifications.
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
        /// Also notifies OrakTenyAdatokSzerint, because this field is one of its terms.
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
        /// <summary>
        /// Holds the four-getter sum from IdoadatOsszegez and is a term of OrakTenyAdatokSzerint,
        /// hence the second notification.
        /// </summary>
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
        /// Raises OrakTenyAdatokSzerint as well, although this field is not one of that sum's
        /// terms.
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
        /// Notifies TervTenyKulonbseg because that difference reads this field;
        /// OrakTenyAdatokSzerint is notified too.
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

        /// <summary>
        /// Like Tervora, notifies TervTenyKulonbseg, whose value depends on this field.
        /// </summary>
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
        /// Computed on each read, with no backing field. For example, Tenyora 170 and Tervora 168
        /// give 2; a Tenyora below Tervora gives a negative result.
        /// </summary>
        public double TervTenyKulonbseg
        {
            get { return m_Tenyora - m_Tervora; }
        }


        /// <summary>
        /// Feeds OrakTenyAdatokSzerint, but its setter notifies only this property's own name.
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
        /// This and the two following Allasido properties are terms of OrakTenyAdatokSzerint, so
        /// each setter raises that name too.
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
        /// Sums eight fields fresh on every read: KeretesOrak, SzabadsagOraTeny,
        /// KiesoIdoOraTenyMunkanapon, Allasido, Allasido0, AllasidoEgy, FiztavOraTeny and
        /// BetegSzabadsagOraTeny. For example, 150 + 8 + 0 + 0 + 0 + 0 + 4 + 8 = 170. It has no
        /// setter, so views learn of a change only through the extra notifications some setters
        /// raise.
        /// </summary>
        public double OrakTenyAdatokSzerint
        {
            get { return m_KeretesOrak + m_SzabadsagOraTeny + m_KiesoIdoOraTenyMunkanapon + m_Allasido + m_Allasido0 + m_AllasidoEgy + m_FiztavOraTeny + m_BetegSzabadsagOraTeny; }
        }

        /// <summary>
        /// Can change after construction to move the highlight. Raising HonapHatter as well makes a
        /// bound background fetch the new brush.
        /// </summary>
        public bool KivalasztottHonap
        {
            get { return m_KivalasztottHonap; }
            set
            {
                if (m_KivalasztottHonap == value) return;
                m_KivalasztottHonap = value;
                FirePropertyChanged("KivalasztottHonap");
                FirePropertyChanged("HonapHatter");
            }
        }
        /// <summary>
        /// The IEditableObject members are overrides with empty bodies, so calling them changes
        /// nothing in this class.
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
