/*
 * Registers Android services in the Prism DryIoc container when the app starts. These are a
 * singleton module status checker, a transient Nordic DFU handler and, only when StartApp has set
 * BleAdapter, the shared Bluetooth LE adapter instance. Derived initializers can override
 * RegisterTypes to add more.
 */
using Valvadex.Droid.Services.Status;
using Valvadex.Droid.Services.Nordic;
using Valvadex.Services.Status;
using Valvadex.Services.Ble;
using DryIoc;
using nexus.protocols.ble;
using Plugin.Permissions;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;

namespace Valvadex.Core.Droid
{
    public abstract class BaseInitializer : IPlatformInitializer
    {
        public IBluetoothLowEnergyAdapter BleAdapter { get; set; }

        public virtual void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IModuleStatusChecker, ModuleStatusChecker>();

            var container = containerRegistry.GetContainer();
            // DryIoc normally rejects disposable transient registrations; allowDisposableTransient
            // permits this one. Each resolve builds a new handler through its default constructor.
            container.Register<INordicDfuHandler, NordicDfuHandler>(
                made: FactoryMethod.DefaultConstructor(),
                setup: Setup.With(allowDisposableTransient: true));

            if (BleAdapter != null)
            {
                containerRegistry.RegisterInstance<IBluetoothLowEnergyAdapter>((nexus.protocols.ble.IBluetoothLowEnergyAdapter)BleAdapter);
            }
        }
    }
}
