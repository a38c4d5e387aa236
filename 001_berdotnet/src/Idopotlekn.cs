/*
 * Defines the Entity Framework entity Idopotlekn. It has the columns of Idopotlek plus modidat and
 * moditip, and all six columns form the key, including the decimal potlek_ora. The factory sets
 * every column through the setters. Each setter is guarded, so writing an unchanged value raises
 * no notifications.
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
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Idopotlekn")]
    public partial class Idopotlekn : EntityObject
    {
        /// <summary>
        /// Returns a new, unattached instance with all six key values set. A null jogcimkod matches
        /// the fresh instance's null field, so the guard skips the setter and the null check in
        /// SetValidValue is never reached.
        /// </summary>
        public static Idopotlekn CreateIdopotlekn(global::System.Int32 dolg_alk_id, global::System.DateTime datum, global::System.String jogcimkod, global::System.Decimal potlek_ora, global::System.DateTime modidat, global::System.Int16 moditip)
        {
            Idopotlekn idopotlekn = new Idopotlekn();
            idopotlekn.dolg_alk_id = dolg_alk_id;
            idopotlekn.datum = datum;
            idopotlekn.jogcimkod = jogcimkod;
            idopotlekn.potlek_ora = potlek_ora;
            idopotlekn.modidat = modidat;
            idopotlekn.moditip = moditip;
            return idopotlekn;
        }
    
        /// <summary>
        /// This is a key column. Its guarded setter ignores reassignment of the current id.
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
                if (this._dolg_alk_id != value)
                {
                    OndolgalkidChanging(value);
                    this.ReportPropertyChanging("dolg_alk_id");
                    this._dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    this.ReportPropertyChanged("dolg_alk_id");
                    OndolgalkidChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        partial void OndolgalkidChanging(global::System.Int32 value);
        partial void OndolgalkidChanged();
    
        /// <summary>
        /// This is a key column. A DateTime with equal Ticks but a different Kind is treated as
        /// unchanged.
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
        /// This is a string key column. It rejects null once the guard lets a differing value
        /// through.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String jogcimkod
        {
            get
            {
                return this._jogcimkod;
            }
            set
            {
                // This is an ordinal, case-sensitive comparison, so "x" and "X" count as different
                // values.
                if (this._jogcimkod != value)
                {
                    OnjogcimkodChanging(value);
                    this.ReportPropertyChanging("jogcimkod");
                    // False means null is not allowed, so SetValidValue throws instead of storing
                    // null.
                    this._jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    this.ReportPropertyChanged("jogcimkod");
                    OnjogcimkodChanged();
                }
            }
        }
        private global::System.String _jogcimkod;
        partial void OnjogcimkodChanging(global::System.String value);
        partial void OnjogcimkodChanged();
    
        /// <summary>
        /// Unlike in Idopotlek, potlek_ora is part of the key here, so its setter is guarded.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal potlek_ora
        {
            get
            {
                return this._potlek_ora;
            }
            set
            {
                // Decimal inequality compares numeric value, not scale. Assigning 1.00m over a
                // stored 1.0m is therefore skipped, and the field keeps the scale of 1.0m.
                if (this._potlek_ora != value)
                {
                    Onpotlek_oraChanging(value);
                    this.ReportPropertyChanging("potlek_ora");
                    this._potlek_ora = StructuralObject.SetValidValue(value, "potlek_ora");
                    this.ReportPropertyChanged("potlek_ora");
                    Onpotlek_oraChanged();
                }
                
            }
        }
        private global::System.Decimal _potlek_ora;
        partial void Onpotlek_oraChanging(global::System.Decimal value);
        partial void Onpotlek_oraChanged();
    
        /// <summary>
        /// This is a key column. Together with moditip, it lets rows with otherwise equal values
        /// coexist.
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
                // Equality here ignores DateTimeKind. Only a different Ticks value runs the
                // notification sequence.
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
        /// This is the last key column, an Int16. Its setter is guarded like the other keys.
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
        /// <summary>
        /// This is the backing field for moditip. It is changed only through the guarded setter, so
        /// every actual change is reported.
        /// </summary>
        private global::System.Int16 _moditip;
        partial void OnmoditipChanging(global::System.Int16 value);
        partial void OnmoditipChanged();
    }
}
