/*
 * Estimates current speed from location fixes or, when no fresh fix exists, from cadence-based
 * models, and raises events for new points and for initialization. Subclasses pass each fix to
 * FireGeoPointEvent, which updates LastRealGeoPoint and the three-sample RealSpeedFilter;
 * GetCurrentSpeed then reads that state. Initialize fits the Ddvs line from stored running
 * records, fix-based speeds taken while running calibrate the Ruvs multiplier, and the Mbvs
 * formula is the last fallback. The shared MultilineTimeStamper affects only Ruvs, through its
 * total elapsed time.
 */
using Valvadex.Core.Ipc.Beans;
using Valvadex.Core.Services.Beans;
using Valvadex.Core.Support.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;

namespace Valvadex.Core.Services.Impl
{
    public abstract class BaseLocationMonitor : IDisposable
    {
        /// <summary>
        /// In seconds: IsAvailableRs compares it with TotalSeconds, so a fix older than 10 s no
        /// longer counts as current.
        /// </summary>
        protected const double TimeThreshold = 10.0d;
        protected const long TriggerOffset = 5000L;
        protected GeoPoint LastRealGeoPoint;
        protected readonly MultilineTimeStamper TimeStamper;

        //events
        public event EventHandler<GeoPoint> GeoPointEvent;
        public event EventHandler<LocationInitResult> InitializeEvent;

        public bool IsInitialized { get; protected set; } = false;
        public bool IsPaused { get; protected set; } = false;
        public bool IsRecording { get; protected set; } = false;
        public bool IsOutdoor { get; protected set; } = false;
        /// <summary>
        /// True only when a fix exists, it was registered within TimeThreshold seconds, and the
        /// filter's average is a number.
        /// </summary>
        protected bool IsAvailableRs =>
            GetLastRealLocation() != null &&
            DateTimeOffset.UtcNow.Subtract(GetLastRealLocation().RegisteredTime).TotalSeconds <= TimeThreshold &&
            !double.IsNaN(RealSpeedFilter.Average());

        protected bool IsAvailableDdvs { get; set; } = false;
        /// <summary>
        /// Needs a multiplier learned from fix-based speed and more than 60 s of wall-clock time
        /// since the stamper's start, pauses included.
        /// </summary>
        protected bool IsAvailableRuvs => !float.IsNaN(RuvsMultiplier) && TimeStamper.GetTotalTime().TotalSeconds > 60.0;

        protected float DdvsMultiplier = float.NaN;
        protected float DdvsAdder = float.NaN;
        protected float RuvsMultiplier = float.NaN;
        /// <summary>
        /// Holds speeds in metres per second, pushed by FireGeoPointEvent and emptied whenever
        /// GetCurrentSpeed falls back to a virtual speed.
        /// </summary>
        protected MovingAverage RealSpeedFilter;

        protected BaseLocationMonitor(MultilineTimeStamper timeStamper)
        {
            TimeStamper = timeStamper;
            RealSpeedFilter = new MovingAverage(3);
        }

        /// <summary>
        /// Linear model from Initialize; meaningful only while IsAvailableDdvs is true, because
        /// both coefficients start as NaN.
        /// </summary>
        protected double GetDdvs(float cadence)
        {
            return DdvsMultiplier * cadence + DdvsAdder;
        }

        protected double GetRuvs(float cadence)
        {
            return RuvsMultiplier * cadence;
        }

        protected double GetMbvs(float cadence, float verticalOscillation)
        {
            return (-59.86 + 0.3066 * cadence + 223.3 * verticalOscillation) / 3.6; //api data to mps
        }

        /// <summary>
        /// Priority is fix-based speed, then Ddvs, then Ruvs, then Mbvs; without a fresh fix and in
        /// any state other than 2, the result stays NaN.
        /// </summary>
        public Speed GetCurrentSpeed(int state, float cadence, float verticalOscillation)
        {
            var result = double.NaN;

            var isVirtual = true;
            if (IsAvailableRs) //use rs
            {
                result = RealSpeedFilter.Average();
                isVirtual = false;
                if (state == 2) //running
                {
                    // Calibrates Ruvs while fixes are good, e.g. 3.0 m/s at cadence 180 gives
                    // about 0.0167, so cadence 170 later yields about 2.83 m/s.
                    RuvsMultiplier = (float)(result / cadence);
                }
            }
            else
            {
                if (state == 2) //running
                {
                    if (IsAvailableDdvs) //use ddvs
                    {
                        result = GetDdvs(cadence);
                    }
                    else if (IsAvailableRuvs) //use ruvs
                    {
                        result = GetRuvs(cadence);
                    }
                    else //use mbvs
                    {
                        result = GetMbvs(cadence, verticalOscillation);
                    }
                }
                // Clearing the filter means that once fixes return, the average is rebuilt from
                // new samples instead of mixing with samples from before the gap.
                RealSpeedFilter.Reset();
                isVirtual = true;
            }

            return new Speed(result) { IsVirtual = isVirtual };
        }

        /// <summary>
        /// Recomputes the Ddvs line from stored records each time it is called; IsAvailableDdvs is
        /// cleared first, so a failed fit disables Ddvs even if an earlier call enabled it.
        /// </summary>
        public virtual void Initialize(bool isOutdoor)
        {
            IsOutdoor = isOutdoor;
            using (var realm = Realm.GetInstance())
            {
                // Only records of at least 600000 ms of total time and a stability of 80 or more
                // qualify, newest first, with ties broken by higher speed.
                var records = realm.All<Models.Domains.RunningRecord>()
                    .Where(runningRecord =>
                        runningRecord.TotalTime >= (600 * 1000) //10 minutes
                        && runningRecord.Stability >= 80)
                    .OrderByDescending(runningRecord => runningRecord.RegisteredTime)
                    .ThenByDescending(record => record.Speed);

                IsAvailableDdvs = false;
                var candidates = new List<Models.Domains.RunningRecord>();

                var candidateCount = 0;
                // Scans in order and keeps at most ten records that have more than ten locations
                // of type 0.
                foreach (var r in records)
                {
                    if (candidateCount >= 10)
                    {
                        break;
                    }
                    if (r.Locations.Count(location => location.Type == 0) > 10)
                    {
                        candidateCount++;
                        candidates.Add(r);
                    }
                }

                // With fewer than three candidates, no line is fitted.
                if (candidates.Count >= 3)
                {
                    // The first and last candidates in the sort order, that is the most recent and
                    // the oldest kept, are the two points of the line.
                    var faster = candidates.First();
                    var slower = candidates.Last();
                    // Both points need speed and cadence, a relative speed gap ((first − last) /
                    // first) of at most 0.2, and different cadences so the slope's divisor is not
                    // zero.
                    if (faster.Speed != null &&
                        slower.Speed != null &&
                        faster.Cadence != null &&
                        slower.Cadence != null &&
                        (faster.Speed.Value - slower.Speed.Value) / faster.Speed.Value <= 0.2 &&
                        faster.Cadence.Value != slower.Cadence.Value)
                    {
                        IsAvailableDdvs = true;
                        var speeds = new[] { faster.Speed.Value, slower.Speed.Value };
                        var cadences = new[] { faster.Cadence.Value, slower.Cadence.Value };

                        // Slope through the two points, e.g. speeds 3.0 and 2.7 at cadences 180
                        // and 170 give 0.3 / 10 = 0.03.
                        DdvsMultiplier = (speeds[0] - speeds[1]) / (cadences[0] - cadences[1]);

                        // Intercept from the first point, e.g. 3.0 − 0.03 × 180 = −2.4, so cadence
                        // 175 maps to 2.85.
                        DdvsAdder = speeds[0] - DdvsMultiplier * cadences[0];
                    }
                }
            }
        }

        public void StartRecord()
        {
            IsRecording = true;
        }

        /// <summary>
        /// Changes only this flag; it does not pause the TimeStamper.
        /// </summary>
        public void Pause()
        {
            if (!IsPaused)
            {
                IsPaused = true;
            }
        }

        public void Resume()
        {
            if (IsPaused)
            {
                IsPaused = false;
            }
        }

        /// <summary>
        /// Dropping every subscriber means handlers receive no events after disposal.
        /// </summary>
        public virtual void Dispose()
        {
            GeoPointEvent = null;
            InitializeEvent = null;
        }

        public GeoPoint GetLastRealLocation()
        {
            return LastRealGeoPoint;
        }

        /// <summary>
        /// Every fix updates the last location and speed filter, whether or not recording has
        /// started, so IsAvailableRs can hold before StartRecord.
        /// </summary>
        protected void FireGeoPointEvent(GeoPoint geoPoint)
        {
            // The swap stores the new point and returns the previous one in a single atomic step.
            var old = System.Threading.Interlocked.Exchange(ref LastRealGeoPoint, geoPoint);
            if (old != null)
            {
                // A speed needs two points, so the first fix after construction gets no Speed.
                var distance = new Distance(geoPoint.DistanceTo(old));
                var timeSpan = geoPoint.RegisteredTime.Subtract(old.RegisteredTime);
                RealSpeedFilter.Push(new Speed(distance, timeSpan).ToMps());
                // The point carries the smoothed average rather than the raw speed between two
                // fixes.
                geoPoint.Speed = new Speed(RealSpeedFilter.Average())
                { IsVirtual = false };
            }

            

            // Subscribers receive points only after StartRecord.
            if (IsRecording)
                GeoPointEvent?.Invoke(this, geoPoint);
        }

        /// <summary>
        /// IsInitialized is set before invoking, so handlers already see it as true.
        /// </summary>
        protected void FireInitializedEvent(LocationInitResult result)
        {
            IsInitialized = true;
            InitializeEvent?.Invoke(this, result);
        }

        
    }
}
