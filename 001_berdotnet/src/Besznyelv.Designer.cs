using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace berdotnet
{
    #region Entitások
    
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Besznyelv")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Besznyelv : EntityObject
    {
        #region Factory metódus
    
        /// <summary>
        /// A(z) Besznyelv egyedtípus létrehozásához használható Factory metódus.
        /// </summary>
        /// <param name="dolg_kod">A(z) dolg_kod tulajdonság kezdeti értéke.</param>
        /// <param name="nyelv_azon">A(z) nyelv_azon tulajdonság kezdeti értéke.</param>
        public static Besznyelv CreateBesznyelv(global::System.Int32 dolg_kod, global::System.Int32 nyelv_azon)
        {
            Besznyelv besznyelv = new Besznyelv();
            besznyelv.dolg_kod = dolg_kod;
            besznyelv.nyelv_azon = nyelv_azon;
            return besznyelv;
        }

        #endregion
        #region Egyszerű tulajdonságok
    
        /// <summary>
        /// Nincs dokumentáció a dolg_kod tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 dolg_kod
        {
            get
            {
                return _dolg_kod;
            }
            set
            {
                if (_dolg_kod != value)
                {
                    OndolgKodChanging(value);
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgKodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void OndolgKodChanging(global::System.Int32 value);
        partial void OndolgKodChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyelv_azon tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 nyelv_azon
        {
            get
            {
                return _nyelv_azon;
            }
            set
            {
                if (_nyelv_azon != value)
                {
                    OnnyelvAzonChanging(value);
                    ReportPropertyChanging("nyelv_azon");
                    _nyelv_azon = StructuralObject.SetValidValue(value, "nyelv_azon");
                    ReportPropertyChanged("nyelv_azon");
                    OnnyelvAzonChanged();
                }
            }
        }
        private global::System.Int32 _nyelv_azon;
        partial void OnnyelvAzonChanging(global::System.Int32 value);
        partial void OnnyelvAzonChanged();
    
        /// <summary>
        /// Nincs dokumentáció a bny_helye tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String bny_helye
        {
            get
            {
                return _bny_helye;
            }
            set
            {
                OnbnyHelyeChanging(value);
                ReportPropertyChanging("bny_helye");
                _bny_helye = StructuralObject.SetValidValue(value, true, "bny_helye");
                ReportPropertyChanged("bny_helye");
                OnbnyHelyeChanged();
            }
        }
        private global::System.String _bny_helye;
        partial void OnbnyHelyeChanging(global::System.String value);
        partial void OnbnyHelyeChanged();
    
        /// <summary>
        /// Nincs dokumentáció a bny_datum tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> bny_datum
        {
            get
            {
                return _bny_datum;
            }
            set
            {
                OnbnyDatumChanging(value);
                ReportPropertyChanging("bny_datum");
                _bny_datum = StructuralObject.SetValidValue(value, "bny_datum");
                ReportPropertyChanged("bny_datum");
                OnbnyDatumChanged();
            }
        }
        private Nullable<global::System.DateTime> _bny_datum;
        partial void OnbnyDatumChanging(Nullable<global::System.DateTime> value);
        partial void OnbnyDatumChanged();
    
        /// <summary>
        /// Nincs dokumentáció a bny_foka tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> bny_foka
        {
            get
            {
                return _bny_foka;
            }
            set
            {
                OnbnyFokaChanging(value);
                ReportPropertyChanging("bny_foka");
                _bny_foka = StructuralObject.SetValidValue(value, "bny_foka");
                ReportPropertyChanged("bny_foka");
                OnbnyFokaChanged();
            }
        }
        private Nullable<global::System.Int16> _bny_foka;
        partial void OnbnyFokaChanging(Nullable<global::System.Int16> value);
        partial void OnbnyFokaChanged();
    
        /// <summary>
        /// Nincs dokumentáció a bny_tipus tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String bny_tipus
        {
            get
            {
                return _bny_tipus;
            }
            set
            {
                OnbnyTipusChanging(value);
                ReportPropertyChanging("bny_tipus");
                _bny_tipus = StructuralObject.SetValidValue(value, true, "bny_tipus");
                ReportPropertyChanged("bny_tipus");
                OnbnyTipusChanged();
            }
        }
        private global::System.String _bny_tipus;
        partial void OnbnyTipusChanging(global::System.String value);
        partial void OnbnyTipusChanged();
    
        /// <summary>
        /// Nincs dokumentáció a bny_szakirany tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String bny_szakirany
        {
            get
            {
                return _bny_szakirany;
            }
            set
            {
                OnbnySzakiranyChanging(value);
                ReportPropertyChanging("bny_szakirany");
                _bny_szakirany = StructuralObject.SetValidValue(value, true, "bny_szakirany");
                ReportPropertyChanged("bny_szakirany");
                OnbnySzakiranyChanged();
            }
        }
        private global::System.String _bny_szakirany;
        partial void OnbnySzakiranyChanging(global::System.String value);
        partial void OnbnySzakiranyChanged();

        #endregion
    
    
    }

    #endregion
    
}
