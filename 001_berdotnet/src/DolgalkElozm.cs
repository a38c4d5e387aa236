/*
 * Defines an Entity Framework entity whose instances hold one record of the DolgalkElozm
 * conceptual type in the BerCegModel model. Most of its values are nullable dates, short and int
 * codes and free-text strings. Each public property reads a private backing field and writes it
 * through the EntityObject change-notification pair, so a context that tracks the instance learns
 * of every assignment. CreateDolgalkElozm fills the six non-nullable values in one call, before
 * the object is added or attached. Only the key setter skips notification when the new value
 * equals the stored one; every other setter reports each assignment.
 */
namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Serializable and DataContract(IsReference=true) let the entity go through both runtime and
    /// data-contract serialization. IsReference writes each object once and refers back to it, so a
    /// graph that reaches the same entity twice keeps one instance when read back.
    /// EdmEntityTypeAttribute binds this class to the conceptual type by namespace and name, so
    /// both strings must match the model for the mapping to load.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="DolgalkElozm")]
    public class DolgalkElozm : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Creates a new DolgalkElozm object.
        /// </summary>
        /// <param name="dalkeloz_azon">Initial value of the dalkeloz_azon property.</param>
        /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="daGuid">Initial value of the daGuid property.</param>
        /// <param name="alk_nem_szuntmeg">Initial value of the alk_nem_szuntmeg property.</param>
        /// <param name="alk_kapcs">Initial value of the alk_kapcs property.</param>
        public static DolgalkElozm CreateDolgalkElozm(int dalkeloz_azon, int dolg_kod, int dolg_alk_id, string daGuid, int alk_nem_szuntmeg, int alk_kapcs)
        {
            // Values are assigned through the setters, not the fields, so each one passes
            // SetValidValue and raises change events. A null daGuid therefore fails here rather
            // than at save time. On a new object the key field starts at 0, so a dalkeloz_azon of
            // 0 meets the equality guard and raises no events, while 7 raises one Changing/Changed
            // pair. All nullable properties stay null and must be set afterwards.
            DolgalkElozm dolgalkElozm = new DolgalkElozm();
            dolgalkElozm.dalkeloz_azon = dalkeloz_azon;
            dolgalkElozm.dolg_kod = dolg_kod;
            dolgalkElozm.dolg_alk_id = dolg_alk_id;
            dolgalkElozm.daGuid = daGuid;
            dolgalkElozm.alk_nem_szuntmeg = alk_nem_szuntmeg;
            dolgalkElozm.alk_kapcs = alk_kapcs;
            return dolgalkElozm;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// EntityKeyProperty=true makes this the entity key, and it is the only property marked so;
        /// every other attribute in the class passes false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dalkeloz_azon
        {
            // The getter returns the backing field directly; no value is computed or loaded here.
            get
            {
                return _dalkeloz_azon;
            }
            set
            {
                // Comparing first makes reassigning the current key a no-op with no notifications.
                // With a stored key of 5, assigning 5 does nothing and assigning 6 reports one
                // change.
                if (_dalkeloz_azon != value)
                {
                    // Changing is raised while the field still holds the old value and Changed
                    // after the new value is stored; every setter keeps this order so listeners
                    // see both sides of the write.
                    ReportPropertyChanging("dalkeloz_azon");
                    // For an int, SetValidValue hands back the same value, so the call adds no
                    // conversion; it keeps the setter in the same shape as the string ones that do
                    // check.
                    _dalkeloz_azon = StructuralObject.SetValidValue(value, "dalkeloz_azon");
                    ReportPropertyChanged("dalkeloz_azon");
                }
            }
        }
        /// <summary>
        /// Backing fields for the properties in the region above. Within this class they are
        /// written only through their setters; writing one directly would store the value without
        /// any change notification, so a tracking context would not see it.
        /// </summary>
        private int _dalkeloz_azon;
        private int _dolg_kod;
        private string _alk_azon;
        private int _dolg_alk_id;
        private string _daGuid;
        /// <summary>
        /// Nullable date fields start as null, and the factory leaves them so; only an explicit
        /// assignment gives them a value.
        /// </summary>
        private Nullable<global::System.DateTime> _dolg_alk_kezddat;
        private Nullable<global::System.DateTime> _dolg_alk_vegdat;
        private Nullable<int> _szerv_kod;
        private Nullable<global::System.DateTime> _dolg_alk_belep;
        private Nullable<global::System.DateTime> _dolg_alk_kilep;
        private Nullable<int> _kilep_kod;
        private string _dolg_alk_musz;
    
        /// <summary>
        /// Unlike the key, this setter has no equality check, so assigning the value already stored
        /// still raises a full Changing/Changed pair. Because the property carries
        /// DataMemberAttribute, the data-contract serializer also writes it through this setter
        /// when deserializing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_kod
        {
            get
            {
                return _dolg_kod;
            }
            set
            {
                // Non-nullable int: a new object holds 0 here until the factory or a caller
                // assigns it.
                ReportPropertyChanging("dolg_kod");
                _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                ReportPropertyChanged("dolg_kod");
            }
        }
    
        /// <summary>
        /// IsNullable=true on the attribute agrees with the true flag passed to SetValidValue
        /// below, so null is accepted and stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string alk_azon
        {
            get
            {
                return _alk_azon;
            }
            set
            {
                ReportPropertyChanging("alk_azon");
                // The true argument tells SetValidValue that null is allowed, so null passes
                // through unchanged.
                _alk_azon = StructuralObject.SetValidValue(value, true, "alk_azon");
                ReportPropertyChanged("alk_azon");
            }
        }
    
        /// <summary>
        /// Required int filled by the factory; no range or uniqueness check is made here, so any
        /// int, including negatives, is stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_id");
                _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                ReportPropertyChanged("dolg_alk_id");
            }
        }
    
        /// <summary>
        /// Declared non-nullable in both the attribute and the SetValidValue call; this is the only
        /// string property in the class that refuses null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string daGuid
        {
            get
            {
                return _daGuid;
            }
            set
            {
                ReportPropertyChanging("daGuid");
                // Passing false makes SetValidValue throw on null. In that case Changing has
                // already been raised, the field keeps its previous value and Changed is not
                // raised.
                _daGuid = StructuralObject.SetValidValue(value, false, "daGuid");
                ReportPropertyChanged("daGuid");
            }
        }
    
        /// <summary>
        /// Nothing ties this date to dolg_alk_vegdat; either may be null, and an end earlier than
        /// the start is stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_kezddat
        {
            get
            {
                return _dolg_alk_kezddat;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_kezddat");
                // For a nullable DateTime, SetValidValue returns the value as passed, including
                // null, and does not adjust its Kind.
                _dolg_alk_kezddat = StructuralObject.SetValidValue(value, "dolg_alk_kezddat");
                ReportPropertyChanged("dolg_alk_kezddat");
            }
        }
    
        /// <summary>
        /// Paired with dolg_alk_kezddat by name only; no ordering rule between the two is enforced
        /// by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_vegdat
        {
            get
            {
                return _dolg_alk_vegdat;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_vegdat");
                _dolg_alk_vegdat = StructuralObject.SetValidValue(value, "dolg_alk_vegdat");
                ReportPropertyChanged("dolg_alk_vegdat");
            }
        }
    
        /// <summary>
        /// Nullable int; null and 0 are distinct stored values, and a new object holds null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> szerv_kod
        {
            get
            {
                return _szerv_kod;
            }
            set
            {
                ReportPropertyChanging("szerv_kod");
                _szerv_kod = StructuralObject.SetValidValue(value, "szerv_kod");
                ReportPropertyChanged("szerv_kod");
            }
        }
    
        /// <summary>
        /// Independent nullable date; no check relates it to dolg_alk_kilep or to the
        /// kezddat/vegdat pair.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_belep
        {
            get
            {
                return _dolg_alk_belep;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_belep");
                _dolg_alk_belep = StructuralObject.SetValidValue(value, "dolg_alk_belep");
                ReportPropertyChanged("dolg_alk_belep");
            }
        }
    
        /// <summary>
        /// Stored as given, even when it is earlier than dolg_alk_belep or when only one of the two
        /// is set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_kilep
        {
            get
            {
                return _dolg_alk_kilep;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_kilep");
                _dolg_alk_kilep = StructuralObject.SetValidValue(value, "dolg_alk_kilep");
                ReportPropertyChanged("dolg_alk_kilep");
            }
        }
    
        /// <summary>
        /// Nullable int code with no lookup or range check in this class; any int or null is
        /// accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> kilep_kod
        {
            get
            {
                return _kilep_kod;
            }
            set
            {
                ReportPropertyChanging("kilep_kod");
                _kilep_kod = StructuralObject.SetValidValue(value, "kilep_kod");
                ReportPropertyChanged("kilep_kod");
            }
        }
    
        /// <summary>
        /// Nullable string; the true flag below lets null through, and no length limit is checked
        /// here, so an overlong value is rejected only by the store when saved, if at all.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string dolg_alk_musz
        {
            get
            {
                return _dolg_alk_musz;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_musz");
                _dolg_alk_musz = StructuralObject.SetValidValue(value, true, "dolg_alk_musz");
                ReportPropertyChanged("dolg_alk_musz");
            }
        }
    
        #endregion

        /// <summary>
        /// Backing fields for the properties declared after the region; the same rule applies, and
        /// they are written only through their setters. _alk_nem_szuntmeg and _alk_kapcs are the
        /// only non-nullable value types among them and start at 0 until set.
        /// </summary>
        private Nullable<short> _dolg_alk_ora;
        private Nullable<int> _berez_kod;
        private string _dolg_alk_munk;
        private string _dolg_alk_megj;
        private string _hozott_alk_azon;
        private Nullable<decimal> _dolg_alk_adoe;
        private Nullable<short> _netto_adokedv;
        private Nullable<short> _dolg_alk_vall;
        private string _alkmin_kod;
        private string _bjogvisz_kod;
        private Nullable<global::System.DateTime> _dolg_alk_tevkezd;
        private Nullable<global::System.DateTime> _dolg_alk_tevveg;
        private Nullable<global::System.DateTime> _dolg_alk_hozdat;
        private Nullable<short> _dolg_alk_tr;
        private Nullable<global::System.DateTime> _hatar_datum;
        private Nullable<int> _alk_sorszam;
        private string _egyszeru_jelleg;
        private string _feor08_kod;
        private string _szakmakod08;
        private string _teaor_kod;
        private string _dolg_alk_tovabbi;
        private int _alk_nem_szuntmeg;
        private int _alk_kapcs;
        private Nullable<short> _dolg_alk_minber;
        private string _dolg_alk_egyeb;
        private string _feor_kod;
        private Nullable<short> _nem_csoportos;
        private Nullable<short> _foglforma;
        private Nullable<short> _mszerztip;
        private Nullable<short> _reszvenyes;
        private string _szakmakod25;
        private string _teaor25_kod;

        /// <summary>
        /// Nullable short, so values are limited to -32768 through 32767; the caller has to narrow
        /// a wider number before assigning it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> dolg_alk_ora
        {
            get
            {
                return _dolg_alk_ora;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_ora");
                _dolg_alk_ora = StructuralObject.SetValidValue(value, "dolg_alk_ora");
                ReportPropertyChanged("dolg_alk_ora");
            }
        }

        /// <summary>
        /// Nullable int; a new object holds null here until assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> berez_kod
        {
            get
            {
                return _berez_kod;
            }
            set
            {
                ReportPropertyChanging("berez_kod");
                _berez_kod = StructuralObject.SetValidValue(value, "berez_kod");
                ReportPropertyChanged("berez_kod");
            }
        }

        /// <summary>
        /// Strings in this block all pass true to SetValidValue, so null is accepted; content is
        /// not validated.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string dolg_alk_munk
        {
            get
            {
                return _dolg_alk_munk;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_munk");
                _dolg_alk_munk = StructuralObject.SetValidValue(value, true, "dolg_alk_munk");
                ReportPropertyChanged("dolg_alk_munk");
            }
        }

        /// <summary>
        /// No trimming, length or content check is applied; the string is stored as passed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string dolg_alk_megj
        {
            get
            {
                return _dolg_alk_megj;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_megj");
                _dolg_alk_megj = StructuralObject.SetValidValue(value, true, "dolg_alk_megj");
                ReportPropertyChanged("dolg_alk_megj");
            }
        }

        /// <summary>
        /// Nullable string stored unchanged; no link to alk_azon is checked here despite the
        /// similar name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string hozott_alk_azon
        {
            get
            {
                return _hozott_alk_azon;
            }
            set
            {
                ReportPropertyChanging("hozott_alk_azon");
                _hozott_alk_azon = StructuralObject.SetValidValue(value, true, "hozott_alk_azon");
                ReportPropertyChanged("hozott_alk_azon");
            }
        }

        /// <summary>
        /// Nullable decimal passed through SetValidValue unchanged; precision and scale are not
        /// checked in this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> dolg_alk_adoe
        {
            get
            {
                return _dolg_alk_adoe;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_adoe");
                _dolg_alk_adoe = StructuralObject.SetValidValue(value, "dolg_alk_adoe");
                ReportPropertyChanged("dolg_alk_adoe");
            }
        }

        /// <summary>
        /// Nullable short; the setter stores any value in short range, and null clears it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> netto_adokedv
        {
            get
            {
                return _netto_adokedv;
            }
            set
            {
                ReportPropertyChanging("netto_adokedv");
                _netto_adokedv = StructuralObject.SetValidValue(value, "netto_adokedv");
                ReportPropertyChanged("netto_adokedv");
            }
        }

        /// <summary>
        /// Nullable short, stored as given with no range check beyond the type's own.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> dolg_alk_vall
        {
            get
            {
                return _dolg_alk_vall;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_vall");
                _dolg_alk_vall = StructuralObject.SetValidValue(value, "dolg_alk_vall");
                ReportPropertyChanged("dolg_alk_vall");
            }
        }

        /// <summary>
        /// Nullable string code; the setter does not check it against any list of allowed codes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string alkmin_kod
        {
            get
            {
                return _alkmin_kod;
            }
            set
            {
                ReportPropertyChanging("alkmin_kod");
                _alkmin_kod = StructuralObject.SetValidValue(value, true, "alkmin_kod");
                ReportPropertyChanged("alkmin_kod");
            }
        }

        /// <summary>
        /// Nullable string code, stored as given; null is allowed by the true flag.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string bjogvisz_kod
        {
            get
            {
                return _bjogvisz_kod;
            }
            set
            {
                ReportPropertyChanging("bjogvisz_kod");
                _bjogvisz_kod = StructuralObject.SetValidValue(value, true, "bjogvisz_kod");
                ReportPropertyChanged("bjogvisz_kod");
            }
        }

        /// <summary>
        /// Start date of a pair with dolg_alk_tevveg; as with the other date pairs, no ordering
        /// between them is enforced.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_tevkezd
        {
            get
            {
                return _dolg_alk_tevkezd;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_tevkezd");
                _dolg_alk_tevkezd = StructuralObject.SetValidValue(value, "dolg_alk_tevkezd");
                ReportPropertyChanged("dolg_alk_tevkezd");
            }
        }

        /// <summary>
        /// End date stored as given, whether or not dolg_alk_tevkezd is set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_tevveg
        {
            get
            {
                return _dolg_alk_tevveg;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_tevveg");
                _dolg_alk_tevveg = StructuralObject.SetValidValue(value, "dolg_alk_tevveg");
                ReportPropertyChanged("dolg_alk_tevveg");
            }
        }

        /// <summary>
        /// Nullable date; a new object holds null here until assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolg_alk_hozdat
        {
            get
            {
                return _dolg_alk_hozdat;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_hozdat");
                _dolg_alk_hozdat = StructuralObject.SetValidValue(value, "dolg_alk_hozdat");
                ReportPropertyChanged("dolg_alk_hozdat");
            }
        }

        /// <summary>
        /// Nullable short, with no range or meaning enforced here beyond the short type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> dolg_alk_tr
        {
            get
            {
                return _dolg_alk_tr;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_tr");
                _dolg_alk_tr = StructuralObject.SetValidValue(value, "dolg_alk_tr");
                ReportPropertyChanged("dolg_alk_tr");
            }
        }

        /// <summary>
        /// Nullable date stored as given; the setter does not compare it with any other date in the
        /// entity.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> hatar_datum
        {
            get
            {
                return _hatar_datum;
            }
            set
            {
                ReportPropertyChanging("hatar_datum");
                _hatar_datum = StructuralObject.SetValidValue(value, "hatar_datum");
                ReportPropertyChanged("hatar_datum");
            }
        }

        /// <summary>
        /// Nullable int; no uniqueness or sequence is kept here, so duplicate values across
        /// entities are not detected by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> alk_sorszam
        {
            get
            {
                return _alk_sorszam;
            }
            set
            {
                ReportPropertyChanging("alk_sorszam");
                _alk_sorszam = StructuralObject.SetValidValue(value, "alk_sorszam");
                ReportPropertyChanged("alk_sorszam");
            }
        }

        /// <summary>
        /// Nullable string stored unchanged; null is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string egyszeru_jelleg
        {
            get
            {
                return _egyszeru_jelleg;
            }
            set
            {
                ReportPropertyChanging("egyszeru_jelleg");
                _egyszeru_jelleg = StructuralObject.SetValidValue(value, true, "egyszeru_jelleg");
                ReportPropertyChanged("egyszeru_jelleg");
            }
        }

        /// <summary>
        /// Nullable string code; no format check is made here, so any string or null is stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string feor08_kod
        {
            get
            {
                return _feor08_kod;
            }
            set
            {
                ReportPropertyChanging("feor08_kod");
                _feor08_kod = StructuralObject.SetValidValue(value, true, "feor08_kod");
                ReportPropertyChanged("feor08_kod");
            }
        }

        /// <summary>
        /// Nullable string code, stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string szakmakod08
        {
            get
            {
                return _szakmakod08;
            }
            set
            {
                ReportPropertyChanging("szakmakod08");
                _szakmakod08 = StructuralObject.SetValidValue(value, true, "szakmakod08");
                ReportPropertyChanged("szakmakod08");
            }
        }

        /// <summary>
        /// Nullable string code; the setter accepts any string or null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string teaor_kod
        {
            get
            {
                return _teaor_kod;
            }
            set
            {
                ReportPropertyChanging("teaor_kod");
                _teaor_kod = StructuralObject.SetValidValue(value, true, "teaor_kod");
                ReportPropertyChanged("teaor_kod");
            }
        }

        /// <summary>
        /// Nullable free-text string; no length check is made before storing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string dolg_alk_tovabbi
        {
            get
            {
                return _dolg_alk_tovabbi;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_tovabbi");
                _dolg_alk_tovabbi = StructuralObject.SetValidValue(value, true, "dolg_alk_tovabbi");
                ReportPropertyChanged("dolg_alk_tovabbi");
            }
        }

        /// <summary>
        /// Non-nullable int required by the factory; if a caller builds the entity with new
        /// instead, it stays 0 until assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int alk_nem_szuntmeg
        {
            get
            {
                return _alk_nem_szuntmeg;
            }
            set
            {
                ReportPropertyChanging("alk_nem_szuntmeg");
                _alk_nem_szuntmeg = StructuralObject.SetValidValue(value, "alk_nem_szuntmeg");
                ReportPropertyChanged("alk_nem_szuntmeg");
            }
        }

        /// <summary>
        /// Non-nullable int, also set by the factory; 0 is the value of a new object that skips the
        /// factory.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int alk_kapcs
        {
            get
            {
                return _alk_kapcs;
            }
            set
            {
                ReportPropertyChanging("alk_kapcs");
                _alk_kapcs = StructuralObject.SetValidValue(value, "alk_kapcs");
                ReportPropertyChanged("alk_kapcs");
            }
        }

        /// <summary>
        /// Nullable short; values outside short range cannot be assigned without a narrowing
        /// conversion by the caller.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> dolg_alk_minber
        {
            get
            {
                return _dolg_alk_minber;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_minber");
                _dolg_alk_minber = StructuralObject.SetValidValue(value, "dolg_alk_minber");
                ReportPropertyChanged("dolg_alk_minber");
            }
        }

        /// <summary>
        /// Nullable free-text string; stored as passed, and null is allowed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string dolg_alk_egyeb
        {
            get
            {
                return _dolg_alk_egyeb;
            }
            set
            {
                ReportPropertyChanging("dolg_alk_egyeb");
                _dolg_alk_egyeb = StructuralObject.SetValidValue(value, true, "dolg_alk_egyeb");
                ReportPropertyChanged("dolg_alk_egyeb");
            }
        }

        /// <summary>
        /// Nullable string code, independent of feor08_kod; neither setter reads or changes the
        /// other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string feor_kod
        {
            get
            {
                return _feor_kod;
            }
            set
            {
                ReportPropertyChanging("feor_kod");
                _feor_kod = StructuralObject.SetValidValue(value, true, "feor_kod");
                ReportPropertyChanged("feor_kod");
            }
        }

        /// <summary>
        /// Nullable short; any short or null is accepted and reported.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> nem_csoportos
        {
            get
            {
                return _nem_csoportos;
            }
            set
            {
                ReportPropertyChanging("nem_csoportos");
                _nem_csoportos = StructuralObject.SetValidValue(value, "nem_csoportos");
                ReportPropertyChanged("nem_csoportos");
            }
        }

        /// <summary>
        /// Nullable short stored as given, with no lookup against allowed values.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> foglforma
        {
            get
            {
                return _foglforma;
            }
            set
            {
                ReportPropertyChanging("foglforma");
                _foglforma = StructuralObject.SetValidValue(value, "foglforma");
                ReportPropertyChanged("foglforma");
            }
        }

        /// <summary>
        /// Nullable short; like the other setters, it reports a change even when the same value is
        /// reassigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> mszerztip
        {
            get
            {
                return _mszerztip;
            }
            set
            {
                ReportPropertyChanging("mszerztip");
                _mszerztip = StructuralObject.SetValidValue(value, "mszerztip");
                ReportPropertyChanged("mszerztip");
            }
        }

        /// <summary>
        /// Nullable short; null and 0 are kept as distinct values.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> reszvenyes
        {
            get
            {
                return _reszvenyes;
            }
            set
            {
                ReportPropertyChanging("reszvenyes");
                _reszvenyes = StructuralObject.SetValidValue(value, "reszvenyes");
                ReportPropertyChanged("reszvenyes");
            }
        }

        /// <summary>
        /// Nullable string code, separate from szakmakod08; each is stored independently.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string szakmakod25
        {
            get
            {
                return _szakmakod25;
            }
            set
            {
                ReportPropertyChanging("szakmakod25");
                _szakmakod25 = StructuralObject.SetValidValue(value, true, "szakmakod25");
                ReportPropertyChanged("szakmakod25");
            }
        }

        /// <summary>
        /// Nullable string code, separate from teaor_kod; setting one leaves the other untouched.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string teaor25_kod
        {
            get
            {
                return _teaor25_kod;
            }
            set
            {
                ReportPropertyChanging("teaor25_kod");
                _teaor25_kod = StructuralObject.SetValidValue(value, true, "teaor25_kod");
                ReportPropertyChanged("teaor25_kod");
            }
        }
    }
}
