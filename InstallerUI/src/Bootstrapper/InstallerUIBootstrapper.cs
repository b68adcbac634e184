using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using InstallerUI.Interfaces;
using InstallerUI.View;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

[assembly: BootstrapperApplication(typeof(InstallerUI.Bootstrapper.InstallerUIBootstrapper))]

namespace InstallerUI.Bootstrapper
{
    /// <summary>
    /// The class the Burn engine starts. Run composes the view model with this bootstrapper and the
    /// engine, and serves it as its IInteractionService. The window is shown in Full and Passive
    /// display; the dispatcher runs until the window closes or is shut down, then the engine quits
    /// with the apply status.
    /// </summary>
    public class InstallerUIBootstrapper : BootstrapperApplication, IInteractionService
    {
        static readonly ResourceManager resources = new ResourceManager("InstallerUI.Properties.Resources", typeof(InstallerUIBootstrapper).Assembly);

        Dispatcher dispatcher;

        InstallerUIWindow window;

        CultureInfo language = new CultureInfo(InstallerUIWindowViewModel.langIdEn);

        protected override void Run()
        {
            this.dispatcher = Dispatcher.CurrentDispatcher;

            var container = new CompositionContainer(new AssemblyCatalog(typeof(InstallerUIBootstrapper).Assembly));
            container.ComposeExportedValue<BootstrapperApplication>(this);
            container.ComposeExportedValue(this.Engine);
            container.ComposeExportedValue<IInteractionService>(this);
            var viewModel = container.GetExportedValue<InstallerUIWindowViewModel>();

            // Formatting in the window follows the language chosen for the product.
            InstallerUIWindowViewModel.LanguageChanged += (s, e) =>
            {
                this.window.Language = XmlLanguage.GetLanguage(this.language.IetfLanguageTag);
            };

            this.window = new InstallerUIWindow { DataContext = viewModel };
            this.window.Closed += (s, e) => this.dispatcher.InvokeShutdown();

            this.Engine.Detect();

            if (Display.Full == this.Command.Display || Display.Passive == this.Command.Display)
            {
                this.window.Show();
            }

            Dispatcher.Run();

            this.Engine.Quit(viewModel.ApplyStatusCode);
        }

        public string GetBurnVariable(string name)
        {
            return this.Engine.StringVariables.Contains(name) ? this.Engine.StringVariables[name] : "";
        }

        public void SetBurnVariable(string name, string value)
        {
            this.Engine.StringVariables[name] = value;
        }

        public string GetResourceString(string name)
        {
            return resources.GetString(name, this.language);
        }

        public void RunOnUIThread(Action action)
        {
            this.dispatcher.Invoke(action);
        }

        public Window GetMainWindow()
        {
            return this.window;
        }

        public IntPtr GetMainWindowHandle()
        {
            IntPtr handle = IntPtr.Zero;
            this.RunOnUIThread(() => { handle = new WindowInteropHelper(this.window).Handle; });
            return handle;
        }

        public void CloseUIAndExit()
        {
            this.RunOnUIThread(() => this.window.Close());
        }

        /// <summary>
        /// Resource strings come from the satellite resources of this culture, and from the
        /// English ones where it has none.
        /// </summary>
        public void SetLanguage(CultureInfo culture)
        {
            this.language = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
