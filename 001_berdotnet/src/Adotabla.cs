/*
 * Maps the BerKozosModel entity Adotabla onto an Entity Framework EntityObject identified by the
 * four-part key ev, at_tip, at_also and at_felso, with at_szazalek and at_hozossz as nullable
 * extra values. CreateAdotabla builds a detached instance by passing each key value through its
 * property setter, so construction and later edits follow the same path. Every setter wraps the
 * store in ReportPropertyChanging and ReportPropertyChanged so the change tracker sees the old
 * value and then the new one. The four key setters do this only when the value actually differs,
 * while the two nullable setters report on every assignment.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Adotabla")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Adotabla : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Adotabla object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="at_tip">Initial value of the at_tip property.</param>
        /// <param name="at_also">Initial value of the at_also property.</param>
        /// <param name="at_felso">Initial value of the at_felso property.</param>
        public static Adotabla CreateAdotabla(global::System.Int16 ev, global::System.Int16 at_tip, global::System.Decimal at_also, global::System.Decimal at_felso)
        {
            // The new instance starts with every key part at 0, so the != guards in the key
            // setters decide what is reported: CreateAdotabla(0, 5, 1.5m, 2m) raises no
            // notifications for ev, because 0 already equals the default, but raises them for the
            // other three.
            Adotabla adotabla = new Adotabla();
            adotabla.ev = ev;
            adotabla.at_tip = at_tip;
            adotabla.at_also = at_also;
            adotabla.at_felso = at_felso;
            // The returned object is not attached to any context; the caller adds it before it is
            // tracked or saved.
            return adotabla;
        }

        #endregion
        #region Simple Properties
        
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
                // Skipping equal values keeps a reassignment of the same key part from raising
                // notifications, since ev is one of the four values that together form the entity
                // key.
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    // For a non-nullable Int16, SetValidValue has nothing to reject and returns
                    // the value. The call sits between the two reports so the tracker sees the old
                    // value first and the new one after.
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int16 _ev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 at_tip
        {
            get
            {
                return _at_tip;
            }
            set
            {
                if (_at_tip != value)
                {
                    ReportPropertyChanging("at_tip");
                    _at_tip = StructuralObject.SetValidValue(value, "at_tip");
                    ReportPropertyChanged("at_tip");
                }
            }
        }
        private global::System.Int16 _at_tip;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal at_also
        {
            get
            {
                return _at_also;
            }
            set
            {
                // Decimal comparison is numeric and ignores scale, so assigning 1.00m over a
                // stored 1.0m counts as equal and is skipped.
                if (_at_also != value)
                {
                    ReportPropertyChanging("at_also");
                    _at_also = StructuralObject.SetValidValue(value, "at_also");
                    ReportPropertyChanged("at_also");
                }
            }
        }
        private global::System.Decimal _at_also;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal at_felso
        {
            get
            {
                return _at_felso;
            }
            set
            {
                if (_at_felso != value)
                {
                    ReportPropertyChanging("at_felso");
                    _at_felso = StructuralObject.SetValidValue(value, "at_felso");
                    ReportPropertyChanged("at_felso");
                }
            }
        }
        private global::System.Decimal _at_felso;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> at_szazalek
        {
            get
            {
                return _at_szazalek;
            }
            set
            {
                // Unlike the key setters there is no equality check, so assigning the current
                // value, including null over null, still raises both notifications.
                ReportPropertyChanging("at_szazalek");
                _at_szazalek = StructuralObject.SetValidValue(value, "at_szazalek");
                ReportPropertyChanged("at_szazalek");
            }
        }
        private Nullable<global::System.Decimal> _at_szazalek;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> at_hozossz
        {
            get
            {
                return _at_hozossz;
            }
            set
            {
                ReportPropertyChanging("at_hozossz");
                // Nullable<Decimal> passes through SetValidValue unchanged, so null clears the
                // stored value.
                _at_hozossz = StructuralObject.SetValidValue(value, "at_hozossz");
                ReportPropertyChanged("at_hozossz");
            }
        }
        private Nullable<global::System.Decimal> _at_hozossz;

        #endregion

    }
}
