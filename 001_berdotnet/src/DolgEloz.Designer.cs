namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgEloz")]
    public class DolgEloz : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DolgEloz object.
        /// </summary>
        /// <param name="deloz_azon">Initial value of the deloz_azon property.</param>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="vezeteknev">Initial value of the vezeteknev property.</param>
        /// <param name="dolg_tipus">Initial value of the dolg_tipus property.</param>
        public static DolgEloz CreateDolgEloz(global::System.Int32 deloz_azon, global::System.Int32 dolg_kod, global::System.String vezeteknev, global::System.Int16 dolg_tipus)
        {
            DolgEloz dolgEloz = new DolgEloz();
            dolgEloz.deloz_azon = deloz_azon;
            dolgEloz.dolg_kod = dolg_kod;
            dolgEloz.vezeteknev = vezeteknev;
            dolgEloz.dolg_tipus = dolg_tipus;
            return dolgEloz;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 deloz_azon
        {
            get
            {
                return _deloz_azon;
            }
            set
            {
                if (_deloz_azon != value)
                {
                    ReportPropertyChanging("deloz_azon");
                    _deloz_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "deloz_azon");
                    ReportPropertyChanged("deloz_azon");
                }
            }
        }
        private global::System.Int32 _deloz_azon;
        private global::System.Int32 _dolg_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dolg_kod
        {
            get
            {
                return _dolg_kod;
            }
            set
            {
                ReportPropertyChanging("dolg_kod");
                _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                ReportPropertyChanged("dolg_kod");
            }
        }
        private string _torzsszam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string torzsszam
        {
            get
            {
                return _torzsszam;
            }
            set
            {
                ReportPropertyChanging("torzsszam");
                _torzsszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "torzsszam");
                ReportPropertyChanged("torzsszam");
            }
        }
        private global::System.Nullable<global::System.DateTime> _dolg_kezddat;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> dolg_kezddat
        {
            get
            {
                return _dolg_kezddat;
            }
            set
            {
                ReportPropertyChanging("dolg_kezddat");
                _dolg_kezddat = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kezddat");
                ReportPropertyChanged("dolg_kezddat");
            }
        }
        private global::System.Nullable<global::System.DateTime> _dolg_vegdat;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> dolg_vegdat
        {
            get
            {
                return _dolg_vegdat;
            }
            set
            {
                ReportPropertyChanging("dolg_vegdat");
                _dolg_vegdat = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_vegdat");
                ReportPropertyChanged("dolg_vegdat");
            }
        }
        private string _adoszam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string adoszam
        {
            get
            {
                return _adoszam;
            }
            set
            {
                ReportPropertyChanging("adoszam");
                _adoszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "adoszam");
                ReportPropertyChanged("adoszam");
            }
        }
        private string _tajszam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string tajszam
        {
            get
            {
                return _tajszam;
            }
            set
            {
                ReportPropertyChanging("tajszam");
                _tajszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "tajszam");
                ReportPropertyChanged("tajszam");
            }
        }
        private string _titulus;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string titulus
        {
            get
            {
                return _titulus;
            }
            set
            {
                ReportPropertyChanging("titulus");
                _titulus = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "titulus");
                ReportPropertyChanged("titulus");
            }
        }
        private string _vezeteknev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string vezeteknev
        {
            get
            {
                return _vezeteknev;
            }
            set
            {
                ReportPropertyChanging("vezeteknev");
                _vezeteknev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "vezeteknev");
                ReportPropertyChanged("vezeteknev");
            }
        }
        private string _utonev1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string utonev1
        {
            get
            {
                return _utonev1;
            }
            set
            {
                ReportPropertyChanging("utonev1");
                _utonev1 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "utonev1");
                ReportPropertyChanged("utonev1");
            }
        }
        private string _utonev2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string utonev2
        {
            get
            {
                return _utonev2;
            }
            set
            {
                ReportPropertyChanging("utonev2");
                _utonev2 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "utonev2");
                ReportPropertyChanged("utonev2");
            }
        }
        private string _szvezeteknev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string szvezeteknev
        {
            get
            {
                return _szvezeteknev;
            }
            set
            {
                ReportPropertyChanging("szvezeteknev");
                _szvezeteknev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "szvezeteknev");
                ReportPropertyChanged("szvezeteknev");
            }
        }
        private string _szutonev1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string szutonev1
        {
            get
            {
                return _szutonev1;
            }
            set
            {
                ReportPropertyChanging("szutonev1");
                _szutonev1 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "szutonev1");
                ReportPropertyChanged("szutonev1");
            }
        }
        private string _szutonev2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string szutonev2
        {
            get
            {
                return _szutonev2;
            }
            set
            {
                ReportPropertyChanging("szutonev2");
                _szutonev2 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "szutonev2");
                ReportPropertyChanged("szutonev2");
            }
        }
        private string _avezeteknev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string avezeteknev
        {
            get
            {
                return _avezeteknev;
            }
            set
            {
                ReportPropertyChanging("avezeteknev");
                _avezeteknev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "avezeteknev");
                ReportPropertyChanged("avezeteknev");
            }
        }
        private string _autonev1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string autonev1
        {
            get
            {
                return _autonev1;
            }
            set
            {
                ReportPropertyChanging("autonev1");
                _autonev1 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "autonev1");
                ReportPropertyChanged("autonev1");
            }
        }
        private string _autonev2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string autonev2
        {
            get
            {
                return _autonev2;
            }
            set
            {
                ReportPropertyChanging("autonev2");
                _autonev2 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "autonev2");
                ReportPropertyChanged("autonev2");
            }
        }
        private string _szulorszag;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string szulorszag
        {
            get
            {
                return _szulorszag;
            }
            set
            {
                ReportPropertyChanging("szulorszag");
                _szulorszag = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "szulorszag");
                ReportPropertyChanged("szulorszag");
            }
        }
        private string _szulhely;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string szulhely
        {
            get
            {
                return _szulhely;
            }
            set
            {
                ReportPropertyChanging("szulhely");
                _szulhely = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "szulhely");
                ReportPropertyChanged("szulhely");
            }
        }
        private global::System.Nullable<global::System.DateTime> _szuldat;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> szuldat
        {
            get
            {
                return _szuldat;
            }
            set
            {
                ReportPropertyChanging("szuldat");
                _szuldat = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "szuldat");
                ReportPropertyChanged("szuldat");
            }
        }
        private global::System.Nullable<global::System.Int16> _neme;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> neme
        {
            get
            {
                return _neme;
            }
            set
            {
                ReportPropertyChanging("neme");
                _neme = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "neme");
                ReportPropertyChanged("neme");
            }
        }
        private string _szemelyiszam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string szemelyiszam
        {
            get
            {
                return _szemelyiszam;
            }
            set
            {
                ReportPropertyChanging("szemelyiszam");
                _szemelyiszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "szemelyiszam");
                ReportPropertyChanged("szemelyiszam");
            }
        }
        private string _nytorzsszam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string nytorzsszam
        {
            get
            {
                return _nytorzsszam;
            }
            set
            {
                ReportPropertyChanging("nytorzsszam");
                _nytorzsszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "nytorzsszam");
                ReportPropertyChanged("nytorzsszam");
            }
        }
        private global::System.Nullable<global::System.Int32> _iskkod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> iskkod
        {
            get
            {
                return _iskkod;
            }
            set
            {
                ReportPropertyChanging("iskkod");
                _iskkod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "iskkod");
                ReportPropertyChanged("iskkod");
            }
        }
        private string _nevnap;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string nevnap
        {
            get
            {
                return _nevnap;
            }
            set
            {
                ReportPropertyChanging("nevnap");
                _nevnap = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "nevnap");
                ReportPropertyChanged("nevnap");
            }
        }
        private global::System.Nullable<global::System.Int16> _ekhos;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> ekhos
        {
            get
            {
                return _ekhos;
            }
            set
            {
                ReportPropertyChanging("ekhos");
                _ekhos = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ekhos");
                ReportPropertyChanged("ekhos");
            }
        }
        private string _lakcim;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string lakcim
        {
            get
            {
                return _lakcim;
            }
            set
            {
                ReportPropertyChanging("lakcim");
                _lakcim = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "lakcim");
                ReportPropertyChanged("lakcim");
            }
        }
        private string _ideigleneslakcim;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ideigleneslakcim
        {
            get
            {
                return _ideigleneslakcim;
            }
            set
            {
                ReportPropertyChanging("ideigleneslakcim");
                _ideigleneslakcim = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ideigleneslakcim");
                ReportPropertyChanged("ideigleneslakcim");
            }
        }
        private global::System.Nullable<global::System.Int16> _csaladiallapot;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> csaladiallapot
        {
            get
            {
                return _csaladiallapot;
            }
            set
            {
                ReportPropertyChanging("csaladiallapot");
                _csaladiallapot = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "csaladiallapot");
                ReportPropertyChanged("csaladiallapot");
            }
        }
        private string _allampolg;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string allampolg
        {
            get
            {
                return _allampolg;
            }
            set
            {
                ReportPropertyChanging("allampolg");
                _allampolg = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "allampolg");
                ReportPropertyChanged("allampolg");
            }
        }
        private string _szemigszam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string szemigszam
        {
            get
            {
                return _szemigszam;
            }
            set
            {
                ReportPropertyChanging("szemigszam");
                _szemigszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "szemigszam");
                ReportPropertyChanged("szemigszam");
            }
        }
        private string _utlevel;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string utlevel
        {
            get
            {
                return _utlevel;
            }
            set
            {
                ReportPropertyChanging("utlevel");
                _utlevel = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "utlevel");
                ReportPropertyChanged("utlevel");
            }
        }
        private string _bankszam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string bankszam
        {
            get
            {
                return _bankszam;
            }
            set
            {
                ReportPropertyChanging("bankszam");
                _bankszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "bankszam");
                ReportPropertyChanged("bankszam");
            }
        }
        private string _kedvezmenyezett;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string kedvezmenyezett
        {
            get
            {
                return _kedvezmenyezett;
            }
            set
            {
                ReportPropertyChanging("kedvezmenyezett");
                _kedvezmenyezett = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "kedvezmenyezett");
                ReportPropertyChanged("kedvezmenyezett");
            }
        }
        private global::System.Nullable<global::System.Decimal> _evesnyug;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> evesnyug
        {
            get
            {
                return _evesnyug;
            }
            set
            {
                ReportPropertyChanging("evesnyug");
                _evesnyug = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "evesnyug");
                ReportPropertyChanged("evesnyug");
            }
        }
        private global::System.Nullable<global::System.DateTime> _nyugjkezd;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> nyugjkezd
        {
            get
            {
                return _nyugjkezd;
            }
            set
            {
                ReportPropertyChanging("nyugjkezd");
                _nyugjkezd = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyugjkezd");
                ReportPropertyChanged("nyugjkezd");
            }
        }
        private string _telefon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string telefon
        {
            get
            {
                return _telefon;
            }
            set
            {
                ReportPropertyChanging("telefon");
                _telefon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "telefon");
                ReportPropertyChanged("telefon");
            }
        }
        private string _email;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string email
        {
            get
            {
                return _email;
            }
            set
            {
                ReportPropertyChanging("email");
                _email = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "email");
                ReportPropertyChanged("email");
            }
        }
        private string _dolg_tovabbi;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string dolg_tovabbi
        {
            get
            {
                return _dolg_tovabbi;
            }
            set
            {
                ReportPropertyChanging("dolg_tovabbi");
                _dolg_tovabbi = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dolg_tovabbi");
                ReportPropertyChanged("dolg_tovabbi");
            }
        }
        private global::System.Nullable<global::System.Int32> _dolg_ucsop;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> dolg_ucsop
        {
            get
            {
                return _dolg_ucsop;
            }
            set
            {
                ReportPropertyChanging("dolg_ucsop");
                _dolg_ucsop = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_ucsop");
                ReportPropertyChanged("dolg_ucsop");
            }
        }
        private global::System.Int16 _dolg_tipus;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 dolg_tipus
        {
            get
            {
                return _dolg_tipus;
            }
            set
            {
                ReportPropertyChanging("dolg_tipus");
                _dolg_tipus = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_tipus");
                ReportPropertyChanged("dolg_tipus");
            }
        }
        private string _nemtermadat;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string nemtermadat
        {
            get
            {
                return _nemtermadat;
            }
            set
            {
                ReportPropertyChanging("nemtermadat");
                _nemtermadat = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "nemtermadat");
                ReportPropertyChanged("nemtermadat");
            }
        }
        private string _dolg_egyeb;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string dolg_egyeb
        {
            get
            {
                return _dolg_egyeb;
            }
            set
            {
                ReportPropertyChanging("dolg_egyeb");
                _dolg_egyeb = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dolg_egyeb");
                ReportPropertyChanged("dolg_egyeb");
            }
        }

        #endregion

    }
}
