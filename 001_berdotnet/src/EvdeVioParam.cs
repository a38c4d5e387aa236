/*
 * Maps the BerKozosModel entity EvdeVioParam onto an Entity Framework EntityObject with the
 * two-part key ev and tipus and one optional string, parameter. CreateEvdeVioParam sets both key
 * parts through their setters. Each setter reports the change to the change tracker before and
 * after storing. The two key setters skip equal values, while the parameter setter reports every
 * assignment.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="EvdeVioParam")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class EvdeVioParam : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new EvdeVioParam object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="tipus">Initial value of the tipus property.</param>
        public static EvdeVioParam CreateEvdeVioParam(global::System.Int16 ev, global::System.Int16 tipus)
        {
            // Both key parts start at 0, so CreateEvdeVioParam(0, 3) reports a change only for
            // tipus; the pair ev and tipus together identifies the entity.
            EvdeVioParam evdeVioParam = new EvdeVioParam();
            evdeVioParam.ev = ev;
            evdeVioParam.tipus = tipus;
            return evdeVioParam;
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
                // Only a value that differs from the stored one reaches the reports, so rewriting
                // an unchanged key part is silent.
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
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
        public global::System.Int16 tipus
        {
            get
            {
                return _tipus;
            }
            set
            {
                // tipus uses the same guard as ev, since both are parts of the key.
                if (_tipus != value)
                {
                    ReportPropertyChanging("tipus");
                    _tipus = StructuralObject.SetValidValue(value, "tipus");
                    ReportPropertyChanged("tipus");
                }
            }
        }
        private global::System.Int16 _tipus;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                ReportPropertyChanging("parameter");
                // Passing true lets null be stored; parameter is the one property the factory
                // leaves unset.
                _parameter = StructuralObject.SetValidValue(value, true, "parameter");
                ReportPropertyChanged("parameter");
            }
        }
        private global::System.String _parameter;

        #endregion

    }
}
