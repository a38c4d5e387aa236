using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Selection row for copying time records between employments. Only Kijelolt notifies the view.
    /// </summary>
    public class DolgalkKijelAdatIdoadatMasolashoz : INotifyPropertyChanged
    {
        public int DolgAlkId { get; set; }
        public string DolgozoNev { get; set; }
        public Int16 Hetiora { get; set; }
        public string AlkMegnev { get; set; }
        public string BelepKilepSzoveg { get; set; }
        private bool m_Kijelolt = false;
        public bool Kijelolt
        {
            get
            {
                return m_Kijelolt;
            }
            set
            {
                m_Kijelolt = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Kijelolt"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
