using System;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// One record per employment and date range. The composite key is dolg_alk_id plus
    /// da_beoszt_azon; datumtol, datumig and beosztas_azon are plain data.
    /// </summary>
    [ System.Data.Entity.Core.Objects.DataClasses.EdmEntityType(NamespaceName = "BerCegModel", Name = "DolgAlkBeoszta")]
    [Serializable]
    [DataContract(IsReference = true)]
    public class DolgAlkBeoszta : System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        private int _dolg_alk_id;
        private int _da_beoszt_azon;
        private System.DateTime _datumtol;
        private Nullable<System.DateTime> _datumig;
        private int _beosztas_azon;

        //<summary>
        //Create a new DolgAlkBeoszta object.
        //</summary>
        // <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        // <param name="da_beoszt_azon">Initial value of the da_beoszt_azon property.</param>
        // <param name="datumtol">Initial value of the datumtol property.</param>
        // <param name="beosztas_azon">Initial value of the beosztas_azon property.</param>
        public static DolgAlkBeoszta CreateDolgAlkBeoszta(int dolg_alk_id, int da_beoszt_azon, System.DateTime datumtol, int beosztas_azon)
        {
            DolgAlkBeoszta dolgAlkBeoszta = new DolgAlkBeoszta();
            dolgAlkBeoszta.dolg_alk_id = dolg_alk_id;
            dolgAlkBeoszta.da_beoszt_azon = da_beoszt_azon;
            dolgAlkBeoszta.datumtol = datumtol;
            dolgAlkBeoszta.beosztas_azon = beosztas_azon;
            return dolgAlkBeoszta;
        }

        /// <summary>
        /// dolg_alk_id is the first part of the composite entity key and must not be null.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public int dolg_alk_id
        {
            get
            {
                return this._dolg_alk_id;
            }
            set
            {
                // Reporting runs only when the value really differs, so assigning the current key
                // again never raises change notifications for a key property.
                if (this._dolg_alk_id != value)
                {
                    // ReportPropertyChanging must come before the field is written so that the
                    // context sees the old value first. ReportPropertyChanged follows the write.
                    this.ReportPropertyChanging("dolg_alk_id");
                    this._dolg_alk_id = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "dolg_alk_id");
                    this.ReportPropertyChanged("dolg_alk_id");
                }
            }
        }

        /// <summary>
        /// da_beoszt_azon is the second part of the composite entity key.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public int da_beoszt_azon
        {
            get
            {
                return this._da_beoszt_azon;
            }
            set
            {
                if (this._da_beoszt_azon != value)
                {
                    this.ReportPropertyChanging("da_beoszt_azon");
                    this._da_beoszt_azon = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "da_beoszt_azon");
                    this.ReportPropertyChanged("da_beoszt_azon");
                }
            }
        }

        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public System.DateTime datumtol
        {
            get
            {
                return this._datumtol;
            }
            set
            {
                // There is no equality guard here, unlike the key setters, so assigning the same
                // value still raises the change notifications.
                this.ReportPropertyChanging("datumtol");
                this._datumtol = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "datumtol");
                this.ReportPropertyChanged("datumtol");
            }
        }

        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<System.DateTime> datumig
        {
            get
            {
                return this._datumig;
            }
            set
            {
                // A null datumig means the range has no end date, which is why this is the only
                // property mapped with IsNullable = true.
                this.ReportPropertyChanging("datumig");
                this._datumig = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "datumig");
                this.ReportPropertyChanged("datumig");
            }
        }

        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int beosztas_azon
        {
            get
            {
                return this._beosztas_azon;
            }
            set
            {
                this.ReportPropertyChanging("beosztas_azon");
                this._beosztas_azon = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "beosztas_azon");
                this.ReportPropertyChanged("beosztas_azon");
            }
        }
    }
}
