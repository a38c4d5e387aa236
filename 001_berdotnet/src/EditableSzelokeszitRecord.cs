/*
 * Wraps one prepared-entry record (SzelokeszitMegjelAdat) for editable data binding. Property
 * setters write straight into the wrapped record and raise change notifications. BeginEdit,
 * CancelEdit and EndEdit keep a field snapshot for rollback, and the IDataErrorInfo indexer checks
 * the amount against monthly minimum and maximum limits. The data provider supplies the type
 * record exposed as Megjelenites and the parameters parsed from the record's XML, which
 * LehetDeviza reads. CancelEdit reads the snapshot that BeginEdit creates, so BeginEdit must come
 * first.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data.Entity.Validation;

namespace berdotnet
{
    public class EditableSzelokeszitRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped record. Every property reads and writes it directly, so changes show at once
        /// in the object returned by Record.
        /// </summary>
        private SzelokeszitMegjelAdat m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null before the first BeginEdit and again after
        /// CancelEdit or EndEdit.
        /// </summary>
        private SzelokeszitMegjelAdat m_Cache;
        /// <summary>
        /// Parameters the provider parses from the record's JogcimParam XML. LehetDeviza reads its
        /// LehetDeviza flag.
        /// </summary>
        private JogcimParameter m_JogcimPar;

        /// <summary>
        /// Type record exposed as Megjelenites. MegjelKiolvas builds it for loaded records; new
        /// records get an empty one.
        /// </summary>
        private EditableJogtipRecord m_Megjelenites;

        private berdataprovider dbclient = null;

        private bool m_InEditMode = false;

        private bool m_IsFocused = false;

        // ÚJ, de nincs XML-ből behívva
        public EditableSzelokeszitRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            // For a new entry, the year comes from the current period setting, and the empty
            // currency name makes DevrovNevMegjel show HUF.
            m_Record = new SzelokeszitMegjelAdat();
            m_Record.Ev = prgvar.Aktidoszak_id;
            m_Record.DevrovNev = string.Empty;
            m_Megjelenites = new EditableJogtipRecord(dbclient);
            // Parameters start as a freshly constructed JogcimParameter instead of being parsed
            // from XML.
            m_JogcimPar = new JogcimParameter();
        }

        // Szelokeszitem record megvan de Jogtip még nincs betöltve

        public EditableSzelokeszitRecord(berdataprovider DBClient, SzelokeszitMegjelAdat szerec)
        {
            // dbclient must be set before MegjelKiolvas runs, because MegjelKiolvas queries it.
            dbclient = DBClient;
            m_Record = szerec;
            MegjelKiolvas();
            m_JogcimPar = dbclient.JogcimparXmlbol(szerec.JogcimParam);
        }

        /// <summary>
        /// Chooses the type record. A JogtipKod that is null or 0, or one the provider cannot find,
        /// gives an empty EditableJogtipRecord; otherwise the loaded Jogtip is wrapped. Example:
        /// JogtipKod 5 with GetJogtip(5) returning null gives the empty record.
        /// </summary>
        private void MegjelKiolvas()
        {
            // ha van kiírás típus beállítjuk oda
            if (m_Record.JogtipKod.HasValue && m_Record.JogtipKod != 0)
            {
                Jogtip jogt = dbclient.GetJogtip(m_Record.JogtipKod.Value);

                if (jogt != null)
                {
                    m_Megjelenites = new EditableJogtipRecord(dbclient, jogt);
                }
                else
                {
                    m_Megjelenites = new EditableJogtipRecord(dbclient);
                }
            }
            else
            {
                m_Megjelenites = new EditableJogtipRecord(dbclient);
            }
        }


        #region Public Properties

        /// <summary>
        /// Jogcímparaméter XML-ből be van olvasva.
        /// </summary>
        public bool LehetDeviza
        {
            // This parses as a || (b && c). It is true when the parameter flag is 1, or when Ev is
            // below prgvar.EUValtEv and JogcimLogikai is 0. Example: flag 0, Ev one below EUValtEv
            // and JogcimLogikai 0 gives true; the same values with JogcimLogikai 1 give false.
            get => m_JogcimPar.LehetDeviza == 1 || Ev < prgvar.EUValtEv && JogcimLogikai == 0;
        }
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // An equal value returns early, so no change event is raised.
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public bool ErtekIsFocused
        {
            get { return m_IsFocused; }
            set
            {
                // There is no equality check here: every set raises the change event, including a
                // set to the same value.
                m_IsFocused = value;
                FirePropertyChanged("ErtekIsFocused");
            }
        }


        public SzelokeszitMegjelAdat Record
        {
            get => m_Record;
        }

        /// <summary>
        /// The list is static, so every instance shares one currency list, and the setter replaces
        /// it for all of them.
        /// </summary>
        public static List<KodTablaStringClass> Devizak
        {
            get => m_Devizak;
            set => m_Devizak = value;
        }

        public short Ev
        {
            get => m_Record.Ev;
            set
            {
                if (m_Record.Ev == value) return;
                m_Record.Ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public DateTime? Fej_Datum
        {
            get => m_Record.FejDatum;
            set
            {
                if (m_Record.FejDatum == value) return;
                m_Record.FejDatum = value;
                // The event is raised under the name FejDatum, not under this property's own name.
                FirePropertyChanged("FejDatum");
            }
        }

        public string JogcimKod
        {
            get => m_Record.Jogcimkod;
            set
            {
                if (m_Record.Jogcimkod == value) return;
                m_Record.Jogcimkod = value;
                FirePropertyChanged("JogcimKod");
            }
        }

        public string JogcimMegnev
        {
            get => m_Record.JogcimMegnev;
            set
            {
                if (m_Record.JogcimMegnev == value) return;
                m_Record.JogcimMegnev = value;
                FirePropertyChanged("JogcimMegnev");
            }
        }



        /// <summary>
        /// The amount that IsValid compares against the monthly minimum and maximum.
        /// </summary>
        public double ElokeszErtek
        {
            get => m_Record.ElokeszErtek;
            set
            {
                if (m_Record.ElokeszErtek == value) return;
                m_Record.ElokeszErtek = value;
                FirePropertyChanged("ElokeszErtek");
            }
        }

        public short ElokeszErtek1
        {
            // The cast truncates toward zero, so a stored 2.7 reads as 2.
            get => (short)m_Record.ElokeszErtek;
            set
            {
                // Writes take effect only when JogcimLogikai is 1. For any other value, a set
                // through this property is dropped and no event is raised.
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
            // There is no setter, so only CancelEdit changes this value, by restoring it from the
            // snapshot.
            get => m_Record.JogcimLogikai;
        }

        public decimal JogSorrend
        {
            get => m_Record.JogSorrend;
            set
            {
                if (m_Record.JogSorrend == value) return;
                m_Record.JogSorrend = value;
                FirePropertyChanged("JogSorrend");
            }
        }

        public string DevrovNev
        {
            get => m_Record.DevrovNev;
            set
            {
                if (m_Record.DevrovNev == value) return;
                m_Record.DevrovNev = value;
                FirePropertyChanged("DevrovNev");
                // DevrovNevMegjel is derived from DevrovNev, so its change is raised as well.
                FirePropertyChanged("DevrovNevMegjel");
            }
        }

        public string DevrovNevMegjel
        {
            get
            {
                // A null or empty currency name falls back to HUF for display.
                if (!string.IsNullOrEmpty(m_Record.DevrovNev))
                {
                    return m_Record.DevrovNev;
                }
                else
                {
                    return "HUF";
                }
            }
        }


        // JogtipRecord-ot fog visszaadni
        public EditableJogtipRecord Megjelenites
        {
            get => m_Megjelenites;
        }


        /// <summary>
        /// Builds a new two-item list on every read, with the codes taken from the record's
        /// LogikaiNem and LogikaiIgen. When LogikaiNem is 0 the Nem item comes first; otherwise
        /// Igen does. Example: LogikaiNem 0 and LogikaiIgen 1 give [0 Nem, 1 Igen].
        /// </summary>
        public ObservableCollection<KodTablaClass> IgenNem
        {
            get
            {
                ObservableCollection<KodTablaClass> k = new ObservableCollection<KodTablaClass>();
                if (m_Record.LogikaiNem == 0)
                {
                    k.Add(new KodTablaClass() { Kod = m_Record.LogikaiNem, Nev = "Nem" });
                    k.Add(new KodTablaClass() { Kod = m_Record.LogikaiIgen, Nev = "Igen" });
                }
                else
                {
                    k.Add(new KodTablaClass() { Kod = m_Record.LogikaiIgen, Nev = "Igen" });
                    k.Add(new KodTablaClass() { Kod = m_Record.LogikaiNem, Nev = "Nem" });
                }

                return k;
            }
        }

        #endregion
        #region Framework Overrides

        /// <summary>
        /// The snapshot copies only the listed fields. Fields left out, such as FejDatum, are kept
        /// as they are on CancelEdit because only the listed fields are copied back.
        /// </summary>
        public override void BeginEdit()
        {
            // A new object keeps the snapshot apart from later edits. Calling BeginEdit again
            // replaces it, so CancelEdit rolls back only to the latest call.
            m_Cache = new SzelokeszitMegjelAdat()
            {
                Ev = m_Record.Ev,
                Jogcimkod = m_Record.Jogcimkod,
                JogcimMegnev = m_Record.JogcimMegnev,
                DolgAlkId = m_Record.DolgAlkId,
                ElokeszErtek = m_Record.ElokeszErtek,
                JogSorrend = m_Record.JogSorrend,
                ParHmin = m_Record.ParHmin,
                ParHminOsszeg = m_Record.ParHminOsszeg,
                ParHmax = m_Record.ParHmax,
                ParHmaxOsszeg = m_Record.ParHmaxOsszeg,
                JogtipKod = m_Record.JogtipKod,
                JogcimLogikai = m_Record.JogcimLogikai,
                LogikaiIgen = m_Record.LogikaiIgen,
                LogikaiNem = m_Record.LogikaiNem,
                DevrovNev = m_Record.DevrovNev
            };
        }

        /// <summary>
        /// The cached values are copied back into the original record, so anyone holding the
        /// Record reference sees the rollback.
        /// </summary>
        public override void CancelEdit()
        {
            // m_Cache is read without a null check, so a BeginEdit must precede this method.
            m_Record.Ev = m_Cache.Ev;
            m_Record.Jogcimkod = m_Cache.Jogcimkod;
            m_Record.JogcimMegnev = m_Cache.JogcimMegnev;
            m_Record.DolgAlkId = m_Cache.DolgAlkId;
            m_Record.ElokeszErtek = m_Cache.ElokeszErtek;
            m_Record.JogSorrend = m_Cache.JogSorrend;
            m_Record.ParHmin = m_Cache.ParHmin;
            m_Record.ParHminOsszeg = m_Cache.ParHminOsszeg;
            m_Record.ParHmax = m_Cache.ParHmax;
            m_Record.ParHmaxOsszeg = m_Cache.ParHmaxOsszeg;
            m_Record.JogtipKod = m_Cache.JogtipKod;
            m_Record.JogcimLogikai = m_Cache.JogcimLogikai;
            m_Record.LogikaiIgen = m_Cache.LogikaiIgen;
            m_Record.LogikaiNem = m_Cache.LogikaiNem;
            m_Record.DevrovNev = m_Cache.DevrovNev;
            m_Cache = null;
            // The events are raised only after every field is restored, so each bound control
            // re-reads a fully rolled-back record.
            FirePropertyChanged("JogcimKod");
            FirePropertyChanged("JogcimMegnev");
            FirePropertyChanged("Ev");
            FirePropertyChanged("ElokeszErtek");
            FirePropertyChanged("DolgAlkId");
            FirePropertyChanged("JogSorrend");
            FirePropertyChanged("ElokeszErtek1");
            FirePropertyChanged("JogcimLogikai");
            // Új mezők
            FirePropertyChanged("DevrovNev");
            FirePropertyChanged("DevrovNevMegjel");
        }

        public override void EndEdit()
        {
            // Edits were already written into m_Record, so committing only drops the snapshot.
            m_Cache = null;
        }

        /// <summary>
        /// The IDataErrorInfo indexer returns null when the named property has no error, or the
        /// message for it. Only ElokeszErtek has a rule.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }

        }

        public bool IsValid()
        {
            // The whole-record check is the amount rule alone.
            return String.IsNullOrEmpty(IsValid("ElokeszErtek"));

        }

        #endregion
        #region Helpers

        private string IsValid(string propertyName)
        {
            string error = null;

            switch (propertyName)
            {
                case "ElokeszErtek":
                    // The monthly limits apply only when JogcimLogikai is 0.
                    if (m_Record.JogcimLogikai == 0)
                        if (m_Record.ParHmin == 1 && ElokeszErtek < m_Record.ParHminOsszeg)
                        {
                            // A comparison with a null ParHminOsszeg is false, so .Value is
                            // reached only when a minimum is present. Example: a minimum of 10000
                            // and an amount of 9000 give this message with 10,000.00, with
                            // separators depending on the current culture.
                            error = "Az érték kisebb a havi minimumnál! Havi minimum:" + m_Record.ParHminOsszeg.Value.ToString("#,#0.00");
                        }
                        else
                        {
                            // The maximum is checked only when the minimum check passes, so at
                            // most one message comes back.
                            if (m_Record.ParHmax != null)
                                if (m_Record.ParHmax == 1 && ElokeszErtek > m_Record.ParHmaxOsszeg)
                                {
                                    error = "Az érték nagyobb a havi maximumnál! Havi maximum:+" + m_Record.ParHmaxOsszeg.Value.ToString("#,#0.00");
                                }
                        }
                    break;
            }

            return error;
        }
        #endregion

        /// <summary>
        /// Always null. Errors are reported per property through the indexer only.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        // Devizák listája
        private static List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();
    }

}
