/*
 * Seven Entity Framework entity classes (ObjectContext style) map rows of the BerCegModel
 * conceptual model onto objects that the framework can track, save and serialize. All of them
 * derive from EntityObject and follow the same pattern: a static factory fills the non-nullable
 * properties, and every property setter wraps the field write in ReportPropertyChanging /
 * ReportPropertyChanged so the change tracker records the old and new values. Setters of key
 * properties skip the notification when the value is unchanged, while non-key setters always
 * report. StructuralObject.SetValidValue sits between the incoming value and the backing field,
 * and for strings its boolean argument decides whether null is accepted.
 */
namespace berdotnet
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Entity with a three-part composite key (dolg_alk_id, fej_datum, m_kod), so two rows may
    /// share an id and a date as long as m_kod differs; the two decimal values are optional.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Mfelb")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Mfelb : EntityObject
    {
        /// <summary>
        /// Fills only the three key properties, which are exactly the non-nullable ones;
        /// Felbont_ertek and felbont_szaz stay null until set. Each assignment goes through the
        /// setter, so on a new object a zero id or default DateTime matches the field's initial
        /// value and raises no change notification.
        /// </summary>
        public static Mfelb CreateMfelb(int dolg_alk_id, global::System.DateTime fej_datum, string m_kod)
        {
            Mfelb mfelb = new Mfelb();
            mfelb.dolg_alk_id = dolg_alk_id;
            mfelb.fej_datum = fej_datum;
            mfelb.m_kod = m_kod;
            return mfelb;
        }
        /// <summary>
        /// The attributes mark this as part of the entity key and non-nullable; Entity Framework
        /// uses them to build the EntityKey, and DataMember includes it in data-contract
        /// serialization.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                // Assigning the value the property already holds does nothing, so a tracked entity
                // is not told that a key member changed. Entity Framework refuses key changes on
                // attached entities that are not newly added, so this guard matters when code
                // reassigns the same key.
                if (_dolg_alk_id != value)
                {
                    // The string passed here must match the property name exactly, because the
                    // change tracker looks the member up by that name to record its original
                    // value.
                    ReportPropertyChanging("dolg_alk_id");
                    // For a non-nullable value type SetValidValue returns the value unchanged; it
                    // is called for uniformity with the nullable and string overloads.
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private int _dolg_alk_id;
        #region Primitive Properties
        /// <summary>
        /// Second key member, so it must be set before the entity is attached or saved; an unset
        /// value remains DateTime.MinValue.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    _fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                    ReportPropertyChanged("fej_datum");
                }
            }
        }
        private global::System.DateTime _fej_datum;
    
        /// <summary>
        /// Third key member, a string that the model forbids to be null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string m_kod
        {
            get
            {
                return _m_kod;
            }
            set
            {
                if (_m_kod != value)
                {
                    ReportPropertyChanging("m_kod");
                    // Passing false makes SetValidValue reject null with an exception. The guard
                    // above runs first, though: on a fresh object the field is already null, so
                    // assigning null is skipped without the check.
                    _m_kod = StructuralObject.SetValidValue(value, false, "m_kod");
                    ReportPropertyChanged("m_kod");
                }
            }
        }
        private string _m_kod;
    
        /// <summary>
        /// Optional, non-key value. Its setter has no equality guard, so even assigning the same
        /// value raises a change notification and the entity can become Modified without its data
        /// changing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Felbont_ertek
        {
            get
            {
                return _Felbont_ertek;
            }
            set
            {
                ReportPropertyChanging("Felbont_ertek");
                // The Nullable<decimal> overload accepts null and stores the value as given.
                _Felbont_ertek = StructuralObject.SetValidValue(value, "Felbont_ertek");
                ReportPropertyChanged("Felbont_ertek");
            }
        }
        private Nullable<decimal> _Felbont_ertek;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> felbont_szaz
        {
            get
            {
                return _felbont_szaz;
            }
            set
            {
                ReportPropertyChanging("felbont_szaz");
                _felbont_szaz = StructuralObject.SetValidValue(value, "felbont_szaz");
                ReportPropertyChanged("felbont_szaz");
            }
        }
        private Nullable<decimal> _felbont_szaz;
        #endregion
    
    }
    
    /// <summary>
    /// Entity keyed by dolg_alk_id and m_kod only, without a date; it carries the same two optional
    /// decimals as Mfelb, so one row per id and code is allowed.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="MfelbElokesz")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class MfelbElokesz : EntityObject
    {
        /// <summary>
        /// Sets the two key members; felbont_ertek and felbont_szaz start as null.
        /// </summary>
        public static MfelbElokesz CreateMfelbElokesz(int dolg_alk_id, string m_kod)
        {
            MfelbElokesz mfelbElokesz = new MfelbElokesz();
            mfelbElokesz.dolg_alk_id = dolg_alk_id;
            mfelbElokesz.m_kod = m_kod;
            return mfelbElokesz;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                // Same guard as the other key setters: an equal value produces no notification and
                // leaves the field untouched.
                if (_dolg_alk_id != value)
                {
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }
        private int _dolg_alk_id;
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string m_kod
        {
            get
            {
                return _m_kod;
            }
            set
            {
                if (_m_kod != value)
                {
                    ReportPropertyChanging("m_kod");
                    // False forbids null, as for Mfelb.m_kod; the check is reached only when the
                    // new value differs from the current one.
                    _m_kod = StructuralObject.SetValidValue(value, false, "m_kod");
                    ReportPropertyChanged("m_kod");
                }
            }
        }
        private string _m_kod;
    
        /// <summary>
        /// Nullable decimal without a guard, so each assignment is reported to the tracker.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> felbont_ertek
        {
            get
            {
                return _felbont_ertek;
            }
            set
            {
                ReportPropertyChanging("felbont_ertek");
                _felbont_ertek = StructuralObject.SetValidValue(value, "felbont_ertek");
                ReportPropertyChanged("felbont_ertek");
            }
        }
        private Nullable<decimal> _felbont_ertek;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> felbont_szaz
        {
            get
            {
                return _felbont_szaz;
            }
            set
            {
                ReportPropertyChanging("felbont_szaz");
                _felbont_szaz = StructuralObject.SetValidValue(value, "felbont_szaz");
                ReportPropertyChanged("felbont_szaz");
            }
        }
        private Nullable<decimal> _felbont_szaz;
        #endregion
    
    }
    
    /// <summary>
    /// Entity keyed by dolg_alk_id together with mt_id. It holds one required date (mt_naptol),
    /// three optional dates, three optional strings, an optional short, an optional decimal and a
    /// required short (mt_tipus).
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Mteremt")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Mteremt : EntityObject
    {
        /// <summary>
        /// Sets the two key members plus mt_naptol and mt_tipus, the only non-key properties marked
        /// non-nullable; every other property starts as null. For example, CreateMteremt(5, 1,
        /// date, 2) yields an object whose mt_ig6, mt_megszok and mt_megj are all null.
        /// </summary>
        public static Mteremt CreateMteremt(int dolg_alk_id, int mt_id, global::System.DateTime mt_naptol, short mt_tipus)
        {
            Mteremt mteremt = new Mteremt();
            mteremt.dolg_alk_id = dolg_alk_id;
            mteremt.mt_id = mt_id;
            mteremt.mt_naptol = mt_naptol;
            mteremt.mt_tipus = mt_tipus;
            return mteremt;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_alk_id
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
        private int _dolg_alk_id;
    
        /// <summary>
        /// Second key member; because it is an int, an unassigned value is 0, and assigning 0 to a
        /// new object raises no notification.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int mt_id
        {
            get
            {
                return _mt_id;
            }
            set
            {
                if (_mt_id != value)
                {
                    ReportPropertyChanging("mt_id");
                    _mt_id = StructuralObject.SetValidValue(value, "mt_id");
                    ReportPropertyChanged("mt_id");
                }
            }
        }
        private int _mt_id;
        #region Primitive Properties
        /// <summary>
        /// Required but not part of the key, so the setter has no equality guard and always reports
        /// the change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime mt_naptol
        {
            get
            {
                return _mt_naptol;
            }
            set
            {
                ReportPropertyChanging("mt_naptol");
                _mt_naptol = StructuralObject.SetValidValue(value, "mt_naptol");
                ReportPropertyChanged("mt_naptol");
            }
        }
        private global::System.DateTime _mt_naptol;
    
        /// <summary>
        /// Optional date; null is stored as given, and the setter reports even when the value is
        /// unchanged.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> mt_ig6
        {
            get
            {
                return _mt_ig6;
            }
            set
            {
                ReportPropertyChanging("mt_ig6");
                _mt_ig6 = StructuralObject.SetValidValue(value, "mt_ig6");
                ReportPropertyChanged("mt_ig6");
            }
        }
        private Nullable<global::System.DateTime> _mt_ig6;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> mt_ig9
        {
            get
            {
                return _mt_ig9;
            }
            set
            {
                ReportPropertyChanging("mt_ig9");
                _mt_ig9 = StructuralObject.SetValidValue(value, "mt_ig9");
                ReportPropertyChanged("mt_ig9");
            }
        }
        private Nullable<global::System.DateTime> _mt_ig9;
    
        /// <summary>
        /// Passing true lets SetValidValue accept null, matching IsNullable=true on the attribute.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string mt_szerzsz
        {
            get
            {
                return _mt_szerzsz;
            }
            set
            {
                ReportPropertyChanging("mt_szerzsz");
                _mt_szerzsz = StructuralObject.SetValidValue(value, true, "mt_szerzsz");
                ReportPropertyChanged("mt_szerzsz");
            }
        }
        private string _mt_szerzsz;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string mt_jaras
        {
            get
            {
                return _mt_jaras;
            }
            set
            {
                ReportPropertyChanging("mt_jaras");
                _mt_jaras = StructuralObject.SetValidValue(value, true, "mt_jaras");
                ReportPropertyChanged("mt_jaras");
            }
        }
        private string _mt_jaras;
    
        /// <summary>
        /// Optional short; the nullable overload of SetValidValue passes null through.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> mt_megszok
        {
            get
            {
                return _mt_megszok;
            }
            set
            {
                ReportPropertyChanging("mt_megszok");
                _mt_megszok = StructuralObject.SetValidValue(value, "mt_megszok");
                ReportPropertyChanged("mt_megszok");
            }
        }
        private Nullable<short> _mt_megszok;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> mt_megszdat
        {
            get
            {
                return _mt_megszdat;
            }
            set
            {
                ReportPropertyChanging("mt_megszdat");
                _mt_megszdat = StructuralObject.SetValidValue(value, "mt_megszdat");
                ReportPropertyChanged("mt_megszdat");
            }
        }
        private Nullable<global::System.DateTime> _mt_megszdat;
    
        /// <summary>
        /// Optional decimal, handled the same way as the other nullable value types.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> mt_igenyelt
        {
            get
            {
                return _mt_igenyelt;
            }
            set
            {
                ReportPropertyChanging("mt_igenyelt");
                _mt_igenyelt = StructuralObject.SetValidValue(value, "mt_igenyelt");
                ReportPropertyChanged("mt_igenyelt");
            }
        }
        private Nullable<decimal> _mt_igenyelt;
    
        /// <summary>
        /// Nullable string; true in the SetValidValue call allows null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string mt_megj
        {
            get
            {
                return _mt_megj;
            }
            set
            {
                ReportPropertyChanging("mt_megj");
                _mt_megj = StructuralObject.SetValidValue(value, true, "mt_megj");
                ReportPropertyChanged("mt_megj");
            }
        }
        private string _mt_megj;
    
        /// <summary>
        /// Required short outside the key; the factory always assigns it, and later assignments are
        /// reported without comparing to the old value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short mt_tipus
        {
            get
            {
                return _mt_tipus;
            }
            set
            {
                ReportPropertyChanging("mt_tipus");
                _mt_tipus = StructuralObject.SetValidValue(value, "mt_tipus");
                ReportPropertyChanged("mt_tipus");
            }
        }
        private short _mt_tipus;
        #endregion
    
    }
    
    /// <summary>
    /// Entity keyed by a single string, munkaszam, with two optional strings and an optional short.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Munksz")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Munksz : EntityObject
    {
        /// <summary>
        /// Because the field starts as null, CreateMunksz(null) leaves the guard false and returns
        /// an object whose key is null without SetValidValue raising; a non-null argument goes
        /// through the non-nullable check.
        /// </summary>
        public static Munksz CreateMunksz(string munkaszam)
        {
            Munksz munksz = new Munksz();
            munksz.munkaszam = munkaszam;
            return munksz;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string munkaszam
        {
            get
            {
                return _munkaszam;
            }
            set
            {
                // String inequality here compares contents, so assigning an equal string instance
                // produces no notification.
                if (_munkaszam != value)
                {
                    ReportPropertyChanging("munkaszam");
                    // False rejects null, but only when the incoming value differs from the
                    // current one.
                    _munkaszam = StructuralObject.SetValidValue(value, false, "munkaszam");
                    ReportPropertyChanged("munkaszam");
                }
            }
        }
        private string _munkaszam;
        #region Primitive Properties
        /// <summary>
        /// Optional string; true in SetValidValue permits null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string munksz_megnev
        {
            get
            {
                return _munksz_megnev;
            }
            set
            {
                ReportPropertyChanging("munksz_megnev");
                _munksz_megnev = StructuralObject.SetValidValue(value, true, "munksz_megnev");
                ReportPropertyChanged("munksz_megnev");
            }
        }
        private string _munksz_megnev;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string munksz_idegen
        {
            get
            {
                return _munksz_idegen;
            }
            set
            {
                ReportPropertyChanging("munksz_idegen");
                _munksz_idegen = StructuralObject.SetValidValue(value, true, "munksz_idegen");
                ReportPropertyChanged("munksz_idegen");
            }
        }
        private string _munksz_idegen;
    
        /// <summary>
        /// Optional short; every assignment is reported.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> munksz_haszn
        {
            get
            {
                return _munksz_haszn;
            }
            set
            {
                ReportPropertyChanging("munksz_haszn");
                _munksz_haszn = StructuralObject.SetValidValue(value, "munksz_haszn");
                ReportPropertyChanged("munksz_haszn");
            }
        }
        private Nullable<short> _munksz_haszn;
        #endregion
    
    }
    
    /// <summary>
    /// Entity keyed by dolg_alk_id and the erv_kezd date, so each id can hold several rows
    /// distinguished by start date; telephely_id and veszelyes are required, megj is optional.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="MunkVegHely")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class MunkVegHely : EntityObject
    {
        /// <summary>
        /// Assigns the two key members and the two required non-key members; megj stays null.
        /// </summary>
        public static MunkVegHely CreateMunkVegHely(int dolg_alk_id, global::System.DateTime erv_kezd, int telephely_id, short veszelyes)
        {
            MunkVegHely munkVegHely = new MunkVegHely();
            munkVegHely.dolg_alk_id = dolg_alk_id;
            munkVegHely.erv_kezd = erv_kezd;
            munkVegHely.telephely_id = telephely_id;
            munkVegHely.veszelyes = veszelyes;
            return munkVegHely;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_alk_id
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
        private int _dolg_alk_id;
    
        /// <summary>
        /// Second key member, protected by the same equality guard as dolg_alk_id.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime erv_kezd
        {
            get
            {
                return _erv_kezd;
            }
            set
            {
                if (_erv_kezd != value)
                {
                    ReportPropertyChanging("erv_kezd");
                    _erv_kezd = StructuralObject.SetValidValue(value, "erv_kezd");
                    ReportPropertyChanged("erv_kezd");
                }
            }
        }
        private global::System.DateTime _erv_kezd;
        #region Primitive Properties
        /// <summary>
        /// Required int outside the key; no guard, so each assignment marks the property as
        /// changed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int telephely_id
        {
            get
            {
                return _telephely_id;
            }
            set
            {
                ReportPropertyChanging("telephely_id");
                _telephely_id = StructuralObject.SetValidValue(value, "telephely_id");
                ReportPropertyChanged("telephely_id");
            }
        }
        private int _telephely_id;
    
        /// <summary>
        /// Optional string; true in SetValidValue allows null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string megj
        {
            get
            {
                return _megj;
            }
            set
            {
                ReportPropertyChanging("megj");
                _megj = StructuralObject.SetValidValue(value, true, "megj");
                ReportPropertyChanged("megj");
            }
        }
        private string _megj;
    
        /// <summary>
        /// Required short; the factory sets it and the setter reports every later assignment.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short veszelyes
        {
            get
            {
                return _veszelyes;
            }
            set
            {
                ReportPropertyChanging("veszelyes");
                _veszelyes = StructuralObject.SetValidValue(value, "veszelyes");
                ReportPropertyChanged("veszelyes");
            }
        }
        private short _veszelyes;
        #endregion
    
    }
    
    /// <summary>
    /// Entity keyed by the date alone, so the model allows at most one row per datum value, each
    /// with a required short naptipus.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="NaptarElter")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class NaptarElter : EntityObject
    {
        /// <summary>
        /// Sets both properties, the key and the only non-key one, so a new object is complete.
        /// </summary>
        public static NaptarElter CreateNaptarElter(global::System.DateTime datum, short naptipus)
        {
            NaptarElter naptarElter = new NaptarElter();
            naptarElter.datum = datum;
            naptarElter.naptipus = naptipus;
            return naptarElter;
        }
        /// <summary>
        /// Sole key member; the full DateTime, including any time part, forms the key, so values
        /// differing only in time count as different keys.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime datum
        {
            get
            {
                return _datum;
            }
            set
            {
                if (_datum != value)
                {
                    ReportPropertyChanging("datum");
                    _datum = StructuralObject.SetValidValue(value, "datum");
                    ReportPropertyChanged("datum");
                }
            }
        }
        private global::System.DateTime _datum;
        #region Primitive Properties
        /// <summary>
        /// Required short; assignments are always reported.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short naptipus
        {
            get
            {
                return _naptipus;
            }
            set
            {
                ReportPropertyChanging("naptipus");
                _naptipus = StructuralObject.SetValidValue(value, "naptipus");
                ReportPropertyChanged("naptipus");
            }
        }
        private short _naptipus;
        #endregion
    
    }
    
    /// <summary>
    /// Entity keyed by dolg_alk_id plus kezd_dat, carrying one optional decimal.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Normativa")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Normativa : EntityObject
    {
        /// <summary>
        /// Sets the two key members; the normativa value stays null until assigned.
        /// </summary>
        public static Normativa CreateNormativa(int dolg_alk_id, global::System.DateTime kezd_dat)
        {
            Normativa normativa = new Normativa();
            normativa.dolg_alk_id = dolg_alk_id;
            normativa.kezd_dat = kezd_dat;
            return normativa;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_alk_id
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
        private int _dolg_alk_id;
    
        /// <summary>
        /// Second key member; an unset value remains DateTime.MinValue, and assigning that value to
        /// a new object is skipped by the guard.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime kezd_dat
        {
            get
            {
                return _kezd_dat;
            }
            set
            {
                if (_kezd_dat != value)
                {
                    ReportPropertyChanging("kezd_dat");
                    _kezd_dat = StructuralObject.SetValidValue(value, "kezd_dat");
                    ReportPropertyChanged("kezd_dat");
                }
            }
        }
        private global::System.DateTime _kezd_dat;
        #region Primitive Properties
        /// <summary>
        /// Optional decimal; the property name differs in case from the class name, so the two do
        /// not clash in C#. Assignments are reported without an equality check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> normativa
        {
            get
            {
                return _normativa;
            }
            set
            {
                ReportPropertyChanging("normativa");
                _normativa = StructuralObject.SetValidValue(value, "normativa");
                ReportPropertyChanged("normativa");
            }
        }
        private Nullable<decimal> _normativa;
        #endregion
    
    }
}
