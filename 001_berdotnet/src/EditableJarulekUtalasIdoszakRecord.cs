/*
 * Holds the date range and a flag for one period code, with no underlying database record. The
 * two-argument constructor derives the range that contains a reference date from the code and from
 * period tables in prgvar. It sets KellFeladni only when that date falls in the range's last
 * month. Kezdodat and Vegdat validate against each other and become mandatory while KellFeladni is
 * true. The edit methods are empty, so changes are never rolled back.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableJarulekUtalasIdoszakRecord : ModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Period code. Only codes 0 to 3 are handled by the constructor's switch; any other value
        /// leaves both dates null and the flag false.
        /// </summary>
        private Int16 m_IdoszakAzon;
        private Boolean m_KellFeladni = false;
        private DateTime? m_Kezdodat = null;
        private DateTime? m_Vegdat = null;

        #region Constructors

        public EditableJarulekUtalasIdoszakRecord(Int16 idoszak, DateTime feladdat)
        {
            m_IdoszakAzon = idoszak;

            switch (m_IdoszakAzon)
            {
                // Code 0 gives the calendar month of feladdat and is always flagged. For example,
                // 2024-02-10 gives 2024-02-01 to 2024-02-29.
                case 0:
                    m_Kezdodat = new DateTime(feladdat.Year, feladdat.Month, 1);
                    m_Vegdat = new DateTime(feladdat.Year, feladdat.Month, DateTime.DaysInMonth(feladdat.Year, feladdat.Month));
                    m_KellFeladni = true;
                    break;
                case 1:
                    // Code 1 takes the first Negyedevek entry whose range, built in feladdat's
                    // year, contains feladdat. If no entry matches, the dates stay null and the
                    // flag stays false.
                    foreach (NegyedevAdat naAdat in prgvar.Negyedevek)
                    {
                        DateTime NaKezd = new DateTime(feladdat.Year, naAdat.TolHo, naAdat.TolNap);
                        DateTime NaVeg = new DateTime(feladdat.Year, naAdat.IgHo, naAdat.IgNap);

                        if ((NaKezd <= feladdat) && (NaVeg >= feladdat))
                        {
                            // Flagged only in the entry's last month. For example, an entry from
                            // April 1 to June 30 gives true for 2024-06-15 and false for
                            // 2024-05-15.
                            if (feladdat.Month == naAdat.IgHo) m_KellFeladni = true;
                            else m_KellFeladni = false;

                            m_Kezdodat = NaKezd;
                            m_Vegdat = NaVeg;
                            break;
                        }
                    }
                    break;
                case 2:
                    // Code 2 runs the same search over prgvar.Felevek.
                    foreach (NegyedevAdat naAdat in prgvar.Felevek)
                    {
                        DateTime NaKezd = new DateTime(feladdat.Year, naAdat.TolHo, naAdat.TolNap);
                        DateTime NaVeg = new DateTime(feladdat.Year, naAdat.IgHo, naAdat.IgNap);

                        if ((NaKezd <= feladdat) && (NaVeg >= feladdat))
                        {
                            if (feladdat.Month == naAdat.IgHo) m_KellFeladni = true;
                            else m_KellFeladni = false;

                            m_Kezdodat = NaKezd;
                            m_Vegdat = NaVeg;
                            break;
                        }
                    }                
                    break;
                case 3:
                    // Code 3 covers the whole calendar year and is flagged only when feladdat is
                    // in December.
                    if (feladdat.Month == 12) m_KellFeladni = true;
                    else m_KellFeladni = false;

                    m_Kezdodat = new DateTime(feladdat.Year, 1, 1);
                    m_Vegdat = new DateTime(feladdat.Year, 12, 31);
                    break;
            }
        }

        /// <summary>
        /// Builds a record with no dates and the flag off, leaving the range to be entered.
        /// </summary>
        public EditableJarulekUtalasIdoszakRecord(Int16 idoszak)
        {
            m_IdoszakAzon = idoszak;
            m_KellFeladni = false;
        }

        #endregion

        #region Properties
        public Int16 IdoszakAzon => m_IdoszakAzon;

        public String Idoszaknev
        {
            get
            {
                string nev = string.Empty;

                // Linear search of prgvar.UtalGyakok by code; an unknown code yields an empty
                // string.
                foreach (KodTablaClass tabla in prgvar.UtalGyakok)
                {
                    if (tabla.Kod == m_IdoszakAzon)
                    {
                        nev = tabla.Nev;
                        break;
                    }
                }

                return nev;
            }
        }

        public Boolean KellFeladni
        {
            get { return m_KellFeladni; }
            set
            {
                if (m_KellFeladni == value) return;

                m_KellFeladni = value;

                FirePropertyChanged("KellFeladni");
            }
        }

        public DateTime? Kezdodat
        {
            get { return m_Kezdodat; }
            set
            {
                if (m_Kezdodat == value) return;

                m_Kezdodat = value;

                // Both names are raised because each date's message depends on the other.
                FirePropertyChanged("Kezdodat");
                FirePropertyChanged("Vegdat");
            }
        }

        public DateTime? Vegdat
        {
            get { return m_Vegdat; }
            set
            {
                if (m_Vegdat == value) return;

                m_Vegdat = value;

                FirePropertyChanged("Vegdat");
                FirePropertyChanged("Kezdodat");
            }
        }

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// No snapshot is kept, so CancelEdit cannot restore earlier dates or the flag.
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
        #endregion

        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Only the two dates are checked; the flag itself has no rule.
            return (string.IsNullOrEmpty(IsValid(nameof(Kezdodat))) && string.IsNullOrEmpty(IsValid(nameof(Vegdat))));
        }

        private string IsValid(String propertyName)
        {
            string msg = null;

            switch (propertyName)
            {
                case nameof(Kezdodat):
                    // With the flag off, an empty date is allowed.
                    if ((m_KellFeladni) && (Kezdodat == null))
                    {
                        msg = $"Amennyiben utalni kell a járulékot, a kezdő dátumot kötelező kitölteni!";
                    }
                    else if ((Vegdat != null) && (Vegdat < Kezdodat))
                    {
                        // Reached when both dates exist and the end precedes the start. If
                        // Kezdodat is null, the lifted comparison is false, so a missing start
                        // never produces this message. For example, a start of 2024-03-01 and an
                        // end of 2024-02-28 give a message on both properties.
                        msg = $"A kezdő dátum nem lehet későbbi, mint befejező dátum!";
                    }
                    break;
                case nameof(Vegdat):
                    if ((m_KellFeladni) && (Vegdat == null))
                    {
                        msg = $"Amennyiben utalni kell a járulékot, a befejező dátumot kötelező kitölteni!";
                    }
                    else if ((Kezdodat != null) && (Vegdat < Kezdodat))
                    {
                        msg = $"A befejező dátum nem lehet korábbi, mint a kezdő dátum!";
                    }
                    break;
            }

            return msg;
        }

        public string Error => null;

        #endregion
    }
}
