using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szfej")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Szfej : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Szfej object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="fej_datum">Initial value of the fej_datum property.</param>
        /// <param name="alk_azon">Initial value of the alk_azon property.</param>
        /// <param name="fej_szamfejt">Initial value of the fej_szamfejt property.</param>
        /// <param name="fej_szdatum">Initial value of the fej_szdatum property.</param>
        /// <param name="fej_lastupdate">Initial value of the fej_lastupdate property.</param>
        /// <param name="fej_hibasszamfejt">Initial value of the fej_hibasszamfejt property.</param>
        public static Szfej CreateSzfej(global::System.Int32 dolg_alk_id, global::System.DateTime fej_datum, global::System.String alk_azon, global::System.Int16 fej_szamfejt, global::System.DateTime fej_szdatum, global::System.DateTime fej_lastupdate, global::System.Int16 fej_hibasszamfejt)
        {
            Szfej szfej = new Szfej();
            szfej.dolg_alk_id = dolg_alk_id;
            szfej.fej_datum = fej_datum;
            szfej.alk_azon = alk_azon;
            szfej.fej_szamfejt = fej_szamfejt;
            szfej.fej_szdatum = fej_szdatum;
            szfej.fej_lastupdate = fej_lastupdate;
            szfej.fej_hibasszamfejt = fej_hibasszamfejt;
            return szfej;
        }

        #endregion

        #region Primitive Properties
    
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
                    OndolgAlk_idChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    OndolgAlk_idChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;

        partial void OndolgAlk_idChanging(global::System.Int32 value);
        partial void OndolgAlk_idChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime fej_datum
        {
            get
            {
                return _fej_datum;
            }
            set
            {
                if (_fej_datum != value)
                {
                    OnfejDatumChanging(value);
                    ReportPropertyChanging("fej_datum");
                    _fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                    ReportPropertyChanged("fej_datum");
                    OnfejDatumChanged();
                }
            }
        }
        private global::System.DateTime _fej_datum;

        partial void OnfejDatumChanging(global::System.DateTime value);
        partial void OnfejDatumChanged();
    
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
                OnfeorKodChanging(value);
                ReportPropertyChanging("feor_kod");
                _feor_kod = StructuralObject.SetValidValue(value, true, "feor_kod");
                ReportPropertyChanged("feor_kod");
                OnfeorKodChanged();
            }
        }
        private global::System.String _feor_kod;
        partial void OnfeorKodChanging(global::System.String value);
        partial void OnfeorKodChanged();
    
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                _alk_azon = StructuralObject.SetValidValue(value, false, "alk_azon");
                ReportPropertyChanged("alk_azon");
                Onalk_azonChanged();
            }
        }
        private global::System.String _alk_azon;

        partial void Onalk_azonChanging(global::System.String value);
        partial void Onalk_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 fej_szamfejt
        {
            get
            {
                return _fej_szamfejt;
            }
            set
            {
                Onfej_szamfejtChanging(value);
                ReportPropertyChanging("fej_szamfejt");
                _fej_szamfejt = StructuralObject.SetValidValue(value, "fej_szamfejt");
                ReportPropertyChanged("fej_szamfejt");
                Onfej_szamfejtChanged();
            }
        }
        private global::System.Int16 _fej_szamfejt;

        partial void Onfej_szamfejtChanging(global::System.Int16 value);
        partial void Onfej_szamfejtChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime fej_szdatum
        {
            get
            {
                return _fej_szdatum;
            }
            set
            {
                Onfej_szdatumChanging(value);
                ReportPropertyChanging("fej_szdatum");
                _fej_szdatum = StructuralObject.SetValidValue(value, "fej_szdatum");
                ReportPropertyChanged("fej_szdatum");
                Onfej_szdatumChanged();
            }
        }
        private global::System.DateTime _fej_szdatum;

        partial void Onfej_szdatumChanging(global::System.DateTime value);
        partial void Onfej_szdatumChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> fej_kezi
        {
            get
            {
                return _fej_kezi;
            }
            set
            {
                Onfej_keziChanging(value);
                ReportPropertyChanging("fej_kezi");
                _fej_kezi = StructuralObject.SetValidValue(value, "fej_kezi");
                ReportPropertyChanged("fej_kezi");
                Onfej_keziChanged();
            }
        }
        private Nullable<global::System.Int16> _fej_kezi;

        partial void Onfej_keziChanging(Nullable<global::System.Int16> value);
        partial void Onfej_keziChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime fej_lastupdate
        {
            get
            {
                return _fej_lastupdate;
            }
            set
            {
                Onfej_lastupdateChanging(value);
                ReportPropertyChanging("fej_lastupdate");
                _fej_lastupdate = StructuralObject.SetValidValue(value, "fej_lastupdate");
                ReportPropertyChanged("fej_lastupdate");
                Onfej_lastupdateChanged();
            }
        }
        private global::System.DateTime _fej_lastupdate;

        partial void Onfej_lastupdateChanging(global::System.DateTime value);
        partial void Onfej_lastupdateChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 fej_hibasszamfejt
        {
            get
            {
                return _fej_hibasszamfejt;
            }
            set
            {
                Onfej_hibasszamfejtChanging(value);
                ReportPropertyChanging("fej_hibasszamfejt");
                _fej_hibasszamfejt = StructuralObject.SetValidValue(value, "fej_hibasszamfejt");
                ReportPropertyChanged("fej_hibasszamfejt");
                Onfej_hibasszamfejtChanged();
            }
        }
        private global::System.Int16 _fej_hibasszamfejt;

        partial void Onfej_hibasszamfejtChanging(global::System.Int16 value);
        partial void Onfej_hibasszamfejtChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> elsz_kezd
        {
            get
            {
                return _elsz_kezd;
            }
            set
            {
                Onelsz_kezdChanging(value);
                ReportPropertyChanging("elsz_kezd");
                _elsz_kezd = StructuralObject.SetValidValue(value, "elsz_kezd");
                ReportPropertyChanged("elsz_kezd");
                Onelsz_kezdChanged();
            }
        }
        private Nullable<global::System.DateTime> _elsz_kezd;

        partial void Onelsz_kezdChanging(Nullable<global::System.DateTime> value);
        partial void Onelsz_kezdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> elsz_veg
        {
            get
            {
                return _elsz_veg;
            }
            set
            {
                Onelsz_vegChanging(value);
                ReportPropertyChanging("elsz_veg");
                _elsz_veg = StructuralObject.SetValidValue(value, "elsz_veg");
                ReportPropertyChanged("elsz_veg");
                Onelsz_vegChanged();
            }
        }
        private Nullable<global::System.DateTime> _elsz_veg;

        partial void Onelsz_vegChanging(Nullable<global::System.DateTime> value);
        partial void Onelsz_vegChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> attoltott
        {
            get
            {
                return _attoltott;
            }
            set
            {
                OnattoltottChanging(value);
                ReportPropertyChanging("attoltott");
                _attoltott = StructuralObject.SetValidValue(value, "attoltott");
                ReportPropertyChanged("attoltott");
                OnattoltottChanged();
            }
        }
        private Nullable<global::System.Int16> _attoltott;

        partial void OnattoltottChanging(Nullable<global::System.Int16> value);
        partial void OnattoltottChanged();

        #endregion

    }

    #endregion

    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szfej_elozo")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Szfej_elozo : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Szfej_elozo object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="fej_datum">Initial value of the fej_datum property.</param>
        /// <param name="verzio">Initial value of the verzio property.</param>
        /// <param name="alk_azon">Initial value of the alk_azon property.</param>
        /// <param name="fej_szamfejt">Initial value of the fej_szamfejt property.</param>
        /// <param name="fej_szdatum">Initial value of the fej_szdatum property.</param>
        /// <param name="fej_lastupdate">Initial value of the fej_lastupdate property.</param>
        /// <param name="fej_hibasszamfejt">Initial value of the fej_hibasszamfejt property.</param>
        /// <param name="onelldat">Initial value of the onelldat property.</param>
        public static Szfej_elozo CreateSzfej_elozo(global::System.Int32 dolg_alk_id, global::System.DateTime fej_datum, global::System.Int32 verzio, global::System.String alk_azon, global::System.Int16 fej_szamfejt, global::System.DateTime fej_szdatum, global::System.DateTime fej_lastupdate, global::System.Int16 fej_hibasszamfejt, global::System.DateTime onelldat)
        {
            Szfej_elozo szfej_elozo = new Szfej_elozo();
            szfej_elozo.dolg_alk_id = dolg_alk_id;
            szfej_elozo.fej_datum = fej_datum;
            szfej_elozo.verzio = verzio;
            szfej_elozo.alk_azon = alk_azon;
            szfej_elozo.fej_szamfejt = fej_szamfejt;
            szfej_elozo.fej_szdatum = fej_szdatum;
            szfej_elozo.fej_lastupdate = fej_lastupdate;
            szfej_elozo.fej_hibasszamfejt = fej_hibasszamfejt;
            szfej_elozo.onelldat = onelldat;
            return szfej_elozo;
        }

        #endregion

        #region Primitive Properties
    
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
                    OndolgAlk_idChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    OndolgAlk_idChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;

        partial void OndolgAlk_idChanging(global::System.Int32 value);
        partial void OndolgAlk_idChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime fej_datum
        {
            get
            {
                return _fej_datum;
            }
            set
            {
                if (_fej_datum != value)
                {
                    OnfejDatumChanging(value);
                    ReportPropertyChanging("fej_datum");
                    _fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                    ReportPropertyChanged("fej_datum");
                    OnfejDatumChanged();
                }
            }
        }
        private global::System.DateTime _fej_datum;

        partial void OnfejDatumChanging(global::System.DateTime value);
        partial void OnfejDatumChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 verzio
        {
            get
            {
                return _verzio;
            }
            set
            {
                if (_verzio != value)
                {
                    OnverzioChanging(value);
                    ReportPropertyChanging("verzio");
                    _verzio = StructuralObject.SetValidValue(value, "verzio");
                    ReportPropertyChanged("verzio");
                    OnverzioChanged();
                }
            }
        }
        private global::System.Int32 _verzio;

        partial void OnverzioChanging(global::System.Int32 value);
        partial void OnverzioChanged();
    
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
                OnfeorKodChanging(value);
                ReportPropertyChanging("feor_kod");
                _feor_kod = StructuralObject.SetValidValue(value, true, "feor_kod");
                ReportPropertyChanged("feor_kod");
                OnfeorKodChanged();
            }
        }
        private global::System.String _feor_kod;

        partial void OnfeorKodChanging(global::System.String value);
        partial void OnfeorKodChanged();
    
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                _alk_azon = StructuralObject.SetValidValue(value, false, "alk_azon");
                ReportPropertyChanged("alk_azon");
                Onalk_azonChanged();
            }
        }
        private global::System.String _alk_azon;

        partial void Onalk_azonChanging(global::System.String value);
        partial void Onalk_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 fej_szamfejt
        {
            get
            {
                return _fej_szamfejt;
            }
            set
            {
                Onfej_szamfejtChanging(value);
                ReportPropertyChanging("fej_szamfejt");
                _fej_szamfejt = StructuralObject.SetValidValue(value, "fej_szamfejt");
                ReportPropertyChanged("fej_szamfejt");
                Onfej_szamfejtChanged();
            }
        }
        private global::System.Int16 _fej_szamfejt;

        partial void Onfej_szamfejtChanging(global::System.Int16 value);
        partial void Onfej_szamfejtChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime fej_szdatum
        {
            get
            {
                return _fej_szdatum;
            }
            set
            {
                Onfej_szdatumChanging(value);
                ReportPropertyChanging("fej_szdatum");
                _fej_szdatum = StructuralObject.SetValidValue(value, "fej_szdatum");
                ReportPropertyChanged("fej_szdatum");
                Onfej_szdatumChanged();
            }
        }
        private global::System.DateTime _fej_szdatum;

        partial void Onfej_szdatumChanging(global::System.DateTime value);
        partial void Onfej_szdatumChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> fej_kezi
        {
            get
            {
                return _fej_kezi;
            }
            set
            {
                Onfej_keziChanging(value);
                ReportPropertyChanging("fej_kezi");
                _fej_kezi = StructuralObject.SetValidValue(value, "fej_kezi");
                ReportPropertyChanged("fej_kezi");
                Onfej_keziChanged();
            }
        }
        private Nullable<global::System.Int16> _fej_kezi;

        partial void Onfej_keziChanging(Nullable<global::System.Int16> value);
        partial void Onfej_keziChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime fej_lastupdate
        {
            get
            {
                return _fej_lastupdate;
            }
            set
            {
                Onfej_lastupdateChanging(value);
                ReportPropertyChanging("fej_lastupdate");
                _fej_lastupdate = StructuralObject.SetValidValue(value, "fej_lastupdate");
                ReportPropertyChanged("fej_lastupdate");
                Onfej_lastupdateChanged();
            }
        }
        private global::System.DateTime _fej_lastupdate;

        partial void Onfej_lastupdateChanging(global::System.DateTime value);
        partial void Onfej_lastupdateChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 fej_hibasszamfejt
        {
            get
            {
                return _fej_hibasszamfejt;
            }
            set
            {
                Onfej_hibasszamfejtChanging(value);
                ReportPropertyChanging("fej_hibasszamfejt");
                _fej_hibasszamfejt = StructuralObject.SetValidValue(value, "fej_hibasszamfejt");
                ReportPropertyChanged("fej_hibasszamfejt");
                Onfej_hibasszamfejtChanged();
            }
        }
        private global::System.Int16 _fej_hibasszamfejt;

        partial void Onfej_hibasszamfejtChanging(global::System.Int16 value);
        partial void Onfej_hibasszamfejtChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> elsz_kezd
        {
            get
            {
                return _elsz_kezd;
            }
            set
            {
                Onelsz_kezdChanging(value);
                ReportPropertyChanging("elsz_kezd");
                _elsz_kezd = StructuralObject.SetValidValue(value, "elsz_kezd");
                ReportPropertyChanged("elsz_kezd");
                Onelsz_kezdChanged();
            }
        }
        private Nullable<global::System.DateTime> _elsz_kezd;

        partial void Onelsz_kezdChanging(Nullable<global::System.DateTime> value);
        partial void Onelsz_kezdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> elsz_veg
        {
            get
            {
                return _elsz_veg;
            }
            set
            {
                Onelsz_vegChanging(value);
                ReportPropertyChanging("elsz_veg");
                _elsz_veg = StructuralObject.SetValidValue(value, "elsz_veg");
                ReportPropertyChanged("elsz_veg");
                Onelsz_vegChanged();
            }
        }
        private Nullable<global::System.DateTime> _elsz_veg;

        partial void Onelsz_vegChanging(Nullable<global::System.DateTime> value);
        partial void Onelsz_vegChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> attoltott
        {
            get
            {
                return _attoltott;
            }
            set
            {
                OnattoltottChanging(value);
                ReportPropertyChanging("attoltott");
                _attoltott = StructuralObject.SetValidValue(value, "attoltott");
                ReportPropertyChanged("attoltott");
                OnattoltottChanged();
            }
        }
        private Nullable<global::System.Int16> _attoltott;

        partial void OnattoltottChanging(Nullable<global::System.Int16> value);
        partial void OnattoltottChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime onelldat
        {
            get
            {
                return _onelldat;
            }
            set
            {
                OnonelldatChanging(value);
                ReportPropertyChanging("onelldat");
                _onelldat = StructuralObject.SetValidValue(value, "onelldat");
                ReportPropertyChanged("onelldat");
                OnonelldatChanged();
            }
        }
        private global::System.DateTime _onelldat;

        partial void OnonelldatChanging(global::System.DateTime value);
        partial void OnonelldatChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String onellmegj
        {
            get
            {
                return _onellmegj;
            }
            set
            {
                OnonellmegjChanging(value);
                ReportPropertyChanging("onellmegj");
                _onellmegj = StructuralObject.SetValidValue(value, true, "onellmegj");
                ReportPropertyChanged("onellmegj");
                OnonellmegjChanged();
            }
        }
        private global::System.String _onellmegj;

        partial void OnonellmegjChanging(global::System.String value);
        partial void OnonellmegjChanged();

        #endregion

    }

    #endregion

    
}
