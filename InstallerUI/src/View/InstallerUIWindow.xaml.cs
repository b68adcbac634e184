using System.Windows;

namespace InstallerUI.View
{
    /// <summary>
    /// The installer's window; its DataContext is the InstallerUIWindowViewModel.
    /// </summary>
    public partial class InstallerUIWindow : Window
    {
        public InstallerUIWindow()
        {
            InitializeComponent();
        }
    }
}
