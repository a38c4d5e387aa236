// The message and data contracts of the maker's update service (FVService) that its client and
// interface in this folder name, with the members the client reads (RemoteFileInfo.FileName/
// Length/Status/FileByteStream, ReadedResponse.Status, DownloadAviableNewsRequest.request).
namespace berdotnet.FVService {

    /// <summary>The answer of DownloadFile: the file streamed in the body, its name, length and status in the headers.</summary>
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="RemoteFileInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class RemoteFileInfo {

        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string FileName;

        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public double Length;

        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int Status;

        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream FileByteStream;
    }

    /// <summary>The request of DownloadAviableNews, wrapping the data contract AviableNewsRequest.</summary>
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="DownloadAviableNews", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadAviableNewsRequest {

        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public berdotnet.FVService.AviableNewsRequest request;
    }

    /// <summary>The result of DownloadAviableNews: its status and the number of unread newsletters.</summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="AviableResponse", Namespace="http://schemas.datacontract.org/2004/07/FrissitVedService")]
    public partial class AviableResponse {

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Status { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OlvasatlanDb { get; set; }
    }

    /// <summary>The answer of ReadedNews: the status of marking a newsletter read.</summary>
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="ReadedResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class ReadedResponse {

        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int Status;
    }
}
