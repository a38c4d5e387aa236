namespace berdotnet
{
    using global::System;
    using global::System.Collections.Generic;
    
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Iskveg")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Iskveg : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Iskveg object.
        /// </summary>
        /// <param name="isk_azon">Initial value of the isk_azon property.</param>
        public static Iskveg CreateIskveg(global::System.Int32 isk_azon)
        {
            Iskveg iskveg = new Iskveg();
            iskveg.isk_azon = isk_azon;
            return iskveg;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String isk_megnev
        {
            get
            {
                return _isk_megnev;
            }
            set
            {
                Onisk_megnevChanging(value);
                ReportPropertyChanging("isk_megnev");
                _isk_megnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "isk_megnev");
                ReportPropertyChanged("isk_megnev");
                Onisk_megnevChanged();
            }
        }
        private global::System.String _isk_megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 isk_azon
        {
            get
            {
                return _isk_azon;
            }
            set
            {
                if (_isk_azon != value)
                {
                    Onisk_azonChanging(value);
                    ReportPropertyChanging("isk_azon");
                    _isk_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "isk_azon");
                    ReportPropertyChanged("isk_azon");
                    Onisk_azonChanged();
                }
            }
        }
        private global::System.Int32 _isk_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> isk_haszn
        {
            get
            {
                return _isk_haszn;
            }
            set
            {
                Onisk_hasznChanging(value);
                ReportPropertyChanging("isk_haszn");
                _isk_haszn = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "isk_haszn");
                ReportPropertyChanged("isk_haszn");
                Onisk_hasznChanged();
            }
        }
        private Nullable<global::System.Int16> _isk_haszn;

        #region Extensibility Method Definitions
    
        partial void Onisk_megnevChanging(global::System.String value);
        partial void Onisk_megnevChanged();
        partial void Onisk_azonChanging(global::System.Int32 value);
        partial void Onisk_azonChanged();
        partial void Onisk_hasznChanging(Nullable<global::System.Int16> value);
        partial void Onisk_hasznChanged();
        #endregion 

    }
}
