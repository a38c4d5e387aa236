#pragma warning disable 1591

namespace berdotnet
{
    #region Entities
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgAlkMunkakor")]
    public class DolgAlkMunkakor : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DolgAlkMunkakor object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the "dolg_alk_id" property.</param>
        /// <param name="kezd_dat">Initial value of the "kezd_dat" property.</param>
        /// <param name="munkak_kod">Initial value of the "munkak_kod" property.</param>
        public static DolgAlkMunkakor CreateDolgAlkMunkakor(int dolg_alk_id, global::System.DateTime kezd_dat, string munkak_kod)
        {
            DolgAlkMunkakor dolgAlkMunkakor = new DolgAlkMunkakor();
            dolgAlkMunkakor.dolg_alk_id = dolg_alk_id;
            dolgAlkMunkakor.kezd_dat = kezd_dat;
            dolgAlkMunkakor.munkak_kod = munkak_kod;
            return dolgAlkMunkakor;
        }

        #endregion
        #region Primitive Properties
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                if (_dolg_alk_id != value)
                {
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private int _dolg_alk_id;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime kezd_dat
        {
            get
            {
                return _kezd_dat;
            }
            set
            {
                if (_kezd_dat != value)
                {
                    ReportPropertyChanging("kezd_dat");
                    _kezd_dat = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "kezd_dat");
                    ReportPropertyChanged("kezd_dat");
                }
            }
        }
        private global::System.DateTime _kezd_dat;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string munkak_kod
        {
            get
            {
                return _munkak_kod;
            }
            set
            {
                ReportPropertyChanging("munkak_kod");
                _munkak_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "munkak_kod");
                ReportPropertyChanged("munkak_kod");
            }
        }
        private string _munkak_kod;

        #endregion
    
    }

    #endregion
    
}

#pragma warning restore 1591
