/*
 * Defines the Entity Framework entity for CsoportJogcim in BerKozosModel. It has a four-part key
 * (the short ev and the strings alk_kar, csop_kod and jogcimkod) and one nullable short,
 * cskent_ncs. All four key setters share one pattern: compare with the stored value, and only on a
 * difference run the Changing hook, report the change, validate and store, then report and run the
 * Changed hook. The non-key setter skips the comparison. CreateCsoportJogcim fills every key part
 * and leaves cskent_ncs null.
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
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="CsoportJogcim")]
    public partial class CsoportJogcim : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new CsoportJogcim object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="alk_kar">Initial value of the alk_kar property.</param>
        /// <param name="csop_kod">Initial value of the csop_kod property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        public static CsoportJogcim CreateCsoportJogcim(global::System.Int16 ev, global::System.String alk_kar, global::System.String csop_kod, global::System.String jogcimkod)
        {
            // cskent_ncs is not a factory parameter, so it stays null until set.
            CsoportJogcim csoportJogcim = new CsoportJogcim();
            csoportJogcim.ev = ev;
            // Assignments run in parameter order. If a string key setter throws, the half-built
            // object is never returned to the caller.
            csoportJogcim.alk_kar = alk_kar;
            csoportJogcim.csop_kod = csop_kod;
            csoportJogcim.jogcimkod = jogcimkod;
            return csoportJogcim;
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
                // The key is compared before anything is reported, so rewriting the same ev leaves
                // the tracker and listeners untouched.
                if (_ev != value)
                {
                    OnevChanging(value);
                    // The literal must match the mapped property name, because the tracker and
                    // PropertyChanged listeners identify the member by this string.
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
        public global::System.String alk_kar
        {
            get
            {
                return _alk_kar;
            }
            set
            {
                // Strings are compared by ordinal content, so "A" over "a" counts as a change and
                // notifies, while a different string instance with the same characters is skipped.
                if (_alk_kar != value)
                {
                    Onalk_karChanging(value);
                    ReportPropertyChanging("alk_kar");
                    // false forbids null: a null reaching this call throws a ConstraintException
                    // after the Changing hook and ReportPropertyChanging have already run.
                    _alk_kar = StructuralObject.SetValidValue(value, false, "alk_kar");
                    ReportPropertyChanged("alk_kar");
                    Onalk_karChanged();
                }
            }
        }
        private global::System.String _alk_kar;
        partial void Onalk_karChanging(global::System.String value);
        partial void Onalk_karChanged();
    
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
                // csop_kod uses the same guard, so a null written over a null is silently skipped
                // rather than rejected.
                if (_csop_kod != value)
                {
                    Oncsop_kodChanging(value);
                    ReportPropertyChanging("csop_kod");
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String jogcimkod
        {
            get
            {
                return _jogcimkod;
            }
            set
            {
                // jogcimkod is the last key part and follows the same compare-then-notify path as
                // alk_kar and csop_kod.
                if (_jogcimkod != value)
                {
                    OnjogcimkodChanging(value);
                    ReportPropertyChanging("jogcimkod");
                    _jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                    OnjogcimkodChanged();
                }
            }
        }
        private global::System.String _jogcimkod;
        partial void OnjogcimkodChanging(global::System.String value);
        partial void OnjogcimkodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> cskent_ncs
        {
            get
            {
                return _cskent_ncs;
            }
            set
            {
                // There is no equality check, so each assignment, even of the current value,
                // raises both notifications.
                Oncskent_ncsChanging(value);
                ReportPropertyChanging("cskent_ncs");
                // A Nullable<short> passes through unchanged, so null is stored as given.
                _cskent_ncs = StructuralObject.SetValidValue(value, "cskent_ncs");
                ReportPropertyChanged("cskent_ncs");
                Oncskent_ncsChanged();
            }
        }
        private Nullable<global::System.Int16> _cskent_ncs;
        partial void Oncskent_ncsChanging(Nullable<global::System.Int16> value);
        partial void Oncskent_ncsChanged();

        #endregion

    
    }
}
