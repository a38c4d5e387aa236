using System.Windows;
using Ionic.Zip;

namespace infinstall
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
