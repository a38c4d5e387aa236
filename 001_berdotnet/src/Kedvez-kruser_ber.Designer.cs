using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

// The relationship that kruser_ber.kruserjog_ber and kruserjog_ber.kruser_ber navigate.
[assembly: EdmRelationshipAttribute("BerCegModel", "FK_kruserid", "kruser_ber", System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.One, typeof(berdotnet.kruser_ber), "kruserjog_ber", System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.Many, typeof(berdotnet.kruserjog_ber), true)]

namespace berdotnet
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Kedvez")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Kedvez : EntityObject
    {
        
        /// <summary>
        /// Create a new Kedvez object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="kedvez_tipus">Initial value of the kedvez_tipus property.</param>
        /// <param name="kedvez_azon">Initial value of the kedvez_azon property.</param>
        /// <param name="kedvez_kezddat">Initial value of the kedvez_kezddat property.</param>
        /// <param name="kerelem">Initial value of the kerelem property.</param>
        /// <param name="cspotlek_igaz">Initial value of the cspotlek_igaz property.</param>
        public static Kedvez CreateKedvez(global::System.Int32 dolg_kod, global::System.Int16 kedvez_tipus, global::System.Int32 kedvez_azon, global::System.DateTime kedvez_kezddat, global::System.Int16 kerelem, global::System.Int16 cspotlek_igaz)
        {
            Kedvez kedvez = new Kedvez();
            kedvez.dolg_kod = dolg_kod;
            kedvez.kedvez_tipus = kedvez_tipus;
            kedvez.kedvez_azon = kedvez_azon;
            kedvez.kedvez_kezddat = kedvez_kezddat;
            kedvez.kerelem = kerelem;
            kedvez.cspotlek_igaz = cspotlek_igaz;
            return kedvez;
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
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 kedvez_tipus
        {
            get
            {
                return _kedvez_tipus;
            }
            set
            {
                if (_kedvez_tipus != value)
                {
                    ReportPropertyChanging("kedvez_tipus");
                    _kedvez_tipus = StructuralObject.SetValidValue(value, "kedvez_tipus");
                    ReportPropertyChanged("kedvez_tipus");
                }
            }
        }
        private global::System.Int16 _kedvez_tipus;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 kedvez_azon
        {
            get
            {
                return _kedvez_azon;
            }
            set
            {
                if (_kedvez_azon != value)
                {
                    ReportPropertyChanging("kedvez_azon");
                    _kedvez_azon = StructuralObject.SetValidValue(value, "kedvez_azon");
                    ReportPropertyChanged("kedvez_azon");
                }
            }
        }
        private global::System.Int32 _kedvez_azon;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime kedvez_kezddat
        {
            get
            {
                return _kedvez_kezddat;
            }
            set
            {
                ReportPropertyChanging("kedvez_kezddat");
                _kedvez_kezddat = StructuralObject.SetValidValue(value, "kedvez_kezddat");
                ReportPropertyChanged("kedvez_kezddat");
            }
        }
        private global::System.DateTime _kedvez_kezddat;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> kedvez_vegdat
        {
            get
            {
                return _kedvez_vegdat;
            }
            set
            {
                ReportPropertyChanging("kedvez_vegdat");
                _kedvez_vegdat = StructuralObject.SetValidValue(value, "kedvez_vegdat");
                ReportPropertyChanged("kedvez_vegdat");
            }
        }
        private Nullable<global::System.DateTime> _kedvez_vegdat;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kedvez_egyeb
        {
            get
            {
                return _kedvez_egyeb;
            }
            set
            {
                ReportPropertyChanging("kedvez_egyeb");
                _kedvez_egyeb = StructuralObject.SetValidValue(value, true, "kedvez_egyeb");
                ReportPropertyChanged("kedvez_egyeb");
            }
        }
        private global::System.String _kedvez_egyeb;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 kerelem
        {
            get
            {
                return _kerelem;
            }
            set
            {
                ReportPropertyChanging("kerelem");
                _kerelem = StructuralObject.SetValidValue(value, "kerelem");
                ReportPropertyChanged("kerelem");
            }
        }
        private global::System.Int16 _kerelem;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 cspotlek_igaz
        {
            get
            {
                return _cspotlek_igaz;
            }
            set
            {
                ReportPropertyChanging("cspotlek_igaz");
                _cspotlek_igaz = StructuralObject.SetValidValue(value, "cspotlek_igaz");
                ReportPropertyChanged("cspotlek_igaz");
            }
        }
        private global::System.Int16 _cspotlek_igaz;
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="KoltsegHanyad")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class KoltsegHanyad : EntityObject
    {
        
        /// <summary>
        /// Create a new KoltsegHanyad object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="erv_kezd">Initial value of the erv_kezd property.</param>
        public static KoltsegHanyad CreateKoltsegHanyad(global::System.Int32 dolg_alk_id, global::System.DateTime erv_kezd)
        {
            KoltsegHanyad koltsegHanyad = new KoltsegHanyad();
            koltsegHanyad.dolg_alk_id = dolg_alk_id;
            koltsegHanyad.erv_kezd = erv_kezd;
            return koltsegHanyad;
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
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                    ReportPropertyChanging("erv_kezd");
                    _erv_kezd = StructuralObject.SetValidValue(value, "erv_kezd");
                    ReportPropertyChanged("erv_kezd");
                }
            }
        }
        private global::System.DateTime _erv_kezd;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> koltseg_szaz
        {
            get
            {
                return _koltseg_szaz;
            }
            set
            {
                ReportPropertyChanging("koltseg_szaz");
                _koltseg_szaz = StructuralObject.SetValidValue(value, "koltseg_szaz");
                ReportPropertyChanged("koltseg_szaz");
            }
        }
        private Nullable<global::System.Decimal> _koltseg_szaz;
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Koltsterit")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Koltsterit : EntityObject
    {
        
        /// <summary>
        /// Create a new Koltsterit object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="kolts_azon">Initial value of the kolts_azon property.</param>
        /// <param name="kezd_dat">Initial value of the kezd_dat property.</param>
        public static Koltsterit CreateKoltsterit(global::System.Int32 dolg_alk_id, global::System.Int32 kolts_azon, global::System.DateTime kezd_dat)
        {
            Koltsterit koltsterit = new Koltsterit();
            koltsterit.dolg_alk_id = dolg_alk_id;
            koltsterit.kolts_azon = kolts_azon;
            koltsterit.kezd_dat = kezd_dat;
            return koltsterit;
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
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 kolts_azon
        {
            get
            {
                return _kolts_azon;
            }
            set
            {
                if (_kolts_azon != value)
                {
                    ReportPropertyChanging("kolts_azon");
                    _kolts_azon = StructuralObject.SetValidValue(value, "kolts_azon");
                    ReportPropertyChanged("kolts_azon");
                }
            }
        }
        private global::System.Int32 _kolts_azon;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime kezd_dat
        {
            get
            {
                return _kezd_dat;
            }
            set
            {
                ReportPropertyChanging("kezd_dat");
                _kezd_dat = StructuralObject.SetValidValue(value, "kezd_dat");
                ReportPropertyChanged("kezd_dat");
            }
        }
        private global::System.DateTime _kezd_dat;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> veg_dat
        {
            get
            {
                return _veg_dat;
            }
            set
            {
                ReportPropertyChanging("veg_dat");
                _veg_dat = StructuralObject.SetValidValue(value, "veg_dat");
                ReportPropertyChanged("veg_dat");
            }
        }
        private Nullable<global::System.DateTime> _veg_dat;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> osszeg
        {
            get
            {
                return _osszeg;
            }
            set
            {
                ReportPropertyChanging("osszeg");
                _osszeg = StructuralObject.SetValidValue(value, "osszeg");
                ReportPropertyChanged("osszeg");
            }
        }
        private Nullable<global::System.Decimal> _osszeg;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kolts_megj
        {
            get
            {
                return _kolts_megj;
            }
            set
            {
                ReportPropertyChanging("kolts_megj");
                _kolts_megj = StructuralObject.SetValidValue(value, true, "kolts_megj");
                ReportPropertyChanged("kolts_megj");
            }
        }
        private global::System.String _kolts_megj;
        
        /// <summary>
        /// No Metadata Documentation available.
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
                ReportPropertyChanging("devrovnev");
                _devrovnev = StructuralObject.SetValidValue(value, true, "devrovnev");
                ReportPropertyChanged("devrovnev");
            }
        }
        private global::System.String _devrovnev;
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="krgrjog_ber")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class krgrjog_ber : EntityObject
    {
        
        /// <summary>
        /// Create a new krgrjog_ber object.
        /// </summary>
        /// <param name="krusergroupid">Initial value of the krusergroupid property.</param>
        /// <param name="jog">Initial value of the jog property.</param>
        public static krgrjog_ber Createkrgrjog_ber(global::System.Int32 krusergroupid, global::System.Int16 jog)
        {
            krgrjog_ber krgrjog_ber = new krgrjog_ber();
            krgrjog_ber.krusergroupid = krusergroupid;
            krgrjog_ber.jog = jog;
            return krgrjog_ber;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 krusergroupid
        {
            get
            {
                return _krusergroupid;
            }
            set
            {
                if (_krusergroupid != value)
                {
                    ReportPropertyChanging("krusergroupid");
                    _krusergroupid = StructuralObject.SetValidValue(value, "krusergroupid");
                    ReportPropertyChanged("krusergroupid");
                }
            }
        }
        private global::System.Int32 _krusergroupid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 jog
        {
            get
            {
                return _jog;
            }
            set
            {
                if (_jog != value)
                {
                    ReportPropertyChanging("jog");
                    _jog = StructuralObject.SetValidValue(value, "jog");
                    ReportPropertyChanged("jog");
                }
            }
        }
        private global::System.Int16 _jog;
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="kruser_ber")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class kruser_ber : EntityObject
    {
        
        /// <summary>
        /// Create a new kruser_ber object.
        /// </summary>
        /// <param name="kruserid">Initial value of the kruserid property.</param>
        /// <param name="krusergroupid">Initial value of the krusergroupid property.</param>
        /// <param name="krusernev">Initial value of the krusernev property.</param>
        /// <param name="accnev">Initial value of the accnev property.</param>
        public static kruser_ber Createkruser_ber(global::System.Int32 kruserid, global::System.Int32 krusergroupid, global::System.String krusernev, global::System.String accnev)
        {
            kruser_ber kruser_ber = new kruser_ber();
            kruser_ber.kruserid = kruserid;
            kruser_ber.krusergroupid = krusergroupid;
            kruser_ber.krusernev = krusernev;
            kruser_ber.accnev = accnev;
            return kruser_ber;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 kruserid
        {
            get
            {
                return _kruserid;
            }
            set
            {
                if (_kruserid != value)
                {
                    ReportPropertyChanging("kruserid");
                    _kruserid = StructuralObject.SetValidValue(value, "kruserid");
                    ReportPropertyChanged("kruserid");
                }
            }
        }
        private global::System.Int32 _kruserid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 krusergroupid
        {
            get
            {
                return _krusergroupid;
            }
            set
            {
                ReportPropertyChanging("krusergroupid");
                _krusergroupid = StructuralObject.SetValidValue(value, "krusergroupid");
                ReportPropertyChanged("krusergroupid");
            }
        }
        private global::System.Int32 _krusergroupid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String krusernev
        {
            get
            {
                return _krusernev;
            }
            set
            {
                ReportPropertyChanging("krusernev");
                _krusernev = StructuralObject.SetValidValue(value, false, "krusernev");
                ReportPropertyChanged("krusernev");
            }
        }
        private global::System.String _krusernev;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String userprofile
        {
            get
            {
                return _userprofile;
            }
            set
            {
                ReportPropertyChanging("userprofile");
                _userprofile = StructuralObject.SetValidValue(value, true, "userprofile");
                ReportPropertyChanged("userprofile");
            }
        }
        private global::System.String _userprofile;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String accnev
        {
            get
            {
                return _accnev;
            }
            set
            {
                ReportPropertyChanging("accnev");
                _accnev = StructuralObject.SetValidValue(value, false, "accnev");
                ReportPropertyChanged("accnev");
            }
        }
        private global::System.String _accnev;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String jelszo
        {
            get
            {
                return _jelszo;
            }
            set
            {
                ReportPropertyChanging("jelszo");
                _jelszo = StructuralObject.SetValidValue(value, true, "jelszo");
                ReportPropertyChanged("jelszo");
            }
        }
        private global::System.String _jelszo;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ervveg
        {
            get
            {
                return _ervveg;
            }
            set
            {
                ReportPropertyChanging("ervveg");
                _ervveg = StructuralObject.SetValidValue(value, "ervveg");
                ReportPropertyChanged("ervveg");
            }
        }
        private Nullable<global::System.DateTime> _ervveg;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> biztszint
        {
            get
            {
                return _biztszint;
            }
            set
            {
                ReportPropertyChanging("biztszint");
                _biztszint = StructuralObject.SetValidValue(value, "biztszint");
                ReportPropertyChanged("biztszint");
            }
        }
        private Nullable<global::System.Int16> _biztszint;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String email
        {
            get
            {
                return _email;
            }
            set
            {
                ReportPropertyChanging("email");
                _email = StructuralObject.SetValidValue(value, true, "email");
                ReportPropertyChanged("email");
            }
        }
        private global::System.String _email;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String mobilszam
        {
            get
            {
                return _mobilszam;
            }
            set
            {
                ReportPropertyChanging("mobilszam");
                _mobilszam = StructuralObject.SetValidValue(value, true, "mobilszam");
                ReportPropertyChanged("mobilszam");
            }
        }
        private global::System.String _mobilszam;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String biztkod
        {
            get
            {
                return _biztkod;
            }
            set
            {
                ReportPropertyChanging("biztkod");
                _biztkod = StructuralObject.SetValidValue(value, true, "biztkod");
                ReportPropertyChanged("biztkod");
            }
        }
        private global::System.String _biztkod;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> generalva
        {
            get
            {
                return _generalva;
            }
            set
            {
                ReportPropertyChanging("generalva");
                _generalva = StructuralObject.SetValidValue(value, "generalva");
                ReportPropertyChanged("generalva");
            }
        }
        private Nullable<global::System.DateTime> _generalva;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BerCegModel", "FK_kruserid", "kruserjog_ber")]
        public EntityCollection<kruserjog_ber> kruserjog_ber
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<kruserjog_ber>("BerCegModel.FK_kruserid", "kruserjog_ber");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<kruserjog_ber>("BerCegModel.FK_kruserid", "kruserjog_ber", value);
                }
            }
        }
    }

    #endregion

    
}
