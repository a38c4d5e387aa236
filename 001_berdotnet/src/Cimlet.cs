/*
 * Defines the Entity Framework entity for the Cimlet type of BerKozosModel. It is keyed by the
 * decimal cim_ertek and carries two nullable strings. Each setter runs its partial Changing hook,
 * ReportPropertyChanging, StructuralObject.SetValidValue, ReportPropertyChanged and its partial
 * Changed hook, in that order, so the change tracker and PropertyChanged listeners see every
 * accepted write. CreateCimlet returns a new instance that is not attached to any context, with
 * only the key filled in.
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
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Cimlet")]
    public partial class Cimlet : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Cimlet object.
        /// </summary>
        /// <param name="cim_ertek">Initial value of the cim_ertek property.</param>
        public static Cimlet CreateCimlet(global::System.Decimal cim_ertek)
        {
            // The parameterless constructor leaves cim_megnev and cim_dev null; the factory fills
            // only the required key.
            Cimlet cimlet = new Cimlet();
            // This goes through the setter rather than the field, so notifications fire. For
            // CreateCimlet(0m) the value equals the field's default, the setter's guard is false
            // and nothing is reported.
            cimlet.cim_ertek = cim_ertek;
            return cimlet;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal cim_ertek
        {
            get
            {
                return _cim_ertek;
            }
            set
            {
                // Only the key setter has this equality guard. Writing the value already held
                // skips every hook and notification. Decimal comparison is numeric, so writing
                // 12.50m over 12.5m counts as equal and the stored scale stays as it was.
                if (_cim_ertek != value)
                {
                    OncimErtekChanging(value);
                    // This must run before the field changes, so that the tracker can record the
                    // prior state of the member named here.
                    ReportPropertyChanging("cim_ertek");
                    _cim_ertek = StructuralObject.SetValidValue(value, "cim_ertek");
                    ReportPropertyChanged("cim_ertek");
                    OncimErtekChanged();
                }
            }
        }
        private global::System.Decimal _cim_ertek;
        partial void OncimErtekChanging(global::System.Decimal value);
        partial void OncimErtekChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String cim_megnev
        {
            get
            {
                return _cim_megnev;
            }
            set
            {
                Oncim_megnevChanging(value);
                ReportPropertyChanging("cim_megnev");
                // Passing true lets null through, so clearing the value is accepted. With no
                // equality check above, writing the same text again still raises both
                // notifications.
                _cim_megnev = StructuralObject.SetValidValue(value, true, "cim_megnev");
                ReportPropertyChanged("cim_megnev");
                Oncim_megnevChanged();
            }
        }
        private global::System.String _cim_megnev;
        partial void Oncim_megnevChanging(global::System.String value);
        partial void Oncim_megnevChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String cim_dev
        {
            get
            {
                return _cim_dev;
            }
            set
            {
                Oncim_devChanging(value);
                ReportPropertyChanging("cim_dev");
                _cim_dev = StructuralObject.SetValidValue(value, true, "cim_dev");
                ReportPropertyChanged("cim_dev");
                Oncim_devChanged();
            }
        }
        private global::System.String _cim_dev;
        partial void Oncim_devChanging(global::System.String value);
        partial void Oncim_devChanged();

        #endregion

    
    }
}
