/*
 * Wraps one Feladat entry (year, month, task code, note and done flag) in an editable, validating
 * view model. Display values are resolved from lookup lists: the month name from prgvar.Honapok,
 * and the task name and order from the Feladatok collection. The caller must assign Feladatok
 * before FeladatNev or FeladatSorrend is read. BeginEdit copies five fields, which CancelEdit
 * writes back into the same Feladat instance. Validation messages appear only while InEditMode is
 * true.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public class EditableFeladatRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Feladat m_Record;
        private Feladat m_Cache;
        /// <summary>
        /// Set by the constructors: true for a blank entry, false for a wrapped one.
        /// </summary>
        private bool m_UjFeladat;
        /// <summary>
        /// Code table used to resolve FeladatNev and FeladatSorrend; null until assigned.
        /// </summary>
        private ObservableCollection<KodTablaClassSorrenddel> m_Feladatok;
        private bool m_InEditMode = false;
        private bool m_Kuldendo = false;

        private berdataprovider dbclient = null;

        /// <summary>
        /// A new entry defaults its year to the current year; the other fields keep Feladat's
        /// defaults.
        /// </summary>
        public EditableFeladatRecord( berdataprovider DBClient )
        {
            dbclient = DBClient;
            m_Record = new Feladat();
            m_Record.ev = DateTime.Now.Year;
            m_InEditMode = false;
            m_UjFeladat = true;
            m_Kuldendo = false;
        }

        /// <summary>
        /// Wraps the caller's instance, so edits change it directly.
        /// </summary>
        public EditableFeladatRecord( berdataprovider DBClient, Feladat felad )
        {
            dbclient = DBClient;
            m_Record = felad;
            m_InEditMode = false;
            m_UjFeladat = false;
            m_Kuldendo = false;
        }

        /// <summary>
        /// Notifies even when the value is unchanged, unlike the guarded setters below.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged( "InEditMode" );
            }
        }

        public bool Kuldendo
        {
            get { return m_Kuldendo; }
            set
            {
                m_Kuldendo = value;
                FirePropertyChanged( "Kuldendo" );
            }
        }

        /// <summary>
        /// Replacing the list notifies the two values derived from it.
        /// </summary>
        public ObservableCollection<KodTablaClassSorrenddel> Feladatok
        {
            get { return m_Feladatok; }
            set
            {
                m_Feladatok = value;
                FirePropertyChanged( "Feladatok" );
                FirePropertyChanged( "FeladatNev" );
                FirePropertyChanged( "FeladatSorrend" );
            }
        }

        public Feladat Record
        {
            get { return m_Record; }
        }

        public bool UjFeladat
        {
            get { return m_UjFeladat; }
            set
            {
                if( m_UjFeladat == value ) return;
                m_UjFeladat = value;
                FirePropertyChanged( "UjFeladat" );
            }
        }

        public int Ev
        {
            get { return m_Record.ev; }
            set
            {
                if( m_Record.ev == value ) return;
                m_Record.ev = value;
                FirePropertyChanged( "Ev" );
            }
        }

        public short Honap
        {
            get { return m_Record.honap; }
            set
            {
                if( m_Record.honap == value ) return;
                m_Record.honap = value;
                FirePropertyChanged( "Honap" );
                FirePropertyChanged( "HonapNev" );
            }
        }

        /// <summary>
        /// Null when no month in prgvar.Honapok has this code.
        /// </summary>
        public string HonapNev
        {
            get
            {
                return prgvar.Honapok.Where( h => h.Kod == m_Record.honap ).Select( h => h.Nev ).FirstOrDefault();
            }
        }

        public ObservableCollection<KodTablaClass> Honapok
        {
            get
            {
                return prgvar.Honapok;
            }
        }

        /// <summary>
        /// Changing the code notifies every value derived from it, including NevModosithato.
        /// </summary>
        public short Feladat
        {
            get { return m_Record.feladat1; }
            set
            {
                if( m_Record.feladat1 == value ) return;
                m_Record.feladat1 = value;
                FirePropertyChanged( "Feladat" );
                FirePropertyChanged( "FeladatNev" );
                FirePropertyChanged( "FeladatSorrend" );
                FirePropertyChanged( "NevModosithato" );
            }
        }

        /// <summary>
        /// Codes above 99 allow the name to be edited; for example, 100 gives true and 99 gives
        /// false.
        /// </summary>
        public bool NevModosithato { get => m_Record.feladat1 > 99; }

        public string FeladatNev
        {
            get
            {
                return Feladatok.Where( f => f.Kod == this.Feladat ).Select( f => f.Nev ).FirstOrDefault();
            }
        }

        public short? FeladatSorrend
        {
            get
            {
                return Feladatok.Where( f => f.Kod == this.Feladat ).Select( f => f.Sorrend ).FirstOrDefault();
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
        /// Stored as a short, and reads as true only for 1. The setter returns early when the
        /// stored value already matches; any other stored value is overwritten with 1 or 0.
        /// </summary>
        public bool Elvegezve
        {
            get { return m_Record.elvegezve == 1; }
            set
            {
                if( ( value && m_Record.elvegezve == 1 ) || ( !value && m_Record.elvegezve == 0 ) ) return;
                m_Record.elvegezve = value == true ? (short)1 : (short)0;
                FirePropertyChanged( "Elvegezve" );
                FirePropertyChanged( "ElvegezButtonNev" );
            }
        }

        /// <summary>
        /// The caption follows the done flag, so the Elvegezve setter also notifies it.
        /// </summary>
        public string ElvegezButtonNev
        {
            get { return m_Record.elvegezve == 1 ? "Visszavon" : "Elkészült"; }
        }

        public override void BeginEdit()
        {
            // Snapshot used by CancelEdit. Fields of Feladat that are not copied here are not
            // restored when an edit is cancelled.
            m_Cache = new Feladat
            {
                ev = m_Record.ev,
                honap = m_Record.honap,
                feladat1 = m_Record.feladat1,
                megjegyzes = m_Record.megjegyzes,
                elvegezve = m_Record.elvegezve
            };
        }

        /// <summary>
        /// Tolerates a missing snapshot: the values stay as they are, but all the notices still
        /// fire.
        /// </summary>
        public override void CancelEdit()
        {
            if( m_Cache != null )
            {
                m_Record.ev = m_Cache.ev;
                m_Record.honap = m_Cache.honap;
                m_Record.feladat1 = m_Cache.feladat1;
                m_Record.megjegyzes = m_Cache.megjegyzes;
                m_Record.elvegezve = m_Cache.elvegezve;
            }
            m_Cache = null;

            FirePropertyChanged( "Ev" );
            FirePropertyChanged( "Honap" );
            FirePropertyChanged( "HonapNev" );
            FirePropertyChanged( "Feladat" );
            FirePropertyChanged( "Megjegyzes" );
            FirePropertyChanged( "Elvegezve" );
            FirePropertyChanged( "ElvegezButtonNev" );
            FirePropertyChanged( "FeladatNev" );
            FirePropertyChanged( "FeladatSorrend" );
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
        /// All three checks pass outside edit mode, because IsValid(string) then returns null.
        /// </summary>
        public bool IsValid()
        {
            return ( string.IsNullOrEmpty( this.IsValid( "Ev" ) ) &&
                     string.IsNullOrEmpty( this.IsValid( "Honap" ) ) &&
                     string.IsNullOrEmpty( this.IsValid( "Feladat" ) ) );
        }

        private string IsValid( string propertyName )
        {
            string err = null;

            if( m_InEditMode )
            {
                // Zero counts as unset for year, month and task code alike.
                switch( propertyName )
                {
                    case "Ev":
                        if( Ev == 0 )
                        {
                            err = "Az év megadása kötelező!";
                        }
                        break;
                    case "Honap":
                        if( Honap == 0 )
                        {
                            err = "A hónap megadása kötelező!";
                        }
                        break;
                    case "Feladat":
                        if( Feladat == 0 )
                        {
                            err = "A feladat megadása kötelező!";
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
