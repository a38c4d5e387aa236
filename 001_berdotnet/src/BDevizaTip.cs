/*
 * Defines the BDevizaTip entity of the BerCegModel model on top of the Entity Framework
 * ObjectContext base class EntityObject. Every setter runs the same sequence: a partial Changing
 * hook, ReportPropertyChanging, validation by StructuralObject.SetValidValue, the field write,
 * ReportPropertyChanged and a partial Changed hook. The change tracker and any PropertyChanged
 * listeners therefore see every write. The static factory fills only devrovnev, which is the
 * entity key and the one non-nullable property.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
    {
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="BDevizaTip")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class BDevizaTip : EntityObject
        {
        /// <summary>
        /// devrovnev is validated as non-nullable, so passing null makes SetValidValue throw a
        /// ConstraintException, and no instance is returned.
        /// </summary>
        public static BDevizaTip CreateBDevizaTip(global::System.String devrovnev)
            {
            BDevizaTip bDevizaTip=new BDevizaTip();
            bDevizaTip.devrovnev=devrovnev;
            return bDevizaTip;
            }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String devrovnev
            {
            get
                {
                return _devrovnev;
                }
            set
                {
                // String inequality compares content, so reassigning the same text from another
                // string instance skips every notification. A value that differs only in letter
                // case does count as a change.
                if (_devrovnev!=value)
                    {
                    OndevrovnevChanging(value);
                    ReportPropertyChanging("devrovnev");
                    _devrovnev=StructuralObject.SetValidValue(value, false, "devrovnev");
                    ReportPropertyChanged("devrovnev");
                    OndevrovnevChanged();
                    }
                }
            }
        private global::System.String _devrovnev;
        partial void OndevrovnevChanging(global::System.String value);
        partial void OndevrovnevChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String devnev
            {
            get
                {
                return _devnev;
                }
            set
                {
                // devnev is not a key, so there is no equality guard, and writing the value it
                // already holds still raises both notifications.
                OndevnevChanging(value);
                ReportPropertyChanging("devnev");
                _devnev=StructuralObject.SetValidValue(value, true, "devnev");
                ReportPropertyChanged("devnev");
                OndevnevChanged();
                }
            }
        private global::System.String _devnev;
        partial void OndevnevChanging(global::System.String value);
        partial void OndevnevChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> hasznalt
            {
            get
                {
                return _hasznalt;
                }
            set
                {
                OnhasznaltChanging(value);
                ReportPropertyChanging("hasznalt");
                _hasznalt=StructuralObject.SetValidValue(value, "hasznalt");
                ReportPropertyChanged("hasznalt");
                OnhasznaltChanged();
                }
            }
        private Nullable<global::System.Int16> _hasznalt;
        partial void OnhasznaltChanging(Nullable<global::System.Int16> value);
        partial void OnhasznaltChanged();
        }
    }
