namespace berdotnet
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Runtime.Serialization;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Bceg")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Bceg : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Bceg object.
        /// </summary>
        /// <param name="cegid">Initial value of the cegid property.</param>
        /// <param name="ceg_nev">Initial value of the ceg_nev property.</param>
        public static Bceg CreateBceg(global::System.Int32 cegid, global::System.String ceg_nev)
        {
            Bceg bceg = new Bceg();
            bceg.cegid = cegid;
            bceg.ceg_nev = ceg_nev;
            return bceg;
        }

        #endregion

        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 cegid
        {
            get
            {
                return _cegid;
            }
            set
            {
                if (_cegid != value)
                {
                    OncegidChanging(value);
                    ReportPropertyChanging("cegid");
                    _cegid = StructuralObject.SetValidValue(value, "cegid");
                    ReportPropertyChanged("cegid");
                    OncegidChanged();
                }
            }
        }
        private global::System.Int32 _cegid;
        partial void OncegidChanging(global::System.Int32 value);
        partial void OncegidChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ceg_nev
        {
            get
            {
                return _ceg_nev;
            }
            set
            {
                Onceg_nevChanging(value);
                ReportPropertyChanging("ceg_nev");
                _ceg_nev = StructuralObject.SetValidValue(value, false, "ceg_nev");
                ReportPropertyChanged("ceg_nev");
                Onceg_nevChanged();
            }
        }
        private global::System.String _ceg_nev;
        partial void Onceg_nevChanging(global::System.String value);
        partial void Onceg_nevChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String titulus
        {
            get
            {
                return _titulus;
            }
            set
            {
                OntitulusChanging(value);
                ReportPropertyChanging("titulus");
                _titulus = StructuralObject.SetValidValue(value, true, "titulus");
                ReportPropertyChanged("titulus");
                OntitulusChanged();
            }
        }
        private global::System.String _titulus;
        partial void OntitulusChanging(global::System.String value);
        partial void OntitulusChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String vezeteknev
        {
            get
            {
                return _vezeteknev;
            }
            set
            {
                OnvezeteknevChanging(value);
                ReportPropertyChanging("vezeteknev");
                _vezeteknev = StructuralObject.SetValidValue(value, true, "vezeteknev");
                ReportPropertyChanged("vezeteknev");
                OnvezeteknevChanged();
            }
        }
        private global::System.String _vezeteknev;
        partial void OnvezeteknevChanging(global::System.String value);
        partial void OnvezeteknevChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String utonev1
        {
            get
            {
                return _utonev1;
            }
            set
            {
                Onutonev1Changing(value);
                ReportPropertyChanging("utonev1");
                _utonev1 = StructuralObject.SetValidValue(value, true, "utonev1");
                ReportPropertyChanged("utonev1");
                Onutonev1Changed();
            }
        }
        private global::System.String _utonev1;
        partial void Onutonev1Changing(global::System.String value);
        partial void Onutonev1Changed();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String utonev2
        {
            get
            {
                return _utonev2;
            }
            set
            {
                Onutonev2Changing(value);
                ReportPropertyChanging("utonev2");
                _utonev2 = StructuralObject.SetValidValue(value, true, "utonev2");
                ReportPropertyChanged("utonev2");
                Onutonev2Changed();
            }
        }
        private global::System.String _utonev2;
        partial void Onutonev2Changing(global::System.String value);
        partial void Onutonev2Changed();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_telephely
        {
            get
            {
                return _ceg_telephely;
            }
            set
            {
                Onceg_telephelyChanging(value);
                ReportPropertyChanging("ceg_telephely");
                _ceg_telephely = StructuralObject.SetValidValue(value, true, "ceg_telephely");
                ReportPropertyChanged("ceg_telephely");
                Onceg_telephelyChanged();
            }
        }
        private global::System.String _ceg_telephely;
        partial void Onceg_telephelyChanging(global::System.String value);
        partial void Onceg_telephelyChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_levelezesicim
        {
            get
            {
                return _ceg_levelezesicim;
            }
            set
            {
                Onceg_levelezesicimChanging(value);
                ReportPropertyChanging("ceg_levelezesicim");
                _ceg_levelezesicim = StructuralObject.SetValidValue(value, true, "ceg_levelezesicim");
                ReportPropertyChanged("ceg_levelezesicim");
                Onceg_levelezesicimChanged();
            }
        }
        private global::System.String _ceg_levelezesicim;
        partial void Onceg_levelezesicimChanging(global::System.String value);
        partial void Onceg_levelezesicimChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_bankszam
        {
            get
            {
                return _ceg_bankszam;
            }
            set
            {
                Onceg_bankszamChanging(value);
                ReportPropertyChanging("ceg_bankszam");
                _ceg_bankszam = StructuralObject.SetValidValue(value, true, "ceg_bankszam");
                ReportPropertyChanged("ceg_bankszam");
                Onceg_bankszamChanged();
            }
        }
        private global::System.String _ceg_bankszam;
        partial void Onceg_bankszamChanging(global::System.String value);
        partial void Onceg_bankszamChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_adoszam
        {
            get
            {
                return _ceg_adoszam;
            }
            set
            {
                Onceg_adoszamChanging(value);
                ReportPropertyChanging("ceg_adoszam");
                _ceg_adoszam = StructuralObject.SetValidValue(value, true, "ceg_adoszam");
                ReportPropertyChanged("ceg_adoszam");
                Onceg_adoszamChanged();
            }
        }
        private global::System.String _ceg_adoszam;
        partial void Onceg_adoszamChanging(global::System.String value);
        partial void Onceg_adoszamChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_adojel
        {
            get
            {
                return _ceg_adojel;
            }
            set
            {
                Onceg_adojelChanging(value);
                ReportPropertyChanging("ceg_adojel");
                _ceg_adojel = StructuralObject.SetValidValue(value, true, "ceg_adojel");
                ReportPropertyChanged("ceg_adojel");
                Onceg_adojelChanged();
            }
        }
        private global::System.String _ceg_adojel;
        partial void Onceg_adojelChanging(global::System.String value);
        partial void Onceg_adojelChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Ceg_StatisztikaiJel
        {
            get
            {
                return _Ceg_StatisztikaiJel;
            }
            set
            {
                OnCeg_StatisztikaiJelChanging(value);
                ReportPropertyChanging("Ceg_StatisztikaiJel");
                _Ceg_StatisztikaiJel = StructuralObject.SetValidValue(value, true, "Ceg_StatisztikaiJel");
                ReportPropertyChanged("Ceg_StatisztikaiJel");
                OnCeg_StatisztikaiJelChanged();
            }
        }
        private global::System.String _Ceg_StatisztikaiJel;
        partial void OnCeg_StatisztikaiJelChanging(global::System.String value);
        partial void OnCeg_StatisztikaiJelChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Ceg_Cegjegyzekszam
        {
            get
            {
                return _Ceg_Cegjegyzekszam;
            }
            set
            {
                OnCeg_CegjegyzekszamChanging(value);
                ReportPropertyChanging("Ceg_Cegjegyzekszam");
                _Ceg_Cegjegyzekszam = StructuralObject.SetValidValue(value, true, "Ceg_Cegjegyzekszam");
                ReportPropertyChanged("Ceg_Cegjegyzekszam");
                OnCeg_CegjegyzekszamChanged();
            }
        }
        private global::System.String _Ceg_Cegjegyzekszam;
        partial void OnCeg_CegjegyzekszamChanging(global::System.String value);
        partial void OnCeg_CegjegyzekszamChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Ceg_TBTorzsszam
        {
            get
            {
                return _Ceg_TBTorzsszam;
            }
            set
            {
                OnCeg_TBTorzsszamChanging(value);
                ReportPropertyChanging("Ceg_TBTorzsszam");
                _Ceg_TBTorzsszam = StructuralObject.SetValidValue(value, true, "Ceg_TBTorzsszam");
                ReportPropertyChanged("Ceg_TBTorzsszam");
                OnCeg_TBTorzsszamChanged();
            }
        }
        private global::System.String _Ceg_TBTorzsszam;
        partial void OnCeg_TBTorzsszamChanging(global::System.String value);
        partial void OnCeg_TBTorzsszamChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Ceg_Megjegyzes
        {
            get
            {
                return _Ceg_Megjegyzes;
            }
            set
            {
                OnCeg_MegjegyzesChanging(value);
                ReportPropertyChanging("Ceg_Megjegyzes");
                _Ceg_Megjegyzes = StructuralObject.SetValidValue(value, true, "Ceg_Megjegyzes");
                ReportPropertyChanged("Ceg_Megjegyzes");
                OnCeg_MegjegyzesChanged();
            }
        }
        private global::System.String _Ceg_Megjegyzes;
        partial void OnCeg_MegjegyzesChanging(global::System.String value);
        partial void OnCeg_MegjegyzesChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] ceg_logo
        {
            get
            {
                return StructuralObject.GetValidValue(_ceg_logo);
            }
            set
            {
                Onceg_logoChanging(value);
                ReportPropertyChanging("ceg_logo");
                _ceg_logo = StructuralObject.SetValidValue(value, true, "ceg_logo");
                ReportPropertyChanged("ceg_logo");
                Onceg_logoChanged();
            }
        }
        private global::System.Byte[] _ceg_logo;
        partial void Onceg_logoChanging(global::System.Byte[] value);
        partial void Onceg_logoChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kapcstart_titulus
        {
            get
            {
                return _kapcstart_titulus;
            }
            set
            {
                Onkapcstart_titulusChanging(value);
                ReportPropertyChanging("kapcstart_titulus");
                _kapcstart_titulus = StructuralObject.SetValidValue(value, true, "kapcstart_titulus");
                ReportPropertyChanged("kapcstart_titulus");
                Onkapcstart_titulusChanged();
            }
        }
        private global::System.String _kapcstart_titulus;
        partial void Onkapcstart_titulusChanging(global::System.String value);
        partial void Onkapcstart_titulusChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kapcstart_vezeteknev
        {
            get
            {
                return _kapcstart_vezeteknev;
            }
            set
            {
                Onkapcstart_vezeteknevChanging(value);
                ReportPropertyChanging("kapcstart_vezeteknev");
                _kapcstart_vezeteknev = StructuralObject.SetValidValue(value, true, "kapcstart_vezeteknev");
                ReportPropertyChanged("kapcstart_vezeteknev");
                Onkapcstart_vezeteknevChanged();
            }
        }
        private global::System.String _kapcstart_vezeteknev;
        partial void Onkapcstart_vezeteknevChanging(global::System.String value);
        partial void Onkapcstart_vezeteknevChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kapcstart_utonev1
        {
            get
            {
                return _kapcstart_utonev1;
            }
            set
            {
                Onkapcstart_utonev1Changing(value);
                ReportPropertyChanging("kapcstart_utonev1");
                _kapcstart_utonev1 = StructuralObject.SetValidValue(value, true, "kapcstart_utonev1");
                ReportPropertyChanged("kapcstart_utonev1");
                Onkapcstart_utonev1Changed();
            }
        }
        private global::System.String _kapcstart_utonev1;
        partial void Onkapcstart_utonev1Changing(global::System.String value);
        partial void Onkapcstart_utonev1Changed();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kapcstart_utonev2
        {
            get
            {
                return _kapcstart_utonev2;
            }
            set
            {
                Onkapcstart_utonev2Changing(value);
                ReportPropertyChanging("kapcstart_utonev2");
                _kapcstart_utonev2 = StructuralObject.SetValidValue(value, true, "kapcstart_utonev2");
                ReportPropertyChanged("kapcstart_utonev2");
                Onkapcstart_utonev2Changed();
            }
        }
        private global::System.String _kapcstart_utonev2;
        partial void Onkapcstart_utonev2Changing(global::System.String value);
        partial void Onkapcstart_utonev2Changed();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kapcstart_telefon
        {
            get
            {
                return _kapcstart_telefon;
            }
            set
            {
                Onkapcstart_telefonChanging(value);
                ReportPropertyChanging("kapcstart_telefon");
                _kapcstart_telefon = StructuralObject.SetValidValue(value, true, "kapcstart_telefon");
                ReportPropertyChanged("kapcstart_telefon");
                Onkapcstart_telefonChanged();
            }
        }
        private global::System.String _kapcstart_telefon;
        partial void Onkapcstart_telefonChanging(global::System.String value);
        partial void Onkapcstart_telefonChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kapcstart_email
        {
            get
            {
                return _kapcstart_email;
            }
            set
            {
                Onkapcstart_emailChanging(value);
                ReportPropertyChanging("kapcstart_email");
                _kapcstart_email = StructuralObject.SetValidValue(value, true, "kapcstart_email");
                ReportPropertyChanged("kapcstart_email");
                Onkapcstart_emailChanged();
            }
        }
        private global::System.String _kapcstart_email;
        partial void Onkapcstart_emailChanging(global::System.String value);
        partial void Onkapcstart_emailChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_kulnev
        {
            get
            {
                return _ceg_kulnev;
            }
            set
            {
                Onceg_kulnevChanging(value);
                ReportPropertyChanging("ceg_kulnev");
                _ceg_kulnev = StructuralObject.SetValidValue(value, true, "ceg_kulnev");
                ReportPropertyChanged("ceg_kulnev");
                Onceg_kulnevChanged();
            }
        }
        private global::System.String _ceg_kulnev;
        partial void Onceg_kulnevChanging(global::System.String value);
        partial void Onceg_kulnevChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_kulcim
        {
            get
            {
                return _ceg_kulcim;
            }
            set
            {
                Onceg_kulcimChanging(value);
                ReportPropertyChanging("ceg_kulcim");
                _ceg_kulcim = StructuralObject.SetValidValue(value, true, "ceg_kulcim");
                ReportPropertyChanged("ceg_kulcim");
                Onceg_kulcimChanged();
            }
        }
        private global::System.String _ceg_kulcim;
        partial void Onceg_kulcimChanging(global::System.String value);
        partial void Onceg_kulcimChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> ceg_nb
        {
            get
            {
                return _ceg_nb;
            }
            set
            {
                Onceg_nbChanging(value);
                ReportPropertyChanging("ceg_nb");
                _ceg_nb = StructuralObject.SetValidValue(value, "ceg_nb");
                ReportPropertyChanged("ceg_nb");
                Onceg_nbChanged();
            }
        }
        private Nullable<global::System.Int16> _ceg_nb;
        partial void Onceg_nbChanging(Nullable<global::System.Int16> value);
        partial void Onceg_nbChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ceg_alapdat
        {
            get
            {
                return _ceg_alapdat;
            }
            set
            {
                Onceg_alapdatChanging(value);
                ReportPropertyChanging("ceg_alapdat");
                _ceg_alapdat = StructuralObject.SetValidValue(value, "ceg_alapdat");
                ReportPropertyChanged("ceg_alapdat");
                Onceg_alapdatChanged();
            }
        }
        private Nullable<global::System.DateTime> _ceg_alapdat;
        partial void Onceg_alapdatChanging(Nullable<global::System.DateTime> value);
        partial void Onceg_alapdatChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String meghat_titulus
        {
            get
            {
                return _meghat_titulus;
            }
            set
            {
                Onmeghat_titulusChanging(value);
                ReportPropertyChanging("meghat_titulus");
                _meghat_titulus = StructuralObject.SetValidValue(value, true, "meghat_titulus");
                ReportPropertyChanged("meghat_titulus");
                Onmeghat_titulusChanged();
            }
        }
        private global::System.String _meghat_titulus;
        partial void Onmeghat_titulusChanging(global::System.String value);
        partial void Onmeghat_titulusChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String meghat_vezeteknev
        {
            get
            {
                return _meghat_vezeteknev;
            }
            set
            {
                Onmeghat_vezeteknevChanging(value);
                ReportPropertyChanging("meghat_vezeteknev");
                _meghat_vezeteknev = StructuralObject.SetValidValue(value, true, "meghat_vezeteknev");
                ReportPropertyChanged("meghat_vezeteknev");
                Onmeghat_vezeteknevChanged();
            }
        }
        private global::System.String _meghat_vezeteknev;
        partial void Onmeghat_vezeteknevChanging(global::System.String value);
        partial void Onmeghat_vezeteknevChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String meghat_utonev1
        {
            get
            {
                return _meghat_utonev1;
            }
            set
            {
                Onmeghat_utonev1Changing(value);
                ReportPropertyChanging("meghat_utonev1");
                _meghat_utonev1 = StructuralObject.SetValidValue(value, true, "meghat_utonev1");
                ReportPropertyChanged("meghat_utonev1");
                Onmeghat_utonev1Changed();
            }
        }
        private global::System.String _meghat_utonev1;
        partial void Onmeghat_utonev1Changing(global::System.String value);
        partial void Onmeghat_utonev1Changed();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String meghat_utonev2
        {
            get
            {
                return _meghat_utonev2;
            }
            set
            {
                Onmeghat_utonev2Changing(value);
                ReportPropertyChanging("meghat_utonev2");
                _meghat_utonev2 = StructuralObject.SetValidValue(value, true, "meghat_utonev2");
                ReportPropertyChanged("meghat_utonev2");
                Onmeghat_utonev2Changed();
            }
        }
        private global::System.String _meghat_utonev2;
        partial void Onmeghat_utonev2Changing(global::System.String value);
        partial void Onmeghat_utonev2Changed();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> ceg_tipus
        {
            get
            {
                return _ceg_tipus;
            }
            set
            {
                Onceg_tipusChanging(value);
                ReportPropertyChanging("ceg_tipus");
                _ceg_tipus = StructuralObject.SetValidValue(value, "ceg_tipus");
                ReportPropertyChanged("ceg_tipus");
                Onceg_tipusChanged();
            }
        }
        private Nullable<global::System.Int16> _ceg_tipus;
        partial void Onceg_tipusChanging(Nullable<global::System.Int16> value);
        partial void Onceg_tipusChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> Ceg_tbkifhely
        {
            get
            {
                return _Ceg_tbkifhely;
            }
            set
            {
                OnCeg_tbkifhelyChanging(value);
                ReportPropertyChanging("Ceg_tbkifhely");
                _Ceg_tbkifhely = StructuralObject.SetValidValue(value, "Ceg_tbkifhely");
                ReportPropertyChanged("Ceg_tbkifhely");
                OnCeg_tbkifhelyChanged();
            }
        }
        private Nullable<global::System.Int16> _Ceg_tbkifhely;
        partial void OnCeg_tbkifhelyChanging(Nullable<global::System.Int16> value);
        partial void OnCeg_tbkifhelyChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> Ceg_cstkifhely
        {
            get
            {
                return _Ceg_cstkifhely;
            }
            set
            {
                OnCeg_cstkifhelyChanging(value);
                ReportPropertyChanging("Ceg_cstkifhely");
                _Ceg_cstkifhely = StructuralObject.SetValidValue(value, "Ceg_cstkifhely");
                ReportPropertyChanged("Ceg_cstkifhely");
                OnCeg_cstkifhelyChanged();
            }
        }
        private Nullable<global::System.Int16> _Ceg_cstkifhely;
        partial void OnCeg_cstkifhelyChanging(Nullable<global::System.Int16> value);
        partial void OnCeg_cstkifhelyChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String jogelod_nev
        {
            get
            {
                return _jogelod_nev;
            }
            set
            {
                Onjogelod_nevChanging(value);
                ReportPropertyChanging("jogelod_nev");
                _jogelod_nev = StructuralObject.SetValidValue(value, true, "jogelod_nev");
                ReportPropertyChanged("jogelod_nev");
                Onjogelod_nevChanged();
            }
        }
        private global::System.String _jogelod_nev;
        partial void Onjogelod_nevChanging(global::System.String value);
        partial void Onjogelod_nevChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String jogelod_adoszam
        {
            get
            {
                return _jogelod_adoszam;
            }
            set
            {
                Onjogelod_adoszamChanging(value);
                ReportPropertyChanging("jogelod_adoszam");
                _jogelod_adoszam = StructuralObject.SetValidValue(value, true, "jogelod_adoszam");
                ReportPropertyChanged("jogelod_adoszam");
                Onjogelod_adoszamChanged();
            }
        }
        private global::System.String _jogelod_adoszam;
        partial void Onjogelod_adoszamChanging(global::System.String value);
        partial void Onjogelod_adoszamChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String jogelod_cim
        {
            get
            {
                return _jogelod_cim;
            }
            set
            {
                Onjogelod_cimChanging(value);
                ReportPropertyChanging("jogelod_cim");
                _jogelod_cim = StructuralObject.SetValidValue(value, true, "jogelod_cim");
                ReportPropertyChanged("jogelod_cim");
                Onjogelod_cimChanged();
            }
        }
        private global::System.String _jogelod_cim;
        partial void Onjogelod_cimChanging(global::System.String value);
        partial void Onjogelod_cimChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String munkarendkapcs
        {
            get
            {
                return _munkarendkapcs;
            }
            set
            {
                OnmunkarendkapcsChanging(value);
                ReportPropertyChanging("munkarendkapcs");
                _munkarendkapcs = StructuralObject.SetValidValue(value, true, "munkarendkapcs");
                ReportPropertyChanged("munkarendkapcs");
                OnmunkarendkapcsChanged();
            }
        }
        private global::System.String _munkarendkapcs;
        partial void OnmunkarendkapcsChanging(global::System.String value);
        partial void OnmunkarendkapcsChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String cegaltpar
        {
            get
            {
                return _cegaltpar;
            }
            set
            {
                OncegaltparChanging(value);
                ReportPropertyChanging("cegaltpar");
                _cegaltpar = StructuralObject.SetValidValue(value, true, "cegaltpar");
                ReportPropertyChanged("cegaltpar");
                OncegaltparChanged();
            }
        }
        private global::System.String _cegaltpar;
        partial void OncegaltparChanging(global::System.String value);
        partial void OncegaltparChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> ceg_termszem
        {
            get
            {
                return _ceg_termszem;
            }
            set
            {
                Onceg_termszemChanging(value);
                ReportPropertyChanging("ceg_termszem");
                _ceg_termszem = StructuralObject.SetValidValue(value, "ceg_termszem");
                ReportPropertyChanged("ceg_termszem");
                Onceg_termszemChanged();
            }
        }
        private Nullable<global::System.Int16> _ceg_termszem;
        partial void Onceg_termszemChanging(Nullable<global::System.Int16> value);
        partial void Onceg_termszemChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> kiva
        {
            get
            {
                return _kiva;
            }
            set
            {
                OnkivaChanging(value);
                ReportPropertyChanging("kiva");
                _kiva = StructuralObject.SetValidValue(value, "kiva");
                ReportPropertyChanged("kiva");
                OnkivaChanged();
            }
        }
        private Nullable<global::System.Int16> _kiva;
        partial void OnkivaChanging(Nullable<global::System.Int16> value);
        partial void OnkivaChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> kata
        {
            get
            {
                return _kata;
            }
            set
            {
                OnkataChanging(value);
                ReportPropertyChanging("kata");
                _kata = StructuralObject.SetValidValue(value, "kata");
                ReportPropertyChanged("kata");
                OnkataChanged();
            }
        }
        private Nullable<global::System.Int16> _kata;
        partial void OnkataChanging(Nullable<global::System.Int16> value);
        partial void OnkataChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_tovabbi
        {
            get
            {
                return _ceg_tovabbi;
            }
            set
            {
                Onceg_tovabbiChanging(value);
                ReportPropertyChanging("ceg_tovabbi");
                _ceg_tovabbi = StructuralObject.SetValidValue(value, true, "ceg_tovabbi");
                ReportPropertyChanged("ceg_tovabbi");
                Onceg_tovabbiChanged();
            }
        }
        private global::System.String _ceg_tovabbi;
        partial void Onceg_tovabbiChanging(global::System.String value);
        partial void Onceg_tovabbiChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_egyeb
        {
            get
            {
                return _ceg_egyeb;
            }
            set
            {
                Onceg_egyebChanging(value);
                ReportPropertyChanging("ceg_egyeb");
                _ceg_egyeb = StructuralObject.SetValidValue(value, true, "ceg_egyeb");
                ReportPropertyChanged("ceg_egyeb");
                Onceg_egyebChanged();
            }
        }
        private global::System.String _ceg_egyeb;
        partial void Onceg_egyebChanging(global::System.String value);
        partial void Onceg_egyebChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ceg_tevkezd
        {
            get
            {
                return _ceg_tevkezd;
            }
            set
            {
                Onceg_tevkezdChanging(value);
                ReportPropertyChanging("ceg_tevkezd");
                _ceg_tevkezd = StructuralObject.SetValidValue(value, "ceg_tevkezd");
                ReportPropertyChanged("ceg_tevkezd");
                Onceg_tevkezdChanged();
            }
        }
        private Nullable<global::System.DateTime> _ceg_tevkezd;
        partial void Onceg_tevkezdChanging(Nullable<global::System.DateTime> value);
        partial void Onceg_tevkezdChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ceg_tevveg
        {
            get
            {
                return _ceg_tevveg;
            }
            set
            {
                Onceg_tevvegChanging(value);
                ReportPropertyChanging("ceg_tevveg");
                _ceg_tevveg = StructuralObject.SetValidValue(value, "ceg_tevveg");
                ReportPropertyChanged("ceg_tevveg");
                Onceg_tevvegChanged();
            }
        }
        private Nullable<global::System.DateTime> _ceg_tevveg;
        partial void Onceg_tevvegChanging(Nullable<global::System.DateTime> value);
        partial void Onceg_tevvegChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ceg_smtp
        {
            get
            {
                return _ceg_smtp;
            }
            set
            {
                Onceg_smtpChanging(value);
                ReportPropertyChanging("ceg_smtp");
                _ceg_smtp = StructuralObject.SetValidValue(value, true, "ceg_smtp");
                ReportPropertyChanged("ceg_smtp");
                Onceg_smtpChanged();
            }
        }
        private global::System.String _ceg_smtp;
        partial void Onceg_smtpChanging(global::System.String value);
        partial void Onceg_smtpChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> jogutod_alapdat
        {
            get
            {
                return _jogutod_alapdat;
            }
            set
            {
                Onjogutod_alapdatChanging(value);
                ReportPropertyChanging("jogutod_alapdat");
                _jogutod_alapdat = StructuralObject.SetValidValue(value, "jogutod_alapdat");
                ReportPropertyChanged("jogutod_alapdat");
                Onjogutod_alapdatChanged();
            }
        }
        private Nullable<global::System.DateTime> _jogutod_alapdat;
        partial void Onjogutod_alapdatChanging(Nullable<global::System.DateTime> value);
        partial void Onjogutod_alapdatChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> jogutod_utodlas
        {
            get
            {
                return _jogutod_utodlas;
            }
            set
            {
                Onjogutod_utodlasChanging(value);
                ReportPropertyChanging("jogutod_utodlas");
                _jogutod_utodlas = StructuralObject.SetValidValue(value, "jogutod_utodlas");
                ReportPropertyChanged("jogutod_utodlas");
                Onjogutod_utodlasChanged();
            }
        }
        private Nullable<global::System.DateTime> _jogutod_utodlas;
        partial void Onjogutod_utodlasChanging(Nullable<global::System.DateTime> value);
        partial void Onjogutod_utodlasChanged();

        #endregion

    
    }
}
