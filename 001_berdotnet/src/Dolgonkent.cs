/*
 * Maps one row of the BerCegModel entity Dolgonkent onto an Entity Framework EntityObject
 * identified by three integer keys: dolg_kod, onkent_azon and donkent_azon. CreateDolgonkent
 * assigns those keys and the required date donkont_tol through the setters, and donkont_ig and the
 * string donkont_tagazon start as null. Each setter follows one order (partial Changing hook,
 * ReportPropertyChanging, SetValidValue, ReportPropertyChanged, partial Changed hook), so the
 * tracker sees the old value before the field changes. Key setters also return early when the new
 * value equals the stored one.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "Dolgonkent")]
    [DataContract(IsReference = true)]
    public partial class Dolgonkent : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Létrehoz egy új Dolgonkent objektumot.
        /// </summary>
        /// <param name="dolg_kod">A dolg_kod tulajdonság kezdeti értéke.</param>
        /// <param name="onkent_azon">Az onkent_azon tulajdonság kezdeti értéke.</param>
        /// <param name="donkent_azon">A donkent_azon tulajdonság kezdeti értéke.</param>
        /// <param name="donkont_tol">A donkont_tol tulajdonság kezdeti értéke.</param>
        public static Dolgonkent CreateDolgonkent(global::System.Int32 dolg_kod, global::System.Int32 onkent_azon, global::System.Int32 donkent_azon, global::System.DateTime donkont_tol)
        {
            // For example, CreateDolgonkent(3, 0, 9, d) reports dolg_kod and donkent_azon and
            // skips onkent_azon, since 0 already equals its default. It reports donkont_tol
            // unconditionally.
            Dolgonkent dolgonkent = new Dolgonkent();
            dolgonkent.dolg_kod = dolg_kod;
            dolgonkent.onkent_azon = onkent_azon;
            dolgonkent.donkent_azon = donkent_azon;
            dolgonkent.donkont_tol = donkont_tol;
            return dolgonkent;
        }
        #endregion
        #region simple Properties
        
        /// <summary>
        /// All three key members must be set together to address one row, and none of them is
        /// nullable.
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
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgKodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void OndolgKodChanging(global::System.Int32 value);
        partial void OndolgKodChanged();
        
        /// <summary>
        /// The getter and guarded setter mirror dolg_kod, and only the property name passed to the
        /// reports differs.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 onkent_azon
        {
            get
            {
                return _onkent_azon;
            }
            set
            {
                if (_onkent_azon != value)
                {
                    OnonkentAzonChanging(value);
                    ReportPropertyChanging("onkent_azon");
                    _onkent_azon = StructuralObject.SetValidValue(value, "onkent_azon");
                    ReportPropertyChanged("onkent_azon");
                    OnonkentAzonChanged();
                }
            }
        }
        private global::System.Int32 _onkent_azon;
        partial void OnonkentAzonChanging(global::System.Int32 value);
        partial void OnonkentAzonChanged();
        
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 donkent_azon
        {
            get
            {
                return _donkent_azon;
            }
            set
            {
                if (_donkent_azon != value)
                {
                    // The hook runs first, then the tracker report. A Changing hook that throws
                    // stops the update before anything is reported or written.
                    OndonkentAzonChanging(value);
                    ReportPropertyChanging("donkent_azon");
                    _donkent_azon = StructuralObject.SetValidValue(value, "donkent_azon");
                    ReportPropertyChanged("donkent_azon");
                    OndonkentAzonChanged();
                }
            }
        }
        /// <summary>
        /// Assign this backing field through the property so the change is tracked.
        /// </summary>
        private global::System.Int32 _donkent_azon;
        partial void OndonkentAzonChanging(global::System.Int32 value);
        partial void OndonkentAzonChanged();
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime donkont_tol
        {
            get
            {
                return _donkont_tol;
            }
            // This non-key setter has no equality check, so every assignment is reported even when
            // the date is unchanged.
            set
            {
                OndonkontTolChanging(value);
                ReportPropertyChanging("donkont_tol");
                _donkont_tol = StructuralObject.SetValidValue(value, "donkont_tol");
                ReportPropertyChanged("donkont_tol");
                OndonkontTolChanged();
            }
        }
        private global::System.DateTime _donkont_tol;
        partial void OndonkontTolChanging(global::System.DateTime value);
        partial void OndonkontTolChanged();
        
        /// <summary>
        /// The nullable end date is stored without any comparison to donkont_tol.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> donkont_ig
        {
            get
            {
                return _donkont_ig;
            }
            set
            {
                OndonkontIgChanging(value);
                ReportPropertyChanging("donkont_ig");
                // The old value is captured at this report, before SetValidValue replaces the
                // field.
                _donkont_ig = StructuralObject.SetValidValue(value, "donkont_ig");
                ReportPropertyChanged("donkont_ig");
                OndonkontIgChanged();
            }
        }
        /// <summary>
        /// This is null until assigned, because neither the factory nor the constructor sets it.
        /// </summary>
        private Nullable<global::System.DateTime> _donkont_ig;
        partial void OndonkontIgChanging(Nullable<global::System.DateTime> value);
        partial void OndonkontIgChanged();
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String donkont_tagazon
        {
            get
            {
                return _donkont_tagazon;
            }
            set
            {
                OndonkontTagazonChanging(value);
                ReportPropertyChanging("donkont_tagazon");
                // The true flag lets null through, so the setter stores null or any string
                // unchanged.
                _donkont_tagazon = StructuralObject.SetValidValue(value, true, "donkont_tagazon");
                ReportPropertyChanged("donkont_tagazon");
                OndonkontTagazonChanged();
            }
        }
        private global::System.String _donkont_tagazon;
        /// <summary>
        /// These are optional hooks for donkont_tagazon, and with no implementation they and their
        /// calls are removed.
        /// </summary>
        partial void OndonkontTagazonChanging(global::System.String value);
        partial void OndonkontTagazonChanged();
        #endregion

    }
}
