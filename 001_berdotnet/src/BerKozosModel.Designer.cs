namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="FeladParamTipus")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class FeladParamTipus : EntityObject
    {
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                if (_ev != value)
                {
                    OnevChanging(value);
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                    OnevChanged();
                }
            }
        }
        private global::System.Int16 _ev;
        partial void OnevChanging(global::System.Int16 value);
        partial void OnevChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fpt_tip
        {
            get
            {
                return _fpt_tip;
            }
            set
            {
                if (_fpt_tip != value)
                {
                    Onfpt_tipChanging(value);
                    ReportPropertyChanging("fpt_tip");
                    _fpt_tip = StructuralObject.SetValidValue(value, "fpt_tip");
                    ReportPropertyChanged("fpt_tip");
                    Onfpt_tipChanged();
                }
            }
        }
        private global::System.Int32 _fpt_tip;
        partial void Onfpt_tipChanging(global::System.Int32 value);
        partial void Onfpt_tipChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fpt_megnev
        {
            get
            {
                return _fpt_megnev;
            }
            set
            {
                Onfpt_megnevChanging(value);
                ReportPropertyChanging("fpt_megnev");
                _fpt_megnev = StructuralObject.SetValidValue(value, false, "fpt_megnev");
                ReportPropertyChanged("fpt_megnev");
                Onfpt_megnevChanged();
            }
        }
        private global::System.String _fpt_megnev;
        partial void Onfpt_megnevChanging(global::System.String value);
        partial void Onfpt_megnevChanged();

        #endregion
    
    
        /// <summary>
        /// Create a new FeladParamTipus object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="fpt_tip">Initial value of the fpt_tip property.</param>
        /// <param name="fpt_megnev">Initial value of the fpt_megnev property.</param>
        public static FeladParamTipus CreateFeladParamTipus(global::System.Int16 ev, global::System.Int32 fpt_tip, global::System.String fpt_megnev)
        {
            FeladParamTipus feladParamTipus = new FeladParamTipus();
            feladParamTipus.ev = ev;
            feladParamTipus.fpt_tip = fpt_tip;
            feladParamTipus.fpt_megnev = fpt_megnev;
            return feladParamTipus;
        }
    
    
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Felh_Bexfej")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Felh_Bexfej : EntityObject
    {
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 kexfejid
        {
            get
            {
                return _kexfejid;
            }
            set
            {
                if (_kexfejid != value)
                {
                    OnkexfejidChanging(value);
                    ReportPropertyChanging("kexfejid");
                    _kexfejid = StructuralObject.SetValidValue(value, "kexfejid");
                    ReportPropertyChanged("kexfejid");
                    OnkexfejidChanged();
                }
            }
        }
        private global::System.Int32 _kexfejid;
        partial void OnkexfejidChanging(global::System.Int32 value);
        partial void OnkexfejidChanged();
    
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kexfejkod
        {
            get
            {
                return _kexfejkod;
            }
            set
            {
                OnkexfejkodChanging(value);
                ReportPropertyChanging("kexfejkod");
                _kexfejkod = StructuralObject.SetValidValue(value, true, "kexfejkod");
                ReportPropertyChanged("kexfejkod");
                OnkexfejkodChanged();
            }
        }
        private global::System.String _kexfejkod;
        partial void OnkexfejkodChanging(global::System.String value);
        partial void OnkexfejkodChanged();
    
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String megnevezes
        {
            get
            {
                return _megnevezes;
            }
            set
            {
                OnmegnevezesChanging(value);
                ReportPropertyChanging("megnevezes");
                _megnevezes = StructuralObject.SetValidValue(value, true, "megnevezes");
                ReportPropertyChanged("megnevezes");
                OnmegnevezesChanged();
            }
        }
        private global::System.String _megnevezes;
        partial void OnmegnevezesChanging(global::System.String value);
        partial void OnmegnevezesChanged();
    
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String exc_sablonnev
        {
            get
            {
                return _exc_sablonnev;
            }
            set
            {
                Onexc_sablonnevChanging(value);
                ReportPropertyChanging("exc_sablonnev");
                _exc_sablonnev = StructuralObject.SetValidValue(value, true, "exc_sablonnev");
                ReportPropertyChanged("exc_sablonnev");
                Onexc_sablonnevChanged();
            }
        }
        private global::System.String _exc_sablonnev;
        partial void Onexc_sablonnevChanging(global::System.String value);
        partial void Onexc_sablonnevChanged();

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> exc_ev
        {
            get
            {
                return _exc_ev;
            }
            set
            {
                Onexc_evChanging(value);
                ReportPropertyChanging("exc_ev");
                _exc_ev = StructuralObject.SetValidValue(value, "exc_ev");
                ReportPropertyChanged("exc_ev");
                Onexc_evChanged();
            }
        }
        private Nullable<global::System.Int16> _exc_ev;
        partial void Onexc_evChanging(Nullable<global::System.Int16> value);
        partial void Onexc_evChanged();

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> exc_verzio
        {
            get
            {
                return _exc_verzio;
            }
            set
            {
                Onexc_verzioChanging(value);
                ReportPropertyChanging("exc_verzio");
                _exc_verzio = StructuralObject.SetValidValue(value, "exc_verzio");
                ReportPropertyChanged("exc_verzio");
                Onexc_verzioChanged();
            }
        }
        private Nullable<global::System.DateTime> _exc_verzio;
        partial void Onexc_verzioChanging(Nullable<global::System.DateTime> value);
        partial void Onexc_verzioChanged();

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> doktip
        {
            get
            {
                return _doktip;
            }
            set
            {
                OndoktipChanging(value);
                ReportPropertyChanging("doktip");
                _doktip = StructuralObject.SetValidValue(value, "doktip");
                ReportPropertyChanged("doktip");
                OndoktipChanged();
            }
        }
        private Nullable<global::System.Int32> _doktip;
        partial void OndoktipChanging(Nullable<global::System.Int32> value);
        partial void OndoktipChanged();

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kexfej_param
        {
            get
            {
                return _kexfej_param;
            }
            set
            {
                Onkexfej_paramChanging(value);
                ReportPropertyChanging("kexfej_param");
                _kexfej_param = StructuralObject.SetValidValue(value, true, "kexfej_param");
                ReportPropertyChanged("kexfej_param");
                Onkexfej_paramChanged();
            }
        }
        private global::System.String _kexfej_param;
        partial void Onkexfej_paramChanging(global::System.String value);
        partial void Onkexfej_paramChanged();

        #endregion
    
    
        /// <summary>
        /// Create a new Felh_Bexfej object.
        /// </summary>
        /// <param name="kexfejid">Initial value of the kexfejid property.</param>
        public static Felh_Bexfej CreateFelh_Bexfej(global::System.Int32 kexfejid)
        {
            Felh_Bexfej felh_Bexfej = new Felh_Bexfej();
            felh_Bexfej.kexfejid = kexfejid;
            return felh_Bexfej;
        }
    
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Felh_Bexsor")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Felh_Bexsor : EntityObject
    {
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 range_id
        {
            get
            {
                return _range_id;
            }
            set
            {
                if (_range_id != value)
                {
                    Onrange_idChanging(value);
                    ReportPropertyChanging("range_id");
                    _range_id = StructuralObject.SetValidValue(value, "range_id");
                    ReportPropertyChanged("range_id");
                    Onrange_idChanged();
                }
            }
        }
        private global::System.Int32 _range_id;
        partial void Onrange_idChanging(global::System.Int32 value);
        partial void Onrange_idChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 kexfejid
        {
            get
            {
                return _kexfejid;
            }
            set
            {
                OnkexfejidChanging(value);
                ReportPropertyChanging("kexfejid");
                _kexfejid = StructuralObject.SetValidValue(value, "kexfejid");
                ReportPropertyChanged("kexfejid");
                OnkexfejidChanged();
            }
        }
        private global::System.Int32 _kexfejid;
        partial void OnkexfejidChanging(global::System.Int32 value);
        partial void OnkexfejidChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 munkafuzet_id
        {
            get
            {
                return _munkafuzet_id;
            }
            set
            {
                Onmunkafuzet_idChanging(value);
                ReportPropertyChanging("munkafuzet_id");
                _munkafuzet_id = StructuralObject.SetValidValue(value, "munkafuzet_id");
                ReportPropertyChanged("munkafuzet_id");
                Onmunkafuzet_idChanged();
            }
        }
        private global::System.Int16 _munkafuzet_id;
        partial void Onmunkafuzet_idChanging(global::System.Int16 value);
        partial void Onmunkafuzet_idChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String range_name
        {
            get
            {
                return _range_name;
            }
            set
            {
                Onrange_nameChanging(value);
                ReportPropertyChanging("range_name");
                _range_name = StructuralObject.SetValidValue(value, true, "range_name");
                ReportPropertyChanged("range_name");
                Onrange_nameChanged();
            }
        }
        private global::System.String _range_name;
        partial void Onrange_nameChanging(global::System.String value);
        partial void Onrange_nameChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String range_col1
        {
            get
            {
                return _range_col1;
            }
            set
            {
                Onrange_col1Changing(value);
                ReportPropertyChanging("range_col1");
                _range_col1 = StructuralObject.SetValidValue(value, true, "range_col1");
                ReportPropertyChanged("range_col1");
                Onrange_col1Changed();
            }
        }
        private global::System.String _range_col1;
        partial void Onrange_col1Changing(global::System.String value);
        partial void Onrange_col1Changed();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> range_row1
        {
            get
            {
                return _range_row1;
            }
            set
            {
                Onrange_row1Changing(value);
                ReportPropertyChanging("range_row1");
                _range_row1 = StructuralObject.SetValidValue(value, "range_row1");
                ReportPropertyChanged("range_row1");
                Onrange_row1Changed();
            }
        }
        private Nullable<global::System.Int32> _range_row1;
        partial void Onrange_row1Changing(Nullable<global::System.Int32> value);
        partial void Onrange_row1Changed();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String range_col2
        {
            get
            {
                return _range_col2;
            }
            set
            {
                Onrange_col2Changing(value);
                ReportPropertyChanging("range_col2");
                _range_col2 = StructuralObject.SetValidValue(value, true, "range_col2");
                ReportPropertyChanged("range_col2");
                Onrange_col2Changed();
            }
        }
        private global::System.String _range_col2;
        partial void Onrange_col2Changing(global::System.String value);
        partial void Onrange_col2Changed();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> range_row2
        {
            get
            {
                return _range_row2;
            }
            set
            {
                Onrange_row2Changing(value);
                ReportPropertyChanging("range_row2");
                _range_row2 = StructuralObject.SetValidValue(value, "range_row2");
                ReportPropertyChanged("range_row2");
                Onrange_row2Changed();
            }
        }
        private Nullable<global::System.Int32> _range_row2;
        partial void Onrange_row2Changing(Nullable<global::System.Int32> value);
        partial void Onrange_row2Changed();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> range_type
        {
            get
            {
                return _range_type;
            }
            set
            {
                Onrange_typeChanging(value);
                ReportPropertyChanging("range_type");
                _range_type = StructuralObject.SetValidValue(value, "range_type");
                ReportPropertyChanged("range_type");
                Onrange_typeChanged();
            }
        }
        private Nullable<global::System.Int16> _range_type;
        partial void Onrange_typeChanging(Nullable<global::System.Int16> value);
        partial void Onrange_typeChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> range_din
        {
            get
            {
                return _range_din;
            }
            set
            {
                Onrange_dinChanging(value);
                ReportPropertyChanging("range_din");
                _range_din = StructuralObject.SetValidValue(value, "range_din");
                ReportPropertyChanged("range_din");
                Onrange_dinChanged();
            }
        }
        private Nullable<global::System.Int16> _range_din;
        partial void Onrange_dinChanging(Nullable<global::System.Int16> value);
        partial void Onrange_dinChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String range_keplet
        {
            get
            {
                return _range_keplet;
            }
            set
            {
                Onrange_kepletChanging(value);
                ReportPropertyChanging("range_keplet");
                _range_keplet = StructuralObject.SetValidValue(value, true, "range_keplet");
                ReportPropertyChanged("range_keplet");
                Onrange_kepletChanged();
            }
        }
        private global::System.String _range_keplet;
        partial void Onrange_kepletChanging(global::System.String value);
        partial void Onrange_kepletChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String range_param
        {
            get
            {
                return _range_param;
            }
            set
            {
                Onrange_paramChanging(value);
                ReportPropertyChanging("range_param");
                _range_param = StructuralObject.SetValidValue(value, true, "range_param");
                ReportPropertyChanged("range_param");
                Onrange_paramChanged();
            }
        }
        private global::System.String _range_param;
        partial void Onrange_paramChanging(global::System.String value);
        partial void Onrange_paramChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String range_szulo
        {
            get
            {
                return _range_szulo;
            }
            set
            {
                Onrange_szuloChanging(value);
                ReportPropertyChanging("range_szulo");
                _range_szulo = StructuralObject.SetValidValue(value, true, "range_szulo");
                ReportPropertyChanged("range_szulo");
                Onrange_szuloChanged();
            }
        }
        private global::System.String _range_szulo;
        partial void Onrange_szuloChanging(global::System.String value);
        partial void Onrange_szuloChanged();

        #endregion
    
    
        /// <summary>
        /// Create a new Felh_Bexsor object.
        /// </summary>
        /// <param name="range_id">Initial value of the range_id property.</param>
        /// <param name="kexfejid">Initial value of the kexfejid property.</param>
        /// <param name="munkafuzet_id">Initial value of the munkafuzet_id property.</param>
        public static Felh_Bexsor CreateFelh_Bexsor(global::System.Int32 range_id, global::System.Int32 kexfejid, global::System.Int16 munkafuzet_id)
        {
            Felh_Bexsor felh_Bexsor = new Felh_Bexsor();
            felh_Bexsor.range_id = range_id;
            felh_Bexsor.kexfejid = kexfejid;
            felh_Bexsor.munkafuzet_id = munkafuzet_id;
            return felh_Bexsor;
        }
    
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Feor")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Feor : EntityObject
    {
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String feor_kod
        {
            get
            {
                return _feor_kod;
            }
            set
            {
                if (_feor_kod != value)
                {
                    Onfeor_kodChanging(value);
                    ReportPropertyChanging("feor_kod");
                    _feor_kod = StructuralObject.SetValidValue(value, false, "feor_kod");
                    ReportPropertyChanged("feor_kod");
                    Onfeor_kodChanged();
                }
            }
        }
        private global::System.String _feor_kod;
        partial void Onfeor_kodChanging(global::System.String value);
        partial void Onfeor_kodChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String feor_megnev
        {
            get
            {
                return _feor_megnev;
            }
            set
            {
                Onfeor_megnevChanging(value);
                ReportPropertyChanging("feor_megnev");
                _feor_megnev = StructuralObject.SetValidValue(value, true, "feor_megnev");
                ReportPropertyChanged("feor_megnev");
                Onfeor_megnevChanged();
            }
        }
        private global::System.String _feor_megnev;
        partial void Onfeor_megnevChanging(global::System.String value);
        partial void Onfeor_megnevChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> feor_haszn
        {
            get
            {
                return _feor_haszn;
            }
            set
            {
                Onfeor_hasznChanging(value);
                ReportPropertyChanging("feor_haszn");
                _feor_haszn = StructuralObject.SetValidValue(value, "feor_haszn");
                ReportPropertyChanged("feor_haszn");
                Onfeor_hasznChanged();
            }
        }
        private Nullable<global::System.Int16> _feor_haszn;
        partial void Onfeor_hasznChanging(Nullable<global::System.Int16> value);
        partial void Onfeor_hasznChanged();

        #endregion
    
    
        /// <summary>
        /// Create a new Feor object.
        /// </summary>
        /// <param name="feor_kod">Initial value of the feor_kod property.</param>
        public static Feor CreateFeor(global::System.String feor_kod)
        {
            Feor feor = new Feor();
            feor.feor_kod = feor_kod;
            return feor;
        }
    
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Feor08")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Feor08 : EntityObject
    {
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String feor_kod
        {
            get
            {
                return _feor_kod;
            }
            set
            {
                if (_feor_kod != value)
                {
                    Onfeor_kodChanging(value);
                    ReportPropertyChanging("feor_kod");
                    _feor_kod = StructuralObject.SetValidValue(value, false, "feor_kod");
                    ReportPropertyChanged("feor_kod");
                    Onfeor_kodChanged();
                }
            }
        }
        private global::System.String _feor_kod;
        partial void Onfeor_kodChanging(global::System.String value);
        partial void Onfeor_kodChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String feor_megnev
        {
            get
            {
                return _feor_megnev;
            }
            set
            {
                Onfeor_megnevChanging(value);
                ReportPropertyChanging("feor_megnev");
                _feor_megnev = StructuralObject.SetValidValue(value, true, "feor_megnev");
                ReportPropertyChanged("feor_megnev");
                Onfeor_megnevChanged();
            }
        }
        private global::System.String _feor_megnev;
        partial void Onfeor_megnevChanging(global::System.String value);
        partial void Onfeor_megnevChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> feor_haszn
        {
            get
            {
                return _feor_haszn;
            }
            set
            {
                Onfeor_hasznChanging(value);
                ReportPropertyChanging("feor_haszn");
                _feor_haszn = StructuralObject.SetValidValue(value, "feor_haszn");
                ReportPropertyChanged("feor_haszn");
                Onfeor_hasznChanged();
            }
        }
        private Nullable<global::System.Int16> _feor_haszn;
        partial void Onfeor_hasznChanging(Nullable<global::System.Int16> value);
        partial void Onfeor_hasznChanged();

        #endregion
    
    
        /// <summary>
        /// Create a new Feor08 object.
        /// </summary>
        /// <param name="feor_kod">Initial value of the feor_kod property.</param>
        public static Feor08 CreateFeor08(global::System.String feor_kod)
        {
            Feor08 feor08 = new Feor08();
            feor08.feor_kod = feor_kod;
            return feor08;
        }
    
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="FiztavTip")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class FiztavTip : EntityObject
    {
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fiztav_azon
        {
            get
            {
                return _fiztav_azon;
            }
            set
            {
                if (_fiztav_azon != value)
                {
                    Onfiztav_azonChanging(value);
                    ReportPropertyChanging("fiztav_azon");
                    _fiztav_azon = StructuralObject.SetValidValue(value, false, "fiztav_azon");
                    ReportPropertyChanged("fiztav_azon");
                    Onfiztav_azonChanged();
                }
            }
        }
        private global::System.String _fiztav_azon;
        partial void Onfiztav_azonChanging(global::System.String value);
        partial void Onfiztav_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String fiztav_megnev
        {
            get
            {
                return _fiztav_megnev;
            }
            set
            {
                Onfiztav_megnevChanging(value);
                ReportPropertyChanging("fiztav_megnev");
                _fiztav_megnev = StructuralObject.SetValidValue(value, true, "fiztav_megnev");
                ReportPropertyChanged("fiztav_megnev");
                Onfiztav_megnevChanged();
            }
        }
        private global::System.String _fiztav_megnev;
        partial void Onfiztav_megnevChanging(global::System.String value);
        partial void Onfiztav_megnevChanged();

        #endregion
    
    
        /// <summary>
        /// Create a new FiztavTip object.
        /// </summary>
        /// <param name="fiztav_azon">Initial value of the fiztav_azon property.</param>
        public static FiztavTip CreateFiztavTip(global::System.String fiztav_azon)
        {
            FiztavTip fiztavTip = new FiztavTip();
            fiztavTip.fiztav_azon = fiztav_azon;
            return fiztavTip;
        }
    
    }
}
