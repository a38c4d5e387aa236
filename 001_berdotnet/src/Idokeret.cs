/*
 * Defines the Entity Framework entity Idokeret, which has an int key and two required DateTime
 * columns. The factory sets all three values through the setters. Only the key setter skips
 * notifications when its value is unchanged.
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
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Idokeret")]
    public partial class Idokeret : EntityObject
    {
        /// <summary>
        /// Returns a new, unattached instance with every column set. The setters accept any
        /// DateTime for either end, so nothing here compares keretkezd with keretveg.
        /// </summary>
        public static Idokeret CreateIdokeret(global::System.Int32 keretazon, global::System.DateTime keretkezd, global::System.DateTime keretveg)
        {
            Idokeret idokeret = new Idokeret();
            idokeret.keretazon = keretazon;
            idokeret.keretkezd = keretkezd;
            idokeret.keretveg = keretveg;
            return idokeret;
        }

        /// <summary>
        /// This is the single-column entity key. Its setter runs the notification sequence only
        /// when the new id differs from the stored one.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 keretazon
        {
            get
            {
                return this._keretazon;
            }
            set
            {
                if (this._keretazon != value)
                {
                    OnkeretazonChanging(value);
                    this.ReportPropertyChanging("keretazon");
                    this._keretazon = StructuralObject.SetValidValue(value, "keretazon");
                    this.ReportPropertyChanged("keretazon");
                    OnkeretazonChanged();
                }
            }
        }
        private global::System.Int32 _keretazon;
        partial void OnkeretazonChanging(global::System.Int32 value);
        partial void OnkeretazonChanged();

        /// <summary>
        /// This is a required DateTime outside the key. Its setter has no equality guard, so each
        /// assignment, including the factory call, reports a change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime keretkezd
        {
            get
            {
                return this._keretkezd;
            }
            set
            {
                Onkeretkezdchanging(value);
                this.ReportPropertyChanging("keretkezd");
                this._keretkezd = StructuralObject.SetValidValue(value, "keretkezd");
                this.ReportPropertyChanged("keretkezd");
                Onkeretkezdchanged();
            }
        }
        private global::System.DateTime _keretkezd;
        partial void Onkeretkezdchanging(global::System.DateTime value);
        partial void Onkeretkezdchanged();

        /// <summary>
        /// This is a required DateTime outside the key. Like keretkezd, it is unguarded.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime keretveg
        {
            get
            {
                return this._keretveg;
            }
            set
            {
                Onkeretvegchanging(value);
                this.ReportPropertyChanging("keretveg");
                this._keretveg = StructuralObject.SetValidValue(value, "keretveg");
                this.ReportPropertyChanged("keretveg");
                Onkeretvegchanged();
            }
        }
        private global::System.DateTime _keretveg;
        partial void Onkeretvegchanging(global::System.DateTime value);
        partial void Onkeretvegchanged();

    }
}
