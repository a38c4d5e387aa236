/*
 * Declares the BeosztasPotlek entity with a three-part key: beosztas_azon, the DateTime datum and
 * the string jogcimkod. It also has a required Decimal potlek_ora. Several instances can share a
 * beosztas_azon and datum as long as their jogcimkod differs. Each setter wraps the field write in
 * ReportPropertyChanging and ReportPropertyChanged with partial hooks, and the factory sets all
 * four non-nullable properties.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
    {
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="BeosztasPotlek")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class BeosztasPotlek : EntityObject
        {
        /// <summary>
        /// All four arguments are required, and a null jogcimkod makes the setter throw a
        /// ConstraintException before the instance is returned.
        /// </summary>
        public static BeosztasPotlek CreateBeosztasPotlek(global::System.Int32 beosztas_azon, global::System.DateTime datum, global::System.String jogcimkod, global::System.Decimal potlek_ora)
            {
            BeosztasPotlek beosztasPotlek=new BeosztasPotlek();
            beosztasPotlek.beosztas_azon=beosztas_azon;
            beosztasPotlek.datum=datum;
            beosztasPotlek.jogcimkod=jogcimkod;
            beosztasPotlek.potlek_ora=potlek_ora;
            return beosztasPotlek;
            }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 beosztas_azon
            {
            get
                {
                return _beosztas_azon;
                }
            set
                {
                // Key parts are guarded, so an unchanged value produces no notification.
                if (_beosztas_azon!=value)
                    {
                    Onbeosztas_azonChanging(value);
                    ReportPropertyChanging("beosztas_azon");
                    _beosztas_azon=StructuralObject.SetValidValue(value, "beosztas_azon");
                    ReportPropertyChanged("beosztas_azon");
                    Onbeosztas_azonChanged();
                    }
                }
            }
        private global::System.Int32 _beosztas_azon;
        partial void Onbeosztas_azonChanging(global::System.Int32 value);
        partial void Onbeosztas_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime datum
            {
            get
                {
                return _datum;
                }
            set
                {
                // This uses the ordinary DateTime comparison by ticks, so a change of Kind alone
                // is not reported.
                if (_datum!=value)
                    {
                    OndatumChanging(value);
                    ReportPropertyChanging("datum");
                    _datum=StructuralObject.SetValidValue(value, "datum");
                    ReportPropertyChanged("datum");
                    OndatumChanged();
                    }
                }
            }
        private global::System.DateTime _datum;
        partial void OndatumChanging(global::System.DateTime value);
        partial void OndatumChanged();
    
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
                // String inequality here is ordinal and case-sensitive. Changing the code from one
                // letter case to another therefore counts as a change and runs the full sequence.
                if (_jogcimkod!=value)
                    {
                    OnjogcimkodChanging(value);
                    ReportPropertyChanging("jogcimkod");
                    // Null gets past the guard above and is rejected only here. Setting null
                    // therefore throws after OnjogcimkodChanging and ReportPropertyChanging have
                    // already run, and ReportPropertyChanged is never reached.
                    _jogcimkod=StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                    OnjogcimkodChanged();
                    }
                }
            }
        private global::System.String _jogcimkod;
        partial void OnjogcimkodChanging(global::System.String value);
        partial void OnjogcimkodChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal potlek_ora
            {
            get
                {
                return _potlek_ora;
                }
            set
                {
                // There is no guard here, so the same amount written twice still raises both
                // notifications.
                OnpotlekoraChanging(value);
                ReportPropertyChanging("potlek_ora");
                // Decimal has no null state and SetValidValue applies no range, so 0 and negative
                // values are stored as given.
                _potlek_ora=StructuralObject.SetValidValue(value, "potlek_ora");
                ReportPropertyChanged("potlek_ora");
                OnpotlekoraChanged();
                }
            }
        private global::System.Decimal _potlek_ora;
        partial void OnpotlekoraChanging(global::System.Decimal value);
        partial void OnpotlekoraChanged();
        }
    }
