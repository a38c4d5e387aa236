/*
 * Defines the DolgLetiltFelbont entity for the BerCegModel conceptual model of the Entity
 * Framework ObjectContext API, as a mutable record that the framework's change tracker watches.
 * Each public property wraps a private field, and every setter follows the same sequence: partial
 * hook, ReportPropertyChanging, SetValidValue, ReportPropertyChanged, partial hook. The three key
 * setters run that sequence only when the value really differs; the other setters run it on every
 * assignment. CreateDolgLetiltFelbont fills every non-nullable property, and the nullable numbers,
 * dates and strings stay null until set. DataContract with IsReference=true and Serializable let
 * instances cross serializers with object identity kept.
 */
namespace berdotnet
{
    #region Entities
    
    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgLetiltFelbont")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class DolgLetiltFelbont : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DolgLetiltFelbont object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="dletilt_azon">Initial value of the dletilt_azon property.</param>
        /// <param name="dlfelbont_azon">Initial value of the dlfelbont_azon property.</param>
        /// <param name="dlfelbont_fokovet">Initial value of the dlfelbont_fokovet property.</param>
        /// <param name="dlfelbont_sorrend">Initial value of the dlfelbont_sorrend property.</param>
        public static DolgLetiltFelbont CreateDolgLetiltFelbont(global::System.Int32 dolg_kod, global::System.Int32 dletilt_azon, global::System.Int32 dlfelbont_azon, global::System.Int16 dlfelbont_fokovet, global::System.Decimal dlfelbont_sorrend)
        {
            // The factory goes through the public setters rather than the fields, so each
            // assignment raises the same change events a caller would get. On a fresh object no
            // context is attached yet, so these events reach only PropertyChanging and
            // PropertyChanged subscribers.
            DolgLetiltFelbont dolgLetiltFelbont = new DolgLetiltFelbont();
            // The key setters compare against the field first, and a new object starts with 0. So
            // CreateDolgLetiltFelbont(0, 5, 7, 1, 2m) leaves dolg_kod at 0 without raising any
            // event, while dletilt_azon moves from 0 to 5 and does notify.
            dolgLetiltFelbont.dolg_kod = dolg_kod;
            dolgLetiltFelbont.dletilt_azon = dletilt_azon;
            dolgLetiltFelbont.dlfelbont_azon = dlfelbont_azon;
            // dlfelbont_fokovet is a required Int16 with no equality guard, so it notifies here
            // even when the argument is 0. A caller holding an int must cast it, and any value
            // outside -32768 to 32767 fails at that cast, not inside this class.
            dolgLetiltFelbont.dlfelbont_fokovet = dlfelbont_fokovet;
            // dlfelbont_sorrend is the other required non-key column. Its Decimal value is stored
            // exactly as given, with no rounding in this class.
            dolgLetiltFelbont.dlfelbont_sorrend = dlfelbont_sorrend;
            // The object is returned detached. Nothing here adds it to a context, so the caller
            // must attach or add it before it can be saved.
            return dolgLetiltFelbont;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dolg_kod
        {
            get
            {
                // The getter only reads the backing field. It never queries the store or triggers
                // loading, so it returns whatever the last setter or materialization wrote.
                return _dolg_kod;
            }
            set
            {
                // This guard makes assigning an equal key value a no-op with no hooks and no
                // events. The guard also matters because, once the entity is tracked in any state
                // other than Added, ReportPropertyChanging on a key member throws
                // InvalidOperationException.
                if (_dolg_kod != value)
                {
                    // The Changing hook runs before anything else, so an implementation sees the
                    // old value in the field and the proposed value as its argument. Throwing from
                    // the hook stops the assignment before the change tracker is told.
                    OnDolg_kodChanging(value);
                    // ReportPropertyChanging must come before the field is overwritten, because a
                    // tracking context snapshots the original value at this point. Writing the
                    // field first would lose that original for change detection.
                    ReportPropertyChanging("dolg_kod");
                    // For Int32, SetValidValue passes the value through unchanged. The
                    // propertyName argument only labels errors, so it must match the model
                    // property name.
                    _dolg_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_kod");
                    // ReportPropertyChanged tells an attached context that the member changed,
                    // which can move the entity toward Modified, and raises PropertyChanged for
                    // bound listeners.
                    ReportPropertyChanged("dolg_kod");
                    // The Changed hook runs last, after the field holds the new value and all
                    // notifications have gone out.
                    OnDolg_kodChanged();
                }
            }
        }
        /// <summary>
        /// This field is the single store behind dolg_kod and defaults to 0 until set.
        /// Materialization from the store and the factory both write it through the property setter
        /// above.
        /// </summary>
        private global::System.Int32 _dolg_kod;
        /// <summary>
        /// Both hooks are partial methods. If no other part of this partial class supplies a body,
        /// the compiler drops the calls entirely. A body must keep this exact name and signature,
        /// and it can only return void.
        /// </summary>
        partial void OnDolg_kodChanging(global::System.Int32 value);
        partial void OnDolg_kodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dletilt_azon
        {
            get
            {
                return _dletilt_azon;
            }
            set
            {
                // dletilt_azon is the second member of the composite key, so changing it changes
                // the entity's identity. The same no-change guard and key-modification rule apply
                // as for dolg_kod.
                if (_dletilt_azon != value)
                {
                    OnDletilt_azonChanging(value);
                    ReportPropertyChanging("dletilt_azon");
                    _dletilt_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dletilt_azon");
                    ReportPropertyChanged("dletilt_azon");
                    OnDletilt_azonChanged();
                }
            }
        }
        private global::System.Int32 _dletilt_azon;
        partial void OnDletilt_azonChanging(global::System.Int32 value);
        partial void OnDletilt_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 dlfelbont_azon
        {
            get
            {
                return _dlfelbont_azon;
            }
            set
            {
                // dlfelbont_azon completes the three-part key. Only the whole triple of dolg_kod,
                // dletilt_azon and dlfelbont_azon must be unique, so the same dlfelbont_azon can
                // repeat under different parent values.
                if (_dlfelbont_azon != value)
                {
                    OnDlfelbont_azonChanging(value);
                    ReportPropertyChanging("dlfelbont_azon");
                    _dlfelbont_azon = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_azon");
                    ReportPropertyChanged("dlfelbont_azon");
                    OnDlfelbont_azonChanged();
                }
            }
        }
        private global::System.Int32 _dlfelbont_azon;
        partial void OnDlfelbont_azonChanging(global::System.Int32 value);
        partial void OnDlfelbont_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String dlfelbont_nev
        {
            get
            {
                return _dlfelbont_nev;
            }
            set
            {
                // Non-key setters have no equality check. Assigning the same string again still
                // runs both hooks, raises both events, and can mark the property modified in a
                // tracking context.
                OnDlfelbont_nevChanging(value);
                ReportPropertyChanging("dlfelbont_nev");
                // The true argument tells SetValidValue that null is allowed, matching
                // IsNullable=true on the attribute. If it were false, assigning null would throw
                // ConstraintException here, after the Changing event had already been raised.
                _dlfelbont_nev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dlfelbont_nev");
                ReportPropertyChanged("dlfelbont_nev");
                OnDlfelbont_nevChanged();
            }
        }
        /// <summary>
        /// The field stays null until assigned, because the factory does not take this property.
        /// </summary>
        private global::System.String _dlfelbont_nev;
        partial void OnDlfelbont_nevChanging(global::System.String value);
        partial void OnDlfelbont_nevChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int16 dlfelbont_fokovet
        {
            get
            {
                return _dlfelbont_fokovet;
            }
            set
            {
                // dlfelbont_fokovet is required in the model (IsNullable=false), but as a value
                // type it can never be null here. An unset instance simply carries 0.
                OnDlfelbont_fokovetChanging(value);
                ReportPropertyChanging("dlfelbont_fokovet");
                _dlfelbont_fokovet = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_fokovet");
                ReportPropertyChanged("dlfelbont_fokovet");
                OnDlfelbont_fokovetChanged();
            }
        }
        private global::System.Int16 _dlfelbont_fokovet;
        partial void OnDlfelbont_fokovetChanging(global::System.Int16 value);
        partial void OnDlfelbont_fokovetChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Decimal dlfelbont_sorrend
        {
            get
            {
                return _dlfelbont_sorrend;
            }
            set
            {
                // As with the other non-key setters, the Changing hook can veto by throwing.
                // Reassigning an equal Decimal still produces events.
                OnDlfelbont_sorrendChanging(value);
                ReportPropertyChanging("dlfelbont_sorrend");
                _dlfelbont_sorrend = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_sorrend");
                ReportPropertyChanged("dlfelbont_sorrend");
                OnDlfelbont_sorrendChanged();
            }
        }
        private global::System.Decimal _dlfelbont_sorrend;
        partial void OnDlfelbont_sorrendChanging(global::System.Decimal value);
        partial void OnDlfelbont_sorrendChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> dlfelbont_fixszaz
        {
            get
            {
                return _dlfelbont_fixszaz;
            }
            set
            {
                // dlfelbont_fixszaz is a Nullable Int16, and SetValidValue accepts null for it.
                // Null and 0 are distinct values, so code reading it must check HasValue before
                // using Value.
                OnDlfelbont_fixszazChanging(value);
                ReportPropertyChanging("dlfelbont_fixszaz");
                _dlfelbont_fixszaz = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_fixszaz");
                ReportPropertyChanged("dlfelbont_fixszaz");
                OnDlfelbont_fixszazChanged();
            }
        }
        private global::System.Nullable<global::System.Int16> _dlfelbont_fixszaz;
        partial void OnDlfelbont_fixszazChanging(global::System.Nullable<global::System.Int16> value);
        partial void OnDlfelbont_fixszazChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> dlfelbont_idoszakos
        {
            get
            {
                return _dlfelbont_idoszakos;
            }
            set
            {
                // dlfelbont_idoszakos follows the same nullable Int16 pattern as
                // dlfelbont_fixszaz, with its own pair of hooks.
                OnDlfelbont_idoszakosChanging(value);
                ReportPropertyChanging("dlfelbont_idoszakos");
                _dlfelbont_idoszakos = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_idoszakos");
                ReportPropertyChanged("dlfelbont_idoszakos");
                OnDlfelbont_idoszakosChanged();
            }
        }
        private global::System.Nullable<global::System.Int16> _dlfelbont_idoszakos;
        partial void OnDlfelbont_idoszakosChanging(global::System.Nullable<global::System.Int16> value);
        partial void OnDlfelbont_idoszakosChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> dlfelbont_idoszakosvege
        {
            get
            {
                return _dlfelbont_idoszakosvege;
            }
            set
            {
                // A null DateTime is accepted and stored as-is. No time-zone or Kind conversion
                // happens in this setter.
                OnDlfelbont_idoszakosvegeChanging(value);
                ReportPropertyChanging("dlfelbont_idoszakosvege");
                _dlfelbont_idoszakosvege = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_idoszakosvege");
                ReportPropertyChanged("dlfelbont_idoszakosvege");
                OnDlfelbont_idoszakosvegeChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _dlfelbont_idoszakosvege;
        partial void OnDlfelbont_idoszakosvegeChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDlfelbont_idoszakosvegeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> dlfelbont_osszeg
        {
            get
            {
                return _dlfelbont_osszeg;
            }
            set
            {
                // dlfelbont_osszeg, dlfelbont_szaz and dlfelbont_minosszeg are independent
                // nullable Decimals. This class checks nothing between them, so any relation among
                // them must be enforced elsewhere.
                OnDlfelbont_osszegChanging(value);
                ReportPropertyChanging("dlfelbont_osszeg");
                _dlfelbont_osszeg = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_osszeg");
                ReportPropertyChanged("dlfelbont_osszeg");
                OnDlfelbont_osszegChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _dlfelbont_osszeg;
        partial void OnDlfelbont_osszegChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnDlfelbont_osszegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> dlfelbont_szaz
        {
            get
            {
                return _dlfelbont_szaz;
            }
            set
            {
                // dlfelbont_szaz is stored without range checks, so any Decimal or null is
                // accepted.
                OnDlfelbont_szazChanging(value);
                ReportPropertyChanging("dlfelbont_szaz");
                _dlfelbont_szaz = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_szaz");
                ReportPropertyChanged("dlfelbont_szaz");
                OnDlfelbont_szazChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _dlfelbont_szaz;
        partial void OnDlfelbont_szazChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnDlfelbont_szazChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> dlfelbont_minosszeg
        {
            get
            {
                return _dlfelbont_minosszeg;
            }
            set
            {
                OnDlfelbont_minosszegChanging(value);
                ReportPropertyChanging("dlfelbont_minosszeg");
                _dlfelbont_minosszeg = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_minosszeg");
                ReportPropertyChanged("dlfelbont_minosszeg");
                OnDlfelbont_minosszegChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _dlfelbont_minosszeg;
        partial void OnDlfelbont_minosszegChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnDlfelbont_minosszegChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String dlfelbont_jogosult
        {
            get
            {
                return _dlfelbont_jogosult;
            }
            set
            {
                OnDlfelbont_jogosultChanging(value);
                ReportPropertyChanging("dlfelbont_jogosult");
                // Like every string property in this class, dlfelbont_jogosult passes true to
                // SetValidValue, so null is accepted. An empty string is kept as an empty string,
                // not turned into null.
                _dlfelbont_jogosult = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dlfelbont_jogosult");
                ReportPropertyChanged("dlfelbont_jogosult");
                OnDlfelbont_jogosultChanged();
            }
        }
        private global::System.String _dlfelbont_jogosult;
        partial void OnDlfelbont_jogosultChanging(global::System.String value);
        partial void OnDlfelbont_jogosultChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String dlfelbont_cim
        {
            get
            {
                return _dlfelbont_cim;
            }
            set
            {
                OnDlfelbont_cimChanging(value);
                ReportPropertyChanging("dlfelbont_cim");
                // dlfelbont_cim uses the same nullable-string path as the other strings. No length
                // limit is checked in this class.
                _dlfelbont_cim = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dlfelbont_cim");
                ReportPropertyChanged("dlfelbont_cim");
                OnDlfelbont_cimChanged();
            }
        }
        private global::System.String _dlfelbont_cim;
        partial void OnDlfelbont_cimChanging(global::System.String value);
        partial void OnDlfelbont_cimChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String dlfelbont_jogszamla
        {
            get
            {
                return _dlfelbont_jogszamla;
            }
            set
            {
                OnDlfelbont_jogszamlaChanging(value);
                ReportPropertyChanging("dlfelbont_jogszamla");
                // dlfelbont_jogszamla is handled in the same way as the other strings, with no
                // format check in the setter.
                _dlfelbont_jogszamla = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dlfelbont_jogszamla");
                ReportPropertyChanged("dlfelbont_jogszamla");
                OnDlfelbont_jogszamlaChanged();
            }
        }
        private global::System.String _dlfelbont_jogszamla;
        partial void OnDlfelbont_jogszamlaChanging(global::System.String value);
        partial void OnDlfelbont_jogszamlaChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> dlfelbont_utalando
        {
            get
            {
                return _dlfelbont_utalando;
            }
            set
            {
                OnDlfelbont_utalandoChanging(value);
                ReportPropertyChanging("dlfelbont_utalando");
                // dlfelbont_utalando is a nullable Int16, stored and notified like
                // dlfelbont_fixszaz.
                _dlfelbont_utalando = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_utalando");
                ReportPropertyChanged("dlfelbont_utalando");
                OnDlfelbont_utalandoChanged();
            }
        }
        private global::System.Nullable<global::System.Int16> _dlfelbont_utalando;
        partial void OnDlfelbont_utalandoChanging(global::System.Nullable<global::System.Int16> value);
        partial void OnDlfelbont_utalandoChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String dlfelbont_kozl
        {
            get
            {
                return _dlfelbont_kozl;
            }
            set
            {
                OnDlfelbont_kozlChanging(value);
                ReportPropertyChanging("dlfelbont_kozl");
                // dlfelbont_kozl accepts null, and its hooks receive the raw string before
                // SetValidValue runs.
                _dlfelbont_kozl = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "dlfelbont_kozl");
                ReportPropertyChanged("dlfelbont_kozl");
                OnDlfelbont_kozlChanged();
            }
        }
        private global::System.String _dlfelbont_kozl;
        partial void OnDlfelbont_kozlChanging(global::System.String value);
        partial void OnDlfelbont_kozlChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> dlfelbont_bejut
        {
            get
            {
                return _dlfelbont_bejut;
            }
            set
            {
                OnDlfelbont_bejutChanging(value);
                ReportPropertyChanging("dlfelbont_bejut");
                // dlfelbont_bejut is the last mapped scalar. A new property needs the same
                // attribute pair and setter sequence, plus a matching model member under
                // BerCegModel, or the mapping will not find it.
                _dlfelbont_bejut = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dlfelbont_bejut");
                ReportPropertyChanged("dlfelbont_bejut");
                OnDlfelbont_bejutChanged();
            }
        }
        private global::System.Nullable<global::System.Int16> _dlfelbont_bejut;
        partial void OnDlfelbont_bejutChanging(global::System.Nullable<global::System.Int16> value);
        partial void OnDlfelbont_bejutChanged();

        #endregion
    
    }

    #endregion
    
}
