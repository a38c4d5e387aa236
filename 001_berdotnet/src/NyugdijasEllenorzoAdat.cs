using System;
using System.Linq;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Bindable row for checking pensioner status. Only the members with backing fields raise
    /// PropertyChanged.
    /// </summary>
    public class NyugdijasEllenorzoAdat : INotifyPropertyChanged
    {
        public int DolgKod { get; set; }
        public string DolgozoNev { get; set; }
        public bool NyugAlkmod { get; set; }
        public int? NyugId { get; set; }

        private DateTime? m_DnyNaptol;
        public DateTime? DnyNaptol 
        {   get
            {
                return m_DnyNaptol;
            }
            set
            {
                m_DnyNaptol = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DnyNaptol"));
            }
        }
        private DateTime? m_DnyNapig;
        public DateTime? DnyNapig 
        {
            get
            {
                return m_DnyNapig;
            }
            set
            {
                m_DnyNapig = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DnyNapig"));
            }
        }
        private string m_NyugTorzsSzam;
        public string NyugTorzsSzam
        {
            get
            {
                return m_NyugTorzsSzam;
            }
            set
            {
                m_NyugTorzsSzam = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("NyugTorzsSzam"));
            }
        }
        private Int16? m_NyugdijasStatusz;
        public Int16? NyugdijasStatusz
        {
            get
            {
                return m_NyugdijasStatusz;
            }
            set
            {
                m_NyugdijasStatusz = value;
                if (PropertyChanged != null) 
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NyugdijasStatusz"));
                    // NyugdijasStatuszNev is computed from NyugdijasStatusz, so its change is
                    // raised too and the displayed name stays in sync.
                    PropertyChanged(this, new PropertyChangedEventArgs("NyugdijasStatuszNev"));
                }
            }
        }

        public string NyugdijasStatuszNev
        {
            get
            {
                // Looks up the name in the global code list. It returns null when the status is
                // null or no code matches. The comparison lifts the Int16 code to nullable.
                return prgvar.NyugdijasKodok.Where(ny => ny.Kod == NyugdijasStatusz).Select(ny => ny.Nev).FirstOrDefault();
            }
        }
        
        public Int16? Ujkod { get; set; }
        public Int16? EUjkod { get; set; }
        private string m_Uzenet;
        public string Uzenet 
        {
            get
            {
                return m_Uzenet;
            }
            set
            {
                m_Uzenet = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Uzenet"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
    public class NyugStatuszSegedAdat
    {
        public int DolgKod;
        public Int16 Statusz;
    }
}
