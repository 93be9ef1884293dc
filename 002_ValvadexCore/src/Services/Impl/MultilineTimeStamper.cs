/*
 * Tracks one session's timing: wall-clock time since start, time spent paused, and per-category
 * tick counts from which active and running time are derived. SetStartTime resets all of it, Pause
 * and Resume build up the paused span, and the Add methods count ticks that each stand for two
 * seconds. All state is guarded by one lock.
 */
using System;

namespace Valvadex.Core.Services.Impl
{
    public class MultilineTimeStamper
    {
        public MultilineTimeStamper()
        {
            _startedTime = DateTimeOffset.UtcNow;
            _noneCount = 0;
            _walkCount = 0;
            _runCount = 0;
            IsPaused = false;
            _pausedTimeSpan = TimeSpan.Zero;
            _lastPausedTime = DateTimeOffset.UtcNow;
        }

        DateTimeOffset _startedTime;
        int _noneCount;
        int _walkCount;
        int _runCount;
        public bool IsPaused { get; private set; }
        TimeSpan _pausedTimeSpan;
        DateTimeOffset _lastPausedTime;
        readonly object _lock = new object();
        /// <summary>
        /// Each counted tick is worth two seconds of active or running time.
        /// </summary>
        readonly TimeSpan _metricTickTime = TimeSpan.FromSeconds(2);

        /// <summary>
        /// Restarts the session in place: clears the counts and any pause, so a pause in progress
        /// is discarded.
        /// </summary>
        public void SetStartTime()
        {
            lock (_lock)
            {
                _startedTime = DateTimeOffset.UtcNow;
                _noneCount = 0;
                _walkCount = 0;
                _runCount = 0;
                IsPaused = false;
                _pausedTimeSpan = TimeSpan.Zero;
                _lastPausedTime = DateTimeOffset.UtcNow;
            }
        }

        /// <summary>
        /// Includes paused time; BaseLocationMonitor uses this to gate Ruvs after 60 s.
        /// </summary>
        public TimeSpan GetTotalTime()
        {
            TimeSpan result;
            lock (_lock)
            {
                result = DateTimeOffset.UtcNow - _startedTime;
            }
            return result;
        }

        /// <summary>
        /// Walk and run ticks count, none ticks do not, e.g. 30 walk + 45 run = 75 ticks = 150 s.
        /// </summary>
        public TimeSpan GetActiveTime()
        {
            TimeSpan result;
            lock (_lock)
            {
                if (_walkCount == 0 && _runCount == 0)
                {
                    return TimeSpan.Zero;
                }
                result = TimeSpan.FromSeconds(_metricTickTime.TotalSeconds * (_walkCount + _runCount));
            }
            return result;
        }

        /// <summary>
        /// Counts run ticks only, e.g. 45 ticks give 90 s.
        /// </summary>
        public TimeSpan GetRunningTime()
        {
            TimeSpan result;
            lock (_lock)
            {
                if (_runCount == 0)
                {
                    return TimeSpan.Zero;
                }
                result = TimeSpan.FromSeconds(_metricTickTime.TotalSeconds * _runCount);
            }
            return result;
        }

        /// <summary>
        /// Elapsed time minus all completed pauses; while paused the value freezes at the pause
        /// moment, e.g. start at 0 s, pause at 100 s, resume at 130 s, read at 200 s gives 170 s.
        /// </summary>
        public TimeSpan GetRecordTime()
        {
            TimeSpan result;
            lock (_lock)
            {
                if (IsPaused)
                {
                    result = _lastPausedTime - _startedTime;
                    result = TimeSpan.FromSeconds(result.TotalSeconds - _pausedTimeSpan.TotalSeconds);
                }
                else
                {
                    result = TimeSpan.FromSeconds((DateTimeOffset.UtcNow - _startedTime).TotalSeconds - _pausedTimeSpan.TotalSeconds);
                }
            }
            return result;
        }

        public void Pause()
        {
            if (!IsPaused)
            {
                lock (_lock)
                {
                    IsPaused = true;
                    _lastPausedTime = DateTimeOffset.UtcNow;
                }
            }
        }

        /// <summary>
        /// Adds the length of this pause to the running total that GetRecordTime subtracts.
        /// </summary>
        public void Resume()
        {
            if (IsPaused)
            {
                lock (_lock)
                {
                    IsPaused = false;
                    _pausedTimeSpan += DateTimeOffset.UtcNow - _lastPausedTime;
                }
            }
        }

        public void AddNoneCount()
        {
            lock (_lock)
            {
                _noneCount++;
            }
        }

        public void AddWalkCount()
        {
            lock (_lock)
            {
                _walkCount++;
            }
        }

        public void AddRunCount()
        {
            lock (_lock)
            {
                _runCount++;
            }
        }
    }
}
