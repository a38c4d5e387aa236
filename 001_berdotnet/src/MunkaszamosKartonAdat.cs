using System.Collections.Generic;

namespace berdotnet
{
    public class MunkaszamosKartonAdat
    {
        public int DolgKod;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string DolgAdoszam;
        public List<MunkaszamBontasAdat> MunkaszamBontas = new List<MunkaszamBontasAdat>();
    }

    public class MunkaszamBontasAdat
    {
        public int Dolgkod;
        public string Jogcimkod;
        public string Jogmegnev;
        public decimal Jogsorrend;
        public string Munkaszam;
        public string MunkaszamNev;
        public decimal Ertek;
    }
}
