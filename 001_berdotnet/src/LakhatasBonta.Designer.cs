namespace berdotnet
{
    /// <summary>
    /// There are no comments for berdotnet.LakhatasBonta in the schema.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="LakhatasBonta")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class LakhatasBonta : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new LakhatasBonta object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="lakhatas_azon">Initial value of the lakhatas_azon property.</param>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="hokozi">Initial value of the hokozi property.</param>
        public static LakhatasBonta CreateLakhatasBonta(global::System.Int32 dolg_kod, global::System.Int32 dolg_alk_id, global::System.Int32 lakhatas_azon, global::System.Int16 ev, global::System.Int16 hokozi)
        {
            LakhatasBonta lakhatasBonta = new LakhatasBonta();
            lakhatasBonta.dolg_kod = dolg_kod;
            lakhatasBonta.dolg_alk_id = dolg_alk_id;
            lakhatasBonta.lakhatas_azon = lakhatas_azon;
            lakhatasBonta.ev = ev;
            lakhatasBonta.hokozi = hokozi;
            return lakhatasBonta;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Property dolg_kod in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    Ondolg_kodChanging(value);
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    Ondolg_kodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void Ondolg_kodChanging(global::System.Int32 value);
        partial void Ondolg_kodChanged();
    
        /// <summary>
        /// There are no comments for Property dolg_alk_id in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    Ondolg_alk_idChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    Ondolg_alk_idChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        partial void Ondolg_alk_idChanging(global::System.Int32 value);
        partial void Ondolg_alk_idChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_azon in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 lakhatas_azon
        {
            get
            {
                return _lakhatas_azon;
            }
            set
            {
                if (_lakhatas_azon != value)
                {
                    Onlakhatas_azonChanging(value);
                    ReportPropertyChanging("lakhatas_azon");
                    _lakhatas_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "lakhatas_azon");
                    ReportPropertyChanged("lakhatas_azon");
                    Onlakhatas_azonChanged();
                }
            }
        }
        private global::System.Int32 _lakhatas_azon;
        partial void Onlakhatas_azonChanging(global::System.Int32 value);
        partial void Onlakhatas_azonChanged();
    
        /// <summary>
        /// There are no comments for Property ev in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    _ev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                    OnevChanged();
                }
            }
        }
        private global::System.Int16 _ev;
        partial void OnevChanging(global::System.Int16 value);
        partial void OnevChanged();
    
        /// <summary>
        /// There are no comments for Property hokozi in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int16 hokozi
        {
            get
            {
                return _hokozi;
            }
            set
            {
                Onhokozichanging(value);
                ReportPropertyChanging("hokozi");
                _hokozi = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "hokozi");
                ReportPropertyChanged("hokozi");
                OnhokozichangedChanged();
            }
        }
        private global::System.Int16 _hokozi;
        partial void Onhokozichanging(global::System.Int16 value);
        partial void OnhokozichangedChanged();
    
        /// <summary>
        /// There are no comments for Property devrovnev in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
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
                _devrovnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "devrovnev");
                ReportPropertyChanged("devrovnev");
                OndevrovnevChanged();
            }
        }
        private global::System.String _devrovnev;
        partial void OndevrovnevChanging(global::System.String value);
        partial void OndevrovnevChanged();
    
        /// <summary>
        /// There are no comments for Property ertek1 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek1
        {
            get
            {
                return _ertek1;
            }
            set
            {
                Onertek1Changing(value);
                ReportPropertyChanging("ertek1");
                _ertek1 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek1");
                ReportPropertyChanged("ertek1");
                Onertek1Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek1;
        partial void Onertek1Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek1Changed();
    
        /// <summary>
        /// There are no comments for Property ertek2 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek2
        {
            get
            {
                return _ertek2;
            }
            set
            {
                Onertek2Changing(value);
                ReportPropertyChanging("ertek2");
                _ertek2 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek2");
                ReportPropertyChanged("ertek2");
                Onertek2Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek2;
        partial void Onertek2Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek2Changed();
    
        /// <summary>
        /// There are no comments for Property ertek3 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek3
        {
            get
            {
                return _ertek3;
            }
            set
            {
                Onertek3Changing(value);
                ReportPropertyChanging("ertek3");
                _ertek3 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek3");
                ReportPropertyChanged("ertek3");
                Onertek3Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek3;
        partial void Onertek3Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek3Changed();
    
        /// <summary>
        /// There are no comments for Property ertek4 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek4
        {
            get
            {
                return _ertek4;
            }
            set
            {
                Onertek4Changing(value);
                ReportPropertyChanging("ertek4");
                _ertek4 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek4");
                ReportPropertyChanged("ertek4");
                Onertek4Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek4;
        partial void Onertek4Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek4Changed();
    
        /// <summary>
        /// There are no comments for Property ertek5 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek5
        {
            get
            {
                return _ertek5;
            }
            set
            {
                Onertek5Changing(value);
                ReportPropertyChanging("ertek5");
                _ertek5 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek5");
                ReportPropertyChanged("ertek5");
                Onertek5Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek5;
        partial void Onertek5Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek5Changed();
    
        /// <summary>
        /// There are no comments for Property ertek6 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek6
        {
            get
            {
                return _ertek6;
            }
            set
            {
                Onertek6Changing(value);
                ReportPropertyChanging("ertek6");
                _ertek6 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek6");
                ReportPropertyChanged("ertek6");
                Onertek6Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek6;
        partial void Onertek6Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek6Changed();
    
        /// <summary>
        /// There are no comments for Property ertek7 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek7
        {
            get
            {
                return _ertek7;
            }
            set
            {
                Onertek7Changing(value);
                ReportPropertyChanging("ertek7");
                _ertek7 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek7");
                ReportPropertyChanged("ertek7");
                Onertek7Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek7;
        partial void Onertek7Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek7Changed();
    
        /// <summary>
        /// There are no comments for Property ertek8 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek8
        {
            get
            {
                return _ertek8;
            }
            set
            {
                Onertek8Changing(value);
                ReportPropertyChanging("ertek8");
                _ertek8 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek8");
                ReportPropertyChanged("ertek8");
                Onertek8Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek8;
        partial void Onertek8Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek8Changed();
    
        /// <summary>
        /// There are no comments for Property ertek9 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek9
        {
            get
            {
                return _ertek9;
            }
            set
            {
                Onertek9Changing(value);
                ReportPropertyChanging("ertek9");
                _ertek9 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek9");
                ReportPropertyChanged("ertek9");
                Onertek9Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek9;
        partial void Onertek9Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek9Changed();
    
        /// <summary>
        /// There are no comments for Property ertek10 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek10
        {
            get
            {
                return _ertek10;
            }
            set
            {
                Onertek10Changing(value);
                ReportPropertyChanging("ertek10");
                _ertek10 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek10");
                ReportPropertyChanged("ertek10");
                Onertek10Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek10;
        partial void Onertek10Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek10Changed();
    
        /// <summary>
        /// There are no comments for Property ertek11 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek11
        {
            get
            {
                return _ertek11;
            }
            set
            {
                Onertek11Changing(value);
                ReportPropertyChanging("ertek11");
                _ertek11 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek11");
                ReportPropertyChanged("ertek11");
                Onertek11Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek11;
        partial void Onertek11Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek11Changed();
    
        /// <summary>
        /// There are no comments for Property ertek12 in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> ertek12
        {
            get
            {
                return _ertek12;
            }
            set
            {
                Onertek12Changing(value);
                ReportPropertyChanging("ertek12");
                _ertek12 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek12");
                ReportPropertyChanged("ertek12");
                Onertek12Changed();
            }
        }
        private global::System.Nullable<global::System.Decimal> _ertek12;
        partial void Onertek12Changing(global::System.Nullable<global::System.Decimal> value);
        partial void Onertek12Changed();

        #endregion
    }
}
