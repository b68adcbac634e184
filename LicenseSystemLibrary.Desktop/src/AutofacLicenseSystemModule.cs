/*
 * Registers the licensing library's services with an Autofac container, each as a single shared
 * instance. The caller's settings object is registered as given. The client wrapper is built by a
 * factory delegate, so the client is created through INortaroClientCreation when the wrapper is
 * first resolved. The managers are then registered against their interfaces, and Autofac supplies
 * their constructor arguments from these same registrations.
 */
using Autofac;
using LicenseSystemLibrary.Desktop.Models;
using LicenseSystemLibrary.Desktop.Services;

namespace LicenseSystemLibrary.Desktop;

public static class AutofacLicenseSystemModule
{
    public static void RegisterLicenseSystemLibrary(this ContainerBuilder builder, NortaroSettings appSettings)
    {
        builder.RegisterInstance(appSettings).As<NortaroSettings>().SingleInstance();
        builder.RegisterType<NortaroClientCreation>().As<INortaroClientCreation>().SingleInstance();
        // Because this registration is a single instance, CreateNortaroClient runs once per
        // container, and every manager shares the wrapper it returns.
        builder.Register(c =>
        {
            var nortaroClientCreation = c.Resolve<INortaroClientCreation>();
            return new NortaroClientWrapper(nortaroClientCreation.CreateNortaroClient());
        }).As<INortaroClientWrapper>().SingleInstance();
        builder.RegisterType<NortaroService>().As<INortaroService>().SingleInstance();
        builder.RegisterType<LicenseManager>().As<ILicenseManager>().SingleInstance();
        builder.RegisterType<ClientManager>().As<IClientManager>().SingleInstance();
        builder.RegisterType<HeartbeatManager>().As<IHeartbeatManager>().SingleInstance();
        builder.RegisterType<SessionManager>().As<ISessionManager>().SingleInstance();
        builder.RegisterType<ConsumptionManager>().As<IConsumptionManager>().SingleInstance();
    }
}
