/*
 * Wraps one country master record in an editable, validating view model. The record holds a name
 * plus either a string eu_azon or a numeric ujeu_azon, depending on which constructor is used.
 * BeginEdit snapshots the three fields so CancelEdit can copy them back into the same object.
 * Validation requires a name. While prgvar.Aktidoszak_id is below prgvar.EUValtEv, it also
 * requires a string key, which for a new entry must not already exist according to the provider.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableEUTorzsRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private EUTorzsRecord m_Record;
        private EUTorzsRecord m_Cache;
        /// <summary>
        /// Defaults to false in every constructor; the caller sets it to turn on the duplicate-key
        /// check.
        /// </summary>
        private bool m_UjEUTorzs;
        private berdataprovider dbclient = null;

        public EditableEUTorzsRecord( berdataprovider DBClient )
        {
            dbclient = DBClient;
            m_Record = new EUTorzsRecord();
            m_Record.eu_azon = string.Empty;
            m_Record.eu_nev = string.Empty;
            m_Record.ujeu_azon = 0;
        }

        /// <summary>
        /// Built from a string-key source, so ujeu_azon is set to 0.
        /// </summary>
        public EditableEUTorzsRecord( berdataprovider DBClient, EUTorz eu )
        {
            dbclient = DBClient;
            m_Record = new EUTorzsRecord();
            m_Record.eu_azon = eu.eu_azon;
            m_Record.eu_nev = eu.eu_nev;
            m_Record.ujeu_azon = 0;
        }

        /// <summary>
        /// Built from a numeric-key source, so eu_azon is set to empty.
        /// </summary>
        public EditableEUTorzsRecord( berdataprovider DBClient, UJEUTorz eu )
        {
            dbclient = DBClient;
            m_Record = new EUTorzsRecord();
            m_Record.eu_azon = string.Empty;
            m_Record.eu_nev = eu.eu_nev;
            m_Record.ujeu_azon = eu.ujeu_azon;
        }

        /// <summary>
        /// Wraps the given instance itself, so edits change the caller's object.
        /// </summary>
        public EditableEUTorzsRecord( berdataprovider DBClient, EUTorzsRecord eu )
        {
            dbclient = DBClient;
            m_Record = eu;
        }

        public EUTorzsRecord Record
        {
            get { return m_Record; }
        }

        public bool UjEUTorzs
        {
            get { return m_UjEUTorzs; }
            set
            {
                if( m_UjEUTorzs == value ) return;
                m_UjEUTorzs = value;
                FirePropertyChanged( "UjEUTorzs" );
            }
        }

        public string EUAzon
        {
            get { return m_Record.eu_azon; }
            set
            {
                if( m_Record.eu_azon == value ) return;
                m_Record.eu_azon = value;
                FirePropertyChanged( "EUAzon" );
            }
        }

        public int UJEUAzon
        {
            get { return m_Record.ujeu_azon; }
            set
            {
                if( m_Record.ujeu_azon == value ) return;
                m_Record.ujeu_azon = value;
                FirePropertyChanged( "UJEUAzon" );
            }
        }

        public string EUNev
        {
            get { return m_Record.eu_nev; }
            set
            {
                if( m_Record.eu_nev == value ) return;
                m_Record.eu_nev = value;
                FirePropertyChanged( "EUNev" );
            }
        }

        /// <summary>
        /// Copies the values into a new object so CancelEdit can write them back into m_Record,
        /// which stays the same instance.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new EUTorzsRecord { eu_azon = m_Record.eu_azon, eu_nev = m_Record.eu_nev, ujeu_azon = m_Record.ujeu_azon };
        }

        /// <summary>
        /// Relies on BeginEdit having created the snapshot. Without it the call fails.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.eu_azon = m_Cache.eu_azon;
            m_Record.eu_nev = m_Cache.eu_nev;
            m_Record.ujeu_azon = m_Cache.ujeu_azon;
            m_Cache = null;

            FirePropertyChanged( "EUAzon" );
            FirePropertyChanged( "EUNev" );
            FirePropertyChanged( "UJEUAzon" );
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            get { return this.IsValid( propertyName ); }
        }

        /// <summary>
        /// There is no edit-mode gate, so both checks run at any time.
        /// </summary>
        public bool IsValid()
        {
            return ( string.IsNullOrEmpty( this.IsValid( "EUAzon" ) ) && string.IsNullOrEmpty( this.IsValid( "EUNev" ) ) );
        }

        private string IsValid( string propertyName )
        {
            string err = null;

            switch( propertyName )
            {
                case "EUAzon":
                    // When prgvar.Aktidoszak_id is at or above prgvar.EUValtEv, EUAzon always
                    // validates.
                    if( prgvar.Aktidoszak_id < prgvar.EUValtEv )
                    {
                        if( string.IsNullOrWhiteSpace( this.EUAzon ) )
                        {
                            err = "Az azonosító kitöltése kötelező!";
                        }
                        else if( this.UjEUTorzs )
                        {
                            // The provider lookup runs only for new entries, so an existing record
                            // is not reported as clashing with its own key.
                            if( dbclient.EUAzonExists( this.EUAzon ) )
                            {
                                err = "Már létező ország azonosító!";
                            }
                        }
                    }
                    break;
                case "EUNev":
                    if( string.IsNullOrWhiteSpace( this.EUNev ) )
                    {
                        err = "Név kitöltése kötelező!";
                    }
                    break;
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
