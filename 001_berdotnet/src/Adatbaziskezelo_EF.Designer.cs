using System;
using System.Data.Entity.Core.Objects.DataClasses;

namespace berdotnet
{
    /// <summary>
    /// There are no comments for Nyug in the schema.
    /// </summary>
    #region 'Nyug' Entitás Típusa
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Nyug")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class Nyug : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Az új 'Nyug' objektum létrehozása.
        /// </summary>
        /// <param name="nyug_hivkod">Az 'Nyug' kezdeti értéke a nyug_hivkod tulajdonsága.</param>
        public static Nyug CreateNyug(global::System.Int32 nyug_hivkod)
        {
            Nyug nyug = new Nyug();
            nyug.nyug_hivkod = nyug_hivkod;
            return nyug;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Property nyug_hivkod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 nyug_hivkod
        {
            get
            {
                return _nyug_hivkod;
            }
            set
            {
                if (_nyug_hivkod != value)
                {
                    ReportPropertyChanging("nyug_hivkod");
                    _nyug_hivkod = StructuralObject.SetValidValue(value, "nyug_hivkod");
                    ReportPropertyChanged("nyug_hivkod");
                }
            }
        }
        private global::System.Int32 _nyug_hivkod;
    
        /// <summary>
        /// There are no comments for Property nyug_nev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_nev
        {
            get
            {
                return _nyug_nev;
            }
            set
            {
                ReportPropertyChanging("nyug_nev");
                _nyug_nev = StructuralObject.SetValidValue(value, true, "nyug_nev");
                ReportPropertyChanged("nyug_nev");
            }
        }
        private global::System.String _nyug_nev;
    
        /// <summary>
        /// There are no comments for Property nyug_szsz in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_szsz
        {
            get
            {
                return _nyug_szsz;
            }
            set
            {
                ReportPropertyChanging("nyug_szsz");
                _nyug_szsz = StructuralObject.SetValidValue(value, true, "nyug_szsz");
                ReportPropertyChanged("nyug_szsz");
            }
        }
        private global::System.String _nyug_szsz;
    
        /// <summary>
        /// There are no comments for Property nyug_onelszsz in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_onelszsz
        {
            get
            {
                return _nyug_onelszsz;
            }
            set
            {
                ReportPropertyChanging("nyug_onelszsz");
                _nyug_onelszsz = StructuralObject.SetValidValue(value, true, "nyug_onelszsz");
                ReportPropertyChanged("nyug_onelszsz");
            }
        }
        private global::System.String _nyug_onelszsz;
    
        /// <summary>
        /// There are no comments for Property nyug_keskszsz in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_keskszsz
        {
            get
            {
                return _nyug_keskszsz;
            }
            set
            {
                ReportPropertyChanging("nyug_keskszsz");
                _nyug_keskszsz = StructuralObject.SetValidValue(value, true, "nyug_keskszsz");
                ReportPropertyChanged("nyug_keskszsz");
            }
        }
        private global::System.String _nyug_keskszsz;
    
        /// <summary>
        /// There are no comments for Property nyug_szktagdij in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_szktagdij
        {
            get
            {
                return _nyug_szktagdij;
            }
            set
            {
                ReportPropertyChanging("nyug_szktagdij");
                _nyug_szktagdij = StructuralObject.SetValidValue(value, true, "nyug_szktagdij");
                ReportPropertyChanged("nyug_szktagdij");
            }
        }
        private global::System.String _nyug_szktagdij;
    
        /// <summary>
        /// There are no comments for Property nyug_szkonell in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_szkonell
        {
            get
            {
                return _nyug_szkonell;
            }
            set
            {
                ReportPropertyChanging("nyug_szkonell");
                _nyug_szkonell = StructuralObject.SetValidValue(value, true, "nyug_szkonell");
                ReportPropertyChanged("nyug_szkonell");
            }
        }
        private global::System.String _nyug_szkonell;
    
        /// <summary>
        /// There are no comments for Property nyug_szkkesk in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_szkkesk
        {
            get
            {
                return _nyug_szkkesk;
            }
            set
            {
                ReportPropertyChanging("nyug_szkkesk");
                _nyug_szkkesk = StructuralObject.SetValidValue(value, true, "nyug_szkkesk");
                ReportPropertyChanged("nyug_szkkesk");
            }
        }
        private global::System.String _nyug_szkkesk;
    
        /// <summary>
        /// There are no comments for Property nyug_cim in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyug_cim
        {
            get
            {
                return _nyug_cim;
            }
            set
            {
                ReportPropertyChanging("nyug_cim");
                _nyug_cim = StructuralObject.SetValidValue(value, true, "nyug_cim");
                ReportPropertyChanged("nyug_cim");
            }
        }
        private global::System.String _nyug_cim;

        #endregion
    
    }

    #endregion
    
    /// <summary>
    /// There are no comments for Onkente in the schema.
    /// </summary>
    #region 'Onkente' Entitás Típusa
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Onkente")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class Onkente : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Az új 'Onkente' objektum létrehozása.
        /// </summary>
        /// <param name="onkent_azon">Az 'Onkente' kezdeti értéke a onkent_azon tulajdonsága.</param>
        /// <param name="onkent_tipus">Az 'Onkente' kezdeti értéke a onkent_tipus tulajdonsága.</param>
        public static Onkente CreateOnkente(global::System.Int32 onkent_azon, global::System.Int16 onkent_tipus)
        {
            Onkente onkente = new Onkente();
            onkente.onkent_azon = onkent_azon;
            onkente.onkent_tipus = onkent_tipus;
            return onkente;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Property onkent_azon in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("onkent_azon");
                    _onkent_azon = StructuralObject.SetValidValue(value, "onkent_azon");
                    ReportPropertyChanged("onkent_azon");
                }
            }
        }
        private global::System.Int32 _onkent_azon;
    
        /// <summary>
        /// There are no comments for Property onkent_nev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String onkent_nev
        {
            get
            {
                return _onkent_nev;
            }
            set
            {
                ReportPropertyChanging("onkent_nev");
                _onkent_nev = StructuralObject.SetValidValue(value, true, "onkent_nev");
                ReportPropertyChanged("onkent_nev");
            }
        }
        private global::System.String _onkent_nev;
    
        /// <summary>
        /// There are no comments for Property onkent_tipus in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 onkent_tipus
        {
            get
            {
                return _onkent_tipus;
            }
            set
            {
                ReportPropertyChanging("onkent_tipus");
                _onkent_tipus = StructuralObject.SetValidValue(value, "onkent_tipus");
                ReportPropertyChanged("onkent_tipus");
            }
        }
        private global::System.Int16 _onkent_tipus;
    
        /// <summary>
        /// There are no comments for Property onkent_szsz in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String onkent_szsz
        {
            get
            {
                return _onkent_szsz;
            }
            set
            {
                ReportPropertyChanging("onkent_szsz");
                _onkent_szsz = StructuralObject.SetValidValue(value, true, "onkent_szsz");
                ReportPropertyChanged("onkent_szsz");
            }
        }
        private global::System.String _onkent_szsz;
    
        /// <summary>
        /// There are no comments for Property onkent_egyeb in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String onkent_egyeb
        {
            get
            {
                return _onkent_egyeb;
            }
            set
            {
                ReportPropertyChanging("onkent_egyeb");
                _onkent_egyeb = StructuralObject.SetValidValue(value, true, "onkent_egyeb");
                ReportPropertyChanged("onkent_egyeb");
            }
        }
        private global::System.String _onkent_egyeb;

        #endregion
    
    }

    #endregion
    
    /// <summary>
    /// There are no comments for ParamEllenor in the schema.
    /// </summary>
    #region 'ParamEllenor' Entitás Típusa
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="ParamEllenor")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ParamEllenor : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Az új 'ParamEllenor' objektum létrehozása.
        /// </summary>
        /// <param name="ev">Az 'ParamEllenor' kezdeti értéke a ev tulajdonsága.</param>
        /// <param name="hibatipus">Az 'ParamEllenor' kezdeti értéke a hibatipus tulajdonsága.</param>
        /// <param name="hibaazon">Az 'ParamEllenor' kezdeti értéke a hibaazon tulajdonsága.</param>
        public static ParamEllenor CreateParamEllenor(global::System.Int32 ev, global::System.Int16 hibatipus, global::System.Int32 hibaazon)
        {
            ParamEllenor paramEllenor = new ParamEllenor();
            paramEllenor.ev = ev;
            paramEllenor.hibatipus = hibatipus;
            paramEllenor.hibaazon = hibaazon;
            return paramEllenor;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Property ev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int32 _ev;
    
        /// <summary>
        /// There are no comments for Property hibatipus in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 hibatipus
        {
            get
            {
                return _hibatipus;
            }
            set
            {
                if (_hibatipus != value)
                {
                    ReportPropertyChanging("hibatipus");
                    _hibatipus = StructuralObject.SetValidValue(value, "hibatipus");
                    ReportPropertyChanged("hibatipus");
                }
            }
        }
        private global::System.Int16 _hibatipus;
    
        /// <summary>
        /// There are no comments for Property hibaazon in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 hibaazon
        {
            get
            {
                return _hibaazon;
            }
            set
            {
                if (_hibaazon != value)
                {
                    ReportPropertyChanging("hibaazon");
                    _hibaazon = StructuralObject.SetValidValue(value, "hibaazon");
                    ReportPropertyChanged("hibaazon");
                }
            }
        }
        private global::System.Int32 _hibaazon;
    
        /// <summary>
        /// There are no comments for Property alk_kar in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String alk_kar
        {
            get
            {
                return _alk_kar;
            }
            set
            {
                ReportPropertyChanging("alk_kar");
                _alk_kar = StructuralObject.SetValidValue(value, true, "alk_kar");
                ReportPropertyChanged("alk_kar");
            }
        }
        private global::System.String _alk_kar;
    
        /// <summary>
        /// There are no comments for Property jogcimkod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String jogcimkod
        {
            get
            {
                return _jogcimkod;
            }
            set
            {
                ReportPropertyChanging("jogcimkod");
                _jogcimkod = StructuralObject.SetValidValue(value, true, "jogcimkod");
                ReportPropertyChanged("jogcimkod");
            }
        }
        private global::System.String _jogcimkod;
    
        /// <summary>
        /// There are no comments for Property csop_kod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String csop_kod
        {
            get
            {
                return _csop_kod;
            }
            set
            {
                ReportPropertyChanging("csop_kod");
                _csop_kod = StructuralObject.SetValidValue(value, true, "csop_kod");
                ReportPropertyChanged("csop_kod");
            }
        }
        private global::System.String _csop_kod;
    
        /// <summary>
        /// There are no comments for Property nyomtip_azon in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyomtip_azon
        {
            get
            {
                return _nyomtip_azon;
            }
            set
            {
                ReportPropertyChanging("nyomtip_azon");
                _nyomtip_azon = StructuralObject.SetValidValue(value, true, "nyomtip_azon");
                ReportPropertyChanged("nyomtip_azon");
            }
        }
        private global::System.String _nyomtip_azon;
    
        /// <summary>
        /// There are no comments for Property nyomtip_kod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyomtip_kod
        {
            get
            {
                return _nyomtip_kod;
            }
            set
            {
                ReportPropertyChanging("nyomtip_kod");
                _nyomtip_kod = StructuralObject.SetValidValue(value, true, "nyomtip_kod");
                ReportPropertyChanged("nyomtip_kod");
            }
        }
        private global::System.String _nyomtip_kod;
    
        /// <summary>
        /// There are no comments for Property fp_tip in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> fp_tip
        {
            get
            {
                return _fp_tip;
            }
            set
            {
                ReportPropertyChanging("fp_tip");
                _fp_tip = StructuralObject.SetValidValue(value, "fp_tip");
                ReportPropertyChanged("fp_tip");
            }
        }
        private Nullable<global::System.Int32> _fp_tip;
    
        /// <summary>
        /// There are no comments for Property fp_kod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> fp_kod
        {
            get
            {
                return _fp_kod;
            }
            set
            {
                ReportPropertyChanging("fp_kod");
                _fp_kod = StructuralObject.SetValidValue(value, "fp_kod");
                ReportPropertyChanged("fp_kod");
            }
        }
        private Nullable<global::System.Int32> _fp_kod;
    
        /// <summary>
        /// There are no comments for Property hibauz in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String hibauz
        {
            get
            {
                return _hibauz;
            }
            set
            {
                ReportPropertyChanging("hibauz");
                _hibauz = StructuralObject.SetValidValue(value, true, "hibauz");
                ReportPropertyChanged("hibauz");
            }
        }
        private global::System.String _hibauz;
    
        /// <summary>
        /// There are no comments for Property nemkellfigyelni in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> nemkellfigyelni
        {
            get
            {
                return _nemkellfigyelni;
            }
            set
            {
                ReportPropertyChanging("nemkellfigyelni");
                _nemkellfigyelni = StructuralObject.SetValidValue(value, "nemkellfigyelni");
                ReportPropertyChanged("nemkellfigyelni");
            }
        }
        private Nullable<global::System.Int16> _nemkellfigyelni;

        #endregion
    
    }

    #endregion
    
    /// <summary>
    /// There are no comments for Parameter in the schema.
    /// </summary>
    #region 'Parameter' Entitás Típusa
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Parameter")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class Parameter : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Az új 'Parameter' objektum létrehozása.
        /// </summary>
        /// <param name="ev">Az 'Parameter' kezdeti értéke a ev tulajdonsága.</param>
        /// <param name="alk_kar">Az 'Parameter' kezdeti értéke a alk_kar tulajdonsága.</param>
        /// <param name="jogcimkod">Az 'Parameter' kezdeti értéke a jogcimkod tulajdonsága.</param>
        public static Parameter CreateParameter(global::System.Int16 ev, global::System.String alk_kar, global::System.String jogcimkod)
        {
            Parameter parameter = new Parameter();
            parameter.ev = ev;
            parameter.alk_kar = alk_kar;
            parameter.jogcimkod = jogcimkod;
            return parameter;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Property ev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int16 _ev;
    
        /// <summary>
        /// There are no comments for Property alk_kar in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String alk_kar
        {
            get
            {
                return _alk_kar;
            }
            set
            {
                if (_alk_kar != value)
                {
                    ReportPropertyChanging("alk_kar");
                    _alk_kar = StructuralObject.SetValidValue(value, false, "alk_kar");
                    ReportPropertyChanged("alk_kar");
                }
            }
        }
        private global::System.String _alk_kar;
    
        /// <summary>
        /// There are no comments for Property jogcimkod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String jogcimkod
        {
            get
            {
                return _jogcimkod;
            }
            set
            {
                if (_jogcimkod != value)
                {
                    ReportPropertyChanging("jogcimkod");
                    _jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                }
            }
        }
        private global::System.String _jogcimkod;
    
        /// <summary>
        /// There are no comments for Property par_keplet in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String par_keplet
        {
            get
            {
                return _par_keplet;
            }
            set
            {
                ReportPropertyChanging("par_keplet");
                _par_keplet = StructuralObject.SetValidValue(value, true, "par_keplet");
                ReportPropertyChanged("par_keplet");
            }
        }
        private global::System.String _par_keplet;
    
        /// <summary>
        /// There are no comments for Property par_hmin in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> par_hmin
        {
            get
            {
                return _par_hmin;
            }
            set
            {
                ReportPropertyChanging("par_hmin");
                _par_hmin = StructuralObject.SetValidValue(value, "par_hmin");
                ReportPropertyChanged("par_hmin");
            }
        }
        private Nullable<global::System.Int16> _par_hmin;
    
        /// <summary>
        /// There are no comments for Property par_hminosszeg in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> par_hminosszeg
        {
            get
            {
                return _par_hminosszeg;
            }
            set
            {
                ReportPropertyChanging("par_hminosszeg");
                _par_hminosszeg = StructuralObject.SetValidValue(value, "par_hminosszeg");
                ReportPropertyChanged("par_hminosszeg");
            }
        }
        private Nullable<global::System.Decimal> _par_hminosszeg;
    
        /// <summary>
        /// There are no comments for Property par_hmax in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> par_hmax
        {
            get
            {
                return _par_hmax;
            }
            set
            {
                ReportPropertyChanging("par_hmax");
                _par_hmax = StructuralObject.SetValidValue(value, "par_hmax");
                ReportPropertyChanged("par_hmax");
            }
        }
        private Nullable<global::System.Int16> _par_hmax;
    
        /// <summary>
        /// There are no comments for Property par_hmaxosszeg in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> par_hmaxosszeg
        {
            get
            {
                return _par_hmaxosszeg;
            }
            set
            {
                ReportPropertyChanging("par_hmaxosszeg");
                _par_hmaxosszeg = StructuralObject.SetValidValue(value, "par_hmaxosszeg");
                ReportPropertyChanged("par_hmaxosszeg");
            }
        }
        private Nullable<global::System.Decimal> _par_hmaxosszeg;
    
        /// <summary>
        /// There are no comments for Property par_emax in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> par_emax
        {
            get
            {
                return _par_emax;
            }
            set
            {
                ReportPropertyChanging("par_emax");
                _par_emax = StructuralObject.SetValidValue(value, "par_emax");
                ReportPropertyChanged("par_emax");
            }
        }
        private Nullable<global::System.Int16> _par_emax;
    
        /// <summary>
        /// There are no comments for Property par_emaxosszeg in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> par_emaxosszeg
        {
            get
            {
                return _par_emaxosszeg;
            }
            set
            {
                ReportPropertyChanging("par_emaxosszeg");
                _par_emaxosszeg = StructuralObject.SetValidValue(value, "par_emaxosszeg");
                ReportPropertyChanged("par_emaxosszeg");
            }
        }
        private Nullable<global::System.Decimal> _par_emaxosszeg;

        #endregion
    
    }

    #endregion
}
