using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Windows;
using System.Windows.Controls;


namespace berdotnet
    {
    //nyilatk25

    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "BerCegModel", Name = "Nyilatk25")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class Nyilatk25 : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new Nyilatk25 object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="nyilatk_azon">Initial value of the nyilatk_azon property.</param>
        /// <param name="nyilatk_tol">Initial value of the nyilatk_tol property.</param>
        public static Nyilatk25 CreateNyilatk25(global::System.Int32 dolg_kod, global::System.Int32 nyilatk_azon, global::System.DateTime nyilatk_tol)
        {
            // The factory sets only the key columns and the one required date. The nullable
            // columns stay null until assigned.
            Nyilatk25 nyilatk25 = new Nyilatk25();
            nyilatk25.dolg_kod = dolg_kod;
            nyilatk25.nyilatk_azon = nyilatk_azon;
            nyilatk25.nyilatk_tol = nyilatk_tol;
            return nyilatk25;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// dolg_kod and nyilatk_azon together form the entity key, so a declaration row is
        /// identified by the pair, not by either value alone.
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
                // Key setters skip the change notification when the value is unchanged.
                // Re-assigning the same key value to a tracked object therefore does not report a
                // change to its key.
                if (_dolg_kod != value)
                {
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }
        private global::System.Int32 _dolg_kod;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 nyilatk_azon
        {
            get
            {
                return _nyilatk_azon;
            }
            set
            {
                if (_nyilatk_azon != value)
                {
                    ReportPropertyChanging("nyilatk_azon");
                    _nyilatk_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyilatk_azon");
                    ReportPropertyChanged("nyilatk_azon");
                }
            }
        }
        private global::System.Int32 _nyilatk_azon;
    
        /// <summary>
        /// nyilatk_tol is required but is not part of the key, so two rows with the same key pair
        /// cannot differ only by start date.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime nyilatk_tol
        {
            get
            {
                return _nyilatk_tol;
            }
            // Non-key setters report a change on every assignment, even when the new value equals
            // the old one.
            set
            {
                ReportPropertyChanging("nyilatk_tol");
                _nyilatk_tol = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyilatk_tol");
                ReportPropertyChanged("nyilatk_tol");
            }
        }
        private global::System.DateTime _nyilatk_tol;

        /// <summary>
        /// nyilatk_ig is nullable, so a declaration may be stored without an end date.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> nyilatk_ig
        {
            get
            {
                return _nyilatk_ig;
            }
            set
            {
                ReportPropertyChanging("nyilatk_ig");
                _nyilatk_ig = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyilatk_ig");
                ReportPropertyChanged("nyilatk_ig");
            }
        }
        private Nullable<global::System.DateTime> _nyilatk_ig;
    
        /// <summary>
        /// nyilatk_torolt is a nullable date column. A row with a value here is still an ordinary
        /// row to the mapping layer, so any filtering on it must be done by the queries.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> nyilatk_torolt
        {
            get
            {
                return _nyilatk_torolt;
            }
            set
            {
                ReportPropertyChanging("nyilatk_torolt");
                _nyilatk_torolt = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyilatk_torolt");
                ReportPropertyChanged("nyilatk_torolt");
            }
        }
        private Nullable<global::System.DateTime> _nyilatk_torolt;
    
        /// <summary>
        /// nyilatk_ertek is nullable. Null and zero are different stored values, so callers should
        /// not treat them as the same.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> nyilatk_ertek
        {
            get
            {
                return _nyilatk_ertek;
            }
            set
            {
                ReportPropertyChanging("nyilatk_ertek");
                _nyilatk_ertek = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyilatk_ertek");
                ReportPropertyChanged("nyilatk_ertek");
            }
        }
        private Nullable<global::System.Decimal> _nyilatk_ertek;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String nyilatk_megj
        {
            get
            {
                return _nyilatk_megj;
            }
            set
            {
                ReportPropertyChanging("nyilatk_megj");
                // The true argument allows null for this optional text column.
                _nyilatk_megj = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "nyilatk_megj");
                ReportPropertyChanged("nyilatk_megj");
            }
        }
        private global::System.String _nyilatk_megj;
        #endregion
    }
	

    //nyptag

    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "BerCegModel", Name = "Nyptag")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class Nyptag : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
		{
        #region Factory Method
        /// <summary>
        /// Create a new Nyptag object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="nyug_hivkod">Initial value of the nyug_hivkod property.</param>
        /// <param name="nyptag_azon">Initial value of the nyptag_azon property.</param>
        /// <param name="ptag_tol">Initial value of the ptag_tol property.</param>
        public static Nyptag CreateNyptag(global::System.Int32 dolg_kod, global::System.Int32 nyug_hivkod, global::System.Int32 nyptag_azon, global::System.DateTime ptag_tol)
        {
            // The factory fills the three key columns and the required start date. ptag_ig,
            // ptag_azon and ptag_kieg stay null.
            Nyptag nyptag = new Nyptag();
            nyptag.dolg_kod = dolg_kod;
            nyptag.nyug_hivkod = nyug_hivkod;
            nyptag.nyptag_azon = nyptag_azon;
            nyptag.ptag_tol = ptag_tol;
            return nyptag;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// The key is the triple dolg_kod, nyug_hivkod and nyptag_azon. A row is found only when
        /// all three match.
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
                if (_dolg_kod != value)
                {
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }
        private global::System.Int32 _dolg_kod;
    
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
                    _nyug_hivkod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyug_hivkod");
                    ReportPropertyChanged("nyug_hivkod");
                }
            }
        }
        private global::System.Int32 _nyug_hivkod;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 nyptag_azon
        {
            get
            {
                return _nyptag_azon;
            }
            set
            {
                if (_nyptag_azon != value)
                {
                    ReportPropertyChanging("nyptag_azon");
                    _nyptag_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "nyptag_azon");
                    ReportPropertyChanged("nyptag_azon");
                }
            }
        }
        private global::System.Int32 _nyptag_azon;
    
        /// <summary>
        /// ptag_tol is required but not part of the key. Changing it does not move the row to
        /// another identity.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime ptag_tol
        {
            get
            {
                return _ptag_tol;
            }
            set
            {
                ReportPropertyChanging("ptag_tol");
                _ptag_tol = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ptag_tol");
                ReportPropertyChanged("ptag_tol");
            }
        }
        private global::System.DateTime _ptag_tol;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> ptag_ig
        {
            get
            {
                return _ptag_ig;
            }
            set
            {
                ReportPropertyChanging("ptag_ig");
                _ptag_ig = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ptag_ig");
                ReportPropertyChanged("ptag_ig");
            }
        }
        private Nullable<global::System.DateTime> _ptag_ig;
    
        /// <summary>
        /// ptag_azon is an optional text column and is separate from the integer key member
        /// nyptag_azon.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ptag_azon
        {
            get
            {
                return _ptag_azon;
            }
            set
            {
                ReportPropertyChanging("ptag_azon");
                // Passing true lets this setter accept null.
                _ptag_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ptag_azon");
                ReportPropertyChanged("ptag_azon");
            }
        }
        private global::System.String _ptag_azon;
    
        /// <summary>
        /// ptag_kieg is a nullable decimal. An unset value stays null rather than becoming zero.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> ptag_kieg
        {
            get
            {
                return _ptag_kieg;
            }
            set
            {
                ReportPropertyChanging("ptag_kieg");
                _ptag_kieg = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ptag_kieg");
                ReportPropertyChanged("ptag_kieg");
            }
        }
        private Nullable<global::System.Decimal> _ptag_kieg;

        #endregion
    }
	
	//SulyosFogy


	    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "BerCegModel", Name = "SulyosFogy")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SulyosFogy : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
		{
        #region Factory Method
        /// <summary>
        /// Create a new SulyosFogy object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="sfogy_tol">Initial value of the sfogy_tol property.</param>
        /// <param name="sfogy_jar">Initial value of the sfogy_jar property.</param>
        /// <param name="rehab_jar">Initial value of the rehab_jar property.</param>
        /// <param name="potszab_jar">Initial value of the potszab_jar property.</param>
        public static SulyosFogy CreateSulyosFogy(global::System.Int32 dolg_kod, global::System.DateTime sfogy_tol, global::System.Int16 sfogy_jar, global::System.Int16 rehab_jar, global::System.Int16 potszab_jar)
        {
            // All three day counts are required shorts, so the factory takes them explicitly.
            // There is no null default for them.
            SulyosFogy sulyosFogy = new SulyosFogy();
            sulyosFogy.dolg_kod = dolg_kod;
            sulyosFogy.sfogy_tol = sfogy_tol;
            sulyosFogy.sfogy_jar = sfogy_jar;
            sulyosFogy.rehab_jar = rehab_jar;
            sulyosFogy.potszab_jar = potszab_jar;
            return sulyosFogy;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// The key is dolg_kod plus sfogy_tol, so one employee can hold several periods as long as
        /// their start dates differ.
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
                if (_dolg_kod != value)
                {
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }
        private global::System.Int32 _dolg_kod;
    
        /// <summary>
        /// sfogy_tol is a key member. Changing it on a tracked object changes the row's identity,
        /// not just a field.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime sfogy_tol
        {
            get
            {
                return _sfogy_tol;
            }
            set
            {
                // The equality check means assigning the same start date again raises no change
                // events.
                if (_sfogy_tol != value)
                {
                    ReportPropertyChanging("sfogy_tol");
                    _sfogy_tol = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "sfogy_tol");
                    ReportPropertyChanged("sfogy_tol");
                }
            }
        }
        private global::System.DateTime _sfogy_tol;
    
        /// <summary>
        /// sfogy_ig may be null, so a period can be stored without an end date.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> sfogy_ig
        {
            get
            {
                return _sfogy_ig;
            }
            set
            {
                ReportPropertyChanging("sfogy_ig");
                _sfogy_ig = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "sfogy_ig");
                ReportPropertyChanged("sfogy_ig");
            }
        }
        private Nullable<global::System.DateTime> _sfogy_ig;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sfogy_oka
        {
            get
            {
                return _sfogy_oka;
            }
            set
            {
                ReportPropertyChanging("sfogy_oka");
                _sfogy_oka = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "sfogy_oka");
                ReportPropertyChanged("sfogy_oka");
            }
        }
        private global::System.String _sfogy_oka;
    
        /// <summary>
        /// sfogy_idosz is an optional Int16, limited to -32768..32767.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> sfogy_idosz
        {
            get
            {
                return _sfogy_idosz;
            }
            set
            {
                ReportPropertyChanging("sfogy_idosz");
                _sfogy_idosz = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "sfogy_idosz");
                ReportPropertyChanged("sfogy_idosz");
            }
        }
        private Nullable<global::System.Int16> _sfogy_idosz;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sfogy_igaz
        {
            get
            {
                return _sfogy_igaz;
            }
            set
            {
                ReportPropertyChanging("sfogy_igaz");
                _sfogy_igaz = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "sfogy_igaz");
                ReportPropertyChanged("sfogy_igaz");
            }
        }
        private global::System.String _sfogy_igaz;
    
        /// <summary>
        /// sfogy_jar, rehab_jar and potszab_jar are non-nullable Int16 columns. A row always
        /// carries a number for each, with 0 as the lowest meaningful count rather than null.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 sfogy_jar
        {
            get
            {
                return _sfogy_jar;
            }
            // This setter raises change events on every assignment, even when the value is
            // unchanged.
            set
            {
                ReportPropertyChanging("sfogy_jar");
                _sfogy_jar = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "sfogy_jar");
                ReportPropertyChanged("sfogy_jar");
            }
        }
        private global::System.Int16 _sfogy_jar;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 rehab_jar
        {
            get
            {
                return _rehab_jar;
            }
            set
            {
                ReportPropertyChanging("rehab_jar");
                _rehab_jar = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "rehab_jar");
                ReportPropertyChanged("rehab_jar");
            }
        }
        private global::System.Int16 _rehab_jar;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 potszab_jar
        {
            get
            {
                return _potszab_jar;
            }
            set
            {
                ReportPropertyChanging("potszab_jar");
                _potszab_jar = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "potszab_jar");
                ReportPropertyChanged("potszab_jar");
            }
        }
        private global::System.Int16 _potszab_jar;
        #endregion
    }
		//Szab

		    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "BerCegModel", Name = "Szab")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class Szab : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
		{
        #region Factory Method
        /// <summary>
        /// Create a new Szab object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="szabtip_azon">Initial value of the szabtip_azon property.</param>
        public static Szab CreateSzab(global::System.Int16 ev, global::System.Int32 dolg_alk_id, global::System.String szabtip_azon)
        {
            // The key members are ev, dolg_alk_id and szabtip_azon. szab_nap stays null until it
            // is set.
            Szab szab = new Szab();
            szab.ev = ev;
            szab.dolg_alk_id = dolg_alk_id;
            szab.szabtip_azon = szabtip_azon;
            return szab;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// One entitlement row exists per year, employment and leave type. A second row with the
        /// same triple collides on the key.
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
                // ev is an Int16 key. A value such as 2024 fits well inside the 32767 maximum.
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    _ev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int16 _ev;
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dolg_alk_id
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
        private global::System.Int32 _dolg_alk_id;
    
        /// <summary>
        /// szabtip_azon is a string key column and cannot be null.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String szabtip_azon
        {
            get
            {
                return _szabtip_azon;
            }
            set
            {
                if (_szabtip_azon != value)
                {
                    ReportPropertyChanging("szabtip_azon");
                    // The false argument makes null invalid here. Assigning null is rejected by
                    // SetValidValue instead of being stored.
                    _szabtip_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "szabtip_azon");
                    ReportPropertyChanged("szabtip_azon");
                }
            }
        }
        private global::System.String _szabtip_azon;
    
        /// <summary>
        /// szab_nap is nullable. A row can record the leave type for a year before a day count is
        /// known.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int16> szab_nap
        {
            get
            {
                return _szab_nap;
            }
            set
            {
                ReportPropertyChanging("szab_nap");
                _szab_nap = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "szab_nap");
                ReportPropertyChanged("szab_nap");
            }
        }
        private Nullable<global::System.Int16> _szab_nap;
        #endregion
    }

    //szamsor
	
    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "BerCegModel", Name = "Szamsor")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class Szamsor : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
		{
        #region Factory Method
        /// <summary>
        /// Create a new Szamsor object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="fej_datum">Initial value of the fej_datum property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        public static Szamsor CreateSzamsor(global::System.Int32 dolg_alk_id, global::System.DateTime fej_datum, global::System.String jogcimkod)
        {
            // The factory sets the full three-part key. ertek is left null.
            Szamsor szamsor = new Szamsor();
            szamsor.dolg_alk_id = dolg_alk_id;
            szamsor.fej_datum = fej_datum;
            szamsor.jogcimkod = jogcimkod;
            return szamsor;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Amounts are keyed by employment, header date and pay-item code together. Each
        /// combination holds at most one value.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dolg_alk_id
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
        private global::System.Int32 _dolg_alk_id;
    
        /// <summary>
        /// fej_datum is part of the key, so storing the same pay item under a different date
        /// creates a separate row.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime fej_datum
        {
            get
            {
                return _fej_datum;
            }
            set
            {
                if (_fej_datum != value)
                {
                    ReportPropertyChanging("fej_datum");
                    _fej_datum = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "fej_datum");
                    ReportPropertyChanged("fej_datum");
                }
            }
        }
        private global::System.DateTime _fej_datum;
    
        /// <summary>
        /// jogcimkod is a non-nullable string key. Key comparison uses the string value, so codes
        /// that differ only in case or padding are different values to this object.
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
                    // With false as the nullability flag, assigning null is rejected.
                    _jogcimkod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                }
            }
        }
        private global::System.String _jogcimkod;
    
        /// <summary>
        /// ertek is the only non-key column, and it is nullable. A row can exist with no amount,
        /// which is not the same as an amount of zero.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> ertek
        {
            get
            {
                return _ertek;
            }
            set
            {
                ReportPropertyChanging("ertek");
                _ertek = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ertek");
                ReportPropertyChanged("ertek");
            }
        }
        private Nullable<global::System.Decimal> _ertek;

        #endregion
    }
}
