namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szamsor_elozo")]
    [DataContractAttribute(IsReference=true)]
    public class Szamsor_elozo : EntityObject
    {
        private int _dolg_alk_id;
        private System.DateTime _fej_datum;
        private int _verzio;
        private string _jogcimkod;
        private Nullable<decimal> _ertek;
        /// <summary>
        /// Create a new Szamsor_elozo object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="fej_datum">Initial value of the fej_datum property.</param>
        /// <param name="verzio">Initial value of the verzio property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        public static Szamsor_elozo CreateSzamsor_elozo(int dolg_alk_id, global::System.DateTime fej_datum, int verzio, string jogcimkod)
        {
            Szamsor_elozo szamsor_elozo = new Szamsor_elozo();
            szamsor_elozo.dolg_alk_id = dolg_alk_id;
            szamsor_elozo.fej_datum = fej_datum;
            szamsor_elozo.verzio = verzio;
            szamsor_elozo.jogcimkod = jogcimkod;
            return szamsor_elozo;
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
        public global::System.DateTime fej_datum
        {
            get
            {
                return this._fej_datum;
            }
            set
            {
                if (this._fej_datum != value)
                {
                    this.ReportPropertyChanging("fej_datum");
                    this._fej_datum = StructuralObject.SetValidValue(value, "fej_datum");
                    this.ReportPropertyChanged("fej_datum");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int verzio
        {
            get
            {
                return this._verzio;
            }
            set
            {
                if (this._verzio != value)
                {
                    this.ReportPropertyChanging("verzio");
                    this._verzio = StructuralObject.SetValidValue(value, "verzio");
                    this.ReportPropertyChanged("verzio");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string jogcimkod
        {
            get
            {
                return this._jogcimkod;
            }
            set
            {
                if (this._jogcimkod != value)
                {
                    this.ReportPropertyChanging("jogcimkod");
                    this._jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                    this.ReportPropertyChanged("jogcimkod");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> ertek
        {
            get
            {
                return this._ertek;
            }
            set
            {
                this.ReportPropertyChanging("ertek");
                this._ertek = StructuralObject.SetValidValue(value, "ertek");
                this.ReportPropertyChanged("ertek");
            }
        }
    }
}
