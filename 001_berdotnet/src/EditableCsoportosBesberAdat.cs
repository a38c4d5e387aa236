/*
 * Wraps one CsoportosBesberAdat object as a selectable, editable grid row for bulk changes to
 * BesberUj. Identity and old-value properties write straight through and notify. Changing BesberUj
 * also sets the Valtozott and Kijelolt flags, which live on the wrapper rather than on the record.
 * Validation accepts only a positive BesberUj, and BesberTipusNev resolves a display name from
 * prgvar.BesorolasiberTipusok. Edit support snapshots the record in BeginEdit and swaps the
 * snapshot back in on CancelEdit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace berdotnet
{
    public class EditableCsoportosBesberAdat : ModelBase, IEditableObject, IDataErrorInfo
    {

        // private variables
        CsoportosBesberAdat m_Record;
        /// <summary>
        /// Snapshot made by BeginEdit; EndEdit clears it.
        /// </summary>
        CsoportosBesberAdat m_Cache;
        /// <summary>
        /// Row selection flag. It starts false and BesberUj sets it to true automatically.
        /// </summary>
        bool m_Kijelolt;
        berdataprovider dbclient = null;

        /// <summary>
        /// Backing field for NumerikusErtekIsFocused.
        /// </summary>
        bool m_IsFocused = false;

        /// <summary>
        /// Static, so one list is shared by every row; assigning Devizak replaces it for all
        /// instances at once.
        /// </summary>
        static List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        /// <summary>
        /// Set to true by a change to BesberUj; nothing in this class sets it back to false.
        /// </summary>
        bool m_Valtozott = false;

        public EditableCsoportosBesberAdat(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new CsoportosBesberAdat();

            m_Kijelolt = false;

        }
        public EditableCsoportosBesberAdat(berdataprovider DBClient, CsoportosBesberAdat adat)
        {
            dbclient = DBClient;
            m_Record = new CsoportosBesberAdat();
            m_Kijelolt = false;

            // The fresh record created above is replaced here, so the wrapper ends up holding the
            // caller's instance by reference.
            m_Record = adat;
        }
        public CsoportosBesberAdat Record
        {
            get { return m_Record; }
        }
        public bool Kijelolt
        {
            get { return m_Kijelolt; }
            set
            {
                if (m_Kijelolt == value) return;

                m_Kijelolt = value;

                FirePropertyChanged("Kijelolt");
            }
        }

        public bool Valtozott
        {
            get { return m_Valtozott; }
            set
            {
                if (m_Valtozott == value) return;

                m_Valtozott = value;

                FirePropertyChanged("Valtozott");
            }
        }

        public bool NumerikusErtekIsFocused
        {
            get => m_IsFocused;
            // Notifies on every assignment, even when the value is the same.
            set
            {
                m_IsFocused = value;
                FirePropertyChanged("NumerikusErtekIsFocused");
            }
        }

        public string Adoazonosito
        {
            get { return m_Record.Adoazonosito; }
            set
            {
                // These identity setters notify on every assignment, without an equality check.
                m_Record.Adoazonosito = value;

                FirePropertyChanged("Adoazonosito");
            }
        }

        public string Nev
        {
            get { return m_Record.Nev; }
            set
            {
                m_Record.Nev = value;

                FirePropertyChanged("Nev");
            }
        }

        public int DolgKod
        {
            get { return m_Record.DolgKod; }
            set
            {
                m_Record.DolgKod = value;

                FirePropertyChanged("DolgKod");
            }
        }
        public int DolgAlkId
        {
            get { return m_Record.DolgAlkId; }
            set
            {
                m_Record.DolgAlkId = value;

                FirePropertyChanged("DolgAlkId");
            }
        }

        public int Hetiora
        {
            get { return m_Record.Hetiora; }
            set
            {
                m_Record.Hetiora = value;

                FirePropertyChanged("Hetiora");
            }
        }
        public string Alkazon
        {
            get { return m_Record.Alkazon; }
            set
            {
                m_Record.Alkazon = value;

                FirePropertyChanged("Alkazon");
            }
        }
        public DateTime? BesberKezd
        {
            get { return m_Record.BesberKezd; }
            set
            {
                m_Record.BesberKezd = value;

                FirePropertyChanged("BesberKezd");
            }
        }
        public DateTime? UtolsoSzdat
        {
            get { return m_Record.UtolsoSzdat; }
            set
            {
                m_Record.UtolsoSzdat = value;

                FirePropertyChanged("UtolsoSzdat");
            }
        }
        public double BesberRegi
        {
            get { return m_Record.BesberRegi; }
            set
            {
                m_Record.BesberRegi = value;

                FirePropertyChanged("BesberRegi");
            }
        }
        public short BesberTipus
        {
            get { return m_Record.BesberTipus; }
            set
            {
                m_Record.BesberTipus = value;

                FirePropertyChanged("BesberTipus");
                // BesberTipusNev is looked up from this code, so its notification is raised along
                // with the code's.
                FirePropertyChanged("BesberTipusNev");

            }
        }
        public string BesberTipusNev
        {
            get
            {
                // Linear search; the first entry whose Kod matches wins, and an empty string is
                // returned when none matches. Example: BesberTipus 2 with an entry {Kod 2, Nev
                // "X"} gives "X".
                string strret = "";
                foreach (KodTablaClass ktc in prgvar.BesorolasiberTipusok)
                {
                    if (ktc.Kod == m_Record.BesberTipus)
                    {
                        strret = ktc.Nev;
                        break;
                    }
                }
                return strret;
            }
        }
        public string DevrovNevRegi
        {
            get { return m_Record.DevrovNevRegi; }
            set
            {
                // Unlike the identity setters above, the two name setters skip unchanged values.
                if (m_Record.DevrovNevRegi == value) return;

                m_Record.DevrovNevRegi = value;

                FirePropertyChanged("DevrovNevRegi");
            }
        }
        public string DevrovNevUj
        {
            get { return m_Record.DevrovNevUj; }
            set
            {
                if (m_Record.DevrovNevUj == value) return;

                m_Record.DevrovNevUj = value;

                FirePropertyChanged("DevrovNevUj");
            }
        }
        public double BesberUj
        {
            get { return m_Record.BesberUj; }
            set
            {
                // Exact double comparison: setting the current value again does nothing.
                if (m_Record.BesberUj == value) return;

                m_Record.BesberUj = value;

                // A real change marks the row as changed and selected before BesberUj is
                // announced. Example: 250000 to 260000 sets both flags, and setting 250000 back
                // leaves them set.
                Valtozott = true;
                Kijelolt = true;
                FirePropertyChanged("BesberUj");
            }
        }
        public static List<KodTablaStringClass> Devizak
        {
            get { return m_Devizak; }
            set { m_Devizak = value; }
        }
        // IEditableObject interface methods
        public override void BeginEdit()
        {
            // Copies all thirteen record fields. Kijelolt and Valtozott are not part of the
            // record, so a cancel does not undo flags that BesberUj set.
            m_Cache = new CsoportosBesberAdat
            {
                Adoazonosito = m_Record.Adoazonosito,
                Nev = m_Record.Nev,
                Alkazon = m_Record.Alkazon,
                DolgAlkId = m_Record.DolgAlkId,
                DolgKod = m_Record.DolgKod,
                BesberKezd = m_Record.BesberKezd,
                BesberRegi = m_Record.BesberRegi,
                BesberUj = m_Record.BesberUj,
                Hetiora = m_Record.Hetiora,
                UtolsoSzdat = m_Record.UtolsoSzdat,
                BesberTipus = m_Record.BesberTipus,
                DevrovNevRegi = m_Record.DevrovNevRegi,
                DevrovNevUj = m_Record.DevrovNevUj
            };
        }

        public override void CancelEdit()
        {
            // The snapshot object becomes the record and m_Cache is not cleared, so both fields
            // point to the same object until the next BeginEdit.
            m_Record = m_Cache;

            // Every property is re-announced because the whole underlying object was replaced.
            FirePropertyChanged("Adoazonosito");
            FirePropertyChanged("Nev");
            FirePropertyChanged("DolgKod");
            FirePropertyChanged("DolgAlkId");
            FirePropertyChanged("Hetiora");
            FirePropertyChanged("Alkazon");
            FirePropertyChanged("BesberKezd");
            FirePropertyChanged("UtolsoSzdat");
            FirePropertyChanged("BesberRegi");
            FirePropertyChanged("BesberTipus");
            FirePropertyChanged("BesberTipusNev");
            FirePropertyChanged("DevrovNevRegi");
            FirePropertyChanged("DevrovNevUj");
            FirePropertyChanged("BesberUj");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        // IDataErrorInfo members
        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        public Boolean IsValid()
        {
            // Only BesberUj is validated, so this is the whole row check.
            return String.IsNullOrEmpty(this.IsValid("BesberUj"));
        }

        private String IsValid(string propertyName)
        {
            String result = null;

            // Validate property and return a string if there is an error
            switch (propertyName)
            {
                case "BesberUj":
                    // Zero and negative values are rejected; for example, 0 gives the error text.
                    if (BesberUj <= 0)
                    {
                        result = "Hibás besorolási bér!";
                    }
                    break;
            }

            return result;
        }

        public string Error
        {
            // Always null; errors are reported only per property through the indexer.
            get { return null; }
        }
    }
}
