/*
 * Defines a small EntityObject-based lookup entity of the BerKozosModel model, keyed by the Int32
 * jogtip_kod. It has a required jogtip_megnev text and an optional jogtip_megjel text.
 * CreateJogtip fills the two required members through their setters. The key setter notifies only
 * on a real change, while both text setters notify on every assignment.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.EntityClient;
using System.Runtime.Serialization; // Pull the DataContract

namespace berdotnet
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName=@"BerKozosModel", Name=@"Jogtip")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class Jogtip : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Jogtip object.
        /// </summary>
        /// <param name="jogtip_kod">Initial value of the jogtip_kod property.</param>
        /// <param name="jogtip_megnev">Initial value of the jogtip_megnev property.</param>
        public static Jogtip CreateJogtip(global::System.Int32 jogtip_kod, global::System.String jogtip_megnev)
        {
            // jogtip_kod starts at 0, so CreateJogtip(0, ...) skips the key notifications, while
            // any other code is reported and stored.
            Jogtip jogtip = new Jogtip();
            jogtip.jogtip_kod = jogtip_kod;
            jogtip.jogtip_megnev = jogtip_megnev;
            return jogtip;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 jogtip_kod
        {
            get
            {
                return _jogtip_kod;
            }
            set
            {
                // Guards the key: a tracked entity rejects key changes, so re-assigning the
                // current code does nothing.
                if (_jogtip_kod != value)
                {
                    ReportPropertyChanging("jogtip_kod");
                    _jogtip_kod = StructuralObject.SetValidValue(value, "jogtip_kod");
                    ReportPropertyChanged("jogtip_kod");
                }
            }
        }
        private global::System.Int32 _jogtip_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String jogtip_megnev
        {
            get
            {
                return _jogtip_megnev;
            }
            set
            {
                ReportPropertyChanging("jogtip_megnev");
                // isNullable false makes null throw ConstraintException, so CreateJogtip with a
                // null name fails before returning.
                _jogtip_megnev = StructuralObject.SetValidValue(value, false, "jogtip_megnev");
                ReportPropertyChanged("jogtip_megnev");
            }
        }
        private global::System.String _jogtip_megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String jogtip_megjel
        {
            get
            {
                return _jogtip_megjel;
            }
            set
            {
                ReportPropertyChanging("jogtip_megjel");
                // Optional text: isNullable true lets null through unchanged.
                _jogtip_megjel = StructuralObject.SetValidValue(value, true, "jogtip_megjel");
                ReportPropertyChanged("jogtip_megjel");
            }
        }
        private global::System.String _jogtip_megjel;

        #endregion

    }

    #endregion

    
}
