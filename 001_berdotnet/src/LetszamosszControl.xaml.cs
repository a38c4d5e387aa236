using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for LetszamosszControl.xaml
    /// </summary>
    public partial class LetszamosszControl : UserControl
    {
        string m_ErtekStr= string.Empty;
        string m_Fejlec = string.Empty;

        /// <summary>
        /// Both texts are read once here; with no setters or change notification, later changes
        /// need a new control.
        /// </summary>
        public LetszamosszControl(string fejszoveg, string ertekszoveg)
        {
            InitializeComponent();

            m_Fejlec = fejszoveg;
            m_ErtekStr = ertekszoveg;
            // The values are assigned before DataContext, because bindings read them when it is
            // set.
            this.DataContext = this;
        }

        public string ErtekStr { get => m_ErtekStr; }
        public string Fejlec { get => m_Fejlec; }
    }
}
