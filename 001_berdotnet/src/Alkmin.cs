/*
 * Maps the BerKozosModel entity Alkmin onto an Entity Framework EntityObject keyed by the string
 * alkmin_kod, with alkmin_megnev and alkmin_haszn as optional values. CreateAlkmin sets only the
 * key, so the optional properties stay null until assigned. Each setter reports the change around
 * the store so the change tracker records both the old and the new value.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Alkmin")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Alkmin : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Alkmin object.
        /// </summary>
        /// <param name="alkmin_kod">Initial value of the alkmin_kod property.</param>
        public static Alkmin CreateAlkmin(global::System.String alkmin_kod)
        {
            // Only the key is required at creation; alkmin_megnev and alkmin_haszn are left null
            // on the returned object.
            Alkmin alkmin = new Alkmin();
            alkmin.alkmin_kod = alkmin_kod;
            return alkmin;
        }

        #endregion
        #region Simple Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String alkmin_kod
        {
            get
            {
                return _alkmin_kod;
            }
            set
            {
                // String != compares contents, so assigning an equal string built elsewhere is
                // skipped just like the same instance.
                if (_alkmin_kod != value)
                {
                    ReportPropertyChanging("alkmin_kod");
                    // The false argument marks the key as non-nullable, so SetValidValue rejects a
                    // null by throwing instead of storing it.
                    _alkmin_kod = StructuralObject.SetValidValue(value, false, "alkmin_kod");
                    ReportPropertyChanged("alkmin_kod");
                }
            }
        }
        private global::System.String _alkmin_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alkmin_megnev
        {
            get
            {
                return _alkmin_megnev;
            }
            set
            {
                ReportPropertyChanging("alkmin_megnev");
                // Passing true lets null through, matching IsNullable=true on the mapping
                // attribute.
                _alkmin_megnev = StructuralObject.SetValidValue(value, true, "alkmin_megnev");
                ReportPropertyChanged("alkmin_megnev");
            }
        }
        private global::System.String _alkmin_megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> alkmin_haszn
        {
            get
            {
                return _alkmin_haszn;
            }
            set
            {
                // Reported on every assignment with no equality check, the same as the other
                // optional property.
                ReportPropertyChanging("alkmin_haszn");
                _alkmin_haszn = StructuralObject.SetValidValue(value, "alkmin_haszn");
                ReportPropertyChanged("alkmin_haszn");
            }
        }
        private Nullable<global::System.Int16> _alkmin_haszn;

        #endregion

    }
}
