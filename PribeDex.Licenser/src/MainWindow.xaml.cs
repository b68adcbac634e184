using System.Windows;
using System.Windows.Controls;

namespace PribeDex.Licenser
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// App.xaml sets no StartupUri, so startup never opens this window.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
