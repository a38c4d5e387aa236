using System;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Idoadat")]
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Idoadat : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Idoadat object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="datum">Initial value of the datum property.</param>
        /// <param name="idotipus">Initial value of the idotipus property.</param>
        /// <param name="tervfajta">Initial value of the tervfajta property.</param>
        public static Idoadat CreateIdoadat(global::System.Int32 dolg_alk_id, global::System.DateTime datum, global::System.Int16 idotipus, global::System.Int16 tervfajta)
        {
            Idoadat idoadat = new Idoadat();
            idoadat.dolg_alk_id = dolg_alk_id;
            idoadat.datum = datum;
            idoadat.idotipus = idotipus;
            idoadat.tervfajta = tervfajta;
            return idoadat;
        }

        #endregion

        #region Simple Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _dolg_alk_id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_alk_id");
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
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime datum
        {
            get
            {
                return _datum;
            }
            set
            {
                if (_datum != value)
                {
                    OndatumChanging(value);
                    ReportPropertyChanging("datum");
                    _datum = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "datum");
                    ReportPropertyChanged("datum");
                    OndatumChanged();
                }
            }
        }
        private global::System.DateTime _datum;
        partial void OndatumChanging(global::System.DateTime value);
        partial void OndatumChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 idotipus
        {
            get
            {
                return _idotipus;
            }
            set
            {
                OnidotipusChanging(value);
                ReportPropertyChanging("idotipus");
                _idotipus = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "idotipus");
                ReportPropertyChanged("idotipus");
                OnidotipusChanged();
            }
        }
        private global::System.Int16 _idotipus;
        partial void OnidotipusChanging(global::System.Int16 value);
        partial void OnidotipusChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 tervfajta
        {
            get
            {
                return _tervfajta;
            }
            set
            {
                OntervfajtaChanging(value);
                ReportPropertyChanging("tervfajta");
                _tervfajta = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "tervfajta");
                ReportPropertyChanged("tervfajta");
                OntervfajtaChanged();
            }
        }
        private global::System.Int16 _tervfajta;
        partial void OntervfajtaChanging(global::System.Int16 value);
        partial void OntervfajtaChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> tervora
        {
            get
            {
                return _tervora;
            }
            set
            {
                OntervoraChanging(value);
                ReportPropertyChanging("tervora");
                _tervora = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "tervora");
                ReportPropertyChanged("tervora");
                OntervoraChanged();
            }
        }
        private Nullable<global::System.Decimal> _tervora;
        partial void OntervoraChanging(Nullable<global::System.Decimal> value);
        partial void OntervoraChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String tervszabtipkod
        {
            get
            {
                return _tervszabtipkod;
            }
            set
            {
                OntervszabtipkodChanging(value);
                ReportPropertyChanging("tervszabtipkod");
                _tervszabtipkod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "tervszabtipkod");
                ReportPropertyChanged("tervszabtipkod");
                OntervszabtipkodChanged();
            }
        }
        private global::System.String _tervszabtipkod;
        partial void OntervszabtipkodChanging(global::System.String value);
        partial void OntervszabtipkodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String tervtbkod
        {
            get
            {
                return _tervtbkod;
            }
            set
            {
                OntervtbkodChanging(value);
                ReportPropertyChanging("tervtbkod");
                _tervtbkod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "tervtbkod");
                ReportPropertyChanged("tervtbkod");
                OntervtbkodChanged();
            }
        }
        private global::System.String _tervtbkod;
        partial void OntervtbkodChanging(global::System.String value);
        partial void OntervtbkodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> tenyfajta
        {
            get
            {
                return _tenyfajta;
            }
            set
            {
                OntenyfajtaChanging(value);
                ReportPropertyChanging("tenyfajta");
                _tenyfajta = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "tenyfajta");
                ReportPropertyChanged("tenyfajta");
                OntenyfajtaChanged();
            }
        }
        private Nullable<global::System.Int16> _tenyfajta;
        partial void OntenyfajtaChanging(Nullable<global::System.Int16> value);
        partial void OntenyfajtaChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> tenyora
        {
            get
            {
                return _tenyora;
            }
            set
            {
                OntenyoraChanging(value);
                ReportPropertyChanging("tenyora");
                _tenyora = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "tenyora");
                ReportPropertyChanged("tenyora");
                OntenyoraChanged();
            }
        }
        private Nullable<global::System.Decimal> _tenyora;
        partial void OntenyoraChanging(Nullable<global::System.Decimal> value);
        partial void OntenyoraChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String tenyszabtipkod
        {
            get
            {
                return _tenyszabtipkod;
            }
            set
            {
                OntenyszabtipkodChanging(value);
                ReportPropertyChanging("tenyszabtipkod");
                _tenyszabtipkod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "tenyszabtipkod");
                ReportPropertyChanged("tenyszabtipkod");
                OntenyszabtipkodChanged();
            }
        }
        private global::System.String _tenyszabtipkod;
        partial void OntenyszabtipkodChanging(global::System.String value);
        partial void OntenyszabtipkodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String tenytbkod
        {
            get
            {
                return _tenytbkod;
            }
            set
            {
                OntenytbkodChanging(value);
                ReportPropertyChanging("tenytbkod");
                _tenytbkod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "tenytbkod");
                ReportPropertyChanged("tenytbkod");
                OntenytbkodChanged();
            }
        }
        private global::System.String _tenytbkod;
        partial void OntenytbkodChanging(global::System.String value);
        partial void OntenytbkodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> tulora100
        {
            get
            {
                return _tulora100;
            }
            set
            {
                Ontulora100Changing(value);
                ReportPropertyChanging("tulora100");
                _tulora100 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "tulora100");
                ReportPropertyChanged("tulora100");
                Ontulora100Changed();
            }
        }
        private Nullable<global::System.Decimal> _tulora100;
        partial void Ontulora100Changing(Nullable<global::System.Decimal> value);
        partial void Ontulora100Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> tulora50
        {
            get
            {
                return _tulora50;
            }
            set
            {
                Ontulora50Changing(value);
                ReportPropertyChanging("tulora50");
                _tulora50 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "tulora50");
                ReportPropertyChanged("tulora50");
                Ontulora50Changed();
            }
        }
        private Nullable<global::System.Decimal> _tulora50;
        partial void Ontulora50Changing(Nullable<global::System.Decimal> value);
        partial void Ontulora50Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> tulmunka
        {
            get
            {
                return _tulmunka;
            }
            set
            {
                OntulmunkaChanging(value);
                ReportPropertyChanging("tulmunka");
                _tulmunka = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "tulmunka");
                ReportPropertyChanged("tulmunka");
                OntulmunkaChanged();
            }
        }
        private Nullable<global::System.Decimal> _tulmunka;
        partial void OntulmunkaChanging(Nullable<global::System.Decimal> value);
        partial void OntulmunkaChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> allasidonormal
        {
            get
            {
                return _allasidonormal;
            }
            set
            {
                OnallasidonormalChanging(value);
                ReportPropertyChanging("allasidonormal");
                _allasidonormal = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "allasidonormal");
                ReportPropertyChanged("allasidonormal");
                OnallasidonormalChanged();
            }
        }
        private Nullable<global::System.Decimal> _allasidonormal;
        partial void OnallasidonormalChanging(Nullable<global::System.Decimal> value);
        partial void OnallasidonormalChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> vasarnapipotlek
        {
            get
            {
                return _vasarnapipotlek;
            }
            set
            {
                OnvasarnapipotlekChanging(value);
                ReportPropertyChanging("vasarnapipotlek");
                _vasarnapipotlek = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "vasarnapipotlek");
                ReportPropertyChanged("vasarnapipotlek");
                OnvasarnapipotlekChanged();
            }
        }
        private Nullable<global::System.Int16> _vasarnapipotlek;
        partial void OnvasarnapipotlekChanging(Nullable<global::System.Int16> value);
        partial void OnvasarnapipotlekChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> potlek100
        {
            get
            {
                return _potlek100;
            }
            set
            {
                Onpotlek100Changing(value);
                ReportPropertyChanging("potlek100");
                _potlek100 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "potlek100");
                ReportPropertyChanged("potlek100");
                Onpotlek100Changed();
            }
        }
        private Nullable<global::System.Decimal> _potlek100;
        partial void Onpotlek100Changing(Nullable<global::System.Decimal> value);
        partial void Onpotlek100Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> potlek50
        {
            get
            {
                return _potlek50;
            }
            set
            {
                Onpotlek50Changing(value);
                ReportPropertyChanging("potlek50");
                _potlek50 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "potlek50");
                ReportPropertyChanged("potlek50");
                Onpotlek50Changed();
            }
        }
        private Nullable<global::System.Decimal> _potlek50;
        partial void Onpotlek50Changing(Nullable<global::System.Decimal> value);
        partial void Onpotlek50Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String tervfiztav
        {
            get
            {
                return _tervfiztav;
            }
            set
            {
                OntervfiztavChanging(value);
                ReportPropertyChanging("tervfiztav");
                _tervfiztav = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "tervfiztav");
                ReportPropertyChanged("tervfiztav");
                OntervfiztavChanged();
            }
        }
        private global::System.String _tervfiztav;
        partial void OntervfiztavChanging(global::System.String value);
        partial void OntervfiztavChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String tenyfiztav
        {
            get
            {
                return _tenyfiztav;
            }
            set
            {
                OntenyfiztavChanging(value);
                ReportPropertyChanging("tenyfiztav");
                _tenyfiztav = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "tenyfiztav");
                ReportPropertyChanged("tenyfiztav");
                OntenyfiztavChanged();
            }
        }
        private global::System.String _tenyfiztav;
        partial void OntenyfiztavChanging(global::System.String value);
        partial void OntenyfiztavChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> hianyzas
        {
            get
            {
                return _hianyzas;
            }
            set
            {
                OnhianyzasChanging(value);
                ReportPropertyChanging("hianyzas");
                _hianyzas = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "hianyzas");
                ReportPropertyChanged("hianyzas");
                OnhianyzasChanged();
            }
        }
        private Nullable<global::System.Decimal> _hianyzas;
        partial void OnhianyzasChanging(Nullable<global::System.Decimal> value);
        partial void OnhianyzasChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> allasido0
        {
            get
            {
                return _allasido0;
            }
            set
            {
                Onallasido0Changing(value);
                ReportPropertyChanging("allasido0");
                _allasido0 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "allasido0");
                ReportPropertyChanged("allasido0");
                Onallasido0Changed();
            }
        }
        private Nullable<global::System.Decimal> _allasido0;
        partial void Onallasido0Changing(Nullable<global::System.Decimal> value);
        partial void Onallasido0Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> allasidoegy
        {
            get
            {
                return _allasidoegy;
            }
            set
            {
                OnallasidoegyChanging(value);
                ReportPropertyChanging("allasidoegy");
                _allasidoegy = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "allasidoegy");
                ReportPropertyChanged("allasidoegy");
                OnallasidoegyChanged();
            }
        }
        private Nullable<global::System.Decimal> _allasidoegy;
        partial void OnallasidoegyChanging(Nullable<global::System.Decimal> value);
        partial void OnallasidoegyChanged();

        #endregion

    }
}
