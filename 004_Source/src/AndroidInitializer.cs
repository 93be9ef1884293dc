/*
 * Fills Prism's container with the Android versions of the app's service interfaces. Prism calls
 * RegisterTypes once with the container registry. MainActivity creates this object, sets
 * BleAdapter, and then passes it to App. The adapter is registered only if it was set before that
 * call.
 */
using nexus.protocols.ble;
using Prism;
using Prism.Ioc;
using Valvadex.Droid.Services;
using Valvadex.Droid.Services.Nordic;
using Valvadex.Droid.Services.Settings;
using Valvadex.Droid.Services.Status;
using Valvadex.Droid.Services.Tts;
using Valvadex.Services.Ble;
using Valvadex.Services.HealthKit;
using Valvadex.Services.Permissions;
using Valvadex.Services.Review;
using Valvadex.Services.Safari;
using Valvadex.Services.Settings;
using Valvadex.Services.Status;
using Valvadex.Services.Tts;

namespace Valvadex.Droid
{
    // Registers the services only the Android head can give to Valvadex.App.
    public class AndroidInitializer : IPlatformInitializer
    {
        /// <summary>
        /// Must be assigned before RegisterTypes runs. Setting it afterwards never reaches the
        /// container.
        /// </summary>
        public IBluetoothLowEnergyAdapter BleAdapter { get; set; }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IModuleStatusChecker, ModuleStatusChecker>();
            containerRegistry.RegisterSingleton<ISettingsService, SettingsService>();
            containerRegistry.RegisterSingleton<ITextToSpeechSettingsService, TextToSpeechSettingsService>();
            // Register, unlike RegisterSingleton, is transient in Prism, so each resolve of
            // ITextToSpeech or INordicDfuHandler builds a new object.
            containerRegistry.Register<ITextToSpeech, TextToSpeech>();
            containerRegistry.Register<INordicDfuHandler, NordicDfuHandler>();
            containerRegistry.RegisterSingleton<INotificationPermission, NotificationPermission>();
            // HealthKitService implements both IHealthKitPermission and IHealthKitService, so it
            // is registered once for each interface.
            containerRegistry.RegisterSingleton<IHealthKitPermission, HealthKitService>();
            containerRegistry.RegisterSingleton<IHealthKitService, HealthKitService>();
            containerRegistry.RegisterSingleton<ISafariService, SafariService>();
            containerRegistry.RegisterSingleton<IRequestReview, RequestReview>();

            // When no adapter was supplied, no IBluetoothLowEnergyAdapter registration is made
            // here.
            if (BleAdapter != null)
            {
                containerRegistry.RegisterInstance<IBluetoothLowEnergyAdapter>(BleAdapter);
            }
        }
    }
}
