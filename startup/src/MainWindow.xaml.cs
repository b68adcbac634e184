/*
 * Fills the module panel with one button per FDModule and binds the recent files list, leaving all
 * launching to the App. A button's click starts its module and its context menu starts it in demo
 * mode. A recent file opens for editing or in viewer mode, depending on which handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using startup.Properties;

namespace startup
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
            // The order of these calls sets the order of the buttons in pnlModules.
            this.AddModuleButton(Kernel.FDModule.Struct3D, resources.Tab_NewProject_3dstruct_Title, resources.Tab_NewProject_3dstruct_Comment);
            this.AddModuleButton(Kernel.FDModule.Plate, resources.Tab_NewProject_Plate_Title, resources.Tab_NewProject_Plate_Comment);
            this.AddModuleButton(Kernel.FDModule.PM, resources.Tab_NewProject_PM_Title, resources.Tab_NewProject_PM_Comment);
            this.AddModuleButton(Kernel.FDModule.SectionEditor, resources.Tab_NewProject_SectionEditor_Title, resources.Tab_NewProject_SectionEditor_Comment);
            this.AddModuleButton(Kernel.FDModule.SJoint, resources.Tab_NewProject_SJoint_Title, resources.Tab_NewProject_SJoint_Comment);
            // ReadAll returns an empty list when recentfiles.txt is missing, so the list then
            // shows nothing.
            this.lstRecentFiles.ItemsSource = RecentFile.ReadAll();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running Application is not an App.
        /// </summary>
        private static App CurrentApp => (App)Application.Current;

        /// <summary>
        /// A click launches the module; its context menu launches it in demo mode.
        /// </summary>
        private void AddModuleButton(Kernel.FDModule eModule, string title, string comment)
        {
            var button = new ToolButton { Title = title, Comment = comment, Margin = new Thickness(4) };
            // The lambda captures this call's eModule, so each button launches its own module.
            button.Click += (sender, e) => CurrentApp.LaunchModule(eModule);
            var demo = new MenuItem { Header = resources.modulebutton_LaunchInDemoMode };
            demo.Click += (sender, e) => CurrentApp.LaunchModule(eModule, "", true);
            button.ContextMenu = new ContextMenu { Items = { demo } };
            this.pnlModules.Children.Add(button);
        }

        private void OpenForEditing_Click(object sender, RoutedEventArgs e)
        {
            // The clicked element's DataContext is the RecentFile of its list row, which is why
            // the handler can cast it.
            CurrentApp.OpenRecentFile((RecentFile)((FrameworkElement)sender).DataContext);
        }

        private void OpenInViewerMode_Click(object sender, RoutedEventArgs e)
        {
            CurrentApp.OpenRecentFile((RecentFile)((FrameworkElement)sender).DataContext, true);
        }
    }
}
