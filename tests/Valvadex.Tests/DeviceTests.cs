/*
 * Drives the app's device features end to end against a simulated BLE sensor. Each test builds a
 * phone on the start page with a sensor scenario, opens a page by its navigation path and runs its
 * commands. It then polls with RunUntil until the view model, the stored Preference or the
 * simulated sensor reaches the expected state. Tests share the ServerFixture, the Realm store and
 * the static Dialogs.Open list, so PhoneWithSensor cancels dialogs left open before each test
 * starts.
 */
using System.Linq;
using BiomechEngine;
using BranoLia;
using nexus.protocols.ble.simulation;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Ble;
using Valvadex.TextResources;
using Valvadex.ViewModels;
using Valvadex.ViewModels.Popups;
using Valvadex.ViewModels.Tutorial;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Valvadex.Tests
{
    // The device jobs with the sensor stand-in in range, as VALVADEX_SENSOR puts it there.
    public class DeviceTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Shared by every test of the class; only the scan test signs up with it.
        /// </summary>
        private readonly ServerFixture _server;

        public DeviceTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ScanFindsTheSensorAndRegistersIt()
        {
            using var phone = PhoneWithSensor("firmware B");
            // Signs up before scanning, because the registered record is later read back from the
            // server through HttpManager.
            _server.SignUp(phone);
            phone.Open<MyDevicePageViewModel>("/RootNavigationPage/StartPage/MyDevicePage").OpenDeviceScanDialogCommand.Execute();

            // RunUntil reports whether the condition came true, and Assert.True turns a timeout
            // into a failure.
            Assert.True(phone.RunUntil(() => phone.CurrentPage?.BindingContext is DeviceScanDialogPageViewModel scan && scan.DiscoveredDevices.Any()));
            var dialog = (DeviceScanDialogPageViewModel)phone.CurrentPage.BindingContext;
            // Single throws if more than one peripheral was found, so the scenario must put
            // exactly one sensor in range.
            dialog.SelectScannedDeviceCommand.Execute(dialog.DiscoveredDevices.Single());

            Assert.True(phone.RunUntil(() => Device()?.DeviceName == "Biomech Engine (SOUL)"));
            Assert.Equal("C0:FF:EE:00:00:01", Device().DeviceAddress);
            Assert.Equal(Sensor.InRange.DeviceId.ToString(), Device().DeviceGuid);
            // The "firmware B" scenario makes the sensor report 'B'. The Preference keeps it as a
            // char, while the server record holds the string "B".
            Assert.Equal('B', Device().FirmwareVersion);
            // Waits for registration to finish before reading the server, or the record may not
            // exist yet.
            Assert.True(phone.RunUntil(() => !dialog.IsRegistering));
            var record = phone.Done(new HttpManager().GetAllDevice()).Single();
            // Compares the fields as one tuple, so a mismatch shows all four values at once.
            Assert.Equal((Device().DeviceGuid, 100, "B", true), (record.UUID, record.Model, record.Firmware, record.Registered));
        }

        [Theory]
        [InlineData("stand 3 head=-6", -6f)]
        [InlineData("stand 1 head=-6\nstand 1 head=0", null)] // deviation 3 degrees
        public void CalibrationStoresTheHeadAngleOffsetOnlyWhenTheHeadHeldSteady(string scenario, float? offset)
        {
            using var phone = PhoneWithSensor(scenario);
            phone.RegisterSensor('C');
            phone.Open<CalibrationPageViewModel>("/RootNavigationPage/StartPage/CalibrationPage").OpenCalibrationCommand.Execute();

            // Either a stored offset or an open dialog ends calibration, so the test waits for
            // whichever comes first, with the longer limit of 20.
            Assert.True(phone.RunUntil(() => Device().HeadAngleAdjustment != null || Dialogs.Open.Any(), 20));
            // In the steady case this is exactly -6. In the unsteady case no offset is stored, and
            // the failure dialog must offer Retry.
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
            phone.RegisterSensor('B');
            var update = phone.Open<FirmwareUpdatePageViewModel>("/RootNavigationPage/StartPage/FirmwareUpdatePage");
            // The shipped package is C while the sensor runs B, so an update is offered.
            Assert.Equal("C", update.HardwareInfo.LatestFirmwareName);
            if (!inRange)
            {
                // Takes the sensor out of range after the page has opened. The update must then
                // fail and leave B on both the sensor and the stored preference.
                SimulatedPeripherals.Unregister(Sensor.InRange);
            }

            update.OpenFirmwareUpdateCommand.Execute();
            Assert.True(phone.RunUntil(() => Dialogs.Open.Any()));
            // The battery caution dialog must be confirmed before the update starts.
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
            phone.RegisterSensor('C');
            var led = phone.Open<LedSettingPageViewModel>("/RootNavigationPage/StartPage/LedSettingPage");
            Assert.True(phone.RunUntil(() => led.SelectedLedModeString == TextResource.LedSettingPage_LabelModeTypeAlwaysOff));

            // Sets the picker on the rendered page rather than on the view model, so the change
            // travels through the control's binding.
            var picker = Phone.Descendants(phone.CurrentPage).OfType<Picker>().Single();
            picker.SelectedIndex = picker.Items.IndexOf(TextResource.LedSettingPage_LabelModeTypeOnRunning);
            Assert.True(phone.RunUntil(() => Sensor.InRange.LedMode == Led.Types.Mode.OnRunning));

            // The check again != led proves this is a new view model. The mode it shows must
            // therefore be read back from the sensor, not kept from the old instance.
            var again = phone.Open<LedSettingPageViewModel>("/RootNavigationPage/StartPage/LedSettingPage");
            Assert.True(phone.RunUntil(() => again != led && again.SelectedLedModeString == TextResource.LedSettingPage_LabelModeTypeOnRunning));
        }

        [Fact]
        public void DeletingTheDeviceForgetsItAndShowsNoDeviceOnTheMainThread()
        {
            using var phone = PhoneWithSensor("firmware C");
            phone.RegisterSensor('C');
            var myDevice = phone.Open<MyDevicePageViewModel>("/RootNavigationPage/StartPage/MyDevicePage");
            Assert.True(phone.RunUntil(() => myDevice.HasRegisteredDevice));
            var offMainThread = false;
            // IsInvokeRequired is true when a change is raised off the main thread; |= keeps the
            // flag set once any such event occurs.
            myDevice.PropertyChanged += (sender, e) => offMainThread |= Xamarin.Forms.Device.IsInvokeRequired;

            myDevice.DeleteDeviceCommand.Execute();
            Assert.True(phone.RunUntil(() => Dialogs.Open.Any()));
            Dialogs.Open.Single().Answer(TextResource.Common_Delete);

            Assert.True(phone.RunUntil(() => !myDevice.HasRegisteredDevice));
            Assert.Null(Device());
            // With no device, RegisteredDevice is still non-null and shows the no-device label.
            Assert.Equal(TextResource.MyDevicePage_LabelNoDevice, myDevice.RegisteredDevice.DisplayName);
            Assert.False(offMainThread);
        }

        [Fact]
        public void TutorialGoesOnOnceMyDeviceOpenedByItIsClosed()
        {
            using var phone = PhoneWithSensor("firmware B");
            phone.Open<TutorialRegisterBiomechEnginePageViewModel>("/RootNavigationPage/StartPage/TutorialRegisterBiomechEnginePage").ContinueCommand.Execute();
            phone.Shown<MyDevicePageViewModel>();
            phone.RegisterSensor('B');

            // the tutorial opens My device modally, with a Close item
            phone.CurrentPage.ToolbarItems.Single(item => item.Text == TextResource.Common_DialogClose).Activate();

            phone.Shown<TutorialEndTutorialPageViewModel>();
        }

        private static Phone PhoneWithSensor(string scenario)
        {
            var phone = Phone.OnStartPage("KR", sensor: scenario);
            // what the pages of a test before showed when their sensor left
            foreach (var left in Dialogs.Open)
            {
                // Cancelling them leaves Dialogs.Open holding only this test's dialogs, so Single
                // calls in the tests see one.
                left.Cancel();
            }
            return phone;
        }

        private static Preference Device()
        {
            using var realm = Realm.GetInstance();
            // Returns null when no device is stored, which the delete test relies on.
            return realm.All<Preference>().FirstOrDefault();
        }
    }
}
