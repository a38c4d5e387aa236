namespace berdotnet {
    using System.Runtime.Serialization;
    using System;
    
    
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Bexsor")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Bexsor : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new Bexsor object.
        /// </summary>
        /// <param name="range_id">Initial value of the range_id property.</param>
        /// <param name="kexfejid">Initial value of the kexfejid property.</param>
        /// <param name="munkafuzet_id">Initial value of the munkafuzet_id property.</param>
        public static Bexsor CreateBexsor(int range_id, int kexfejid, short munkafuzet_id) {
            Bexsor bexsor = new Bexsor();
            bexsor.range_id = range_id;
            bexsor.kexfejid = kexfejid;
            bexsor.munkafuzet_id = munkafuzet_id;
            return bexsor;
        }
        /// <summary>
        /// There are no comments for Property range_id in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int range_id {
            get {
                return this._range_id;
            }
            set {
                if ((this._range_id != value)) {
                    this.ReportPropertyChanging("range_id");
                    this._range_id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "range_id");
                    this.ReportPropertyChanged("range_id");
                }
            }
        }
        private int _range_id;
        /// <summary>
        /// There are no comments for Property kexfejid in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int kexfejid {
            get {
                return this._kexfejid;
            }
            set {
                this.ReportPropertyChanging("kexfejid");
                this._kexfejid = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "kexfejid");
                this.ReportPropertyChanged("kexfejid");
            }
        }
        private int _kexfejid;
        /// <summary>
        /// There are no comments for Property munkafuzet_id in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short munkafuzet_id {
            get {
                return this._munkafuzet_id;
            }
            set {
                this.ReportPropertyChanging("munkafuzet_id");
                this._munkafuzet_id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "munkafuzet_id");
                this.ReportPropertyChanged("munkafuzet_id");
            }
        }
        private short _munkafuzet_id;
        /// <summary>
        /// There are no comments for Property range_name in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string range_name {
            get {
                return this._range_name;
            }
            set {
                this.ReportPropertyChanging("range_name");
                this._range_name = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "range_name");
                this.ReportPropertyChanged("range_name");
            }
        }
        private string _range_name;
        /// <summary>
        /// There are no comments for Property range_col1 in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string range_col1 {
            get {
                return this._range_col1;
            }
            set {
                this.ReportPropertyChanging("range_col1");
                this._range_col1 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "range_col1");
                this.ReportPropertyChanged("range_col1");
            }
        }
        private string _range_col1;
        /// <summary>
        /// There are no comments for Property range_row1 in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> range_row1 {
            get {
                return this._range_row1;
            }
            set {
                this.ReportPropertyChanging("range_row1");
                this._range_row1 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "range_row1");
                this.ReportPropertyChanged("range_row1");
            }
        }
        private global::System.Nullable<int> _range_row1;
        /// <summary>
        /// There are no comments for Property range_col2 in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string range_col2 {
            get {
                return this._range_col2;
            }
            set {
                this.ReportPropertyChanging("range_col2");
                this._range_col2 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "range_col2");
                this.ReportPropertyChanged("range_col2");
            }
        }
        private string _range_col2;
        /// <summary>
        /// There are no comments for Property range_row2 in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> range_row2 {
            get {
                return this._range_row2;
            }
            set {
                this.ReportPropertyChanging("range_row2");
                this._range_row2 = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "range_row2");
                this.ReportPropertyChanged("range_row2");
            }
        }
        private global::System.Nullable<int> _range_row2;
        /// <summary>
        /// There are no comments for Property range_type in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> range_type {
            get {
                return this._range_type;
            }
            set {
                this.ReportPropertyChanging("range_type");
                this._range_type = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "range_type");
                this.ReportPropertyChanged("range_type");
            }
        }
        private Nullable<short> _range_type;
        /// <summary>
        /// There are no comments for Property range_din in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> range_din {
            get {
                return this._range_din;
            }
            set {
                this.ReportPropertyChanging("range_din");
                this._range_din = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "range_din");
                this.ReportPropertyChanged("range_din");
            }
        }
        private Nullable<short> _range_din;
        /// <summary>
        /// There are no comments for Property range_keplet in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string range_keplet {
            get {
                return this._range_keplet;
            }
            set {
                this.ReportPropertyChanging("range_keplet");
                this._range_keplet = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "range_keplet");
                this.ReportPropertyChanged("range_keplet");
            }
        }
        private string _range_keplet;
        /// <summary>
        /// There are no comments for Property range_param in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string range_param {
            get {
                return this._range_param;
            }
            set {
                this.ReportPropertyChanging("range_param");
                this._range_param = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "range_param");
                this.ReportPropertyChanged("range_param");
            }
        }
        private string _range_param;
        /// <summary>
        /// There are no comments for Property range_szulo in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string range_szulo {
            get {
                return this._range_szulo;
            }
            set {
                this.ReportPropertyChanging("range_szulo");
                this._range_szulo = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "range_szulo");
                this.ReportPropertyChanged("range_szulo");
            }
        }
        private string _range_szulo;
    }

    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Bjogvisz")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Bjogvisz : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new Bjogvisz object.
        /// </summary>
        /// <param name="bjogvisz_kod">Initial value of the bjogvisz_kod property.</param>
        public static Bjogvisz CreateBjogvisz(string bjogvisz_kod) {
            Bjogvisz bjogvisz = new Bjogvisz();
            bjogvisz.bjogvisz_kod = bjogvisz_kod;
            return bjogvisz;
        }
        /// <summary>
        /// There are no comments for Property bjogvisz_kod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string bjogvisz_kod {
            get {
                return this._bjogvisz_kod;
            }
            set {
                if ((this._bjogvisz_kod != value)) {
                    this.ReportPropertyChanging("bjogvisz_kod");
                    this._bjogvisz_kod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "bjogvisz_kod");
                    this.ReportPropertyChanged("bjogvisz_kod");
                }
            }
        }
        private string _bjogvisz_kod;
        /// <summary>
        /// There are no comments for Property bjogvisz_megnev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string bjogvisz_megnev {
            get {
                return this._bjogvisz_megnev;
            }
            set {
                this.ReportPropertyChanging("bjogvisz_megnev");
                this._bjogvisz_megnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "bjogvisz_megnev");
                this.ReportPropertyChanged("bjogvisz_megnev");
            }
        }
        private string _bjogvisz_megnev;
        /// <summary>
        /// There are no comments for Property bjogvisz_haszn in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> bjogvisz_haszn {
            get {
                return this._bjogvisz_haszn;
            }
            set {
                this.ReportPropertyChanging("bjogvisz_haszn");
                this._bjogvisz_haszn = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "bjogvisz_haszn");
                this.ReportPropertyChanged("bjogvisz_haszn");
            }
        }
        private Nullable<short> _bjogvisz_haszn;
    }

    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="BPValt")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class BPValt : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new BPValt object.
        /// </summary>
        /// <param name="valt_nev">Initial value of the valt_nev property.</param>
        /// <param name="valt_dolgalk">Initial value of the valt_dolgalk property.</param>
        /// <param name="valt_megnev">Initial value of the valt_megnev property.</param>
        /// <param name="valt_tipus">Initial value of the valt_tipus property.</param>
        /// <param name="valt_sorrend">Initial value of the valt_sorrend property.</param>
        public static BPValt CreateBPValt(string valt_nev, short valt_dolgalk, string valt_megnev, string valt_tipus, decimal valt_sorrend) {
            BPValt bPValt = new BPValt();
            bPValt.valt_nev = valt_nev;
            bPValt.valt_dolgalk = valt_dolgalk;
            bPValt.valt_megnev = valt_megnev;
            bPValt.valt_tipus = valt_tipus;
            bPValt.valt_sorrend = valt_sorrend;
            return bPValt;
        }
        /// <summary>
        /// There are no comments for Property valt_nev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string valt_nev {
            get {
                return this._valt_nev;
            }
            set {
                if ((this._valt_nev != value)) {
                    this.ReportPropertyChanging("valt_nev");
                    this._valt_nev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "valt_nev");
                    this.ReportPropertyChanged("valt_nev");
                }
            }
        }
        private string _valt_nev = "";
        /// <summary>
        /// There are no comments for Property valt_dolgalk in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short valt_dolgalk {
            get {
                return this._valt_dolgalk;
            }
            set {
                this.ReportPropertyChanging("valt_dolgalk");
                this._valt_dolgalk = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_dolgalk");
                this.ReportPropertyChanged("valt_dolgalk");
            }
        }
        private short _valt_dolgalk;
        /// <summary>
        /// There are no comments for Property valt_megnev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string valt_megnev {
            get {
                return this._valt_megnev;
            }
            set {
                this.ReportPropertyChanging("valt_megnev");
                this._valt_megnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "valt_megnev");
                this.ReportPropertyChanged("valt_megnev");
            }
        }
        private string _valt_megnev = "";
        /// <summary>
        /// There are no comments for Property valt_megjegyzes in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_megjegyzes {
            get {
                return this._valt_megjegyzes;
            }
            set {
                this.ReportPropertyChanging("valt_megjegyzes");
                this._valt_megjegyzes = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_megjegyzes");
                this.ReportPropertyChanged("valt_megjegyzes");
            }
        }
        private string _valt_megjegyzes;
        /// <summary>
        /// There are no comments for Property valt_tipus in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string valt_tipus {
            get {
                return this._valt_tipus;
            }
            set {
                this.ReportPropertyChanging("valt_tipus");
                this._valt_tipus = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "valt_tipus");
                this.ReportPropertyChanged("valt_tipus");
            }
        }
        private string _valt_tipus;
        /// <summary>
        /// There are no comments for Property valt_hossz in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> valt_hossz {
            get {
                return this._valt_hossz;
            }
            set {
                this.ReportPropertyChanging("valt_hossz");
                this._valt_hossz = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_hossz");
                this.ReportPropertyChanged("valt_hossz");
            }
        }
        private global::System.Nullable<int> _valt_hossz;
        /// <summary>
        /// There are no comments for Property valt_formatum in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_formatum {
            get {
                return this._valt_formatum;
            }
            set {
                this.ReportPropertyChanging("valt_formatum");
                this._valt_formatum = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_formatum");
                this.ReportPropertyChanged("valt_formatum");
            }
        }
        private string _valt_formatum;
        /// <summary>
        /// There are no comments for Property valt_nulla in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> valt_nulla {
            get {
                return this._valt_nulla;
            }
            set {
                this.ReportPropertyChanging("valt_nulla");
                this._valt_nulla = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_nulla");
                this.ReportPropertyChanged("valt_nulla");
            }
        }
        private Nullable<short> _valt_nulla;
        /// <summary>
        /// There are no comments for Property valt_evtol in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> valt_evtol {
            get {
                return this._valt_evtol;
            }
            set {
                this.ReportPropertyChanging("valt_evtol");
                this._valt_evtol = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_evtol");
                this.ReportPropertyChanged("valt_evtol");
            }
        }
        private Nullable<short> _valt_evtol;
        /// <summary>
        /// There are no comments for Property valt_evig in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> valt_evig {
            get {
                return this._valt_evig;
            }
            set {
                this.ReportPropertyChanging("valt_evig");
                this._valt_evig = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_evig");
                this.ReportPropertyChanged("valt_evig");
            }
        }
        private Nullable<short> _valt_evig;
        /// <summary>
        /// There are no comments for Property valt_sorrend in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal valt_sorrend {
            get {
                return this._valt_sorrend;
            }
            set {
                this.ReportPropertyChanging("valt_sorrend");
                this._valt_sorrend = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_sorrend");
                this.ReportPropertyChanged("valt_sorrend");
            }
        }
        private decimal _valt_sorrend;
    }

    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="BValt")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class BValt : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new BValt object.
        /// </summary>
        /// <param name="valt_nev">Initial value of the valt_nev property.</param>
        public static BValt CreateBValt(string valt_nev) {
            BValt bValt = new BValt();
            bValt.valt_nev = valt_nev;
            return bValt;
        }
        /// <summary>
        /// There are no comments for Property valt_nev in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string valt_nev {
            get {
                return this._valt_nev;
            }
            set {
                if ((this._valt_nev != value)) {
                    this.ReportPropertyChanging("valt_nev");
                    this._valt_nev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "valt_nev");
                    this.ReportPropertyChanged("valt_nev");
                }
            }
        }
        private string _valt_nev;
        /// <summary>
        /// There are no comments for Property valt_label in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_label {
            get {
                return this._valt_label;
            }
            set {
                this.ReportPropertyChanging("valt_label");
                this._valt_label = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_label");
                this.ReportPropertyChanged("valt_label");
            }
        }
        private string _valt_label;
        /// <summary>
        /// There are no comments for Property valt_hint in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_hint {
            get {
                return this._valt_hint;
            }
            set {
                this.ReportPropertyChanging("valt_hint");
                this._valt_hint = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_hint");
                this.ReportPropertyChanged("valt_hint");
            }
        }
        private string _valt_hint;
        /// <summary>
        /// There are no comments for Property valt_tipus in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_tipus {
            get {
                return this._valt_tipus;
            }
            set {
                this.ReportPropertyChanging("valt_tipus");
                this._valt_tipus = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_tipus");
                this.ReportPropertyChanged("valt_tipus");
            }
        }
        private string _valt_tipus;
        /// <summary>
        /// There are no comments for Property valt_hossz in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> valt_hossz {
            get {
                return this._valt_hossz;
            }
            set {
                this.ReportPropertyChanging("valt_hossz");
                this._valt_hossz = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_hossz");
                this.ReportPropertyChanged("valt_hossz");
            }
        }
        private global::System.Nullable<int> _valt_hossz;
        /// <summary>
        /// There are no comments for Property valt_formatum in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_formatum {
            get {
                return this._valt_formatum;
            }
            set {
                this.ReportPropertyChanging("valt_formatum");
                this._valt_formatum = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_formatum");
                this.ReportPropertyChanged("valt_formatum");
            }
        }
        private string _valt_formatum;
        /// <summary>
        /// There are no comments for Property valt_mezobol in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> valt_mezobol {
            get {
                return this._valt_mezobol;
            }
            set {
                this.ReportPropertyChanging("valt_mezobol");
                this._valt_mezobol = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_mezobol");
                this.ReportPropertyChanged("valt_mezobol");
            }
        }
        private Nullable<short> _valt_mezobol;
        /// <summary>
        /// There are no comments for Property valt_tabla in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_tabla {
            get {
                return this._valt_tabla;
            }
            set {
                this.ReportPropertyChanging("valt_tabla");
                this._valt_tabla = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_tabla");
                this.ReportPropertyChanged("valt_tabla");
            }
        }
        private string _valt_tabla;
        /// <summary>
        /// There are no comments for Property valt_mezo in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string valt_mezo {
            get {
                return this._valt_mezo;
            }
            set {
                this.ReportPropertyChanging("valt_mezo");
                this._valt_mezo = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "valt_mezo");
                this.ReportPropertyChanged("valt_mezo");
            }
        }
        private string _valt_mezo;
        /// <summary>
        /// There are no comments for Property valt_csoport in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> valt_csoport {
            get {
                return this._valt_csoport;
            }
            set {
                this.ReportPropertyChanging("valt_csoport");
                this._valt_csoport = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_csoport");
                this.ReportPropertyChanged("valt_csoport");
            }
        }
        private Nullable<int> _valt_csoport;
        /// <summary>
        /// There are no comments for Property valt_alcsoport in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> valt_alcsoport {
            get {
                return this._valt_alcsoport;
            }
            set {
                this.ReportPropertyChanging("valt_alcsoport");
                this._valt_alcsoport = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "valt_alcsoport");
                this.ReportPropertyChanged("valt_alcsoport");
            }
        }
        private Nullable<int> _valt_alcsoport;
    }
}
#pragma warning restore 1591
