namespace berdotnet
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Infrastructure;
    using System.Runtime.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgIskVeg")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DolgIskVeg : EntityObject
    {
        public static DolgIskVeg CreateDolgIskVeg(int dolg_kod, global::System.DateTime erv_kezd, int isk_veg, int szakk_szint)
        {
            DolgIskVeg dolgIskVeg = new DolgIskVeg();
            dolgIskVeg.dolg_kod = dolg_kod;
            dolgIskVeg.erv_kezd = erv_kezd;
            dolgIskVeg.isk_veg = isk_veg;
            dolgIskVeg.szakk_szint = szakk_szint;
            return dolgIskVeg;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_kod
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
        private int _dolg_kod;
        partial void OndolgKodChanging(int value);
        partial void OndolgKodChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime erv_kezd
        {
            get
            {
                return _erv_kezd;
            }
            set
            {
                if (_erv_kezd != value)
                {
                    Onerv_kezdChanging(value);
                    ReportPropertyChanging("erv_kezd");
                    _erv_kezd = StructuralObject.SetValidValue(value, "erv_kezd");
                    ReportPropertyChanged("erv_kezd");
                    Onerv_kezdChanged();
                }
            }
        }
        private global::System.DateTime _erv_kezd;
        partial void Onerv_kezdChanging(global::System.DateTime value);
        partial void Onerv_kezdChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int isk_veg
        {
            get
            {
                return _isk_veg;
            }
            set
            {
                Onisk_vegChanging(value);
                ReportPropertyChanging("isk_veg");
                _isk_veg = StructuralObject.SetValidValue(value, "isk_veg");
                ReportPropertyChanged("isk_veg");
                Onisk_vegChanged();
            }
        }
        private int _isk_veg;
        partial void Onisk_vegChanging(int value);
        partial void Onisk_vegChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int szakk_szint
        {
            get
            {
                return _szakk_szint;
            }
            set
            {
                Onszakk_szintChanging(value);
                ReportPropertyChanging("szakk_szint");
                _szakk_szint = StructuralObject.SetValidValue(value, "szakk_szint");
                ReportPropertyChanged("szakk_szint");
                Onszakk_szintChanged();
            }
        }
        private int _szakk_szint;
        partial void Onszakk_szintChanging(int value);
        partial void Onszakk_szintChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string megj
        {
            get
            {
                return _megj;
            }
            set
            {
                OnmegjChanging(value);
                ReportPropertyChanging("megj");
                _megj = StructuralObject.SetValidValue(value, true, "megj");
                ReportPropertyChanged("megj");
                OnmegjChanged();
            }
        }
        private string _megj;
        partial void OnmegjChanging(string value);
        partial void OnmegjChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> isk_veg_KSH
        {
            get
            {
                return _isk_veg_KSH;
            }
            set
            {
                Onisk_veg_KSHChanging(value);
                ReportPropertyChanging("isk_veg_KSH");
                _isk_veg_KSH = StructuralObject.SetValidValue(value, "isk_veg_KSH");
                ReportPropertyChanged("isk_veg_KSH");
                Onisk_veg_KSHChanged();
            }
        }
        private Nullable<int> _isk_veg_KSH;
        partial void Onisk_veg_KSHChanging(Nullable<int> value);
        partial void Onisk_veg_KSHChanged();
    }

    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgKep")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DolgKep : EntityObject
    {
        public static DolgKep CreateDolgKep(int dolg_kod, int kep_azon)
        {
            DolgKep dolgKep = new DolgKep();
            dolgKep.dolg_kod = dolg_kod;
            dolgKep.kep_azon = kep_azon;
            return dolgKep;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_kod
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
        private int _dolg_kod;
        partial void OndolgKodChanging(int value);
        partial void OndolgKodChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int kep_azon
        {
            get
            {
                return _kep_azon;
            }
            set
            {
                if (_kep_azon != value)
                {
                    Onkep_azonChanging(value);
                    ReportPropertyChanging("kep_azon");
                    _kep_azon = StructuralObject.SetValidValue(value, "kep_azon");
                    ReportPropertyChanged("kep_azon");
                    Onkep_azonChanged();
                }
            }
        }
        private int _kep_azon;
        partial void Onkep_azonChanging(int value);
        partial void Onkep_azonChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] kep
        {
            get
            {
                return StructuralObject.GetValidValue(_kep);
            }
            set
            {
                OnkepChanging(value);
                ReportPropertyChanging("kep");
                _kep = StructuralObject.SetValidValue(value, true, "kep");
                ReportPropertyChanged("kep");
                OnkepChanged();
            }
        }
        private byte[] _kep;
        partial void OnkepChanging(byte[] value);
        partial void OnkepChanged();
    }

    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgLetilt")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DolgLetilt : EntityObject
    {
        public static DolgLetilt CreateDolgLetilt(int dolg_kod, int dletilt_azon, string dletilt_megnev, int letilt_tipus, decimal dletilt_prior, short birosagi_vegzes)
        {
            DolgLetilt dolgLetilt = new DolgLetilt();
            dolgLetilt.dolg_kod = dolg_kod;
            dolgLetilt.dletilt_azon = dletilt_azon;
            dolgLetilt.dletilt_megnev = dletilt_megnev;
            dolgLetilt.letilt_tipus = letilt_tipus;
            dolgLetilt.dletilt_prior = dletilt_prior;
            dolgLetilt.birosagi_vegzes = birosagi_vegzes;
            return dolgLetilt;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_kod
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
        private int _dolg_kod;
        partial void OndolgKodChanging(int value);
        partial void OndolgKodChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dletilt_azon
        {
            get
            {
                return _dletilt_azon;
            }
            set
            {
                if (_dletilt_azon != value)
                {
                    Ondletilt_azonChanging(value);
                    ReportPropertyChanging("dletilt_azon");
                    _dletilt_azon = StructuralObject.SetValidValue(value, "dletilt_azon");
                    ReportPropertyChanged("dletilt_azon");
                    Ondletilt_azonChanged();
                }
            }
        }
        private int _dletilt_azon;
        partial void Ondletilt_azonChanging(int value);
        partial void Ondletilt_azonChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string dletilt_megnev
        {
            get
            {
                return _dletilt_megnev;
            }
            set
            {
                Ondletilt_megnevChanging(value);
                ReportPropertyChanging("dletilt_megnev");
                _dletilt_megnev = StructuralObject.SetValidValue(value, false, "dletilt_megnev");
                ReportPropertyChanged("dletilt_megnev");
                Ondletilt_megnevChanged();
            }
        }
        private string _dletilt_megnev;
        partial void Ondletilt_megnevChanging(string value);
        partial void Ondletilt_megnevChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int letilt_tipus
        {
            get
            {
                return _letilt_tipus;
            }
            set
            {
                Onletilt_tipusChanging(value);
                ReportPropertyChanging("letilt_tipus");
                _letilt_tipus = StructuralObject.SetValidValue(value, "letilt_tipus");
                ReportPropertyChanged("letilt_tipus");
                Onletilt_tipusChanged();
            }
        }
        private int _letilt_tipus;
        partial void Onletilt_tipusChanging(int value);
        partial void Onletilt_tipusChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> max_szaz
        {
            get
            {
                return _max_szaz;
            }
            set
            {
                Onmax_szazChanging(value);
                ReportPropertyChanging("max_szaz");
                _max_szaz = StructuralObject.SetValidValue(value, "max_szaz");
                ReportPropertyChanged("max_szaz");
                Onmax_szazChanged();
            }
        }
        private Nullable<decimal> _max_szaz;
        partial void Onmax_szazChanging(Nullable<decimal> value);
        partial void Onmax_szazChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> nincs_minnetto
        {
            get
            {
                return _nincs_minnetto;
            }
            set
            {
                Onnincs_minnettoChanging(value);
                ReportPropertyChanging("nincs_minnetto");
                _nincs_minnetto = StructuralObject.SetValidValue(value, "nincs_minnetto");
                ReportPropertyChanged("nincs_minnetto");
                Onnincs_minnettoChanged();
            }
        }
        private Nullable<short> _nincs_minnetto;
        partial void Onnincs_minnettoChanging(Nullable<short> value);
        partial void Onnincs_minnettoChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dletilt_beerk
        {
            get
            {
                return _dletilt_beerk;
            }
            set
            {
                Ondletilt_beerkChanging(value);
                ReportPropertyChanging("dletilt_beerk");
                _dletilt_beerk = StructuralObject.SetValidValue(value, "dletilt_beerk");
                ReportPropertyChanged("dletilt_beerk");
                Ondletilt_beerkChanged();
            }
        }
        private Nullable<global::System.DateTime> _dletilt_beerk;
        partial void Ondletilt_beerkChanging(Nullable<global::System.DateTime> value);
        partial void Ondletilt_beerkChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal dletilt_prior
        {
            get
            {
                return _dletilt_prior;
            }
            set
            {
                Ondletilt_priorChanging(value);
                ReportPropertyChanging("dletilt_prior");
                _dletilt_prior = StructuralObject.SetValidValue(value, "dletilt_prior");
                ReportPropertyChanged("dletilt_prior");
                Ondletilt_priorChanged();
            }
        }
        private decimal _dletilt_prior;
        partial void Ondletilt_priorChanging(decimal value);
        partial void Ondletilt_priorChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> arany_szaz
        {
            get
            {
                return _arany_szaz;
            }
            set
            {
                Onarany_szazChanging(value);
                ReportPropertyChanging("arany_szaz");
                _arany_szaz = StructuralObject.SetValidValue(value, "arany_szaz");
                ReportPropertyChanged("arany_szaz");
                Onarany_szazChanged();
            }
        }
        private Nullable<decimal> _arany_szaz;
        partial void Onarany_szazChanging(Nullable<decimal> value);
        partial void Onarany_szazChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string hatarozatszam
        {
            get
            {
                return _hatarozatszam;
            }
            set
            {
                OnhatarozatszamChanging(value);
                ReportPropertyChanging("hatarozatszam");
                _hatarozatszam = StructuralObject.SetValidValue(value, true, "hatarozatszam");
                ReportPropertyChanged("hatarozatszam");
                OnhatarozatszamChanged();
            }
        }
        private string _hatarozatszam;
        partial void OnhatarozatszamChanging(string value);
        partial void OnhatarozatszamChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string vegrehajtaskero
        {
            get
            {
                return _vegrehajtaskero;
            }
            set
            {
                OnvegrehajtaskeroChanging(value);
                ReportPropertyChanging("vegrehajtaskero");
                _vegrehajtaskero = StructuralObject.SetValidValue(value, true, "vegrehajtaskero");
                ReportPropertyChanged("vegrehajtaskero");
                OnvegrehajtaskeroChanged();
            }
        }
        private string _vegrehajtaskero;
        partial void OnvegrehajtaskeroChanging(string value);
        partial void OnvegrehajtaskeroChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string bj_jogosult
        {
            get
            {
                return _bj_jogosult;
            }
            set
            {
                Onbj_jogosultChanging(value);
                ReportPropertyChanging("bj_jogosult");
                _bj_jogosult = StructuralObject.SetValidValue(value, true, "bj_jogosult");
                ReportPropertyChanged("bj_jogosult");
                Onbj_jogosultChanged();
            }
        }
        private string _bj_jogosult;
        partial void Onbj_jogosultChanging(string value);
        partial void Onbj_jogosultChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string bj_cim
        {
            get
            {
                return _bj_cim;
            }
            set
            {
                Onbj_cimChanging(value);
                ReportPropertyChanging("bj_cim");
                _bj_cim = StructuralObject.SetValidValue(value, true, "bj_cim");
                ReportPropertyChanged("bj_cim");
                Onbj_cimChanged();
            }
        }
        private string _bj_cim;
        partial void Onbj_cimChanging(string value);
        partial void Onbj_cimChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string bj_szamla
        {
            get
            {
                return _bj_szamla;
            }
            set
            {
                Onbj_szamlaChanging(value);
                ReportPropertyChanging("bj_szamla");
                _bj_szamla = StructuralObject.SetValidValue(value, true, "bj_szamla");
                ReportPropertyChanged("bj_szamla");
                Onbj_szamlaChanged();
            }
        }
        private string _bj_szamla;
        partial void Onbj_szamlaChanging(string value);
        partial void Onbj_szamlaChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string bj_kozl
        {
            get
            {
                return _bj_kozl;
            }
            set
            {
                Onbj_kozlChanging(value);
                ReportPropertyChanging("bj_kozl");
                _bj_kozl = StructuralObject.SetValidValue(value, true, "bj_kozl");
                ReportPropertyChanged("bj_kozl");
                Onbj_kozlChanged();
            }
        }
        private string _bj_kozl;
        partial void Onbj_kozlChanging(string value);
        partial void Onbj_kozlChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> bj_szaz
        {
            get
            {
                return _bj_szaz;
            }
            set
            {
                Onbj_szazChanging(value);
                ReportPropertyChanging("bj_szaz");
                _bj_szaz = StructuralObject.SetValidValue(value, "bj_szaz");
                ReportPropertyChanged("bj_szaz");
                Onbj_szazChanged();
            }
        }
        private Nullable<decimal> _bj_szaz;
        partial void Onbj_szazChanging(Nullable<decimal> value);
        partial void Onbj_szazChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dletilt_megszun
        {
            get
            {
                return _dletilt_megszun;
            }
            set
            {
                Ondletilt_megszunChanging(value);
                ReportPropertyChanging("dletilt_megszun");
                _dletilt_megszun = StructuralObject.SetValidValue(value, "dletilt_megszun");
                ReportPropertyChanged("dletilt_megszun");
                Ondletilt_megszunChanged();
            }
        }
        private Nullable<global::System.DateTime> _dletilt_megszun;
        partial void Ondletilt_megszunChanging(Nullable<global::System.DateTime> value);
        partial void Ondletilt_megszunChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string dletilt_megj
        {
            get
            {
                return _dletilt_megj;
            }
            set
            {
                Ondletilt_megjChanging(value);
                ReportPropertyChanging("dletilt_megj");
                _dletilt_megj = StructuralObject.SetValidValue(value, true, "dletilt_megj");
                ReportPropertyChanged("dletilt_megj");
                Ondletilt_megjChanged();
            }
        }
        private string _dletilt_megj;
        partial void Ondletilt_megjChanging(string value);
        partial void Ondletilt_megjChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string dletilt_egyeb
        {
            get
            {
                return _dletilt_egyeb;
            }
            set
            {
                Ondletilt_egyebChanging(value);
                ReportPropertyChanging("dletilt_egyeb");
                _dletilt_egyeb = StructuralObject.SetValidValue(value, true, "dletilt_egyeb");
                ReportPropertyChanged("dletilt_egyeb");
                Ondletilt_egyebChanged();
            }
        }
        private string _dletilt_egyeb;
        partial void Ondletilt_egyebChanging(string value);
        partial void Ondletilt_egyebChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short birosagi_vegzes
        {
            get
            {
                return _birosagi_vegzes;
            }
            set
            {
                Onbirosagi_vegzesChanging(value);
                ReportPropertyChanging("birosagi_vegzes");
                _birosagi_vegzes = StructuralObject.SetValidValue(value, "birosagi_vegzes");
                ReportPropertyChanged("birosagi_vegzes");
                Onbirosagi_vegzesChanged();
            }
        }
        private short _birosagi_vegzes;
        partial void Onbirosagi_vegzesChanging(short value);
        partial void Onbirosagi_vegzesChanged();
    }
}
