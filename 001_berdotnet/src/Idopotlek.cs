/*
 * Defines the Entity Framework entity Idopotlek. Its key has three columns (an int, a DateTime and
 * a string), and it has one required decimal column outside the key. The factory sets all four
 * values through the setters, and each setter reports changes to the object context. Only the key
 * setters skip that work when the value is unchanged.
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
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Idopotlek")]
    public partial class Idopotlek : EntityObject
    {
        /// <summary>
        /// Returns a new, unattached instance with all four values set. A fresh instance has a null
        /// jogcimkod, so passing null hits the guard (null equals null). SetValidValue is then
        /// skipped, and the key stays null without the null check ever running.
        /// </summary>
        public static Idopotlek CreateIdopotlek(global::System.Int32 dolg_alk_id, global::System.DateTime datum, global::System.String jogcimkod, global::System.Decimal potlek_ora)
        {
            Idopotlek idopotlek = new Idopotlek();
            idopotlek.dolg_alk_id = dolg_alk_id;
            idopotlek.datum = datum;
            idopotlek.jogcimkod = jogcimkod;
            idopotlek.potlek_ora = potlek_ora;
            return idopotlek;
        }
    
        /// <summary>
        /// This is a key column and cannot be null. The setter is guarded so that reassigning the
        /// same id does nothing.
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
        /// This is a key column. The guard compares only Ticks, so a value that differs only in
        /// DateTimeKind is not stored.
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
        /// This string key column is part of the three-column key.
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
                // String inequality is ordinal and case-sensitive. For example, changing "A1" to
                // "a1" counts as a change and runs the full sequence.
                if (this._jogcimkod != value)
                {
                    OnjogcimkodChanging(value);
                    this.ReportPropertyChanging("jogcimkod");
                    // Passing false makes SetValidValue reject null with an exception, so a null
                    // can reach this field only through the guard skip described at the factory.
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
        /// This required decimal is not part of the key. Its setter has no guard, so each
        /// assignment reports a change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal potlek_ora
        {
            get
            {
                return this._potlek_ora;
            }
            set
            {
                Onpotlek_oraChanging(value);
                this.ReportPropertyChanging("potlek_ora");
                this._potlek_ora = StructuralObject.SetValidValue(value, "potlek_ora");
                this.ReportPropertyChanged("potlek_ora");
                Onpotlek_oraChanged();
            }
        }
        private global::System.Decimal _potlek_ora;
        partial void Onpotlek_oraChanging(global::System.Decimal value);
        partial void Onpotlek_oraChanged();
    }
}
