/*
 * Wraps one EU hour entry in an editable, validating view model for data binding. The entry
 * carries a country key of one of two kinds, chosen by comparing the entry date's year with
 * prgvar.EUValtEv: the string eu_azon before that year and the numeric ujeu_azon from it on.
 * Whenever either key is set, the display name m_EUNev is looked up through the berdataprovider,
 * and setting a name looks the key up in reverse. Setting any start or end hour or minute
 * recomputes the worked hours. BeginEdit must run before CancelEdit, and validation messages are
 * produced only while InEditMode is true.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Implements IEditableObject by overriding ModelBase's BeginEdit, EndEdit and CancelEdit, and
    /// IDataErrorInfo through the string indexer and Error.
    /// </summary>
    public class EditableEUOraRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The working copy that every property reads and writes. CancelEdit replaces this
        /// reference itself, so a Record object obtained before the cancel still holds the edited
        /// values.
        /// </summary>
        private EUORARecord m_Record;
        /// <summary>
        /// Snapshot made by BeginEdit; null before the first edit and after EndEdit or CancelEdit.
        /// </summary>
        private EUORARecord m_Cache;
        private bool m_InEditMode = false;
        /// <summary>
        /// Display name for whichever key the date calls for. It is kept outside m_Record, so it
        /// needs its own snapshot in m_EUNevCache.
        /// </summary>
        private string m_EUNev = string.Empty;
        private string m_EUNevCache = string.Empty;
        /// <summary>
        /// True only for an entry built by the first constructor, which starts from blank fields.
        /// </summary>
        private bool m_UjEUOra = false;
        /// <summary>
        /// When true, EUDatum validation asks the provider whether the date is an existing day for
        /// dolg_alk_id.
        /// </summary>
        private bool m_EfoglHiv = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Starts a new entry for the given dolg_alk_id and date with an empty key, zero times and
        /// zero hours. No key is set, so m_EUNev stays empty and no provider call is made.
        /// </summary>
        public EditableEUOraRecord( berdataprovider DBClient, int DolgAlkId, DateTime datum )
        {
            dbclient = DBClient;
            m_Record = new EUORARecord();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.eu_azon = string.Empty;
            m_Record.ujeu_azon = 0;
            m_Record.eu_datum = datum;
            m_UjEUOra = true;
            m_EUNev = string.Empty;
            m_Record.oratol = 0;
            m_Record.oraig = 0;
            m_Record.perctol = 0;
            m_Record.percig = 0;
            m_Record.ledolgora = 0.0M;
            m_Record.megjegyzes = string.Empty;
        }

        /// <summary>
        /// Copies an existing entry that uses the string key. ujeu_azon and ujeurora_azon are
        /// forced to 0 so only the string key is set, and the name comes from dbclient.EUNev.
        /// </summary>
        public EditableEUOraRecord( berdataprovider DBClient, EUOra orec )
        {
            dbclient = DBClient;
            m_Record = new EUORARecord
            {
                dolg_alk_id = orec.dolg_alk_id,
                ujeu_azon = 0,
                eu_azon = orec.eu_azon,
                eu_datum = orec.eu_datum,
                fej_datum = orec.fej_datum,
                eurora_azon = orec.eurora_azon,
                ujeurora_azon = 0,
                ledolgora = orec.ledolgora,
                oratol = orec.oratol,
                oraig = orec.oraig,
                perctol = orec.perctol,
                percig = orec.percig,
                megjegyzes = orec.megjegyzes
            };
            m_EUNev = dbclient.EUNev( m_Record.eu_azon );
            m_UjEUOra = false;
        }

        /// <summary>
        /// Counterpart for an entry that uses the numeric key: eu_azon becomes empty, eurora_azon
        /// becomes 0, and the name comes from dbclient.UJEUNev.
        /// </summary>
        public EditableEUOraRecord( berdataprovider DBClient, UJEUOra orec )
        {
            dbclient = DBClient;
            m_Record = new EUORARecord
            {
                dolg_alk_id = orec.dolg_alk_id,
                ujeu_azon = orec.ujeu_azon,
                eu_azon = string.Empty,
                eu_datum = orec.eu_datum,
                fej_datum = orec.fej_datum,
                eurora_azon = 0,
                ujeurora_azon = orec.ujeurora_azon,
                ledolgora = orec.ledolgora,
                oratol = orec.oratol,
                oraig = orec.oraig,
                perctol = orec.perctol,
                percig = orec.percig,
                megjegyzes = orec.megjegyzes
            };
            m_EUNev = dbclient.UJEUNev( m_Record.ujeu_azon );
            m_UjEUOra = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if( m_InEditMode == value ) return;
                m_InEditMode = value;
                FirePropertyChanged( "InEditMode" );
            }
        }

        public EUORARecord Record
        {
            get { return m_Record; }
        }

        public bool UjEUOra
        {
            get { return m_UjEUOra; }
            set
            {
                if( m_UjEUOra == value ) return;
                m_UjEUOra = value;
                FirePropertyChanged( "UjEUOra" );
            }
        }

        /// <summary>
        /// True from the switch year on; it decides which key the EUNev setter fills.
        /// </summary>
        public bool EUValtUtani
        {
            get { return m_Record.eu_datum.Year >= prgvar.EUValtEv; }
        }

        public int DolgAlkId { get => m_Record.dolg_alk_id; }

        public int EUOraAzon { get => m_Record.eurora_azon; }

        public int UjEUOraAzon { get => m_Record.ujeurora_azon; }
        public DateTime? FejDatum { get => m_Record.fej_datum; }

        public bool EfoglHiv
        {
            get { return m_EfoglHiv; }
            set
            {
                if( m_EfoglHiv == value ) return;
                m_EfoglHiv = value;
                FirePropertyChanged( "EfoglHiv" );
            }
        }

        /// <summary>
        /// Changing the string key reloads the name and also notifies EUNevBeker, whose result
        /// depends on whether the key is blank.
        /// </summary>
        public string EUAzon
        {
            get { return m_Record.eu_azon; }
            set
            {
                if( m_Record.eu_azon == value ) return;
                m_Record.eu_azon = value;
                m_EUNev = dbclient.EUNev( m_Record.eu_azon );
                FirePropertyChanged( "EUAzon" );
                FirePropertyChanged( "EUNev" );
                FirePropertyChanged( "EUNevBeker" );
            }
        }

        /// <summary>
        /// Works the same way as EUAzon, but for the numeric key, with the name loaded by UJEUNev.
        /// </summary>
        public int UJEUAzon
        {
            get { return m_Record.ujeu_azon; }
            set
            {
                if( m_Record.ujeu_azon == value ) return;
                m_Record.ujeu_azon = value;
                m_EUNev = dbclient.UJEUNev( m_Record.ujeu_azon );
                FirePropertyChanged( "UJEUAzon" );
                FirePropertyChanged( "EUNev" );
                FirePropertyChanged( "EUNevBeker" );
            }
        }

        /// <summary>
        /// Setting a name back-fills the key from it. All the key and name notices then fire, so
        /// bound fields show the looked-up key.
        /// </summary>
        public string EUNev
        {
            get { return m_EUNev; }
            set
            {
                if( m_EUNev == value ) return;
                m_EUNev = value;
                // A blank name leaves the code unchanged. The name is looked up as the key that fits
                // the row's year: the string code before the switch year, the numeric one from it on.
                if( !string.IsNullOrWhiteSpace( m_EUNev ) )
                {
                    // An unknown name sets ujeu_azon to 0, which the key check then reports as no
                    // country chosen.
                    if( EUValtUtani ) m_Record.ujeu_azon = dbclient.GetAllUjEUTorzs().Find( r => r.eu_nev == m_EUNev )?.ujeu_azon ?? 0;
                    else m_Record.eu_azon = dbclient.EUAzon( m_EUNev );
                }
                FirePropertyChanged( "EUAzon" );
                FirePropertyChanged( "UJEUAzon" );
                FirePropertyChanged( "EUNev" );
                FirePropertyChanged( "EUNevBeker" );
            }
        }

        /// <summary>
        /// True while editing and while the key the date calls for is still unset: a blank eu_azon
        /// before the switch year, or a zero ujeu_azon from it on.
        /// </summary>
        public bool EUNevBeker
        {
            get
            {
                if( m_Record.eu_datum.Year < prgvar.EUValtEv )
                {
                    return string.IsNullOrWhiteSpace( m_Record.eu_azon ) && m_InEditMode;
                }
                else
                {
                    return m_Record.ujeu_azon == 0 && m_InEditMode;
                }
            }
        }

        /// <summary>
        /// Nullable. The time setters overwrite it whenever the span is positive, but it can also
        /// be set directly.
        /// </summary>
        public decimal? LedolgOra
        {
            get { return m_Record.ledolgora; }
            set
            {
                if( m_Record.ledolgora == value ) return;
                m_Record.ledolgora = value;
                FirePropertyChanged( "LedolgOra" );
            }
        }

        /// <summary>
        /// Also notifies EUValtUtani, because the year decides which key applies.
        /// </summary>
        public DateTime EUDatum
        {
            get { return m_Record.eu_datum; }
            set
            {
                if( m_Record.eu_datum == value ) return;
                m_Record.eu_datum = value;
                FirePropertyChanged( "EUDatum" );
                FirePropertyChanged( "EUValtUtani" );
            }
        }

        /// <summary>
        /// A null stored hour reads as 0. Each of the four time setters notifies all four fields,
        /// because each field's check compares the whole span. Each then recomputes the hours from
        /// minutes since midnight. Example: 8:30 to 16:15 gives 510 and 975 minutes, so LedolgOra
        /// becomes 465 / 60 = 7.75. If the end is not after the start, LedolgOra keeps its previous
        /// value.
        /// </summary>
        public short Oratol
        {
            get { return m_Record.oratol == null ? (short)0 : (short)m_Record.oratol; }
            set
            {
                if( m_Record.oratol == value ) return;
                m_Record.oratol = value;
                FirePropertyChanged( "Oratol" );
                FirePropertyChanged( "Perctol" );
                FirePropertyChanged( "Oraig" );
                FirePropertyChanged( "Percig" );
                if( Oratol * 60 + Perctol < Oraig * 60 + Percig )
                {
                    LedolgOra = ( Oraig * 60 + Percig - ( Oratol * 60 + Perctol ) ) / 60.0M;
                }
            }
        }

        /// <summary>
        /// Same notices and recalculation as Oratol, here for the start minute.
        /// </summary>
        public short Perctol
        {
            get { return m_Record.perctol == null ? (short)0 : (short)m_Record.perctol; }
            set
            {
                if( m_Record.perctol == value ) return;
                m_Record.perctol = value;
                FirePropertyChanged( "Oratol" );
                FirePropertyChanged( "Perctol" );
                FirePropertyChanged( "Oraig" );
                FirePropertyChanged( "Percig" );
                if( Oratol * 60 + Perctol < Oraig * 60 + Percig )
                {
                    LedolgOra = ( Oraig * 60 + Percig - ( Oratol * 60 + Perctol ) ) / 60.0M;
                }
            }
        }

        /// <summary>
        /// Same notices and recalculation as Oratol, here for the end hour.
        /// </summary>
        public short Oraig
        {
            get { return m_Record.oraig == null ? (short)0 : (short)m_Record.oraig; }
            set
            {
                if( m_Record.oraig == value ) return;
                m_Record.oraig = value;
                FirePropertyChanged( "Oratol" );
                FirePropertyChanged( "Perctol" );
                FirePropertyChanged( "Oraig" );
                FirePropertyChanged( "Percig" );
                if( Oratol * 60 + Perctol < Oraig * 60 + Percig )
                {
                    LedolgOra = ( Oraig * 60 + Percig - ( Oratol * 60 + Perctol ) ) / 60.0M;
                }
            }
        }

        /// <summary>
        /// Same notices and recalculation as Oratol, here for the end minute.
        /// </summary>
        public short Percig
        {
            get { return m_Record.percig == null ? (short)0 : (short)m_Record.percig; }
            set
            {
                if( m_Record.percig == value ) return;
                m_Record.percig = value;
                FirePropertyChanged( "Oratol" );
                FirePropertyChanged( "Perctol" );
                FirePropertyChanged( "Oraig" );
                FirePropertyChanged( "Percig" );
                if( Oratol * 60 + Perctol < Oraig * 60 + Percig )
                {
                    LedolgOra = ( Oraig * 60 + Percig - ( Oratol * 60 + Perctol ) ) / 60.0M;
                }
            }
        }

        public string Megjegyzes
        {
            get { return m_Record.megjegyzes; }
            set
            {
                if( m_Record.megjegyzes == value ) return;
                m_Record.megjegyzes = value;
                FirePropertyChanged( "Megjegyzes" );
            }
        }

        /// <summary>
        /// Copies every field into a new object instead of keeping a reference, so later setters on
        /// m_Record leave the snapshot untouched. The name is saved alongside because it is not
        /// part of the record. A second call overwrites the earlier snapshot.
        /// </summary>
        public override void BeginEdit()
        {
            m_EUNevCache = m_EUNev;
            m_Cache = new EUORARecord
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                eu_azon = m_Record.eu_azon,
                eu_datum = m_Record.eu_datum,
                eurora_azon = m_Record.eurora_azon,
                fej_datum = m_Record.fej_datum,
                oratol = m_Record.oratol,
                oraig = m_Record.oraig,
                perctol = m_Record.perctol,
                percig = m_Record.percig,
                ledolgora = m_Record.ledolgora,
                megjegyzes = m_Record.megjegyzes,
                ujeurora_azon = m_Record.ujeurora_azon,
                ujeu_azon = m_Record.ujeu_azon
            };
        }

        /// <summary>
        /// Relies on BeginEdit having run. Otherwise m_Record would become null. m_EUNev is
        /// restored from its own snapshot, so the name raised here matches the restored code.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record = m_Cache;
            m_Cache = null;
            m_EUNev = m_EUNevCache;

            // Notifies every editable field, because the whole record object has been replaced.
            FirePropertyChanged( "EUAzon" );
            FirePropertyChanged( "UJEUAzon" );
            FirePropertyChanged( "EUNev" );
            FirePropertyChanged( "EUNevBeker" );
            FirePropertyChanged( "LedolgOra" );
            FirePropertyChanged( "EUDatum" );
            FirePropertyChanged( "Oratol" );
            FirePropertyChanged( "Perctol" );
            FirePropertyChanged( "Oraig" );
            FirePropertyChanged( "Percig" );
            FirePropertyChanged( "Megjegyzes" );
        }

        /// <summary>
        /// Keeps the edited values and only drops the snapshot.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo lookup: null means the property is valid.
        /// </summary>
        public string this[string propertyName]
        {
            get { return this.IsValid( propertyName ); }
        }

        /// <summary>
        /// Runs every per-property check, but only the key check that fits the date's year. Each
        /// failing property is notified so bound controls query the indexer again and show their
        /// message. All checks run rather than stopping at the first failure. Outside edit mode
        /// every check returns null, so the result is true.
        /// </summary>
        public bool IsValid()
        {
            bool valid = true;

            if( m_Record.eu_datum.Year < prgvar.EUValtEv )
            {
                if( !string.IsNullOrEmpty( IsValid( "EUAzon" ) ) )
                {
                    valid = false;
                    FirePropertyChanged( "EUAzon" );
                    FirePropertyChanged( "EUNev" );
                }
            }
            if( m_Record.eu_datum.Year >= prgvar.EUValtEv )
            {
                if( !string.IsNullOrEmpty( IsValid( "UJEUAzon" ) ) )
                {
                    valid = false;
                    FirePropertyChanged( "UJEUAzon" );
                    FirePropertyChanged( "EUNev" );
                }
            }
            if( !string.IsNullOrEmpty( IsValid( "LedolgOra" ) ) )
            {
                valid = false;
                FirePropertyChanged( "LedolgOra" );
            }
            if( !string.IsNullOrEmpty( IsValid( "EUDatum" ) ) )
            {
                valid = false;
                FirePropertyChanged( "EUDatum" );
            }
            if( !string.IsNullOrEmpty( IsValid( "Oratol" ) ) )
            {
                valid = false;
                FirePropertyChanged( "Oratol" );
            }
            if( !string.IsNullOrEmpty( IsValid( "Oraig" ) ) )
            {
                valid = false;
                FirePropertyChanged( "Oraig" );
            }
            if( !string.IsNullOrEmpty( IsValid( "Perctol" ) ) )
            {
                valid = false;
                FirePropertyChanged( "Perctol" );
            }
            if( !string.IsNullOrEmpty( IsValid( "Percig" ) ) )
            {
                valid = false;
                FirePropertyChanged( "Percig" );
            }

            return valid;
        }

        /// <summary>
        /// Returns the message for one property. It returns null when the property is valid, when
        /// the name is not handled, or when InEditMode is false.
        /// </summary>
        private string IsValid( string propertyName )
        {
            string err = null;

            if( m_InEditMode )
            {
                switch( propertyName )
                {
                    // All three names share the key check, so the error shows on whichever of them
                    // is bound.
                    case "UJEUAzon":
                    case "EUAzon":
                    case "EUNev":
                        if( m_Record.eu_datum.Year < prgvar.EUValtEv )
                        {
                            if( string.IsNullOrWhiteSpace( EUAzon ) )
                            {
                                err = "Az ország kiválasztása kötelező!";
                            }
                        }
                        else
                        {
                            if( UJEUAzon == 0 )
                            {
                                err = "Az ország kiválasztása kötelező!";
                            }
                        }
                        break;
                    case "LedolgOra":
                        // A null LedolgOra does not equal 0, so only an explicit zero is reported.
                        if( LedolgOra == 0 )
                        {
                            err = "A ledolgozott órászám megadása kötelező!";
                        }
                        break;
                    case "EUDatum":
                        // Checked only when EfoglHiv is set. It makes a provider call each time
                        // the indexer asks for EUDatum.
                        if( m_EfoglHiv )
                        {
                            if( !dbclient.EfoglNapLetezik( m_Record.dolg_alk_id, EUDatum ) )
                            {
                                err = "Egyszerűsített foglalkoztatás esetén csak azokra a napokra lehet külföldi minimálbéres adatot rögzíteni, amelyek, egyszerűsített foglalkoztatás napok!";
                            }
                        }
                        break;
                    // Hours may be 0 to 24 and minutes 0 to 59. Once in range, each time field
                    // also reports when the start minutes are not below the end minutes; for
                    // example, 9:00 to 9:00 gives 540 against 540 and fails.
                    case "Oratol":
                        if( Oratol < 0 || Oratol > 24 )
                        {
                            err = "Az óra 0 és 24 közti értékeket vehet fel!";
                        }
                        else if( !( Oratol * 60 + Perctol < Oraig * 60 + Percig ) )
                        {
                            err = "A ledolgozott időszak vége későbbi kell legyen, mint kezdete!";
                        }
                        break;
                    case "Oraig":
                        if( Oraig < 0 || Oraig > 24 )
                        {
                            err = "Az óra 0 és 24 közti értékeket vehet fel!";
                        }
                        else if( !( Oratol * 60 + Perctol < Oraig * 60 + Percig ) )
                        {
                            err = "A ledolgozott időszak vége későbbi kell legyen, mint kezdete!";
                        }
                        break;
                    case "Perctol":
                        if( Perctol < 0 || Perctol > 59 )
                        {
                            err = "A perc 0 és 59 közti értékeket vehet fel!";
                        }
                        else if( !( Oratol * 60 + Perctol < Oraig * 60 + Percig ) )
                        {
                            err = "A ledolgozott időszak vége későbbi kell legyen, mint kezdete!";
                        }
                        break;
                    case "Percig":
                        if( Percig < 0 || Percig > 59 )
                        {
                            err = "A perc 0 és 59 közti értékeket vehet fel!";
                        }
                        else if( !( Oratol * 60 + Perctol < Oraig * 60 + Percig ) )
                        {
                            err = "A ledolgozott időszak vége későbbi kell legyen, mint kezdete!";
                        }
                        break;
                }
            }

            return err;
        }

        /// <summary>
        /// Always null; messages come only from the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
    }
}
