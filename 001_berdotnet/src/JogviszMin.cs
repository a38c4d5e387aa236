/*
 * Maps the JogviszMin entity of BerCegModel, keyed by dolg_alk_id together with erv_kezd, with a
 * required Int16 tipus and an optional string jogvisz_bjogvisz_kod. Every write goes through
 * EntityObject change reporting: ReportPropertyChanging, then SetValidValue, then
 * ReportPropertyChanged. This order lets the tracker capture the value before it is replaced. Key
 * setters report only when the value differs, while the other two setters report on every
 * assignment.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;


namespace berdotnet
{
    /// <summary>
    /// IsReference=true makes DataContractSerializer write each instance once and refer back to it
    /// for repeats. This keeps shared object identity in serialized graphs.
    /// </summary>
    [EdmEntityType(NamespaceName="BerCegModel", Name="JogviszMin")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public class JogviszMin : EntityObject
    {
        /// <summary>
        /// Sets only the three non-nullable columns, so jogvisz_bjogvisz_kod stays null until it is
        /// assigned.
        /// </summary>
        public static JogviszMin CreateJogviszMin(global::System.Int32 dolg_alk_id, global::System.DateTime erv_kezd, global::System.Int16 tipus)
        {
            JogviszMin jogviszMin = new JogviszMin();
            jogviszMin.dolg_alk_id = dolg_alk_id;
            jogviszMin.erv_kezd = erv_kezd;
            jogviszMin.tipus = tipus;
            return jogviszMin;
        }

        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                // Assigning an equal key returns without notifying the tracker, for example the
                // default 0 on a fresh object.
                if (_dolg_alk_id != value)
                {
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime erv_kezd
        {
            get
            {
                return _erv_kezd;
            }
            set
            {
                if (_erv_kezd != value)
                {
                    ReportPropertyChanging("erv_kezd");
                    _erv_kezd = StructuralObject.SetValidValue(value, "erv_kezd");
                    ReportPropertyChanged("erv_kezd");
                }
            }
        }
        private global::System.DateTime _erv_kezd;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int16 tipus
        {
            get
            {
                return _tipus;
            }
            set
            {
                ReportPropertyChanging("tipus");
                _tipus = StructuralObject.SetValidValue(value, "tipus");
                ReportPropertyChanged("tipus");
            }
        }
        private global::System.Int16 _tipus;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String jogvisz_bjogvisz_kod
        {
            get
            {
                return _jogvisz_bjogvisz_kod;
            }
            set
            {
                ReportPropertyChanging("jogvisz_bjogvisz_kod");
                // Passing true lets SetValidValue accept null, which matches IsNullable=true on
                // this column.
                _jogvisz_bjogvisz_kod = StructuralObject.SetValidValue(value, true, "jogvisz_bjogvisz_kod");
                ReportPropertyChanged("jogvisz_bjogvisz_kod");
            }
        }
        private global::System.String _jogvisz_bjogvisz_kod;

        #endregion

    }
}
