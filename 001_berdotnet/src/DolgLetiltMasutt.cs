/*
 * Defines the DolgLetiltMasutt entity of the BerCegModel model for the Entity Framework
 * ObjectContext API. It is keyed by four integers: dolg_kod, dletilt_azon and dlfelbont_azon, the
 * same names and types as the DolgLetiltFelbont key, plus megfiz_azon. It also holds a required
 * megfiz_datum, an optional megfiz_osszeg and an optional megfiz_megj. Setters route every change
 * through the framework's change tracker between a pair of partial hooks, and the four key setters
 * ignore assignments of an equal value. CreateDolgLetiltMasutt fills the four keys and the date,
 * and leaves the amount and the note null.
 */
namespace berdotnet
{
    #region Entities
    
    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgLetiltMasutt")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class DolgLetiltMasutt : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DolgLetiltMasutt object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="dletilt_azon">Initial value of the dletilt_azon property.</param>
        /// <param name="dlfelbont_azon">Initial value of the dlfelbont_azon property.</param>
        /// <param name="megfiz_azon">Initial value of the megfiz_azon property.</param>
        /// <param name="megfiz_datum">Initial value of the megfiz_datum property.</param>
        public static DolgLetiltMasutt CreateDolgLetiltMasutt(global::System.Int32 dolg_kod, global::System.Int32 dletilt_azon, global::System.Int32 dlfelbont_azon, global::System.Int32 megfiz_azon, global::System.DateTime megfiz_datum)
        {
            // Every factory argument is a value type, so none can be null. Key arguments equal to
            // 0 match the field's initial value and produce no events.
            DolgLetiltMasutt dolgLetiltMasutt = new DolgLetiltMasutt();
            dolgLetiltMasutt.dolg_kod = dolg_kod;
            dolgLetiltMasutt.dletilt_azon = dletilt_azon;
            dolgLetiltMasutt.dlfelbont_azon = dlfelbont_azon;
            dolgLetiltMasutt.megfiz_azon = megfiz_azon;
            // megfiz_datum is the only non-key property the factory requires. It has no equality
            // guard, so its assignment always notifies, even for default(DateTime).
            dolgLetiltMasutt.megfiz_datum = megfiz_datum;
            return dolgLetiltMasutt;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dolg_kod
        {
            get
            {
                return _dolg_kod;
            }
            set
            {
                // The guard is the only difference between key and non-key setters here. It keeps
                // re-assigning the same key on a tracked entity from reaching
                // ReportPropertyChanging, which would throw for a key member unless the entity is
                // in the Added state.
                if (_dolg_kod != value)
                {
                    // In this class the hook names drop the underscore and lowercase the rest, as
                    // in OndolgkodChanging. An implementing partial method must use exactly these
                    // names, not the OnDolg_kodChanging form used by DolgLetiltFelbont and
                    // DolgLetiltKorlat.
                    OndolgkodChanging(value);
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgkodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void OndolgkodChanging(global::System.Int32 value);
        partial void OndolgkodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dletilt_azon
        {
            get
            {
                return _dletilt_azon;
            }
            set
            {
                if (_dletilt_azon != value)
                {
                    OndletiltazonChanging(value);
                    ReportPropertyChanging("dletilt_azon");
                    _dletilt_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dletilt_azon");
                    ReportPropertyChanged("dletilt_azon");
                    OndletiltazonChanged();
                }
            }
        }
        private global::System.Int32 _dletilt_azon;
        partial void OndletiltazonChanging(global::System.Int32 value);
        partial void OndletiltazonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dlfelbont_azon
        {
            get
            {
                return _dlfelbont_azon;
            }
            set
            {
                if (_dlfelbont_azon != value)
                {
                    OndlfelbontazonChanging(value);
                    ReportPropertyChanging("dlfelbont_azon");
                    _dlfelbont_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_azon");
                    ReportPropertyChanged("dlfelbont_azon");
                    OndlfelbontazonChanged();
                }
            }
        }
        private global::System.Int32 _dlfelbont_azon;
        partial void OndlfelbontazonChanging(global::System.Int32 value);
        partial void OndlfelbontazonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 megfiz_azon
        {
            get
            {
                return _megfiz_azon;
            }
            set
            {
                // megfiz_azon is the fourth key member. Uniqueness applies to all four values
                // together, so several rows may share the first three and differ only here.
                if (_megfiz_azon != value)
                {
                    OnmegfizazonChanging(value);
                    ReportPropertyChanging("megfiz_azon");
                    _megfiz_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "megfiz_azon");
                    ReportPropertyChanged("megfiz_azon");
                    OnmegfizazonChanged();
                }
            }
        }
        private global::System.Int32 _megfiz_azon;
        partial void OnmegfizazonChanging(global::System.Int32 value);
        partial void OnmegfizazonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime megfiz_datum
        {
            get
            {
                return _megfiz_datum;
            }
            set
            {
                // Setting megfiz_datum runs the full notification sequence each time, including
                // when the value is unchanged.
                OnmegfizdatumChanging(value);
                ReportPropertyChanging("megfiz_datum");
                _megfiz_datum = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "megfiz_datum");
                ReportPropertyChanged("megfiz_datum");
                OnmegfizdatumChanged();
            }
        }
        private global::System.DateTime _megfiz_datum;
        partial void OnmegfizdatumChanging(global::System.DateTime value);
        partial void OnmegfizdatumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> megfiz_osszeg
        {
            get
            {
                return _megfiz_osszeg;
            }
            set
            {
                OnmegfizosszegChanging(value);
                ReportPropertyChanging("megfiz_osszeg");
                // megfiz_osszeg accepts null or any Decimal and is not checked against anything on
                // DolgLetiltFelbont.
                _megfiz_osszeg = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "megfiz_osszeg");
                ReportPropertyChanged("megfiz_osszeg");
                OnmegfizosszegChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _megfiz_osszeg;
        partial void OnmegfizosszegChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnmegfizosszegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String megfiz_megj
        {
            get
            {
                return _megfiz_megj;
            }
            set
            {
                OnmegfizmegjChanging(value);
                ReportPropertyChanging("megfiz_megj");
                // megfiz_megj passes true to SetValidValue, so null is stored instead of raising
                // ConstraintException, and an empty string stays empty.
                _megfiz_megj = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "megfiz_megj");
                ReportPropertyChanged("megfiz_megj");
                OnmegfizmegjChanged();
            }
        }
        /// <summary>
        /// This field remains null unless it is set after construction, because the factory has no
        /// parameter for it.
        /// </summary>
        private global::System.String _megfiz_megj;
        partial void OnmegfizmegjChanging(global::System.String value);
        partial void OnmegfizmegjChanged();

        #endregion
    
    }

    #endregion
    
}
