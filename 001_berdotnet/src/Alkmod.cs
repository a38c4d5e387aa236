/*
 * Maps the BerKozosModel entity Alkmod onto an Entity Framework EntityObject keyed by the string
 * alk_kar. It also carries the optional alk_megnev, alk_haszn, alk_evtol and alk_evig and the
 * required Int16 alk_nincshetiora. CreateAlkmod sets the two required properties through their
 * setters, and the four nullable ones stay null. Every setter wraps the store in
 * ReportPropertyChanging and ReportPropertyChanged so the change tracker records the edit. Only
 * the key setter suppresses these reports when the value is unchanged.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Alkmod")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Alkmod : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Alkmod object.
        /// </summary>
        /// <param name="alk_kar">Initial value of the alk_kar property.</param>
        /// <param name="alk_nincshetiora">Initial value of the alk_nincshetiora property.</param>
        public static Alkmod CreateAlkmod(global::System.String alk_kar, global::System.Int16 alk_nincshetiora)
        {
            // The required values come in as arguments because alk_kar must not be null and
            // alk_nincshetiora has no null state; the nullable columns can be filled afterwards.
            Alkmod alkmod = new Alkmod();
            alkmod.alk_kar = alk_kar;
            alkmod.alk_nincshetiora = alk_nincshetiora;
            return alkmod;
        }

        #endregion
        #region Simple Properties
        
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
                // The guard leaves an equal key untouched and silent; a different value goes
                // through validation and both change reports.
                if (_alk_kar != value)
                {
                    ReportPropertyChanging("alk_kar");
                    // With isNullable false, a null key makes SetValidValue throw before the field
                    // changes, so ReportPropertyChanged is not reached even though
                    // ReportPropertyChanging already ran.
                    _alk_kar = StructuralObject.SetValidValue(value, false, "alk_kar");
                    ReportPropertyChanged("alk_kar");
                }
            }
        }
        private global::System.String _alk_kar;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alk_megnev
        {
            get
            {
                return _alk_megnev;
            }
            set
            {
                ReportPropertyChanging("alk_megnev");
                // Accepts null because the flag is true.
                _alk_megnev = StructuralObject.SetValidValue(value, true, "alk_megnev");
                ReportPropertyChanged("alk_megnev");
            }
        }
        private global::System.String _alk_megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> alk_haszn
        {
            get
            {
                return _alk_haszn;
            }
            set
            {
                // Nullable<Int16> passes through SetValidValue unchanged, so null clears the
                // value.
                ReportPropertyChanging("alk_haszn");
                _alk_haszn = StructuralObject.SetValidValue(value, "alk_haszn");
                ReportPropertyChanged("alk_haszn");
            }
        }
        private Nullable<global::System.Int16> _alk_haszn;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> alk_evtol
        {
            get
            {
                return _alk_evtol;
            }
            set
            {
                // alk_evtol and alk_evig are stored independently; nothing here relates one value
                // to the other.
                ReportPropertyChanging("alk_evtol");
                _alk_evtol = StructuralObject.SetValidValue(value, "alk_evtol");
                ReportPropertyChanged("alk_evtol");
            }
        }
        private Nullable<global::System.Int16> _alk_evtol;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> alk_evig
        {
            get
            {
                return _alk_evig;
            }
            set
            {
                ReportPropertyChanging("alk_evig");
                _alk_evig = StructuralObject.SetValidValue(value, "alk_evig");
                ReportPropertyChanged("alk_evig");
            }
        }
        private Nullable<global::System.Int16> _alk_evig;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 alk_nincshetiora
        {
            get
            {
                return _alk_nincshetiora;
            }
            set
            {
                // Non-nullable but not part of the key, so unlike alk_kar this setter reports
                // every assignment, even 0 over 0.
                ReportPropertyChanging("alk_nincshetiora");
                _alk_nincshetiora = StructuralObject.SetValidValue(value, "alk_nincshetiora");
                ReportPropertyChanged("alk_nincshetiora");
            }
        }
        private global::System.Int16 _alk_nincshetiora;

        #endregion

    }
}
