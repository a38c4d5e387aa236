using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Dolgalk")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Dolgalk : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Dolgalk object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="daGuid">Initial value of the daGuid property.</param>
        /// <param name="alk_nem_szuntmeg">Initial value of the alk_nem_szuntmeg property.</param>
        /// <param name="alk_kapcs">Initial value of the alk_kapcs property.</param>
        public static Dolgalk CreateDolgalk(global::System.Int32 dolg_kod, global::System.Int32 dolg_alk_id, global::System.String daGuid, global::System.Int32 alk_nem_szuntmeg, global::System.Int32 alk_kapcs)
        {
            Dolgalk dolgalk = new Dolgalk();
            dolgalk.dolg_kod = dolg_kod;
            dolgalk.dolg_alk_id = dolg_alk_id;
            dolgalk.daGuid = daGuid;
            dolgalk.alk_nem_szuntmeg = alk_nem_szuntmeg;
            dolgalk.alk_kapcs = alk_kapcs;
            return dolgalk;
        }

        #endregion
        #region Primitive Properties
    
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alk_azon
        {
            get
            {
                return _alk_azon;
            }
            set
            {
                Onalk_azonChanging(value);
                ReportPropertyChanging("alk_azon");
                _alk_azon = StructuralObject.SetValidValue(value, true, "alk_azon");
                ReportPropertyChanged("alk_azon");
                Onalk_azonChanged();
            }
        }
        private global::System.String _alk_azon;
        partial void Onalk_azonChanging(global::System.String value);
        partial void Onalk_azonChanged();
    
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
                    Ondolg_alk_idChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    Ondolg_alk_idChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        partial void Ondolg_alk_idChanging(global::System.Int32 value);
        partial void Ondolg_alk_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String daGuid
        {
            get
            {
                return _daGuid;
            }
            set
            {
                OndaGuidChanging(value);
                ReportPropertyChanging("daGuid");
                _daGuid = StructuralObject.SetValidValue(value, false, "daGuid");
                ReportPropertyChanged("daGuid");
                OndaGuidChanged();
            }
        }
        private global::System.String _daGuid;
        partial void OndaGuidChanging(global::System.String value);
        partial void OndaGuidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_kezddat
        {
            get
            {
                return _dolg_alk_kezddat;
            }
            set
            {
                Ondolg_alk_kezddatChanging(value);
                ReportPropertyChanging("dolg_alk_kezddat");
                _dolg_alk_kezddat = StructuralObject.SetValidValue(value, "dolg_alk_kezddat");
                ReportPropertyChanged("dolg_alk_kezddat");
                Ondolg_alk_kezddatChanged();
            }
        }
        private Nullable<global::System.DateTime> _dolg_alk_kezddat;
        partial void Ondolg_alk_kezddatChanging(Nullable<global::System.DateTime> value);
        partial void Ondolg_alk_kezddatChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> szerv_kod
        {
            get
            {
                return _szerv_kod;
            }
            set
            {
                Onszerv_kodChanging(value);
                ReportPropertyChanging("szerv_kod");
                _szerv_kod = StructuralObject.SetValidValue(value, "szerv_kod");
                ReportPropertyChanged("szerv_kod");
                Onszerv_kodChanged();
            }
        }
        private Nullable<global::System.Int32> _szerv_kod;
        partial void Onszerv_kodChanging(Nullable<global::System.Int32> value);
        partial void Onszerv_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_belep
        {
            get
            {
                return _dolg_alk_belep;
            }
            set
            {
                Ondolg_alk_belepChanging(value);
                ReportPropertyChanging("dolg_alk_belep");
                _dolg_alk_belep = StructuralObject.SetValidValue(value, "dolg_alk_belep");
                ReportPropertyChanged("dolg_alk_belep");
                Ondolg_alk_belepChanged();
            }
        }
        private Nullable<global::System.DateTime> _dolg_alk_belep;
        partial void Ondolg_alk_belepChanging(Nullable<global::System.DateTime> value);
        partial void Ondolg_alk_belepChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_kilep
        {
            get
            {
                return _dolg_alk_kilep;
            }
            set
            {
                Ondolg_alk_kilepChanging(value);
                ReportPropertyChanging("dolg_alk_kilep");
                _dolg_alk_kilep = StructuralObject.SetValidValue(value, "dolg_alk_kilep");
                ReportPropertyChanged("dolg_alk_kilep");
                Ondolg_alk_kilepChanged();
            }
        }
        private Nullable<global::System.DateTime> _dolg_alk_kilep;
        partial void Ondolg_alk_kilepChanging(Nullable<global::System.DateTime> value);
        partial void Ondolg_alk_kilepChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> kilep_kod
        {
            get
            {
                return _kilep_kod;
            }
            set
            {
                Onkilep_kodChanging(value);
                ReportPropertyChanging("kilep_kod");
                _kilep_kod = StructuralObject.SetValidValue(value, "kilep_kod");
                ReportPropertyChanged("kilep_kod");
                Onkilep_kodChanged();
            }
        }
        private Nullable<global::System.Int32> _kilep_kod;
        partial void Onkilep_kodChanging(Nullable<global::System.Int32> value);
        partial void Onkilep_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String dolg_alk_musz
        {
            get
            {
                return _dolg_alk_musz;
            }
            set
            {
                Ondolg_alk_muszChanging(value);
                ReportPropertyChanging("dolg_alk_musz");
                _dolg_alk_musz = StructuralObject.SetValidValue(value, true, "dolg_alk_musz");
                ReportPropertyChanged("dolg_alk_musz");
                Ondolg_alk_muszChanged();
            }
        }
        private global::System.String _dolg_alk_musz;
        partial void Ondolg_alk_muszChanging(global::System.String value);
        partial void Ondolg_alk_muszChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> dolg_alk_ora
        {
            get
            {
                return _dolg_alk_ora;
            }
            set
            {
                Ondolg_alk_oraChanging(value);
                ReportPropertyChanging("dolg_alk_ora");
                _dolg_alk_ora = StructuralObject.SetValidValue(value, "dolg_alk_ora");
                ReportPropertyChanged("dolg_alk_ora");
                Ondolg_alk_oraChanged();
            }
        }
        private Nullable<global::System.Int16> _dolg_alk_ora;
        partial void Ondolg_alk_oraChanging(Nullable<global::System.Int16> value);
        partial void Ondolg_alk_oraChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> berez_kod
        {
            get
            {
                return _berez_kod;
            }
            set
            {
                Onberez_kodChanging(value);
                ReportPropertyChanging("berez_kod");
                _berez_kod = StructuralObject.SetValidValue(value, "berez_kod");
                ReportPropertyChanged("berez_kod");
                Onberez_kodChanged();
            }
        }
        private Nullable<global::System.Int32> _berez_kod;
        partial void Onberez_kodChanging(Nullable<global::System.Int32> value);
        partial void Onberez_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String dolg_alk_munk
        {
            get
            {
                return _dolg_alk_munk;
            }
            set
            {
                Ondolg_alk_munkChanging(value);
                ReportPropertyChanging("dolg_alk_munk");
                _dolg_alk_munk = StructuralObject.SetValidValue(value, true, "dolg_alk_munk");
                ReportPropertyChanged("dolg_alk_munk");
                Ondolg_alk_munkChanged();
            }
        }
        private global::System.String _dolg_alk_munk;
        partial void Ondolg_alk_munkChanging(global::System.String value);
        partial void Ondolg_alk_munkChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String dolg_alk_megj
        {
            get
            {
                return _dolg_alk_megj;
            }
            set
            {
                Ondolg_alk_megjChanging(value);
                ReportPropertyChanging("dolg_alk_megj");
                _dolg_alk_megj = StructuralObject.SetValidValue(value, true, "dolg_alk_megj");
                ReportPropertyChanged("dolg_alk_megj");
                Ondolg_alk_megjChanged();
            }
        }
        private global::System.String _dolg_alk_megj;
        partial void Ondolg_alk_megjChanging(global::System.String value);
        partial void Ondolg_alk_megjChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String hozott_alk_azon
        {
            get
            {
                return _hozott_alk_azon;
            }
            set
            {
                Onhozott_alk_azonChanging(value);
                ReportPropertyChanging("hozott_alk_azon");
                _hozott_alk_azon = StructuralObject.SetValidValue(value, true, "hozott_alk_azon");
                ReportPropertyChanged("hozott_alk_azon");
                Onhozott_alk_azonChanged();
            }
        }
        private global::System.String _hozott_alk_azon;
        partial void Onhozott_alk_azonChanging(global::System.String value);
        partial void Onhozott_alk_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> dolg_alk_adoe
        {
            get
            {
                return _dolg_alk_adoe;
            }
            set
            {
                Ondolg_alk_adoeChanging(value);
                ReportPropertyChanging("dolg_alk_adoe");
                _dolg_alk_adoe = StructuralObject.SetValidValue(value, "dolg_alk_adoe");
                ReportPropertyChanged("dolg_alk_adoe");
                Ondolg_alk_adoeChanged();
            }
        }
        private Nullable<global::System.Decimal> _dolg_alk_adoe;
        partial void Ondolg_alk_adoeChanging(Nullable<global::System.Decimal> value);
        partial void Ondolg_alk_adoeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> netto_adokedv
        {
            get
            {
                return _netto_adokedv;
            }
            set
            {
                Onnetto_adokedvChanging(value);
                ReportPropertyChanging("netto_adokedv");
                _netto_adokedv = StructuralObject.SetValidValue(value, "netto_adokedv");
                ReportPropertyChanged("netto_adokedv");
                Onnetto_adokedvChanged();
            }
        }
        private Nullable<global::System.Int16> _netto_adokedv;
        partial void Onnetto_adokedvChanging(Nullable<global::System.Int16> value);
        partial void Onnetto_adokedvChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> dolg_alk_vall
        {
            get
            {
                return _dolg_alk_vall;
            }
            set
            {
                Ondolg_alk_vallChanging(value);
                ReportPropertyChanging("dolg_alk_vall");
                _dolg_alk_vall = StructuralObject.SetValidValue(value, "dolg_alk_vall");
                ReportPropertyChanged("dolg_alk_vall");
                Ondolg_alk_vallChanged();
            }
        }
        private Nullable<global::System.Int16> _dolg_alk_vall;
        partial void Ondolg_alk_vallChanging(Nullable<global::System.Int16> value);
        partial void Ondolg_alk_vallChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alkmin_kod
        {
            get
            {
                return _alkmin_kod;
            }
            set
            {
                Onalkmin_kodChanging(value);
                ReportPropertyChanging("alkmin_kod");
                _alkmin_kod = StructuralObject.SetValidValue(value, true, "alkmin_kod");
                ReportPropertyChanged("alkmin_kod");
                Onalkmin_kodChanged();
            }
        }
        private global::System.String _alkmin_kod;
        partial void Onalkmin_kodChanging(global::System.String value);
        partial void Onalkmin_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String bjogvisz_kod
        {
            get
            {
                return _bjogvisz_kod;
            }
            set
            {
                Onbjogvisz_kodChanging(value);
                ReportPropertyChanging("bjogvisz_kod");
                _bjogvisz_kod = StructuralObject.SetValidValue(value, true, "bjogvisz_kod");
                ReportPropertyChanged("bjogvisz_kod");
                Onbjogvisz_kodChanged();
            }
        }
        private global::System.String _bjogvisz_kod;
        partial void Onbjogvisz_kodChanging(global::System.String value);
        partial void Onbjogvisz_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_tevkezd
        {
            get
            {
                return _dolg_alk_tevkezd;
            }
            set
            {
                Ondolg_alk_tevkezdChanging(value);
                ReportPropertyChanging("dolg_alk_tevkezd");
                _dolg_alk_tevkezd = StructuralObject.SetValidValue(value, "dolg_alk_tevkezd");
                ReportPropertyChanged("dolg_alk_tevkezd");
                Ondolg_alk_tevkezdChanged();
            }
        }
        private Nullable<global::System.DateTime> _dolg_alk_tevkezd;
        partial void Ondolg_alk_tevkezdChanging(Nullable<global::System.DateTime> value);
        partial void Ondolg_alk_tevkezdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_tevveg
        {
            get
            {
                return _dolg_alk_tevveg;
            }
            set
            {
                Ondolg_alk_tevvegChanging(value);
                ReportPropertyChanging("dolg_alk_tevveg");
                _dolg_alk_tevveg = StructuralObject.SetValidValue(value, "dolg_alk_tevveg");
                ReportPropertyChanged("dolg_alk_tevveg");
                Ondolg_alk_tevvegChanged();
            }
        }
        private Nullable<global::System.DateTime> _dolg_alk_tevveg;
        partial void Ondolg_alk_tevvegChanging(Nullable<global::System.DateTime> value);
        partial void Ondolg_alk_tevvegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_hozdat
        {
            get
            {
                return _dolg_alk_hozdat;
            }
            set
            {
                Ondolg_alk_hozdatChanging(value);
                ReportPropertyChanging("dolg_alk_hozdat");
                _dolg_alk_hozdat = StructuralObject.SetValidValue(value, "dolg_alk_hozdat");
                ReportPropertyChanged("dolg_alk_hozdat");
                Ondolg_alk_hozdatChanged();
            }
        }
        private Nullable<global::System.DateTime> _dolg_alk_hozdat;
        partial void Ondolg_alk_hozdatChanging(Nullable<global::System.DateTime> value);
        partial void Ondolg_alk_hozdatChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> dolg_alk_tr
        {
            get
            {
                return _dolg_alk_tr;
            }
            set
            {
                Ondolg_alk_trChanging(value);
                ReportPropertyChanging("dolg_alk_tr");
                _dolg_alk_tr = StructuralObject.SetValidValue(value, "dolg_alk_tr");
                ReportPropertyChanged("dolg_alk_tr");
                Ondolg_alk_trChanged();
            }
        }
        private Nullable<global::System.Int16> _dolg_alk_tr;
        partial void Ondolg_alk_trChanging(Nullable<global::System.Int16> value);
        partial void Ondolg_alk_trChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hatar_datum
        {
            get
            {
                return _hatar_datum;
            }
            set
            {
                Onhatar_datumChanging(value);
                ReportPropertyChanging("hatar_datum");
                _hatar_datum = StructuralObject.SetValidValue(value, "hatar_datum");
                ReportPropertyChanged("hatar_datum");
                Onhatar_datumChanged();
            }
        }
        private Nullable<global::System.DateTime> _hatar_datum;
        partial void Onhatar_datumChanging(Nullable<global::System.DateTime> value);
        partial void Onhatar_datumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> alk_sorszam
        {
            get
            {
                return _alk_sorszam;
            }
            set
            {
                Onalk_sorszamChanging(value);
                ReportPropertyChanging("alk_sorszam");
                _alk_sorszam = StructuralObject.SetValidValue(value, "alk_sorszam");
                ReportPropertyChanged("alk_sorszam");
                Onalk_sorszamChanged();
            }
        }
        private Nullable<global::System.Int32> _alk_sorszam;
        partial void Onalk_sorszamChanging(Nullable<global::System.Int32> value);
        partial void Onalk_sorszamChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String egyszeru_jelleg
        {
            get
            {
                return _egyszeru_jelleg;
            }
            set
            {
                Onegyszeru_jellegChanging(value);
                ReportPropertyChanging("egyszeru_jelleg");
                _egyszeru_jelleg = StructuralObject.SetValidValue(value, true, "egyszeru_jelleg");
                ReportPropertyChanged("egyszeru_jelleg");
                Onegyszeru_jellegChanged();
            }
        }
        private global::System.String _egyszeru_jelleg;
        partial void Onegyszeru_jellegChanging(global::System.String value);
        partial void Onegyszeru_jellegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String feor08_kod
        {
            get
            {
                return _feor08_kod;
            }
            set
            {
                Onfeor08_kodChanging(value);
                ReportPropertyChanging("feor08_kod");
                _feor08_kod = StructuralObject.SetValidValue(value, true, "feor08_kod");
                ReportPropertyChanged("feor08_kod");
                Onfeor08_kodChanged();
            }
        }
        private global::System.String _feor08_kod;
        partial void Onfeor08_kodChanging(global::System.String value);
        partial void Onfeor08_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szakmakod08
        {
            get
            {
                return _szakmakod08;
            }
            set
            {
                Onszakmakod08Changing(value);
                ReportPropertyChanging("szakmakod08");
                _szakmakod08 = StructuralObject.SetValidValue(value, true, "szakmakod08");
                ReportPropertyChanged("szakmakod08");
                Onszakmakod08Changed();
            }
        }
        private global::System.String _szakmakod08;
        partial void Onszakmakod08Changing(global::System.String value);
        partial void Onszakmakod08Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String teaor_kod
        {
            get
            {
                return _teaor_kod;
            }
            set
            {
                Onteaor_kodChanging(value);
                ReportPropertyChanging("teaor_kod");
                _teaor_kod = StructuralObject.SetValidValue(value, true, "teaor_kod");
                ReportPropertyChanged("teaor_kod");
                Onteaor_kodChanged();
            }
        }
        private global::System.String _teaor_kod;
        partial void Onteaor_kodChanging(global::System.String value);
        partial void Onteaor_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String dolg_alk_tovabbi
        {
            get
            {
                return _dolg_alk_tovabbi;
            }
            set
            {
                Ondolg_alk_tovabbiChanging(value);
                ReportPropertyChanging("dolg_alk_tovabbi");
                _dolg_alk_tovabbi = StructuralObject.SetValidValue(value, true, "dolg_alk_tovabbi");
                ReportPropertyChanged("dolg_alk_tovabbi");
                Ondolg_alk_tovabbiChanged();
            }
        }
        private global::System.String _dolg_alk_tovabbi;
        partial void Ondolg_alk_tovabbiChanging(global::System.String value);
        partial void Ondolg_alk_tovabbiChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 alk_nem_szuntmeg
        {
            get
            {
                return _alk_nem_szuntmeg;
            }
            set
            {
                Onalk_nem_szuntmegChanging(value);
                ReportPropertyChanging("alk_nem_szuntmeg");
                _alk_nem_szuntmeg = StructuralObject.SetValidValue(value, "alk_nem_szuntmeg");
                ReportPropertyChanged("alk_nem_szuntmeg");
                Onalk_nem_szuntmegChanged();
            }
        }
        private global::System.Int32 _alk_nem_szuntmeg;
        partial void Onalk_nem_szuntmegChanging(global::System.Int32 value);
        partial void Onalk_nem_szuntmegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 alk_kapcs
        {
            get
            {
                return _alk_kapcs;
            }
            set
            {
                Onalk_kapcsChanging(value);
                ReportPropertyChanging("alk_kapcs");
                _alk_kapcs = StructuralObject.SetValidValue(value, "alk_kapcs");
                ReportPropertyChanged("alk_kapcs");
                Onalk_kapcsChanged();
            }
        }
        private global::System.Int32 _alk_kapcs;
        partial void Onalk_kapcsChanging(global::System.Int32 value);
        partial void Onalk_kapcsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> dolg_alk_minber
        {
            get
            {
                return _dolg_alk_minber;
            }
            set
            {
                Ondolg_alk_minberChanging(value);
                ReportPropertyChanging("dolg_alk_minber");
                _dolg_alk_minber = StructuralObject.SetValidValue(value, "dolg_alk_minber");
                ReportPropertyChanged("dolg_alk_minber");
                Ondolg_alk_minberChanged();
            }
        }
        private Nullable<global::System.Int16> _dolg_alk_minber;
        partial void Ondolg_alk_minberChanging(Nullable<global::System.Int16> value);
        partial void Ondolg_alk_minberChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String dolg_alk_egyeb
        {
            get
            {
                return _dolg_alk_egyeb;
            }
            set
            {
                Ondolg_alk_egyebChanging(value);
                ReportPropertyChanging("dolg_alk_egyeb");
                _dolg_alk_egyeb = StructuralObject.SetValidValue(value, true, "dolg_alk_egyeb");
                ReportPropertyChanged("dolg_alk_egyeb");
                Ondolg_alk_egyebChanged();
            }
        }
        private global::System.String _dolg_alk_egyeb;
        partial void Ondolg_alk_egyebChanging(global::System.String value);
        partial void Ondolg_alk_egyebChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String feor_kod
        {
            get
            {
                return _feor_kod;
            }
            set
            {
                Onfeor_kodChanging(value);
                ReportPropertyChanging("feor_kod");
                _feor_kod = StructuralObject.SetValidValue(value, true, "feor_kod");
                ReportPropertyChanged("feor_kod");
                Onfeor_kodChanged();
            }
        }
        private global::System.String _feor_kod;
        partial void Onfeor_kodChanging(global::System.String value);
        partial void Onfeor_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> nem_csoportos
        {
            get
            {
                return _nem_csoportos;
            }
            set
            {
                Onnem_csoportosChanging(value);
                ReportPropertyChanging("nem_csoportos");
                _nem_csoportos = StructuralObject.SetValidValue(value, "nem_csoportos");
                ReportPropertyChanged("nem_csoportos");
                Onnem_csoportosChanged();
            }
        }
        private Nullable<global::System.Int16> _nem_csoportos;
        partial void Onnem_csoportosChanging(Nullable<global::System.Int16> value);
        partial void Onnem_csoportosChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> foglforma
        {
            get
            {
                return _foglforma;
            }
            set
            {
                OnfoglformaChanging(value);
                ReportPropertyChanging("foglforma");
                _foglforma = StructuralObject.SetValidValue(value, "foglforma");
                ReportPropertyChanged("foglforma");
                OnfoglformaChanged();
            }
        }
        private Nullable<global::System.Int16> _foglforma;
        partial void OnfoglformaChanging(Nullable<global::System.Int16> value);
        partial void OnfoglformaChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> mszerztip
        {
            get
            {
                return _mszerztip;
            }
            set
            {
                OnmszerztipChanging(value);
                ReportPropertyChanging("mszerztip");
                _mszerztip = StructuralObject.SetValidValue(value, "mszerztip");
                ReportPropertyChanged("mszerztip");
                OnmszerztipChanged();
            }
        }
        private Nullable<global::System.Int16> _mszerztip;
        partial void OnmszerztipChanging(Nullable<global::System.Int16> value);
        partial void OnmszerztipChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> reszvenyes
        {
            get
            {
                return _reszvenyes;
            }
            set
            {
                OnreszvenyesChanging(value);
                ReportPropertyChanging("reszvenyes");
                _reszvenyes = StructuralObject.SetValidValue(value, "reszvenyes");
                ReportPropertyChanged("reszvenyes");
                OnreszvenyesChanged();
            }
        }
        private Nullable<global::System.Int16> _reszvenyes;
        partial void OnreszvenyesChanging(Nullable<global::System.Int16> value);
        partial void OnreszvenyesChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szakmakod25
        {
            get
            {
                return _szakmakod25;
            }
            set
            {
                Onszakmakod25Changing(value);
                ReportPropertyChanging("szakmakod25");
                _szakmakod25 = StructuralObject.SetValidValue(value, true, "szakmakod25");
                ReportPropertyChanged("szakmakod25");
                Onszakmakod25Changed();
            }
        }
        private global::System.String _szakmakod25;
        partial void Onszakmakod25Changing(global::System.String value);
        partial void Onszakmakod25Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String teaor25_kod
        {
            get
            {
                return _teaor25_kod;
            }
            set
            {
                Onteaor25_kodChanging(value);
                ReportPropertyChanging("teaor25_kod");
                _teaor25_kod = StructuralObject.SetValidValue(value, true, "teaor25_kod");
                ReportPropertyChanged("teaor25_kod");
                Onteaor25_kodChanged();
            }
        }
        private global::System.String _teaor25_kod;
        partial void Onteaor25_kodChanging(global::System.String value);
        partial void Onteaor25_kodChanged();

        #endregion

    
    }

    #endregion

    
}
