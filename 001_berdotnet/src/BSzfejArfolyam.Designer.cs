using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace berdotnet
{
    #region Entitások
    
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="BSzfejArfolyam")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class BSzfejArfolyam : EntityObject
    {
        #region Factory metódus
    
        /// <summary>
        /// A(z) BSzfejArfolyam egyedtípus létrehozásához használható Factory metódus.
        /// </summary>
        /// <param name="devrovnev">A(z) devrovnev tulajdonság kezdeti értéke.</param>
        /// <param name="fej_datum">A(z) fej_datum tulajdonság kezdeti értéke.</param>
        /// <param name="devertk">A(z) devertk tulajdonság kezdeti értéke.</param>
        public static BSzfejArfolyam CreateBSzfejArfolyam(global::System.String devrovnev, global::System.DateTime fej_datum, global::System.Decimal devertk)
        {
            BSzfejArfolyam bSzfejArfolyam = new BSzfejArfolyam();
            bSzfejArfolyam.devrovnev = devrovnev;
            bSzfejArfolyam.fej_datum = fej_datum;
            bSzfejArfolyam.devertk = devertk;
            return bSzfejArfolyam;
        }

        #endregion
        #region Egyszerű tulajdonságok
    
        /// <summary>
        /// Nincs dokumentáció a devrovnev tulajdonsághoz.
        /// </summary>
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
                if (_devrovnev != value)
                {
                    OndevrovnevChanging(value);
                    ReportPropertyChanging("devrovnev");
                    _devrovnev = StructuralObject.SetValidValue(value, false, "devrovnev");
                    ReportPropertyChanged("devrovnev");
                    OndevrovnevChanged();
                }
            }
        }
        private global::System.String _devrovnev;
        partial void OndevrovnevChanging(global::System.String value);
        partial void OndevrovnevChanged();
    
        /// <summary>
        /// Nincs dokumentáció a fej_datum tulajdonsághoz.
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
                    OnfejDatumChanging(value);
                    ReportPropertyChanging("fej_datum");
                    _fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                    ReportPropertyChanged("fej_datum");
                    OnfejDatumChanged();
                }
            }
        }
        private global::System.DateTime _fej_datum;
        partial void OnfejDatumChanging(global::System.DateTime value);
        partial void OnfejDatumChanged();
    
        /// <summary>
        /// Nincs dokumentáció a devertk tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal devertk
        {
            get
            {
                return _devertk;
            }
            set
            {
                OndevertkChanging(value);
                ReportPropertyChanging("devertk");
                _devertk = StructuralObject.SetValidValue(value, "devertk");
                ReportPropertyChanged("devertk");
                OndevertkChanged();
            }
        }
        private global::System.Decimal _devertk;
        partial void OndevertkChanging(global::System.Decimal value);
        partial void OndevertkChanged();

        #endregion
    
    
    }

    #endregion
    
}
