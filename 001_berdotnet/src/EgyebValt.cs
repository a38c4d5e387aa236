/*
 * Defines the Entity Framework entity for EgyebValt in BerKozosModel. It is keyed by the short ev
 * and carries one nullable string, valtozok. The key setter skips unchanged values. The valtozok
 * setter notifies on every assignment. CreateEgyebValt sets only the key.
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
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="EgyebValt")]
    public partial class EgyebValt : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new EgyebValt object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        public static EgyebValt CreateEgyebValt(global::System.Int16 ev)
        {
            // valtozok is not a factory parameter and stays null.
            EgyebValt egyebValt = new EgyebValt();
            // With ev 0 the value matches the default, so the key setter raises nothing.
            egyebValt.ev = ev;
            return egyebValt;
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
                // ev is the whole key, and equal values never reach the tracker.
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String valtozok
        {
            get
            {
                return _valtozok;
            }
            set
            {
                // There is no equality guard here, unlike the key.
                OnvaltozokChanging(value);
                ReportPropertyChanging("valtozok");
                // true allows null, so clearing valtozok is accepted and reported like any other
                // write.
                _valtozok = StructuralObject.SetValidValue(value, true, "valtozok");
                ReportPropertyChanged("valtozok");
                OnvaltozokChanged();
            }
        }
        private global::System.String _valtozok;
        partial void OnvaltozokChanging(global::System.String value);
        partial void OnvaltozokChanged();

        #endregion

    
    }
}
