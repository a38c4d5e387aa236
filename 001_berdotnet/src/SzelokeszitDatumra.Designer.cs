namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="SzelokeszitDatumra")]
    [DataContractAttribute(IsReference=true)]
    public class SzelokeszitDatumra : EntityObject
    {
        private int _dolg_alk_id;
        private System.DateTime _fej_datum;
        private string _jogcimkod;
        private Nullable<decimal> _elokesz_ertek;
        private string _devrovnev;
        /// <summary>
        /// Create a new SzelokeszitDatumra object.
        /// </summary>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="fej_datum">Initial value of the fej_datum property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        public static SzelokeszitDatumra CreateSzelokeszitDatumra(int dolg_alk_id, global::System.DateTime fej_datum, string jogcimkod)
        {
            SzelokeszitDatumra szelokeszitDatumra = new SzelokeszitDatumra();
            szelokeszitDatumra.dolg_alk_id = dolg_alk_id;
            szelokeszitDatumra.fej_datum = fej_datum;
            szelokeszitDatumra.jogcimkod = jogcimkod;
            return szelokeszitDatumra;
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
        public Nullable<decimal> elokesz_ertek
        {
            get
            {
                return this._elokesz_ertek;
            }
            set
            {
                this.ReportPropertyChanging("elokesz_ertek");
                this._elokesz_ertek = StructuralObject.SetValidValue(value, "elokesz_ertek");
                this.ReportPropertyChanged("elokesz_ertek");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string devrovnev
        {
            get
            {
                return this._devrovnev;
            }
            set
            {
                this.ReportPropertyChanging("devrovnev");
                this._devrovnev = StructuralObject.SetValidValue(value, true, "devrovnev");
                this.ReportPropertyChanged("devrovnev");
            }
        }
    }
}
