/*
 * Contract for a disposable location source. It provides events for position points and for
 * initialisation results, state flags, controls to record, pause and resume, and a query for the
 * last position.
 */
using Valvadex.Models.Beans;
using Valvadex.Services.Monitor.Enum;
using System;

using Valvadex.Core.Models.Domains;

namespace Valvadex.Core.Services
{
    public interface ILocationMonitor : IDisposable
    {
        event EventHandler<GeoPoint> GeoPointEvent;
        event EventHandler<LocationInitResult> InitializeEvent;

        bool IsInitialized { get; }
        bool IsPaused { get; }
        bool IsRecording { get; }
        bool IsOutdoor { get; }

        void Initialize(bool isOutdoor);
        void StartRecord();
        void Pause();
        void Resume();

        GeoPoint GetLastLocation();
    }
}
