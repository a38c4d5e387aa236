using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Hozott")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Hozott : EntityObject
    {
        /// <summary>
        /// Create a new Hozott object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="hozjog_kod">Initial value of the hozjog_kod property.</param>
        public static Hozott CreateHozott(global::System.Int32 dolg_alk_id, global::System.String hozjog_kod)
        {
            Hozott hozott = new Hozott();
            hozott.dolg_alk_id = dolg_alk_id;
            hozott.hozjog_kod = hozjog_kod;
            return hozott;
        }
        public Hozott()
        {
        }
        /// <summary>
        /// No Metadata Documentation available.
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
                    OndolgAll_idChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    OndolgAll_idChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        partial void OndolgAll_idChanging(global::System.Int32 value);
        partial void OndolgAll_idChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String hozjog_kod
        {
            get
            {
                return _hozjog_kod;
            }
            set
            {
                if (_hozjog_kod != value)
                {
                    OnhozjogkodChanging(value);
                    ReportPropertyChanging("hozjog_kod");
                    _hozjog_kod = StructuralObject.SetValidValue(value, false, "hozjog_kod");
                    ReportPropertyChanged("hozjog_kod");
                    OnhozjogkodChanged();
                }
            }
        }
        private global::System.String _hozjog_kod;
        partial void OnhozjogkodChanging(global::System.String value);
        partial void OnhozjogkodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> hozott_ertek
        {
            get
            {
                return _hozott_ertek;
            }
            set
            {
                OnhozottertekChanging(value);
                ReportPropertyChanging("hozott_ertek");
                _hozott_ertek = StructuralObject.SetValidValue(value, "hozott_ertek");
                ReportPropertyChanged("hozott_ertek");
                OnhozottertekChanged();
            }
        }
        private Nullable<global::System.Decimal> _hozott_ertek;
        partial void OnhozottertekChanging(Nullable<global::System.Decimal> value);
        partial void OnhozottertekChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> hozott_torthavi_ertek
        {
            get
            {
                return _hozott_torthavi_ertek;
            }
            set
            {
                OnhozotttorthavierettekChanging(value);
                ReportPropertyChanging("hozott_torthavi_ertek");
                _hozott_torthavi_ertek = StructuralObject.SetValidValue(value, "hozott_torthavi_ertek");
                ReportPropertyChanged("hozott_torthavi_ertek");
                OnhozotttorthavierettekChanged();
            }
        }
        private Nullable<global::System.Decimal> _hozott_torthavi_ertek;
        partial void OnhozotttorthavierettekChanging(Nullable<global::System.Decimal> value);
        partial void OnhozotttorthavierettekChanged();
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Hozzat")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Hozzat : EntityObject
    {
        /// <summary>
        /// Create a new Hozzat object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="hozzat_azon">Initial value of the hozzat_azon property.</param>
        /// <param name="hozzat_vezeteknev">Initial value of the hozzat_vezeteknev property.</param>
        /// <param name="hozzat_utonev1">Initial value of the hozzat_utonev1 property.</param>
        public static Hozzat CreateHozzat(global::System.Int32 dolg_kod, global::System.Int32 hozzat_azon, global::System.String hozzat_vezeteknev, global::System.String hozzat_utonev1)
        {
            Hozzat hozzat = new Hozzat();
            hozzat.dolg_kod = dolg_kod;
            hozzat.hozzat_azon = hozzat_azon;
            hozzat.hozzat_vezeteknev = hozzat_vezeteknev;
            hozzat.hozzat_utonev1 = hozzat_utonev1;
            return hozzat;
        }
        public Hozzat()
        {
        }
        /// <summary>
        /// No Metadata Documentation available.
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
                    OndolgkodChanging(value);
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgkodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void OndolgkodChanging(global::System.Int32 value);
        partial void OndolgkodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 hozzat_azon
        {
            get
            {
                return _hozzat_azon;
            }
            set
            {
                if (_hozzat_azon != value)
                {
                    OnhozzatazonChanging(value);
                    ReportPropertyChanging("hozzat_azon");
                    _hozzat_azon = StructuralObject.SetValidValue(value, "hozzat_azon");
                    ReportPropertyChanged("hozzat_azon");
                    OnhozzatazonChanged();
                }
            }
        }
        private global::System.Int32 _hozzat_azon;
        partial void OnhozzatazonChanging(global::System.Int32 value);
        partial void OnhozzatazonChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_titulus
        {
            get
            {
                return _hozzat_titulus;
            }
            set
            {
                OnhozzattitulusChanging(value);
                ReportPropertyChanging("hozzat_titulus");
                _hozzat_titulus = StructuralObject.SetValidValue(value, true, "hozzat_titulus");
                ReportPropertyChanged("hozzat_titulus");
                OnhozzattitulusChanged();
            }
        }
        private global::System.String _hozzat_titulus;
        partial void OnhozzattitulusChanging(global::System.String value);
        partial void OnhozzattitulusChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String hozzat_vezeteknev
        {
            get
            {
                return _hozzat_vezeteknev;
            }
            set
            {
                OnhozzatvezeteknevChanging(value);
                ReportPropertyChanging("hozzat_vezeteknev");
                _hozzat_vezeteknev = StructuralObject.SetValidValue(value, false, "hozzat_vezeteknev");
                ReportPropertyChanged("hozzat_vezeteknev");
                OnhozzatvezeteknevChanged();
            }
        }
        private global::System.String _hozzat_vezeteknev;
        partial void OnhozzatvezeteknevChanging(global::System.String value);
        partial void OnhozzatvezeteknevChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String hozzat_utonev1
        {
            get
            {
                return _hozzat_utonev1;
            }
            set
            {
                Onhozzatutonev1Changing(value);
                ReportPropertyChanging("hozzat_utonev1");
                _hozzat_utonev1 = StructuralObject.SetValidValue(value, false, "hozzat_utonev1");
                ReportPropertyChanged("hozzat_utonev1");
                Onhozzatutonev1Changed();
            }
        }
        private global::System.String _hozzat_utonev1;
        partial void Onhozzatutonev1Changing(global::System.String value);
        partial void Onhozzatutonev1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_utonev2
        {
            get
            {
                return _hozzat_utonev2;
            }
            set
            {
                Onhozzatutonev2Changing(value);
                ReportPropertyChanging("hozzat_utonev2");
                _hozzat_utonev2 = StructuralObject.SetValidValue(value, true, "hozzat_utonev2");
                ReportPropertyChanged("hozzat_utonev2");
                Onhozzatutonev2Changed();
            }
        }
        private global::System.String _hozzat_utonev2;
        partial void Onhozzatutonev2Changing(global::System.String value);
        partial void Onhozzatutonev2Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_atitulus
        {
            get
            {
                return _hozzat_atitulus;
            }
            set
            {
                Onhozzatatitulus1Changing(value);
                ReportPropertyChanging("hozzat_atitulus");
                _hozzat_atitulus = StructuralObject.SetValidValue(value, true, "hozzat_atitulus");
                ReportPropertyChanged("hozzat_atitulus");
                Onhozzatatitulus1Changed();
            }
        }
        private global::System.String _hozzat_atitulus;
        partial void Onhozzatatitulus1Changing(global::System.String value);
        partial void Onhozzatatitulus1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_avezeteknev
        {
            get
            {
                return _hozzat_avezeteknev;
            }
            set
            {
                Onhozzatavezeteknev1Changing(value);
                ReportPropertyChanging("hozzat_avezeteknev");
                _hozzat_avezeteknev = StructuralObject.SetValidValue(value, true, "hozzat_avezeteknev");
                ReportPropertyChanged("hozzat_avezeteknev");
                Onhozzatavezeteknev1Changed();
            }
        }
        private global::System.String _hozzat_avezeteknev;
        partial void Onhozzatavezeteknev1Changing(global::System.String value);
        partial void Onhozzatavezeteknev1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_autonev1
        {
            get
            {
                return _hozzat_autonev1;
            }
            set
            {
                Onhozzatautonev11Changing(value);
                ReportPropertyChanging("hozzat_autonev1");
                _hozzat_autonev1 = StructuralObject.SetValidValue(value, true, "hozzat_autonev1");
                ReportPropertyChanged("hozzat_autonev1");
                Onhozzatautonev11Changed();
            }
        }
        private global::System.String _hozzat_autonev1;
        partial void Onhozzatautonev11Changing(global::System.String value);
        partial void Onhozzatautonev11Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_autonev2
        {
            get
            {
                return _hozzat_autonev2;
            }
            set
            {
                Onhozzatautonev2Changing(value);
                ReportPropertyChanging("hozzat_autonev2");
                _hozzat_autonev2 = StructuralObject.SetValidValue(value, true, "hozzat_autonev2");
                ReportPropertyChanged("hozzat_autonev2");
                Onhozzatautonev2Changed();
            }
        }
        private global::System.String _hozzat_autonev2;
        partial void Onhozzatautonev2Changing(global::System.String value);
        partial void Onhozzatautonev2Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_cim
        {
            get
            {
                return _hozzat_cim;
            }
            set
            {
                OnhozzatcimChanging(value);
                ReportPropertyChanging("hozzat_cim");
                _hozzat_cim = StructuralObject.SetValidValue(value, true, "hozzat_cim");
                ReportPropertyChanged("hozzat_cim");
                OnhozzatcimChanged();
            }
        }
        private global::System.String _hozzat_cim;
        partial void OnhozzatcimChanging(global::System.String value);
        partial void OnhozzatcimChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_ideiglenes
        {
            get
            {
                return _hozzat_ideiglenes;
            }
            set
            {
                Onhozzatideiglenes1Changing(value);
                ReportPropertyChanging("hozzat_ideiglenes");
                _hozzat_ideiglenes = StructuralObject.SetValidValue(value, true, "hozzat_ideiglenes");
                ReportPropertyChanged("hozzat_ideiglenes");
                Onhozzatideiglenes1Changed();
            }
        }
        private global::System.String _hozzat_ideiglenes;
        partial void Onhozzatideiglenes1Changing(global::System.String value);
        partial void Onhozzatideiglenes1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_szulhely
        {
            get
            {
                return _hozzat_szulhely;
            }
            set
            {
                Onhozzatszulhely1Changing(value);
                ReportPropertyChanging("hozzat_szulhely");
                _hozzat_szulhely = StructuralObject.SetValidValue(value, true, "hozzat_szulhely");
                ReportPropertyChanged("hozzat_szulhely");
                Onhozzatszulhely1Changed();
            }
        }
        private global::System.String _hozzat_szulhely;
        partial void Onhozzatszulhely1Changing(global::System.String value);
        partial void Onhozzatszulhely1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hozzat_szuldat
        {
            get
            {
                return _hozzat_szuldat;
            }
            set
            {
                Onhozzatszuldat1Changing(value);
                ReportPropertyChanging("hozzat_szuldat");
                _hozzat_szuldat = StructuralObject.SetValidValue(value, "hozzat_szuldat");
                ReportPropertyChanged("hozzat_szuldat");
                Onhozzatszuldat1Changed();
            }
        }
        private Nullable<global::System.DateTime> _hozzat_szuldat;
        partial void Onhozzatszuldat1Changing(Nullable<global::System.DateTime> value);
        partial void Onhozzatszuldat1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> hozzat_tipus
        {
            get
            {
                return _hozzat_tipus;
            }
            set
            {
                OnhozzattipusChanging(value);
                ReportPropertyChanging("hozzat_tipus");
                _hozzat_tipus = StructuralObject.SetValidValue(value, "hozzat_tipus");
                ReportPropertyChanged("hozzat_tipus");
                OnhozzattipusChanged();
            }
        }
        private Nullable<global::System.Int16> _hozzat_tipus;
        partial void OnhozzattipusChanging(Nullable<global::System.Int16> value);
        partial void OnhozzattipusChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_allamp
        {
            get
            {
                return _hozzat_allamp;
            }
            set
            {
                Onhozzatallamp1Changing(value);
                ReportPropertyChanging("hozzat_allamp");
                _hozzat_allamp = StructuralObject.SetValidValue(value, true, "hozzat_allamp");
                ReportPropertyChanged("hozzat_allamp");
                Onhozzatallamp1Changed();
            }
        }
        private global::System.String _hozzat_allamp;
        partial void Onhozzatallamp1Changing(global::System.String value);
        partial void Onhozzatallamp1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hozzat_gyszabi_tol
        {
            get
            {
                return _hozzat_gyszabi_tol;
            }
            set
            {
                Onhozzatgyszabitol1Changing(value);
                ReportPropertyChanging("hozzat_gyszabi_tol");
                _hozzat_gyszabi_tol = StructuralObject.SetValidValue(value, "hozzat_gyszabi_tol");
                ReportPropertyChanged("hozzat_gyszabi_tol");
                Onhozzatgyszabitol1Changed();
            }
        }
        private Nullable<global::System.DateTime> _hozzat_gyszabi_tol;
        partial void Onhozzatgyszabitol1Changing(Nullable<global::System.DateTime> value);
        partial void Onhozzatgyszabitol1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hozzat_gyszabi_ig
        {
            get
            {
                return _hozzat_gyszabi_ig;
            }
            set
            {
                Onhozzatgyszabiig1Changing(value);
                ReportPropertyChanging("hozzat_gyszabi_ig");
                _hozzat_gyszabi_ig = StructuralObject.SetValidValue(value, "hozzat_gyszabi_ig");
                ReportPropertyChanged("hozzat_gyszabi_ig");
                Onhozzatgyszabiig1Changed();
            }
        }
        private Nullable<global::System.DateTime> _hozzat_gyszabi_ig;
        partial void Onhozzatgyszabiig1Changing(Nullable<global::System.DateTime> value);
        partial void Onhozzatgyszabiig1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hozzat_adokedv_tol
        {
            get
            {
                return _hozzat_adokedv_tol;
            }
            set
            {
                Onhozzatadokedvtol1Changing(value);
                ReportPropertyChanging("hozzat_adokedv_tol");
                _hozzat_adokedv_tol = StructuralObject.SetValidValue(value, "hozzat_adokedv_tol");
                ReportPropertyChanged("hozzat_adokedv_tol");
                Onhozzatadokedvtol1Changed();
            }
        }
        private Nullable<global::System.DateTime> _hozzat_adokedv_tol;
        partial void Onhozzatadokedvtol1Changing(Nullable<global::System.DateTime> value);
        partial void Onhozzatadokedvtol1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hozzat_adokedv_ig
        {
            get
            {
                return _hozzat_adokedv_ig;
            }
            set
            {
                Onhozzatadokedvig1Changing(value);
                ReportPropertyChanging("hozzat_adokedv_ig");
                _hozzat_adokedv_ig = StructuralObject.SetValidValue(value, "hozzat_adokedv_ig");
                ReportPropertyChanged("hozzat_adokedv_ig");
                Onhozzatadokedvig1Changed();
            }
        }
        private Nullable<global::System.DateTime> _hozzat_adokedv_ig;
        partial void Onhozzatadokedvig1Changing(Nullable<global::System.DateTime> value);
        partial void Onhozzatadokedvig1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_adosz
        {
            get
            {
                return _hozzat_adosz;
            }
            set
            {
                OnhozzatadoszChanging(value);
                ReportPropertyChanging("hozzat_adosz");
                _hozzat_adosz = StructuralObject.SetValidValue(value, true, "hozzat_adosz");
                ReportPropertyChanged("hozzat_adosz");
                OnhozzatadoszChanged();
            }
        }
        private global::System.String _hozzat_adosz;
        partial void OnhozzatadoszChanging(global::System.String value);
        partial void OnhozzatadoszChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozzat_taj
        {
            get
            {
                return _hozzat_taj;
            }
            set
            {
                OnhozzattajChanging(value);
                ReportPropertyChanging("hozzat_taj");
                _hozzat_taj = StructuralObject.SetValidValue(value, true, "hozzat_taj");
                ReportPropertyChanged("hozzat_taj");
                OnhozzattajChanged();
            }
        }
        private global::System.String _hozzat_taj;
        partial void OnhozzattajChanging(global::System.String value);
        partial void OnhozzattajChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]        
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hozzat_fogyszab_tol
        {
            get
            {
                return _hozzat_fogyszab_tol;
            }
            set
            {
                Onhozzatfogyszabtol1Changing(value);
                ReportPropertyChanging("hozzat_fogyszab_tol");
                _hozzat_fogyszab_tol = StructuralObject.SetValidValue(value, "hozzat_fogyszab_tol");
                ReportPropertyChanged("hozzat_fogyszab_tol");
                Onhozzatfogyszabtol1Changed();
            }
        }
        private Nullable<global::System.DateTime> _hozzat_fogyszab_tol;
        partial void Onhozzatfogyszabtol1Changing(Nullable<global::System.DateTime> value);
        partial void Onhozzatfogyszabtol1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hozzat_fogyszab_ig
        {
            get
            {
                return _hozzat_fogyszab_ig;
            }
            set
            {
                Onhozzatfogyszabig1Changing(value);
                ReportPropertyChanging("hozzat_fogyszab_ig");
                _hozzat_fogyszab_ig = StructuralObject.SetValidValue(value, "hozzat_fogyszab_ig");
                ReportPropertyChanged("hozzat_fogyszab_ig");
                Onhozzatfogyszabig1Changed();
            }
        }
        private Nullable<global::System.DateTime> _hozzat_fogyszab_ig;
        partial void Onhozzatfogyszabig1Changing(Nullable<global::System.DateTime> value);
        partial void Onhozzatfogyszabig1Changed();
    }

    #endregion
    

    #region ComplexTypes
    
    #endregion
    
}
