namespace berdotnet
{
    using global::System;
    using global::System.Collections.Generic;
    
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Idokod")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Idokod : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Idokod object.
        /// </summary>
        /// <param name="ido_kod">Initial value of the ido_kod property.</param>
        /// <param name="nem_letszam">Initial value of the nem_letszam property.</param>
        public static Idokod CreateIdokod(global::System.String ido_kod, global::System.Int16 nem_letszam)
        {
            Idokod idokod = new Idokod();
            idokod.ido_kod = ido_kod;
            idokod.nem_letszam = nem_letszam;
            return idokod;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ido_kod
        {
            get
            {
                return _ido_kod;
            }
            set
            {
                if (_ido_kod != value)
                {
                    Onido_kodChanging(value);
                    ReportPropertyChanging("ido_kod");
                    _ido_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "ido_kod");
                    ReportPropertyChanged("ido_kod");
                    Onido_kodChanged();
                }
            }
        }
        private global::System.String _ido_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ido_megnev
        {
            get
            {
                return _ido_megnev;
            }
            set
            {
                Onido_megnevChanging(value);
                ReportPropertyChanging("ido_megnev");
                _ido_megnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ido_megnev");
                ReportPropertyChanged("ido_megnev");
                Onido_megnevChanged();
            }
        }
        private global::System.String _ido_megnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ido_oep
        {
            get
            {
                return _ido_oep;
            }
            set
            {
                Onido_oepChanging(value);
                ReportPropertyChanging("ido_oep");
                _ido_oep = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ido_oep");
                ReportPropertyChanged("ido_oep");
                Onido_oepChanged();
            }
        }
        private global::System.String _ido_oep;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> ido_haszn
        {
            get
            {
                return _ido_haszn;
            }
            set
            {
                Onido_hasznChanging(value);
                ReportPropertyChanging("ido_haszn");
                _ido_haszn = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ido_haszn");
                ReportPropertyChanged("ido_haszn");
                Onido_hasznChanged();
            }
        }
        private Nullable<global::System.Int16> _ido_haszn;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> biztszun
        {
            get
            {
                return _biztszun;
            }
            set
            {
                OnbiztszunChanging(value);
                ReportPropertyChanging("biztszun");
                _biztszun = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "biztszun");
                ReportPropertyChanged("biztszun");
                OnbiztszunChanged();
            }
        }
        private Nullable<global::System.Int16> _biztszun;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ido_nav
        {
            get
            {
                return _ido_nav;
            }
            set
            {
                Onido_navChanging(value);
                ReportPropertyChanging("ido_nav");
                _ido_nav = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ido_nav");
                ReportPropertyChanged("ido_nav");
                Onido_navChanged();
            }
        }
        private global::System.String _ido_nav;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 nem_letszam
        {
            get
            {
                return _nem_letszam;
            }
            set
            {
                Onnem_letszamChanging(value);
                ReportPropertyChanging("nem_letszam");
                _nem_letszam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nem_letszam");
                ReportPropertyChanged("nem_letszam");
                Onnem_letszamChanged();
            }
        }
        private global::System.Int16 _nem_letszam;

        #region Extensibility Method Definitions
    
        partial void Onido_kodChanging(global::System.String value);
        partial void Onido_kodChanged();
        partial void Onido_megnevChanging(global::System.String value);
        partial void Onido_megnevChanged();
        partial void Onido_oepChanging(global::System.String value);
        partial void Onido_oepChanged();
        partial void Onido_hasznChanging(Nullable<global::System.Int16> value);
        partial void Onido_hasznChanged();
        partial void OnbiztszunChanging(Nullable<global::System.Int16> value);
        partial void OnbiztszunChanged();
        partial void Onido_navChanging(global::System.String value);
        partial void Onido_navChanged();
        partial void Onnem_letszamChanging(global::System.Int16 value);
        partial void Onnem_letszamChanged();
        #endregion 

    }
}
