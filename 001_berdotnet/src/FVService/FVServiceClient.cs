namespace berdotnet.FVService
{
    using System;
    using System.IO;
    using System.ServiceModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FVServiceClient : System.ServiceModel.ClientBase<IFVService>, IFVService
    {
        public FVServiceClient()
        {
        }

        public FVServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public FVServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public FVServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public FVServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoteFileInfo IFVService.DownloadFile(DownloadRequest request)
        {
            return this.Channel.DownloadFile(request);
        }

        public string DownloadFile(System.Nullable<System.DateTime> DateD2, int Ev, int Licenszkod, int PrgKod, string RegkodMd5, short Tipus, out double Length, out int Status, out System.IO.Stream FileByteStream)
        {
            DownloadRequest inValue = new DownloadRequest();
            inValue.DateD2 = DateD2;
            inValue.Ev = Ev;
            inValue.Licenszkod = Licenszkod;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            RemoteFileInfo retVal = ((IFVService)(this)).DownloadFile(inValue);
            Length = retVal.Length;
            Status = retVal.Status;
            FileByteStream = retVal.FileByteStream;
            return retVal.FileName;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RemoteFileInfo> IFVService.DownloadFileAsync(DownloadRequest request)
        {
            return this.Channel.DownloadFileAsync(request);
        }

        public System.Threading.Tasks.Task<RemoteFileInfo> DownloadFileAsync(System.Nullable<System.DateTime> DateD2, int Ev, int Licenszkod, int PrgKod, string RegkodMd5, short Tipus)
        {
            DownloadRequest inValue = new DownloadRequest();
            inValue.DateD2 = DateD2;
            inValue.Ev = Ev;
            inValue.Licenszkod = Licenszkod;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            return ((IFVService)(this)).DownloadFileAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FrissitInfoResponse IFVService.FrissitInfo(DownloadRequest request)
        {
            return this.Channel.FrissitInfo(request);
        }

        public double FrissitInfo(System.Nullable<System.DateTime> DateD2, int Ev, int Licenszkod, int PrgKod, string RegkodMd5, short Tipus, out int Status, out System.DateTime UtolsoFrissitDat, out string FrissitesSzoveg)
        {
            DownloadRequest inValue = new DownloadRequest();
            inValue.DateD2 = DateD2;
            inValue.Ev = Ev;
            inValue.Licenszkod = Licenszkod;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            FrissitInfoResponse retVal = ((IFVService)(this)).FrissitInfo(inValue);
            Status = retVal.Status;
            UtolsoFrissitDat = retVal.UtolsoFrissitDat;
            FrissitesSzoveg = retVal.FrissitesSzoveg;
            return retVal.Length;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FrissitInfoResponse> IFVService.FrissitInfoAsync(DownloadRequest request)
        {
            return this.Channel.FrissitInfoAsync(request);
        }

        public System.Threading.Tasks.Task<FrissitInfoResponse> FrissitInfoAsync(System.Nullable<System.DateTime> DateD2, int Ev, int Licenszkod, int PrgKod, string RegkodMd5, short Tipus)
        {
            DownloadRequest inValue = new DownloadRequest();
            inValue.DateD2 = DateD2;
            inValue.Ev = Ev;
            inValue.Licenszkod = Licenszkod;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            return ((IFVService)(this)).FrissitInfoAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SzolgBerlesInfoResponse IFVService.SzolgBerlesInfo(DownloadRequest request)
        {
            return this.Channel.SzolgBerlesInfo(request);
        }

        public System.DateTime SzolgBerlesInfo(System.Nullable<System.DateTime> DateD2, int Ev, int Licenszkod, int PrgKod, string RegkodMd5, short Tipus, out int OsszDB, out int Status, out int MaradekDB)
        {
            DownloadRequest inValue = new DownloadRequest();
            inValue.DateD2 = DateD2;
            inValue.Ev = Ev;
            inValue.Licenszkod = Licenszkod;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            SzolgBerlesInfoResponse retVal = ((IFVService)(this)).SzolgBerlesInfo(inValue);
            OsszDB = retVal.OsszDB;
            Status = retVal.Status;
            MaradekDB = retVal.MaradekDB;
            return retVal.LejaratiDatum;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SzolgBerlesInfoResponse> IFVService.SzolgBerlesInfoAsync(DownloadRequest request)
        {
            return this.Channel.SzolgBerlesInfoAsync(request);
        }

        public System.Threading.Tasks.Task<SzolgBerlesInfoResponse> SzolgBerlesInfoAsync(System.Nullable<System.DateTime> DateD2, int Ev, int Licenszkod, int PrgKod, string RegkodMd5, short Tipus)
        {
            DownloadRequest inValue = new DownloadRequest();
            inValue.DateD2 = DateD2;
            inValue.Ev = Ev;
            inValue.Licenszkod = Licenszkod;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            return ((IFVService)(this)).SzolgBerlesInfoAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        NewsInfoResponse IFVService.DownloadNews(NewsRequest request)
        {
            return this.Channel.DownloadNews(request);
        }

        public System.DateTime DownloadNews(System.DateTime Datum, ref int HirlevelAzon, int PrgKod, string RegkodMd5, short Tipus, out int Status, out int HirlevelDb, out string HirlevelSzoveg)
        {
            NewsRequest inValue = new NewsRequest();
            inValue.Datum = Datum;
            inValue.HirlevelAzon = HirlevelAzon;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            NewsInfoResponse retVal = ((IFVService)(this)).DownloadNews(inValue);
            Status = retVal.Status;
            HirlevelAzon = retVal.HirlevelAzon;
            HirlevelDb = retVal.HirlevelDb;
            HirlevelSzoveg = retVal.HirlevelSzoveg;
            return retVal.HirlevelDat;
        }

        public System.Threading.Tasks.Task<NewsInfoResponse> DownloadNewsAsync(NewsRequest request)
        {
            return this.Channel.DownloadNewsAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadAviableNewsResponse IFVService.DownloadAviableNews(DownloadAviableNewsRequest request)
        {
            return this.Channel.DownloadAviableNews(request);
        }

        public AviableResponse DownloadAviableNews(AviableNewsRequest request, out AviableNewsInfoResponse[] olvasatlanok)
        {
            DownloadAviableNewsRequest inValue = new DownloadAviableNewsRequest();
            inValue.request = request;
            DownloadAviableNewsResponse retVal = ((IFVService)(this)).DownloadAviableNews(inValue);
            olvasatlanok = retVal.olvasatlanok;
            return retVal.DownloadAviableNewsResult;
        }

        public System.Threading.Tasks.Task<DownloadAviableNewsResponse> DownloadAviableNewsAsync(DownloadAviableNewsRequest request)
        {
            return this.Channel.DownloadAviableNewsAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadedResponse IFVService.ReadedNews(NewsRequest request)
        {
            return this.Channel.ReadedNews(request);
        }

        public int ReadedNews(System.DateTime Datum, int HirlevelAzon, int PrgKod, string RegkodMd5, short Tipus)
        {
            NewsRequest inValue = new NewsRequest();
            inValue.Datum = Datum;
            inValue.HirlevelAzon = HirlevelAzon;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            ReadedResponse retVal = ((IFVService)(this)).ReadedNews(inValue);
            return retVal.Status;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReadedResponse> IFVService.ReadedNewsAsync(NewsRequest request)
        {
            return this.Channel.ReadedNewsAsync(request);
        }

        public System.Threading.Tasks.Task<ReadedResponse> ReadedNewsAsync(System.DateTime Datum, int HirlevelAzon, int PrgKod, string RegkodMd5, short Tipus)
        {
            NewsRequest inValue = new NewsRequest();
            inValue.Datum = Datum;
            inValue.HirlevelAzon = HirlevelAzon;
            inValue.PrgKod = PrgKod;
            inValue.RegkodMd5 = RegkodMd5;
            inValue.Tipus = Tipus;
            return ((IFVService)(this)).ReadedNewsAsync(inValue);
        }
    }
}
