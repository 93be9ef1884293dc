/*
 * Records a running session into a Realm database as it happens. The constructor creates one
 * TempRunningRecord row and keeps its key, and every later write opens a fresh Realm instance and
 * write transaction and looks that row up again by the key. Metric snapshots and geo points become
 * TempRunningMetric and TempRunningLocation rows linked to the record. Pause and resume add marker
 * rows and flip a flag that turns sample writes and counter updates into no-ops. Distance and step
 * totals live only in memory until WriteRecord or a location row copies them into the database.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Ipc.Beans;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.Support;
using Valvadex.Core.Support.Math;
using Realms;
using System;

namespace Valvadex.Core.Services.Impl
{
    /// <summary>
    /// One instance owns exactly one record row for its whole lifetime; the constructor must finish
    /// before any other call, because all of them depend on the key it stores.
    /// </summary>
    public class TempRecordWriter
    {
        /// <summary>
        /// Supplies the time totals for the pause and resume markers and for WriteRecord; metric
        /// and location rows take their times from the snapshot or geo point instead.
        /// </summary>
        private readonly MultilineTimeStamper _timeStamper;
        private readonly PrimaryKeyFactory _keyFactory;
        /// <summary>
        /// Primary key of the record created in the constructor; it never changes afterwards, and
        /// every method finds the record through it.
        /// </summary>
        private readonly long _tempRunningRecordIndex;
        /// <summary>
        /// Height and weight are read once at construction, so later profile edits do not affect
        /// this session; weight feeds every calorie figure written.
        /// </summary>
        private readonly float _height;
        private readonly float _weight;
        /// <summary>
        /// Running totals fed by AddDistance and AddStep; they are not stored on their own and
        /// reach the database only when a row or the record is written.
        /// </summary>
        private float _totalDistance;
        private int _totalSteps;
        /// <summary>
        /// Changed only by WritePause and WriteResume; while true, WriteMetric, WriteLocation,
        /// AddDistance and AddStep return without doing anything.
        /// </summary>
        protected bool IsPaused { get; private set; }

        public TempRecordWriter(MultilineTimeStamper timeStamper)
        {
            _timeStamper = timeStamper;
            _keyFactory = PrimaryKeyFactory.GetInstance();
            _totalDistance = 0f;
            _totalSteps = 0;
            IsPaused = false;
            using (var realm = Realm.GetInstance())
            {
                var user = realm.GetUser();
                using (var transaction = realm.BeginWrite())
                {
                    // A user with no stored height or weight gets the User defaults, so the record
                    // always holds non-null values.
                    _height = user.Height ?? User.DEFAULT_HEIGHT;
                    _weight = user.Weight ?? User.DEFAULT_WEIGHT;
                    var runningRecord = new TempRunningRecord();
                    // The key is taken from the factory inside the same transaction that adds the
                    // row, before the row is added.
                    runningRecord.Index = _keyFactory.NextKey(runningRecord, realm);
                    // Zero marks a record whose start has not been written yet; WriteStartPoint
                    // replaces it with the real start time.
                    runningRecord.RegisteredTime = 0L;
                    runningRecord.Height = _height;
                    runningRecord.Weight = _weight;
                    _tempRunningRecordIndex = runningRecord.Index;
                    realm.Add(runningRecord);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Stamps the record with the current UTC time in POSIX milliseconds and sets Indoor to 1
        /// when isOutdoor is true and to 2 when it is false.
        /// </summary>
        public void WriteStartPoint(bool isOutdoor)
        {
            using (var realm = Realm.GetInstance())
            {
                using (var transaction = realm.BeginWrite())
                {
                    var runningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    runningRecord.RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill();
                    runningRecord.Indoor = (byte)(isOutdoor ? 1 : 2);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Copies one snapshot into a new metric row linked to the record and then refreshes the
        /// record totals; while paused the snapshot is dropped.
        /// </summary>
        public void WriteMetric(RunningSnapShot snapShot)
        {
            if (IsPaused)
            {
                return;
            }
            using (var realm = Realm.GetInstance())
            {
                using (var transaction = realm.BeginWrite())
                {
                    var runningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    // TimeSpan values are stored as whole milliseconds by truncating, so 12345.9
                    // ms becomes 12345; a snapshot with no registered time gets 0.
                    var metric = new TempRunningMetric
                    {
                        Index = _keyFactory.NextKey(new TempRunningMetric(), realm),
                        State = snapShot.State,
                        IsVirtual = snapShot.IsVirtual,
                        RegisteredTime = snapShot.RegisteredTime?.ToPosixMill() ?? 0,
                        TotalTime = (long)snapShot.TotalTime.TotalMilliseconds,
                        ActivityTime = (long)snapShot.ActivityTime.TotalMilliseconds,
                        RunningTime = (long)snapShot.RunningTime.TotalMilliseconds,
                        RecordingTime = (long)snapShot.RecordingTime.TotalMilliseconds,
                        StepCount = snapShot.StepCount,
                        Cadence = snapShot.Cadence,
                        StepLength = snapShot.StepLength,
                        ForwardStance = snapShot.ForwardStance,
                        ForwardFlight = snapShot.ForwardFlight,
                        OverStride = snapShot.OverStride,
                        StepWidth = snapShot.StepWidth,
                        StepAngle = snapShot.StepAngle,
                        HeadAngle = snapShot.HeadAngle,
                        VerticalOscillation = snapShot.VerticalOscillation,
                        VerticalOscillationLeft = snapShot.VerticalOscillationLeft,
                        VerticalOscillationRight = snapShot.VerticalOscillationRight,
                        VerticalOscillationStance = snapShot.VerticalOscillationStance,
                        VerticalOscillationFlight = snapShot.VerticalOscillationFlight,
                        ContactTime = snapShot.ContactTime,
                        ContactTimeLeft = snapShot.ContactTimeLeft,
                        ContactTimeRight = snapShot.ContactTimeRight,
                        FlightTime = snapShot.FlightTime,
                        FlightTimeLeft = snapShot.FlightTimeLeft,
                        FlightTimeRight = snapShot.FlightTimeRight,
                        ContactFlightRatio = snapShot.ContactFlightRatio,
                        ContactFlightRatioLeft = snapShot.ContactFlightRatioLeft,
                        ContactFlightRatioRight = snapShot.ContactFlightRatioRight,
                        MaxLoad = snapShot.MaxLoad,
                        MaxLoadLeft = snapShot.MaxLoadLeft,
                        MaxLoadRight = snapShot.MaxLoadRight,
                        Impact = snapShot.Impact,
                        Balance = snapShot.Balance,
                        Stability = snapShot.Stability,
                        StabilityLeft = snapShot.StabilityLeft,
                        StabilityRight = snapShot.StabilityRight,
                        LegStiffness = snapShot.LegStiffness,
                        RunningRecord = runningRecord
                    };
                    realm.Add(metric);
                    transaction.Commit();
                }
            }
            // The record is updated in its own transaction after the metric commits, so a failure
            // here leaves the metric row saved.
            WriteRecord();
        }

        /// <summary>
        /// Stores one geo point as a location row and then refreshes the record totals; while
        /// paused the point is dropped.
        /// </summary>
        public void WriteLocation(GeoPoint geoPoint)
        {
            if (IsPaused)
            {
                return;
            }
            using (var realm = Realm.GetInstance())
            {
                using (var transaction = realm.BeginWrite())
                {
                    var runningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    // Type 1 marks a point whose latitude is NaN and 0 a normal point, while
                    // WritePause and WriteResume use 2 and 3. Distance is the in-memory total at
                    // this moment, not a value from the point itself. Calories are that distance
                    // times weight times 0.001023, so 5000 and 60 give 306.9. A null speed leaves
                    // both Speed and Pace null.
                    var location = new TempRunningLocation
                    {
                        Index = _keyFactory.NextKey(new TempRunningLocation(), realm),
                        Type = double.IsNaN(geoPoint.Latitude) ? 1 : 0,
                        RegisteredTime = geoPoint.RegisteredTime.ToPosixMill(),
                        TotalTime = (long)geoPoint.TotalTime.TotalMilliseconds,
                        ActivityTime = (long)geoPoint.ActivityTime.TotalMilliseconds,
                        RunningTime = (long)geoPoint.RunningTime.TotalMilliseconds,
                        RecordingTime = (long)geoPoint.RecordingTime.TotalMilliseconds,
                        Latitude = geoPoint.Latitude,
                        Longitude = geoPoint.Longitude,
                        Altitude = geoPoint.Altitude,
                        Speed = (float?)geoPoint.Speed?.ToMps(),
                        Pace = (float?)geoPoint.Speed?.ToPaceKm()?.TotalSeconds,
                        Distance = GetTotalDistance(),
                        Calories = GetTotalDistance() * _weight * 0.001023f,
                        RunningRecord = runningRecord
                    };
                    realm.Add(location);
                    transaction.Commit();
                }
            }
            WriteRecord();
        }

        /// <summary>
        /// Runs only on the change from running to paused, so repeated calls do nothing.
        /// </summary>
        public void WritePause()
        {
            if (!IsPaused)
            {
                // The flag is set first, but the marker rows below are still written because this
                // method does not check it.
                IsPaused = true;
                using (var realm = Realm.GetInstance())
                {
                    using (var transaction = realm.BeginWrite())
                    {
                        var runningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                        // The pause location row (Type 2) has no coordinates and takes its times
                        // from the time stamper, so its values match the metric row added next.
                        var location = new TempRunningLocation
                        {
                            Index = _keyFactory.NextKey(new TempRunningLocation(), realm),
                            Type = 2,
                            RunningRecord = runningRecord,
                            RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill(),
                            TotalTime = (long)_timeStamper.GetTotalTime().TotalMilliseconds,
                            ActivityTime = (long)_timeStamper.GetActiveTime().TotalMilliseconds,
                            RunningTime = (long)_timeStamper.GetRunningTime().TotalMilliseconds,
                            RecordingTime = (long)_timeStamper.GetRecordTime().TotalMilliseconds,
                            Distance = GetTotalDistance(),
                            Calories = GetTotalDistance() * _weight * 0.001023f
                        };
                        realm.Add(location);
                        // The metric marker uses State 3 and IsVirtual true, and it carries only
                        // times; both markers are committed in one transaction, so either both are
                        // saved or neither is.
                        var metric = new TempRunningMetric
                        {
                            Index = _keyFactory.NextKey(new TempRunningMetric(), realm),
                            State = 3,
                            IsVirtual = true,
                            RunningRecord = runningRecord,
                            RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill(),
                            TotalTime = (long)_timeStamper.GetTotalTime().TotalMilliseconds,
                            ActivityTime = (long)_timeStamper.GetActiveTime().TotalMilliseconds,
                            RunningTime = (long)_timeStamper.GetRunningTime().TotalMilliseconds,
                            RecordingTime = (long)_timeStamper.GetRecordTime().TotalMilliseconds
                        };
                        realm.Add(metric);
                        transaction.Commit();
                    }
                }
                WriteRecord();
            }
        }

        /// <summary>
        /// Mirror of WritePause: it runs only on the change from paused to running and writes a
        /// location with Type 3 and a metric with State 4.
        /// </summary>
        public void WriteResume()
        {
            if (IsPaused)
            {
                // Clearing the flag before the markers means samples arriving after this call are
                // recorded again.
                IsPaused = false;
                using (var realm = Realm.GetInstance())
                {
                    using (var transaction = realm.BeginWrite())
                    {
                        var runningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                        var location = new TempRunningLocation
                        {
                            Index = _keyFactory.NextKey(new TempRunningLocation(), realm),
                            Type = 3,
                            RunningRecord = runningRecord,
                            RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill(),
                            TotalTime = (long)_timeStamper.GetTotalTime().TotalMilliseconds,
                            ActivityTime = (long)_timeStamper.GetActiveTime().TotalMilliseconds,
                            RunningTime = (long)_timeStamper.GetRunningTime().TotalMilliseconds,
                            RecordingTime = (long)_timeStamper.GetRecordTime().TotalMilliseconds,
                            Distance = GetTotalDistance(),
                            Calories = GetTotalDistance() * _weight * 0.001023f
                        };
                        realm.Add(location);
                        var metric = new TempRunningMetric
                        {
                            Index = _keyFactory.NextKey(new TempRunningMetric(), realm),
                            State = 4,
                            IsVirtual = true,
                            RunningRecord = runningRecord,
                            RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill(),
                            TotalTime = (long)_timeStamper.GetTotalTime().TotalMilliseconds,
                            ActivityTime = (long)_timeStamper.GetActiveTime().TotalMilliseconds,
                            RunningTime = (long)_timeStamper.GetRunningTime().TotalMilliseconds,
                            RecordingTime = (long)_timeStamper.GetRecordTime().TotalMilliseconds
                        };
                        realm.Add(metric);
                        transaction.Commit();
                    }
                }
                WriteRecord();
            }
        }

        /// <summary>
        /// Overwrites the record totals with the current time-stamper values and in-memory
        /// counters. It does not check the pause flag, so it also runs inside the pause and resume
        /// calls.
        /// </summary>
        public void WriteRecord()
        {
            using (var realm = Realm.GetInstance())
            {
                using (var transaction = realm.BeginWrite())
                {
                    var runningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    runningRecord.TotalTime = (long)_timeStamper.GetTotalTime().TotalMilliseconds;
                    runningRecord.ActivityTime = (long)_timeStamper.GetActiveTime().TotalMilliseconds;
                    runningRecord.RunningTime = (long)_timeStamper.GetRunningTime().TotalMilliseconds;
                    runningRecord.RecordingTime = (long)_timeStamper.GetRecordTime().TotalMilliseconds;
                    runningRecord.Distance = GetTotalDistance();
                    // Duration is RecordingTime in seconds, so 65500 ms gives 65.5; a null
                    // RecordingTime counts as 0.
                    runningRecord.Duration = (float)TimeSpan.FromMilliseconds(runningRecord.RecordingTime ?? 0L).TotalSeconds;
					runningRecord.StepCount = GetTotalStepCount();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Callers use this key to find the record this writer fills.
        /// </summary>
        public long GetRecordIndex()
        {
            return _tempRunningRecordIndex;
        }

        public float GetTotalDistance()
        {
            return _totalDistance;
        }

        public int GetTotalStepCount()
        {
            return _totalSteps;
        }

        /// <summary>
        /// Adds to the running distance without any range check, so a negative value lowers the
        /// total; it is ignored while paused.
        /// </summary>
        public void AddDistance(float distance)
        {
            if (IsPaused)
            {
                return;
            }
            _totalDistance += distance;
        }

        /// <summary>
        /// Same rule as AddDistance for the step total; the sum is an int and is copied into the
        /// record by WriteRecord.
        /// </summary>
        public void AddStep(int steps)
        {
            if (IsPaused)
            {
                return;
            }
            _totalSteps += steps;
        }

        /// <summary>
        /// Returns the value fixed at construction, which may be the User default.
        /// </summary>
        public float GetHeight()
        {
            return _height;
        }

        public float GetWeight()
        {
            return _weight;
        }
    }
}
