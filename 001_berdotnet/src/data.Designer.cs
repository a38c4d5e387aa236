namespace berdotnet
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Szabtip")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Szabtip : EntityObject
    {
        public static Szabtip CreateSzabtip(global::System.String szabtip_azon)
        {
            Szabtip szabtip = new Szabtip();
            szabtip.szabtip_azon = szabtip_azon;
            return szabtip;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String szabtip_azon
        {
            get
            {
                return _szabtip_azon;
            }
            set
            {
                if (_szabtip_azon != value)
                {
                    ReportPropertyChanging("szabtip_azon");
                    _szabtip_azon = StructuralObject.SetValidValue(value, false, "szabtip_azon");
                    ReportPropertyChanged("szabtip_azon");
                }
            }
        }
        private global::System.String _szabtip_azon;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szabtip_megnev
        {
            get
            {
                return _szabtip_megnev;
            }
            set
            {
                ReportPropertyChanging("szabtip_megnev");
                _szabtip_megnev = StructuralObject.SetValidValue(value, true, "szabtip_megnev");
                ReportPropertyChanged("szabtip_megnev");
            }
        }
        private global::System.String _szabtip_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szabtip_arfix
        {
            get
            {
                return _szabtip_arfix;
            }
            set
            {
                ReportPropertyChanging("szabtip_arfix");
                _szabtip_arfix = StructuralObject.SetValidValue(value, "szabtip_arfix");
                ReportPropertyChanged("szabtip_arfix");
            }
        }
        private Nullable<global::System.Int16> _szabtip_arfix;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szabtip_haszn
        {
            get
            {
                return _szabtip_haszn;
            }
            set
            {
                ReportPropertyChanging("szabtip_haszn");
                _szabtip_haszn = StructuralObject.SetValidValue(value, "szabtip_haszn");
                ReportPropertyChanged("szabtip_haszn");
            }
        }
        private Nullable<global::System.Int16> _szabtip_haszn;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Szakk")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Szakk : EntityObject
    {
        public static Szakk CreateSzakk(global::System.Int32 szakk_azon)
        {
            Szakk szakk = new Szakk();
            szakk.szakk_azon = szakk_azon;
            return szakk;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 szakk_azon
        {
            get
            {
                return _szakk_azon;
            }
            set
            {
                if (_szakk_azon != value)
                {
                    ReportPropertyChanging("szakk_azon");
                    _szakk_azon = StructuralObject.SetValidValue(value, "szakk_azon");
                    ReportPropertyChanged("szakk_azon");
                }
            }
        }
        private global::System.Int32 _szakk_azon;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szakk_megnev
        {
            get
            {
                return _szakk_megnev;
            }
            set
            {
                ReportPropertyChanging("szakk_megnev");
                _szakk_megnev = StructuralObject.SetValidValue(value, true, "szakk_megnev");
                ReportPropertyChanged("szakk_megnev");
            }
        }
        private global::System.String _szakk_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szakk_haszn
        {
            get
            {
                return _szakk_haszn;
            }
            set
            {
                ReportPropertyChanging("szakk_haszn");
                _szakk_haszn = StructuralObject.SetValidValue(value, "szakk_haszn");
                ReportPropertyChanged("szakk_haszn");
            }
        }
        private Nullable<global::System.Int16> _szakk_haszn;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Szakkj08")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Szakkj08 : EntityObject
    {
        public static Szakkj08 CreateSzakkj08(global::System.String szakkj_kod)
        {
            Szakkj08 szakkj08 = new Szakkj08();
            szakkj08.szakkj_kod = szakkj_kod;
            return szakkj08;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String szakkj_kod
        {
            get
            {
                return _szakkj_kod;
            }
            set
            {
                if (_szakkj_kod != value)
                {
                    ReportPropertyChanging("szakkj_kod");
                    _szakkj_kod = StructuralObject.SetValidValue(value, false, "szakkj_kod");
                    ReportPropertyChanged("szakkj_kod");
                }
            }
        }
        private global::System.String _szakkj_kod;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szakkj_megnev
        {
            get
            {
                return _szakkj_megnev;
            }
            set
            {
                ReportPropertyChanging("szakkj_megnev");
                _szakkj_megnev = StructuralObject.SetValidValue(value, true, "szakkj_megnev");
                ReportPropertyChanged("szakkj_megnev");
            }
        }
        private global::System.String _szakkj_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szakkj_haszn
        {
            get
            {
                return _szakkj_haszn;
            }
            set
            {
                ReportPropertyChanging("szakkj_haszn");
                _szakkj_haszn = StructuralObject.SetValidValue(value, "szakkj_haszn");
                ReportPropertyChanged("szakkj_haszn");
            }
        }
        private Nullable<global::System.Int16> _szakkj_haszn;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Szakkj25")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Szakkj25 : EntityObject
    {
        public static Szakkj25 CreateSzakkj25(global::System.String szakkj_kod)
        {
            Szakkj25 szakkj25 = new Szakkj25();
            szakkj25.szakkj_kod = szakkj_kod;
            return szakkj25;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String szakkj_kod
        {
            get
            {
                return _szakkj_kod;
            }
            set
            {
                if (_szakkj_kod != value)
                {
                    ReportPropertyChanging("szakkj_kod");
                    _szakkj_kod = StructuralObject.SetValidValue(value, false, "szakkj_kod");
                    ReportPropertyChanged("szakkj_kod");
                }
            }
        }
        private global::System.String _szakkj_kod;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szakkj_megnev
        {
            get
            {
                return _szakkj_megnev;
            }
            set
            {
                ReportPropertyChanging("szakkj_megnev");
                _szakkj_megnev = StructuralObject.SetValidValue(value, true, "szakkj_megnev");
                ReportPropertyChanged("szakkj_megnev");
            }
        }
        private global::System.String _szakkj_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szakkj_haszn
        {
            get
            {
                return _szakkj_haszn;
            }
            set
            {
                ReportPropertyChanging("szakkj_haszn");
                _szakkj_haszn = StructuralObject.SetValidValue(value, "szakkj_haszn");
                ReportPropertyChanged("szakkj_haszn");
            }
        }
        private Nullable<global::System.Int16> _szakkj_haszn;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Szerztip")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Szerztip : EntityObject
    {
        public static Szerztip CreateSzerztip(global::System.Int32 szerztip_kod)
        {
            Szerztip szerztip = new Szerztip();
            szerztip.szerztip_kod = szerztip_kod;
            return szerztip;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 szerztip_kod
        {
            get
            {
                return _szerztip_kod;
            }
            set
            {
                if (_szerztip_kod != value)
                {
                    ReportPropertyChanging("szerztip_kod");
                    _szerztip_kod = StructuralObject.SetValidValue(value, "szerztip_kod");
                    ReportPropertyChanged("szerztip_kod");
                }
            }
        }
        private global::System.Int32 _szerztip_kod;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szerztip_megnev
        {
            get
            {
                return _szerztip_megnev;
            }
            set
            {
                ReportPropertyChanging("szerztip_megnev");
                _szerztip_megnev = StructuralObject.SetValidValue(value, true, "szerztip_megnev");
                ReportPropertyChanged("szerztip_megnev");
            }
        }
        private global::System.String _szerztip_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szerztip_szov
        {
            get
            {
                return _szerztip_szov;
            }
            set
            {
                ReportPropertyChanging("szerztip_szov");
                _szerztip_szov = StructuralObject.SetValidValue(value, true, "szerztip_szov");
                ReportPropertyChanged("szerztip_szov");
            }
        }
        private global::System.String _szerztip_szov;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szerztip_haszn
        {
            get
            {
                return _szerztip_haszn;
            }
            set
            {
                ReportPropertyChanging("szerztip_haszn");
                _szerztip_haszn = StructuralObject.SetValidValue(value, "szerztip_haszn");
                ReportPropertyChanged("szerztip_haszn");
            }
        }
        private Nullable<global::System.Int16> _szerztip_haszn;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Teaor08")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Teaor08 : EntityObject
    {
        public static Teaor08 CreateTeaor08(global::System.String teaor_kod)
        {
            Teaor08 teaor08 = new Teaor08();
            teaor08.teaor_kod = teaor_kod;
            return teaor08;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String teaor_kod
        {
            get
            {
                return _teaor_kod;
            }
            set
            {
                if (_teaor_kod != value)
                {
                    ReportPropertyChanging("teaor_kod");
                    _teaor_kod = StructuralObject.SetValidValue(value, false, "teaor_kod");
                    ReportPropertyChanged("teaor_kod");
                }
            }
        }
        private global::System.String _teaor_kod;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String teaor_megnev
        {
            get
            {
                return _teaor_megnev;
            }
            set
            {
                ReportPropertyChanging("teaor_megnev");
                _teaor_megnev = StructuralObject.SetValidValue(value, true, "teaor_megnev");
                ReportPropertyChanged("teaor_megnev");
            }
        }
        private global::System.String _teaor_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> teaor_haszn
        {
            get
            {
                return _teaor_haszn;
            }
            set
            {
                ReportPropertyChanging("teaor_haszn");
                _teaor_haszn = StructuralObject.SetValidValue(value, "teaor_haszn");
                ReportPropertyChanged("teaor_haszn");
            }
        }
        private Nullable<global::System.Int16> _teaor_haszn;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Teaor25")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Teaor25 : EntityObject
    {
        public static Teaor25 CreateTeaor25(global::System.String teaor_kod)
        {
            Teaor25 teaor25 = new Teaor25();
            teaor25.teaor_kod = teaor_kod;
            return teaor25;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String teaor_kod
        {
            get
            {
                return _teaor_kod;
            }
            set
            {
                if (_teaor_kod != value)
                {
                    ReportPropertyChanging("teaor_kod");
                    _teaor_kod = StructuralObject.SetValidValue(value, false, "teaor_kod");
                    ReportPropertyChanged("teaor_kod");
                }
            }
        }
        private global::System.String _teaor_kod;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String teaor_megnev
        {
            get
            {
                return _teaor_megnev;
            }
            set
            {
                ReportPropertyChanging("teaor_megnev");
                _teaor_megnev = StructuralObject.SetValidValue(value, true, "teaor_megnev");
                ReportPropertyChanged("teaor_megnev");
            }
        }
        private global::System.String _teaor_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> teaor_haszn
        {
            get
            {
                return _teaor_haszn;
            }
            set
            {
                ReportPropertyChanging("teaor_haszn");
                _teaor_haszn = StructuralObject.SetValidValue(value, "teaor_haszn");
                ReportPropertyChanged("teaor_haszn");
            }
        }
        private Nullable<global::System.Int16> _teaor_haszn;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Titulus")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Titulus : EntityObject
    {
        public static Titulus CreateTitulus(global::System.String titulus1)
        {
            Titulus titulus = new Titulus();
            titulus.titulus = titulus1;
            return titulus;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String titulus
        {
            get
            {
                return _titulus;
            }
            set
            {
                if (_titulus != value)
                {
                    ReportPropertyChanging("titulus");
                    _titulus = StructuralObject.SetValidValue(value, false, "titulus");
                    ReportPropertyChanged("titulus");
                }
            }
        }
        private global::System.String _titulus;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String titulus_jelentes
        {
            get
            {
                return _titulus_jelentes;
            }
            set
            {
                ReportPropertyChanging("titulus_jelentes");
                _titulus_jelentes = StructuralObject.SetValidValue(value, true, "titulus_jelentes");
                ReportPropertyChanged("titulus_jelentes");
            }
        }
        private global::System.String _titulus_jelentes;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="UjEValt")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class UjEValt : EntityObject
    {
        public static UjEValt CreateUjEValt(global::System.String vnev, global::System.String vleir)
        {
            UjEValt ujEValt = new UjEValt();
            ujEValt.vnev = vnev;
            ujEValt.vleir = vleir;
            return ujEValt;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String vnev
        {
            get
            {
                return _vnev;
            }
            set
            {
                if (_vnev != value)
                {
                    ReportPropertyChanging("vnev");
                    _vnev = StructuralObject.SetValidValue(value, false, "vnev");
                    ReportPropertyChanged("vnev");
                }
            }
        }
        private global::System.String _vnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String vleir
        {
            get
            {
                return _vleir;
            }
            set
            {
                ReportPropertyChanging("vleir");
                _vleir = StructuralObject.SetValidValue(value, false, "vleir");
                ReportPropertyChanged("vleir");
            }
        }
        private global::System.String _vleir;
    }

    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="UjEValtErv")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class UjEValtErv : EntityObject
    {
        public static UjEValtErv CreateUjEValtErv(global::System.String vnev, global::System.DateTime erv_tol)
        {
            UjEValtErv ujEValtErv = new UjEValtErv();
            ujEValtErv.vnev = vnev;
            ujEValtErv.erv_tol = erv_tol;
            return ujEValtErv;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String vnev
        {
            get
            {
                return _vnev;
            }
            set
            {
                if (_vnev != value)
                {
                    ReportPropertyChanging("vnev");
                    _vnev = StructuralObject.SetValidValue(value, false, "vnev");
                    ReportPropertyChanged("vnev");
                }
            }
        }
        private global::System.String _vnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime erv_tol
        {
            get
            {
                return _erv_tol;
            }
            set
            {
                if (_erv_tol != value)
                {
                    ReportPropertyChanging("erv_tol");
                    _erv_tol = StructuralObject.SetValidValue(value, "erv_tol");
                    ReportPropertyChanged("erv_tol");
                }
            }
        }
        private global::System.DateTime _erv_tol;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> ertek
        {
            get
            {
                return _ertek;
            }
            set
            {
                ReportPropertyChanging("ertek");
                _ertek = StructuralObject.SetValidValue(value, "ertek");
                ReportPropertyChanged("ertek");
            }
        }
        private Nullable<global::System.Decimal> _ertek;
    }
}
