/*
 * Maps one row of the BerCegModel entity DolgLetiltSzunet onto an Entity Framework EntityObject,
 * identified by the three integer keys dolg_kod, dletilt_azon and lszunet_azon. The static factory
 * builds an instance by assigning the required values through the public setters, so the same
 * change reports fire as for any later edit. Each setter wraps the field write in one order: a
 * partial Changing hook, ReportPropertyChanging, SetValidValue, ReportPropertyChanged, then a
 * partial Changed hook. This order lets the tracker record the old value before the field moves.
 * Every property carries DataMember, and the DataContract preserves object references during
 * serialization.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "DolgLetiltSzunet")]
    [DataContract(IsReference = true)]
    public partial class DolgLetiltSzunet : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Létrehoz egy új DolgLetiltSzunet objektumot.
        /// </summary>
        /// <param name="dolg_kod">A dolg_kod tulajdonság kezdeti értéke.</param>
        /// <param name="dletilt_azon">A dletilt_azon tulajdonság kezdeti értéke.</param>
        /// <param name="lszunet_azon">Az lszunet_azon tulajdonság kezdeti értéke.</param>
        /// <param name="lszunet_kezd">Az lszunet_kezd tulajdonság kezdeti értéke.</param>
        public static DolgLetiltSzunet CreateDolgLetiltSzunet(global::System.Int32 dolg_kod, global::System.Int32 dletilt_azon, global::System.Int32 lszunet_azon, global::System.DateTime lszunet_kezd)
        {
            // Only the non-nullable values are taken here, and lszunet_veg and lszunet_megjegyzes
            // stay null until set. Because key setters skip equal values, passing 0 for a key
            // leaves it at its default 0 without any change report.
            DolgLetiltSzunet dolgLetiltSzunet = new DolgLetiltSzunet();
            dolgLetiltSzunet.dolg_kod = dolg_kod;
            dolgLetiltSzunet.dletilt_azon = dletilt_azon;
            dolgLetiltSzunet.lszunet_azon = lszunet_azon;
            dolgLetiltSzunet.lszunet_kezd = lszunet_kezd;
            return dolgLetiltSzunet;
        }
        #endregion
        #region simple Properties
        
        /// <summary>
        /// This is the first of the three key members. The setter compares before writing, so
        /// assigning the current value (for example 5 over 5) raises no Changing or Changed report
        /// and calls no hook.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 dolg_kod
        {
            get
            {
                return _dolg_kod;
            }
            set
            {
                if (_dolg_kod != value)
                {
                    OndolgKodChanging(value);
                    // This must run before the field is overwritten and be matched by
                    // ReportPropertyChanged afterwards, because the tracker pairs the two calls to
                    // capture the original value.
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgKodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        /// <summary>
        /// These partial hooks have no body in this class. A partial method that is never
        /// implemented is dropped together with its calls, so they cost nothing unless defined in
        /// another declaration of the class.
        /// </summary>
        partial void OndolgKodChanging(global::System.Int32 value);
        partial void OndolgKodChanged();
        
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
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
                    OndletiltAzonChanging(value);
                    ReportPropertyChanging("dletilt_azon");
                    _dletilt_azon = StructuralObject.SetValidValue(value, "dletilt_azon");
                    ReportPropertyChanged("dletilt_azon");
                    OndletiltAzonChanged();
                }
            }
        }
        private global::System.Int32 _dletilt_azon;
        partial void OndletiltAzonChanging(global::System.Int32 value);
        partial void OndletiltAzonChanged();
        
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 lszunet_azon
        {
            get
            {
                return _lszunet_azon;
            }
            set
            {
                if (_lszunet_azon != value)
                {
                    OnlszunetAzonChanging(value);
                    ReportPropertyChanging("lszunet_azon");
                    _lszunet_azon = StructuralObject.SetValidValue(value, "lszunet_azon");
                    ReportPropertyChanged("lszunet_azon");
                    OnlszunetAzonChanged();
                }
            }
        }
        private global::System.Int32 _lszunet_azon;
        partial void OnlszunetAzonChanging(global::System.Int32 value);
        partial void OnlszunetAzonChanged();
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime lszunet_kezd
        {
            get
            {
                return _lszunet_kezd;
            }
            set
            {
                // Unlike the key setters there is no equality check, so writing the same date
                // again still reports a change to the tracker.
                OnlszunetKezdChanging(value);
                ReportPropertyChanging("lszunet_kezd");
                _lszunet_kezd = StructuralObject.SetValidValue(value, "lszunet_kezd");
                ReportPropertyChanged("lszunet_kezd");
                OnlszunetKezdChanged();
            }
        }
        private global::System.DateTime _lszunet_kezd;
        partial void OnlszunetKezdChanging(global::System.DateTime value);
        partial void OnlszunetKezdChanged();
        
        /// <summary>
        /// The end value is mapped with IsNullable=true, so null is a valid value here and is
        /// stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> lszunet_veg
        {
            get
            {
                return _lszunet_veg;
            }
            set
            {
                OnlszunetVegChanging(value);
                ReportPropertyChanging("lszunet_veg");
                _lszunet_veg = StructuralObject.SetValidValue(value, "lszunet_veg");
                ReportPropertyChanged("lszunet_veg");
                OnlszunetVegChanged();
            }
        }
        private Nullable<global::System.DateTime> _lszunet_veg;
        partial void OnlszunetVegChanging(Nullable<global::System.DateTime> value);
        partial void OnlszunetVegChanged();
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String lszunet_megjegyzes
        {
            get
            {
                return _lszunet_megjegyzes;
            }
            set
            {
                OnlszunetMegjegyzesChanging(value);
                ReportPropertyChanging("lszunet_megjegyzes");
                // The true argument marks the string as nullable, so null passes. SetValidValue
                // with false would reject a null instead.
                _lszunet_megjegyzes = StructuralObject.SetValidValue(value, true, "lszunet_megjegyzes");
                ReportPropertyChanged("lszunet_megjegyzes");
                OnlszunetMegjegyzesChanged();
            }
        }
        private global::System.String _lszunet_megjegyzes;
        partial void OnlszunetMegjegyzesChanging(global::System.String value);
        partial void OnlszunetMegjegyzesChanged();
        #endregion
    }
}
