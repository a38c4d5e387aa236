using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace berdotnet
{
    #region Entitások
    
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Bmegj")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Bmegj : EntityObject
    {
        #region Factory metódus
    
        /// <summary>
        /// A(z) Bmegj egyedtípus létrehozásához használható Factory metódus.
        /// </summary>
        /// <param name="dolg_alk_id">A(z) dolg_alk_id tulajdonság kezdeti értéke.</param>
        /// <param name="fej_datum">A(z) fej_datum tulajdonság kezdeti értéke.</param>
        /// <param name="jogcimkod">A(z) jogcimkod tulajdonság kezdeti értéke.</param>
        public static Bmegj CreateBmegj(global::System.Int32 dolg_alk_id, global::System.DateTime fej_datum, global::System.String jogcimkod)
        {
            Bmegj bmegj = new Bmegj();
            bmegj.dolg_alk_id = dolg_alk_id;
            bmegj.fej_datum = fej_datum;
            bmegj.jogcimkod = jogcimkod;
            return bmegj;
        }

        #endregion
        #region Egyszerű tulajdonságok
    
        /// <summary>
        /// Nincs dokumentáció a dolg_alk_id tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 dolg_alk_id
        {
            get
            {
                return _dolg_alk_id;
            }
            set
            {
                if (_dolg_alk_id != value)
                {
                    OndolgAlkIdChanging(value);
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                    OndolgAlkIdChanged();
                }
            }
        }
        private global::System.Int32 _dolg_alk_id;
        partial void OndolgAlkIdChanging(global::System.Int32 value);
        partial void OndolgAlkIdChanged();
    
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
        /// Nincs dokumentáció a jogcimkod tulajdonsághoz.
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
                if (_jogcimkod != value)
                {
                    OnjogcimkodChanging(value);
                    ReportPropertyChanging("jogcimkod");
                    _jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    ReportPropertyChanged("jogcimkod");
                    OnjogcimkodChanged();
                }
            }
        }
        private global::System.String _jogcimkod;
        partial void OnjogcimkodChanging(global::System.String value);
        partial void OnjogcimkodChanged();
    
        /// <summary>
        /// Nincs dokumentáció a szamsor_megjegyzes tulajdonsághoz.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String szamsor_megjegyzes
        {
            get
            {
                return _szamsor_megjegyzes;
            }
            set
            {
                OnszamsorMegjegyzesChanging(value);
                ReportPropertyChanging("szamsor_megjegyzes");
                _szamsor_megjegyzes = StructuralObject.SetValidValue(value, true, "szamsor_megjegyzes");
                ReportPropertyChanged("szamsor_megjegyzes");
                OnszamsorMegjegyzesChanged();
            }
        }
        private global::System.String _szamsor_megjegyzes;
        partial void OnszamsorMegjegyzesChanging(global::System.String value);
        partial void OnszamsorMegjegyzesChanged();

        #endregion
    
    
    }

    #endregion
    
}
