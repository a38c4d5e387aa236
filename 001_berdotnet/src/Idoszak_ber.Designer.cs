namespace berdotnet
{
    using global::System;
    using global::System.Collections.Generic;
    
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Idoszak_ber")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Idoszak_ber : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Idoszak_ber object.
        /// </summary>
        /// <param name="idoszak_azonosito">Initial value of the idoszak_azonosito property.</param>
        public static Idoszak_ber CreateIdoszak_ber(global::System.Int16 idoszak_azonosito)
        {
            Idoszak_ber idoszak_ber = new Idoszak_ber();
            idoszak_ber.idoszak_azonosito = idoszak_azonosito;
            return idoszak_ber;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 idoszak_azonosito
        {
            get
            {
                return _idoszak_azonosito;
            }
            set
            {
                if (_idoszak_azonosito != value)
                {
                    Onidoszak_azonositoChanging(value);
                    ReportPropertyChanging("idoszak_azonosito");
                    _idoszak_azonosito = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "idoszak_azonosito");
                    ReportPropertyChanged("idoszak_azonosito");
                    Onidoszak_azonositoChanged();
                }
            }
        }
        private global::System.Int16 _idoszak_azonosito;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String idoszak_nev
        {
            get
            {
                return _idoszak_nev;
            }
            set
            {
                Onidoszak_nevChanging(value);
                ReportPropertyChanging("idoszak_nev");
                _idoszak_nev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "idoszak_nev");
                ReportPropertyChanged("idoszak_nev");
                Onidoszak_nevChanged();
            }
        }
        private global::System.String _idoszak_nev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> idoszak_kezdete
        {
            get
            {
                return _idoszak_kezdete;
            }
            set
            {
                Onidoszak_kezdeteChanging(value);
                ReportPropertyChanging("idoszak_kezdete");
                _idoszak_kezdete = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "idoszak_kezdete");
                ReportPropertyChanged("idoszak_kezdete");
                Onidoszak_kezdeteChanged();
            }
        }
        private Nullable<global::System.DateTime> _idoszak_kezdete;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> idoszak_vege
        {
            get
            {
                return _idoszak_vege;
            }
            set
            {
                Onidoszak_vegeChanging(value);
                ReportPropertyChanging("idoszak_vege");
                _idoszak_vege = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "idoszak_vege");
                ReportPropertyChanged("idoszak_vege");
                Onidoszak_vegeChanged();
            }
        }
        private Nullable<global::System.DateTime> _idoszak_vege;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String hpparam
        {
            get
            {
                return _hpparam;
            }
            set
            {
                OnhpparamChanging(value);
                ReportPropertyChanging("hpparam");
                _hpparam = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "hpparam");
                ReportPropertyChanged("hpparam");
                OnhpparamChanged();
            }
        }
        private global::System.String _hpparam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> hasznalt
        {
            get
            {
                return _hasznalt;
            }
            set
            {
                OnhasznaltChanging(value);
                ReportPropertyChanging("hasznalt");
                _hasznalt = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "hasznalt");
                ReportPropertyChanged("hasznalt");
                OnhasznaltChanged();
            }
        }
        private Nullable<global::System.Int16> _hasznalt;

        #region Extensibility Method Definitions
    
        partial void Onidoszak_azonositoChanging(global::System.Int16 value);
        partial void Onidoszak_azonositoChanged();
        partial void Onidoszak_nevChanging(global::System.String value);
        partial void Onidoszak_nevChanged();
        partial void Onidoszak_kezdeteChanging(Nullable<global::System.DateTime> value);
        partial void Onidoszak_kezdeteChanged();
        partial void Onidoszak_vegeChanging(Nullable<global::System.DateTime> value);
        partial void Onidoszak_vegeChanged();
        partial void OnhpparamChanging(global::System.String value);
        partial void OnhpparamChanged();
        partial void OnhasznaltChanging(Nullable<global::System.Int16> value);
        partial void OnhasznaltChanged();
        #endregion 

    }
}
