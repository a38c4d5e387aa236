/*
 * Defines an Entity Framework entity of the BerCegModel type Idoadatn. A row is identified by six
 * key columns: an int, two DateTime values and three Int16 values. It also carries nullable
 * decimal, Int16 and string columns. The static factory fills in the six required key values, and
 * the other columns start as null. Each property setter runs the same sequence: the partial
 * Changing hook, ReportPropertyChanging, a write through StructuralObject.SetValidValue,
 * ReportPropertyChanged, then the partial Changed hook. Key setters skip that sequence when the
 * value is unchanged; the other setters run it on each assignment.
 */
namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Idoadatn")]
    public partial class Idoadatn : EntityObject
    {
        /// <summary>
        /// Returns a new, unattached entity with only the six key columns set. It assigns them
        /// through the public setters, so the normal notification sequence applies, and every
        /// nullable column stays null. A fresh instance starts at default values, so passing 0 for
        /// dolg_alk_id hits the equality guard (0 == 0) and skips all notifications; the field
        /// simply keeps its default of 0, which is the requested value.
        /// </summary>
        public static Idoadatn CreateIdoadatn(global::System.Int32 dolg_alk_id, global::System.DateTime datum, global::System.Int16 idotipus, global::System.Int16 tervfajta, global::System.DateTime modidat, global::System.Int16 moditip)
        {
            Idoadatn idoadatn = new Idoadatn();
            idoadatn.dolg_alk_id = dolg_alk_id;
            idoadatn.datum = datum;
            idoadatn.idotipus = idotipus;
            idoadatn.tervfajta = tervfajta;
            idoadatn.modidat = modidat;
            idoadatn.moditip = moditip;
            return idoadatn;
        }
    
        /// <summary>
        /// This is the first of the six key columns and cannot be null. The setter runs the change
        /// sequence only when the new value differs, so assigning the current id again raises no
        /// notifications.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 dolg_alk_id
        {
            get
            {
                return this._dolg_alk_id;
            }
            set
            {
                // This is a plain int comparison. For example, setting 42 when the field already
                // holds 42 does nothing at all, while changing 42 to 43 runs both hooks and both
                // reports.
                if (this._dolg_alk_id != value)
                {
                    // The order matters here. The Changing hook sees the new value before the
                    // field is written. ReportPropertyChanging lets the change tracker observe the
                    // old value. Only after both does the field change, followed by
                    // ReportPropertyChanged and the Changed hook.
                    OndolgalkidChanging(value);
                    this.ReportPropertyChanging("dolg_alk_id");
                    // SetValidValue passes the value through the Entity Framework helper before it
                    // is stored. The field itself is written only here.
                    this._dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    this.ReportPropertyChanged("dolg_alk_id");
                    OndolgalkidChanged();
                }
            }
        }
        /// <summary>
        /// This is the backing store for dolg_alk_id. A direct write to this field would bypass
        /// both hooks and both change reports, so the object context would not see the edit.
        /// </summary>
        private global::System.Int32 _dolg_alk_id;
        /// <summary>
        /// These are partial hook declarations. A call to a partial method that has no implementing
        /// declaration has no effect, so the calls in the setter only matter once a body is
        /// supplied.
        /// </summary>
        partial void OndolgalkidChanging(global::System.Int32 value);
        partial void OndolgalkidChanged();
    
        /// <summary>
        /// This is the second key column. Together with the other five key values it identifies the
        /// row.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime datum
        {
            get
            {
                return this._datum;
            }
            set
            {
                // DateTime inequality compares only Ticks and ignores Kind. Assigning a value with
                // the same Ticks but a different DateTimeKind is therefore treated as unchanged,
                // and the stored Kind is kept.
                if (this._datum != value)
                {
                    OndatumChanging(value);
                    this.ReportPropertyChanging("datum");
                    this._datum = StructuralObject.SetValidValue(value, "datum");
                    this.ReportPropertyChanged("datum");
                    OndatumChanged();
                }
            }
        }
        private global::System.DateTime _datum;
        partial void OndatumChanging(global::System.DateTime value);
        partial void OndatumChanged();
    
        /// <summary>
        /// This is an Int16 key column that cannot be null. Like the other keys, it is guarded so
        /// that reassigning the same value is a no-op.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 idotipus
        {
            get
            {
                return this._idotipus;
            }
            set
            {
                if (this._idotipus != value)
                {
                    OnidotipusChanging(value);
                    this.ReportPropertyChanging("idotipus");
                    this._idotipus = StructuralObject.SetValidValue(value, "idotipus");
                    this.ReportPropertyChanged("idotipus");
                    OnidotipusChanged();
                }
            }
        }
        private global::System.Int16 _idotipus;
        partial void OnidotipusChanging(global::System.Int16 value);
        partial void OnidotipusChanged();
    
        /// <summary>
        /// This is another Int16 key column, required by the factory. It uses the same guarded
        /// setter pattern as the other key properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 tervfajta
        {
            get
            {
                return this._tervfajta;
            }
            set
            {
                if (this._tervfajta != value)
                {
                    OntervfajtaChanging(value);
                    this.ReportPropertyChanging("tervfajta");
                    this._tervfajta = StructuralObject.SetValidValue(value, "tervfajta");
                    this.ReportPropertyChanged("tervfajta");
                    OntervfajtaChanged();
                }
            }
        }
        private global::System.Int16 _tervfajta;
        partial void OntervfajtaChanging(global::System.Int16 value);
        partial void OntervfajtaChanged();
    
        /// <summary>
        /// This is a nullable decimal column outside the key. Its setter has no equality guard, so
        /// each assignment runs both hooks and reports a change, even when the same value is
        /// written again or null replaces null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> tervora
        {
            get
            {
                return this._tervora;
            }
            set
            {
                // Without a guard, the hook fires before the value is stored even on a repeat
                // assignment. Any hook logic must therefore tolerate receiving the current value.
                OntervoraChanging(value);
                this.ReportPropertyChanging("tervora");
                this._tervora = StructuralObject.SetValidValue(value, "tervora");
                this.ReportPropertyChanged("tervora");
                OntervoraChanged();
            }
        }
        private Nullable<global::System.Decimal> _tervora;
        partial void OntervoraChanging(Nullable<global::System.Decimal> value);
        partial void OntervoraChanged();
    
        /// <summary>
        /// This is a nullable string column outside the key. It has no equality guard, so assigning
        /// an identical string still produces change notifications.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tervszabtipkod
        {
            get
            {
                return this._tervszabtipkod;
            }
            set
            {
                OntervszabtipkodChanging(value);
                this.ReportPropertyChanging("tervszabtipkod");
                // The true argument marks the column as nullable, so SetValidValue accepts null
                // here.
                this._tervszabtipkod = StructuralObject.SetValidValue(value, true, "tervszabtipkod");
                this.ReportPropertyChanged("tervszabtipkod");
                OntervszabtipkodChanged();
            }
        }
        private global::System.String _tervszabtipkod;
        partial void OntervszabtipkodChanging(global::System.String value);
        partial void OntervszabtipkodChanged();
    
        /// <summary>
        /// This is another optional string column. Its setter follows the same unguarded pattern
        /// and passes true to SetValidValue.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tervtbkod
        {
            get
            {
                return this._tervtbkod;
            }
            set
            {
                OntervtbkodChanging(value);
                this.ReportPropertyChanging("tervtbkod");
                this._tervtbkod = StructuralObject.SetValidValue(value, true, "tervtbkod");
                this.ReportPropertyChanged("tervtbkod");
                OntervtbkodChanged();
            }
        }
        private global::System.String _tervtbkod;
        partial void OntervtbkodChanging(global::System.String value);
        partial void OntervtbkodChanged();
    
        /// <summary>
        /// This is a nullable Int16 column. It is the only non-key Int16 besides vasarnapipotlek,
        /// and its setter is unguarded.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> tenyfajta
        {
            get
            {
                return this._tenyfajta;
            }
            set
            {
                OntenyfajtaChanging(value);
                this.ReportPropertyChanging("tenyfajta");
                this._tenyfajta = StructuralObject.SetValidValue(value, "tenyfajta");
                this.ReportPropertyChanged("tenyfajta");
                OntenyfajtaChanged();
            }
        }
        private Nullable<global::System.Int16> _tenyfajta;
        partial void OntenyfajtaChanging(Nullable<global::System.Int16> value);
        partial void OntenyfajtaChanged();
    
        /// <summary>
        /// This is a nullable decimal column with the same unguarded setter as tervora.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> tenyora
        {
            get
            {
                return this._tenyora;
            }
            set
            {
                OntenyoraChanging(value);
                this.ReportPropertyChanging("tenyora");
                this._tenyora = StructuralObject.SetValidValue(value, "tenyora");
                this.ReportPropertyChanged("tenyora");
                OntenyoraChanged();
            }
        }
        private Nullable<global::System.Decimal> _tenyora;
        partial void OntenyoraChanging(Nullable<global::System.Decimal> value);
        partial void OntenyoraChanged();
    
        /// <summary>
        /// This is an optional string column. Null is accepted because SetValidValue receives true.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tenyszabtipkod
        {
            get
            {
                return this._tenyszabtipkod;
            }
            set
            {
                OntenyszabtipkodChanging(value);
                this.ReportPropertyChanging("tenyszabtipkod");
                this._tenyszabtipkod = StructuralObject.SetValidValue(value, true, "tenyszabtipkod");
                this.ReportPropertyChanged("tenyszabtipkod");
                OntenyszabtipkodChanged();
            }
        }
        private global::System.String _tenyszabtipkod;
        partial void OntenyszabtipkodChanging(global::System.String value);
        partial void OntenyszabtipkodChanged();
    
        /// <summary>
        /// This is an optional string column. It has the same nullable, unguarded behaviour as
        /// tenyszabtipkod.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tenytbkod
        {
            get
            {
                return this._tenytbkod;
            }
            set
            {
                OntenytbkodChanging(value);
                this.ReportPropertyChanging("tenytbkod");
                this._tenytbkod = StructuralObject.SetValidValue(value, true, "tenytbkod");
                this.ReportPropertyChanged("tenytbkod");
                OntenytbkodChanged();
            }
        }
        private global::System.String _tenytbkod;
        partial void OntenytbkodChanging(global::System.String value);
        partial void OntenytbkodChanged();
    
        /// <summary>
        /// This is a nullable decimal column. Each write reports a change regardless of the
        /// previous value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> tulora100
        {
            get
            {
                return this._tulora100;
            }
            set
            {
                Ontulora100Changing(value);
                this.ReportPropertyChanging("tulora100");
                this._tulora100 = StructuralObject.SetValidValue(value, "tulora100");
                this.ReportPropertyChanged("tulora100");
                Ontulora100Changed();
            }
        }
        private Nullable<global::System.Decimal> _tulora100;
        partial void Ontulora100Changing(Nullable<global::System.Decimal> value);
        partial void Ontulora100Changed();
    
        /// <summary>
        /// This is a nullable decimal column with the same pattern as tulora100.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> tulora50
        {
            get
            {
                return this._tulora50;
            }
            set
            {
                Ontulora50Changing(value);
                this.ReportPropertyChanging("tulora50");
                this._tulora50 = StructuralObject.SetValidValue(value, "tulora50");
                this.ReportPropertyChanged("tulora50");
                Ontulora50Changed();
            }
        }
        private Nullable<global::System.Decimal> _tulora50;
        partial void Ontulora50Changing(Nullable<global::System.Decimal> value);
        partial void Ontulora50Changed();
    
        /// <summary>
        /// This is a nullable decimal column outside the key. It has no equality guard.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> tulmunka
        {
            get
            {
                return this._tulmunka;
            }
            set
            {
                OntulmunkaChanging(value);
                this.ReportPropertyChanging("tulmunka");
                this._tulmunka = StructuralObject.SetValidValue(value, "tulmunka");
                this.ReportPropertyChanged("tulmunka");
                OntulmunkaChanged();
            }
        }
        private Nullable<global::System.Decimal> _tulmunka;
        partial void OntulmunkaChanging(Nullable<global::System.Decimal> value);
        partial void OntulmunkaChanged();
    
        /// <summary>
        /// This is a nullable decimal column. Repeat assignments still raise change notifications.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> allasidonormal
        {
            get
            {
                return this._allasidonormal;
            }
            set
            {
                OnallasidonormalChanging(value);
                this.ReportPropertyChanging("allasidonormal");
                this._allasidonormal = StructuralObject.SetValidValue(value, "allasidonormal");
                this.ReportPropertyChanged("allasidonormal");
                OnallasidonormalChanged();
            }
        }
        private Nullable<global::System.Decimal> _allasidonormal;
        partial void OnallasidonormalChanging(Nullable<global::System.Decimal> value);
        partial void OnallasidonormalChanged();
    
        /// <summary>
        /// This is a nullable Int16, unlike the neighbouring decimal columns, so it holds only
        /// whole values from -32768 to 32767 or null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> vasarnapipotlek
        {
            get
            {
                return this._vasarnapipotlek;
            }
            set
            {
                OnvasarnapipotlekChanging(value);
                this.ReportPropertyChanging("vasarnapipotlek");
                this._vasarnapipotlek = StructuralObject.SetValidValue(value, "vasarnapipotlek");
                this.ReportPropertyChanged("vasarnapipotlek");
                OnvasarnapipotlekChanged();
            }
        }
        private Nullable<global::System.Int16> _vasarnapipotlek;
        partial void OnvasarnapipotlekChanging(Nullable<global::System.Int16> value);
        partial void OnvasarnapipotlekChanged();
    
        /// <summary>
        /// This is a nullable decimal column with an unguarded setter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> potlek100
        {
            get
            {
                return this._potlek100;
            }
            set
            {
                Onpotlek100Changing(value);
                this.ReportPropertyChanging("potlek100");
                this._potlek100 = StructuralObject.SetValidValue(value, "potlek100");
                this.ReportPropertyChanged("potlek100");
                Onpotlek100Changed();
            }
        }
        private Nullable<global::System.Decimal> _potlek100;
        partial void Onpotlek100Changing(Nullable<global::System.Decimal> value);
        partial void Onpotlek100Changed();
    
        /// <summary>
        /// This is a nullable decimal column with the same pattern as potlek100.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> potlek50
        {
            get
            {
                return this._potlek50;
            }
            set
            {
                Onpotlek50Changing(value);
                this.ReportPropertyChanging("potlek50");
                this._potlek50 = StructuralObject.SetValidValue(value, "potlek50");
                this.ReportPropertyChanged("potlek50");
                Onpotlek50Changed();
            }
        }
        private Nullable<global::System.Decimal> _potlek50;
        partial void Onpotlek50Changing(Nullable<global::System.Decimal> value);
        partial void Onpotlek50Changed();
    
        /// <summary>
        /// This key column is required and non-null. Because modidat belongs to the key, two rows
        /// may share the first four key values as long as modidat or moditip differs.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime modidat
        {
            get
            {
                return this._modidat;
            }
            set
            {
                // As with datum, the comparison ignores DateTimeKind. A value with equal Ticks is
                // treated as unchanged and skipped.
                if (this._modidat != value)
                {
                    OnmodidatChanging(value);
                    this.ReportPropertyChanging("modidat");
                    this._modidat = StructuralObject.SetValidValue(value, "modidat");
                    this.ReportPropertyChanged("modidat");
                    OnmodidatChanged();
                }
            }
        }
        private global::System.DateTime _modidat;
        partial void OnmodidatChanging(global::System.DateTime value);
        partial void OnmodidatChanged();
    
        /// <summary>
        /// This is the last of the six key columns, an Int16. It is guarded so that reassigning the
        /// same value does nothing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 moditip
        {
            get
            {
                return this._moditip;
            }
            set
            {
                if (this._moditip != value)
                {
                    OnmoditipChanging(value);
                    this.ReportPropertyChanging("moditip");
                    this._moditip = StructuralObject.SetValidValue(value, "moditip");
                    this.ReportPropertyChanged("moditip");
                    OnmoditipChanged();
                }
            }
        }
        private global::System.Int16 _moditip;
        partial void OnmoditipChanging(global::System.Int16 value);
        partial void OnmoditipChanged();
    
        /// <summary>
        /// This is an optional string column. SetValidValue receives true, so null is allowed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tervfiztav
        {
            get
            {
                return this._tervfiztav;
            }
            set
            {
                OntervfiztavChanging(value);
                this.ReportPropertyChanging("tervfiztav");
                this._tervfiztav = StructuralObject.SetValidValue(value, true, "tervfiztav");
                this.ReportPropertyChanged("tervfiztav");
                OntervfiztavChanged();
            }
        }
        private global::System.String _tervfiztav;
        partial void OntervfiztavChanging(global::System.String value);
        partial void OntervfiztavChanged();
    
        /// <summary>
        /// This is an optional string column, following the same pattern as tervfiztav.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tenyfiztav
        {
            get
            {
                return this._tenyfiztav;
            }
            set
            {
                OntenyfiztavChanging(value);
                this.ReportPropertyChanging("tenyfiztav");
                this._tenyfiztav = StructuralObject.SetValidValue(value, true, "tenyfiztav");
                this.ReportPropertyChanged("tenyfiztav");
                OntenyfiztavChanged();
            }
        }
        private global::System.String _tenyfiztav;
        partial void OntenyfiztavChanging(global::System.String value);
        partial void OntenyfiztavChanged();
    
        /// <summary>
        /// This is a nullable decimal column outside the key. Its setter is unguarded.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> hianyzas
        {
            get
            {
                return this._hianyzas;
            }
            set
            {
                OnhianyzasChanging(value);
                this.ReportPropertyChanging("hianyzas");
                this._hianyzas = StructuralObject.SetValidValue(value, "hianyzas");
                this.ReportPropertyChanged("hianyzas");
                OnhianyzasChanged();
            }
        }
        private Nullable<global::System.Decimal> _hianyzas;
        partial void OnhianyzasChanging(Nullable<global::System.Decimal> value);
        partial void OnhianyzasChanged();
    
        /// <summary>
        /// This is a nullable decimal column. Each assignment reports a change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> allasido0
        {
            get
            {
                return this._allasido0;
            }
            set
            {
                Onallasido0Changing(value);
                this.ReportPropertyChanging("allasido0");
                this._allasido0 = StructuralObject.SetValidValue(value, "allasido0");
                this.ReportPropertyChanged("allasido0");
                Onallasido0Changed();
            }
        }
        private Nullable<global::System.Decimal> _allasido0;
        partial void Onallasido0Changing(Nullable<global::System.Decimal> value);
        partial void Onallasido0Changed();
    
        /// <summary>
        /// This is the last nullable decimal column. Its setter is unguarded like the other non-key
        /// properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> allasidoegy
        {
            get
            {
                return this._allasidoegy;
            }
            set
            {
                OnallasidoegyChanging(value);
                this.ReportPropertyChanging("allasidoegy");
                this._allasidoegy = StructuralObject.SetValidValue(value, "allasidoegy");
                this.ReportPropertyChanged("allasidoegy");
                OnallasidoegyChanged();
            }
        }
        /// <summary>
        /// This is the backing field for allasidoegy. It is written only through the setter above,
        /// so changes are reported to the context.
        /// </summary>
        private Nullable<global::System.Decimal> _allasidoegy;
        partial void OnallasidoegyChanging(Nullable<global::System.Decimal> value);
        partial void OnallasidoegyChanged();
    }
}
