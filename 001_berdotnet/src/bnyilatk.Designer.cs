using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace berdotnet
{
    #region Entitások
    
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="bnyilatk")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class bnyilatk : EntityObject
    {
        #region Factory metódus
    
        /// <summary>
        /// A(z) bnyilatk egyedtípus létrehozásához használható Factory metódus.
        /// </summary>
        /// <param name="dolg_kod">A(z) dolg_kod tulajdonság kezdeti értéke.</param>
        /// <param name="nyilatk_kezddat">A(z) nyilatk_kezddat tulajdonság kezdeti értéke.</param>
        /// <param name="nyilatk_tv_jarkot">A(z) nyilatk_tv_jarkot tulajdonság kezdeti értéke.</param>
        public static bnyilatk Createbnyilatk(global::System.Int32 dolg_kod, global::System.DateTime nyilatk_kezddat, global::System.Int16 nyilatk_tv_jarkot)
        {
            bnyilatk bnyilatk = new bnyilatk();
            bnyilatk.dolg_kod = dolg_kod;
            bnyilatk.nyilatk_kezddat = nyilatk_kezddat;
            bnyilatk.nyilatk_tv_jarkot = nyilatk_tv_jarkot;
            return bnyilatk;
        }

        #endregion
        #region Egyszerű tulajdonságok
    
        /// <summary>
        /// Nincs dokumentáció a dolg_kod tulajdonsághoz.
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
                    OndolgKodChanging(value);
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgKodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void OndolgKodChanging(global::System.Int32 value);
        partial void OndolgKodChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyilatk_kezddat tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime nyilatk_kezddat
        {
            get
            {
                return _nyilatk_kezddat;
            }
            set
            {
                if (_nyilatk_kezddat != value)
                {
                    OnnyilatkKezddatChanging(value);
                    ReportPropertyChanging("nyilatk_kezddat");
                    _nyilatk_kezddat = StructuralObject.SetValidValue(value, "nyilatk_kezddat");
                    ReportPropertyChanged("nyilatk_kezddat");
                    OnnyilatkKezddatChanged();
                }
            }
        }
        private global::System.DateTime _nyilatk_kezddat;
        partial void OnnyilatkKezddatChanging(global::System.DateTime value);
        partial void OnnyilatkKezddatChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyilatk_tv_jarkot tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 nyilatk_tv_jarkot
        {
            get
            {
                return _nyilatk_tv_jarkot;
            }
            set
            {
                OnnyilatkTvJarkotChanging(value);
                ReportPropertyChanging("nyilatk_tv_jarkot");
                _nyilatk_tv_jarkot = StructuralObject.SetValidValue(value, "nyilatk_tv_jarkot");
                ReportPropertyChanged("nyilatk_tv_jarkot");
                OnnyilatkTvJarkotChanged();
            }
        }
        private global::System.Int16 _nyilatk_tv_jarkot;
        partial void OnnyilatkTvJarkotChanging(global::System.Int16 value);
        partial void OnnyilatkTvJarkotChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyilatk_tv_adosz tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nyilatk_tv_adosz
        {
            get
            {
                return _nyilatk_tv_adosz;
            }
            set
            {
                OnnyilatkTvAdoszChanging(value);
                ReportPropertyChanging("nyilatk_tv_adosz");
                _nyilatk_tv_adosz = StructuralObject.SetValidValue(value, true, "nyilatk_tv_adosz");
                ReportPropertyChanged("nyilatk_tv_adosz");
                OnnyilatkTvAdoszChanged();
            }
        }
        private global::System.String _nyilatk_tv_adosz;
        partial void OnnyilatkTvAdoszChanging(global::System.String value);
        partial void OnnyilatkTvAdoszChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyilatk_ev_munkadosz tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nyilatk_ev_munkadosz
        {
            get
            {
                return _nyilatk_ev_munkadosz;
            }
            set
            {
                OnnyilatkEvMunkadoszChanging(value);
                ReportPropertyChanging("nyilatk_ev_munkadosz");
                _nyilatk_ev_munkadosz = StructuralObject.SetValidValue(value, true, "nyilatk_ev_munkadosz");
                ReportPropertyChanged("nyilatk_ev_munkadosz");
                OnnyilatkEvMunkadoszChanged();
            }
        }
        private global::System.String _nyilatk_ev_munkadosz;
        partial void OnnyilatkEvMunkadoszChanging(global::System.String value);
        partial void OnnyilatkEvMunkadoszChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyilatk_alk_tvadosz tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nyilatk_alk_tvadosz
        {
            get
            {
                return _nyilatk_alk_tvadosz;
            }
            set
            {
                OnnyilatkAlkTvadoszChanging(value);
                ReportPropertyChanging("nyilatk_alk_tvadosz");
                _nyilatk_alk_tvadosz = StructuralObject.SetValidValue(value, true, "nyilatk_alk_tvadosz");
                ReportPropertyChanged("nyilatk_alk_tvadosz");
                OnnyilatkAlkTvadoszChanged();
            }
        }
        private global::System.String _nyilatk_alk_tvadosz;
        partial void OnnyilatkAlkTvadoszChanging(global::System.String value);
        partial void OnnyilatkAlkTvadoszChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyilatk_alk_nev tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nyilatk_alk_nev
        {
            get
            {
                return _nyilatk_alk_nev;
            }
            set
            {
                OnnyilatkAlkNevChanging(value);
                ReportPropertyChanging("nyilatk_alk_nev");
                _nyilatk_alk_nev = StructuralObject.SetValidValue(value, true, "nyilatk_alk_nev");
                ReportPropertyChanged("nyilatk_alk_nev");
                OnnyilatkAlkNevChanged();
            }
        }
        private global::System.String _nyilatk_alk_nev;
        partial void OnnyilatkAlkNevChanging(global::System.String value);
        partial void OnnyilatkAlkNevChanged();
    
        /// <summary>
        /// Nincs dokumentáció a nyilatk_ev_szakkepz tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> nyilatk_ev_szakkepz
        {
            get
            {
                return _nyilatk_ev_szakkepz;
            }
            set
            {
                OnnyilatkEvSzakkepzChanging(value);
                ReportPropertyChanging("nyilatk_ev_szakkepz");
                _nyilatk_ev_szakkepz = StructuralObject.SetValidValue(value, "nyilatk_ev_szakkepz");
                ReportPropertyChanged("nyilatk_ev_szakkepz");
                OnnyilatkEvSzakkepzChanged();
            }
        }
        private Nullable<global::System.Int16> _nyilatk_ev_szakkepz;
        partial void OnnyilatkEvSzakkepzChanging(Nullable<global::System.Int16> value);
        partial void OnnyilatkEvSzakkepzChanged();

        #endregion
    
    
    }

    #endregion
    
}
