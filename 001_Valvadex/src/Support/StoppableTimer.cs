/*
 * Wraps System.Threading.Timer so it can be started, stopped and restarted. The timer is created
 * idle, Start arms it, and Stop disarms it until the next Start.
 */
using System;
using System.Threading;

namespace Valvadex.Support
{
    /// <summary>
    /// interval 마다 callback을 부르는 멈출 수 있는 타이머
    /// </summary>
    public class StoppableTimer : IDisposable
    {
        private readonly TimeSpan _interval;
        private readonly Action _callback;
        private readonly bool _autoReset;
        private readonly Timer _timer;

        public StoppableTimer(TimeSpan interval, Action callback, bool autoReset)
        {
            _interval = interval;
            _callback = callback;
            _autoReset = autoReset;
            // An infinite due time means nothing fires until Start is called.
            _timer = new Timer(_ => _callback(), null, Timeout.Infinite, Timeout.Infinite);
        }

        public void Start()
        {
            // The first callback comes one interval after Start, and with autoReset false it fires
            // only once. Callbacks run on thread-pool threads.
            _timer.Change(_interval, _autoReset ? _interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
