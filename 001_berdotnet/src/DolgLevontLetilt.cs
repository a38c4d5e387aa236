/*
 * Maps one row of the BerCegModel entity DolgLevontLetilt onto an Entity Framework EntityObject
 * whose identity is the four integer keys dolg_kod, dletilt_azon, dlfelbont_azon and levont_azon.
 * CreateDolgLevontLetilt fills those keys plus the non-nullable Int16 levont_korlatfigy through
 * the setters. It leaves dolg_alk_id, fej_datum, levont_letilt and levont_fajta null. Every setter
 * reports to the change tracker around the field write and brackets that with optional partial
 * hooks, and the four key setters first skip writes that would not alter the value.
 * Reference-preserving DataContract attributes and Serializable let instances be serialized with
 * object identity kept.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "DolgLevontLetilt")]
    [DataContract(IsReference = true)]
    public partial class DolgLevontLetilt : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Létrehoz egy új DolgLevontLetilt objektumot.
        /// </summary>
        /// <param name="dolg_kod">A dolg_kod tulajdonság kezdeti értéke.</param>
        /// <param name="dletilt_azon">A dletilt_azon tulajdonság kezdeti értéke.</param>
        /// <param name="dlfelbont_azon">A dlfelbont_azon tulajdonság kezdeti értéke.</param>
        /// <param name="levont_azon">A levont_azon tulajdonság kezdeti értéke.</param>
        /// <param name="levont_korlatfigy">A levont_korlatfigy tulajdonság kezdeti értéke.</param>
        public static DolgLevontLetilt CreateDolgLevontLetilt(global::System.Int32 dolg_kod, global::System.Int32 dletilt_azon, global::System.Int32 dlfelbont_azon, global::System.Int32 levont_azon, global::System.Int16 levont_korlatfigy)
        {
            // The new object is detached, and assigning through the properties keeps hooks and
            // change reports consistent with later edits. For example, CreateDolgLevontLetilt(1,
            // 2, 3, 4, 0) reports dolg_kod through levont_azon because each differs from the
            // default 0. It also reports levont_korlatfigy even though 0 equals its default,
            // because that setter has no equality check.
            DolgLevontLetilt dolgLevontLetilt = new DolgLevontLetilt();
            dolgLevontLetilt.dolg_kod = dolg_kod;
            dolgLevontLetilt.dletilt_azon = dletilt_azon;
            dolgLevontLetilt.dlfelbont_azon = dlfelbont_azon;
            dolgLevontLetilt.levont_azon = levont_azon;
            dolgLevontLetilt.levont_korlatfigy = levont_korlatfigy;
            return dolgLevontLetilt;
        }
        #endregion
        #region simple Properties
        
        /// <summary>
        /// A composite key needs all four members together to identify a row. None of them is
        /// nullable, so 0 is the value of an unset key.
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
                // Skipping unchanged values stops a key assignment that repeats the current value
                // from reaching the tracker as a key modification.
                if (_dolg_kod != value)
                {
                    OndolgKodChanging(value);
                    // The Changing report must come before the write so the tracker can take a
                    // snapshot of the old value.
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgKodChanged();
                }
            }
        }
        /// <summary>
        /// The getter reads this backing field directly. Writing the field itself would bypass
        /// change tracking and leave the entity's modified state stale.
        /// </summary>
        private global::System.Int32 _dolg_kod;
        /// <summary>
        /// The Changing hook receives the incoming value before anything is reported, and the
        /// Changed hook runs after the new value is stored. Unimplemented partial methods vanish
        /// together with their calls.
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
                // This is the same guard as for dolg_kod, and the key setters for dlfelbont_azon
                // and levont_azon follow the identical pattern.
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
                    OndlfelbontAzonChanging(value);
                    ReportPropertyChanging("dlfelbont_azon");
                    _dlfelbont_azon = StructuralObject.SetValidValue(value, "dlfelbont_azon");
                    ReportPropertyChanged("dlfelbont_azon");
                    OndlfelbontAzonChanged();
                }
            }
        }
        private global::System.Int32 _dlfelbont_azon;
        partial void OndlfelbontAzonChanging(global::System.Int32 value);
        partial void OndlfelbontAzonChanged();
        
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 levont_azon
        {
            get
            {
                return _levont_azon;
            }
            set
            {
                if (_levont_azon != value)
                {
                    OnlevontAzonChanging(value);
                    ReportPropertyChanging("levont_azon");
                    _levont_azon = StructuralObject.SetValidValue(value, "levont_azon");
                    ReportPropertyChanged("levont_azon");
                    OnlevontAzonChanged();
                }
            }
        }
        private global::System.Int32 _levont_azon;
        partial void OnlevontAzonChanging(global::System.Int32 value);
        partial void OnlevontAzonChanged();
        
        /// <summary>
        /// This nullable integer is outside the key, and null means no value. Each assignment, null
        /// or not, is reported even when it repeats the stored value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int32> dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                OndolgAlkIdChanging(value);
                ReportPropertyChanging("dolg_alk_id");
                _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                ReportPropertyChanged("dolg_alk_id");
                OndolgAlkIdChanged();
            }
        }
        private Nullable<global::System.Int32> _dolg_alk_id;
        partial void OndolgAlkIdChanging(Nullable<global::System.Int32> value);
        partial void OndolgAlkIdChanged();
        
        /// <summary>
        /// The factory does not set this nullable date, so it stays null until assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> fej_datum
        {
            get
            {
                return _fej_datum;
            }
            set
            {
                OnfejDatumChanging(value);
                ReportPropertyChanging("fej_datum");
                _fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                ReportPropertyChanged("fej_datum");
                OnfejDatumChanged();
            }
        }
        private Nullable<global::System.DateTime> _fej_datum;
        partial void OnfejDatumChanging(Nullable<global::System.DateTime> value);
        partial void OnfejDatumChanged();
        
        /// <summary>
        /// The nullable decimal is passed straight through SetValidValue, and no range or scale
        /// check happens in this setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Decimal> levont_letilt
        {
            get
            {
                return _levont_letilt;
            }
            set
            {
                OnlevontLetiltChanging(value);
                ReportPropertyChanging("levont_letilt");
                _levont_letilt = StructuralObject.SetValidValue(value, "levont_letilt");
                ReportPropertyChanged("levont_letilt");
                OnlevontLetiltChanged();
            }
        }
        private Nullable<global::System.Decimal> _levont_letilt;
        partial void OnlevontLetiltChanging(Nullable<global::System.Decimal> value);
        partial void OnlevontLetiltChanged();
        
        /// <summary>
        /// The nullable Int16 is stored as given, and the setter applies no check on which values
        /// are allowed.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> levont_fajta
        {
            get
            {
                return _levont_fajta;
            }
            set
            {
                OnlevontFajtaChanging(value);
                ReportPropertyChanging("levont_fajta");
                _levont_fajta = StructuralObject.SetValidValue(value, "levont_fajta");
                ReportPropertyChanged("levont_fajta");
                OnlevontFajtaChanged();
            }
        }
        private Nullable<global::System.Int16> _levont_fajta;
        partial void OnlevontFajtaChanging(Nullable<global::System.Int16> value);
        partial void OnlevontFajtaChanged();
        
        /// <summary>
        /// This is the only non-key member that cannot be null, which is why the factory requires
        /// it. An object created with the parameterless constructor holds 0 here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int16 levont_korlatfigy
        {
            get
            {
                return _levont_korlatfigy;
            }
            set
            {
                // There is no equality guard, so assigning the same short again still raises both
                // reports and both hooks.
                OnlevontKorlatfigyChanging(value);
                ReportPropertyChanging("levont_korlatfigy");
                _levont_korlatfigy = StructuralObject.SetValidValue(value, "levont_korlatfigy");
                ReportPropertyChanged("levont_korlatfigy");
                OnlevontKorlatfigyChanged();
            }
        }
        private global::System.Int16 _levont_korlatfigy;
        partial void OnlevontKorlatfigyChanging(global::System.Int16 value);
        partial void OnlevontKorlatfigyChanged();
        #endregion
    }
}
