/*
 * Declares the Bcegadoz entity for the ObjectContext-based Entity Framework, keyed by the Int32
 * adoz_azon. It carries two required Int16 values, adoz_tipus and adoz_betegKATA, plus a nullable
 * DateTime adoz_tol. Each setter brackets the field update with ReportPropertyChanging and
 * ReportPropertyChanged, with a partial hook before and after. CreateBcegadoz fills the three
 * non-nullable columns.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
    {
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Bcegadoz")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Bcegadoz : EntityObject
        {
        /// <summary>
        /// The Int16 parameters limit both columns to the range -32768 through 32767. A caller
        /// holding an int must cast it, and an unchecked cast of 40000 wraps to -25536.
        /// </summary>
        public static Bcegadoz CreateBcegadoz(global::System.Int32 adoz_azon, global::System.Int16 adoz_tipus, global::System.Int16 adoz_betegKATA)
            {
            Bcegadoz bcegadoz=new Bcegadoz();
            bcegadoz.adoz_azon=adoz_azon;
            bcegadoz.adoz_tipus=adoz_tipus;
            bcegadoz.adoz_betegKATA=adoz_betegKATA;
            return bcegadoz;
            }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 adoz_azon
            {
            get
                {
                return _adoz_azon;
                }
            set
                {
                // The guard skips notification when the key is unchanged, for example when 12 is
                // assigned to an entity already keyed 12.
                if (_adoz_azon!=value)
                    {
                    OnAdoz_azonChanging(value);
                    // ReportPropertyChanging comes before the field write, so the base class can
                    // capture the value still held in _adoz_azon before it is overwritten.
                    ReportPropertyChanging("adoz_azon");
                    _adoz_azon=StructuralObject.SetValidValue(value, "adoz_azon");
                    ReportPropertyChanged("adoz_azon");
                    OnAdoz_azonChanged();
                    }
                }
            }
        private global::System.Int32 _adoz_azon;
        partial void OnAdoz_azonChanging(global::System.Int32 value);
        partial void OnAdoz_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 adoz_tipus
            {
            get
                {
                return _adoz_tipus;
                }
            set
                {
                // adoz_tipus is required but is not a key, so there is no equality check, and
                // identical assignments still raise notifications.
                OnAdoz_tipusChanging(value);
                ReportPropertyChanging("adoz_tipus");
                _adoz_tipus=StructuralObject.SetValidValue(value, "adoz_tipus");
                ReportPropertyChanged("adoz_tipus");
                OnAdoz_tipusChanged();
                }
            }
        private global::System.Int16 _adoz_tipus;
        partial void OnAdoz_tipusChanging(global::System.Int16 value);
        partial void OnAdoz_tipusChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> adoz_tol
            {
            get
                {
                return _adoz_tol;
                }
            set
                {
                OnAdoz_tolChanging(value);
                ReportPropertyChanging("adoz_tol");
                // Null passes through, which leaves adoz_tol unset.
                _adoz_tol=StructuralObject.SetValidValue(value, "adoz_tol");
                ReportPropertyChanged("adoz_tol");
                OnAdoz_tolChanged();
                }
            }
        private Nullable<global::System.DateTime> _adoz_tol;
        partial void OnAdoz_tolChanging(Nullable<global::System.DateTime> value);
        partial void OnAdoz_tolChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 adoz_betegKATA
            {
            get
                {
                return _adoz_betegKATA;
                }
            set
                {
                // adoz_betegKATA is non-nullable, so unlike adoz_tol it cannot be cleared. The
                // nearest to empty is 0, which is the value a fresh instance holds before the
                // factory assigns it.
                OnAdoz_betegKATAChanging(value);
                ReportPropertyChanging("adoz_betegKATA");
                _adoz_betegKATA=StructuralObject.SetValidValue(value, "adoz_betegKATA");
                ReportPropertyChanged("adoz_betegKATA");
                OnAdoz_betegKATAChanged();
                }
            }
        private global::System.Int16 _adoz_betegKATA;
        partial void OnAdoz_betegKATAChanging(global::System.Int16 value);
        partial void OnAdoz_betegKATAChanged();
        }
    }
