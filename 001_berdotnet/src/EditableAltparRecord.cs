/*
 * Wraps a general-settings row and the two settings objects parsed from its XML columns, and
 * exposes their fields as change-notifying properties for data binding, with begin, cancel and end
 * editing and per-field validation. A constructor fills m_Record, m_Altpar and m_Smtp in one of
 * three ways: with empty objects, by parsing an Altalano's alt_egyeb and alt_smtp columns, or with
 * SMTP settings parsed from a Bceg's ceg_smtp column. Property setters write straight into
 * m_Altpar and m_Smtp and raise PropertyChanged only when the value really changes. BeginEdit
 * snapshots all three objects so that CancelEdit can swap them back. Validation reports errors
 * only while InEditMode is true.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAltparRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// Record returns this row as it was given, but the bindable properties read and write
        /// m_Altpar and m_Smtp, not this row.
        /// </summary>
        private Altalano m_Record;
        /// <summary>
        /// m_Cache, m_AltparCache and m_SmtpCache hold the BeginEdit snapshots. They are null
        /// outside an edit, and CancelEdit makes them the live objects again.
        /// </summary>
        private Altalano m_Cache;
        private AltalanosParameter m_Altpar;
        private AltalanosParameter m_AltparCache;
        private SmptBeallitas m_Smtp;
        private SmptBeallitas m_SmtpCache;
        /// <summary>
        /// Gates validation: IsValid(string) returns null for every property while this is false.
        /// In this class it becomes true only through the InEditMode setter.
        /// </summary>
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        public EditableAltparRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Altalano();
            m_Altpar = new AltalanosParameter();
            m_Smtp = new SmptBeallitas();
        }
        public EditableAltparRecord(berdataprovider DBClient, Altalano altpar)
        {
            dbclient = DBClient;
            m_Record = altpar;
            // Each XML column is parsed into its own object here. Nothing in this class writes
            // edited values back into the alt_egyeb or alt_smtp strings.
            m_Altpar = dbclient.AltalanosParameterXmlbol(altpar.alt_egyeb);
            m_Smtp = dbclient.SmtpParameterXmlbol(altpar.alt_smtp, 0);
        }
        public EditableAltparRecord(berdataprovider DBClient, Bceg ceg)
        {
            dbclient = DBClient;
            m_Record = new Altalano();
            m_Altpar = new AltalanosParameter();
            // Only the SMTP settings come from the company row. m_Record and m_Altpar are new
            // empty objects, so SzamfejtesIsmetles reads the default of a fresh
            // AltalanosParameter.
            m_Smtp = dbclient.SmtpParameterXmlbol(ceg.ceg_smtp, 1);

        }
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                // This setter raises the event even when the value is unchanged, unlike the field
                // setters below.
                FirePropertyChanged("InEditMode");
            }
        }

        public Altalano Record
        {
            get { return m_Record; }
        }

        public AltalanosParameter Egyebpar
        {
            get { return m_Altpar; }
        }

        public SmptBeallitas SmtpBeall
        {
            get { return m_Smtp; }

        }

        public short SzamfejtesIsmetles
        {
            get { return m_Altpar.SzamfejtIsm; }
            set
            {
                // Returning early on an equal value keeps bound views from being told about a
                // change that did not happen; the setters below use the same guard.
                if (m_Altpar.SzamfejtIsm == value) return;
                m_Altpar.SzamfejtIsm = value;
                FirePropertyChanged("SzamfejtesIsmetles");
            }
        }

        public string Kiszolgalo
        {
            get { return m_Smtp.Kiszolgalo; }
            set
            {
                if (m_Smtp.Kiszolgalo == value) return;
                m_Smtp.Kiszolgalo = value;
                FirePropertyChanged("Kiszolgalo");
            }
        }

        public int Port
        {
            get { return m_Smtp.Port; }
            set
            {
                if (m_Smtp.Port == value) return;
                m_Smtp.Port = value;
                FirePropertyChanged("Port");
            }
        }

        public bool SSL
        {
            // Maps the stored BiztonsagosKapcsolat code to a checkbox: 1 reads as true and any
            // other value reads as false, while setting writes exactly 1 or 0. Example: a stored 2
            // reads false, and setting false then stores 0 and raises the event.
            get { return m_Smtp.BiztonsagosKapcsolat == 1; }
            set
            {
                if (value)
                {
                    if (m_Smtp.BiztonsagosKapcsolat == 1) return;
                    m_Smtp.BiztonsagosKapcsolat = 1;
                    FirePropertyChanged("SSL");
                }
                else
                {
                    if (m_Smtp.BiztonsagosKapcsolat == 0) return;
                    m_Smtp.BiztonsagosKapcsolat = 0;
                    FirePropertyChanged("SSL");
                }

            }
        }

        public string Felhasznalo
        {
            get { return m_Smtp.Felhasznalo; }
            set
            {
                if (m_Smtp.Felhasznalo == value) return;
                m_Smtp.Felhasznalo = value;
                FirePropertyChanged("Felhasznalo");
            }
        }

        public string Jelszo
        {
            get { return m_Smtp.Jelszo; }
            set
            {
                if (m_Smtp.Jelszo == value) return;
                m_Smtp.Jelszo = value;
                FirePropertyChanged("Jelszo");
            }
        }

        public string KuldoNeve
        {
            get { return m_Smtp.KuldoNeve; }
            set
            {
                if (m_Smtp.KuldoNeve == value) return;
                m_Smtp.KuldoNeve = value;
                FirePropertyChanged("KuldoNeve");
            }
        }

        public string KuldoEmail
        {
            get { return m_Smtp.KuldoEmail; }
            set
            {
                if (m_Smtp.KuldoEmail == value) return;
                m_Smtp.KuldoEmail = value;
                FirePropertyChanged("KuldoEmail");
            }
        }

        public string ValaszEmail
        {
            get { return m_Smtp.ValaszEmail; }
            set
            {
                if (m_Smtp.ValaszEmail == value) return;
                m_Smtp.ValaszEmail = value;
                FirePropertyChanged("ValaszEmail");
            }
        }

        public bool Ertesit
        {
            // Same 1/0 mapping as SSL, applied to ErtesitesKezbesitesrol.
            get { return m_Smtp.ErtesitesKezbesitesrol == 1; }
            set
            {
                if (value)
                {
                    if (m_Smtp.ErtesitesKezbesitesrol == 1) return;
                    m_Smtp.ErtesitesKezbesitesrol = 1;
                    FirePropertyChanged("Ertesit");
                }
                else
                {
                    if (m_Smtp.ErtesitesKezbesitesrol == 0) return;
                    m_Smtp.ErtesitesKezbesitesrol = 0;
                    FirePropertyChanged("Ertesit");
                }
            }
        }

        /// <summary>
        /// CsatoltFajlKodolt and Kodol expose the same field, and each setter raises only its own
        /// property name.
        /// </summary>
        public short CsatoltFajlKodolt
        {
            get { return m_Smtp.CsatoltFajlKodolt; }
            set
            {
                if (m_Smtp.CsatoltFajlKodolt == value) return;
                m_Smtp.CsatoltFajlKodolt = value;
                FirePropertyChanged("CsatoltFajlKodolt");
            }
        }

        public bool Kodol
        {
            get { return m_Smtp.CsatoltFajlKodolt == 1; }
            set
            {
                if (value)
                {
                    if (m_Smtp.CsatoltFajlKodolt == 1) return;
                    m_Smtp.CsatoltFajlKodolt = 1;
                    FirePropertyChanged("Kodol");
                }
                else
                {
                    if (m_Smtp.CsatoltFajlKodolt == 0) return;
                    m_Smtp.CsatoltFajlKodolt = 0;
                    FirePropertyChanged("Kodol");
                }
            }
        }

        public short KuldesMod
        {
            get { return m_Smtp.KuldesMod; }
            set
            {
                if (m_Smtp.KuldesMod == value) return;
                m_Smtp.KuldesMod = value;
                FirePropertyChanged("KuldesMod");
                // SmtpBeker, MicrosoftValasztva and GoogleValasztva are computed from KuldesMod,
                // so they are announced here as well. Example: changing KuldesMod from 0 to 2
                // turns SmtpBeker false and GoogleValasztva true.
                FirePropertyChanged("SmtpBeker");
                FirePropertyChanged("MicrosoftValasztva");
                FirePropertyChanged("GoogleValasztva");
            }
        }

        public bool MicrosoftValasztva
        {
            get { return m_Smtp.KuldesMod == 1; }
        }
        public bool GoogleValasztva
        {
            get { return m_Smtp.KuldesMod == 2; }
        }
        public bool SmtpBeker
        {
            // For KuldesMod 0, 1 or 2, exactly one of the three flags is true; any other value
            // makes all three false.
            get { return m_Smtp.KuldesMod == 0; }
        }

        #region IEditableObject Members
        /// <summary>
        /// Copies field by field into new objects, so later setter writes to m_Smtp and m_Altpar
        /// leave the snapshot untouched. InEditMode is left as it is, so validation still depends
        /// on the caller setting it.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Altalano()
            {
                alt_azon = m_Record.alt_azon,
                alt_tovabbi = m_Record.alt_tovabbi,
                alt_egyeb = m_Record.alt_egyeb,
                alt_smtp = m_Record.alt_smtp
            };
            // The only field copied is SzamfejtIsm, the one AltalanosParameter field this class
            // exposes. After a cancel, m_Altpar is an object holding just that value.
            m_AltparCache = new AltalanosParameter()
            {
                SzamfejtIsm = m_Altpar.SzamfejtIsm
            };
            m_SmtpCache = new SmptBeallitas()
            {
                Kiszolgalo = m_Smtp.Kiszolgalo,
                Port = m_Smtp.Port,
                BiztonsagosKapcsolat = m_Smtp.BiztonsagosKapcsolat,
                CsatoltFajlKodolt = m_Smtp.CsatoltFajlKodolt,
                ErtesitesKezbesitesrol = m_Smtp.ErtesitesKezbesitesrol,
                Felhasznalo = m_Smtp.Felhasznalo,
                Jelszo = m_Smtp.Jelszo,
                KuldoEmail = m_Smtp.KuldoEmail,
                KuldoNeve = m_Smtp.KuldoNeve,
                ValaszEmail = m_Smtp.ValaszEmail,
                KuldesMod = m_Smtp.KuldesMod
            };
        }

        public override void CancelEdit()
        {
            // Needs a prior BeginEdit, because the snapshots become the live objects; without
            // snapshots the fields would be null and the property getters would throw.
            m_Record = m_Cache;
            m_Altpar = m_AltparCache;
            m_Cache = null;
            m_AltparCache = null;
            m_Smtp = m_SmtpCache;
            m_SmtpCache = null;
            // Every bound name is raised, including the flags derived from KuldesMod, because the
            // whole backing objects were replaced.
            FirePropertyChanged("SzamfejtesIsmetles");
            FirePropertyChanged("SSL");
            FirePropertyChanged("Kodol");
            FirePropertyChanged("Ertesit");
            FirePropertyChanged("Kiszolgalo");
            FirePropertyChanged("Port");
            FirePropertyChanged("Felhasznalo");
            FirePropertyChanged("Jelszo");
            FirePropertyChanged("KuldoEmail");
            FirePropertyChanged("KuldoNeve");
            FirePropertyChanged("ValaszEmail");
            FirePropertyChanged("KuldesMod");
            FirePropertyChanged("SmtpBeker");
            FirePropertyChanged("MicrosoftValasztva");
            FirePropertyChanged("GoogleValasztva");
            // The field is cleared directly, so no InEditMode change event is raised.
            m_InEditMode = false;

        }

        public override void EndEdit()
        {
            // Accepts the edits by dropping the snapshots, since the live objects already hold the
            // new values.
            m_Cache = null;
            m_AltparCache = null;
            m_SmtpCache = null;
            m_InEditMode = false;

        }
        #endregion
        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }
        /// <summary>
        /// Combines the four validated properties. Because IsValid(string) returns null outside
        /// edit mode, this returns true whenever InEditMode is false.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("SzamfejtesIsmetles")) &&
                   string.IsNullOrEmpty(IsValid("KuldoEmail")) &&
                   string.IsNullOrEmpty(IsValid("ValaszEmail")) &&
                   string.IsNullOrEmpty(IsValid("Kiszolgalo"));
        }
        private string IsValid(string propertyName)
        {
            string error = null;

            if (m_InEditMode)
            {
                // Validierung der jeweiligen Felder
                switch (propertyName)
                {
                    case "SzamfejtesIsmetles":
                        // Example: a value of 0 or below gets the error, and 1 passes.
                        if (SzamfejtesIsmetles <= 0) error = "A számfejtés ismétlésnek nagyobb kell lennie 0-nál!";
                        break;
                    case "KuldoEmail":
                        // A blank sender address is allowed; a non-blank one must pass
                        // strproc.IsEmailValid. The reply address below follows the same rule.
                        if (!string.IsNullOrWhiteSpace(KuldoEmail))
                        {
                            if (!strproc.IsEmailValid(KuldoEmail))
                            {
                                error = "Hibás email cím!";
                            }
                        }
                        break;
                    case "ValaszEmail":
                        if (!string.IsNullOrWhiteSpace(ValaszEmail))
                        {
                            if (!strproc.IsEmailValid(ValaszEmail))
                            {
                                error = "Hibás email cím!";
                            }
                        }
                        break;
                    case "Kiszolgalo":
                        // The server name is required whatever KuldesMod holds.
                        if (string.IsNullOrWhiteSpace(Kiszolgalo))
                        {
                            error = "A kiszolgáló megadása kötelező!";
                        }

                        break;
                }

            }
            return error;

        }

     
        #endregion
        #region IDataErrorInfo Members
        public string Error
        {
            // There is no object-level error; all messages come from the per-property indexer.
            get { return null; }
        }
        #endregion
    }
}
