namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szelokeszit")]
    [DataContractAttribute(IsReference=true)]
    public class Szelokeszit : EntityObject
    {
        private short _ev;
        private int _dolg_alk_id;
        private string _jogcimkod;
        private Nullable<short> _szamfejt_lathato;
        private Nullable<decimal> _elokesz_ertek;
        private string _devrovnev;
        /// <summary>
        /// Create a new Szelokeszit object.
        /// </summary>
        /// <param name="ev">Initial value of the ev property.</param>
        /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
        /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
        public static Szelokeszit CreateSzelokeszit(short ev, int dolg_alk_id, string jogcimkod)
        {
            Szelokeszit szelokeszit = new Szelokeszit();
            szelokeszit.ev = ev;
            szelokeszit.dolg_alk_id = dolg_alk_id;
            szelokeszit.jogcimkod = jogcimkod;
            return szelokeszit;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public short ev
        {
            get
            {
                return this._ev;
            }
            set
            {
                if (this._ev != value)
                {
                    this.ReportPropertyChanging("ev");
                    this._ev = StructuralObject.SetValidValue(value, "ev");
                    this.ReportPropertyChanged("ev");
                }
            }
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
        public Nullable<short> szamfejt_lathato
        {
            get
            {
                return this._szamfejt_lathato;
            }
            set
            {
                this.ReportPropertyChanging("szamfejt_lathato");
                this._szamfejt_lathato = StructuralObject.SetValidValue(value, "szamfejt_lathato");
                this.ReportPropertyChanged("szamfejt_lathato");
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
