namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szerz")]
    [DataContractAttribute(IsReference=true)]
    public class Szerz : EntityObject
    {
        private int _dolg_alk_id;
        private int _szerztip_kod;
        private System.DateTime _szerz_datum;
        private string _szerz_tart;
        /// <summary>
        /// Create a new Szerz object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="szerztip_kod">Initial value of the szerztip_kod property.</param>
        /// <param name="szerz_datum">Initial value of the szerz_datum property.</param>
        public static Szerz CreateSzerz(int dolg_alk_id, int szerztip_kod, global::System.DateTime szerz_datum)
        {
            Szerz szerz = new Szerz();
            szerz.dolg_alk_id = dolg_alk_id;
            szerz.szerztip_kod = szerztip_kod;
            szerz.szerz_datum = szerz_datum;
            return szerz;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int dolg_alk_id
        {
            get
            {
                return this._dolg_alk_id;
            }
            set
            {
                if (this._dolg_alk_id != value)
                {
                    this.ReportPropertyChanging("dolg_alk_id");
                    this._dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                    this.ReportPropertyChanged("dolg_alk_id");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int szerztip_kod
        {
            get
            {
                return this._szerztip_kod;
            }
            set
            {
                if (this._szerztip_kod != value)
                {
                    this.ReportPropertyChanging("szerztip_kod");
                    this._szerztip_kod = StructuralObject.SetValidValue(value, "szerztip_kod");
                    this.ReportPropertyChanged("szerztip_kod");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime szerz_datum
        {
            get
            {
                return this._szerz_datum;
            }
            set
            {
                if (this._szerz_datum != value)
                {
                    this.ReportPropertyChanging("szerz_datum");
                    this._szerz_datum = StructuralObject.SetValidValue(value, "szerz_datum");
                    this.ReportPropertyChanged("szerz_datum");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string szerz_tart
        {
            get
            {
                return this._szerz_tart;
            }
            set
            {
                this.ReportPropertyChanging("szerz_tart");
                this._szerz_tart = StructuralObject.SetValidValue(value, true, "szerz_tart");
                this.ReportPropertyChanged("szerz_tart");
            }
        }
    }
}
