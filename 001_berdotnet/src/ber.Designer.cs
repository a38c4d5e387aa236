namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
     /// <summary>
    /// There are no comments for SzfejLakhata in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="SzfejLakhata")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class SzfejLakhata : EntityObject
    {
        /// <summary>
        /// Create a new SzfejLakhata object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="lakhatas_azon">Initial value of the lakhatas_azon property.</param>
        /// <param name="szlakhatas_azon">Initial value of the szlakhatas_azon property.</param>
        /// <param name="lakhatas_dolgozonak">Initial value of the lakhatas_dolgozonak property.</param>
        /// <param name="lakhatas_keszpenz">Initial value of the lakhatas_keszpenz property.</param>
        public static SzfejLakhata CreateSzfejLakhata(global::System.Int32 dolg_kod, global::System.Int32 lakhatas_azon, global::System.Int32 szlakhatas_azon, global::System.Int16 lakhatas_dolgozonak, global::System.Int16 lakhatas_keszpenz)
        {
            SzfejLakhata szfejLakhata = new SzfejLakhata();
            szfejLakhata.dolg_kod = dolg_kod;
            szfejLakhata.lakhatas_azon = lakhatas_azon;
            szfejLakhata.szlakhatas_azon = szlakhatas_azon;
            szfejLakhata.lakhatas_dolgozonak = lakhatas_dolgozonak;
            szfejLakhata.lakhatas_keszpenz = lakhatas_keszpenz;
            return szfejLakhata;
        }
        /// <summary>
        /// There are no comments for dolg_kod in the schema.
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
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }
        /// <summary>
        /// There are no comments for lakhatas_azon in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("lakhatas_azon");
                    _lakhatas_azon = StructuralObject.SetValidValue(value, "lakhatas_azon");
                    ReportPropertyChanged("lakhatas_azon");
                }
            }
        }
        /// <summary>
        /// There are no comments for szlakhatas_azon in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 szlakhatas_azon
        {
            get
            {
                return _szlakhatas_azon;
            }
            set
            {
                if (_szlakhatas_azon != value)
                {
                    ReportPropertyChanging("szlakhatas_azon");
                    _szlakhatas_azon = StructuralObject.SetValidValue(value, "szlakhatas_azon");
                    ReportPropertyChanged("szlakhatas_azon");
                }
            }
        }
        /// <summary>
        /// There are no comments for dolg_alk_id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_id");
                _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                ReportPropertyChanged("dolg_alk_id");
            }
        }
        /// <summary>
        /// There are no comments for fej_datum in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> fej_datum
        {
            get
            {
                return _fej_datum;
            }
            set
            {
                ReportPropertyChanging("fej_datum");
                _fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                ReportPropertyChanged("fej_datum");
            }
        }
        /// <summary>
        /// There are no comments for lakhatas_ertek in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> lakhatas_ertek
        {
            get
            {
                return _lakhatas_ertek;
            }
            set
            {
                ReportPropertyChanging("lakhatas_ertek");
                _lakhatas_ertek = StructuralObject.SetValidValue(value, "lakhatas_ertek");
                ReportPropertyChanged("lakhatas_ertek");
            }
        }
        /// <summary>
        /// There are no comments for lakhatas_dolgozonak in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 lakhatas_dolgozonak
        {
            get
            {
                return _lakhatas_dolgozonak;
            }
            set
            {
                ReportPropertyChanging("lakhatas_dolgozonak");
                _lakhatas_dolgozonak = StructuralObject.SetValidValue(value, "lakhatas_dolgozonak");
                ReportPropertyChanged("lakhatas_dolgozonak");
            }
        }
        /// <summary>
        /// There are no comments for lakhatas_keszpenz in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 lakhatas_keszpenz
        {
            get
            {
                return _lakhatas_keszpenz;
            }
            set
            {
                ReportPropertyChanging("lakhatas_keszpenz");
                _lakhatas_keszpenz = StructuralObject.SetValidValue(value, "lakhatas_keszpenz");
                ReportPropertyChanged("lakhatas_keszpenz");
            }
        }
        private global::System.Int32 _dolg_kod;
        private global::System.Int32 _lakhatas_azon;
        private global::System.Int32 _szlakhatas_azon;
        private global::System.Nullable<global::System.Int32> _dolg_alk_id;
        private global::System.Nullable<global::System.DateTime> _fej_datum;
        private global::System.Nullable<global::System.Decimal> _lakhatas_ertek;
        private global::System.Int16 _lakhatas_dolgozonak;
        private global::System.Int16 _lakhatas_keszpenz;    
    }
    /// <summary>
    /// There are no comments for Szulo30Gyerek in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szulo30Gyerek")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Szulo30Gyerek : EntityObject
    {
        /// <summary>
        /// Create a new Szulo30Gyerek object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="szkedv_azon">Initial value of the szkedv_azon property.</param>
        /// <param name="hozzat_azon">Initial value of the hozzat_azon property.</param>
        public static Szulo30Gyerek CreateSzulo30Gyerek(global::System.Int32 dolg_kod, global::System.Int32 szkedv_azon, global::System.Int32 hozzat_azon)
        {
            Szulo30Gyerek szulo30Gyerek = new Szulo30Gyerek();
            szulo30Gyerek.dolg_kod = dolg_kod;
            szulo30Gyerek.szkedv_azon = szkedv_azon;
            szulo30Gyerek.hozzat_azon = hozzat_azon;
            return szulo30Gyerek;
        }
        /// <summary>
        /// There are no comments for dolg_kod in the schema.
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
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        /// <summary>
        /// There are no comments for szkedv_azon in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 szkedv_azon
        {
            get
            {
                return _szkedv_azon;
            }
            set
            {
                if (_szkedv_azon != value)
                {
                    ReportPropertyChanging("szkedv_azon");
                    _szkedv_azon = StructuralObject.SetValidValue(value, "szkedv_azon");
                    ReportPropertyChanged("szkedv_azon");
                }
            }
        }
        private global::System.Int32 _szkedv_azon;
        /// <summary>
        /// There are no comments for hozzat_azon in the schema.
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
                    ReportPropertyChanging("hozzat_azon");
                    _hozzat_azon = StructuralObject.SetValidValue(value, "hozzat_azon");
                    ReportPropertyChanged("hozzat_azon");
                }
            }
        }
        private global::System.Int32 _hozzat_azon;
        /// <summary>
        /// There are no comments for szkedv_jogcim in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szkedv_jogcim
        {
            get
            {
                return _szkedv_jogcim;
            }
            set
            {
                ReportPropertyChanging("szkedv_jogcim");
                _szkedv_jogcim = StructuralObject.SetValidValue(value, "szkedv_jogcim");
                ReportPropertyChanged("szkedv_jogcim");
            }
        }
        private Nullable<global::System.Int16> _szkedv_jogcim;    
    }
    /// <summary>
    /// There are no comments for Szulo30Kedv in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szulo30Kedv")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Szulo30Kedv : EntityObject
    {
        /// <summary>
        /// Create a new Szulo30Kedv object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="szkedv_azon">Initial value of the szkedv_azon property.</param>
        /// <param name="szkedv_tol">Initial value of the szkedv_tol property.</param>
        /// <param name="szkedv_teljes">Initial value of the szkedv_teljes property.</param>
        public static Szulo30Kedv CreateSzulo30Kedv(global::System.Int32 dolg_kod, global::System.Int32 szkedv_azon, global::System.DateTime szkedv_tol, global::System.Int16 szkedv_teljes)
        {
            Szulo30Kedv szulo30Kedv = new Szulo30Kedv();
            szulo30Kedv.dolg_kod = dolg_kod;
            szulo30Kedv.szkedv_azon = szkedv_azon;
            szulo30Kedv.szkedv_tol = szkedv_tol;
            szulo30Kedv.szkedv_teljes = szkedv_teljes;
            return szulo30Kedv;
        }
        /// <summary>
        /// There are no comments for dolg_kod in the schema.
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
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        /// <summary>
        /// There are no comments for szkedv_azon in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 szkedv_azon
        {
            get
            {
                return _szkedv_azon;
            }
            set
            {
                if (_szkedv_azon != value)
                {
                    ReportPropertyChanging("szkedv_azon");
                    _szkedv_azon = StructuralObject.SetValidValue(value, "szkedv_azon");
                    ReportPropertyChanged("szkedv_azon");
                }
            }
        }
        private global::System.Int32 _szkedv_azon;
        /// <summary>
        /// There are no comments for szkedv_tol in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime szkedv_tol
        {
            get
            {
                return _szkedv_tol;
            }
            set
            {
                ReportPropertyChanging("szkedv_tol");
                _szkedv_tol = StructuralObject.SetValidValue(value, "szkedv_tol");
                ReportPropertyChanged("szkedv_tol");
            }
        }
        private global::System.DateTime _szkedv_tol;
        /// <summary>
        /// There are no comments for szkedv_ig in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> szkedv_ig
        {
            get
            {
                return _szkedv_ig;
            }
            set
            {
                ReportPropertyChanging("szkedv_ig");
                _szkedv_ig = StructuralObject.SetValidValue(value, "szkedv_ig");
                ReportPropertyChanged("szkedv_ig");
            }
        }
        private Nullable<global::System.DateTime> _szkedv_ig;
        /// <summary>
        /// There are no comments for szkedv_teljes in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 szkedv_teljes
        {
            get
            {
                return _szkedv_teljes;
            }
            set
            {
                ReportPropertyChanging("szkedv_teljes");
                _szkedv_teljes = StructuralObject.SetValidValue(value, "szkedv_teljes");
                ReportPropertyChanged("szkedv_teljes");
            }
        }
        private global::System.Int16 _szkedv_teljes;
        /// <summary>
        /// There are no comments for szkedv_nyilatk_ertek in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> szkedv_nyilatk_ertek
        {
            get
            {
                return _szkedv_nyilatk_ertek;
            }
            set
            {
                ReportPropertyChanging("szkedv_nyilatk_ertek");
                _szkedv_nyilatk_ertek = StructuralObject.SetValidValue(value, "szkedv_nyilatk_ertek");
                ReportPropertyChanged("szkedv_nyilatk_ertek");
            }
        }
        private Nullable<global::System.Decimal> _szkedv_nyilatk_ertek;
        /// <summary>
        /// There are no comments for szkedv_megj in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szkedv_megj
        {
            get
            {
                return _szkedv_megj;
            }
            set
            {
                ReportPropertyChanging("szkedv_megj");
                _szkedv_megj = StructuralObject.SetValidValue(value, true, "szkedv_megj");
                ReportPropertyChanged("szkedv_megj");
            }
        }
        private global::System.String _szkedv_megj;    
    }
    /// <summary>
    /// There are no comments for Tamtanf in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Tamtanf")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Tamtanf : EntityObject
    {
        /// <summary>
        /// Create a new Tamtanf object.
        /// </summary>
        /// <param name="btam_id">Initial value of the btam_id property.</param>
        /// <param name="tanf_id">Initial value of the tanf_id property.</param>
        /// <param name="tanf_naptol">Initial value of the tanf_naptol property.</param>
        public static Tamtanf CreateTamtanf(global::System.Int32 btam_id, global::System.Int32 tanf_id, global::System.DateTime tanf_naptol)
        {
            Tamtanf tamTanf = new Tamtanf();
            tamTanf.btam_id = btam_id;
            tamTanf.tanf_id = tanf_id;
            tamTanf.tanf_naptol = tanf_naptol;
            return tamTanf;
        }
        /// <summary>
        /// There are no comments for btam_id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 btam_id
        {
            get
            {
                return _btam_id;
            }
            set
            {
                if (_btam_id != value)
                {
                    ReportPropertyChanging("btam_id");
                    _btam_id = StructuralObject.SetValidValue(value, "btam_id");
                    ReportPropertyChanged("btam_id");
                }
            }
        }
        private global::System.Int32 _btam_id;
        /// <summary>
        /// There are no comments for tanf_id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 tanf_id
        {
            get
            {
                return _tanf_id;
            }
            set
            {
                if (_tanf_id != value)
                {
                    ReportPropertyChanging("tanf_id");
                    _tanf_id = StructuralObject.SetValidValue(value, "tanf_id");
                    ReportPropertyChanged("tanf_id");
                }
            }
        }
        private global::System.Int32 _tanf_id;
        /// <summary>
        /// There are no comments for tanf_naptol in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime tanf_naptol
        {
            get
            {
                return _tanf_naptol;
            }
            set
            {
                ReportPropertyChanging("tanf_naptol");
                _tanf_naptol = StructuralObject.SetValidValue(value, "tanf_naptol");
                ReportPropertyChanged("tanf_naptol");
            }
        }
        private global::System.DateTime _tanf_naptol;
        /// <summary>
        /// There are no comments for tanf_napig in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> tanf_napig
        {
            get
            {
                return _tanf_napig;
            }
            set
            {
                ReportPropertyChanging("tanf_napig");
                _tanf_napig = StructuralObject.SetValidValue(value, "tanf_napig");
                ReportPropertyChanged("tanf_napig");
            }
        }
        private Nullable<global::System.DateTime> _tanf_napig;
        /// <summary>
        /// There are no comments for tanf_leir in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tanf_leir
        {
            get
            {
                return _tanf_leir;
            }
            set
            {
                ReportPropertyChanging("tanf_leir");
                _tanf_leir = StructuralObject.SetValidValue(value, true, "tanf_leir");
                ReportPropertyChanged("tanf_leir");
            }
        }
        private global::System.String _tanf_leir;
        /// <summary>
        /// There are no comments for tanf_teljora in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> tanf_teljora
        {
            get
            {
                return _tanf_teljora;
            }
            set
            {
                ReportPropertyChanging("tanf_teljora");
                _tanf_teljora = StructuralObject.SetValidValue(value, "tanf_teljora");
                ReportPropertyChanged("tanf_teljora");
            }
        }
        private Nullable<global::System.Decimal> _tanf_teljora;    
    }
    /// <summary>
    /// There are no comments for Tartosalla in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Tartosalla")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Tartosalla : EntityObject
    {
        /// <summary>
        /// Create a new Tartosalla object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="tall_id">Initial value of the tall_id property.</param>
        /// <param name="tall_naptol">Initial value of the tall_naptol property.</param>
        public static Tartosalla CreateTartosalla(global::System.Int32 dolg_alk_id, global::System.Int32 tall_id, global::System.DateTime tall_naptol)
        {
            Tartosalla tartosalla = new Tartosalla();
            tartosalla.dolg_alk_id = dolg_alk_id;
            tartosalla.tall_id = tall_id;
            tartosalla.tall_naptol = tall_naptol;
            return tartosalla;
        }
        /// <summary>
        /// There are no comments for dolg_alk_id in the schema.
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
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        /// <summary>
        /// There are no comments for tall_id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 tall_id
        {
            get
            {
                return _tall_id;
            }
            set
            {
                if (_tall_id != value)
                {
                    ReportPropertyChanging("tall_id");
                    _tall_id = StructuralObject.SetValidValue(value, "tall_id");
                    ReportPropertyChanged("tall_id");
                }
            }
        }
        private global::System.Int32 _tall_id;
        /// <summary>
        /// There are no comments for tall_naptol in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime tall_naptol
        {
            get
            {
                return _tall_naptol;
            }
            set
            {
                ReportPropertyChanging("tall_naptol");
                _tall_naptol = StructuralObject.SetValidValue(value, "tall_naptol");
                ReportPropertyChanged("tall_naptol");
            }
        }
        private global::System.DateTime _tall_naptol;
        /// <summary>
        /// There are no comments for tall_napig in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> tall_napig
        {
            get
            {
                return _tall_napig;
            }
            set
            {
                ReportPropertyChanging("tall_napig");
                _tall_napig = StructuralObject.SetValidValue(value, "tall_napig");
                ReportPropertyChanged("tall_napig");
            }
        }
        private Nullable<global::System.DateTime> _tall_napig;
        /// <summary>
        /// There are no comments for tall_tipus in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> tall_tipus
        {
            get
            {
                return _tall_tipus;
            }
            set
            {
                ReportPropertyChanging("tall_tipus");
                _tall_tipus = StructuralObject.SetValidValue(value, "tall_tipus");
                ReportPropertyChanged("tall_tipus");
            }
        }
        private Nullable<global::System.Int16> _tall_tipus;
        /// <summary>
        /// There are no comments for tall_megj in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tall_megj
        {
            get
            {
                return _tall_megj;
            }
            set
            {
                ReportPropertyChanging("tall_megj");
                _tall_megj = StructuralObject.SetValidValue(value, true, "tall_megj");
                ReportPropertyChanged("tall_megj");
            }
        }
        private global::System.String _tall_megj;
        /// <summary>
        /// There are no comments for tall_torolt in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> tall_torolt
        {
            get
            {
                return _tall_torolt;
            }
            set
            {
                ReportPropertyChanging("tall_torolt");
                _tall_torolt = StructuralObject.SetValidValue(value, "tall_torolt");
                ReportPropertyChanged("tall_torolt");
            }
        }
        private Nullable<global::System.Int16> _tall_torolt;    
    }
}
