/*
 * Defines the Entity Framework entity for FeladParam in BerKozosModel. Its three-part key is the
 * short ev and the ints fpt_tip and fp_kod. It has one nullable string, fp_megnev, and four
 * required values: the strings fp_T, fp_K and fp_keplet and the decimal fp_sorrend. Key setters
 * compare first and notify only on a change. Every other setter runs the Changing hook,
 * ReportPropertyChanging, SetValidValue, ReportPropertyChanged and the Changed hook on each write.
 * CreateFeladParam fills all seven required values in parameter order and leaves fp_megnev null.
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
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="FeladParam")]
    public partial class FeladParam : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new FeladParam object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="fpt_tip">Initial value of the fpt_tip property.</param>
        /// <param name="fp_kod">Initial value of the fp_kod property.</param>
        /// <param name="fp_T">Initial value of the fp_T property.</param>
        /// <param name="fp_K">Initial value of the fp_K property.</param>
        /// <param name="fp_keplet">Initial value of the fp_keplet property.</param>
        /// <param name="fp_sorrend">Initial value of the fp_sorrend property.</param>
        public static FeladParam CreateFeladParam(global::System.Int16 ev, global::System.Int32 fpt_tip, global::System.Int32 fp_kod, global::System.String fp_T, global::System.String fp_K, global::System.String fp_keplet, global::System.Decimal fp_sorrend)
        {
            // Only fp_megnev is left at its null default; every other value is assigned below.
            FeladParam feladParam = new FeladParam();
            // With ev, fpt_tip or fp_kod passed as 0, that key setter sees no change and reports
            // nothing.
            feladParam.ev = ev;
            feladParam.fpt_tip = fpt_tip;
            feladParam.fp_kod = fp_kod;
            // The required strings are set in order fp_T, fp_K, fp_keplet. The first null among
            // them throws, so the later ones are never assigned and no object is returned.
            feladParam.fp_T = fp_T;
            feladParam.fp_K = fp_K;
            feladParam.fp_keplet = fp_keplet;
            // fp_sorrend is a non-nullable decimal, so no constraint check can fail here, and 0m
            // is stored and reported like any other value.
            feladParam.fp_sorrend = fp_sorrend;
            return feladParam;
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
                // Unchanged key parts are skipped before any hook runs.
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
        public global::System.Int32 fpt_tip
        {
            get
            {
                return _fpt_tip;
            }
            set
            {
                // fpt_tip is the second key part; the same compare-before-notify rule applies.
                if (_fpt_tip != value)
                {
                    Onfpt_tipChanging(value);
                    ReportPropertyChanging("fpt_tip");
                    _fpt_tip = StructuralObject.SetValidValue(value, "fpt_tip");
                    ReportPropertyChanged("fpt_tip");
                    Onfpt_tipChanged();
                }
            }
        }
        private global::System.Int32 _fpt_tip;
        partial void Onfpt_tipChanging(global::System.Int32 value);
        partial void Onfpt_tipChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fp_kod
        {
            get
            {
                return _fp_kod;
            }
            set
            {
                // fp_kod completes the key, so all three key setters behave alike on equal values.
                if (_fp_kod != value)
                {
                    Onfp_kodChanging(value);
                    ReportPropertyChanging("fp_kod");
                    _fp_kod = StructuralObject.SetValidValue(value, "fp_kod");
                    ReportPropertyChanged("fp_kod");
                    Onfp_kodChanged();
                }
            }
        }
        private global::System.Int32 _fp_kod;
        partial void Onfp_kodChanging(global::System.Int32 value);
        partial void Onfp_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String fp_megnev
        {
            get
            {
                return _fp_megnev;
            }
            set
            {
                // This optional name has no equality check, so each assignment notifies.
                Onfp_megnevChanging(value);
                ReportPropertyChanging("fp_megnev");
                // true lets fp_megnev be cleared to null.
                _fp_megnev = StructuralObject.SetValidValue(value, true, "fp_megnev");
                ReportPropertyChanged("fp_megnev");
                Onfp_megnevChanged();
            }
        }
        private global::System.String _fp_megnev;
        partial void Onfp_megnevChanging(global::System.String value);
        partial void Onfp_megnevChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fp_T
        {
            get
            {
                return _fp_T;
            }
            set
            {
                // The hook and ReportPropertyChanging run before validation, so they also run for
                // a null that is then rejected.
                Onfp_TChanging(value);
                ReportPropertyChanging("fp_T");
                // false forbids null: ConstraintException for null, while the empty string is
                // accepted.
                _fp_T = StructuralObject.SetValidValue(value, false, "fp_T");
                ReportPropertyChanged("fp_T");
                Onfp_TChanged();
            }
        }
        private global::System.String _fp_T;
        partial void Onfp_TChanging(global::System.String value);
        partial void Onfp_TChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fp_K
        {
            get
            {
                return _fp_K;
            }
            set
            {
                Onfp_KChanging(value);
                ReportPropertyChanging("fp_K");
                // fp_K follows the same non-null rule as fp_T.
                _fp_K = StructuralObject.SetValidValue(value, false, "fp_K");
                ReportPropertyChanged("fp_K");
                Onfp_KChanged();
            }
        }
        private global::System.String _fp_K;
        partial void Onfp_KChanging(global::System.String value);
        partial void Onfp_KChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fp_keplet
        {
            get
            {
                return _fp_keplet;
            }
            set
            {
                Onfp_kepletChanging(value);
                ReportPropertyChanging("fp_keplet");
                // fp_keplet also rejects null. If it throws, the old value stays in _fp_keplet.
                _fp_keplet = StructuralObject.SetValidValue(value, false, "fp_keplet");
                ReportPropertyChanged("fp_keplet");
                Onfp_kepletChanged();
            }
        }
        private global::System.String _fp_keplet;
        partial void Onfp_kepletChanging(global::System.String value);
        partial void Onfp_kepletChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal fp_sorrend
        {
            get
            {
                return _fp_sorrend;
            }
            set
            {
                // This setter has no equality guard even though the value is required, so
                // rewriting the same decimal still notifies.
                Onfp_sorrendChanging(value);
                ReportPropertyChanging("fp_sorrend");
                // For a decimal, SetValidValue returns the value unchanged, including its scale
                // (1.0m stays 1.0m).
                _fp_sorrend = StructuralObject.SetValidValue(value, "fp_sorrend");
                ReportPropertyChanged("fp_sorrend");
                Onfp_sorrendChanged();
            }
        }
        /// <summary>
        /// Starts at 0m until the factory or a caller assigns it.
        /// </summary>
        private global::System.Decimal _fp_sorrend;
        partial void Onfp_sorrendChanging(global::System.Decimal value);
        partial void Onfp_sorrendChanged();

        #endregion

    
    }
}
