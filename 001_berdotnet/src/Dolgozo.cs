/*
 * Defines Dolgozo, an Entity Framework entity object that maps the Dolgozo entity type of the
 * BerCegModel conceptual model onto a plain .NET class with change tracking. The static factory
 * fills the three properties the model marks as not nullable (dolg_kod, vezeteknev and
 * dolg_tipus), and every other property starts at its default. Every property setter follows the
 * same sequence. It reports the coming change to the base EntityObject, passes the value through
 * StructuralObject.SetValidValue, stores it in the private backing field, and then reports that
 * the change is complete. The key property dolg_kod is the only one that first checks whether the
 * value actually differs.
 */
namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// EdmEntityTypeAttribute ties this class to the conceptual-model type by namespace and name,
    /// so these two strings must match the model for the object context to materialize instances.
    /// DataContract with IsReference=true makes the data contract serializer keep object identity,
    /// so one instance reached twice in a graph is written once and referenced after that.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Dolgozo")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Dolgozo : EntityObject
    {
        /// <summary>
        /// Create a new Dolgozo object.
        /// </summary>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="vezeteknev">Initial value of the vezeteknev property.</param>
        /// <param name="dolg_tipus">Initial value of the dolg_tipus property.</param>
        public static Dolgozo CreateDolgozo(global::System.Int32 dolg_kod, global::System.String vezeteknev, global::System.Int16 dolg_tipus)
        {
            // The new object is not attached to any context. The caller must add it to one before
            // saving, or it stays an ordinary in-memory object.
            Dolgozo dolgozo = new Dolgozo();
            // Assigning through the property rather than the field sends the value through the
            // setter's equality check. For example, CreateDolgozo(0, ...) finds the field already
            // at its default of 0, so no change is reported and the field stays 0.
            dolgozo.dolg_kod = dolg_kod;
            // This goes through a setter that rejects null, so passing a null vezeteknev to the
            // factory throws here, before the object is returned.
            dolgozo.vezeteknev = vezeteknev;
            // dolg_tipus is a non-nullable Int16, so any value is accepted. Callers that skip the
            // factory get 0 here instead.
            dolgozo.dolg_tipus = dolg_tipus;
            // Properties that this factory does not take, such as torzsszam or szuldat, remain
            // null until they are assigned.
            return dolgozo;
        }
        #region Primitive Properties
        
        /// <summary>
        /// EntityKeyProperty=true marks dolg_kod as the entity key that identifies the object to
        /// the context. IsNullable=false matches its non-nullable Int32 type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 dolg_kod
        {
            get
            {
                // The getter returns the backing field directly, without touching the change
                // tracker.
                return _dolg_kod;
            }
            set
            {
                // Only the key setter skips assignments that would not change the value.
                // Re-assigning the current key, for example 42 over 42, therefore makes no calls
                // into the change-tracking machinery.
                if (_dolg_kod != value)
                {
                    // The changing notification is sent before the field is overwritten, so any
                    // listener can still read the old value. ReportPropertyChanging and
                    // ReportPropertyChanged are made as a matched pair, and each setter keeps that
                    // order.
                    this.ReportPropertyChanging("dolg_kod");
                    // For an Int32, SetValidValue has no null case to check, and the result is
                    // stored in the backing field.
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    // This notification comes only after the field holds the new value, so
                    // listeners that read the property here see the updated key.
                    this.ReportPropertyChanged("dolg_kod");
                }
            }
        }
        /// <summary>
        /// The backing field starts at 0 on a new instance, which is why a key of 0 set through the
        /// factory produces no change report.
        /// </summary>
        private global::System.Int32 _dolg_kod;
        
        /// <summary>
        /// Nullable string column. Its IsNullable=true agrees with the true flag passed to
        /// SetValidValue in the setter below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String torzsszam
        {
            get
            {
                return _torzsszam;
            }
            set
            {
                // Unlike dolg_kod, this setter has no equality check. Every assignment, including
                // one that writes the current value again, goes through both change notifications.
                this.ReportPropertyChanging("torzsszam");
                // The true argument permits null, so clearing torzsszam with null is accepted and
                // stored as null.
                _torzsszam = StructuralObject.SetValidValue(value, true, "torzsszam");
                this.ReportPropertyChanged("torzsszam");
            }
        }
        private global::System.String _torzsszam;
        
        /// <summary>
        /// A nullable DateTime maps a date column that may be empty. A new instance holds null
        /// until one is assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_kezddat
        {
            get
            {
                return _dolg_kezddat;
            }
            set
            {
                this.ReportPropertyChanging("dolg_kezddat");
                // The DateTime? overload of SetValidValue takes no nullability flag, because the
                // Nullable type already expresses whether null is allowed.
                _dolg_kezddat = StructuralObject.SetValidValue(value, "dolg_kezddat");
                this.ReportPropertyChanged("dolg_kezddat");
            }
        }
        private Nullable<global::System.DateTime> _dolg_kezddat;
        
        /// <summary>
        /// Same nullable string pattern as torzsszam: null is allowed, and there is no check for an
        /// unchanged value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String adoszam
        {
            get
            {
                return _adoszam;
            }
            set
            {
                this.ReportPropertyChanging("adoszam");
                _adoszam = StructuralObject.SetValidValue(value, true, "adoszam");
                this.ReportPropertyChanged("adoszam");
            }
        }
        private global::System.String _adoszam;
        
        /// <summary>
        /// Nullable string. The setter follows the changing, validate, store, changed sequence
        /// shared by all non-key properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String tajszam
        {
            get
            {
                return _tajszam;
            }
            set
            {
                this.ReportPropertyChanging("tajszam");
                _tajszam = StructuralObject.SetValidValue(value, true, "tajszam");
                this.ReportPropertyChanged("tajszam");
            }
        }
        private global::System.String _tajszam;
        
        /// <summary>
        /// Nullable string. As with the other optional strings, a new instance holds null until
        /// assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String titulus
        {
            get
            {
                return _titulus;
            }
            set
            {
                this.ReportPropertyChanging("titulus");
                _titulus = StructuralObject.SetValidValue(value, true, "titulus");
                this.ReportPropertyChanged("titulus");
            }
        }
        private global::System.String _titulus;
        
        /// <summary>
        /// IsNullable=false makes vezeteknev one of the two required non-key properties. The
        /// factory therefore takes it as a parameter instead of leaving it null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String vezeteknev
        {
            get
            {
                return _vezeteknev;
            }
            set
            {
                this.ReportPropertyChanging("vezeteknev");
                // Passing false makes SetValidValue throw a ConstraintException for a null value.
                // The exception is raised after ReportPropertyChanging has already run but before
                // the field changes, so the old name stays in place.
                _vezeteknev = StructuralObject.SetValidValue(value, false, "vezeteknev");
                this.ReportPropertyChanged("vezeteknev");
            }
        }
        private global::System.String _vezeteknev;
        
        /// <summary>
        /// Nullable string. Unlike vezeteknev, it passes true to SetValidValue, so null is
        /// accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String utonev1
        {
            get
            {
                return _utonev1;
            }
            set
            {
                this.ReportPropertyChanging("utonev1");
                _utonev1 = StructuralObject.SetValidValue(value, true, "utonev1");
                this.ReportPropertyChanged("utonev1");
            }
        }
        private global::System.String _utonev1;
        
        /// <summary>
        /// Nullable string, accepted as null and stored without any equality check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String utonev2
        {
            get
            {
                return _utonev2;
            }
            set
            {
                this.ReportPropertyChanging("utonev2");
                _utonev2 = StructuralObject.SetValidValue(value, true, "utonev2");
                this.ReportPropertyChanged("utonev2");
            }
        }
        private global::System.String _utonev2;
        
        /// <summary>
        /// Nullable string. Its setter has the same shape as utonev1 and utonev2 and differs only
        /// in the property name passed to the notifications.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szvezeteknev
        {
            get
            {
                return _szvezeteknev;
            }
            set
            {
                this.ReportPropertyChanging("szvezeteknev");
                _szvezeteknev = StructuralObject.SetValidValue(value, true, "szvezeteknev");
                this.ReportPropertyChanged("szvezeteknev");
            }
        }
        private global::System.String _szvezeteknev;
        
        /// <summary>
        /// Nullable string. The name string in each notification must match the property name for
        /// change reporting to find the right member.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szutonev1
        {
            get
            {
                return _szutonev1;
            }
            set
            {
                this.ReportPropertyChanging("szutonev1");
                _szutonev1 = StructuralObject.SetValidValue(value, true, "szutonev1");
                this.ReportPropertyChanged("szutonev1");
            }
        }
        private global::System.String _szutonev1;
        
        /// <summary>
        /// Nullable string, handled exactly like szutonev1.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szutonev2
        {
            get
            {
                return _szutonev2;
            }
            set
            {
                this.ReportPropertyChanging("szutonev2");
                _szutonev2 = StructuralObject.SetValidValue(value, true, "szutonev2");
                this.ReportPropertyChanged("szutonev2");
            }
        }
        private global::System.String _szutonev2;
        
        /// <summary>
        /// Nullable string. An assignment of null clears the stored value without error.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String avezeteknev
        {
            get
            {
                return _avezeteknev;
            }
            set
            {
                this.ReportPropertyChanging("avezeteknev");
                _avezeteknev = StructuralObject.SetValidValue(value, true, "avezeteknev");
                this.ReportPropertyChanged("avezeteknev");
            }
        }
        private global::System.String _avezeteknev;
        
        /// <summary>
        /// Nullable string, following the same optional-string setter sequence.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String autonev1
        {
            get
            {
                return _autonev1;
            }
            set
            {
                this.ReportPropertyChanging("autonev1");
                _autonev1 = StructuralObject.SetValidValue(value, true, "autonev1");
                this.ReportPropertyChanged("autonev1");
            }
        }
        private global::System.String _autonev1;
        
        /// <summary>
        /// Nullable string, handled like autonev1.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String autonev2
        {
            get
            {
                return _autonev2;
            }
            set
            {
                this.ReportPropertyChanging("autonev2");
                _autonev2 = StructuralObject.SetValidValue(value, true, "autonev2");
                this.ReportPropertyChanged("autonev2");
            }
        }
        private global::System.String _autonev2;
        
        /// <summary>
        /// Nullable string. No format or length check is applied in this class, so any non-null
        /// text or null is stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szulorszag
        {
            get
            {
                return _szulorszag;
            }
            set
            {
                this.ReportPropertyChanging("szulorszag");
                _szulorszag = StructuralObject.SetValidValue(value, true, "szulorszag");
                this.ReportPropertyChanged("szulorszag");
            }
        }
        private global::System.String _szulorszag;
        
        /// <summary>
        /// Nullable string with the same unchecked storage as szulorszag.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szulhely
        {
            get
            {
                return _szulhely;
            }
            set
            {
                this.ReportPropertyChanging("szulhely");
                _szulhely = StructuralObject.SetValidValue(value, true, "szulhely");
                this.ReportPropertyChanged("szulhely");
            }
        }
        private global::System.String _szulhely;
        
        /// <summary>
        /// Nullable DateTime, handled like dolg_kezddat. Null is a valid state.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> szuldat
        {
            get
            {
                return _szuldat;
            }
            set
            {
                this.ReportPropertyChanging("szuldat");
                _szuldat = StructuralObject.SetValidValue(value, "szuldat");
                this.ReportPropertyChanged("szuldat");
            }
        }
        private Nullable<global::System.DateTime> _szuldat;
        
        /// <summary>
        /// A nullable Int16. Null and every short value pass through SetValidValue unchanged, and
        /// no range of allowed codes is enforced here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> neme
        {
            get
            {
                return _neme;
            }
            set
            {
                this.ReportPropertyChanging("neme");
                _neme = StructuralObject.SetValidValue(value, "neme");
                this.ReportPropertyChanged("neme");
            }
        }
        private Nullable<global::System.Int16> _neme;
        
        /// <summary>
        /// Nullable string. Its value is stored as given, with no validation of its content.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szemelyiszam
        {
            get
            {
                return _szemelyiszam;
            }
            set
            {
                this.ReportPropertyChanging("szemelyiszam");
                _szemelyiszam = StructuralObject.SetValidValue(value, true, "szemelyiszam");
                this.ReportPropertyChanged("szemelyiszam");
            }
        }
        private global::System.String _szemelyiszam;
        
        /// <summary>
        /// Nullable string, handled like torzsszam.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nytorzsszam
        {
            get
            {
                return _nytorzsszam;
            }
            set
            {
                this.ReportPropertyChanging("nytorzsszam");
                _nytorzsszam = StructuralObject.SetValidValue(value, true, "nytorzsszam");
                this.ReportPropertyChanged("nytorzsszam");
            }
        }
        private global::System.String _nytorzsszam;
        
        /// <summary>
        /// A nullable Int32 scalar. This class only stores the number and defines no navigation
        /// property or lookup for it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> iskkod
        {
            get
            {
                return _iskkod;
            }
            set
            {
                this.ReportPropertyChanging("iskkod");
                _iskkod = StructuralObject.SetValidValue(value, "iskkod");
                this.ReportPropertyChanged("iskkod");
            }
        }
        private Nullable<global::System.Int32> _iskkod;
        
        /// <summary>
        /// Nullable string, stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nevnap
        {
            get
            {
                return _nevnap;
            }
            set
            {
                this.ReportPropertyChanging("nevnap");
                _nevnap = StructuralObject.SetValidValue(value, true, "nevnap");
                this.ReportPropertyChanged("nevnap");
            }
        }
        private global::System.String _nevnap;
        
        /// <summary>
        /// A nullable Int16, like neme. Any short value or null is accepted without a range check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> ekhos
        {
            get
            {
                return _ekhos;
            }
            set
            {
                this.ReportPropertyChanging("ekhos");
                _ekhos = StructuralObject.SetValidValue(value, "ekhos");
                this.ReportPropertyChanged("ekhos");
            }
        }
        private Nullable<global::System.Int16> _ekhos;
        
        /// <summary>
        /// Nullable string. The setter does not trim or normalize it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String lakcim
        {
            get
            {
                return _lakcim;
            }
            set
            {
                this.ReportPropertyChanging("lakcim");
                _lakcim = StructuralObject.SetValidValue(value, true, "lakcim");
                this.ReportPropertyChanged("lakcim");
            }
        }
        private global::System.String _lakcim;
        
        /// <summary>
        /// Nullable string, independent of lakcim. Setting one does not affect the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ideigleneslakcim
        {
            get
            {
                return _ideigleneslakcim;
            }
            set
            {
                this.ReportPropertyChanging("ideigleneslakcim");
                _ideigleneslakcim = StructuralObject.SetValidValue(value, true, "ideigleneslakcim");
                this.ReportPropertyChanged("ideigleneslakcim");
            }
        }
        private global::System.String _ideigleneslakcim;
        
        /// <summary>
        /// A nullable Int16 with the same unchecked handling as neme and ekhos.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> csaladiallapot
        {
            get
            {
                return _csaladiallapot;
            }
            set
            {
                this.ReportPropertyChanging("csaladiallapot");
                _csaladiallapot = StructuralObject.SetValidValue(value, "csaladiallapot");
                this.ReportPropertyChanged("csaladiallapot");
            }
        }
        private Nullable<global::System.Int16> _csaladiallapot;
        
        /// <summary>
        /// Nullable string, stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String allampolg
        {
            get
            {
                return _allampolg;
            }
            set
            {
                this.ReportPropertyChanging("allampolg");
                _allampolg = StructuralObject.SetValidValue(value, true, "allampolg");
                this.ReportPropertyChanged("allampolg");
            }
        }
        private global::System.String _allampolg;
        
        /// <summary>
        /// Nullable string, handled like the other optional text columns.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szemigszam
        {
            get
            {
                return _szemigszam;
            }
            set
            {
                this.ReportPropertyChanging("szemigszam");
                _szemigszam = StructuralObject.SetValidValue(value, true, "szemigszam");
                this.ReportPropertyChanged("szemigszam");
            }
        }
        private global::System.String _szemigszam;
        
        /// <summary>
        /// Nullable string. Null clears the value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String utlevel
        {
            get
            {
                return _utlevel;
            }
            set
            {
                this.ReportPropertyChanging("utlevel");
                _utlevel = StructuralObject.SetValidValue(value, true, "utlevel");
                this.ReportPropertyChanged("utlevel");
            }
        }
        private global::System.String _utlevel;
        
        /// <summary>
        /// Nullable string. The setter keeps whatever text it receives, and no format check is
        /// applied here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String bankszam
        {
            get
            {
                return _bankszam;
            }
            set
            {
                this.ReportPropertyChanging("bankszam");
                _bankszam = StructuralObject.SetValidValue(value, true, "bankszam");
                this.ReportPropertyChanged("bankszam");
            }
        }
        private global::System.String _bankszam;
        
        /// <summary>
        /// Nullable string, stored without validation.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kedvezmenyezett
        {
            get
            {
                return _kedvezmenyezett;
            }
            set
            {
                this.ReportPropertyChanging("kedvezmenyezett");
                _kedvezmenyezett = StructuralObject.SetValidValue(value, true, "kedvezmenyezett");
                this.ReportPropertyChanged("kedvezmenyezett");
            }
        }
        private global::System.String _kedvezmenyezett;
        
        /// <summary>
        /// A nullable Decimal, so fractional values keep their exact decimal digits and null means
        /// no value. SetValidValue takes no nullability flag for this type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> evesnyug
        {
            get
            {
                return _evesnyug;
            }
            set
            {
                this.ReportPropertyChanging("evesnyug");
                _evesnyug = StructuralObject.SetValidValue(value, "evesnyug");
                this.ReportPropertyChanged("evesnyug");
            }
        }
        private Nullable<global::System.Decimal> _evesnyug;
        
        /// <summary>
        /// Nullable DateTime, handled like szuldat and dolg_kezddat.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> nyugjkezd
        {
            get
            {
                return _nyugjkezd;
            }
            set
            {
                this.ReportPropertyChanging("nyugjkezd");
                _nyugjkezd = StructuralObject.SetValidValue(value, "nyugjkezd");
                this.ReportPropertyChanged("nyugjkezd");
            }
        }
        private Nullable<global::System.DateTime> _nyugjkezd;
        
        /// <summary>
        /// Nullable string, stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String telefon
        {
            get
            {
                return _telefon;
            }
            set
            {
                this.ReportPropertyChanging("telefon");
                _telefon = StructuralObject.SetValidValue(value, true, "telefon");
                this.ReportPropertyChanged("telefon");
            }
        }
        private global::System.String _telefon;
        
        /// <summary>
        /// Nullable string. No address syntax is checked in this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String email
        {
            get
            {
                return _email;
            }
            set
            {
                this.ReportPropertyChanging("email");
                _email = StructuralObject.SetValidValue(value, true, "email");
                this.ReportPropertyChanged("email");
            }
        }
        private global::System.String _email;
        
        /// <summary>
        /// Nullable string, following the common optional-string sequence.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String dolg_tovabbi
        {
            get
            {
                return _dolg_tovabbi;
            }
            set
            {
                this.ReportPropertyChanging("dolg_tovabbi");
                _dolg_tovabbi = StructuralObject.SetValidValue(value, true, "dolg_tovabbi");
                this.ReportPropertyChanged("dolg_tovabbi");
            }
        }
        private global::System.String _dolg_tovabbi;
        
        /// <summary>
        /// A nullable Int32 scalar, stored like iskkod with no lookup or range check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> dolg_ucsop
        {
            get
            {
                return _dolg_ucsop;
            }
            set
            {
                this.ReportPropertyChanging("dolg_ucsop");
                _dolg_ucsop = StructuralObject.SetValidValue(value, "dolg_ucsop");
                this.ReportPropertyChanged("dolg_ucsop");
            }
        }
        private Nullable<global::System.Int32> _dolg_ucsop;
        
        /// <summary>
        /// dolg_tipus is required by the model but is a value type, so it can never be null. An
        /// instance built without the factory simply holds 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 dolg_tipus
        {
            get
            {
                return _dolg_tipus;
            }
            set
            {
                // Unlike the key setter, this one has no equality check. Setting 0 on a new
                // instance still raises both notifications.
                this.ReportPropertyChanging("dolg_tipus");
                _dolg_tipus = StructuralObject.SetValidValue(value, "dolg_tipus");
                this.ReportPropertyChanged("dolg_tipus");
            }
        }
        private global::System.Int16 _dolg_tipus;
        
        /// <summary>
        /// Nullable string, stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String nemtermadat
        {
            get
            {
                return _nemtermadat;
            }
            set
            {
                this.ReportPropertyChanging("nemtermadat");
                _nemtermadat = StructuralObject.SetValidValue(value, true, "nemtermadat");
                this.ReportPropertyChanged("nemtermadat");
            }
        }
        private global::System.String _nemtermadat;
        
        /// <summary>
        /// Nullable string and the last scalar property. Like every other non-key property, it has
        /// a private backing field that only its setter writes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String dolg_egyeb
        {
            get
            {
                return _dolg_egyeb;
            }
            set
            {
                this.ReportPropertyChanging("dolg_egyeb");
                _dolg_egyeb = StructuralObject.SetValidValue(value, true, "dolg_egyeb");
                this.ReportPropertyChanged("dolg_egyeb");
            }
        }
        /// <summary>
        /// Backing field read by the getter above. Writing to it directly would bypass the change
        /// notifications.
        /// </summary>
        private global::System.String _dolg_egyeb;

        #endregion
    
    }
}
