using System;
using System.IO;
using System.Linq;
using BiomechEngine;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Models.Beans;
using Valvadex.Services.Monitor.Enum;
using Valvadex.Services.Preferences;
using Valvadex.ViewModels;
using Xunit;
using TextToSpeech = Android.Speech.Tts.TextToSpeech;

namespace Valvadex.Tests
{
    // The run jobs with the sensor stand-in in range; a metric every 50 ms stands for 2 s of the scenario.
    public class RunJobTests
    {
        [Fact]
        public void IndoorRunIsSavedWithTheStepsAndDistanceOfTheScenario()
        {
            // PhoneWithSensor puts four seconds of standing before these 20 seconds of running.
            using var phone = PhoneWithSensor("run 20 cadence=180 vo=0.08 head=-5", outdoor: false);
            var run = StartRun(phone);

            // SkipWhile drops the metrics before the first running one, so the standing metrics of
            // the scenario's opening don't satisfy the wait; only a 0 after running does.
            Assert.True(phone.RunUntil(() => States().SkipWhile(s => s != 2).Contains(0))); // run, then standing still
            var record = StopAndSave(phone, run);

            Assert.Equal(60, record.StepCount); // 180 steps a minute for 20 s
            Assert.InRange(record.Distance.Value, 72.8f, 73.8f); // 20 s at the 3.66 m/s the app derives from cadence 180 and oscillation 0.08 m
            // The record stores Indoor as 1 for this indoor run, while the outdoor test expects 2.
            Assert.Equal(1, record.Indoor);
        }

        [Fact]
        public void BadFormSpeaksTheAlertsTheVoiceCoachLeavesOn()
        {
            // Head angle -35 lies far from the -5 calibration and cadence 160 is low, so both
            // alerts have cause; the head alert is switched off below.
            using var phone = PhoneWithSensor("run 60 cadence=160 vo=0.08 head=-35", outdoor: false);
            var coach = phone.Open<FeedbackSensitivitySettingPageViewModel>("/RootNavigationPage/StartPage/FeedbackSensitivitySettingPage");
            coach.HeadAngleAlertEnabled = false;
            coach.SelectedCadenceIndex = 4; // >170
            // Only texts spoken after this count are checked, because SpokenTexts keeps what
            // earlier phones said.
            var spoken = TextToSpeech.SpokenTexts.Count;
            var run = StartRun(phone);

            Assert.True(phone.RunUntil(() => TextToSpeech.SpokenTexts.Skip(spoken).Contains("Your cadence is low")));
            // With the head alert off, nothing spoken during the run may mention the head.
            Assert.DoesNotContain(TextToSpeech.SpokenTexts.Skip(spoken), text => text.Contains("head"));
            StopAndSave(phone, run);
        }

        [Fact]
        public void AStrideFavouringOneLegIsSpokenOnceAndNotClearedAtOnce()
        {
            // balance=-3.2 makes the scenario's stride uneven for the whole minute.
            using var phone = PhoneWithSensor("run 60 cadence=180 vo=0.08 head=-5 balance=-3.2", outdoor: false);
            var spoken = TextToSpeech.SpokenTexts.Count;
            var run = StartRun(phone);

            Assert.True(phone.RunUntil(() => TextToSpeech.SpokenTexts.Skip(spoken).Any(text => text.Contains("favouring"))));
            // The condition never holds, so this runs the full second: 1 s / 50 ms = 20 metrics,
            // or about 40 s of the scenario.
            phone.RunUntil(() => false, 1); // the next metrics, as uneven
            Assert.DoesNotContain(TextToSpeech.SpokenTexts.Skip(spoken), text => text.Contains("back to normal"));
            StopAndSave(phone, run);
        }

        [Fact]
        public void OutdoorRunFollowsTheTrackAndSavesItsPoints()
        {
            // Six points 0.0001° of longitude apart on one latitude, about 8.8 m each at 37.57°
            // north (0.0001 × 111,320 m × cos 37.57°).
            var track = Enumerable.Range(0, 6).Select(i => (Lat: 37.5665, Lon: 126.9780 + i * 0.0001)).ToArray();
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, track.Select(p => FormattableString.Invariant($"{p.Lat},{p.Lon}")));
            // The track is set before the phone is built and cleared in finally, so phones in
            // later tests get no track.
            Environment.SetEnvironmentVariable("VALVADEX_GPS_TRACK", file);
            try
            {
                using var phone = PhoneWithSensor("walk 600 cadence=120 vo=0.05", outdoor: true); // no distance from the cadence while walking
                var run = StartRun(phone);

                // The wait ends once at least three real GPS points are in the temporary store.
                Assert.True(phone.RunUntil(() => Temp().Count(l => l.Type == RunningLocation.TypeRealGeoPoint) >= 3));
                var record = StopAndSave(phone, run);

                var points = record.Locations.Where(l => l.Type == RunningLocation.TypeRealGeoPoint).OrderBy(l => l.RegisteredTime).ToList();
                // Every saved point must be one of the track's own coordinates.
                Assert.All(points, p => Assert.Contains((p.Latitude.Value, p.Longitude.Value), track));
                var path = points.Zip(points.Skip(1), (a, b) => new GeoPoint { Latitude = a.Latitude.Value, Longitude = a.Longitude.Value }
                    .DistanceTo(new GeoPoint { Latitude = b.Latitude.Value, Longitude = b.Longitude.Value })).Sum();
                // The saved distance must match the sum of the gaps between consecutive saved
                // points within 1%.
                Assert.InRange(record.Distance.Value, path * 0.99, path * 1.01);
                Assert.Equal(2, record.Indoor);
            }
            finally
            {
                Environment.SetEnvironmentVariable("VALVADEX_GPS_TRACK", null);
                File.Delete(file);
            }
        }

        [Fact]
        public void TtsTestSpeaksThroughTheAndroidEngine()
        {
            // No run is started, so the short standing scenario only needs the sensor registered.
            using var phone = PhoneWithSensor("stand 1", outdoor: false);
            var spoken = TextToSpeech.SpokenTexts.Count;
            phone.Open<TtsTestPageViewModel>("/RootNavigationPage/StartPage/TtsTestPage").TestTtsCommand.Execute();

            // Either of the two good-form phrases counts, as the test bean picks one.
            Assert.True(phone.RunUntil(() => TextToSpeech.SpokenTexts.Skip(spoken).Any(t => t == "Good form" || t == "Your running form looks good")));
        }

        // A fresh install with a calibrated sensor registered, as the scan and the calibration leave it.
        private static Phone PhoneWithSensor(string scenario, bool outdoor)
        {
            // The interval is set in beforeStart, before the app starts. The four standing seconds
            // at head -5 match the -5 offset registered next.
            var phone = Phone.OnStartPage("KR", () => { PreferencesHelper.IsOutdoor = outdoor; Sensor.InRange.Interval = TimeSpan.FromMilliseconds(50); }, "stand 4 head=-5\n" + scenario);
            phone.RegisterSensor('C', -5f);
            return phone;
        }

        // The Run tab's Start run, then the running page's once the sensor (and GPS) are ready.
        private static DuringRunningPageViewModel StartRun(Phone phone)
        {
            phone.Open<RunTabPageViewModel>("/RootNavigationPage/StartPage/RunTabPage").StartRunCommand.Execute();
            // The running page opens first, and its main button only becomes enabled once the
            // sensor, and the GPS outdoors, are ready.
            Assert.True(phone.RunUntil(() => phone.CurrentPage?.BindingContext is DuringRunningPageViewModel ready && ready.MainButtonEnabled));
            var run = (DuringRunningPageViewModel)phone.CurrentPage.BindingContext;
            // The main action starts recording; the wait on Running confirms that the monitor
            // picked it up.
            run.MainActionCommand.Execute();
            Assert.True(phone.RunUntil(() => run.MonitorState == RunningMonitorState.Running));
            return run;
        }

        // Pause, then stop (what holding "Hold to stop" does), then save on the page that follows.
        private static RunningRecord StopAndSave(Phone phone, DuringRunningPageViewModel run)
        {
            run.PauseCommand.Execute();
            Assert.True(phone.RunUntil(() => run.MonitorState == RunningMonitorState.Paused));
            // After the pause, the secondary action stops the run and leads to the save page.
            run.SecondaryActionCommand.Execute();
            phone.Shown<SaveRunningPageViewModel>().SaveCommand.Execute();
            using var realm = Realm.GetInstance();
            // The save is finished once a record exists and the temporary records are gone.
            Assert.True(phone.RunUntil(() => realm.All<RunningRecord>().Any() && !realm.All<TempRunningRecord>().Any()));
            return realm.All<RunningRecord>().Single();
        }

        private static TempRunningLocation[] Temp()
        {
            using var realm = Realm.GetInstance();
            // ToArray reads the locations before the using disposes the realm.
            return realm.All<TempRunningLocation>().ToArray();
        }

        // the states (0 standing, 2 running) of the metrics recorded so far
        private static int?[] States()
        {
            using var realm = Realm.GetInstance();
            // Metrics are ordered by Index so the states follow the order in which they were
            // recorded.
            return realm.All<TempRunningMetric>().OrderBy(m => m.Index).Select(m => m.State).ToArray();
        }
    }
}
