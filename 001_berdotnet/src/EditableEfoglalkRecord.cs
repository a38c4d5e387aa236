/*
 * Wraps one dated Efoglalk row as a bindable, editable view model for a day grid. The first
 * constructor builds a row for a day that has none yet: it fills in defaults and computes the
 * public-burden amount through the data provider. The second wraps an existing row and asks the
 * provider whether EU hours exist for that day. Setters write straight into the wrapped row and
 * then call FirePropertyChanged for the derived texts, deletion flags and background brushes that
 * read the same fields. BeginEdit, CancelEdit and EndEdit snapshot and restore the row, and the
 * IDataErrorInfo members validate the hours.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// The m_EfoglNap flag separates days that hold an entry from empty placeholder days, and most
    /// display properties return empty text or a neutral colour while it is false.
    /// </summary>
    public class EditableEfoglalkRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Efoglalk m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null while no edit is open, and BeginEdit uses that
        /// to avoid overwriting an earlier snapshot.
        /// </summary>
        private Efoglalk m_Cache;
        /// <summary>
        /// Data provider used to compute the public-burden amount and to look up EU hours.
        /// </summary>
        private berdataprovider dbclient = null;
        private bool m_Selected = false;
        private bool m_EfoglNap = false;
        /// <summary>
        /// Type code passed to the provider together with the date whenever the public-burden
        /// amount is computed.
        /// </summary>
        private string m_EfoglJelleg = String.Empty;
        /// <summary>
        /// Calendar day-type code, matched against prgvar.NapTipusok for NapTipusNev and returned
        /// as the header kind unless the day is selected.
        /// </summary>
        private short m_tbNaptarTipus;
        private bool m_Modosithato = true;
        /// <summary>
        /// When true, Info1 shows the fixed carried-over text and Info2 is blank, whatever the
        /// amounts are.
        /// </summary>
        private bool m_ElozoRendszerbolNemElsoNap = false;
        private bool m_VanEUOra = false;
        private bool m_VanElozoNap = false;
        /// <summary>
        /// Placeholder for a day without a stored row: ef_tol and ef_ig both get datum, amounts,
        /// hours and flags start at zero, and EfoglNap stays false so the day renders as empty.
        /// </summary>
        public EditableEfoglalkRecord(berdataprovider DBClient, int dolgalkid, string efogljelleg, DateTime datum, short naptipus)
        {
            dbclient = DBClient; m_EfoglJelleg = efogljelleg;
            m_Record = new Efoglalk();
            m_Record.ef_tol = datum; m_Record.ef_ig = datum;
            m_Record.dolg_alk_id = dolgalkid; m_Record.ef_netto = 0;
            // Computed up front from the type and the date. The Netto setter recomputes it only
            // while it is still exactly 0.
            m_Record.ef_kozteher = Convert.ToDecimal(dbclient.EgyszerusitettFoglalkoztatásKozteherSzamol(m_EfoglJelleg,
            m_Record.ef_tol)); m_Record.ef_kozepfoku = 0; m_Record.ef_nber = 0; m_Record.ef_potlek = 0;
            m_Record.ef_megj = string.Empty; m_Record.ef_ora = 0; m_Record.ef_bejelent = 0; m_Record.ef_torolt = 0;
            m_tbNaptarTipus = naptipus; m_EfoglNap = false; m_VanEUOra = false;
        }
        /// <summary>
        /// Wraps the given row object itself rather than a copy, marks the day as holding an entry,
        /// and queries the EU-hours flag for this dolg_alk_id on ef_tol.
        /// </summary>
        public EditableEfoglalkRecord(berdataprovider DBClient, Efoglalk efogl, string efogljelleg, short naptipus)
        {
            dbclient = DBClient;
            m_Record = efogl;
            m_tbNaptarTipus = naptipus;
            m_EfoglNap = true; m_EfoglJelleg = efogljelleg;
            m_VanEUOra = dbclient.EUOraLetezik(m_Record.dolg_alk_id, m_Record.ef_tol);
        }
        public Efoglalk Record
        {
            get { return m_Record; }
        }
        public bool EfoglNap
        {
            get { return m_EfoglNap; }
            // Besides the texts and colours that read the flag, it also re-fires the deletion
            // properties, so a day switching between empty and filled redraws completely.
            set
            {
                if (m_EfoglNap == value) return;
                m_EfoglNap = value;
                FirePropertyChanged("EfoglNap");
                FirePropertyChanged("Info1");
                FirePropertyChanged("Info2");
                FirePropertyChanged("Info3");
                FirePropertyChanged("FoglalkoztatasKezdet");
                FirePropertyChanged("HatterSzin");
                FirePropertyChanged("KozosHatterSzin");
                FirePropertyChanged("Torolt");
                FirePropertyChanged("Torolt12");
                FirePropertyChanged("IdobenTorolt");
                FirePropertyChanged("KesveTorolt");
            }
        }
        public bool VanEUOra
        {
            get { return m_VanEUOra; }
            set
            {
                if (m_VanEUOra == value) return;
                m_VanEUOra = value;
                FirePropertyChanged("VanEUOra");
            }
        }
        public bool Selected
        {
            get { return m_Selected; }
            // No equality check, so every assignment notifies; FejlecFajta is re-fired because the
            // header kind depends on selection.
            set { m_Selected = value; FirePropertyChanged("Selected"); FirePropertyChanged("FejlecFajta"); }
        }
        public string EgyszeruJelleg
        {
            get { return m_EfoglJelleg; }
        }
        public int DolgAlkId
        {
            get { return m_Record.dolg_alk_id; }
        }
        public short FejlecFajta
        {
            // Selection overrides the day type: a selected day reports FejlecFajtak.Kijelolt cast
            // to short, and any other day reports its calendar day-type code.
            get { if (m_Selected) return (short)FejlecFajtak.Kijelolt; else return m_tbNaptarTipus; }
        }
        public DateTime Datum
        {
            get { return m_Record.ef_tol; }
            set
            {
                if (m_Record.ef_tol == value) return;
                m_Record.ef_tol = value;
                // NapSorsz is re-fired because it is derived from ef_tol.
                FirePropertyChanged("Datum");
                FirePropertyChanged("NapSorsz");
            }
        }
        public string NapTipusNev
        {
            get
            {
                string nev = "";
                // Linear search of the day-type table. It returns the first matching name, or an
                // empty string when no code matches.
                foreach (KodTablaClass knt in prgvar.NapTipusok)
                    if (knt.Kod == m_tbNaptarTipus)
                    {
                        nev = knt.Nev;
                        break; 
                    }
                return nev;
            }
        }
        public short Naptipus
        {
            get { return m_tbNaptarTipus; }
        }
        public int NapSorsz
        {
            get
            {
                // Day of month taken from ef_tol, so an entry on the 15th gives 15.
                return m_Record.ef_tol.Day;
            }
        }
        public decimal? Netto
        {
            get { return m_Record.ef_netto; }
            // No equality check, so every assignment notifies. Kozteher is filled in only while it
            // equals 0. A null amount compares unequal to 0 and is left alone, and any non-zero
            // amount, including one typed by the user, is kept.
            set
            {
                m_Record.ef_netto = value;
                FirePropertyChanged("Netto");
                FirePropertyChanged("Info1");
                if (m_Record.ef_kozteher == 0)
                {
                    Kozteher = Convert.ToDecimal(dbclient.EgyszerusitettFoglalkoztatásKozteherSzamol(m_EfoglJelleg,
                    m_Record.ef_tol));
                }
            }
        }
        public decimal? Kozteher
        {
            get { return m_Record.ef_kozteher; }
            set
            {
                // Info2 is re-fired because it displays this amount.
                m_Record.ef_kozteher = value;
                FirePropertyChanged("Kozteher");
                FirePropertyChanged("Info2");
            }
        }
        public decimal? NemetBer
        {
            get { return m_Record.ef_nber; }
            set
            {
                if (m_Record.ef_nber == value) return;
                m_Record.ef_nber = value;
                FirePropertyChanged("NemetBer");
            }
        }
        public decimal? Potlek
        {
            get { return m_Record.ef_potlek; }
            set
            {
                if (m_Record.ef_potlek == value) return;
                m_Record.ef_potlek = value;
                FirePropertyChanged("Potlek");
            }
        }
        public decimal? Ora
        {
            get { return m_Record.ef_ora; }
            set
            {
                if (m_Record.ef_ora == value) return;
                m_Record.ef_ora = value;
                FirePropertyChanged("Ora");
                FirePropertyChanged("Info3");
            }
        }
        public string Megjegyzes
        {
            get { return m_Record.ef_megj; }
            set
            {
                if (m_Record.ef_megj == value) return;
                m_Record.ef_megj = value;
                FirePropertyChanged("Megjegyzes");
            }
        }
        /// <summary>
        /// Deletion code: 1 feeds IdobenTorolt and "Törölt", 2 feeds KesveTorolt and "Késve
        /// törölt", and any other value counts as not deleted.
        /// </summary>
        public short Torolt
        {
            get { return m_Record.ef_torolt; }
            // No equality check; every property computed from the code is re-fired, including both
            // background brushes.
            set { m_Record.ef_torolt = value;
                FirePropertyChanged("Torolt");
                FirePropertyChanged("KesveTorolt");
                FirePropertyChanged("IdobenTorolt");
                FirePropertyChanged("Torolt12");
                FirePropertyChanged("HatterSzin");
                FirePropertyChanged("KozosHatterSzin");
                FirePropertyChanged("Info3");
            }
        }
        public short IdobenTorolt
        {
            get
            {
                return m_Record.ef_torolt == 1 ? (short)1 : (short)0;
            }
        }
        public short Torolt12
        {
            get
            {
                // Returns 1 for either deletion code, for bindings that only need to know whether
                // the day is deleted at all.
                return m_Record.ef_torolt == 1 || m_Record.ef_torolt == 2 ? (short)1 : (short)0;
            }
        }
        public short KesveTorolt
        {
            get
            {
                return m_Record.ef_torolt == 2 ? (short)1 : (short)0;
            }
        }
        public bool VanElozoNap
        {
            get { return m_VanElozoNap; }
            set
            {
                // FoglalkoztatasKezdet reads this flag, so it is re-fired along with the deletion
                // and colour properties.
                if (m_VanElozoNap == value) return;
                m_VanElozoNap = value;
                FirePropertyChanged("VanElozoNap");
                FirePropertyChanged("FoglalkoztatasKezdet");
                FirePropertyChanged("Torolt");
                FirePropertyChanged("IdobenTorolt");
                FirePropertyChanged("KesveTorolt");
                FirePropertyChanged("Torolt12");
                FirePropertyChanged("HatterSzin");
                FirePropertyChanged("KozosHatterSzin");
            }
        }
        public bool FoglalkoztatasKezdet
        {
            get
            {
                // Only a day holding an entry can be true. For example, with a previous day and
                // ef_bejelent 0 the result is false, with ef_bejelent 1 it is true, and with no
                // previous day it is true whatever ef_bejelent is.
                return (m_VanElozoNap == false || m_Record.ef_bejelent == 1) && m_EfoglNap;
            }
        }
        public bool EfBejelent
        {
            get { return m_Record.ef_bejelent == 1; }
            // Maps the bool to 1 or 0 and notifies only on an actual change. FoglalkoztatasKezdet
            // is re-fired because it reads ef_bejelent.
            set
            {
                if (value == true)
                {
                    if (m_Record.ef_bejelent == 1) return;
                    m_Record.ef_bejelent = 1;
                    FirePropertyChanged("EfBejelent");
                    FirePropertyChanged("FoglalkoztatasKezdet");
                }
                else
                {
                    if (m_Record.ef_bejelent == 0) return;
                    m_Record.ef_bejelent = 0;
                    FirePropertyChanged("EfBejelent");
                    FirePropertyChanged("FoglalkoztatasKezdet");
                }
            }
        }
        public bool Kozepfoku
        {
            get { return m_Record.ef_kozepfoku == 1; }
            set
            {
                // Stored as 1 or 0 in the row; notifies only when the stored value changes.
                if (value == true)
                {
                    if (m_Record.ef_kozepfoku == 1) return;
                    m_Record.ef_kozepfoku = 1;
                    FirePropertyChanged("Kozepfoku");
                }
                else
                {
                    if (m_Record.ef_kozepfoku == 0) return;
                    m_Record.ef_kozepfoku = 0;
                    FirePropertyChanged("Kozepfoku");
                }
            }
        }
        public string Info3
        {
            get
            {
                // Only days holding an entry show text, and a deletion text takes precedence over
                // the hours. Hours use format "#0" with no decimals, so 7.4 shows "7", and the
                // cast needs ef_ora to hold a value.
                if (m_EfoglNap)
                {
                    if (m_Record.ef_torolt == 1)
                    {
                        return "Törölt";
                    }
                    else if (m_Record.ef_torolt == 2)
                    {
                        return "Késve törölt";
                    }
                    else
                    {
                        return ((Decimal)m_Record.ef_ora).ToString("#0");
                    }
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        public string Info1
        {
            get
            {
                // The carried-over flag wins over the net amount and shows even on a day without
                // an entry. Format "#,#0" drops decimals and groups thousands with the current
                // culture's separator.
                if (m_EfoglNap && !m_ElozoRendszerbolNemElsoNap)
                {
                    return "Nettó:" + ((Decimal)m_Record.ef_netto).ToString("#,#0");
                }
                else if (m_ElozoRendszerbolNemElsoNap)
                {
                    return "Előző rendszerből átvett";
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string Info2
        {
            get
            {
                // Blank for carried-over days, matching Info1, which shows its fixed text instead
                // of amounts there.
                if (m_EfoglNap && !m_ElozoRendszerbolNemElsoNap)
                {
                    return "Közteher:" + ((Decimal)m_Record.ef_kozteher).ToString("#,#0");
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        public bool Modosithato
        {
            get { return m_Modosithato; }
            set
            {
                if (m_Modosithato == value) return;
                m_Modosithato = value;
                FirePropertyChanged("Modosithato");
            }
        }
        public bool ElozoRendszerbolNemElsoNap
        {
            get { return m_ElozoRendszerbolNemElsoNap; }
            set
            {
                if (m_ElozoRendszerbolNemElsoNap == value) return;
                m_ElozoRendszerbolNemElsoNap = value;
                FirePropertyChanged("ElozoRendszerbolNemElsoNap");
                FirePropertyChanged("Info1");
                FirePropertyChanged("Info2");
                FirePropertyChanged("Info3");
                FirePropertyChanged("FoglalkoztatasKezdet");
            }
        }
        public SolidColorBrush HatterSzin
        {
            get
            {
                // A new converter and brush are created on every read, and the initial brush is
                // replaced in every branch. Deleted entries are DarkGray, other entries White, and
                // days without an entry LightGray.
                BrushConverter converter = new BrushConverter();
                SolidColorBrush brush = new SolidColorBrush();
                if (m_EfoglNap)
                    if (m_Record.ef_torolt == 1 || m_Record.ef_torolt == 2)
                    {
                        brush = converter.ConvertFromString("DarkGray") as SolidColorBrush;
                    }
                    else
                    {
                        brush = converter.ConvertFromString("White") as SolidColorBrush;
                    }
                else
                {
                    brush = converter.ConvertFromString("LightGray") as SolidColorBrush;
                }

                return brush;
            }

        }
        public SolidColorBrush KozosHatterSzin
        {
            get
            {
                BrushConverter converter = new BrushConverter();
                SolidColorBrush brush = new SolidColorBrush();
                // Same branching as HatterSzin, but a non-deleted entry takes the shared
                // prgvar.MunkanapSzin brush and a day without an entry is White.
                if (m_EfoglNap)
                    if (m_Record.ef_torolt == 1 || m_Record.ef_torolt == 2)
                    {
                        brush = converter.ConvertFromString("DarkGray") as SolidColorBrush;
                    }
                    else
                    {
                        brush = prgvar.MunkanapSzin;
                    }
                else
                {
                    brush = converter.ConvertFromString("White") as SolidColorBrush;
                }

                return brush;
            }

        }
        public override void BeginEdit()
        {
            // A second BeginEdit without an EndEdit or CancelEdit in between keeps the first
            // snapshot.
            if (m_Cache != null) return;
            // The listed fields are copied into a new object, so the setters, which write into
            // m_Record, leave the snapshot untouched.
            m_Cache = new Efoglalk()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                ef_azon = m_Record.ef_azon,
                ef_tol = m_Record.ef_tol,
                ef_ig = m_Record.ef_ig,
                ef_kozteher = m_Record.ef_kozteher,
                ef_megj = m_Record.ef_megj,
                ef_ora = m_Record.ef_ora,
                ef_netto = m_Record.ef_netto,
                fej_datum = m_Record.fej_datum,
                ef_kozepfoku = m_Record.ef_kozepfoku,
                ef_nber = m_Record.ef_nber,
                ef_potlek = m_Record.ef_potlek,
                ef_bejelent = m_Record.ef_bejelent,
                ef_torolt = m_Record.ef_torolt
            };
        }

        public override void CancelEdit()
        {
            // The snapshot object itself becomes the record, so Record returns a different
            // instance than before the edit. Code holding the earlier instance still sees the
            // edited values.
            m_Record = m_Cache;
            m_Cache = null;
			
			// Re-fires the properties shown in the row so bindings pick up the restored values.
			FirePropertyChanged("Datum"); FirePropertyChanged("Netto"); FirePropertyChanged("Kozteher");
			FirePropertyChanged("Ora"); FirePropertyChanged("Megjegyzes");
			FirePropertyChanged("Kozepfoku"); FirePropertyChanged("Info1");
			FirePropertyChanged("Info2"); FirePropertyChanged("Info3"); FirePropertyChanged("NemetBer"); FirePropertyChanged("Potlek");
			FirePropertyChanged("EfBejelent");
			FirePropertyChanged("FoglalkoztatasKezdet"); FirePropertyChanged("Torolt");
			FirePropertyChanged("IdobenTorolt"); FirePropertyChanged("KesveTorolt"); FirePropertyChanged("Torolt12");
		}

        public override void EndEdit()
        {
            // Keeps the edited values in m_Record and only drops the snapshot. The Info texts and
            // FoglalkoztatasKezdet are re-fired.
            m_Cache = null;
            FirePropertyChanged("Info1");
            FirePropertyChanged("Info2");
            FirePropertyChanged("Info3");
            FirePropertyChanged("FoglalkoztatasKezdet");
        }
        /// <summary>
        /// IDataErrorInfo per-property lookup: returns the message for the property, or null when
        /// it is valid or not checked.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }
        public bool IsValid()
        {
            // Only the hours are validated, so this is true exactly when Ora passes its range
            // check.
            string error = IsValid("Ora");
            return String.IsNullOrEmpty(error);
        }
        private string IsValid(string propertyName)
        {
            // Allowed range is 0 to 24 inclusive: 24 passes, while 24.5 and -1 fail. A null Ora
            // compares false against both bounds and passes.
            int fproraszam = 24;
            string error = null;
            switch (propertyName)
            {
                case "Ora":
                    {
                        if (Ora < 0)
                            error = "A ledolgozott órák száma nem lehet negatív!";
                        else if (Ora > fproraszam)
                            error = "A ledolgozott órák száma meghaladja a nap óráinak számát!";
                    }
                    break;
                default:
                    break;
            }

            return error;
        }
        public string Error
        {
            // The object-level error is always null; errors are reported only per property through
            // the indexer.
            get { return null; }
        }
    }
}
