/*
 * Defines an Entity Framework entity in the BerKozosModel conceptual model. It derives from
 * EntityObject so that an ObjectContext can track it, and it carries DataContract(IsReference =
 * true) so that DataContractSerializer keeps object references when serializing it. Each row is
 * identified by the composite key ev plus jogcimkod. CreateJogcim fills the key and every
 * non-nullable column through the public setters, so creation runs the same notifications and null
 * checks as later edits. Every setter wraps its field write in ReportPropertyChanging and
 * ReportPropertyChanged, and the two key setters do so only when the value actually differs.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.EntityClient;
using System.Runtime.Serialization; // Pull the DataContract

namespace berdotnet
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName=@"BerKozosModel", Name=@"Jogcim")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class Jogcim : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Jogcim object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        /// <param name="jogmegnev">Initial value of the jogmegnev property.</param>
        /// <param name="jogsorrend">Initial value of the jogsorrend property.</param>
        /// <param name="jogszamrog">Initial value of the jogszamrog property.</param>
        /// <param name="jogcim_tizedes">Initial value of the jogcim_tizedes property.</param>
        /// <param name="jogcim_logikai">Initial value of the jogcim_logikai property.</param>
        public static Jogcim CreateJogcim(global::System.Int16 ev, global::System.String jogcimkod, global::System.String jogmegnev, global::System.Decimal jogsorrend, global::System.Int16 jogszamrog, global::System.Int16 jogcim_tizedes, global::System.Int16 jogcim_logikai)
        {
            // A new object starts with every field at its default: 0 for the numeric columns and
            // null for the strings and Nullable columns. The assignments below go through the
            // properties rather than the private fields, so the setter logic runs for each one.
            Jogcim jogcim = new Jogcim();
            // Because this goes through the key setter, a value of 0 equals the default of _ev, so
            // the guard skips notification entirely; any other year value is reported and stored.
            jogcim.ev = ev;
            // _jogcimkod starts null, so a null argument makes the guard comparison false and
            // SetValidValue is never reached. A null key is therefore not rejected at this point,
            // while any non-null string is validated and stored.
            jogcim.jogcimkod = jogcimkod;
            // This setter has no guard, so a null argument reaches SetValidValue with isNullable
            // false and throws ConstraintException, which aborts the factory before anything is
            // returned.
            jogcim.jogmegnev = jogmegnev;
            // The factory takes exactly the members marked IsNullable=false: the two key members
            // plus jogmegnev, jogsorrend, jogszamrog, jogcim_tizedes and jogcim_logikai. Every
            // Nullable column stays null until a caller sets it.
            jogcim.jogsorrend = jogsorrend;
            jogcim.jogszamrog = jogszamrog;
            jogcim.jogcim_tizedes = jogcim_tizedes;
            jogcim.jogcim_logikai = jogcim_logikai;
            // The object is returned detached; a context tracks it only after a caller adds or
            // attaches it.
            return jogcim;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 ev
        {
            get
            {
                return _ev;
            }
            set
            {
                // For an entity that a context already tracks in an Unchanged or Modified state,
                // EF throws when ReportPropertyChanging is called for a key member. This equality
                // check lets a caller re-assign the current value without reaching that call.
                if (_ev != value)
                {
                    // This must run before the field is overwritten so that the change tracker can
                    // capture the original value.
                    ReportPropertyChanging("ev");
                    // The Int16 overload of SetValidValue has nothing to reject and returns the
                    // value as passed.
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    // Marks the member as changed for a tracked entity and raises PropertyChanged
                    // for any bound listener.
                    ReportPropertyChanged("ev");
                }
            }
        }
        /// <summary>
        /// Backing field for the first key member; it reads 0 on a new object until it is assigned.
        /// </summary>
        private global::System.Int16 _ev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String jogcimkod
        {
            get
            {
                return _jogcimkod;
            }
            set
            {
                // String != compares contents ordinally, so an equal string from another instance
                // does not trigger notification. Null compared with null also counts as equal.
                if (_jogcimkod != value)
                {
                    ReportPropertyChanging("jogcimkod");
                    // With isNullable false, SetValidValue throws ConstraintException on null.
                    // Because of the guard, that happens only when null replaces a non-null code,
                    // and by then ReportPropertyChanging has already run.
                    _jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                }
            }
        }
        /// <summary>
        /// Second key member; together with _ev it identifies the row.
        /// </summary>
        private global::System.String _jogcimkod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String jogmegnev
        {
            get
            {
                return _jogmegnev;
            }
            set
            {
                // Non-key members have no equality guard, so both notifications fire even when the
                // assigned value equals the current one.
                ReportPropertyChanging("jogmegnev");
                // A required text column: null throws ConstraintException here. That happens after
                // the changing notification but before the field is written, so _jogmegnev keeps
                // its previous value.
                _jogmegnev = StructuralObject.SetValidValue(value, false, "jogmegnev");
                ReportPropertyChanged("jogmegnev");
            }
        }
        /// <summary>
        /// Null on a plain new object; CreateJogcim always fills it or throws.
        /// </summary>
        private global::System.String _jogmegnev;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal jogsorrend
        {
            get
            {
                return _jogsorrend;
            }
            set
            {
                ReportPropertyChanging("jogsorrend");
                // The Decimal value passes through unchanged, and this class enforces no scale or
                // precision.
                _jogsorrend = StructuralObject.SetValidValue(value, "jogsorrend");
                ReportPropertyChanged("jogsorrend");
            }
        }
        /// <summary>
        /// Reads 0m if the object was built without the factory and the column was never set.
        /// </summary>
        private global::System.Decimal _jogsorrend;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 jogszamrog
        {
            get
            {
                return _jogszamrog;
            }
            set
            {
                ReportPropertyChanging("jogszamrog");
                // A required short; any Int16, including negative values, is accepted without a
                // range check.
                _jogszamrog = StructuralObject.SetValidValue(value, "jogszamrog");
                ReportPropertyChanged("jogszamrog");
            }
        }
        private global::System.Int16 _jogszamrog;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jogmegjegyz
        {
            get
            {
                return _jogmegjegyz;
            }
            set
            {
                ReportPropertyChanging("jogmegjegyz");
                // Nullable<Int16> columns like this one go through the Nullable overload of
                // SetValidValue, which accepts null. Readers must check HasValue before using
                // Value.
                _jogmegjegyz = StructuralObject.SetValidValue(value, "jogmegjegyz");
                ReportPropertyChanged("jogmegjegyz");
            }
        }
        /// <summary>
        /// Stays null after CreateJogcim, which does not take this column.
        /// </summary>
        private Nullable<global::System.Int16> _jogmegjegyz;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jognyomt
        {
            get
            {
                return _jognyomt;
            }
            set
            {
                ReportPropertyChanging("jognyomt");
                // Same pattern as jogmegjegyz: null is a valid value and is kept as null.
                _jognyomt = StructuralObject.SetValidValue(value, "jognyomt");
                ReportPropertyChanged("jognyomt");
            }
        }
        private Nullable<global::System.Int16> _jognyomt;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jogoszlop
        {
            get
            {
                return _jogoszlop;
            }
            set
            {
                ReportPropertyChanging("jogoszlop");
                // Optional short with no range check; null is accepted.
                _jogoszlop = StructuralObject.SetValidValue(value, "jogoszlop");
                ReportPropertyChanged("jogoszlop");
            }
        }
        private Nullable<global::System.Int16> _jogoszlop;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jogosszesitendo
        {
            get
            {
                return _jogosszesitendo;
            }
            set
            {
                ReportPropertyChanging("jogosszesitendo");
                // Optional short; as with every non-key setter, it notifies even when the value is
                // unchanged.
                _jogosszesitendo = StructuralObject.SetValidValue(value, "jogosszesitendo");
                ReportPropertyChanged("jogosszesitendo");
            }
        }
        private Nullable<global::System.Int16> _jogosszesitendo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jog_haszn
        {
            get
            {
                return _jog_haszn;
            }
            set
            {
                ReportPropertyChanging("jog_haszn");
                // Nullable short set only by callers after creation.
                _jog_haszn = StructuralObject.SetValidValue(value, "jog_haszn");
                ReportPropertyChanged("jog_haszn");
            }
        }
        private Nullable<global::System.Int16> _jog_haszn;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String jogstilus
        {
            get
            {
                return _jogstilus;
            }
            set
            {
                ReportPropertyChanging("jogstilus");
                // isNullable true: null is stored without error here, unlike jogmegnev and
                // jogcimkod, which use false.
                _jogstilus = StructuralObject.SetValidValue(value, true, "jogstilus");
                ReportPropertyChanged("jogstilus");
            }
        }
        private global::System.String _jogstilus;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jogcim_bekero
        {
            get
            {
                return _jogcim_bekero;
            }
            set
            {
                ReportPropertyChanging("jogcim_bekero");
                // Optional short, left null by the factory.
                _jogcim_bekero = StructuralObject.SetValidValue(value, "jogcim_bekero");
                ReportPropertyChanged("jogcim_bekero");
            }
        }
        private Nullable<global::System.Int16> _jogcim_bekero;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jogelokesz
        {
            get
            {
                return _jogelokesz;
            }
            set
            {
                ReportPropertyChanging("jogelokesz");
                // Optional short with no validation beyond its type.
                _jogelokesz = StructuralObject.SetValidValue(value, "jogelokesz");
                ReportPropertyChanged("jogelokesz");
            }
        }
        private Nullable<global::System.Int16> _jogelokesz;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> szamfejtful
        {
            get
            {
                return _szamfejtful;
            }
            set
            {
                ReportPropertyChanging("szamfejtful");
                // Optional short; null and every Int16 value are accepted.
                _szamfejtful = StructuralObject.SetValidValue(value, "szamfejtful");
                ReportPropertyChanged("szamfejtful");
            }
        }
        private Nullable<global::System.Int16> _szamfejtful;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> tavolleti
        {
            get
            {
                return _tavolleti;
            }
            set
            {
                ReportPropertyChanging("tavolleti");
                // Optional short, stored as passed.
                _tavolleti = StructuralObject.SetValidValue(value, "tavolleti");
                ReportPropertyChanged("tavolleti");
            }
        }
        private Nullable<global::System.Int16> _tavolleti;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String jogcimpar
        {
            get
            {
                return _jogcimpar;
            }
            set
            {
                ReportPropertyChanging("jogcimpar");
                // Optional text: isNullable true lets null through, and no length is checked in
                // this class.
                _jogcimpar = StructuralObject.SetValidValue(value, true, "jogcimpar");
                ReportPropertyChanged("jogcimpar");
            }
        }
        private global::System.String _jogcimpar;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> jogtip_kod
        {
            get
            {
                return _jogtip_kod;
            }
            set
            {
                ReportPropertyChanging("jogtip_kod");
                // A Nullable Int32 with the same name and underlying type as the single key member
                // of Jogtip. This class only stores the number and has no navigation property to a
                // Jogtip object.
                _jogtip_kod = StructuralObject.SetValidValue(value, "jogtip_kod");
                ReportPropertyChanged("jogtip_kod");
            }
        }
        private Nullable<global::System.Int32> _jogtip_kod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String lathato
        {
            get
            {
                return _lathato;
            }
            set
            {
                ReportPropertyChanging("lathato");
                // Held as a nullable string rather than a numeric value, so whatever text is
                // assigned is stored as is.
                _lathato = StructuralObject.SetValidValue(value, true, "lathato");
                ReportPropertyChanged("lathato");
            }
        }
        private global::System.String _lathato;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> megjel_felhaszn
        {
            get
            {
                return _megjel_felhaszn;
            }
            set
            {
                ReportPropertyChanging("megjel_felhaszn");
                // Optional short, left null by CreateJogcim.
                _megjel_felhaszn = StructuralObject.SetValidValue(value, "megjel_felhaszn");
                ReportPropertyChanged("megjel_felhaszn");
            }
        }
        private Nullable<global::System.Int16> _megjel_felhaszn;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> jogkartonnemossz
        {
            get
            {
                return _jogkartonnemossz;
            }
            set
            {
                ReportPropertyChanging("jogkartonnemossz");
                // Optional short; null is a valid stored value.
                _jogkartonnemossz = StructuralObject.SetValidValue(value, "jogkartonnemossz");
                ReportPropertyChanged("jogkartonnemossz");
            }
        }
        private Nullable<global::System.Int16> _jogkartonnemossz;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> nemrendsz_oep
        {
            get
            {
                return _nemrendsz_oep;
            }
            set
            {
                ReportPropertyChanging("nemrendsz_oep");
                // Optional short with no range check.
                _nemrendsz_oep = StructuralObject.SetValidValue(value, "nemrendsz_oep");
                ReportPropertyChanged("nemrendsz_oep");
            }
        }
        private Nullable<global::System.Int16> _nemrendsz_oep;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 jogcim_tizedes
        {
            get
            {
                return _jogcim_tizedes;
            }
            set
            {
                ReportPropertyChanging("jogcim_tizedes");
                // A required Int16 with no Nullable wrapper, so an unset value reads 0 rather than
                // null; this is why the factory requires it.
                _jogcim_tizedes = StructuralObject.SetValidValue(value, "jogcim_tizedes");
                ReportPropertyChanged("jogcim_tizedes");
            }
        }
        private global::System.Int16 _jogcim_tizedes;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 jogcim_logikai
        {
            get
            {
                return _jogcim_logikai;
            }
            set
            {
                ReportPropertyChanging("jogcim_logikai");
                // Also required and non-nullable; it defaults to 0 when built without the factory.
                _jogcim_logikai = StructuralObject.SetValidValue(value, "jogcim_logikai");
                ReportPropertyChanged("jogcim_logikai");
            }
        }
        private global::System.Int16 _jogcim_logikai;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> logikai_igen
        {
            get
            {
                return _logikai_igen;
            }
            set
            {
                ReportPropertyChanging("logikai_igen");
                // Unlike jogcim_logikai this is Nullable, so it can stay null after CreateJogcim.
                _logikai_igen = StructuralObject.SetValidValue(value, "logikai_igen");
                ReportPropertyChanged("logikai_igen");
            }
        }
        private Nullable<global::System.Int16> _logikai_igen;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> logikai_nem
        {
            get
            {
                return _logikai_nem;
            }
            set
            {
                ReportPropertyChanging("logikai_nem");
                // Optional counterpart of logikai_igen with the same Nullable handling.
                _logikai_nem = StructuralObject.SetValidValue(value, "logikai_nem");
                ReportPropertyChanged("logikai_nem");
            }
        }
        private Nullable<global::System.Int16> _logikai_nem;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String egyeb
        {
            get
            {
                return _egyeb;
            }
            set
            {
                ReportPropertyChanging("egyeb");
                // Last nullable text column; null and any length are accepted, since this class
                // checks no length.
                _egyeb = StructuralObject.SetValidValue(value, true, "egyeb");
                ReportPropertyChanged("egyeb");
            }
        }
        private global::System.String _egyeb;

        #endregion

    }

    #endregion

    
}
