using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for HetControl.xaml
    /// </summary>
    public partial class HetControl : UserControl
    {
        /// <summary>
        /// Holds only the week's grid HetRowGrid (the days in columns 1 to 7) and has no logic of
        /// its own.
        /// </summary>
        public HetControl()
        {
            InitializeComponent();
        }
    }
}
