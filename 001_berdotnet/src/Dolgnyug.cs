/*
 * Maps one row of the BerCegModel entity Dolgnyug onto an Entity Framework EntityObject keyed by
 * dolg_kod and dny_id. The factory assigns the two keys and the required dny_naptol through the
 * setters, leaving the nullable dny_napig and dny_statusz empty. Each setter calls a Changing
 * hook, reports the pending change, stores the value via SetValidValue, reports completion and
 * calls a Changed hook. Only the key setters test for an unchanged value first.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "Dolgnyug")]
    [DataContract(IsReference = true)]
    public partial class Dolgnyug : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Létrehoz egy új Dolgnyug objektumot.
        /// </summary>
        /// <param name="dolg_kod">A dolg_kod tulajdonság kezdeti értéke.</param>
        /// <param name="dny_id">A dny_id tulajdonság kezdeti értéke.</param>
        /// <param name="dny_naptol">A dny_naptol tulajdonság kezdeti értéke.</param>
        public static Dolgnyug CreateDolgnyug(global::System.Int32 dolg_kod, global::System.Int32 dny_id, global::System.DateTime dny_naptol)
        {
            // Setting values through the properties means a created object already carries change
            // reports for dny_naptol and for any key that differs from 0.
            Dolgnyug dolgnyug = new Dolgnyug();
            dolgnyug.dolg_kod = dolg_kod;
            dolgnyug.dny_id = dny_id;
            dolgnyug.dny_naptol = dny_naptol;
            return dolgnyug;
        }
        #endregion
        #region simple Properties
        
        /// <summary>
        /// This is part of the two-column key, and the getter returns the backing field without any
        /// lookup.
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
                // The equality test guards the whole notification sequence, so neither the hooks
                // nor the tracker see a key write that changes nothing.
                if (_dolg_kod != value)
                {
                    OndolgKodChanging(value);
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
        public global::System.Int32 dny_id
        {
            get
            {
                return _dny_id;
            }
            set
            {
                if (_dny_id != value)
                {
                    OndnyIdChanging(value);
                    // The name string passed to the reports must match the property name so the
                    // tracker can find the member.
                    ReportPropertyChanging("dny_id");
                    _dny_id = StructuralObject.SetValidValue(value, "dny_id");
                    ReportPropertyChanged("dny_id");
                    OndnyIdChanged();
                }
            }
        }
        private global::System.Int32 _dny_id;
        partial void OndnyIdChanging(global::System.Int32 value);
        partial void OndnyIdChanged();
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime dny_naptol
        {
            get
            {
                return _dny_naptol;
            }
            set
            {
                // There is no guard here, so setting dny_naptol to its current date still reports
                // a change.
                OndnyNaptolChanging(value);
                ReportPropertyChanging("dny_naptol");
                _dny_naptol = StructuralObject.SetValidValue(value, "dny_naptol");
                ReportPropertyChanged("dny_naptol");
                OndnyNaptolChanged();
            }
        }
        /// <summary>
        /// This holds DateTime's default until the factory or a caller assigns it.
        /// </summary>
        private global::System.DateTime _dny_naptol;
        partial void OndnyNaptolChanging(global::System.DateTime value);
        partial void OndnyNaptolChanged();
        
        /// <summary>
        /// The setter stores any value, including null, without comparing it to dny_naptol.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> dny_napig
        {
            get
            {
                return _dny_napig;
            }
            set
            {
                OndnyNapigChanging(value);
                ReportPropertyChanging("dny_napig");
                _dny_napig = StructuralObject.SetValidValue(value, "dny_napig");
                ReportPropertyChanged("dny_napig");
                OndnyNapigChanged();
            }
        }
        private Nullable<global::System.DateTime> _dny_napig;
        partial void OndnyNapigChanging(Nullable<global::System.DateTime> value);
        partial void OndnyNapigChanged();
        
        /// <summary>
        /// This nullable Int16 is stored as passed, and null and any short value are accepted.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> dny_statusz
        {
            get
            {
                return _dny_statusz;
            }
            set
            {
                OndnyStatuszChanging(value);
                ReportPropertyChanging("dny_statusz");
                _dny_statusz = StructuralObject.SetValidValue(value, "dny_statusz");
                ReportPropertyChanged("dny_statusz");
                OndnyStatuszChanged();
            }
        }
        private Nullable<global::System.Int16> _dny_statusz;
        /// <summary>
        /// These hooks surround the dny_statusz write, and unimplemented partial methods are
        /// dropped together with their calls.
        /// </summary>
        partial void OndnyStatuszChanging(Nullable<global::System.Int16> value);
        partial void OndnyStatuszChanged();
        #endregion
    }
}
