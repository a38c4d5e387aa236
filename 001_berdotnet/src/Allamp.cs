/*
 * Maps the BerKozosModel entity Allamp onto an Entity Framework EntityObject keyed by the string
 * allamkod. Alongside the key it holds the optional strings allamkod2, allamkod_oep, allamnev and
 * allamnev_szov and the optional Int16 apeh_oep. CreateAllamp sets only the key, so the other five
 * properties start null. Each setter reports the change to the change tracker before and after
 * storing, and only the key setter skips the reports when the value is unchanged.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Allamp")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Allamp : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Allamp object.
        /// </summary>
        /// <param name="allamkod">Initial value of the allamkod property.</param>
        public static Allamp CreateAllamp(global::System.String allamkod)
        {
            // Setting the key through the property, not the field, sends a non-null value through
            // the same change reporting and validation as later edits.
            Allamp allamp = new Allamp();
            allamp.allamkod = allamkod;
            // The five optional properties stay null on the returned object.
            return allamp;
        }

        #endregion
        #region Simple Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String allamkod
        {
            get
            {
                return _allamkod;
            }
            set
            {
                // Comparison is by string content and is case-sensitive, so "A" over "A" is
                // skipped while "a" over "A" counts as a change.
                if (_allamkod != value)
                {
                    ReportPropertyChanging("allamkod");
                    // The false argument tells SetValidValue the key cannot be null, so a null
                    // here throws after ReportPropertyChanging has already been raised.
                    _allamkod = StructuralObject.SetValidValue(value, false, "allamkod");
                    ReportPropertyChanged("allamkod");
                }
            }
        }
        private global::System.String _allamkod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String allamkod2
        {
            get
            {
                return _allamkod2;
            }
            set
            {
                // The four optional string setters pass true, so null is stored as is; they have
                // no equality guard and report every assignment.
                ReportPropertyChanging("allamkod2");
                _allamkod2 = StructuralObject.SetValidValue(value, true, "allamkod2");
                ReportPropertyChanged("allamkod2");
            }
        }
        private global::System.String _allamkod2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String allamkod_oep
        {
            get
            {
                return _allamkod_oep;
            }
            set
            {
                ReportPropertyChanging("allamkod_oep");
                _allamkod_oep = StructuralObject.SetValidValue(value, true, "allamkod_oep");
                ReportPropertyChanged("allamkod_oep");
            }
        }
        private global::System.String _allamkod_oep;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String allamnev
        {
            get
            {
                return _allamnev;
            }
            set
            {
                ReportPropertyChanging("allamnev");
                _allamnev = StructuralObject.SetValidValue(value, true, "allamnev");
                ReportPropertyChanged("allamnev");
            }
        }
        private global::System.String _allamnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String allamnev_szov
        {
            get
            {
                return _allamnev_szov;
            }
            set
            {
                ReportPropertyChanging("allamnev_szov");
                _allamnev_szov = StructuralObject.SetValidValue(value, true, "allamnev_szov");
                ReportPropertyChanged("allamnev_szov");
            }
        }
        private global::System.String _allamnev_szov;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> apeh_oep
        {
            get
            {
                return _apeh_oep;
            }
            set
            {
                // Nullable Int16: SetValidValue returns it unchanged, so null and any short value
                // are accepted.
                ReportPropertyChanging("apeh_oep");
                _apeh_oep = StructuralObject.SetValidValue(value, "apeh_oep");
                ReportPropertyChanged("apeh_oep");
            }
        }
        private Nullable<global::System.Int16> _apeh_oep;

        #endregion

    }
}
