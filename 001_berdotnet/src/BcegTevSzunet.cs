/*
 * Declares the BcegTevSzunet entity, keyed by the Int32 szunet_azon. It also holds a required
 * DateTime szunet_tol, a nullable DateTime szunet_ig and a nullable string szunet_megj. Every
 * setter calls its partial Changing hook, reports the coming change to the EntityObject base, and
 * validates through StructuralObject.SetValidValue. It then stores the field, reports completion
 * and calls the partial Changed hook. The factory supplies the two non-nullable values.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
    {
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="BcegTevSzunet")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class BcegTevSzunet : EntityObject
        {
        /// <summary>
        /// szunet_tol has no null state, so if the caller passes default(DateTime), that value is
        /// stored as it is. Nothing in this class compares szunet_ig with szunet_tol.
        /// </summary>
        public static BcegTevSzunet CreateBcegTevSzunet(global::System.Int32 szunet_azon, global::System.DateTime szunet_tol)
            {
            BcegTevSzunet bcegTevSzunet=new BcegTevSzunet();
            bcegTevSzunet.szunet_azon=szunet_azon;
            bcegTevSzunet.szunet_tol=szunet_tol;
            return bcegTevSzunet;
            }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 szunet_azon
            {
            get
                {
                return _szunet_azon;
                }
            set
                {
                // Only the key property compares before writing, so assigning its current value
                // leaves the change tracker untouched.
                if (_szunet_azon!=value)
                    {
                    // A partial hook with no implementation in another part of the class is
                    // dropped by the language. These calls therefore cost nothing unless some part
                    // of the class defines them.
                    OnSzunet_azonChanging(value);
                    ReportPropertyChanging("szunet_azon");
                    _szunet_azon=StructuralObject.SetValidValue(value, "szunet_azon");
                    ReportPropertyChanged("szunet_azon");
                    OnSzunet_azonChanged();
                    }
                }
            }
        private global::System.Int32 _szunet_azon;
        partial void OnSzunet_azonChanging(global::System.Int32 value);
        partial void OnSzunet_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime szunet_tol
            {
            get
                {
                return _szunet_tol;
                }
            set
                {
                // There is no guard here, so setting szunet_tol to the value it already holds
                // still notifies the tracker and the listeners.
                OnSzunet_tolChanging(value);
                ReportPropertyChanging("szunet_tol");
                _szunet_tol=StructuralObject.SetValidValue(value, "szunet_tol");
                ReportPropertyChanged("szunet_tol");
                OnSzunet_tolChanged();
                }
            }
        private global::System.DateTime _szunet_tol;
        partial void OnSzunet_tolChanging(global::System.DateTime value);
        partial void OnSzunet_tolChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> szunet_ig
            {
            get
                {
                return _szunet_ig;
                }
            set
                {
                OnSzunet_igChanging(value);
                ReportPropertyChanging("szunet_ig");
                // A null szunet_ig is kept as null and is not replaced with a default date.
                _szunet_ig=StructuralObject.SetValidValue(value, "szunet_ig");
                ReportPropertyChanged("szunet_ig");
                OnSzunet_igChanged();
                }
            }
        private Nullable<global::System.DateTime> _szunet_ig;
        partial void OnSzunet_igChanging(Nullable<global::System.DateTime> value);
        partial void OnSzunet_igChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szunet_megj
            {
            get
                {
                return _szunet_megj;
                }
            set
                {
                OnSzunet_megjChanging(value);
                ReportPropertyChanging("szunet_megj");
                // true marks the string as nullable, so null passes. With false, as used for the
                // required strings in this model, null would throw a ConstraintException.
                _szunet_megj=StructuralObject.SetValidValue(value, true, "szunet_megj");
                ReportPropertyChanged("szunet_megj");
                OnSzunet_megjChanged();
                }
            }
        private global::System.String _szunet_megj;
        partial void OnSzunet_megjChanging(global::System.String value);
        partial void OnSzunet_megjChanged();
        }
    }
