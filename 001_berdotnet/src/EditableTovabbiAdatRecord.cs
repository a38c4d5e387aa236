using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// A további adat rekord szerkesztését megvalósító osztály
    /// </summary>
    public class EditableTovabbiAdatRecord : ModelBase, IEditableObject
    {
        // A további adat a szerkesztés alatt
        private TovabbiAdat m_Record = null;
        // ElőzőÉrték
        private TovabbiAdat m_Cache = null;
        // Fókuszban van a további adat
        private bool m_IsFocused = false;
        // Igaz, ha szerkesztési üzemmodban van
        private bool m_InEditMode = false;
        // Az adatkommunikációhoz
        berdataprovider dbclient = null;

        #region Konstruktorok

        /// <summary>
        /// Az osztály konstruktora
        /// </summary>
        /// <param name="DBClient">A berdataprovider</param>
        /// <param name="tadat">A további adat rekord</param>
        public EditableTovabbiAdatRecord(berdataprovider DBClient, TovabbiAdat tadat)
        {
            // dbclient is stored but is not used anywhere in this class.
            dbclient = DBClient;
            // The given record is edited in place until CancelEdit swaps in the cached copy.
            m_Record = tadat;
        }

        #endregion Konstruktorok

        #region Public properties

        /// <summary>
        /// A további adat rekord
        /// </summary>
        public TovabbiAdat Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// A további adat rekord adat karakteres megtestesülése (valt_nev->Certek)
        /// </summary>
        public string Certek
        {
            get
            {
                return m_Record.Certek;
            }
            set
            {
                // For a nullable value, == compares both null and value, so setting null on a null
                // value returns here without firing.
                if (m_Record.Certek == value)
                    return;

                m_Record.Certek = value;

                this.FirePropertyChanged("Certek");
            }
        }

        /// <summary>
        /// A további adat rekord adat numerikus megtestesülése (valt_nev->Nertek)
        /// </summary>
        public double? Nertek
        {
            get
            {
                return m_Record.Nertek;
            }
            set
            {
                if (m_Record.Nertek == value)
                    return;

                m_Record.Nertek = value;

                this.FirePropertyChanged("Nertek");
            }
        }

        /// <summary>
        /// A további adat rekord adat dátum megtestesülése (valt_nev->Dertek)
        /// </summary>
        public DateTime? Dertek
        {
            get
            {
                return m_Record.Dertek;
            }
            set
            {
                if (m_Record.Dertek == value)
                    return;

                m_Record.Dertek = value;

                this.FirePropertyChanged("Dertek");
            }
        }

        /// <summary>
        /// A további adat azonosító
        /// </summary>
        public string ValtNev
        {
            get
            {
                return m_Record.ValtNev;
            }
        }

        /// <summary>
        /// A további adat megjelenő neve
        /// </summary>
        public string ValtMegnev
        {
            get
            {
                return m_Record.ValtMegnev;
            }
        }

        /// <summary>
        /// A további adatok megjegyzése
        /// </summary>
        public string ValtMegjegyzes
        {
            get
            {
                return m_Record.ValtMegjegyzes;
            }
        }

        /// <summary>
        /// Igaz, ha a további adat megjegyzést tartalmaz
        /// </summary>
        public bool VanMegjegyzes
        {
            get
            {
                return !string.IsNullOrEmpty(m_Record.ValtMegjegyzes);
            }
        }

        /// <summary>
        /// A további adat típusa (C/N/D)
        /// </summary>
        public string ValtTipus
        {
            get
            {
                return m_Record.ValtTipus;
            }
        }

        /// <summary>
        /// Igaz, ha a további adat karakteres tipusú
        /// </summary>
        public bool KarakteresAdat
        {
            get
            {
                // The comparison is exact and case-sensitive: a lowercase "c" matches none of the
                // three type flags, so no value editor is enabled.
                return m_Record.ValtTipus == "C";
            }
        }

        /// <summary>
        /// Igaz, ha a további adat numerikus tipusú
        /// </summary>
        public bool NumerikusAdat
        {
            get
            {
                return m_Record.ValtTipus == "N";
            }
        }

        /// <summary>
        /// Igaz, ha a további adat dátum tipusú
        /// </summary>
        public bool DatumAdat
        {
            get
            {
                return m_Record.ValtTipus == "D";
            }
        }

        /// <summary>
        /// A további adat mérete tipustól függően (C,N-hossza, D- null)
        /// </summary>
        public int ValtHossz
        {
            get { return m_Record.ValtHossz; }
        }

        /// <summary>
        /// A további adat formátstringje
        /// </summary>
        public string ValtFormatum
        {
            get
            {
                return m_Record.ValtFormatum;
            }
        }

        /// <summary>
        /// Igaz, ha fókuszban a további adat
        /// </summary>
        public bool ErtekIsFocused
        {
            get
            {
                return m_IsFocused;
            }
            set
            {
                // There is no equality check, so each set re-raises the three type-specific focus
                // flags. Exactly one of them can be true, chosen by ValtTipus.
                m_IsFocused = value;
                this.FirePropertyChanged("ErtekIsFocused");
                this.FirePropertyChanged("NumerikusErtekIsFocused");
                this.FirePropertyChanged("KarakteresErtekIsFocused");
                this.FirePropertyChanged("DatumErtekIsFocused");
            }
        }

        /// <summary>
        /// Igaz, ha numerikus a további adat és fókuszban
        /// </summary>
        public bool NumerikusErtekIsFocused
        {
            get
            {
                return (m_IsFocused && (m_Record.ValtTipus == "N"));
            }
        }

        /// <summary>
        /// Igaz, ha karakteres a további adat és fókuszban
        /// </summary>
        public bool KarakteresErtekIsFocused
        {
            get
            {
                return (m_IsFocused && (m_Record.ValtTipus == "C"));
            }
        }

        /// <summary>
        /// Igaz, ha dátum a további adat és fókuszban
        /// </summary>
        public bool DatumErtekIsFocused
        {
            get
            {
                return (m_IsFocused && (m_Record.ValtTipus == "D"));
            }
        }

        /// <summary>
        /// Igaz, ha szerkesztési üzemmódban van a további adat
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if (m_InEditMode == value)
                    return;

                m_InEditMode = value;
                this.FirePropertyChanged("InEditMode");
            }
        }

        #endregion Public properties

        #region IEditableObject Members

        /// <summary>
        /// A további adat szerkesztésének megkezdése
        /// </summary>
        public override void BeginEdit()
        {
            // The cache copies the descriptor fields as well as the values, because CancelEdit
            // replaces the whole record. The copy must include anything the read-only properties
            // expose.
            m_Cache = new TovabbiAdat
            {
                ValtNev = m_Record.ValtNev,
                Certek = m_Record.Certek,
                Nertek = m_Record.Nertek,
                Dertek = m_Record.Dertek,
                ValtMegnev = m_Record.ValtMegnev,
                ValtFormatum = m_Record.ValtFormatum,
                ValtHossz = m_Record.ValtHossz,
                ValtMegjegyzes = m_Record.ValtMegjegyzes,
                ValtTipus = m_Record.ValtTipus
            };
        }

        /// <summary>
        /// A további adat szerkesztésének megszakítása
        /// </summary>
        public override void CancelEdit()
        {
            // The record is replaced by the snapshot rather than restored in place, so the
            // TovabbiAdat object first passed in keeps the edited values. Without a preceding
            // BeginEdit there is no snapshot, and nothing is changed.
            if (m_Cache == null)
                return;

            m_Record = m_Cache;
            m_Cache = null;

            // Only the three value properties are raised. The descriptor fields came back
            // unchanged in the copy, so their bindings need no refresh.
            this.FirePropertyChanged("Certek");
            this.FirePropertyChanged("Nertek");
            this.FirePropertyChanged("Dertek");
        }

        /// <summary>
        /// A további adat szerkesztésének befejezése
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        #endregion IEditableObject Members
    }
}
