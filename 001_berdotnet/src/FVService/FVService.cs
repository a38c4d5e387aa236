/*
 * Holds the client-side contract types for a WCF service. AviableNewsRequest and
 * AviableNewsInfoResponse are data-contract objects whose setters store a new value and raise
 * PropertyChanged only when the value differs from the stored one. The remaining classes are
 * message contracts. Each of their public fields maps to either a SOAP header or a body element of
 * a wrapped message in the tempuri namespace. DownloadAviableNewsResponse ties the two kinds
 * together by carrying an AviableResponse result plus an array of AviableNewsInfoResponse items.
 */
namespace berdotnet.FVService {
    [global::System.Runtime.Serialization.DataContractAttribute(Name="AviableNewsRequest", Namespace="http://schemas.datacontract.org/2004/07/FrissitVedService")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class AviableNewsRequest : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds elements received from the service that this contract does not declare, so they
        /// can be written back on a round trip through IExtensibleDataObject; NonSerialized keeps
        /// this bag out of binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets binary deserialization succeed on streams that lack this field,
        /// leaving it at default(DateTime).
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DatumField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PrgKodField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RegkodMd5Field;

        /// <summary>
        /// Browsable(false) hides the extension bag from property grids; the serializer still
        /// reaches it through the interface.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Datum {
            get {
                return this.DatumField;
            }
            set {
                // DateTime.Equals compares ticks only, so assigning the same instant with a
                // different Kind counts as no change and raises no event.
                if ((this.DatumField.Equals(value) != true)) {
                    this.DatumField = value;
                    this.RaisePropertyChanged("Datum");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PrgKod {
            get {
                return this.PrgKodField;
            }
            set {
                if ((this.PrgKodField.Equals(value) != true)) {
                    this.PrgKodField = value;
                    this.RaisePropertyChanged("PrgKod");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RegkodMd5 {
            get {
                return this.RegkodMd5Field;
            }
            set {
                // Strings are compared by reference, so an equal text held in a different string
                // instance still counts as a change and fires PropertyChanged; null to null does
                // not.
                if ((object.ReferenceEquals(this.RegkodMd5Field, value) != true)) {
                    this.RegkodMd5Field = value;
                    this.RaisePropertyChanged("RegkodMd5");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Name="AviableNewsInfoResponse", Namespace="http://schemas.datacontract.org/2004/07/FrissitVedService")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class AviableNewsInfoResponse : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Same round-trip bag as in AviableNewsRequest, kept out of binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Like the request's fields, these are optional for binary deserialization and default to
        /// 0, default(DateTime) or null when absent.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HirlevelAzonField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HirlevelDatField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HirlevelSubjectField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HirlevelSzovegField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int HirlevelAzon {
            get {
                return this.HirlevelAzonField;
            }
            set {
                // Value-type comparison: setting the same number again raises no event.
                if ((this.HirlevelAzonField.Equals(value) != true)) {
                    this.HirlevelAzonField = value;
                    this.RaisePropertyChanged("HirlevelAzon");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime HirlevelDat {
            get {
                return this.HirlevelDatField;
            }
            set {
                if ((this.HirlevelDatField.Equals(value) != true)) {
                    this.HirlevelDatField = value;
                    this.RaisePropertyChanged("HirlevelDat");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HirlevelSubject {
            get {
                return this.HirlevelSubjectField;
            }
            set {
                // Reference comparison as in RegkodMd5: a new string instance with equal text
                // still raises HirlevelSubject.
                if ((object.ReferenceEquals(this.HirlevelSubjectField, value) != true)) {
                    this.HirlevelSubjectField = value;
                    this.RaisePropertyChanged("HirlevelSubject");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HirlevelSzoveg {
            get {
                return this.HirlevelSzovegField;
            }
            set {
                // Same reference-based change test for the message body text.
                if ((object.ReferenceEquals(this.HirlevelSzovegField, value) != true)) {
                    this.HirlevelSzovegField = value;
                    this.RaisePropertyChanged("HirlevelSzoveg");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same copy-then-invoke pattern as the request class; handlers run on the thread that sets
        /// the property.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="DownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadRequest {
        
        /// <summary>
        /// The Order values fix the sequence of child elements inside the DownloadRequest wrapper,
        /// and the service matches elements by that sequence and namespace, so changing an Order or
        /// namespace breaks the exchange. EditorBrowsable(Advanced) on the class only hides it from
        /// default IntelliSense lists. DateD2 is nullable, so a request can be sent without a date.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Nullable<System.DateTime> DateD2;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int Ev;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int Licenszkod;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PrgKod;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string RegkodMd5;
        
        /// <summary>
        /// Tipus is a short and is the last body element (Order 5).
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public short Tipus;
        
        /// <summary>
        /// Parameterless constructor lets the WCF runtime create the message and fill the fields
        /// afterwards.
        /// </summary>
        public DownloadRequest() {
        }
        
        /// <summary>
        /// Parameters follow the Order sequence of the body members; this is a plain field copy
        /// with no checks.
        /// </summary>
        public DownloadRequest(System.Nullable<System.DateTime> DateD2, int Ev, int Licenszkod, int PrgKod, string RegkodMd5, short Tipus) {
            this.DateD2 = DateD2;
            this.Ev = Ev;
            this.Licenszkod = Licenszkod;
            this.PrgKod = PrgKod;
            this.RegkodMd5 = RegkodMd5;
            this.Tipus = Tipus;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="FrissitInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class FrissitInfoResponse {
        
        /// <summary>
        /// MessageHeader fields travel in the SOAP header rather than the wrapped body, so Length,
        /// Status and UtolsoFrissitDat arrive separately from FrissitesSzoveg.
        /// </summary>
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public double Length;
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int Status;
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime UtolsoFrissitDat;
        
        /// <summary>
        /// The only body member of FrissitInfoResponse.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string FrissitesSzoveg;
        
        public FrissitInfoResponse() {
        }
        
        /// <summary>
        /// Header values come first in the parameter list, then the single body member.
        /// </summary>
        public FrissitInfoResponse(double Length, int Status, System.DateTime UtolsoFrissitDat, string FrissitesSzoveg) {
            this.Length = Length;
            this.Status = Status;
            this.UtolsoFrissitDat = UtolsoFrissitDat;
            this.FrissitesSzoveg = FrissitesSzoveg;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="SzolgBerlesInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SzolgBerlesInfoResponse {
        
        /// <summary>
        /// LejaratiDatum, OsszDB and Status are headers; MaradekDB is the only body element of the
        /// wrapper.
        /// </summary>
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime LejaratiDatum;
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int OsszDB;
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int Status;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int MaradekDB;
        
        public SzolgBerlesInfoResponse() {
        }
        
        /// <summary>
        /// Plain field copy; no relation between OsszDB and MaradekDB is enforced here.
        /// </summary>
        public SzolgBerlesInfoResponse(System.DateTime LejaratiDatum, int OsszDB, int Status, int MaradekDB) {
            this.LejaratiDatum = LejaratiDatum;
            this.OsszDB = OsszDB;
            this.Status = Status;
            this.MaradekDB = MaradekDB;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="NewsRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class NewsRequest {
        
        /// <summary>
        /// NewsRequest carries the same RegkodMd5 and PrgKod values as the other requests, plus a
        /// message identifier and date, in body order 0 to 4.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.DateTime Datum;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int HirlevelAzon;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int PrgKod;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string RegkodMd5;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public short Tipus;
        
        /// <summary>
        /// Needed by the runtime to build the message before filling its fields.
        /// </summary>
        public NewsRequest() {
        }
        
        public NewsRequest(System.DateTime Datum, int HirlevelAzon, int PrgKod, string RegkodMd5, short Tipus) {
            this.Datum = Datum;
            this.HirlevelAzon = HirlevelAzon;
            this.PrgKod = PrgKod;
            this.RegkodMd5 = RegkodMd5;
            this.Tipus = Tipus;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="NewsInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class NewsInfoResponse {
        
        /// <summary>
        /// HirlevelDat and Status come back as headers, and the three remaining values as ordered
        /// body elements.
        /// </summary>
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime HirlevelDat;
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int Status;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int HirlevelAzon;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int HirlevelDb;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string HirlevelSzoveg;
        
        public NewsInfoResponse() {
        }
        
        /// <summary>
        /// Arguments are assigned one to one; HirlevelDb and HirlevelSzoveg are not checked against
        /// each other.
        /// </summary>
        public NewsInfoResponse(System.DateTime HirlevelDat, int Status, int HirlevelAzon, int HirlevelDb, string HirlevelSzoveg) {
            this.HirlevelDat = HirlevelDat;
            this.Status = Status;
            this.HirlevelAzon = HirlevelAzon;
            this.HirlevelDb = HirlevelDb;
            this.HirlevelSzoveg = HirlevelSzoveg;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="DownloadAviableNewsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadAviableNewsResponse {
        
        /// <summary>
        /// Body element 0 is the operation result; its type, AviableResponse, is declared elsewhere
        /// in this namespace.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public berdotnet.FVService.AviableResponse DownloadAviableNewsResult;
        
        /// <summary>
        /// Body element 1 is an array of AviableNewsInfoResponse items; it may arrive empty or
        /// null, so callers should check before indexing.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public berdotnet.FVService.AviableNewsInfoResponse[] olvasatlanok;
        
        public DownloadAviableNewsResponse() {
        }
        
        /// <summary>
        /// Stores both references as given, without copying the array.
        /// </summary>
        public DownloadAviableNewsResponse(berdotnet.FVService.AviableResponse DownloadAviableNewsResult, berdotnet.FVService.AviableNewsInfoResponse[] olvasatlanok) {
            this.DownloadAviableNewsResult = DownloadAviableNewsResult;
            this.olvasatlanok = olvasatlanok;
        }
    }
}
