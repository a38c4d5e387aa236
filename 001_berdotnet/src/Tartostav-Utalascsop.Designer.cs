namespace berdotnet
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;

    /// <summary>
    /// Entity with a composite key of dolg_alk_id and ttav_id. Every setter reports before and
    /// after the assignment, so the object context sees each write and can save it.
    /// </summary>
    [Serializable(), DataContract(IsReference = true), EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Tartostav")]
    public class Tartostav : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Tartostav object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="ttav_id">Initial value of the ttav_id property.</param>
        /// <param name="ttav_naptol">Initial value of the ttav_naptol property.</param>
        /// <param name="ttav_korona">Initial value of the ttav_korona property.</param>
        public static Tartostav CreateTartostav(global::System.Int32 dolg_alk_id, global::System.Int32 ttav_id, global::System.DateTime ttav_naptol, global::System.Int16 ttav_korona)
        {
            // The factory sets only the non-nullable members. ttav_napig, ido_kodtb, ttav_megj and
            // ttav_torolt stay null until they are set.
            Tartostav tartostav = new Tartostav();
            tartostav.dolg_alk_id = dolg_alk_id;
            tartostav.ttav_id = ttav_id;
            tartostav.ttav_naptol = ttav_naptol;
            tartostav.ttav_korona = ttav_korona;
            return tartostav;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                // Key setters skip the report when the value is unchanged, so an identical key
                // write never goes through the key-change path. On a tracked entity, a key change
                // that does get reported is rejected by the object context.
                if (_dolg_alk_id != value)
                {
                    // ReportPropertyChanging must run before the field is overwritten, so the old
                    // value is still there when the tracker records it. Reversing these two steps
                    // would lose the original value.
                    ReportPropertyChanging("dolg_alk_id");
                    // SetValidValue for a non-nullable value type returns the value as is. The
                    // call is kept so every setter follows the same pattern.
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        private global::System.Int32 _ttav_id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 ttav_id
        {
            get
            {
                return _ttav_id;
            }
            set
            {
                if (_ttav_id != value)
                {
                    ReportPropertyChanging("ttav_id");
                    _ttav_id = StructuralObject.SetValidValue(value, "ttav_id");
                    ReportPropertyChanged("ttav_id");
                }
            }
        }
        private global::System.DateTime _ttav_naptol;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime ttav_naptol
        {
            get
            {
                return _ttav_naptol;
            }
            set
            {
                // Non-key setters have no equality guard. Assigning the same value still raises
                // both notifications, and the property can be marked modified.
                ReportPropertyChanging("ttav_naptol");
                // SetValidValue on the non-nullable DateTime does not check ranges. A date the
                // database column cannot hold fails only when the change is saved.
                _ttav_naptol = StructuralObject.SetValidValue(value, "ttav_naptol");
                ReportPropertyChanged("ttav_naptol");
            }
        }
        private Nullable<global::System.DateTime> _ttav_napig;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> ttav_napig
        {
            get
            {
                return _ttav_napig;
            }
            set
            {
                ReportPropertyChanging("ttav_napig");
                // A null value is accepted here, because the property is declared nullable.
                _ttav_napig = StructuralObject.SetValidValue(value, "ttav_napig");
                ReportPropertyChanged("ttav_napig");
            }
        }
        private global::System.String _ido_kodtb;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String ido_kodtb
        {
            get
            {
                return _ido_kodtb;
            }
            set
            {
                ReportPropertyChanging("ido_kodtb");
                // The true argument allows null. An empty string is stored as given, and no length
                // is checked on this side.
                _ido_kodtb = StructuralObject.SetValidValue(value, true, "ido_kodtb");
                ReportPropertyChanged("ido_kodtb");
            }
        }
        private global::System.String _ttav_megj;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String ttav_megj
        {
            get
            {
                return _ttav_megj;
            }
            set
            {
                ReportPropertyChanging("ttav_megj");
                // Like ido_kodtb, this accepts null, and no length check happens before the save.
                _ttav_megj = StructuralObject.SetValidValue(value, true, "ttav_megj");
                ReportPropertyChanged("ttav_megj");
            }
        }
        private Nullable<global::System.Int16> _ttav_torolt;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> ttav_torolt
        {
            get
            {
                return _ttav_torolt;
            }
            set
            {
                ReportPropertyChanging("ttav_torolt");
                // A nullable Int16, so null is a value distinct from zero and is stored as null.
                _ttav_torolt = StructuralObject.SetValidValue(value, "ttav_torolt");
                ReportPropertyChanged("ttav_torolt");
            }
        }
        private global::System.Int16 _ttav_korona;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int16 ttav_korona
        {
            get
            {
                return _ttav_korona;
            }
            set
            {
                // This value is required and is set through the factory. A new object created
                // without the factory holds 0 here until it is assigned.
                ReportPropertyChanging("ttav_korona");
                _ttav_korona = StructuralObject.SetValidValue(value, "ttav_korona");
                ReportPropertyChanged("ttav_korona");
            }
        }
    
        #endregion

    }
    
    /// <summary>
    /// Távollétek jogcímkódjai időpontjuk szerinti figyelembevétellel.
    /// </summary>

    [Serializable(), DataContract(IsReference = true), EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="TavolletiJogcim")]
    public class TavolletiJogcim : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new TavolletiJogcim object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        public static TavolletiJogcim CreateTavolletiJogcim(global::System.Int16 ev, global::System.String jogcimkod)
        {
            // Only the two key members are set. figyelem keeps its field initializer value of 1
            // unless it is changed.
            TavolletiJogcim tavolletiJogcim = new TavolletiJogcim();
            tavolletiJogcim.ev = ev;
            tavolletiJogcim.jogcimkod = jogcimkod;
            return tavolletiJogcim;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int16 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                // Changes to this key member are reported only when the value actually differs, as
                // with the other key setters.
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private global::System.Int16 _ev;
        private global::System.String _jogcimkod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.String jogcimkod
        {
            get
            {
                return _jogcimkod;
            }
            set
            {
                // String key comparison uses ordinal equality, so a change of letter case counts
                // as a change and is reported.
                if (_jogcimkod != value)
                {
                    ReportPropertyChanging("jogcimkod");
                    // The false argument makes null invalid. Assigning null throws a constraint
                    // exception, and the field is not changed.
                    _jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                }
            }
        }
        /// <summary>
        /// The field starts at 1, so a new object that never sets figyelem is saved with 1, not 0.
        /// </summary>
        private global::System.Int16 _figyelem = 1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int16 figyelem
        {
            get
            {
                return _figyelem;
            }
            set
            {
                // No equality guard here, so re-assigning 1 still raises the change notifications.
                ReportPropertyChanging("figyelem");
                _figyelem = StructuralObject.SetValidValue(value, "figyelem");
                ReportPropertyChanged("figyelem");
            }
        }
    
        #endregion

    }

    [Serializable(), DataContract(IsReference = true), EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Telephely")]
    public class Telephely : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Telephely object.
        /// </summary>
        /// <param name="telephely_id">Initial value of the telephely_id property.</param>
        /// <param name="telephely_nev">Initial value of the telephely_nev property.</param>
        public static Telephely CreateTelephely(global::System.Int32 telephely_id, global::System.String telephely_nev)
        {
            // Only the key and the required name are set. The address, the other text and ksh_kod
            // start as null.
            Telephely telephely = new Telephely();
            telephely.telephely_id = telephely_id;
            telephely.telephely_nev = telephely_nev;
            return telephely;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 telephely_id
        {
            get
            {
                return _telephely_id;
            }
            set
            {
                // Key setter with an equality guard. Reported changes to a key on a tracked entity
                // are rejected by the object context.
                if (_telephely_id != value)
                {
                    ReportPropertyChanging("telephely_id");
                    _telephely_id = StructuralObject.SetValidValue(value, "telephely_id");
                    ReportPropertyChanged("telephely_id");
                }
            }
        }
        private global::System.Int32 _telephely_id;
        private global::System.String _telephely_nev;
    
        /// <summary>
        /// A telephely most csak szöveg
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String telephely_nev
        {
            get
            {
                return _telephely_nev;
            }
            set
            {
                ReportPropertyChanging("telephely_nev");
                // The false argument makes null invalid here. Assigning null throws a constraint
                // exception before the change is recorded, even though the changing notification
                // has already gone out.
                _telephely_nev = StructuralObject.SetValidValue(value, false, "telephely_nev");
                ReportPropertyChanged("telephely_nev");
            }
        }
        private global::System.String _telephely_cim;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String telephely_cim
        {
            get
            {
                return _telephely_cim;
            }
            set
            {
                ReportPropertyChanging("telephely_cim");
                // Null is allowed, and it is saved as null.
                _telephely_cim = StructuralObject.SetValidValue(value, true, "telephely_cim");
                ReportPropertyChanged("telephely_cim");
            }
        }
        private global::System.String _telephely_egyeb;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String telephely_egyeb
        {
            get
            {
                return _telephely_egyeb;
            }
            set
            {
                ReportPropertyChanging("telephely_egyeb");
                _telephely_egyeb = StructuralObject.SetValidValue(value, true, "telephely_egyeb");
                ReportPropertyChanged("telephely_egyeb");
            }
        }
        private global::System.String _ksh_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String ksh_kod
        {
            get
            {
                return _ksh_kod;
            }
            set
            {
                ReportPropertyChanging("ksh_kod");
                // Null is allowed, and no format is checked.
                _ksh_kod = StructuralObject.SetValidValue(value, true, "ksh_kod");
                ReportPropertyChanged("ksh_kod");
            }
        }
    
        #endregion

    }

    /// <summary>
    /// Entity keyed on four members: dolg_alk_id, ujeu_azon, eu_datum and ujeurora_azon. Two rows
    /// may share a date only if another key member differs.
    /// </summary>
    [Serializable(), DataContract(IsReference = true), EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="UJEUOra")]
    public class UJEUOra : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new UJEUOra object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="ujeu_azon">Initial value of the ujeu_azon property.</param>
        /// <param name="eu_datum">Initial value of the eu_datum property.</param>
        /// <param name="ujeurora_azon">Initial value of the ujeurora_azon property.</param>
        public static UJEUOra CreateUJEUOra(global::System.Int32 dolg_alk_id, global::System.Int32 ujeu_azon, global::System.DateTime eu_datum, global::System.Int32 ujeurora_azon)
        {
            // All four key members must be given. The time parts, ledolgora, fej_datum and
            // megjegyzes stay null until they are set.
            UJEUOra uJEUOra = new UJEUOra();
            uJEUOra.dolg_alk_id = dolg_alk_id;
            uJEUOra.ujeu_azon = ujeu_azon;
            uJEUOra.eu_datum = eu_datum;
            uJEUOra.ujeurora_azon = ujeurora_azon;
            return uJEUOra;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                if (_dolg_alk_id != value)
                {
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        private global::System.Int32 _ujeu_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 ujeu_azon
        {
            get
            {
                return _ujeu_azon;
            }
            set
            {
                if (_ujeu_azon != value)
                {
                    ReportPropertyChanging("ujeu_azon");
                    _ujeu_azon = StructuralObject.SetValidValue(value, "ujeu_azon");
                    ReportPropertyChanged("ujeu_azon");
                }
            }
        }
        private global::System.DateTime _eu_datum;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime eu_datum
        {
            get
            {
                return _eu_datum;
            }
            set
            {
                // DateTime equality compares ticks only, so two values for the same instant that
                // differ in Kind count as equal, and no change is reported.
                if (_eu_datum != value)
                {
                    ReportPropertyChanging("eu_datum");
                    // eu_datum is part of the key. Any time-of-day part takes part in the key
                    // comparison, so the same day with a different time is a different key.
                    _eu_datum = StructuralObject.SetValidValue(value, "eu_datum");
                    ReportPropertyChanged("eu_datum");
                }
            }
        }
        private global::System.Int32 _ujeurora_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 ujeurora_azon
        {
            get
            {
                return _ujeurora_azon;
            }
            set
            {
                if (_ujeurora_azon != value)
                {
                    ReportPropertyChanging("ujeurora_azon");
                    _ujeurora_azon = StructuralObject.SetValidValue(value, "ujeurora_azon");
                    ReportPropertyChanged("ujeurora_azon");
                }
            }
        }
        private Nullable<global::System.DateTime> _fej_datum;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> fej_datum
        {
            get
            {
                return _fej_datum;
            }
            set
            {
                ReportPropertyChanging("fej_datum");
                _fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                ReportPropertyChanged("fej_datum");
            }
        }
        private Nullable<global::System.Int16> _oratol;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> oratol
        {
            get
            {
                return _oratol;
            }
            set
            {
                // The four Int16 time parts are all nullable and independent. Nothing here
                // enforces a range or an ordering between the start and end values.
                ReportPropertyChanging("oratol");
                _oratol = StructuralObject.SetValidValue(value, "oratol");
                ReportPropertyChanged("oratol");
            }
        }
        private Nullable<global::System.Int16> _perctol;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> perctol
        {
            get
            {
                return _perctol;
            }
            set
            {
                ReportPropertyChanging("perctol");
                _perctol = StructuralObject.SetValidValue(value, "perctol");
                ReportPropertyChanged("perctol");
            }
        }
        private Nullable<global::System.Int16> _oraig;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> oraig
        {
            get
            {
                return _oraig;
            }
            set
            {
                ReportPropertyChanging("oraig");
                _oraig = StructuralObject.SetValidValue(value, "oraig");
                ReportPropertyChanged("oraig");
            }
        }
        private Nullable<global::System.Int16> _percig;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> percig
        {
            get
            {
                return _percig;
            }
            set
            {
                ReportPropertyChanging("percig");
                _percig = StructuralObject.SetValidValue(value, "percig");
                ReportPropertyChanged("percig");
            }
        }
        private Nullable<global::System.Decimal> _ledolgora;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Decimal> ledolgora
        {
            get
            {
                return _ledolgora;
            }
            set
            {
                // Stored as given. This class never derives it from the time parts, so the two are
                // not kept consistent automatically.
                ReportPropertyChanging("ledolgora");
                _ledolgora = StructuralObject.SetValidValue(value, "ledolgora");
                ReportPropertyChanged("ledolgora");
            }
        }
        private global::System.String _megjegyzes;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String megjegyzes
        {
            get
            {
                return _megjegyzes;
            }
            set
            {
                ReportPropertyChanging("megjegyzes");
                _megjegyzes = StructuralObject.SetValidValue(value, true, "megjegyzes");
                ReportPropertyChanged("megjegyzes");
            }
        }
    
        #endregion

    }

    /// <summary>
    /// Keyed on ujeu_azon and eu_tol. Each pair identifies one row, so a second rate for the same
    /// ujeu_azon needs a different eu_tol.
    /// </summary>
    [Serializable(), DataContract(IsReference = true), EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="UJEUOraber")]
    public class UJEUOraber : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new UJEUOraber object.
        /// </summary>
        /// <param name="ujeu_azon">Initial value of the ujeu_azon property.</param>
        /// <param name="eu_tol">Initial value of the eu_tol property.</param>
        public static UJEUOraber CreateUJEUOraber(global::System.Int32 ujeu_azon, global::System.DateTime eu_tol)
        {
            // Only the key is set. eu_oraber and devrovnev start as null.
            UJEUOraber uJEUOraber = new UJEUOraber();
            uJEUOraber.ujeu_azon = ujeu_azon;
            uJEUOraber.eu_tol = eu_tol;
            return uJEUOraber;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 ujeu_azon
        {
            get
            {
                return _ujeu_azon;
            }
            set
            {
                if (_ujeu_azon != value)
                {
                    ReportPropertyChanging("ujeu_azon");
                    _ujeu_azon = StructuralObject.SetValidValue(value, "ujeu_azon");
                    ReportPropertyChanged("ujeu_azon");
                }
            }
        }
        private global::System.Int32 _ujeu_azon;
        private global::System.DateTime _eu_tol;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime eu_tol
        {
            get
            {
                return _eu_tol;
            }
            set
            {
                // eu_tol is part of the key, so a value change on a tracked entity is reported as
                // a key change and rejected.
                if (_eu_tol != value)
                {
                    ReportPropertyChanging("eu_tol");
                    _eu_tol = StructuralObject.SetValidValue(value, "eu_tol");
                    ReportPropertyChanged("eu_tol");
                }
            }
        }
        private Nullable<global::System.Decimal> _eu_oraber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Decimal> eu_oraber
        {
            get
            {
                return _eu_oraber;
            }
            set
            {
                ReportPropertyChanging("eu_oraber");
                // Null is allowed and is different from a zero amount. The decimal is not rounded
                // here, so scale limits apply only when the change is saved.
                _eu_oraber = StructuralObject.SetValidValue(value, "eu_oraber");
                ReportPropertyChanged("eu_oraber");
            }
        }
        private global::System.String _devrovnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String devrovnev
        {
            get
            {
                return _devrovnev;
            }
            set
            {
                ReportPropertyChanging("devrovnev");
                _devrovnev = StructuralObject.SetValidValue(value, true, "devrovnev");
                ReportPropertyChanged("devrovnev");
            }
        }
    
        #endregion

    }

    /// <summary>
    /// The only key is ujeu_azon. eu_nev is required, and the factory sets it.
    /// </summary>
    [Serializable(), DataContract(IsReference = true), EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="UJEUTorz")]
    public class UJEUTorz : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new UJEUTorz object.
        /// </summary>
        /// <param name="ujeu_azon">Initial value of the ujeu_azon property.</param>
        /// <param name="eu_nev">Initial value of the eu_nev property.</param>
        public static UJEUTorz CreateUJEUTorz(global::System.Int32 ujeu_azon, global::System.String eu_nev)
        {
            UJEUTorz uJEUTorz = new UJEUTorz();
            uJEUTorz.ujeu_azon = ujeu_azon;
            uJEUTorz.eu_nev = eu_nev;
            return uJEUTorz;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 ujeu_azon
        {
            get
            {
                return _ujeu_azon;
            }
            set
            {
                if (_ujeu_azon != value)
                {
                    ReportPropertyChanging("ujeu_azon");
                    _ujeu_azon = StructuralObject.SetValidValue(value, "ujeu_azon");
                    ReportPropertyChanged("ujeu_azon");
                }
            }
        }
        private global::System.Int32 _ujeu_azon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String eu_nev
        {
            get
            {
                return _eu_nev;
            }
            set
            {
                ReportPropertyChanging("eu_nev");
                // The false argument rejects null with a constraint exception. An empty string is
                // still accepted.
                _eu_nev = StructuralObject.SetValidValue(value, false, "eu_nev");
                ReportPropertyChanged("eu_nev");
            }
        }
        private global::System.String _eu_nev;
    
        #endregion

    }

    /// <summary>
    /// Keyed on ucsopkod. ucsopnev is required, and ucsopparam is optional.
    /// </summary>
    [Serializable(), DataContract(IsReference = true), EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Utalascsop")]
    public class Utalascsop : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Utalascsop object.
        /// </summary>
        /// <param name="ucsopkod">Initial value of the ucsopkod property.</param>
        /// <param name="ucsopnev">Initial value of the ucsopnev property.</param>
        public static Utalascsop CreateUtalascsop(global::System.Int32 ucsopkod, global::System.String ucsopnev)
        {
            // The factory sets the key and the required name. ucsopparam starts as null.
            Utalascsop utalascsop = new Utalascsop();
            utalascsop.ucsopkod = ucsopkod;
            utalascsop.ucsopnev = ucsopnev;
            return utalascsop;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 ucsopkod
        {
            get
            {
                return _ucsopkod;
            }
            set
            {
                if (_ucsopkod != value)
                {
                    ReportPropertyChanging("ucsopkod");
                    _ucsopkod = StructuralObject.SetValidValue(value, "ucsopkod");
                    ReportPropertyChanged("ucsopkod");
                }
            }
        }
        private global::System.Int32 _ucsopkod;
        private global::System.String _ucsopnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String ucsopnev
        {
            get
            {
                return _ucsopnev;
            }
            set
            {
                ReportPropertyChanging("ucsopnev");
                // Null is rejected with a constraint exception. The changing notification has
                // already been raised at that point.
                _ucsopnev = StructuralObject.SetValidValue(value, false, "ucsopnev");
                ReportPropertyChanged("ucsopnev");
            }
        }
        private global::System.String _ucsopparam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String ucsopparam
        {
            get
            {
                return _ucsopparam;
            }
            set
            {
                ReportPropertyChanging("ucsopparam");
                // Null is allowed, and the content is stored without parsing.
                _ucsopparam = StructuralObject.SetValidValue(value, true, "ucsopparam");
                ReportPropertyChanged("ucsopparam");
            }
        }
    
        #endregion

    }
}
