using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BiomechEngine;
using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Support;
using nexus.protocols.ble.simulation;
using Prism;
using Prism.Navigation;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Ble;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using Valvadex.ViewModels;
using Valvadex.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using StartPage = Valvadex.Views.Soul.StartPage;

namespace Valvadex.Tests
{
    // The device jobs (J14-J17) with the sensor stand-in in range, as VALVADEX_SENSOR puts it there.
    public class DeviceTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly string _scenario = Path.GetTempFileName();
        private readonly ServerFixture _server;

        public DeviceTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task ScanFindsTheSensorAndRegistersIt()
        {
            using var phone = PhoneWithSensor("firmware B");
            // signed up, as SignUpAccountPage leaves the SDK's configuration
            HttpConfig.DefaultConfig.AuthHost = _server.Url;
            var signedUp = new HttpManager().SignUp(new BeanUserInsert { Id = Guid.NewGuid().ToString("N") + "@mail.example", Password = "secret-1", Type = AuthType.EMAIL });
            Assert.True(phone.RunUntil(() => signedUp.IsCompleted));
            await signedUp;
            Open<MyDevicePageViewModel>(phone, "MyDevicePage").OpenDeviceScanDialogCommand.Execute();

            Assert.True(phone.RunUntil(() => phone.CurrentPage?.BindingContext is DeviceScanDialogPageViewModel scan && scan.DiscoveredDevices.Any()));
            var dialog = (DeviceScanDialogPageViewModel)phone.CurrentPage.BindingContext;
            dialog.SelectScannedDeviceCommand.Execute(dialog.DiscoveredDevices.Single());

            Assert.True(phone.RunUntil(() => Device()?.DeviceName == "Biomech Engine (SOUL)"));
            Assert.Equal("C0:FF:EE:00:00:01", Device().DeviceAddress);
            Assert.Equal(Sensor.InRange.DeviceId.ToString(), Device().DeviceGuid);
            Assert.Equal('B', Device().FirmwareVersion);
            Assert.True(phone.RunUntil(() => !dialog.IsRegistering));
            var listed = new HttpManager().GetAllDevice();
            Assert.True(phone.RunUntil(() => listed.IsCompleted));
            var record = (await listed).Single();
            Assert.Equal((Device().DeviceGuid, 100, "B", true), (record.UUID, record.Model, record.Firmware, record.Registered));
        }

        [Theory]
        [InlineData("stand 3 head=-6", -6f)]
        [InlineData("stand 1 head=-6\nstand 1 head=0", null)] // deviation 3 degrees
        public void CalibrationStoresTheHeadAngleOffsetOnlyWhenTheHeadHeldSteady(string scenario, float? offset)
        {
            using var phone = PhoneWithSensor(scenario);
            Register('C');
            Open<CalibrationPageViewModel>(phone, "CalibrationPage").OpenCalibrationCommand.Execute();

            Assert.True(phone.RunUntil(() => Device().HeadAngleAdjustment != null || Dialogs.Open.Any(), 20));
            Assert.Equal(offset, Device().HeadAngleAdjustment);
            if (offset == null)
            {
                Assert.Equal(TextResource.Common_DialogCalibrationFailedTitle, Dialogs.Open.Single().Title);
                Assert.Contains(TextResource.Common_Retry, Dialogs.Open.Single().Buttons);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FirmwareUpdateInstallsTheShippedPackageOnTheSensorInRange(bool inRange)
        {
            using var phone = PhoneWithSensor("firmware B");
            Register('B');
            var update = Open<FirmwareUpdatePageViewModel>(phone, "FirmwareUpdatePage");
            Assert.Equal("C", update.HardwareInfo.LatestFirmwareName);
            if (!inRange)
            {
                SimulatedPeripherals.Unregister(Sensor.InRange);
            }

            update.OpenFirmwareUpdateCommand.Execute();
            Assert.True(phone.RunUntil(() => Dialogs.Open.Any()));
            Dialogs.Open.Single().Answer(TextResource.Common_DialogBatteryCautionConfirm);

            Assert.True(phone.RunUntil(() => phone.CurrentPage?.BindingContext is FirmwareProgressPageViewModel progress && progress.IsFinished, 20));
            var finished = ((FirmwareProgressPageViewModel)phone.CurrentPage.BindingContext).State;
            Assert.Equal(inRange ? FirmwareProgressPageViewModel.StateFinishedSuccess : FirmwareProgressPageViewModel.StateFinishedFailed, finished);
            Assert.Equal(inRange ? 'C' : 'B', Sensor.InRange.Firmware);
            Assert.Equal(inRange ? 'C' : 'B', Device().FirmwareVersion);
        }

        [Fact]
        public void LedModePickedOnThePageIsKeptByTheSensor()
        {
            using var phone = PhoneWithSensor("led AlwaysOff");
            Register('C');
            var led = Open<LedSettingPageViewModel>(phone, "LedSettingPage");
            Assert.True(phone.RunUntil(() => led.SelectedLedModeString == TextResource.LedSettingPage_LabelModeTypeAlwaysOff));

            var picker = phone.CurrentPage.LogicalChildren.SelectMany(Descendants).OfType<Picker>().Single();
            picker.SelectedIndex = picker.Items.IndexOf(TextResource.LedSettingPage_LabelModeTypeOnRunning);
            Assert.True(phone.RunUntil(() => Sensor.InRange.LedMode == Led.Types.Mode.OnRunning));

            var again = Open<LedSettingPageViewModel>(phone, "LedSettingPage");
            Assert.True(phone.RunUntil(() => again != led && again.SelectedLedModeString == TextResource.LedSettingPage_LabelModeTypeOnRunning));
        }

        public void Dispose()
        {
            File.Delete(_scenario);
            File.Delete(_scenario + ".state");
        }

        private Phone PhoneWithSensor(string scenario)
        {
            File.WriteAllText(_scenario, scenario);
            Environment.SetEnvironmentVariable("VALVADEX_SENSOR", _scenario);
            try
            {
                var phone = new Phone(() => PreferencesHelper.RegionInfo = new RegionInfo("KR"));
                Assert.True(phone.RunUntil(() => phone.CurrentPage is StartPage));
                // what the pages of a test before showed when their sensor left
                foreach (var left in Dialogs.Open)
                {
                    left.Cancel();
                }
                return phone;
            }
            finally
            {
                Environment.SetEnvironmentVariable("VALVADEX_SENSOR", null);
            }
        }

        private static T Open<T>(Phone phone, string page)
        {
            var navigation = (INavigationService)typeof(PrismApplicationBase)
                .GetProperty("NavigationService", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(PrismApplicationBase.Current);
            var navigated = navigation.NavigateAsync("/RootNavigationPage/StartPage/" + page);
            Assert.True(phone.RunUntil(() => navigated.IsCompleted && phone.CurrentPage?.BindingContext is T));
            return (T)phone.CurrentPage.BindingContext;
        }

        // The sensor in range as the scan registers it.
        private static void Register(char firmware)
        {
            using var realm = Realm.GetInstance();
            realm.Write(() => realm.Add(new Preference { DeviceGuid = Sensor.InRange.DeviceId.ToString(), DeviceName = Sensor.InRange.DeviceName, DeviceAddress = "C0:FF:EE:00:00:01", ModelNo = 100, FirmwareVersion = firmware }, true));
        }

        private static Preference Device()
        {
            using var realm = Realm.GetInstance();
            return realm.All<Preference>().FirstOrDefault();
        }

        private static System.Collections.Generic.IEnumerable<Element> Descendants(Element element)
        {
            return new[] { element }.Concat(element.LogicalChildren.SelectMany(Descendants));
        }
    }
}
