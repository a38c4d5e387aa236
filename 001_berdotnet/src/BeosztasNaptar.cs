/*
 * Declares the BeosztasNaptar entity, whose composite key is beosztas_azon together with the
 * DateTime datum. It also has a required Int16 naptipus and a nullable Decimal ora. Setters follow
 * the EntityObject pattern: partial hook, ReportPropertyChanging, SetValidValue, field write,
 * ReportPropertyChanged, partial hook. The factory fills every non-nullable column.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
    {
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="BeosztasNaptar")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class BeosztasNaptar : EntityObject
        {
        /// <summary>
        /// The key uses the whole DateTime value. A datum of 08:00 and one of 00:00 on the same day
        /// therefore make different keys unless the caller removes the time part.
        /// </summary>
        public static BeosztasNaptar CreateBeosztasNaptar(global::System.Int32 beosztas_azon, global::System.DateTime datum, global::System.Int16 naptipus)
            {
            BeosztasNaptar beosztasNaptar=new BeosztasNaptar();
            beosztasNaptar.beosztas_azon=beosztas_azon;
            beosztasNaptar.datum=datum;
            beosztasNaptar.naptipus=naptipus;
            return beosztasNaptar;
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
                // Equal key parts skip every notification, which keeps the tracker untouched when
                // code rewrites an unchanged key.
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
                // DateTime comparison looks only at ticks and ignores Kind. Replacing a Local
                // value with a Utc value of the same ticks therefore reports no change and keeps
                // the old Kind.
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 naptipus
            {
            get
                {
                return _naptipus;
                }
            set
                {
                // naptipus is not a key, so there is no guard, and identical writes still notify.
                OnnaptipusChanging(value);
                ReportPropertyChanging("naptipus");
                // Any Int16 is accepted, from -32768 to 32767.
                _naptipus=StructuralObject.SetValidValue(value, "naptipus");
                ReportPropertyChanged("naptipus");
                OnnaptipusChanged();
                }
            }
        private global::System.Int16 _naptipus;
        partial void OnnaptipusChanging(global::System.Int16 value);
        partial void OnnaptipusChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> ora
            {
            get
                {
                return _ora;
                }
            set
                {
                OnoraChanging(value);
                ReportPropertyChanging("ora");
                // A null ora is stored as null, which is distinct from 0.
                _ora=StructuralObject.SetValidValue(value, "ora");
                ReportPropertyChanged("ora");
                OnoraChanged();
                }
            }
        private Nullable<global::System.Decimal> _ora;
        partial void OnoraChanging(Nullable<global::System.Decimal> value);
        partial void OnoraChanged();
        }
    }
