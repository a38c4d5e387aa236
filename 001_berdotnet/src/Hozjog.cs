/*
 * Defines the Entity Framework entity object for the Hozjog type of the BerKozosModel model, with
 * one private backing field per scalar property. Every setter runs the same pipeline: a partial
 * Changing hook, change tracking through ReportPropertyChanging, validation with
 * StructuralObject.SetValidValue, then ReportPropertyChanged and a partial Changed hook. The key
 * is made of ev and hozjog_kod together, and only these two setters skip the pipeline when the
 * value is unchanged. CreateHozjog is the factory that fills every non-nullable property.
 */
namespace berdotnet
{
    using global::System;
    using global::System.Collections.Generic;
    
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Hozjog")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Hozjog : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Hozjog object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="hozjog_kod">Initial value of the hozjog_kod property.</param>
        /// <param name="hozjog_megnev">Initial value of the hozjog_megnev property.</param>
        /// <param name="hozjog_sorr">Initial value of the hozjog_sorr property.</param>
        public static Hozjog CreateHozjog(global::System.Int16 ev, global::System.String hozjog_kod, global::System.String hozjog_megnev, global::System.Decimal hozjog_sorr)
        {
            // Builds through the public setters rather than the fields, so each value is validated
            // and reported. hozjog_megj and hozjog_haszn are left null. Because _ev starts at 0, a
            // call with ev = 0 fails the inequality check in the ev setter and runs none of its
            // hooks.
            Hozjog hozjog = new Hozjog();
            hozjog.ev = ev;
            hozjog.hozjog_kod = hozjog_kod;
            hozjog.hozjog_megnev = hozjog_megnev;
            hozjog.hozjog_sorr = hozjog_sorr;
            return hozjog;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                // Key setters return early on an equal value, so reassigning the current key
                // raises no change notifications. The non-key setters below have no such check.
                if (_ev != value)
                {
                    // The Changing hook and ReportPropertyChanging must run before the field is
                    // written so that listeners still see the old value. The Changed notifications
                    // come only after the assignment.
                    OnevChanging(value);
                    ReportPropertyChanging("ev");
                    // For a non-nullable Int16 there is nothing for validation to reject, so the
                    // value comes back as it was given.
                    _ev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                    OnevChanged();
                }
            }
        }
        /// <summary>
        /// The setter writes this field only after validation has passed.
        /// </summary>
        private global::System.Int16 _ev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String hozjog_kod
        {
            get
            {
                return _hozjog_kod;
            }
            set
            {
                // The string != operator compares text, so assigning an equal string that is a
                // different instance counts as unchanged and does nothing.
                if (_hozjog_kod != value)
                {
                    OnhozjogkodChanging(value);
                    ReportPropertyChanging("hozjog_kod");
                    // Passing false marks the string as non-nullable, so SetValidValue throws for
                    // null and the field keeps its old value.
                    _hozjog_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "hozjog_kod");
                    ReportPropertyChanged("hozjog_kod");
                    OnhozjogkodChanged();
                }
            }
        }
        private global::System.String _hozjog_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String hozjog_megnev
        {
            get
            {
                return _hozjog_megnev;
            }
            set
            {
                // There is no equality check here, so assigning the current value still raises
                // both hooks and both notifications.
                OnhozjogmegnevChanging(value);
                ReportPropertyChanging("hozjog_megnev");
                // Passing false makes the description required as well, matching IsNullable=false
                // on the attribute.
                _hozjog_megnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "hozjog_megnev");
                ReportPropertyChanged("hozjog_megnev");
                OnhozjogmegnevChanged();
            }
        }
        private global::System.String _hozjog_megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Decimal hozjog_sorr
        {
            get
            {
                return _hozjog_sorr;
            }
            set
            {
                OnhozjogsorrChanging(value);
                ReportPropertyChanging("hozjog_sorr");
                // Decimal has no null case, so any decimal value is accepted as given.
                _hozjog_sorr = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "hozjog_sorr");
                ReportPropertyChanged("hozjog_sorr");
                OnhozjogsorrChanged();
            }
        }
        private global::System.Decimal _hozjog_sorr;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String hozjog_megj
        {
            get
            {
                return _hozjog_megj;
            }
            set
            {
                Onhozjog_megjChanging(value);
                ReportPropertyChanging("hozjog_megj");
                // Passing true allows null, so clearing this optional property with null succeeds.
                _hozjog_megj = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "hozjog_megj");
                ReportPropertyChanged("hozjog_megj");
                Onhozjog_megjChanged();
            }
        }
        private global::System.String _hozjog_megj;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> hozjog_haszn
        {
            get
            {
                return _hozjog_haszn;
            }
            set
            {
                Onhozjog_hasznChanging(value);
                ReportPropertyChanging("hozjog_haszn");
                // The nullable Int16 overload accepts null, which matches IsNullable=true on the
                // attribute.
                _hozjog_haszn = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "hozjog_haszn");
                ReportPropertyChanged("hozjog_haszn");
                Onhozjog_hasznChanged();
            }
        }
        private Nullable<global::System.Int16> _hozjog_haszn;

        #region Extensibility Method Definitions
    
        /// <summary>
        /// Each property has one Changing/Changed pair. The Changing hook receives the new value
        /// before it is stored, while the Changed hook takes no arguments. If no other part of the
        /// partial class implements a hook, the compiler removes the calls to it.
        /// </summary>
        partial void OnevChanging(global::System.Int16 value);
        partial void OnevChanged();
        partial void OnhozjogkodChanging(global::System.String value);
        partial void OnhozjogkodChanged();
        partial void OnhozjogmegnevChanging(global::System.String value);
        partial void OnhozjogmegnevChanged();
        partial void OnhozjogsorrChanging(global::System.Decimal value);
        partial void OnhozjogsorrChanged();
        partial void Onhozjog_megjChanging(global::System.String value);
        partial void Onhozjog_megjChanged();
        partial void Onhozjog_hasznChanging(Nullable<global::System.Int16> value);
        partial void Onhozjog_hasznChanged();
        #endregion 

    }
}
