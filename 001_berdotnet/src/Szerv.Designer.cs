namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Szerv")]
    [DataContractAttribute(IsReference=true)]
    public class Szerv : EntityObject
    {
        private int _szerv_kod;
        private string _szerv_azon;
        private string _szerv_megnev;
        private Nullable<short> _szerv_haszn;
        /// <summary>
        /// Create a new Szerv object.
        /// </summary>
        /// <param name="szerv_kod">Initial value of the szerv_kod property.</param>
        public static Szerv CreateSzerv(int szerv_kod)
        {
            Szerv szerv = new Szerv();
            szerv.szerv_kod = szerv_kod;
            return szerv;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int szerv_kod
        {
            get
            {
                return this._szerv_kod;
            }
            set
            {
                if (this._szerv_kod != value)
                {
                    this.ReportPropertyChanging("szerv_kod");
                    this._szerv_kod = StructuralObject.SetValidValue(value, "szerv_kod");
                    this.ReportPropertyChanged("szerv_kod");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string szerv_azon
        {
            get
            {
                return this._szerv_azon;
            }
            set
            {
                this.ReportPropertyChanging("szerv_azon");
                this._szerv_azon = StructuralObject.SetValidValue(value, true, "szerv_azon");
                this.ReportPropertyChanged("szerv_azon");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string szerv_megnev
        {
            get
            {
                return this._szerv_megnev;
            }
            set
            {
                this.ReportPropertyChanging("szerv_megnev");
                this._szerv_megnev = StructuralObject.SetValidValue(value, true, "szerv_megnev");
                this.ReportPropertyChanged("szerv_megnev");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<short> szerv_haszn
        {
            get
            {
                return this._szerv_haszn;
            }
            set
            {
                this.ReportPropertyChanging("szerv_haszn");
                this._szerv_haszn = StructuralObject.SetValidValue(value, "szerv_haszn");
                this.ReportPropertyChanged("szerv_haszn");
            }
        }
    }
}
