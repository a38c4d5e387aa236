/*
 * Defines the Entity Framework entity for Doktip in BerKozosModel. It is keyed by the int
 * doktip_azon and holds a nullable string and a nullable short. The key setter reports only real
 * changes. The other two setters report every write and store the value after
 * ReportPropertyChanging and before ReportPropertyChanged. CreateDoktip returns an instance with
 * only the key set.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Doktip")]
    public partial class Doktip : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Doktip object.
        /// </summary>
        /// <param name="doktip_azon">Initial value of the doktip_azon property.</param>
        public static Doktip CreateDoktip(global::System.Int32 doktip_azon)
        {
            // doktip_megnev and doktip_haszn keep their null defaults because the factory does not
            // take them.
            Doktip doktip = new Doktip();
            // CreateDoktip(0) leaves all fields at their defaults and raises no notification,
            // since 0 equals the initial _doktip_azon.
            doktip.doktip_azon = doktip_azon;
            return doktip;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 doktip_azon
        {
            get
            {
                return _doktip_azon;
            }
            set
            {
                // Without this guard, each rewrite of the same key would reach the tracker as a
                // change.
                if (_doktip_azon != value)
                {
                    Ondoktip_azonChanging(value);
                    // Changing is reported before the field is written, and Changed after, so
                    // listeners observe the old value first and the new one second.
                    ReportPropertyChanging("doktip_azon");
                    _doktip_azon = StructuralObject.SetValidValue(value, "doktip_azon");
                    ReportPropertyChanged("doktip_azon");
                    Ondoktip_azonChanged();
                }
            }
        }
        private global::System.Int32 _doktip_azon;
        partial void Ondoktip_azonChanging(global::System.Int32 value);
        partial void Ondoktip_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String doktip_megnev
        {
            get
            {
                return _doktip_megnev;
            }
            set
            {
                // No equality check: assigning the same text again still calls both hooks and both
                // reports.
                Ondoktip_megnevChanging(value);
                ReportPropertyChanging("doktip_megnev");
                // true allows null, so the name can be cleared.
                _doktip_megnev = StructuralObject.SetValidValue(value, true, "doktip_megnev");
                ReportPropertyChanged("doktip_megnev");
                Ondoktip_megnevChanged();
            }
        }
        private global::System.String _doktip_megnev;
        partial void Ondoktip_megnevChanging(global::System.String value);
        partial void Ondoktip_megnevChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> doktip_haszn
        {
            get
            {
                return _doktip_haszn;
            }
            set
            {
                Ondoktip_hasznChanging(value);
                ReportPropertyChanging("doktip_haszn");
                // Any short or null is stored unchanged; this setter has no range check.
                _doktip_haszn = StructuralObject.SetValidValue(value, "doktip_haszn");
                ReportPropertyChanged("doktip_haszn");
                Ondoktip_hasznChanged();
            }
        }
        private Nullable<global::System.Int16> _doktip_haszn;
        partial void Ondoktip_hasznChanging(Nullable<global::System.Int16> value);
        partial void Ondoktip_hasznChanged();

        #endregion

    
    }
}
