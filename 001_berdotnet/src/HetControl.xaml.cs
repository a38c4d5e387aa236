/*
 * Code-behind for a user control that only loads its XAML and adds no logic.
 */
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
        public HetControl()
        {
            InitializeComponent();
        }
    }
}
