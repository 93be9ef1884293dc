// Stand-in for the BIOMECH ENGINE (SOUL) running sensor (not available here): a simulated BLE peripheral that
// advertises its model and firmware, speaks the app's protobuf protocol over the Nordic UART service, and computes
// its running metrics, head-angle calibration and battery from a scenario file, beside which it keeps its firmware and
// LED setting (see Scenario.cs and the README).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using nexus.protocols.ble.scan.advertisement;
using nexus.protocols.ble.simulation;
using Valvadex.Services.Ble;

namespace BiomechEngine
{
    public sealed class Sensor : SimulatedPeripheral
    {
        private static readonly Guid Uart = Guid.Parse("6E400001-B5A3-F393-E0A9-E50E24DCCA9E");
        private static readonly Guid Tx = Guid.Parse("6E400002-B5A3-F393-E0A9-E50E24DCCA9E");
        private static readonly Guid Rx = Guid.Parse("6E400003-B5A3-F393-E0A9-E50E24DCCA9E");

        // Bluetooth SIG company id kept for tests; a notification carries at most 20 bytes (the default ATT MTU).
        private const ushort CompanyId = 0xFFFF;
        private const int NotificationSize = 20;

        // Scenario seconds a metric covers, and those the head-angle calibration measures (from the start).
        private const double MetricSeconds = 2.0;
        private const double CalibrationSeconds = 2.0;

        private readonly Scenario _scenario;
        private readonly object _lock = new object();
        private readonly MemoryStream _received = new MemoryStream();
        private Timer _timer;
        private bool _started;
        private bool _batteryNotifying;
        private double _seconds;
        private double _steps;
        private double _batterySeconds;
        private Led.Types.Setting _led;
        private string _heldFile;

        public Sensor(Scenario scenario)
            : base(Setting(scenario, "name", "Biomech Engine (SOUL)"), Setting(scenario, "address", "C0:FF:EE:00:00:01").Split(':').Select(b => Convert.ToByte(b, 16)).ToArray())
        {
            _scenario = scenario;
            Model = byte.Parse(Setting(scenario, "model", "100"));
            Firmware = Setting(scenario, "firmware", "C")[0];
            _led = new Led.Types.Setting { Mode = Enum.Parse<Led.Types.Mode>(Setting(scenario, "led", "AlwaysOn"), true), Effect = Led.Types.Effect.OnOff, Brightness = 50, Period = 0.5f };
        }

        /// <summary>The sensor the setting VALVADEX_SENSOR put in range, if any.</summary>
        public static Sensor InRange { get; private set; }

        /// <summary>Real time between two metrics (the protocol's 2 s); a test may shorten it.</summary>
        public TimeSpan Interval { get; set; } = TimeSpan.FromSeconds(MetricSeconds);

        public byte Model { get; }

        public char Firmware { get; private set; }

        public Led.Types.Mode LedMode => _led.Mode;

        public override IEnumerable<AdvertisingManufacturerData> ManufacturerSpecificData => new[] { new AdvertisingManufacturerData(CompanyId, new[] { Model, (byte)Firmware }) };

        /// <summary>Puts in range the sensor whose scenario file VALVADEX_SENSOR names, in place of any sensor before it.</summary>
        public static Sensor FromSetting()
        {
            if (InRange != null)
            {
                SimulatedPeripherals.Unregister(InRange);
            }
            var file = Environment.GetEnvironmentVariable("VALVADEX_SENSOR");
            InRange = null;
            if (!string.IsNullOrEmpty(file))
            {
                // what it holds (firmware, LED setting) it keeps across restarts, beside its scenario in the scenario's form
                var scenario = Scenario.Load(file);
                if (File.Exists(file + ".state"))
                {
                    foreach (var held in Scenario.Load(file + ".state").Settings)
                    {
                        scenario.Settings[held.Key] = held.Value;
                    }
                }
                InRange = new Sensor(scenario) { _heldFile = file + ".state" };
                SimulatedPeripherals.Register(InRange);
            }
            return InRange;
        }

        // The package is a zip holding manifest.json {"firmware": letter, "image": file} and the image; the sensor restarts on it.
        public override bool InstallFirmware(byte[] package)
        {
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(package)))
                using (var manifest = JsonDocument.Parse(zip.GetEntry("manifest.json").Open()))
                {
                    var firmware = manifest.RootElement.GetProperty("firmware").GetString();
                    if (firmware.Length != 1 || firmware[0] < 'A' || firmware[0] > 'Z' || zip.GetEntry(manifest.RootElement.GetProperty("image").GetString()) == null)
                    {
                        return false;
                    }
                    Firmware = firmware[0];
                }
                Keep();
            }
            catch (Exception e) when (e is InvalidDataException || e is NullReferenceException || e is JsonException || e is KeyNotFoundException)
            {
                return false;
            }
            Disconnect();
            return true;
        }

        protected override void OnConnected()
        {
            lock (_lock)
            {
                _received.SetLength(0);
                _started = false;
                _batteryNotifying = false;
                _seconds = 0;
                _steps = 0;
                _timer?.Dispose();
                _timer = new Timer(_ => Tick(), null, Interval, Interval);
            }
        }

        protected override void OnDisconnected()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
                _started = false;
            }
        }

        protected override byte[] OnWrite(Guid service, Guid characteristic, byte[] value)
        {
            if (service != Uart || characteristic != Tx)
            {
                return value;
            }
            var messages = new List<Message>();
            lock (_lock)
            {
                _received.Seek(0, SeekOrigin.End);
                _received.Write(value, 0, value.Length);
                _received.Position = 0;
                while (_received.Position < _received.Length)
                {
                    var start = _received.Position;
                    try
                    {
                        messages.Add(Message.Parser.ParseDelimitedFrom(_received));
                    }
                    catch (InvalidProtocolBufferException)
                    {
                        _received.Position = start;
                        break;
                    }
                }
                var rest = _received.ToArray().Skip((int)_received.Position).ToArray();
                _received.SetLength(0);
                _received.Write(rest, 0, rest.Length);
            }
            foreach (var message in messages)
            {
                Answer(message);
            }
            return value;
        }

        private void Answer(Message message)
        {
            switch (message.TypeNameCase)
            {
                case Message.TypeNameOneofCase.BehaviorRequest:
                    var type = message.BehaviorRequest.Type;
                    lock (_lock)
                    {
                        if (type == Behavior.Types.Type.Finish)
                        {
                            _seconds = 0;
                            _steps = 0;
                        }
                        _started = type == Behavior.Types.Type.Start || type == Behavior.Types.Type.Resume;
                    }
                    Send(new Message { BehaviorResponse = new Behavior.Types.Response { Type = type, Success = true } });
                    break;
                case Message.TypeNameOneofCase.BatteryRequest:
                    var battery = message.BatteryRequest.Type;
                    if (battery != Battery.Types.Type.Read)
                    {
                        _batteryNotifying = battery == Battery.Types.Type.StartNotify;
                    }
                    Send(new Message { BatteryResponse = new Battery.Types.Response { Type = battery, Success = true, Status = BatteryStatus() } });
                    break;
                case Message.TypeNameOneofCase.LedRequest:
                    var led = message.LedRequest;
                    if (led.Type == Led.Types.Type.Write)
                    {
                        _led = led.Setting.Clone();
                        Keep();
                    }
                    Send(new Message { LedResponse = new Led.Types.Response { Type = led.Type, Success = true, Setting = _led.Clone() } });
                    break;
                case Message.TypeNameOneofCase.CalibrationRequest:
                    Task.Delay(Interval).ContinueWith(_ => Send(new Message { CalibrationResponse = Calibrate() }));
                    break;
            }
        }

        // The head angle while the user stands looking ahead: the scenario's first seconds, sampled at 10 Hz.
        private Calibration.Types.Response Calibrate()
        {
            var samples = Enumerable.Range(0, (int)(CalibrationSeconds * 10)).Select(i => (double)_scenario.At(i / 10.0).Value("head")).ToList();
            var average = samples.Average();
            var deviation = Math.Sqrt(samples.Average(s => (s - average) * (s - average)));
            return new Calibration.Types.Response { Type = Calibration.Types.Type.HeadAngle, Success = true, HeadAngleAvg = (float)average, HeadAngleStd = (float)deviation };
        }

        private void Tick()
        {
            Message metric = null;
            lock (_lock)
            {
                if (_started)
                {
                    metric = new Message { BehaviorRunningMetric = Measure() };
                }
            }
            if (metric != null)
            {
                Send(metric);
            }
            if (_batteryNotifying)
            {
                Send(new Message { BatteryStatus = BatteryStatus() });
            }
        }

        // The next MetricSeconds of the scenario, as the motion in their middle; steps are counted since the motion began.
        private Behavior.Types.RunningMetric Measure()
        {
            var s = _scenario.At(_seconds + MetricSeconds / 2);
            _seconds += MetricSeconds;
            _batterySeconds += MetricSeconds;
            var before = (int)_steps;
            _steps = s.State == 0 ? 0 : _steps + s.Value("cadence") * MetricSeconds / 60;
            var metric = new Behavior.Types.RunningMetric
            {
                State = s.State,
                Time = (long)(_seconds * 1000),
                StepCount = (int)_steps,
                StepCountDiff = Math.Max(0, (int)_steps - before),
                Cadence = s.Value("cadence"),
                HeadAngle = s.Value("head"),
                VoLeft = s.Value("vo", 0),
                VoRight = s.Value("vo", 1),
                VoStance = s.Value("vostance"),
                VoFlight = s.Value("voflight"),
                GroundTimeLeft = s.Value("ground", 0),
                GroundTimeRight = s.Value("ground", 1),
                FlightTimeLeft = s.Value("flight", 0),
                FlightTimeRight = s.Value("flight", 1),
                MaxLoadLeft = s.Value("load", 0),
                MaxLoadRight = s.Value("load", 1),
                ImpactLoadingRate = s.Value("impact"),
                Balance = s.Value("balance"),
                StabilityLeft = s.Value("stability", 0),
                StabilityRight = s.Value("stability", 1),
                StepWidthFactor = s.Value("width"),
                StepAngle = s.Value("angle"),
                LegStiffness = s.Value("stiffness")
            };
            metric.Vo = (metric.VoLeft + metric.VoRight) / 2;
            metric.Consistencies = (metric.StabilityLeft + metric.StabilityRight) / 2;
            return metric;
        }

        // Drains 1 % for every 6 minutes of measuring; the voltage follows the charge from 3.5 V (empty) to 4.2 V (full).
        private Battery.Types.BatteryStatus BatteryStatus()
        {
            var percentage = Math.Max(0, int.Parse(Setting(_scenario, "battery", "100")) - (int)(_batterySeconds / 360));
            return new Battery.Types.BatteryStatus { Charging = false, Percentage = percentage, Voltage = 3.5f + 0.7f * percentage / 100 };
        }

        // A length-delimited message, in notifications of at most NotificationSize bytes.
        private void Send(Message message)
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                message.WriteDelimitedTo(stream);
                bytes = stream.ToArray();
            }
            lock (_lock)
            {
                for (var i = 0; i < bytes.Length; i += NotificationSize)
                {
                    Notify(Uart, Rx, bytes.Skip(i).Take(NotificationSize).ToArray());
                }
            }
        }

        private void Keep()
        {
            if (_heldFile != null)
            {
                File.WriteAllText(_heldFile, $"firmware {Firmware}\nled {_led.Mode}\n");
            }
        }

        private static string Setting(Scenario scenario, string name, string fallback)
        {
            return scenario.Settings.TryGetValue(name, out var value) ? value : fallback;
        }
    }
}
