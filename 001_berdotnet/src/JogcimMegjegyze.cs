/*
 * Defines an EntityObject-based entity of the BerKozosModel model with a four-part key: ev,
 * jogcimkod, modidat and megj_azon. The first two key members share their names and types with the
 * key of Jogcim. Because modidat and megj_azon extend that key, several rows can share one ev and
 * jogcimkod pair. CreateJogcimMegjegyze sets all four key members plus modosito and statusz
 * through the setters, leaving megjegyzes as the only column that starts null. The key setters
 * notify only on a real change, while the other setters notify on every assignment.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.EntityClient;
using System.Runtime.Serialization; // Pull the DataContract

namespace berdotnet
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName=@"BerKozosModel", Name=@"JogcimMegjegyze")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class JogcimMegjegyze : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new JogcimMegjegyze object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        /// <param name="modidat">Initial value of the modidat property.</param>
        /// <param name="megj_azon">Initial value of the megj_azon property.</param>
        /// <param name="modosito">Initial value of the modosito property.</param>
        /// <param name="statusz">Initial value of the statusz property.</param>
        public static JogcimMegjegyze CreateJogcimMegjegyze(global::System.Int16 ev, global::System.String jogcimkod, global::System.DateTime modidat, global::System.Int32 megj_azon, global::System.Int32 modosito, global::System.Int16 statusz)
        {
            // Every field starts at its default: DateTime.MinValue for modidat, 0 for the numbers
            // and null for the strings, so each key guard below compares against these.
            JogcimMegjegyze jogcimMegjegyze = new JogcimMegjegyze();
            jogcimMegjegyze.ev = ev;
            // Because _jogcimkod starts null, a null argument passes the guard as unchanged and is
            // not checked by SetValidValue.
            jogcimMegjegyze.jogcimkod = jogcimkod;
            // If the argument equals DateTime.MinValue, it matches the default and no notification
            // is raised; any other value is stored as passed.
            jogcimMegjegyze.modidat = modidat;
            jogcimMegjegyze.megj_azon = megj_azon;
            jogcimMegjegyze.modosito = modosito;
            // statusz has no guard, so it always reports a change, even for 0.
            jogcimMegjegyze.statusz = statusz;
            return jogcimMegjegyze;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                // Same key guard as the other key members: a tracked entity rejects key changes,
                // so only a differing value reaches ReportPropertyChanging.
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int16 _ev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String jogcimkod
        {
            get
            {
                return _jogcimkod;
            }
            set
            {
                // Ordinal string comparison; a null replacing a non-null code then throws
                // ConstraintException, because isNullable is false.
                if (_jogcimkod != value)
                {
                    ReportPropertyChanging("jogcimkod");
                    _jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                }
            }
        }
        private global::System.String _jogcimkod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime modidat
        {
            get
            {
                return _modidat;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so a Utc value and a
                // Local value with the same ticks count as unchanged here.
                if (_modidat != value)
                {
                    ReportPropertyChanging("modidat");
                    _modidat = StructuralObject.SetValidValue(value, "modidat");
                    ReportPropertyChanged("modidat");
                }
            }
        }
        private global::System.DateTime _modidat;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 megj_azon
        {
            get
            {
                return _megj_azon;
            }
            set
            {
                // The fourth key member; combined with modidat it separates rows that share ev and
                // jogcimkod.
                if (_megj_azon != value)
                {
                    ReportPropertyChanging("megj_azon");
                    _megj_azon = StructuralObject.SetValidValue(value, "megj_azon");
                    ReportPropertyChanged("megj_azon");
                }
            }
        }
        private global::System.Int32 _megj_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 modosito
        {
            get
            {
                return _modosito;
            }
            set
            {
                // Not part of the key, so there is no guard, and assigning the same number still
                // raises both notifications.
                ReportPropertyChanging("modosito");
                _modosito = StructuralObject.SetValidValue(value, "modosito");
                ReportPropertyChanged("modosito");
            }
        }
        private global::System.Int32 _modosito;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 statusz
        {
            get
            {
                return _statusz;
            }
            set
            {
                ReportPropertyChanging("statusz");
                // A required short; any value is accepted, since no range is checked.
                _statusz = StructuralObject.SetValidValue(value, "statusz");
                ReportPropertyChanged("statusz");
            }
        }
        private global::System.Int16 _statusz;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String megjegyzes
        {
            get
            {
                return _megjegyzes;
            }
            set
            {
                ReportPropertyChanging("megjegyzes");
                // Nullable text; null is allowed. This is the only column the factory does not
                // set.
                _megjegyzes = StructuralObject.SetValidValue(value, true, "megjegyzes");
                ReportPropertyChanged("megjegyzes");
            }
        }
        private global::System.String _megjegyzes;

        #endregion

    }

    #endregion

    
}
