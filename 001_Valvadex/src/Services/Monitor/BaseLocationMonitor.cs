using System;
using System.Linq;
using System.Threading;
using Valvadex.Models.Beans;
using Valvadex.Services.Monitor.Enum;
using Valvadex.Support.Math;

namespace Valvadex.Services.Monitor
{
    /// <summary>
    /// 전체 모니터의 상위 클래스가 되어 각 모니터 들의 공통된 인터페이스를 제공하는 클래스
    /// </summary>
    public abstract class BaseLocationMonitor : IDisposable
    {
        #region Constants

        protected const double TimeThreshold = 10.0;
        protected const long TriggerOffset = 5000;

        #endregion

        #region Attributes

        /// <summary>
        /// 운동 상태 및 속도값을 가짐
        /// </summary>
        protected readonly MultilineTimeStamper TimeStamper;

        public bool IsInitialized { get; protected set; } = false;

        public bool IsPaused { get; protected set; } = false;

        public bool IsRecording { get; protected set; } = false;

        public bool IsOutdoor { get; protected set; } = false;

        /// <summary>
        /// Real speed is used only when there is a real location no older than TimeThreshold (10 s)
        /// and the filter average is not NaN.
        /// </summary>
        protected bool IsAvailableRs
            => GetLastRealLocation() != null && DateTimeOffset.UtcNow.Subtract(GetLastRealLocation().RegisteredTime).TotalSeconds <= TimeThreshold && !double.IsNaN(RealSpeedFilter.Average());

        /// <summary>
        /// Needs a ratio learned from real speed (it stays NaN until then) and more than 60 s since
        /// the stamper's start time.
        /// </summary>
        protected bool IsAvailableRuvs
            => !float.IsNaN(RuvsMultiplier) && TimeStamper.GetTotalTime().TotalSeconds > 60;

        protected bool IsAvailableDdvs { get; set; } = false;

        /// <summary>
        /// Ddvs coefficients stay NaN until Initialize fits them. IsAvailableDdvs decides whether
        /// they are used.
        /// </summary>
        protected float DdvsMultiplier = float.NaN;

        protected float DdvsAdder = float.NaN;

        protected float RuvsMultiplier = float.NaN;

        protected GeoPoint LastRealGeoPoint = null;

        /// <summary>
        /// Averages the last 3 real speed samples, in m/s.
        /// </summary>
        protected MovingAverage RealSpeedFilter = new MovingAverage(3);

        #endregion

        #region Events

        /// <summary>
        /// 모니터 초기화 완료 시 발생하는 이벤트
        /// </summary>
        public event EventHandler<LocationInitResult> InitializeEvent;

        public event EventHandler<GeoPoint> GeoPointEvent;

        #endregion

        #region Constructors

        protected BaseLocationMonitor(MultilineTimeStamper timeStamper)
        {
            TimeStamper = timeStamper;
        }

        #endregion

        #region Methods

        /// <summary>
        /// 케이던스 정보를 이용해 계산된 예상 속도값
        /// </summary>
        protected double GetDdvs(float cadence)
        {
            // Linear fit speed = a·cadence + b from two past records; see Initialize.
            return DdvsMultiplier * cadence + DdvsAdder;
        }

        /// <summary>
        /// 계산된 케이던스와 Speed 값의 Proportional 관계에서의 예상 속도값
        /// </summary>
        protected double GetRuvs(float cadence)
        {
            // Proportional model through the origin, using the ratio last learned while real speed
            // was available.
            return RuvsMultiplier * cadence;
        }

        /// <summary>
        /// MPS(Meter Per Second) 공식을 이용한 예상 속도값
        /// </summary>
        protected double GetMbvs(float cadence, float verticalOscillation)
        {
            // The formula yields km/h, and dividing by 3.6 gives m/s. For example, cadence 160 and
            // oscillation 0.1 give 11.526 km/h, which is about 3.20 m/s.
            return (-59.86 + 0.3066 * cadence + 223.3 * verticalOscillation) / 3.6;
        }

        /// <summary>
        /// 실제 속도값, 케이던스와 접지 정보를 이용한 예상 속도값을 모두 사용하여 속도값을 추출하는 메소드
        /// </summary>
        public Speed GetCurrentSpeed(int state, float cadence, float verticalOscillation)
        {
            var speedMs = double.NaN;
            var isVirtual = true;

            if (IsAvailableRs)
            {
                speedMs = RealSpeedFilter.Average();
                isVirtual = false;

                if (state == 2)
                {
                    // While real speed is trusted in state 2, relearn the speed/cadence ratio so
                    // Ruvs can take over when GPS goes stale.
                    RuvsMultiplier = (float) (speedMs / cadence);
                }
            }
            else
            {
                if (state == 2)
                {
                    if (IsAvailableDdvs)
                    {
                        speedMs = GetDdvs(cadence);
                    }
                    else if (IsAvailableRuvs)
                    {
                        speedMs = GetRuvs(cadence);
                    }
                    else
                    {
                        speedMs = GetMbvs(cadence, verticalOscillation);
                    }
                }

                // Drops stale real samples so the average restarts once fresh fixes arrive.
                RealSpeedFilter.Reset();
                isVirtual = true;
            }

            return new Speed(speedMs) {IsVirtual = isVirtual};
        }

        #endregion

        #region Methods - Position Monitoring

        /// <summary>
        /// 모니터를 초기화하는 정해진 방식의 메소드
        /// </summary>
        public virtual void Initialize(bool isOutdoor)
        {
            IsOutdoor = isOutdoor;

            // GPS와 가속도를 이용하여 케이던스와 MPS의 Proportional 관계식을 구하는 작업
            // PrimaryThread의 Realm을 사용하여 조회하므로 오해하지 말 것
            using (var realm = Realms.Realm.GetInstance())
            {
                var dataSets = realm.All<Core.Models.Domains.RunningRecord>()
                    .Where(runningRecord =>
                        runningRecord.TotalTime >= 10 * 60 * 1000
                        && runningRecord.Stability >= 80)
                    .OrderByDescending(runningRecord => runningRecord.RegisteredTime)
                    .ThenByDescending(record => record.Speed);

                // Cleared first so a re-initialize that finds no usable data never keeps an
                // earlier fit active.
                IsAvailableDdvs = false;

                var dataSetCandidates = new System.Collections.Generic.List<Core.Models.Domains.RunningRecord>();
                var dataSetCandidateCount = 0;
                foreach (var dataSet in dataSets)
                {
                    if (dataSetCandidateCount >= 10)
                    {
                        break;
                    }

                    if (dataSet.Locations.Count(location => location.Type == Core.Models.Domains.RunningLocation.TypeRealGeoPoint) > 10)
                    {
                        dataSetCandidateCount++;
                        dataSetCandidates.Add(dataSet);
                    }
                }

                if (dataSetCandidates.Count >= 3)
                {
                    var dataSetHigh = dataSetCandidates.First();
                    var dataSetLow = dataSetCandidates.Last();
                    // The short-circuit order matters: .Value is read only after every HasValue
                    // check passes. The fit is rejected unless the newest record is more than 20%
                    // faster than the last one, and equal cadences are rejected to avoid a zero
                    // slope divisor. For example, speeds 3.0 and 2.2 at cadences 170 and 160 give
                    // slope 0.08 and adder −10.6.
                    if (!(dataSetHigh.Speed.HasValue && dataSetLow.Speed.HasValue && dataSetHigh.Cadence.HasValue && dataSetLow.Cadence.HasValue)
                        || (dataSetHigh.Speed.Value - dataSetLow.Speed.Value) / dataSetHigh.Speed.Value <= 0.2
                        || dataSetHigh.Cadence.Value == dataSetLow.Cadence.Value)
                    {
                        IsAvailableDdvs = false;
                    }
                    else
                    {
                        IsAvailableDdvs = true;

                        var yValues = new[] {dataSetHigh.Speed.Value, dataSetLow.Speed.Value};
                        var xValues = new[] {dataSetHigh.Cadence.Value, dataSetLow.Cadence.Value};

                        DdvsMultiplier = (yValues[0] - yValues[1]) / (xValues[0] - xValues[1]);
                        DdvsAdder = yValues[0] - DdvsMultiplier * xValues[0];
                    }
                }
            }
        }

        /// <summary>
        /// 위치정보의 수집이 이루어지도록 설정하는 메소드
        /// </summary>
        public void StartRecord()
        {
            IsRecording = true;
        }

        /// <summary>
        /// 위치정보의 수집을 중지하도록 설정하는 메소드
        /// </summary>
        public void Pause()
        {
            if (!IsPaused)
            {
                IsPaused = true;
            }
        }

        /// <summary>
        /// 위치정보의 수집을 재개하도록 설정하는 메소드
        /// </summary>
        public void Resume()
        {
            if (IsPaused)
            {
                IsPaused = false;
            }
        }

        /// <summary>
        /// 자원을 정리하는 메소드
        /// </summary>
        public virtual void Dispose()
        {
            // Drops all subscribers so they are no longer invoked or held by this monitor.
            GeoPointEvent = null;
            InitializeEvent = null;
        }

        #endregion

        #region Methods - Attribute Accessing

        /// <summary>
        /// <see cref="LastRealGeoPoint"/>멤버 변수에 Thread-safely 접근하기 위한 헬퍼 메소드
        /// </summary>
        public GeoPoint GetLastRealLocation()
        {
            return LastRealGeoPoint;
        }

        /// <summary>
        /// <see cref="LastRealGeoPoint"/> 멤버 변수를 Thread-safely 갱신하고 <see cref="GeoPointEvent"/>를 발생시키기 위한 헬퍼 메소드
        /// </summary>
        protected void FireGeoPointEvent(GeoPoint geoPoint)
        {
            // Block 내부에서 인스턴스의 변경이 발생하지 않도록 주의
            var lastGeoPoint = Interlocked.Exchange(ref LastRealGeoPoint, geoPoint);
            if (lastGeoPoint != null)
            {
                var distance = new Distance(geoPoint.DistanceTo(lastGeoPoint));

                var elapsedTime = geoPoint.RegisteredTime.Subtract(lastGeoPoint.RegisteredTime);
                RealSpeedFilter.Push(new Speed(distance, elapsedTime).ToMps());

                geoPoint.Speed = new Speed(RealSpeedFilter.Average()) {IsVirtual = false};
            }

            // The last point and the filter update even when not recording, so speed is already
            // warm when recording starts. IsPaused is not checked here.
            if (IsRecording)
            {
                GeoPointEvent?.Invoke(this, geoPoint);
            }
        }

        /// <summary>
        /// <see cref="IsInitialized"/> 멤버 변수를 Thread-safely 갱신하고 <see cref="InitializeEvent"/>를 발생시키기 위한 헬퍼 메소드
        /// </summary>
        protected void FireInitializedEvent(LocationInitResult result)
        {
            // Set before raising so handlers already see IsInitialized as true.
            IsInitialized = true;
            InitializeEvent?.Invoke(this, result);
        }

        #endregion
    }
}
