using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace berdotnet
{
    #region Egyedek
    
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Besber")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Besber : EntityObject
    {
        #region Factory metódus
    
        /// <summary>
        /// A(z) Besber egyedtípus létrehozásához használható Factory metódus.
        /// </summary>
        /// <param name="dolg_alk_id">A(z) dolg_alk_id tulajdonság kezdeti értéke.</param>
        /// <param name="kezd_dat">A(z) kezd_dat tulajdonság kezdeti értéke.</param>
        /// <param name="tipus">A(z) tipus tulajdonság kezdeti értéke.</param>
        public static Besber CreateBesber(global::System.Int32 dolg_alk_id, global::System.DateTime kezd_dat, global::System.Int16 tipus)
        {
            Besber besber = new Besber();
            besber.dolg_alk_id = dolg_alk_id;
            besber.kezd_dat = kezd_dat;
            besber.tipus = tipus;
            return besber;
        }

        #endregion
        #region Egyszerű tulajdonságok
    
        /// <summary>
        /// Nincs dokumentáció a dolg_alk_id tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                if (_dolg_alk_id != value)
                {
                    OndolgAlkIdChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    OndolgAlkIdChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        partial void OndolgAlkIdChanging(global::System.Int32 value);
        partial void OndolgAlkIdChanged();
    
        /// <summary>
        /// Nincs dokumentáció a kezd_dat tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime kezd_dat
        {
            get
            {
                return _kezd_dat;
            }
            set
            {
                if (_kezd_dat != value)
                {
                    OnkezdDatChanging(value);
                    ReportPropertyChanging("kezd_dat");
                    _kezd_dat = StructuralObject.SetValidValue(value, "kezd_dat");
                    ReportPropertyChanged("kezd_dat");
                    OnkezdDatChanged();
                }
            }
        }
        private global::System.DateTime _kezd_dat;
        partial void OnkezdDatChanging(global::System.DateTime value);
        partial void OnkezdDatChanged();
    
        /// <summary>
        /// Nincs dokumentáció a tipus tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 tipus
        {
            get
            {
                return _tipus;
            }
            set
            {
                OntipusChanging(value);
                ReportPropertyChanging("tipus");
                _tipus = StructuralObject.SetValidValue(value, "tipus");
                ReportPropertyChanged("tipus");
                OntipusChanged();
            }
        }
        private global::System.Int16 _tipus;
        partial void OntipusChanging(global::System.Int16 value);
        partial void OntipusChanged();
    
        /// <summary>
        /// Nincs dokumentáció a ber tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> ber
        {
            get
            {
                return _ber;
            }
            set
            {
                OnberChanging(value);
                ReportPropertyChanging("ber");
                _ber = StructuralObject.SetValidValue(value, "ber");
                ReportPropertyChanged("ber");
                OnberChanged();
            }
        }
        private Nullable<global::System.Decimal> _ber;
        partial void OnberChanging(Nullable<global::System.Decimal> value);
        partial void OnberChanged();
    
        /// <summary>
        /// Nincs dokumentáció a devrovnev tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String devrovnev
        {
            get
            {
                return _devrovnev;
            }
            set
            {
                OndevrovnevChanging(value);
                ReportPropertyChanging("devrovnev");
                _devrovnev = StructuralObject.SetValidValue(value, true, "devrovnev");
                ReportPropertyChanged("devrovnev");
                OndevrovnevChanged();
            }
        }
        private global::System.String _devrovnev;
        partial void OndevrovnevChanging(global::System.String value);
        partial void OndevrovnevChanged();

        #endregion
    
    
    }

    #endregion
    
}
