using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    #region ApehNyomt

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="ApehNyomt")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ApehNyomt : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ApehNyomt object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="nyomtip_azon">Initial value of the nyomtip_azon property.</param>
        /// <param name="nyomt_anyknev">Initial value of the nyomt_anyknev property.</param>
        /// <param name="tablazat">Initial value of the tablazat property.</param>
        public static ApehNyomt CreateApehNyomt(global::System.Int16 ev, global::System.String nyomtip_azon, global::System.String nyomt_anyknev, global::System.Int16 tablazat)
        {
            ApehNyomt apehNyomt = new ApehNyomt();
            apehNyomt.ev = ev;
            apehNyomt.nyomtip_azon = nyomtip_azon;
            apehNyomt.nyomt_anyknev = nyomt_anyknev;
            apehNyomt.tablazat = tablazat;
            return apehNyomt;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int16 _ev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String nyomtip_azon
        {
            get
            {
                return _nyomtip_azon;
            }
            set
            {
                if (_nyomtip_azon != value)
                {
                    ReportPropertyChanging("nyomtip_azon");
                    _nyomtip_azon = StructuralObject.SetValidValue(value, false, "nyomtip_azon");
                    ReportPropertyChanged("nyomtip_azon");
                }
            }
        }
        private global::System.String _nyomtip_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String nyomt_anyknev
        {
            get
            {
                return _nyomt_anyknev;
            }
            set
            {
                ReportPropertyChanging("nyomt_anyknev");
                _nyomt_anyknev = StructuralObject.SetValidValue(value, false, "nyomt_anyknev");
                ReportPropertyChanged("nyomt_anyknev");
            }
        }
        private global::System.String _nyomt_anyknev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String megnev
        {
            get
            {
                return _megnev;
            }
            set
            {
                ReportPropertyChanging("megnev");
                _megnev = StructuralObject.SetValidValue(value, true, "megnev");
                ReportPropertyChanged("megnev");
            }
        }
        private global::System.String _megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 tablazat
        {
            get
            {
                return _tablazat;
            }
            set
            {
                ReportPropertyChanging("tablazat");
                _tablazat = StructuralObject.SetValidValue(value, "tablazat");
                ReportPropertyChanged("tablazat");
            }
        }
        private global::System.Int16 _tablazat;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> nyomt_fajta
        {
            get
            {
                return _nyomt_fajta;
            }
            set
            {
                ReportPropertyChanging("nyomt_fajta");
                _nyomt_fajta = StructuralObject.SetValidValue(value, "nyomt_fajta");
                ReportPropertyChanged("nyomt_fajta");
            }
        }
        private Nullable<global::System.Int16> _nyomt_fajta;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kapcs_azon
        {
            get
            {
                return _kapcs_azon;
            }
            set
            {
                ReportPropertyChanging("kapcs_azon");
                _kapcs_azon = StructuralObject.SetValidValue(value, true, "kapcs_azon");
                ReportPropertyChanged("kapcs_azon");
            }
        }
        private global::System.String _kapcs_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szulo
        {
            get
            {
                return _szulo;
            }
            set
            {
                ReportPropertyChanging("szulo");
                _szulo = StructuralObject.SetValidValue(value, "szulo");
                ReportPropertyChanged("szulo");
            }
        }
        private Nullable<global::System.Int16> _szulo;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String egyebpar
        {
            get
            {
                return _egyebpar;
            }
            set
            {
                ReportPropertyChanging("egyebpar");
                _egyebpar = StructuralObject.SetValidValue(value, true, "egyebpar");
                ReportPropertyChanged("egyebpar");
            }
        }
        private global::System.String _egyebpar;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> nyomtip_friss
        {
            get
            {
                return _nyomtip_friss;
            }
            set
            {
                ReportPropertyChanging("nyomtip_friss");
                _nyomtip_friss = StructuralObject.SetValidValue(value, "nyomtip_friss");
                ReportPropertyChanged("nyomtip_friss");
            }
        }
        private Nullable<global::System.DateTime> _nyomtip_friss;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nyomtip_inf
        {
            get
            {
                return _nyomtip_inf;
            }
            set
            {
                ReportPropertyChanging("nyomtip_inf");
                _nyomtip_inf = StructuralObject.SetValidValue(value, true, "nyomtip_inf");
                ReportPropertyChanged("nyomtip_inf");
            }
        }
        private global::System.String _nyomtip_inf;

        #endregion

    
        #region Complex Properties
    
        #endregion
    
    }

    #endregion

    #region ApehNyomtKeplet
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="ApehNyomtKeplet")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ApehNyomtKeplet : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ApehNyomtKeplet object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="nyomtip_azon">Initial value of the nyomtip_azon property.</param>
        /// <param name="kod">Initial value of the kod property.</param>
        /// <param name="eazon">Initial value of the eazon property.</param>
        public static ApehNyomtKeplet CreateApehNyomtKeplet(global::System.Int16 ev, global::System.String nyomtip_azon, global::System.String kod, global::System.String eazon)
        {
            ApehNyomtKeplet apehNyomtKeplet = new ApehNyomtKeplet();
            apehNyomtKeplet.ev = ev;
            apehNyomtKeplet.nyomtip_azon = nyomtip_azon;
            apehNyomtKeplet.kod = kod;
            apehNyomtKeplet.eazon = eazon;
            return apehNyomtKeplet;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int16 _ev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String nyomtip_azon
        {
            get
            {
                return _nyomtip_azon;
            }
            set
            {
                if (_nyomtip_azon != value)
                {
                    ReportPropertyChanging("nyomtip_azon");
                    _nyomtip_azon = StructuralObject.SetValidValue(value, false, "nyomtip_azon");
                    ReportPropertyChanged("nyomtip_azon");
                }
            }
        }
        private global::System.String _nyomtip_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String kod
        {
            get
            {
                return _kod;
            }
            set
            {
                if (_kod != value)
                {
                    ReportPropertyChanging("kod");
                    _kod = StructuralObject.SetValidValue(value, false, "kod");
                    ReportPropertyChanged("kod");
                }
            }
        }
        private global::System.String _kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String eazon
        {
            get
            {
                return _eazon;
            }
            set
            {
                ReportPropertyChanging("eazon");
                _eazon = StructuralObject.SetValidValue(value, false, "eazon");
                ReportPropertyChanged("eazon");
            }
        }
        private global::System.String _eazon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String adoazon
        {
            get
            {
                return _adoazon;
            }
            set
            {
                ReportPropertyChanging("adoazon");
                _adoazon = StructuralObject.SetValidValue(value, true, "adoazon");
                ReportPropertyChanged("adoazon");
            }
        }
        private global::System.String _adoazon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String adattip
        {
            get
            {
                return _adattip;
            }
            set
            {
                ReportPropertyChanging("adattip");
                _adattip = StructuralObject.SetValidValue(value, true, "adattip");
                ReportPropertyChanged("adattip");
            }
        }
        private global::System.String _adattip;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> maxhossz
        {
            get
            {
                return _maxhossz;
            }
            set
            {
                ReportPropertyChanging("maxhossz");
                _maxhossz = StructuralObject.SetValidValue(value, "maxhossz");
                ReportPropertyChanged("maxhossz");
            }
        }
        private Nullable<global::System.Int16> _maxhossz;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String lap
        {
            get
            {
                return _lap;
            }
            set
            {
                ReportPropertyChanging("lap");
                _lap = StructuralObject.SetValidValue(value, true, "lap");
                ReportPropertyChanged("lap");
            }
        }
        private global::System.String _lap;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> sor
        {
            get
            {
                return _sor;
            }
            set
            {
                ReportPropertyChanging("sor");
                _sor = StructuralObject.SetValidValue(value, "sor");
                ReportPropertyChanged("sor");
            }
        }
        private Nullable<global::System.Int16> _sor;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> oszlop
        {
            get
            {
                return _oszlop;
            }
            set
            {
                ReportPropertyChanging("oszlop");
                _oszlop = StructuralObject.SetValidValue(value, "oszlop");
                ReportPropertyChanged("oszlop");
            }
        }
        private Nullable<global::System.Int16> _oszlop;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sorparam
        {
            get
            {
                return _sorparam;
            }
            set
            {
                ReportPropertyChanging("sorparam");
                _sorparam = StructuralObject.SetValidValue(value, true, "sorparam");
                ReportPropertyChanged("sorparam");
            }
        }
        private global::System.String _sorparam;

        #endregion

    
        #region Complex Properties
    
        #endregion
    
    }

    #endregion


    #region Berez

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Berez")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Berez : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Berez object.
        /// </summary>
        /// <param name="berez_kod">Initial value of the berez_kod property.</param>
        public static Berez CreateBerez(global::System.Int32 berez_kod)
        {
            Berez berez = new Berez();
            berez.berez_kod = berez_kod;
            return berez;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 berez_kod
        {
            get
            {
                return _berez_kod;
            }
            set
            {
                if (_berez_kod != value)
                {
                    ReportPropertyChanging("berez_kod");
                    _berez_kod = StructuralObject.SetValidValue(value, "berez_kod");
                    ReportPropertyChanged("berez_kod");
                }
            }
        }
        private global::System.Int32 _berez_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String berez_megnev
        {
            get
            {
                return _berez_megnev;
            }
            set
            {
                ReportPropertyChanging("berez_megnev");
                _berez_megnev = StructuralObject.SetValidValue(value, true, "berez_megnev");
                ReportPropertyChanged("berez_megnev");
            }
        }
        private global::System.String _berez_megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> berez_haszn
        {
            get
            {
                return _berez_haszn;
            }
            set
            {
                ReportPropertyChanging("berez_haszn");
                _berez_haszn = StructuralObject.SetValidValue(value, "berez_haszn");
                ReportPropertyChanged("berez_haszn");
            }
        }
        private Nullable<global::System.Int16> _berez_haszn;

        #endregion

    
        #region Complex Properties
    
        #endregion
    
    }

    #endregion

    #region Berlistapar

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Berlistapar")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Berlistapar : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Berlistapar object.
        /// </summary>
        /// <param name="listakod">Initial value of the listakod property.</param>
        /// <param name="listaazon">Initial value of the listaazon property.</param>
        /// <param name="accnev">Initial value of the accnev property.</param>
        public static Berlistapar CreateBerlistapar(global::System.Int32 listakod, global::System.String listaazon, global::System.String accnev)
        {
            Berlistapar berlistapar = new Berlistapar();
            berlistapar.listakod = listakod;
            berlistapar.listaazon = listaazon;
            berlistapar.accnev = accnev;
            return berlistapar;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 listakod
        {
            get
            {
                return _listakod;
            }
            set
            {
                if (_listakod != value)
                {
                    ReportPropertyChanging("listakod");
                    _listakod = StructuralObject.SetValidValue(value, "listakod");
                    ReportPropertyChanged("listakod");
                }
            }
        }
        private global::System.Int32 _listakod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String listaazon
        {
            get
            {
                return _listaazon;
            }
            set
            {
                if (_listaazon != value)
                {
                    ReportPropertyChanging("listaazon");
                    _listaazon = StructuralObject.SetValidValue(value, false, "listaazon");
                    ReportPropertyChanged("listaazon");
                }
            }
        }
        private global::System.String _listaazon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String accnev
        {
            get
            {
                return _accnev;
            }
            set
            {
                if (_accnev != value)
                {
                    ReportPropertyChanging("accnev");
                    _accnev = StructuralObject.SetValidValue(value, false, "accnev");
                    ReportPropertyChanged("accnev");
                }
            }
        }
        private global::System.String _accnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String param
        {
            get
            {
                return _param;
            }
            set
            {
                ReportPropertyChanging("param");
                _param = StructuralObject.SetValidValue(value, true, "param");
                ReportPropertyChanged("param");
            }
        }
        private global::System.String _param;

        #endregion

    
        #region Complex Properties
    
        #endregion
    
    }

    #endregion

    #region Bexfej

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Bexfej")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Bexfej : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Bexfej object.
        /// </summary>
        /// <param name="kexfejid">Initial value of the kexfejid property.</param>
        public static Bexfej CreateBexfej(global::System.Int32 kexfejid)
        {
            Bexfej bexfej = new Bexfej();
            bexfej.kexfejid = kexfejid;
            return bexfej;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                    ReportPropertyChanging("kexfejid");
                    _kexfejid = StructuralObject.SetValidValue(value, "kexfejid");
                    ReportPropertyChanged("kexfejid");
                }
            }
        }
        private global::System.Int32 _kexfejid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kexfejkod
        {
            get
            {
                return _kexfejkod;
            }
            set
            {
                ReportPropertyChanging("kexfejkod");
                _kexfejkod = StructuralObject.SetValidValue(value, true, "kexfejkod");
                ReportPropertyChanged("kexfejkod");
            }
        }
        private global::System.String _kexfejkod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String megnevezes
        {
            get
            {
                return _megnevezes;
            }
            set
            {
                ReportPropertyChanging("megnevezes");
                _megnevezes = StructuralObject.SetValidValue(value, true, "megnevezes");
                ReportPropertyChanged("megnevezes");
            }
        }
        private global::System.String _megnevezes;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String exc_sablonnev
        {
            get
            {
                return _exc_sablonnev;
            }
            set
            {
                ReportPropertyChanging("exc_sablonnev");
                _exc_sablonnev = StructuralObject.SetValidValue(value, true, "exc_sablonnev");
                ReportPropertyChanged("exc_sablonnev");
            }
        }
        private global::System.String _exc_sablonnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> exc_ev
        {
            get
            {
                return _exc_ev;
            }
            set
            {
                ReportPropertyChanging("exc_ev");
                _exc_ev = StructuralObject.SetValidValue(value, "exc_ev");
                ReportPropertyChanged("exc_ev");
            }
        }
        private Nullable<global::System.Int16> _exc_ev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> exc_verzio
        {
            get
            {
                return _exc_verzio;
            }
            set
            {
                ReportPropertyChanging("exc_verzio");
                _exc_verzio = StructuralObject.SetValidValue(value, "exc_verzio");
                ReportPropertyChanged("exc_verzio");
            }
        }
        private Nullable<global::System.DateTime> _exc_verzio;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> doktip
        {
            get
            {
                return _doktip;
            }
            set
            {
                ReportPropertyChanging("doktip");
                _doktip = StructuralObject.SetValidValue(value, "doktip");
                ReportPropertyChanged("doktip");
            }
        }
        private Nullable<global::System.Int32> _doktip;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kexfej_param
        {
            get
            {
                return _kexfej_param;
            }
            set
            {
                ReportPropertyChanging("kexfej_param");
                _kexfej_param = StructuralObject.SetValidValue(value, true, "kexfej_param");
                ReportPropertyChanged("kexfej_param");
            }
        }
        private global::System.String _kexfej_param;

        #endregion

    
        #region Complex Properties
    
        #endregion
    
    }

    #endregion

}
