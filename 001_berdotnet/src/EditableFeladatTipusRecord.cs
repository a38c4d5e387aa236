/*
 * Wraps one Utemezheto entry, a code and a name, in an editable view model with a single rule: the
 * name must not be blank. BeginEdit copies both fields into a snapshot, and CancelEdit writes that
 * snapshot back into the same instance, so CancelEdit must follow BeginEdit.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableFeladatTipusRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Utemezheto m_Record;
        private Utemezheto m_Cache;
        private bool m_UjFeladatTipus;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Starts from a new Utemezheto with its default values; m_UjFeladatTipus stays false until
        /// the caller sets it.
        /// </summary>
        public EditableFeladatTipusRecord( berdataprovider DBClient )
        {
            dbclient = DBClient;
            m_Record = new Utemezheto();
        }

        /// <summary>
        /// Wraps the caller's instance, so edits change it directly.
        /// </summary>
        public EditableFeladatTipusRecord( berdataprovider DBClient, Utemezheto feladtip )
        {
            dbclient = DBClient;
            m_Record = feladtip;
        }

        public Utemezheto Record
        {
            get { return m_Record; }
        }

        public bool UjFeladatTipus
        {
            get { return m_UjFeladatTipus; }
            set
            {
                if( m_UjFeladatTipus == value ) return;
                m_UjFeladatTipus = value;
                FirePropertyChanged( "UjFeladatTipus" );
            }
        }

        public int Kod
        {
            get { return m_Record.kod; }
            set
            {
                if( m_Record.kod == value ) return;
                m_Record.kod = value;
                FirePropertyChanged( "Kod" );

            }
        }

        public string Megnevezes
        {
            get { return m_Record.megnevezes; }
            set
            {
                if( m_Record.megnevezes == value ) return;
                m_Record.megnevezes = value;
                FirePropertyChanged( "Megnevezes" );
            }
        }

        public override void BeginEdit()
        {
            m_Cache = new Utemezheto { kod = m_Record.kod, megnevezes = m_Record.megnevezes };
        }

        /// <summary>
        /// Needs the snapshot from BeginEdit; without it the call fails.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.kod = m_Cache.kod;
            m_Record.megnevezes = m_Cache.megnevezes;
            m_Cache = null;

            FirePropertyChanged( "Megnevezes" );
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
        /// Only Megnevezes is checked, at any time; Kod has no rule.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty( this.IsValid( "Megnevezes" ) );
        }

        private string IsValid( string propertyName )
        {
            string err = null;

            switch( propertyName )
            {
                case "Megnevezes":
                    if( string.IsNullOrWhiteSpace( this.Megnevezes ) )
                    {
                        err = "A megnevezés kitöltése kötelező!";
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
