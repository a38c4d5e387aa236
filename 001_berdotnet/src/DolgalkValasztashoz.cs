using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Selection row for choosing an employment. It declares PropertyChanged but never raises it.
    /// </summary>
    public class DolgalkValasztashoz : INotifyPropertyChanged
    {
        public int DolgAlkId { get; set; }
        public string AlkAzon;
        public string AlkMegnev;
        public DateTime? BelepDat;
        public DateTime? KilepDat;
        public string DolgAlkNev
        {
            get
            {
                // Missing dates become empty, so the separator always stays. For example, a name
                // "X" with entry 2020.01.05 and no exit date gives "X 2020.01.05-".
                return AlkMegnev + " " + (BelepDat == null ? "" : BelepDat.Value.ToString("yyyy.MM.dd")) + "-" + (KilepDat == null ? "" : KilepDat.Value.ToString("yyyy.MM.dd"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
