namespace berdotnet {
    using System;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// There are no comments for BerCegModel.CegIdoszak in the schema.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="CegIdoszak")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class CegIdoszak : EntityObject {
        /// <summary>
        /// Create a new CegIdoszak object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        public static CegIdoszak CreateCegIdoszak(global::System.Int16 ev) {
            CegIdoszak cegIdoszak = new CegIdoszak();
            cegIdoszak.ev = ev;
            return cegIdoszak;
        }
        /// <summary>
        /// There are no comments for Property ev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 ev {
            get {
                return _ev;
            }
            set {
                if (_ev != value) {
                    OnevChanging(value);
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                    OnevChanged();
                }
            }
        }
        private global::System.Int16 _ev;
        /// <summary>
        /// There are no comments for Property param in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String param {
            get {
                return _param;
            }
            set {
                OnparamChanging(value);
                ReportPropertyChanging("param");
                _param = StructuralObject.SetValidValue(value, true, "param");
                ReportPropertyChanged("param");
                OnparamChanged();
            }
        }
        private global::System.String _param;
        #region Extensibility Method Definitions
        /// <summary>
        /// There are no comments for OnLoaded in the schema.
        /// </summary>
        partial void OnLoaded();
        /// <summary>
        /// There are no comments for OnevChanging in the schema.
        /// </summary>
        partial void OnevChanging(global::System.Int16 value);
        /// <summary>
        /// There are no comments for OnevChanged in the schema.
        /// </summary>
        partial void OnevChanged();
        /// <summary>
        /// There are no comments for OnparamChanging in the schema.
        /// </summary>
        partial void OnparamChanging(global::System.String value);
        /// <summary>
        /// There are no comments for OnparamChanged in the schema.
        /// </summary>
        partial void OnparamChanged();
        #endregion
    }
    /// <summary>
    /// There are no comments for BerCegModel.Cegonkent in the schema.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Cegonkent")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Cegonkent : EntityObject {
        /// <summary>
        /// Create a new Cegonkent object.
        /// </summary>
        /// <param name="onkent_azon">Initial value of the onkent_azon property.</param>
        public static Cegonkent CreateCegonkent(global::System.Int32 onkent_azon) {
            Cegonkent cegonkent = new Cegonkent();
            cegonkent.onkent_azon = onkent_azon;
            return cegonkent;
        }
        /// <summary>
        /// There are no comments for Property onkent_azon in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 onkent_azon {
            get {
                return _onkent_azon;
            }
            set {
                if (_onkent_azon != value) {
                    Ononkent_azonChanging(value);
                    ReportPropertyChanging("onkent_azon");
                    _onkent_azon = StructuralObject.SetValidValue(value, "onkent_azon");
                    ReportPropertyChanged("onkent_azon");
                    Ononkent_azonChanged();
                }
            }
        }
        private global::System.Int32 _onkent_azon;
        /// <summary>
        /// There are no comments for Property conkont_cegazon in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String conkont_cegazon {
            get {
                return _conkont_cegazon;
            }
            set {
                OnconkontChanging(value);
                ReportPropertyChanging("conkont_cegazon");
                _conkont_cegazon = StructuralObject.SetValidValue(value, true, "conkont_cegazon");
                ReportPropertyChanged("conkont_cegazon");
                OnconkontChanged();
            }
        }
        private global::System.String _conkont_cegazon;
        #region Extensibility Method Definitions
        /// <summary>
        /// There are no comments for OnLoaded in the schema.
        /// </summary>
        partial void OnLoaded();
        /// <summary>
        /// There are no comments for Ononkent_azonChanging in the schema.
        /// </summary>
        partial void Ononkent_azonChanging(global::System.Int32 value);
        /// <summary>
        /// There are no comments for Ononkent_azonChanged in the schema.
        /// </summary>
        partial void Ononkent_azonChanged();
        /// <summary>
        /// There are no comments for OnconkontChanging in the schema.
        /// </summary>
        partial void OnconkontChanging(global::System.String value);
        /// <summary>
        /// There are no comments for OnconkontChanged in the schema.
        /// </summary>
        partial void OnconkontChanged();
        #endregion
    }
    /// <summary>
    /// There are no comments for BerCegModel.DaIdokeret in the schema.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DaIdokeret")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class DaIdokeret : EntityObject {
        /// <summary>
        /// Create a new DaIdokeret object.
        /// </summary>
        /// <param name="daidokeretid">Initial value of the daidokeretid property.</param>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="keretkezd">Initial value of the keretkezd property.</param>
        public static DaIdokeret CreateDaIdokeret(global::System.Int32 daidokeretid, global::System.Int32 dolg_alk_id, global::System.DateTime keretkezd) {
            DaIdokeret daIdokeret = new DaIdokeret();
            daIdokeret.daidokeretid = daidokeretid;
            daIdokeret.dolg_alk_id = dolg_alk_id;
            daIdokeret.keretkezd = keretkezd;
            return daIdokeret;
        }
        /// <summary>
        /// There are no comments for Property daidokeretid in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 daidokeretid {
            get {
                return _daidokeretid;
            }
            set {
                if (_daidokeretid != value) {
                    OndaidokeretidChanging(value);
                    ReportPropertyChanging("daidokeretid");
                    _daidokeretid = StructuralObject.SetValidValue(value, "daidokeretid");
                    ReportPropertyChanged("daidokeretid");
                    OndaidokeretidChanged();
                }
            }
        }
        private global::System.Int32 _daidokeretid;
        /// <summary>
        /// There are no comments for Property dolg_alk_id in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dolg_alk_id {
            get {
                return _dolg_alk_id;
            }
            set {
                Ondolg_alk_idChanging(value);
                ReportPropertyChanging("dolg_alk_id");
                _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                ReportPropertyChanged("dolg_alk_id");
                Ondolg_alk_idChanged();
            }
        }
        private global::System.Int32 _dolg_alk_id;
        /// <summary>
        /// There are no comments for Property keretkezd in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime keretkezd {
            get {
                return _keretkezd;
            }
            set {
                OnkeretkezdChanging(value);
                ReportPropertyChanging("keretkezd");
                _keretkezd = StructuralObject.SetValidValue(value, "keretkezd");
                ReportPropertyChanged("keretkezd");
                OnkeretkezdChanged();
            }
        }
        private global::System.DateTime _keretkezd;
        /// <summary>
        /// There are no comments for Property keretveg in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> keretveg {
            get {
                return _keretveg;
            }
            set {
                OnkeretvegChanging(value);
                ReportPropertyChanging("keretveg");
                _keretveg = StructuralObject.SetValidValue(value, "keretveg");
                ReportPropertyChanged("keretveg");
                OnkeretvegChanged();
            }
        }
        private Nullable<global::System.DateTime> _keretveg;
        #region Extensibility Method Definitions
        /// <summary>
        /// There are no comments for OnLoaded in the schema.
        /// </summary>
        partial void OnLoaded();
        /// <summary>
        /// There are no comments for OndaidokeretidChanging in the schema.
        /// </summary>
        partial void OndaidokeretidChanging(global::System.Int32 value);
        /// <summary>
        /// There are no comments for OndaidokeretidChanged in the schema.
        /// </summary>
        partial void OndaidokeretidChanged();
        /// <summary>
        /// There are no comments for Ondolg_alk_idChanging in the schema.
        /// </summary>
        partial void Ondolg_alk_idChanging(global::System.Int32 value);
        /// <summary>
        /// There are no comments for Ondolg_alk_idChanged in the schema.
        /// </summary>
        partial void Ondolg_alk_idChanged();
        /// <summary>
        /// There are no comments for OnkeretkezdChanging in the schema.
        /// </summary>
        partial void OnkeretkezdChanging(global::System.DateTime value);
        /// <summary>
        /// There are no comments for OnkeretkezdChanged in the schema.
        /// </summary>
        partial void OnkeretkezdChanged();
        /// <summary>
        /// There are no comments for OnkeretvegChanging in the schema.
        /// </summary>
        partial void OnkeretvegChanging(global::System.Nullable<global::System.DateTime> value);
        /// <summary>
        /// There are no comments for OnkeretvegChanged in the schema.
        /// </summary>
        partial void OnkeretvegChanged();
        #endregion
    }
}
