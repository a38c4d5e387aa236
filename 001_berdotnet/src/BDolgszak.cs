/*
 * Declares the BDolgszak entity, whose key is the pair dolg_kod and bdsz_azon. It also has a
 * required Int32 szakk_azon, a nullable date and three nullable strings. Setters follow one
 * pattern: a partial Changing hook, ReportPropertyChanging, StructuralObject.SetValidValue, the
 * field write, ReportPropertyChanged and a partial Changed hook. This lets the ObjectContext
 * change tracker and bound listeners observe each write. The factory sets only the three
 * non-nullable integers, and everything else stays null until it is assigned.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
    {
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="BDolgszak")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class BDolgszak : EntityObject
        {
        /// <summary>
        /// Both key parts together identify the entity, so two factory calls with identical
        /// dolg_kod and bdsz_azon arguments build entities with the same key. If no call is made,
        /// each key part keeps its default of 0.
        /// </summary>
        public static BDolgszak CreateBDolgszak(global::System.Int32 dolg_kod, global::System.Int32 bdsz_azon, global::System.Int32 szakk_azon)
            {
            BDolgszak bDolgszak=new BDolgszak();
            bDolgszak.dolg_kod=dolg_kod;
            bDolgszak.bdsz_azon=bdsz_azon;
            bDolgszak.szakk_azon=szakk_azon;
            return bDolgszak;
            }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 dolg_kod
            {
            get
                {
                return _dolg_kod;
                }
            set
                {
                // The guard lets code reassign an unchanged key part without any notification.
                // Setting dolg_kod to 5 when it already holds 5 does nothing, while setting it to
                // 6 runs the full sequence.
                if (_dolg_kod!=value)
                    {
                    // The Changing hook runs before the field changes, so an implementation can
                    // still read the old value from _dolg_kod and compare it with value.
                    OndolgkodChanging(value);
                    ReportPropertyChanging("dolg_kod");
                    // For a non-nullable Int32, SetValidValue returns the value as given, so any
                    // int, including 0 and negatives, is accepted.
                    _dolg_kod=StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgkodChanged();
                    }
                }
            }
        private global::System.Int32 _dolg_kod;
        partial void OndolgkodChanging(global::System.Int32 value);
        partial void OndolgkodChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 bdsz_azon
            {
            get
                {
                return _bdsz_azon;
                }
            set
                {
                // This is the same guard as on dolg_kod: the composite key reports a change only
                // when this part actually differs.
                if (_bdsz_azon!=value)
                    {
                    Onbdsz_azonChanging(value);
                    ReportPropertyChanging("bdsz_azon");
                    _bdsz_azon=StructuralObject.SetValidValue(value, "bdsz_azon");
                    ReportPropertyChanged("bdsz_azon");
                    Onbdsz_azonChanged();
                    }
                }
            }
        private global::System.Int32 _bdsz_azon;
        partial void Onbdsz_azonChanging(global::System.Int32 value);
        partial void Onbdsz_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 szakk_azon
            {
            get
                {
                return _szakk_azon;
                }
            set
                {
                // szakk_azon is required but is not part of the key, so it has no guard. Every
                // assignment, even of the current value, raises both notifications.
                OnszakkazonChanging(value);
                ReportPropertyChanging("szakk_azon");
                _szakk_azon=StructuralObject.SetValidValue(value, "szakk_azon");
                ReportPropertyChanged("szakk_azon");
                OnszakkazonChanged();
                }
            }
        private global::System.Int32 _szakk_azon;
        partial void OnszakkazonChanging(global::System.Int32 value);
        partial void OnszakkazonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dolgszak_datum
            {
            get
                {
                return _dolgszak_datum;
                }
            set
                {
                OndolgszakdatumChanging(value);
                ReportPropertyChanging("dolgszak_datum");
                // The column is nullable, so a null date passes through unchanged instead of being
                // replaced.
                _dolgszak_datum=StructuralObject.SetValidValue(value, "dolgszak_datum");
                ReportPropertyChanged("dolgszak_datum");
                OndolgszakdatumChanged();
                }
            }
        private Nullable<global::System.DateTime> _dolgszak_datum;
        partial void OndolgszakdatumChanging(Nullable<global::System.DateTime> value);
        partial void OndolgszakdatumChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String vegzettseg
            {
            get
                {
                return _vegzettseg;
                }
            set
                {
                OnvegzettsegChanging(value);
                ReportPropertyChanging("vegzettseg");
                // The true argument allows null, so clearing vegzettseg to null is accepted
                // instead of raising a ConstraintException.
                _vegzettseg=StructuralObject.SetValidValue(value, true, "vegzettseg");
                ReportPropertyChanged("vegzettseg");
                OnvegzettsegChanged();
                }
            }
        private global::System.String _vegzettseg;
        partial void OnvegzettsegChanging(global::System.String value);
        partial void OnvegzettsegChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String kibocsato
            {
            get
                {
                return _kibocsato;
                }
            set
                {
                OnkibocsatoChanging(value);
                ReportPropertyChanging("kibocsato");
                _kibocsato=StructuralObject.SetValidValue(value, true, "kibocsato");
                ReportPropertyChanged("kibocsato");
                OnkibocsatoChanged();
                }
            }
        private global::System.String _kibocsato;
        partial void OnkibocsatoChanging(global::System.String value);
        partial void OnkibocsatoChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String okiratsz
            {
            get
                {
                return _okiratsz;
                }
            set
                {
                OnokiratszChanging(value);
                ReportPropertyChanging("okiratsz");
                // Like vegzettseg and kibocsato, okiratsz accepts both null and the empty string.
                _okiratsz=StructuralObject.SetValidValue(value, true, "okiratsz");
                ReportPropertyChanged("okiratsz");
                OnokiratszChanged();
                }
            }
        private global::System.String _okiratsz;
        partial void OnokiratszChanging(global::System.String value);
        partial void OnokiratszChanged();
        }
    }
