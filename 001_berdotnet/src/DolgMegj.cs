/*
 * Maps one row of the BerCegModel entity DolgMegj onto an Entity Framework EntityObject keyed by
 * the pair dolg_kod and megj_azon. The factory sets both keys and the required megj_datum through
 * the property setters, and leaves the nullable string megj null. Every setter reports the change
 * to the tracker around the field write, and the two key setters skip the report when the value is
 * unchanged.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "DolgMegj")]
    [DataContract(IsReference = true)]
    public partial class DolgMegj : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Létrehoz egy új DolgMegj objektumot.
        /// </summary>
        /// <param name="dolg_kod">A dolg_kod tulajdonság kezdeti értéke.</param>
        /// <param name="megj_azon">A megj_azon tulajdonság kezdeti értéke.</param>
        /// <param name="megj_datum">A megj_datum tulajdonság kezdeti értéke.</param>
        public static DolgMegj CreateDolgMegj(global::System.Int32 dolg_kod, global::System.Int32 megj_azon, global::System.DateTime megj_datum)
        {
            // For example, CreateDolgMegj(7, 0, d) reports dolg_kod because 7 differs from 0 and
            // skips megj_azon because 0 equals its default. It always reports megj_datum.
            DolgMegj dolgMegj = new DolgMegj();
            dolgMegj.dolg_kod = dolg_kod;
            dolgMegj.megj_azon = megj_azon;
            dolgMegj.megj_datum = megj_datum;
            return dolgMegj;
        }
        #endregion
        #region simple Properties
        
        /// <summary>
        /// In this two-part key, two rows may share a dolg_kod as long as megj_azon differs.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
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
                    OndolgKodChanging(value);
                    // This is reported before the write so the old value can be captured, and the
                    // matching Changed report follows it.
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                    OndolgKodChanged();
                }
            }
        }
        private global::System.Int32 _dolg_kod;
        partial void OndolgKodChanging(global::System.Int32 value);
        partial void OndolgKodChanged();
        
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 megj_azon
        {
            get
            {
                return _megj_azon;
            }
            set
            {
                if (_megj_azon != value)
                {
                    OnmegjAzonChanging(value);
                    ReportPropertyChanging("megj_azon");
                    _megj_azon = StructuralObject.SetValidValue(value, "megj_azon");
                    ReportPropertyChanged("megj_azon");
                    OnmegjAzonChanged();
                }
            }
        }
        private global::System.Int32 _megj_azon;
        partial void OnmegjAzonChanging(global::System.Int32 value);
        partial void OnmegjAzonChanged();
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime megj_datum
        {
            get
            {
                return _megj_datum;
            }
            // This non-key date has no equality guard, so reassigning the same value still counts
            // as a change.
            set
            {
                OnmegjDatumChanging(value);
                ReportPropertyChanging("megj_datum");
                _megj_datum = StructuralObject.SetValidValue(value, "megj_datum");
                ReportPropertyChanged("megj_datum");
                OnmegjDatumChanged();
            }
        }
        /// <summary>
        /// An object built without the factory holds DateTime's default here.
        /// </summary>
        private global::System.DateTime _megj_datum;
        partial void OnmegjDatumChanging(global::System.DateTime value);
        partial void OnmegjDatumChanged();
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String megj
        {
            get
            {
                return _megj;
            }
            set
            {
                OnmegjChanging(value);
                ReportPropertyChanging("megj");
                // Passing true allows null strings, and this setter stores the value without any
                // length check.
                _megj = StructuralObject.SetValidValue(value, true, "megj");
                ReportPropertyChanged("megj");
                OnmegjChanged();
            }
        }
        private global::System.String _megj;
        /// <summary>
        /// These hooks are optional, and an unimplemented partial method disappears along with
        /// every call to it.
        /// </summary>
        partial void OnmegjChanging(global::System.String value);
        partial void OnmegjChanged();
        #endregion
    }
}
