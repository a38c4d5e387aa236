/*
 * Wraps an EUOraberRecord so its fields can be edited with change notifications, a snapshot for
 * rollback and validation. A row starts blank with defaults, from an EUOraber or from a
 * UJEUOraber, and the source decides whether eu_azon or ujeu_azon is used to fetch the display
 * name through the data provider. BeginEdit copies the fields into a second record, and CancelEdit
 * makes that copy the live record again. IsValid and the string indexer share one rule set keyed
 * by property name, and its date checks depend on prgvar.IsMinovels, prgvar.EUValtEv and whether
 * the row is new.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableEUOraberRecord: ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// Live values that the properties read and write; CancelEdit replaces this reference with
        /// the snapshot instead of copying values into it.
        /// </summary>
        private EUOraberRecord m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; EndEdit and CancelEdit set it back to null.
        /// </summary>
        private EUOraberRecord m_Cache;
        /// <summary>
        /// True for rows built by the parameterless constructor, or when set later through
        /// UjOraber; the date checks in the EUTol rule run only while it is true.
        /// </summary>
        private bool m_UjOraber;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Display name cached from the provider; only the constructors and the EUAzon and UJEUAzon
        /// setters change it, and reading EUNev never triggers a lookup.
        /// </summary>
        private string m_EUNev = "";


        /// <summary>
        /// New row: start date today, devrovnev "EUR", no id and UjOraber true, so the start date
        /// is checked against existing rows when it is validated.
        /// </summary>
        public EditableEUOraberRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new EUOraberRecord();
            m_Record.eu_tol = DateTime.Today;
            m_Record.devrovnev = "EUR";
            m_InEditMode = false;
            m_UjOraber = true;
            m_EUNev = "";
            
        }

        /// <summary>
        /// Row from an existing EUOraber: copies id, start date and wage, sets devrovnev to "EUR"
        /// and ujeu_azon to 0, and marks the row as not new, so its date is not checked against
        /// others.
        /// </summary>
        public EditableEUOraberRecord(berdataprovider DBClient, EUOraber oraber)
        {
            dbclient = DBClient;
            m_Record = new EUOraberRecord();
           
            m_Record.eu_azon = oraber.eu_azon;
            m_Record.eu_tol = oraber.eu_tol;
            m_Record.eu_oraber = oraber.eu_oraber;

            m_Record.devrovnev = "EUR";
            m_Record.ujeu_azon = 0;

            m_InEditMode = false;
            m_UjOraber = false;

            // A null eu_azon gives an empty name without calling the provider; any other value, an
            // empty string included, is passed to EUNev.
            m_EUNev = m_Record.eu_azon == null ? "" : dbclient.EUNev(m_Record.eu_azon);
            
        }

        /// <summary>
        /// Row from a UJEUOraber: eu_azon is set to an empty string, and ujeu_azon and devrovnev
        /// come from the source, which keeps its own devrovnev instead of the fixed "EUR".
        /// </summary>
        public EditableEUOraberRecord(berdataprovider DBClient, UJEUOraber oraber)
        {
            dbclient = DBClient;
            m_Record = new EUOraberRecord();

            m_Record.eu_azon = string.Empty;
            m_Record.eu_tol = oraber.eu_tol;
            m_Record.eu_oraber = oraber.eu_oraber;
            m_Record.devrovnev = oraber.devrovnev;
            m_Record.ujeu_azon = oraber.ujeu_azon;

            m_InEditMode = false;
            m_UjOraber = false;

            m_EUNev = m_Record.eu_azon == null ? "" : dbclient.UJEUNev(m_Record.ujeu_azon);
        }
        

        public bool InEditMode
        {
            get { return m_InEditMode; }
            // Signals a change on every assignment, even when the value is unchanged.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public EUOraberRecord Record
        {
            get { return m_Record; }
        }

        public bool UjOraber
        {
            get { return m_UjOraber; }
            set
            {
                if (m_UjOraber == value) return;
                m_UjOraber = value;
                FirePropertyChanged("UjOraber");
            }
        }


        /// <summary>
        /// The cached name is refreshed only when the new id is non-empty; setting null or "" keeps
        /// the previous name, yet EUNev is still signaled. Both signals follow the assignment, so
        /// listeners read the new id and name together.
        /// </summary>
        public string EUAzon
        {
            get { return m_Record.eu_azon; }
            set 
            {
                if (m_Record.eu_azon == value) return;
                m_Record.eu_azon = value;
                if (!string.IsNullOrEmpty(m_Record.eu_azon))
                {
                    m_EUNev = dbclient.EUNev(m_Record.eu_azon);
                }
                FirePropertyChanged("EUAzon");
                FirePropertyChanged("EUNev");
            }
        }

        /// <summary>
        /// Same pattern for the numeric id, with 0 meaning no id: for example, changing from 7 to 0
        /// keeps the name that was looked up for 7.
        /// </summary>
        public int UJEUAzon
        {
            get { return m_Record.ujeu_azon; }
            set
            {
                if (m_Record.ujeu_azon == value) return;
                m_Record.ujeu_azon = value;
                if (m_Record.ujeu_azon != 0)
                {
                    m_EUNev = dbclient.UJEUNev(m_Record.ujeu_azon);
                }
                FirePropertyChanged("UJEUAzon");
                FirePropertyChanged("EUNev");
            }
        }

        
        /// <summary>
        /// Read-only; there is no setter, so the name follows the id only through the id setters
        /// and constructors.
        /// </summary>
        public string EUNev
        {
            get { return m_EUNev; }
        }

        public DateTime EUTol
        {
            get { return m_Record.eu_tol; }
            set
            {
                if (m_Record.eu_tol == value) return;
                m_Record.eu_tol = value;
                FirePropertyChanged("EUTol");
            }
        }
       

        public decimal? Oraber
        {
            get { return m_Record.eu_oraber; }
            set
            {
                if (m_Record.eu_oraber == value) return;
                m_Record.eu_oraber = value;
                FirePropertyChanged("Oraber");
            }
        }

        public string DevRovnev
        {
            get { return m_Record.devrovnev; }
            set
            {
                if (m_Record.devrovnev == value) return;
                m_Record.devrovnev = value;
                FirePropertyChanged("DevRovnev");
            }
        }

        /// <summary>
        /// Display form of devrovnev: null or empty shows "HUF", and any other value is shown as
        /// stored, so "EUR" stays "EUR".
        /// </summary>
        public string DevrovNevMegjel
        {
            get 
            {
                if (!string.IsNullOrEmpty(m_Record.devrovnev))
                {
                    return m_Record.devrovnev;
                }
                else
                {
                    return "HUF";
                } 
            }
        }

        /// <summary>
        /// Copies the five fields into a fresh record so later edits do not touch the snapshot; a
        /// second call replaces the earlier snapshot.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new EUOraberRecord();
            {
                m_Cache.eu_azon = m_Record.eu_azon;
                m_Cache.eu_tol = m_Record.eu_tol;
                m_Cache.eu_oraber = m_Record.eu_oraber;
                m_Cache.ujeu_azon = m_Record.ujeu_azon;
                m_Cache.devrovnev = m_Record.devrovnev;
            };
        }

        public override void CancelEdit()
        {
            // After this, Record returns the snapshot instance, not the object it returned before
            // the cancel.
            m_Record = m_Cache;
            m_Cache = null;
            // Every edited property is signaled, because any of them may have changed since
            // BeginEdit.
            FirePropertyChanged("EUTol");
            FirePropertyChanged("EUAzon");
            FirePropertyChanged("UJEUAzon");
            FirePropertyChanged("EUNev");
            FirePropertyChanged("Oraber");
            FirePropertyChanged("DevRovnev");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }


        //IDataErrorInfo member
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Checks only EUTol, Oraber and DevRovnev, so the ids are never validated here. On failure
        /// it signals those three properties so that views bound to them ask the indexer again and
        /// show the messages.
        /// </summary>
        public bool IsValid()
        {
            bool Ok = string.IsNullOrEmpty(IsValid("EUTol")) && string.IsNullOrEmpty(IsValid("Oraber")) && string.IsNullOrEmpty(IsValid("DevRovnev"));
            if (!Ok)
            {
                FirePropertyChanged("EUTol");
                FirePropertyChanged("Oraber");
                FirePropertyChanged("DevRovnev");
            }
            return Ok;
        }

        /// <summary>
        /// Returns null when the property passes or has no rule, and otherwise the message that the
        /// indexer hands to the view.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string Hibauzenet = null;
            switch (propertyName)
            {
                case "EUTol":
                    if (EUTol == null)
                    {
                        Hibauzenet = "A minimálbér érvényességének kezdetét kötelező megadni!";
                    }
                    else
                    {  
                        // Only new rows are checked for duplicates; edits of existing rows skip
                        // the date rules. In the IsMinovels branch only years before EUValtEv are
                        // checked against the older table, and later years are not checked.
                        if (m_UjOraber)
                        {
                            if (prgvar.IsMinovels)
                            {
                                // The lookup is keyed by eu_azon. For example, with EUValtEv at
                                // 2030, a new row dated 2029 is refused only if its eu_azon
                                // already has that exact start date.
                                if (EUTol.Year < prgvar.EUValtEv)
                                {
                                    if (dbclient.EUOraberDatumExists(m_Record.eu_azon, EUTol))
                                    {
                                        Hibauzenet = "Ilyen érvényesség kezdettel már adott meg minimálbért!";
                                    }
                                }
                            }
                            else
                            {
                                // Outside IsMinovels only the new table applies, so dates before
                                // the split year are refused.
                                if (EUTol.Year < prgvar.EUValtEv)
                                {
                                    Hibauzenet = "A kezdő dátum nem lehet korábbi, mint 2025.01.01";
                                }
                                else
                                { 
                                    // In this branch the duplicate lookup is keyed by ujeu_azon
                                    // instead of eu_azon.
                                    if (dbclient.UjEUOraberDatumExists(m_Record.ujeu_azon, EUTol))
                                    {
                                        Hibauzenet = "Ilyen érvényesség kezdettel már adott meg minimálbért!";
                                    }   
                                }
                            }
                        }
                    }
                    break;

                case "Oraber":
                    // A null wage is neither below nor equal to 0 in lifted comparisons, so an
                    // empty wage is checked explicitly as missing.
                    if (Oraber < 0)
                    {
                        Hibauzenet = "A minimálbér nem lehet negatív!";
                    }
                    else
                    {
                     
                        // Worked cases: -5 gives the negative message, null or 0 give the required
                        // message, and 0.01 passes.
                        if (Oraber == null || Oraber == 0)
                        {
                            Hibauzenet = "Az órabért kötelező kitölteni!";
                        }
                    }
                    break;
                
                case "DevRovnev":
                     // The requirement depends on the start year. With EUValtEv at 2030, an empty
                     // or whitespace devrovnev fails for a row starting in 2030 but passes for one
                     // starting in 2029.
                     if (EUTol.Year >= prgvar.EUValtEv)
                     {
                         if (string.IsNullOrWhiteSpace(DevRovnev))
                         {
                             Hibauzenet = "A deviza nemet kötelező kitölteni!";
                         }
                     }
                     break;
                
                default:
                    break;
            }
            return Hibauzenet;
        }

        //IDataErrorInfo member
        public string Error
        {
            // No whole-object error text is ever reported; all messages come through the indexer.
            get { return null; }
        }
    }
}
