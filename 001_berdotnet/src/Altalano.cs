/*
 * Maps the BerKozosModel entity Altalano onto an Entity Framework EntityObject keyed by the Int32
 * alt_azon, with the optional strings alt_tovabbi, alt_egyeb and alt_smtp. CreateAltalano sets
 * just the key, so the three strings start null. Each setter wraps the store in
 * ReportPropertyChanging and ReportPropertyChanged so the change tracker records old and new
 * values. Only the key setter leaves out these reports for an unchanged value.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Altalano")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Altalano : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Altalano object.
        /// </summary>
        /// <param name="alt_azon">Initial value of the alt_azon property.</param>
        public static Altalano CreateAltalano(global::System.Int32 alt_azon)
        {
            // The new object's alt_azon is 0, so CreateAltalano(0) raises no notifications at all,
            // while CreateAltalano(7) raises both for alt_azon.
            Altalano altalano = new Altalano();
            altalano.alt_azon = alt_azon;
            return altalano;
        }

        #endregion
        #region Simple Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 alt_azon
        {
            get
            {
                return _alt_azon;
            }
            set
            {
                // Without this guard, a write of the same value to the key would still be reported
                // as changing.
                if (_alt_azon != value)
                {
                    ReportPropertyChanging("alt_azon");
                    // An Int32 has no invalid values for SetValidValue, so the value is stored as
                    // passed.
                    _alt_azon = StructuralObject.SetValidValue(value, "alt_azon");
                    ReportPropertyChanged("alt_azon");
                }
            }
        }
        private global::System.Int32 _alt_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alt_tovabbi
        {
            get
            {
                return _alt_tovabbi;
            }
            set
            {
                // No equality check here: every assignment, including null over null, raises both
                // notifications.
                ReportPropertyChanging("alt_tovabbi");
                _alt_tovabbi = StructuralObject.SetValidValue(value, true, "alt_tovabbi");
                ReportPropertyChanged("alt_tovabbi");
            }
        }
        private global::System.String _alt_tovabbi;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alt_egyeb
        {
            get
            {
                return _alt_egyeb;
            }
            set
            {
                ReportPropertyChanging("alt_egyeb");
                _alt_egyeb = StructuralObject.SetValidValue(value, true, "alt_egyeb");
                ReportPropertyChanged("alt_egyeb");
            }
        }
        private global::System.String _alt_egyeb;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alt_smtp
        {
            get
            {
                return _alt_smtp;
            }
            set
            {
                ReportPropertyChanging("alt_smtp");
                // Passing true lets null through, the same rule used for alt_tovabbi and
                // alt_egyeb.
                _alt_smtp = StructuralObject.SetValidValue(value, true, "alt_smtp");
                ReportPropertyChanged("alt_smtp");
            }
        }
        /// <summary>
        /// Holds null until assigned, since CreateAltalano does not set it.
        /// </summary>
        private global::System.String _alt_smtp;

        #endregion

    }
}
