namespace berdotnet.FVService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FVService.IFVService")]
    public interface IFVService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/DownloadFile", ReplyAction="http://tempuri.org/IFVService/DownloadFileResponse")]
        berdotnet.FVService.RemoteFileInfo DownloadFile(berdotnet.FVService.DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/DownloadFile", ReplyAction="http://tempuri.org/IFVService/DownloadFileResponse")]
        System.Threading.Tasks.Task<berdotnet.FVService.RemoteFileInfo> DownloadFileAsync(berdotnet.FVService.DownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/FrissitInfo", ReplyAction="http://tempuri.org/IFVService/FrissitInfoResponse")]
        FrissitInfoResponse FrissitInfo(DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/FrissitInfo", ReplyAction="http://tempuri.org/IFVService/FrissitInfoResponse")]
        System.Threading.Tasks.Task<FrissitInfoResponse> FrissitInfoAsync(DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/SzolgBerlesInfo", ReplyAction="http://tempuri.org/IFVService/SzolgBerlesInfoResponse")]
        SzolgBerlesInfoResponse SzolgBerlesInfo(DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/SzolgBerlesInfo", ReplyAction="http://tempuri.org/IFVService/SzolgBerlesInfoResponse")]
        System.Threading.Tasks.Task<SzolgBerlesInfoResponse> SzolgBerlesInfoAsync(DownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/DownloadNews", ReplyAction="http://tempuri.org/IFVService/DownloadNewsResponse")]
        NewsInfoResponse DownloadNews(NewsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/DownloadNews", ReplyAction="http://tempuri.org/IFVService/DownloadNewsResponse")]
        System.Threading.Tasks.Task<NewsInfoResponse> DownloadNewsAsync(NewsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/DownloadAviableNews", ReplyAction="http://tempuri.org/IFVService/DownloadAviableNewsResponse")]
        DownloadAviableNewsResponse DownloadAviableNews(DownloadAviableNewsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/DownloadAviableNews", ReplyAction="http://tempuri.org/IFVService/DownloadAviableNewsResponse")]
        System.Threading.Tasks.Task<DownloadAviableNewsResponse> DownloadAviableNewsAsync(DownloadAviableNewsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/ReadedNews", ReplyAction="http://tempuri.org/IFVService/ReadedNewsResponse")]
        ReadedResponse ReadedNews(NewsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFVService/ReadedNews", ReplyAction="http://tempuri.org/IFVService/ReadedNewsResponse")]
        System.Threading.Tasks.Task<ReadedResponse> ReadedNewsAsync(NewsRequest request);
    }
}
