/*
 * Defines the contract for talking to one BLE device. Every command method returns void, so
 * callers learn outcomes only by subscribing to the events, each typed by an enum or by a message
 * type aliased at the top. The interface extends IDisposable, so whoever creates a connection must
 * dispose it.
 */
using System;
using Valvadex.Services.Ble.Enum;
using BatteryStatus = Valvadex.Services.Ble.Battery.Types.BatteryStatus;
using RunningMetric = Valvadex.Services.Ble.Behavior.Types.RunningMetric;
using Response = Valvadex.Services.Ble.Calibration.Types.Response;

namespace Valvadex.Services.Ble
{
    public interface IBleDeviceConnection : IDisposable
    {
        BleConnectionState State { get; }
        bool Initialized { get; }
        event EventHandler<StartResult> StartEvent;
        event EventHandler<ConnectResult> ConnectedEvent;
        event EventHandler<DisconnectResult> DisconnectedEvent;
        event EventHandler<BatteryStatus> BatteryEvent;
        event EventHandler<RunningMetric> MetricEvent;
        event EventHandler<Response> CalibrationEvent;
        event EventHandler<Led.Types.Setting> LedStateEvent;
        event EventHandler<bool> LedWriteEvent;

        /// <summary>
        /// Returns nothing; ConnectResult values arrive through ConnectedEvent, so subscribe before
        /// calling or an early result can be missed.
        /// </summary>
        void Connect(bool autoStart);
        void Disconnect();
        void SendMessage(Message message);
        void SendStartMessage();
        void SendStopMessage();
        void SendBatteryMessage();
        void SendCalibrationMessage();
        void SendLedStateMessage();
        void SendLedWriteMessage(Led.Types.Mode mode,
                                 Led.Types.Effect effect,
                                 int brightness,
                                 float period);
    }
}
