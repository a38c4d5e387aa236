/*
 * A WPF control that stores a number and shows the name of the prgvar.Honapok entry whose Kod
 * equals it.
 */
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for HonapControl.xaml
    /// </summary>
    public partial class HonapControl : UserControl
    {
        private int m_Honapsorsz;
        public HonapControl(int honapsorsz)
        {
            InitializeComponent();
            m_Honapsorsz = honapsorsz;
            // Binding to itself lets the XAML resolve HonapNev on this control.
            this.DataContext = this;
        }

        public string HonapNev
        {
            get
            {
                // Gives the first match, or null when no Kod equals the stored number.
                return prgvar.Honapok.Where(h => h.Kod == m_Honapsorsz).Select(h => h.Nev).FirstOrDefault();
            }
        }
    }
}
