/*
 * Defines the DolgLetiltKorlat entity of the BerCegModel model for the Entity Framework
 * ObjectContext API. Its identity is the triple of dolg_kod, dletilt_azon and dlkorlat_azon, and
 * it carries a required start date plus three optional values. The key setters skip equal
 * assignments, while the other setters notify the change tracker on every assignment, wrapped by
 * partial Changing and Changed hooks. CreateDolgLetiltKorlat sets only the key triple and
 * dlkorlat_kezd, so dlkorlat_veg, dlkorlat_indoklas and dlkorlat_torol start as null.
 */
namespace berdotnet
{
    #region Entities
    
    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgLetiltKorlat")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class DolgLetiltKorlat : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DolgLetiltKorlat object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="dletilt_azon">Initial value of the dletilt_azon property.</param>
        /// <param name="dlkorlat_azon">Initial value of the dlkorlat_azon property.</param>
        /// <param name="dlkorlat_kezd">Initial value of the dlkorlat_kezd property.</param>
        public static DolgLetiltKorlat CreateDolgLetiltKorlat(global::System.Int32 dolg_kod, global::System.Int32 dletilt_azon, global::System.Int32 dlkorlat_azon, global::System.DateTime dlkorlat_kezd)
        {
            // The factory assigns through the setters on a detached instance, so only
            // INotifyPropertyChanging and INotifyPropertyChanged listeners see the events. The
            // caller still has to add the result to a context.
            DolgLetiltKorlat dolgLetiltKorlat = new DolgLetiltKorlat();
            dolgLetiltKorlat.dolg_kod = dolg_kod;
            dolgLetiltKorlat.dletilt_azon = dletilt_azon;
            dolgLetiltKorlat.dlkorlat_azon = dlkorlat_azon;
            // dlkorlat_kezd is the one required non-key value. If a caller built the object with
            // new instead of the factory, it would hold default(DateTime) rather than a meaningful
            // date.
            dolgLetiltKorlat.dlkorlat_kezd = dlkorlat_kezd;
            return dolgLetiltKorlat;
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
                // Equal key assignments return early. This avoids both the events and the
                // InvalidOperationException a tracked, non-Added entity raises when its key member
                // is reported as changing.
                if (_dolg_kod != value)
                {
                    OnDolg_kodChanging(value);
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OnDolg_kodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void OnDolg_kodChanging(global::System.Int32 value);
        partial void OnDolg_kodChanged();
    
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
                    OnDletilt_azonChanging(value);
                    ReportPropertyChanging("dletilt_azon");
                    // The order matches the rest of this class: ReportPropertyChanging snapshots
                    // the original value for the change tracker before the field is replaced.
                    _dletilt_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dletilt_azon");
                    ReportPropertyChanged("dletilt_azon");
                    OnDletilt_azonChanged();
                }
            }
        }
        private global::System.Int32 _dletilt_azon;
        partial void OnDletilt_azonChanging(global::System.Int32 value);
        partial void OnDletilt_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dlkorlat_azon
        {
            get
            {
                return _dlkorlat_azon;
            }
            set
            {
                // dlkorlat_azon is the third key member. Two DolgLetiltKorlat rows may share
                // dolg_kod and dletilt_azon and differ only here.
                if (_dlkorlat_azon != value)
                {
                    OnDlkorlat_azonChanging(value);
                    ReportPropertyChanging("dlkorlat_azon");
                    _dlkorlat_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlkorlat_azon");
                    ReportPropertyChanged("dlkorlat_azon");
                    OnDlkorlat_azonChanged();
                }
            }
        }
        private global::System.Int32 _dlkorlat_azon;
        partial void OnDlkorlat_azonChanging(global::System.Int32 value);
        partial void OnDlkorlat_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime dlkorlat_kezd
        {
            get
            {
                return _dlkorlat_kezd;
            }
            set
            {
                // dlkorlat_kezd has no equality guard, so assigning the same date again still
                // raises events and can flag the property modified.
                OnDlkorlat_kezdChanging(value);
                ReportPropertyChanging("dlkorlat_kezd");
                _dlkorlat_kezd = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlkorlat_kezd");
                ReportPropertyChanged("dlkorlat_kezd");
                OnDlkorlat_kezdChanged();
            }
        }
        private global::System.DateTime _dlkorlat_kezd;
        partial void OnDlkorlat_kezdChanging(global::System.DateTime value);
        partial void OnDlkorlat_kezdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> dlkorlat_veg
        {
            get
            {
                return _dlkorlat_veg;
            }
            set
            {
                // dlkorlat_veg is optional and stored as given. The class never compares it with
                // dlkorlat_kezd, so an end before the start is not rejected here.
                OnDlkorlat_vegChanging(value);
                ReportPropertyChanging("dlkorlat_veg");
                _dlkorlat_veg = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlkorlat_veg");
                ReportPropertyChanged("dlkorlat_veg");
                OnDlkorlat_vegChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _dlkorlat_veg;
        partial void OnDlkorlat_vegChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDlkorlat_vegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String dlkorlat_indoklas
        {
            get
            {
                return _dlkorlat_indoklas;
            }
            set
            {
                OnDlkorlat_indoklasChanging(value);
                ReportPropertyChanging("dlkorlat_indoklas");
                // The true argument lets null through for dlkorlat_indoklas. With false,
                // SetValidValue would throw ConstraintException on null.
                _dlkorlat_indoklas = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dlkorlat_indoklas");
                ReportPropertyChanged("dlkorlat_indoklas");
                OnDlkorlat_indoklasChanged();
            }
        }
        private global::System.String _dlkorlat_indoklas;
        partial void OnDlkorlat_indoklasChanging(global::System.String value);
        partial void OnDlkorlat_indoklasChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> dlkorlat_torol
        {
            get
            {
                return _dlkorlat_torol;
            }
            set
            {
                OnDlkorlat_torolChanging(value);
                ReportPropertyChanging("dlkorlat_torol");
                // dlkorlat_torol is a nullable DateTime, handled like dlkorlat_veg with its own
                // hooks.
                _dlkorlat_torol = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlkorlat_torol");
                ReportPropertyChanged("dlkorlat_torol");
                OnDlkorlat_torolChanged();
            }
        }
        /// <summary>
        /// This field stays null until set, because the factory does not accept dlkorlat_torol.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _dlkorlat_torol;
        partial void OnDlkorlat_torolChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDlkorlat_torolChanged();

        #endregion
    
    }

    #endregion
    
}
