/*
 * Defines the Entity Framework entity for EUOraber in BerKozosModel. Its two-part key is the
 * string eu_azon and the DateTime eu_tol, and it also holds a nullable decimal eu_oraber. Key
 * setters notify only on a change, while the eu_oraber setter notifies on every write. Each change
 * passes through the partial hooks and the EntityObject report calls in a fixed order: Changing
 * hook, report, store, report, Changed hook. CreateEUOraber sets both key parts and leaves
 * eu_oraber null.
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
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="EUOraber")]
    public partial class EUOraber : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new EUOraber object.
        /// </summary>
        /// <param name="eu_azon">Initial value of the eu_azon property.</param>
        /// <param name="eu_tol">Initial value of the eu_tol property.</param>
        public static EUOraber CreateEUOraber(global::System.String eu_azon, global::System.DateTime eu_tol)
        {
            EUOraber eUOraber = new EUOraber();
            // A null eu_azon on a new object equals the initial null, so its setter skips
            // validation and no exception arises here.
            eUOraber.eu_azon = eu_azon;
            // DateTime.MinValue equals the default field value, so passing it reports nothing.
            eUOraber.eu_tol = eu_tol;
            return eUOraber;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String eu_azon
        {
            get
            {
                return _eu_azon;
            }
            set
            {
                // Strings are compared by ordinal content before anything runs.
                if (_eu_azon != value)
                {
                    Oneu_azonChanging(value);
                    ReportPropertyChanging("eu_azon");
                    _eu_azon = StructuralObject.SetValidValue(value, false, "eu_azon");
                    ReportPropertyChanged("eu_azon");
                    Oneu_azonChanged();
                }
            }
        }
        private global::System.String _eu_azon;
        partial void Oneu_azonChanging(global::System.String value);
        partial void Oneu_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime eu_tol
        {
            get
            {
                return _eu_tol;
            }
            set
            {
                // DateTime inequality compares Ticks only. A value with the same ticks but a
                // different Kind counts as unchanged, so the stored Kind is kept.
                if (_eu_tol != value)
                {
                    Oneu_tolChanging(value);
                    ReportPropertyChanging("eu_tol");
                    // For value types SetValidValue passes the value through unchanged, so no
                    // range or Kind adjustment happens here.
                    _eu_tol = StructuralObject.SetValidValue(value, "eu_tol");
                    ReportPropertyChanged("eu_tol");
                    Oneu_tolChanged();
                }
            }
        }
        private global::System.DateTime _eu_tol;
        partial void Oneu_tolChanging(global::System.DateTime value);
        partial void Oneu_tolChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> eu_oraber
        {
            get
            {
                return _eu_oraber;
            }
            set
            {
                // There is no equality check, so rewriting the same amount still notifies.
                Oneu_oraberChanging(value);
                ReportPropertyChanging("eu_oraber");
                // Null is accepted and stored as given, as is any decimal.
                _eu_oraber = StructuralObject.SetValidValue(value, "eu_oraber");
                ReportPropertyChanged("eu_oraber");
                Oneu_oraberChanged();
            }
        }
        private Nullable<global::System.Decimal> _eu_oraber;
        partial void Oneu_oraberChanging(Nullable<global::System.Decimal> value);
        partial void Oneu_oraberChanged();

        #endregion

    
    }
}
