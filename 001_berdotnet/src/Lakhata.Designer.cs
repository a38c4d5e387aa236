namespace berdotnet
{
    /// <summary>
    /// There are no comments for berdotnet.Lakhata in the schema.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Lakhata")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Lakhata : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Lakhata object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="lakhatas_azon">Initial value of the lakhatas_azon property.</param>
        /// <param name="lakhatas_megnev">Initial value of the lakhatas_megnev property.</param>
        /// <param name="lakhatas_tipus">Initial value of the lakhatas_tipus property.</param>
        /// <param name="lakhatas_dolgozonak">Initial value of the lakhatas_dolgozonak property.</param>
        /// <param name="lakhatas_keszpenz">Initial value of the lakhatas_keszpenz property.</param>
        public static Lakhata CreateLakhata(global::System.Int32 dolg_kod, global::System.Int32 lakhatas_azon, global::System.String lakhatas_megnev, global::System.Int16 lakhatas_tipus, global::System.Int16 lakhatas_dolgozonak, global::System.Int16 lakhatas_keszpenz)
        {
            Lakhata lakhata = new Lakhata();
            lakhata.dolg_kod = dolg_kod;
            lakhata.lakhatas_azon = lakhatas_azon;
            lakhata.lakhatas_megnev = lakhatas_megnev;
            lakhata.lakhatas_tipus = lakhatas_tipus;
            lakhata.lakhatas_dolgozonak = lakhatas_dolgozonak;
            lakhata.lakhatas_keszpenz = lakhatas_keszpenz;
            return lakhata;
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
        /// There are no comments for Property lakhatas_megnev in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String lakhatas_megnev
        {
            get
            {
                return _lakhatas_megnev;
            }
            set
            {
                Onlakhatas_megnevChanging(value);
                ReportPropertyChanging("lakhatas_megnev");
                _lakhatas_megnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "lakhatas_megnev");
                ReportPropertyChanged("lakhatas_megnev");
                Onlakhatas_megnevChanged();
            }
        }
        private global::System.String _lakhatas_megnev;
        partial void Onlakhatas_megnevChanging(global::System.String value);
        partial void Onlakhatas_megnevChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_tipus in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int16 lakhatas_tipus
        {
            get
            {
                return _lakhatas_tipus;
            }
            set
            {
                Onlakhatas_tipusChanging(value);
                ReportPropertyChanging("lakhatas_tipus");
                _lakhatas_tipus = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "lakhatas_tipus");
                ReportPropertyChanged("lakhatas_tipus");
                Onlakhatas_tipusChanged();
            }
        }
        private global::System.Int16 _lakhatas_tipus;
        partial void Onlakhatas_tipusChanging(global::System.Int16 value);
        partial void Onlakhatas_tipusChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_dolgozonak in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int16 lakhatas_dolgozonak
        {
            get
            {
                return _lakhatas_dolgozonak;
            }
            set
            {
                Onlakhatas_dolgozonakChanging(value);
                ReportPropertyChanging("lakhatas_dolgozonak");
                _lakhatas_dolgozonak = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "lakhatas_dolgozonak");
                ReportPropertyChanged("lakhatas_dolgozonak");
                Onlakhatas_dolgozonakChanged();
            }
        }
        private global::System.Int16 _lakhatas_dolgozonak;
        partial void Onlakhatas_dolgozonakChanging(global::System.Int16 value);
        partial void Onlakhatas_dolgozonakChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_keszpenz in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int16 lakhatas_keszpenz
        {
            get
            {
                return _lakhatas_keszpenz;
            }
            set
            {
                Onlakhatas_keszpenzChanging(value);
                ReportPropertyChanging("lakhatas_keszpenz");
                _lakhatas_keszpenz = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "lakhatas_keszpenz");
                ReportPropertyChanged("lakhatas_keszpenz");
                Onlakhatas_keszpenzChanged();
            }
        }
        private global::System.Int16 _lakhatas_keszpenz;
        partial void Onlakhatas_keszpenzChanging(global::System.Int16 value);
        partial void Onlakhatas_keszpenzChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_szamlaszam in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String lakhatas_szamlaszam
        {
            get
            {
                return _lakhatas_szamlaszam;
            }
            set
            {
                Onlakhatas_szamlaszamChanging(value);
                ReportPropertyChanging("lakhatas_szamlaszam");
                _lakhatas_szamlaszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "lakhatas_szamlaszam");
                ReportPropertyChanged("lakhatas_szamlaszam");
                Onlakhatas_szamlaszamChanged();
            }
        }
        private global::System.String _lakhatas_szamlaszam;
        partial void Onlakhatas_szamlaszamChanging(global::System.String value);
        partial void Onlakhatas_szamlaszamChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_kedvezmenyezett in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String lakhatas_kedvezmenyezett
        {
            get
            {
                return _lakhatas_kedvezmenyezett;
            }
            set
            {
                Onlakhatas_kedvezmenyezettChanging(value);
                ReportPropertyChanging("lakhatas_kedvezmenyezett");
                _lakhatas_kedvezmenyezett = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "lakhatas_kedvezmenyezett");
                ReportPropertyChanged("lakhatas_kedvezmenyezett");
                Onlakhatas_kedvezmenyezettChanged();
            }
        }
        private global::System.String _lakhatas_kedvezmenyezett;
        partial void Onlakhatas_kedvezmenyezettChanging(global::System.String value);
        partial void Onlakhatas_kedvezmenyezettChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_adatok in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String lakhatas_adatok
        {
            get
            {
                return _lakhatas_adatok;
            }
            set
            {
                Onlakhatas_adatokChanging(value);
                ReportPropertyChanging("lakhatas_adatok");
                _lakhatas_adatok = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "lakhatas_adatok");
                ReportPropertyChanged("lakhatas_adatok");
                Onlakhatas_adatokChanged();
            }
        }
        private global::System.String _lakhatas_adatok;
        partial void Onlakhatas_adatokChanging(global::System.String value);
        partial void Onlakhatas_adatokChanged();
    
        /// <summary>
        /// There are no comments for Property lakhatas_megj in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String lakhatas_megj
        {
            get
            {
                return _lakhatas_megj;
            }
            set
            {
                Onlakhatas_megjChanging(value);
                ReportPropertyChanging("lakhatas_megj");
                _lakhatas_megj = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "lakhatas_megj");
                ReportPropertyChanged("lakhatas_megj");
                Onlakhatas_megjChanged();
            }
        }
        private global::System.String _lakhatas_megj;
        partial void Onlakhatas_megjChanging(global::System.String value);
        partial void Onlakhatas_megjChanged();

        #endregion
    }
}
