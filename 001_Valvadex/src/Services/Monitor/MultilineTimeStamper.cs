using System;
using Realms;

namespace Valvadex.Services.Monitor
{
    /// <summary>
    /// 각 Monitor가 참조하기 위해 Multi-thread-safely 운동 상태와 속도값을 공유하는 공간
    /// </summary>
    public class MultilineTimeStamper
    {
        #region Attributes
        
        /// <summary>
        /// 측정 시작 시간임
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private DateTimeOffset _startedTime;

        public DateTimeOffset StartedTime => _startedTime;

        // ReSharper disable once InconsistentNaming
        private readonly object _lock = new object();
        
        /// <summary>
        /// 걷기/뛰기 상태 집계의 간격
        /// </summary>
        private readonly TimeSpan _metricTickTime = TimeSpan.FromSeconds(2);

        /// <summary>
        /// 현재까지의 정지 상태 횟수
        /// </summary>
        private int _noneCount;

        /// <summary>
        /// 현재까지의 걷기 상태 횟수
        /// </summary>
        private int _walkCount;

        /// <summary>
        /// 현재까지의 뛰기 상태 횟수
        /// </summary>
        private int _runCount;

        /// <summary>
        /// 측정 중지 상태 여부
        /// </summary>
        public bool IsPaused { get; private set; }

        /// <summary>
        /// 측정 중지된 시간의 총합
        /// </summary>
        private TimeSpan _pausedTimeSpan;

        /// <summary>
        /// 마지막으로 측정을 중지한 시간
        /// </summary>
        private DateTimeOffset _lastPausedTime;
        
        #endregion

        /// <summary>
        /// Timing starts at construction. SetStartTime restarts it and clears the counts and pause
        /// totals.
        /// </summary>
        public MultilineTimeStamper() {
            _startedTime = DateTimeOffset.UtcNow;
            _noneCount = 0;
            _walkCount = 0;
            _runCount = 0;

            IsPaused = false;

            _pausedTimeSpan = TimeSpan.Zero;
            _lastPausedTime = DateTimeOffset.UtcNow;
        }

        /// <summary>
        /// 측정을 시작하도록 설정하는 메소드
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
        /// 모니터가 구동되고 있던 전체 시간을 반환하는 메소드
        /// </summary>
        public TimeSpan GetTotalTime()
        {
            lock (_lock)
            {
                // Wall-clock time since start, including paused time.
                return DateTimeOffset.UtcNow - _startedTime;
            }
        }

        /// <summary>
        /// 모니터가 구동되고 있던 동안 걷기/뛰기의 상태가 유지되던 시간의 합을 반환하는 메소드
        /// </summary>
        public TimeSpan GetActiveTime()
        {
            lock (_lock)
            {
                if (_walkCount == 0 && _runCount == 0)
                    return TimeSpan.Zero;

                // For example, 30 walk and 15 run ticks give 45 × 2 s = 90 s. None counts are not
                // included.
                return TimeSpan.FromSeconds(_metricTickTime.TotalSeconds * (_walkCount + _runCount));
            }
        }

        /// <summary>
        /// 모니터가 구동되고 있던 동안 뛰기의 상태가 유지되던 시간의 합을 반환하는 메소드
        /// </summary>
        public TimeSpan GetRunningTime()
        {
            lock (_lock)
            {
                if (_runCount == 0)
                    return TimeSpan.Zero;

                return TimeSpan.FromSeconds(_metricTickTime.TotalSeconds * _runCount);
            }
        }

        /// <summary>
        /// 측정된 시간을 반환하는 메소드
        /// 일시정지 후 재시작한 경우의 계산을 고려해야 함
        /// </summary>
        public TimeSpan GetRecordTime()
        {
            // Elapsed time minus total paused time. While paused it is measured up to the pause
            // moment, so the value stays frozen. For example, with a start at 0 and a pause from
            // 100 to 130, the value at 160 is 130. After pausing again at 200 it stays at 170.
            lock (_lock)
            {
                if (IsPaused)
                {
                    var duration = _lastPausedTime - _startedTime;
                    return TimeSpan.FromSeconds(duration.TotalSeconds - _pausedTimeSpan.TotalSeconds);
                }
                else
                {
                    var duration = DateTimeOffset.UtcNow - _startedTime;
                    return TimeSpan.FromSeconds(duration.TotalSeconds - _pausedTimeSpan.TotalSeconds);
                }
            }
        }

        /// <summary>
        /// 측정을 일시 정지하도록 설정하는 메소드
        /// </summary>
        public void Pause()
        {
            // Repeated Pause calls leave _lastPausedTime unchanged, so the pause start is not
            // pushed forward.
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
        /// 측정을 재개하도록 설정하는 메소드
        /// </summary>
        public void Resume()
        {
            if (IsPaused)
            {
                lock (_lock)
                {
                    IsPaused = false;
                    // Adds this pause's length using the time recorded by Pause, so Resume must
                    // follow a matching Pause.
                    _pausedTimeSpan += (DateTimeOffset.UtcNow - _lastPausedTime);
                }
            }
        }

        /// <summary>
        /// 멈춘 상태로 간주한 횟수를 집계하는 메소드
        /// </summary>
        public void AddNoneCount()
        {
            lock (_lock)
            {
                _noneCount++;
            }
        }

        /// <summary>
        /// 걷는 상태로 간주한 횟수를 집계하는 메소드
        /// </summary>
        public void AddWalkCount()
        {
            lock (_lock)
            {
                _walkCount++;
            }
        }

        /// <summary>
        /// 뛰는 상태로 간주한 횟수를 집계하는 메소드
        /// </summary>
        public void AddRunCount()
        {
            lock (_lock)
            {
                _runCount++;
            }
        }
    }
}
