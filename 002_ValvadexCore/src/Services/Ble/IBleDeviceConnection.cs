/*
 * Describes a disposable BLE link to one device. Every method returns void, so the outcomes of
 * connecting, disconnecting, starting and battery requests reach callers only through the five
 * events and the State property.
 */
using Valvadex.Core.Models.Message;
using static Valvadex.Core.Models.Message.Battery.Types;
using static Valvadex.Core.Models.Message.Behavior.Types;
using System;

namespace Valvadex.Core.Services.Ble
{
    public interface IBleDeviceConnection : IDisposable
    {
        event EventHandler<StartResult> StartEvent;
        event EventHandler<ConnectResult> ConnectedEvent;
        event EventHandler<DisconnectResult> DisconnectedEvent;
        event EventHandler<BatteryStatus> BatteryEvent;
        event EventHandler<RunningMetric> MetricEvent;

        Enum.BleConnectionState State { get; }
        bool Initialized { get; }

        void Connect(bool autoStart);
        void Disconnect();
        /// <summary>
        /// Generic send. The three Send methods below cover start, stop and battery requests.
        /// </summary>
        void SendMessage(Models.Message.Message message);
        void SendStartMessage();
        void SendStopMessage();
        void SendBatteryMessage();
    }
}
