/*
 * Defines the Entity Framework entity for EmailSablon in BerKozosModel. It is keyed by the int
 * sablon_id, requires the strings sablon_megnev and sablon_targy, and has an optional string
 * sablon_szoveg. The key setter notifies only on a change. The three string setters notify on
 * every write, and the two required ones reject null through SetValidValue. CreateEmailSablon
 * fills the key and both required strings, and leaves sablon_szoveg null.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="EmailSablon")]
    public partial class EmailSablon : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new EmailSablon object.
        /// </summary>
        /// <param name="sablon_id">Initial value of the sablon_id property.</param>
        /// <param name="sablon_megnev">Initial value of the sablon_megnev property.</param>
        /// <param name="sablon_targy">Initial value of the sablon_targy property.</param>
        public static EmailSablon CreateEmailSablon(global::System.Int32 sablon_id, global::System.String sablon_megnev, global::System.String sablon_targy)
        {
            EmailSablon emailSablon = new EmailSablon();
            // sablon_id 0 equals the default and reports nothing.
            emailSablon.sablon_id = sablon_id;
            // This setter has no guard, so a null sablon_megnev throws ConstraintException here
            // and sablon_targy is never assigned.
            emailSablon.sablon_megnev = sablon_megnev;
            // This runs only after sablon_megnev was accepted; a null here also throws, and the
            // object is discarded.
            emailSablon.sablon_targy = sablon_targy;
            return emailSablon;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 sablon_id
        {
            get
            {
                return _sablon_id;
            }
            set
            {
                // Equal key values skip both hooks and both reports.
                if (_sablon_id != value)
                {
                    Onsablon_idChanging(value);
                    ReportPropertyChanging("sablon_id");
                    _sablon_id = StructuralObject.SetValidValue(value, "sablon_id");
                    ReportPropertyChanged("sablon_id");
                    Onsablon_idChanged();
                }
            }
        }
        private global::System.Int32 _sablon_id;
        partial void Onsablon_idChanging(global::System.Int32 value);
        partial void Onsablon_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String sablon_megnev
        {
            get
            {
                return _sablon_megnev;
            }
            set
            {
                // The Changing hook runs even for an unchanged value, since this setter has no
                // equality check.
                Onsablon_megnevChanging(value);
                ReportPropertyChanging("sablon_megnev");
                // false makes null an error, and the throw happens after the Changing hook and
                // ReportPropertyChanging.
                _sablon_megnev = StructuralObject.SetValidValue(value, false, "sablon_megnev");
                ReportPropertyChanged("sablon_megnev");
                Onsablon_megnevChanged();
            }
        }
        private global::System.String _sablon_megnev;
        partial void Onsablon_megnevChanging(global::System.String value);
        partial void Onsablon_megnevChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String sablon_targy
        {
            get
            {
                return _sablon_targy;
            }
            set
            {
                Onsablon_targyChanging(value);
                ReportPropertyChanging("sablon_targy");
                // The same non-null rule applies as for sablon_megnev: the empty string passes and
                // null throws.
                _sablon_targy = StructuralObject.SetValidValue(value, false, "sablon_targy");
                ReportPropertyChanged("sablon_targy");
                Onsablon_targyChanged();
            }
        }
        private global::System.String _sablon_targy;
        partial void Onsablon_targyChanging(global::System.String value);
        partial void Onsablon_targyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sablon_szoveg
        {
            get
            {
                return _sablon_szoveg;
            }
            set
            {
                Onsablon_szovegChanging(value);
                ReportPropertyChanging("sablon_szoveg");
                // true allows null, which is why the factory can leave sablon_szoveg unset.
                _sablon_szoveg = StructuralObject.SetValidValue(value, true, "sablon_szoveg");
                ReportPropertyChanged("sablon_szoveg");
                Onsablon_szovegChanged();
            }
        }
        private global::System.String _sablon_szoveg;
        partial void Onsablon_szovegChanging(global::System.String value);
        partial void Onsablon_szovegChanged();

        #endregion

    
    }
}
