/*
 * Defines the Entity Framework entity for Csoport in BerKozosModel. Its two-part key is the short
 * ev and the string csop_kod, and it also holds a nullable name string and a nullable short. Key
 * setters notify only when the value really changes; the other setters notify on every write. Each
 * setter calls the partial Changing and Changed hooks around the
 * ReportPropertyChanging/ReportPropertyChanged pair, so extra logic in another part of the partial
 * class runs at fixed points. CreateCsoport sets only the key.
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
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Csoport")]
    public partial class Csoport : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Csoport object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="csop_kod">Initial value of the csop_kod property.</param>
        public static Csoport CreateCsoport(global::System.Int16 ev, global::System.String csop_kod)
        {
            // The new object starts with ev 0 and the strings null; csop_megnev and csop_haszn are
            // left that way by the factory.
            Csoport csoport = new Csoport();
            // For CreateCsoport(0, ...) the value matches the default 0, so the ev setter reports
            // nothing.
            csoport.ev = ev;
            // csop_kod starts null, so a null argument makes the guard below false. SetValidValue
            // never runs, and the non-nullable key stays null without an exception at this point.
            csoport.csop_kod = csop_kod;
            return csoport;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                // ev is one half of the key together with csop_kod, and both halves skip
                // notification when the value is unchanged.
                if (_ev != value)
                {
                    OnevChanging(value);
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                    OnevChanged();
                }
            }
        }
        private global::System.Int16 _ev;
        partial void OnevChanging(global::System.Int16 value);
        partial void OnevChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String csop_kod
        {
            get
            {
                return _csop_kod;
            }
            set
            {
                if (_csop_kod != value)
                {
                    Oncsop_kodChanging(value);
                    ReportPropertyChanging("csop_kod");
                    // false marks the value as non-nullable. SetValidValue throws a
                    // ConstraintException for null, which can only be reached when the current
                    // value is non-null.
                    _csop_kod = StructuralObject.SetValidValue(value, false, "csop_kod");
                    ReportPropertyChanged("csop_kod");
                    Oncsop_kodChanged();
                }
            }
        }
        private global::System.String _csop_kod;
        partial void Oncsop_kodChanging(global::System.String value);
        partial void Oncsop_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String csop_megnev
        {
            get
            {
                return _csop_megnev;
            }
            set
            {
                // The hook sees the incoming value as its parameter while _csop_megnev still holds
                // the old one. Oncsop_megnevChanged runs after the store.
                Oncsop_megnevChanging(value);
                ReportPropertyChanging("csop_megnev");
                _csop_megnev = StructuralObject.SetValidValue(value, true, "csop_megnev");
                ReportPropertyChanged("csop_megnev");
                Oncsop_megnevChanged();
            }
        }
        private global::System.String _csop_megnev;
        /// <summary>
        /// A partial hook with no implementing declaration is removed by the compiler together with
        /// its calls, so unused hooks cost nothing.
        /// </summary>
        partial void Oncsop_megnevChanging(global::System.String value);
        partial void Oncsop_megnevChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> csop_haszn
        {
            get
            {
                return _csop_haszn;
            }
            set
            {
                Oncsop_hasznChanging(value);
                ReportPropertyChanging("csop_haszn");
                // Any Int16 or null is accepted. For value types SetValidValue passes the value
                // through unchanged.
                _csop_haszn = StructuralObject.SetValidValue(value, "csop_haszn");
                ReportPropertyChanged("csop_haszn");
                Oncsop_hasznChanged();
            }
        }
        private Nullable<global::System.Int16> _csop_haszn;
        partial void Oncsop_hasznChanging(Nullable<global::System.Int16> value);
        partial void Oncsop_hasznChanged();

        #endregion

    
    }
}
