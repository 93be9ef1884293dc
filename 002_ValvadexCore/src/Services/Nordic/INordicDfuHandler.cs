/*
 * Disposable DFU session. Start and Cancel return bool, while state, integer progress, errors and
 * finish arrive through events.
 */
using System;

namespace Valvadex.Core.Services.Nordic
{
    public interface INordicDfuHandler : IDisposable
    {
        event EventHandler<string> ErrorEvent;
        event EventHandler<NordicDfuState> StateEvent;
        event EventHandler<bool> FinishEvent;
        event EventHandler<int> ProgressEvent;

        bool Start();
        bool Cancel();
    }
}
