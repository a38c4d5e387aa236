#pragma warning disable 1591

namespace berdotnet
{
    #region Entities
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgalkParam")]
    public class DolgalkParam : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DolgalkParam object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the "dolg_alk_id" property.</param>
        /// <param name="egyedipar_azon">Initial value of the "egyedipar_azon" property.</param>
        public static DolgalkParam CreateDolgalkParam(int dolg_alk_id, int egyedipar_azon)
        {
            DolgalkParam dolgalkParam = new DolgalkParam();
            dolgalkParam.dolg_alk_id = dolg_alk_id;
            dolgalkParam.egyedipar_azon = egyedipar_azon;
            return dolgalkParam;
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
        public int egyedipar_azon
        {
            get
            {
                return _egyedipar_azon;
            }
            set
            {
                if (_egyedipar_azon != value)
                {
                    ReportPropertyChanging("egyedipar_azon");
                    _egyedipar_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "egyedipar_azon");
                    ReportPropertyChanged("egyedipar_azon");
                }
            }
        }
        private int _egyedipar_azon;

        #endregion
    
    }

    #endregion
    
}

#pragma warning restore 1591
