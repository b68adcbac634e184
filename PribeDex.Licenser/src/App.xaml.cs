/*
 * Starts the licenser without a window. It points WebView2 at a per-user data folder, builds an
 * Autofac container from Microsoft DI registrations, and then acts on the command-line arguments.
 * A single "logout" argument runs the pipe manager's logout, and exactly two arguments start a
 * pipe client. Any other arguments shut the app down at once. In both working cases, shutdown
 * waits for the async pipe work to finish and is marshalled back to the UI thread.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Windows;

using Autofac;
using Autofac.Extensions.DependencyInjection;

using Microsoft.Extensions.DependencyInjection;

using PribeDex.Licenser.Models;
using PribeDex.Licenser.Services;

namespace PribeDex.Licenser
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Assigned once in OnStartup and null until then.
        /// </summary>
        IContainer? _container;

        IContainer BuildContainer()
        {
            var services = new ServiceCollection();

            services.AddSingleton<IEncryptedStorage, EncryptedStorage>();
            services.AddSingleton<IAuthorizationClientService, Auth0ClientService>();
            services.AddHttpClient<ILsssService, LsssService>(client =>
            {
                client.BaseAddress = new Uri("https://license-system-settings-service.example/");
            });
            services.AddSingleton<IAuth, Auth>();
            services.AddSingleton<ILicenseInitializerService, LicenseInitializerService>();
            services.AddSingleton<ILicenseService, LicenseService>();
            services.AddSingleton<ILicenseManager, LicenseManager>();
            // Transient, so each resolution, including each call of the factory below, yields a
            // new client.
            services.AddTransient<IPipeClient, PipeClient>();
            services.AddSingleton<IPipeManager, PipeManager>();


            var builder = new ContainerBuilder();

            // Copies the Microsoft DI registrations into Autofac, so registrations added after
            // this line sit alongside them in the same container.
            builder.Populate(services);

            // Factory for building a pipe client from values known only at runtime. Autofac
            // matches each NamedParameter to the constructor parameter with that exact name.
            // IComponentContext is resolved and captured because the ctx given to this lambda is
            // only valid while the registration itself is being resolved.
            builder.Register<Func<string, string, IPipeClient>>(ctx =>
            {
                var componentContext = ctx.Resolve<IComponentContext>();
                return (pipeName, cryptoGuid) =>
                    componentContext.Resolve<IPipeClient>(
                        new NamedParameter("pipeName", pipeName),
                        new NamedParameter("cryptoGuid", cryptoGuid)
                    );
            });

            return builder.Build();
        }

        private static void ConfigureWebView2UserDataFolder()
        {
            // Resolves to LocalApplicationData\PribeDex\Licenser\WebView2 for the current user.
            string userDataFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "PribeDex", "Licenser", "WebView2");

            // Ensure the directory exists
            Directory.CreateDirectory(userDataFolder);

            // Set for subsequent CoreWebView2Environment.CreateAsync() calls
            Environment.SetEnvironmentVariable("WEBVIEW2_USER_DATA_FOLDER", userDataFolder);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Runs before the container is built and before any pipe work, so any WebView2
            // environment created later sees the variable.
            ConfigureWebView2UserDataFolder();

            _container = BuildContainer();

            IPipeManager pipeManager = _container.Resolve<IPipeManager>();

            if (e.Args.Length == 1 && e.Args[0] == "logout")
            {
                // The completion callback may run off the UI thread, so Shutdown is invoked
                // through the Dispatcher. The return below keeps control from reaching the
                // immediate Shutdown at the end of the method.
                pipeManager.StartLogout()
                    .GetAwaiter().OnCompleted(() =>
                    {
                        Dispatcher.Invoke(Shutdown);
                    });

                return;
            }

            // Argument order matters: the first is the pipe name and the second is the crypto
            // guid. Any count other than one or two falls through to Shutdown.
            if (e.Args.Length == 2)
            {
                string pipeName = e.Args[0];
                string cryptoGuid = e.Args[1];
                
                pipeManager.StartNewClient(pipeName, cryptoGuid)
                    .GetAwaiter().OnCompleted(() =>
                    {
                        Dispatcher.Invoke(Shutdown);
                    });

                return;
            }

            // If we don't pass in parameters then just shut it down
            Shutdown();
        }

    }

}
