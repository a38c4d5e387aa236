#pragma warning disable 1591

namespace berdotnet
{
    #region Entities
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgAlkMegj")]
    public class DolgAlkMegj : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DolgAlkMegj object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the "dolg_alk_id" property.</param>
        /// <param name="megj_azon">Initial value of the "megj_azon" property.</param>
        /// <param name="megj_datum">Initial value of the "megj_datum" property.</param>
        public static DolgAlkMegj CreateDolgAlkMegj(int dolg_alk_id, int megj_azon, global::System.DateTime megj_datum)
        {
            DolgAlkMegj dolgAlkMegj = new DolgAlkMegj();
            dolgAlkMegj.dolg_alk_id = dolg_alk_id;
            dolgAlkMegj.megj_azon = megj_azon;
            dolgAlkMegj.megj_datum = megj_datum;
            return dolgAlkMegj;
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
        public int megj_azon
        {
            get
            {
                return _megj_azon;
            }
            set
            {
                if (_megj_azon != value)
                {
                    ReportPropertyChanging("megj_azon");
                    _megj_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "megj_azon");
                    ReportPropertyChanged("megj_azon");
                }
            }
        }
        private int _megj_azon;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime megj_datum
        {
            get
            {
                return _megj_datum;
            }
            set
            {
                ReportPropertyChanging("megj_datum");
                _megj_datum = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "megj_datum");
                ReportPropertyChanged("megj_datum");
            }
        }
        private global::System.DateTime _megj_datum;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string megj
        {
            get
            {
                return _megj;
            }
            set
            {
                ReportPropertyChanging("megj");
                _megj = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "megj");
                ReportPropertyChanged("megj");
            }
        }
        private string _megj;

        #endregion
    
    }

    #endregion
    
}

#pragma warning restore 1591
