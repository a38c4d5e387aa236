using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace berdotnet
{
    #region Entitások
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Bertam")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Bertam : EntityObject
    {
        #region Factory metódus
    
        /// <summary>
        /// A(z) Bertam egyedtípus létrehozásához használható Factory metódus.
        /// </summary>
        /// <param name="dolg_alk_id">A(z) dolg_alk_id tulajdonság kezdeti értéke.</param>
        /// <param name="btam_id">A(z) btam_id tulajdonság kezdeti értéke.</param>
        /// <param name="btam_naptol">A(z) btam_naptol tulajdonság kezdeti értéke.</param>
        public static Bertam CreateBertam(global::System.Int32 dolg_alk_id, global::System.Int32 btam_id, global::System.DateTime btam_naptol)
        {
            Bertam bertam = new Bertam();
            bertam.dolg_alk_id = dolg_alk_id;
            bertam.btam_id = btam_id;
            bertam.btam_naptol = btam_naptol;
            return bertam;
        }

        #endregion
        #region Egyszerű tulajdonságok
    
        /// <summary>
        /// Nincs dokumentáció a dolg_alk_id tulajdonsághoz.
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
                    OndolgAlkIdChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    OndolgAlkIdChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        partial void OndolgAlkIdChanging(global::System.Int32 value);
        partial void OndolgAlkIdChanged();
    
        /// <summary>
        /// Nincs dokumentáció a btam_id tulajdonsághoz.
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
                    OnbtamIdChanging(value);
                    ReportPropertyChanging("btam_id");
                    _btam_id = StructuralObject.SetValidValue(value, "btam_id");
                    ReportPropertyChanged("btam_id");
                    OnbtamIdChanged();
                }
            }
        }
        private global::System.Int32 _btam_id;
        partial void OnbtamIdChanging(global::System.Int32 value);
        partial void OnbtamIdChanged();
    
        /// <summary>
        /// Nincs dokumentáció a btam_naptol tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime btam_naptol
        {
            get
            {
                return _btam_naptol;
            }
            set
            {
                OnbtamNaptolChanging(value);
                ReportPropertyChanging("btam_naptol");
                _btam_naptol = StructuralObject.SetValidValue(value, "btam_naptol");
                ReportPropertyChanged("btam_naptol");
                OnbtamNaptolChanged();
            }
        }
        private global::System.DateTime _btam_naptol;
        partial void OnbtamNaptolChanging(global::System.DateTime value);
        partial void OnbtamNaptolChanged();
    
        /// <summary>
        /// Nincs dokumentáció a btam_napig tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> btam_napig
        {
            get
            {
                return _btam_napig;
            }
            set
            {
                OnbtamNapigChanging(value);
                ReportPropertyChanging("btam_napig");
                _btam_napig = StructuralObject.SetValidValue(value, "btam_napig");
                ReportPropertyChanged("btam_napig");
                OnbtamNapigChanged();
            }
        }
        private Nullable<global::System.DateTime> _btam_napig;
        partial void OnbtamNapigChanging(Nullable<global::System.DateTime> value);
        partial void OnbtamNapigChanged();
    
        /// <summary>
        /// Nincs dokumentáció a kepzes_kot tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> kepzes_kot
        {
            get
            {
                return _kepzes_kot;
            }
            set
            {
                OnkepzesKotChanging(value);
                ReportPropertyChanging("kepzes_kot");
                _kepzes_kot = StructuralObject.SetValidValue(value, "kepzes_kot");
                ReportPropertyChanged("kepzes_kot");
                OnkepzesKotChanged();
            }
        }
        private Nullable<global::System.Int16> _kepzes_kot;
        partial void OnkepzesKotChanging(Nullable<global::System.Int16> value);
        partial void OnkepzesKotChanged();
    
        /// <summary>
        /// Nincs dokumentáció a kieso_ora tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> kieso_ora
        {
            get
            {
                return _kieso_ora;
            }
            set
            {
                OnkiesoOraChanging(value);
                ReportPropertyChanging("kieso_ora");
                _kieso_ora = StructuralObject.SetValidValue(value, "kieso_ora");
                ReportPropertyChanged("kieso_ora");
                OnkiesoOraChanged();
            }
        }
        private Nullable<global::System.Decimal> _kieso_ora;
        partial void OnkiesoOraChanging(Nullable<global::System.Decimal> value);
        partial void OnkiesoOraChanged();
    
        /// <summary>
        /// Nincs dokumentáció a btam_megj tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String btam_megj
        {
            get
            {
                return _btam_megj;
            }
            set
            {
                OnbtamMegjChanging(value);
                ReportPropertyChanging("btam_megj");
                _btam_megj = StructuralObject.SetValidValue(value, true, "btam_megj");
                ReportPropertyChanged("btam_megj");
                OnbtamMegjChanged();
            }
        }
        private global::System.String _btam_megj;
        partial void OnbtamMegjChanging(global::System.String value);
        partial void OnbtamMegjChanged();
    
        /// <summary>
        /// Nincs dokumentáció a fejl_brutto tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> fejl_brutto
        {
            get
            {
                return _fejl_brutto;
            }
            set
            {
                OnfejlBruttoChanging(value);
                ReportPropertyChanging("fejl_brutto");
                _fejl_brutto = StructuralObject.SetValidValue(value, "fejl_brutto");
                ReportPropertyChanged("fejl_brutto");
                OnfejlBruttoChanged();
            }
        }
        private Nullable<global::System.Decimal> _fejl_brutto;
        partial void OnfejlBruttoChanging(Nullable<global::System.Decimal> value);
        partial void OnfejlBruttoChanged();

        #endregion
    
    
    }

    #endregion
    
}
