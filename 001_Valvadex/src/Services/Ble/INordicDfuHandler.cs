/*
 * Drives a firmware update: StartDfuUpdate and CancelUpdate return a bool, while state, integer
 * progress, error text and completion arrive through events.
 */
using System;
using Valvadex.Services.Ble.Enum;

namespace Valvadex.Services.Ble
{
    public interface INordicDfuHandler : IDisposable
    {
        event EventHandler<string> ErrorEvent;
        event EventHandler<NordicDfuState> StateEvent;
        event EventHandler<bool> FinishEvent;
        event EventHandler<int> ProgressEvent;

        bool StartDfuUpdate();
        bool CancelUpdate();
    }
}
