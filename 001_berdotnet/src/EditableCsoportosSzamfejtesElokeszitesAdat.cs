/*
 * Wraps one CsoportosSzelokeszitAdat row for group editing, where ElokeszErtek is the entered
 * value. When JogcimLogikai is 1 the value is treated as a yes/no code: ElokeszErtek1 exposes it
 * as a short, and IgenNem offers the two codes from LogikaiIgen and LogikaiNem. When JogcimLogikai
 * is 0 the value is numeric and is checked against the optional monthly minimum and maximum
 * carried on the record. Changing ElokeszErtek marks the row as changed (Valtozott). BeginEdit
 * snapshots the record, and CancelEdit restores it and notifies the value properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    internal class EditableCsoportosSzamfejtesElokeszitesAdat : ModelBase, IEditableObject
     , IDataErrorInfo
    {

        // private variables
        CsoportosSzelokeszitAdat m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit, including the limit fields used by validation.
        /// </summary>
        CsoportosSzelokeszitAdat m_Cache;
        berdataprovider dbclient = null;

        bool m_IsFocused = false;

        /// <summary>
        /// Static, so it is shared by every instance.
        /// </summary>
        static List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        /// <summary>
        /// Set only by the ElokeszErtek setter, not by ElokeszErtek1.
        /// </summary>
        bool m_Valtozott = false;

        public EditableCsoportosSzamfejtesElokeszitesAdat(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new CsoportosSzelokeszitAdat();
            // A new row starts with the value 0.
            m_Record.ElokeszErtek = 0;
        }
        public EditableCsoportosSzamfejtesElokeszitesAdat(berdataprovider DBClient, CsoportosSzelokeszitAdat adat)
        {
            dbclient = DBClient;
            // Keeps the caller's object, so edits change it in place.
            m_Record=adat;
        }
        public CsoportosSzelokeszitAdat Record
        {
            get { return m_Record; }
        }
        public static List<KodTablaStringClass> Devizak
        {
            get { return m_Devizak; }
            set { m_Devizak = value; }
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

        public bool ErtekIsFocused
        {
            get => m_IsFocused;
            set
            {
                // Notifies on every set, even when the value is unchanged.
                m_IsFocused = value;
                FirePropertyChanged("ErtekIsFocused");
            }
        }

        public string Adoazonosito
        {
            get { return m_Record.Adoazonosito; }
            set
            {
                // Writes through and notifies without an equality check.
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
        public double ElokeszErtek
        {
            get { return m_Record.ElokeszErtek; }
            set
            {
                if (m_Record.ElokeszErtek == value) return;

                m_Record.ElokeszErtek = value;

                // Set before the value notice so the change flag is already true when listeners
                // react.
                Valtozott = true;

                FirePropertyChanged("ElokeszErtek");
            }
        }
        public short ElokeszErtek1
        {
            // The cast truncates toward zero, so 1.7 reads as 1.
            get { return (short)m_Record.ElokeszErtek; }
            set
            {
                // Writes are ignored unless the item is logical; this path neither sets Valtozott
                // nor fires the ElokeszErtek notice.
                if (m_Record.JogcimLogikai == 1)
                {
                    if ((short)m_Record.ElokeszErtek == value) return;

                    m_Record.ElokeszErtek = value;

                    FirePropertyChanged("ElokeszErtek1");
                }
            }
        }
        public short JogcimLogikai
        {
            get { return m_Record.JogcimLogikai; }
        }
        /// <summary>
        /// Builds a new collection on each read, and puts the code equal to 0 first. For example,
        /// LogikaiNem 0 and LogikaiIgen 1 give [0 "Nem", 1 "Igen"], while LogikaiNem 1 puts "Igen"
        /// first.
        /// </summary>
        public ObservableCollection<KodTablaClass> IgenNem
        {
            get
            {
                ObservableCollection<KodTablaClass> ktret = new ObservableCollection<KodTablaClass>();
                if (m_Record.LogikaiNem == 0)
                {
                    ktret.Add(new KodTablaClass { Kod = m_Record.LogikaiNem, Nev = "Nem" });
                    ktret.Add(new KodTablaClass { Kod = m_Record.LogikaiIgen, Nev = "Igen" });
                }
                else
                {
                    ktret.Add(new KodTablaClass { Kod = m_Record.LogikaiIgen, Nev = "Igen" });
                    ktret.Add(new KodTablaClass { Kod = m_Record.LogikaiNem, Nev = "Nem" });
                }
                return ktret;
            }
        }
        
        public string DevrovNev
        {
            get { return m_Record.DevrovNev; }
            set
            {
                if (m_Record.DevrovNev == value) return;

                m_Record.DevrovNev = value;

                FirePropertyChanged("DevrovNev");
            }
        }

        // IEditableObject interface methods

        public override void BeginEdit()
        {
            // Copies the limit flags and amounts as well, so validation after a cancel uses the
            // restored limits.
            m_Cache = new CsoportosSzelokeszitAdat
            {
                Adoazonosito = m_Record.Adoazonosito,
                Nev = m_Record.Nev,
                Alkazon = m_Record.Alkazon,
                DolgAlkId = m_Record.DolgAlkId,
                DolgKod = m_Record.DolgKod,
                ElokeszErtek = m_Record.ElokeszErtek,
                Hetiora = m_Record.Hetiora,
                JogcimLogikai = m_Record.JogcimLogikai,
                LogikaiIgen = m_Record.LogikaiIgen,
                LogikaiNem = m_Record.LogikaiNem,
                ParHmin = m_Record.ParHmin,
                ParHminOsszeg = m_Record.ParHminOsszeg,
                ParHmax = m_Record.ParHmax,
                ParHmaxOsszeg = m_Record.ParHmaxOsszeg,
                DevrovNev = m_Record.DevrovNev

            };
        }

        public override void CancelEdit()
        {
            // Swaps in the snapshot and notifies the value views; m_Cache stays set.
            m_Record = m_Cache;
            FirePropertyChanged("ElokeszErtek");
            FirePropertyChanged("ElokeszErtek1");
            FirePropertyChanged("JogcimLogikai");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        // IDataErrorInfo members
        public string this[string propertyName]
        {
            // Bindings query this per property name, and null means valid.
            get { return this.IsValid(propertyName); }
        }

        public Boolean IsValid()
        {
            // Only ElokeszErtek is validated.
            return String.IsNullOrEmpty(this.IsValid("ElokeszErtek"));
        }

        private String IsValid(string propertyName)
        {
            String result = null;

            // Validate property and return a string if there is an error
            switch (propertyName)
            {
                case "ElokeszErtek":
                    // Limits apply only to numeric items; logical items never report an error.
                    if (m_Record.JogcimLogikai == 0)
                    {
                        // A null ParHmin counts as no limit. If ParHminOsszeg is null the lifted
                        // comparison is false, so no error is raised. For example, a minimum of
                        // 5000 and a value of 4000 produce the message with the amount formatted
                        // to two decimals.
                        if ((m_Record.ParHmin ?? 0) == 1 && ElokeszErtek < m_Record.ParHminOsszeg)
                        {
                            result = "Az érték kisebb a havi minimumnál! Havi minimum:" + m_Record.ParHminOsszeg.Value.ToString("#,#0.00");
                        }
                        else if ((m_Record.ParHmax ?? 0) == 1 && ElokeszErtek > m_Record.ParHmaxOsszeg)
                        {
                            result = "Az érték nagyobb a havi maximumnál! Havi maximum:+" + m_Record.ParHmaxOsszeg.Value.ToString("#,#0.00");
                        }
                    }
                    break;
            }

            return result;
        }

        public string Error
        {
            // No object-level error is reported.
            get { return null; }
        }

    }

}
