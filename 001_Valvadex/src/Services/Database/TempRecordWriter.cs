/*
 * Keeps one in-progress running session in a Realm database while it is being recorded. The
 * constructor creates the session row and remembers its primary key in _tempRunningRecordIndex.
 * Every later write opens a fresh Realm instance and finds that row again by the key. Metric and
 * location writers add child rows linked to it and then call WriteRecord to refresh its totals
 * from the time stamper and the in-memory distance and step counters. A pause flag makes the
 * writers and counters ignore input between WritePause and WriteResume.
 */
using System;
using System.Linq;
using Valvadex.Core.Models.Domains;
using Valvadex.Models.Beans;
using Valvadex.Services.Monitor;
using Valvadex.Support.Extensions;
using Realms;

namespace Valvadex.Services.Database {
    /// <summary>
    /// Holds the running distance and step totals in memory and copies them into the session row on
    /// each write, so they must be fed through AddDistance and AddStep for the stored totals to
    /// move.
    /// </summary>
    public class TempRecordWriter {
        private readonly MultilineTimeStamper _timeStamper;
        private readonly PrimaryKeyFactory _keyFactory;
        /// <summary>
        /// Primary key of the session row created in the constructor; it is the only link every
        /// method uses to find that row again.
        /// </summary>
        private readonly long _tempRunningRecordIndex;
        private readonly float _height;
        private readonly float _weight;
        /// <summary>
        /// Sums only what AddDistance received while not paused; it is never reset after
        /// construction.
        /// </summary>
        private float _totalDistance;
        private int _totalSteps;

        /// <summary>
        /// Set by WritePause and cleared by WriteResume. While true, WriteMetric, WriteLocation,
        /// AddDistance and AddStep return without effect.
        /// </summary>
        protected bool IsPaused { get; private set; }

        /// <summary>
        /// Reads height and weight from the first stored User, creating an empty User when none
        /// exists, then adds a new session row in a second transaction. Each constructed writer
        /// adds its own row.
        /// </summary>
        public TempRecordWriter(MultilineTimeStamper timeStamper) {
            _timeStamper = timeStamper;
            _keyFactory = PrimaryKeyFactory.GetInstance();
            _totalDistance = 0.0f;
            _totalSteps = 0;
            IsPaused = false;

            using (var realm = Realm.GetInstance()) {
                User user = null;
                // When the table is empty a User is created. If that commit throws, the rollback
                // leaves user null, and the later null-conditional reads fall back to the
                // defaults.
                if (!realm.All<User>().Any()) {
                    using (var transaction = realm.BeginWrite()) {
                        try {
                            user = new User();
                            realm.Add(user);
                            transaction.Commit();
                        }
                        catch (Exception) {
                            transaction.Rollback();
                        }
                    }
                }
                else {
                    user = realm.All<User>().First();
                }

                using (var transaction2 = realm.BeginWrite()) {
                    // The `?.` and `??` pair covers both a null user and a User whose Height or
                    // Weight is unset, so _height and _weight always get a value.
                    var declaredHeight = user?.Height;
                    _height = declaredHeight ?? User.DEFAULT_HEIGHT;
                    var declaredWeight = user?.Weight;
                    _weight = declaredWeight ?? User.DEFAULT_WEIGHT;

                    var tempRunningRecord = new TempRunningRecord();
                    // The key is drawn inside the open write transaction on the same realm that
                    // the row is added to.
                    tempRunningRecord.Index = _keyFactory.NextKey(tempRunningRecord, realm);
                    // Stays 0 until WriteStartPoint stamps the real start time.
                    tempRunningRecord.RegisteredTime = 0L;
                    tempRunningRecord.Height = _height;
                    tempRunningRecord.Weight = _weight;
                    // Saved before Add and Commit so every later method can find this row by the
                    // same key.
                    _tempRunningRecordIndex = tempRunningRecord.Index;
                    realm.Add(tempRunningRecord);
                    transaction2.Commit();
                }
            }
        }

        /// <summary>
        /// Stamps the session start with the current UTC time in POSIX milliseconds and stores the
        /// environment flag. For example, isOutdoor true stores 2 and false stores 1.
        /// </summary>
        public void WriteStartPoint(bool isOutdoor) {
            using (var realm = Realm.GetInstance()) {
                using (var transaction = realm.BeginWrite()) {
                    var tempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    tempRunningRecord.RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill();
                    tempRunningRecord.Indoor = (byte) (isOutdoor ? 2 : 1);
                    transaction.Commit();
                }
            }
        }

        /**
		 * 중간 지점 기록
		*/
        public void WriteMetric(RunningSnapShot snapShot) {
            // Snapshots that arrive while paused are dropped entirely, and WriteRecord is skipped
            // as well.
            if (IsPaused) return;
            using (var realm = Realm.GetInstance()) {
                using (var transaction = realm.BeginWrite()) {
                    var tempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    var tempRunningMetric = new TempRunningMetric();
                    tempRunningMetric.Index = _keyFactory.NextKey(tempRunningMetric, realm);
                    tempRunningMetric.State = snapShot.State;
                    tempRunningMetric.IsVirtual = snapShot.IsVirtual;
                    // A snapshot with no RegisteredTime is stored with 0 rather than null.
                    tempRunningMetric.RegisteredTime = snapShot.RegisteredTime?.ToPosixMill() ?? 0L;
                    // The casts to long drop fractional milliseconds. For example, 1500.7 ms is
                    // stored as 1500.
                    tempRunningMetric.TotalTime = (long) snapShot.TotalTime.TotalMilliseconds;
                    tempRunningMetric.ActivityTime = (long) snapShot.ActivityTime.TotalMilliseconds;
                    tempRunningMetric.RunningTime = (long) snapShot.RunningTime.TotalMilliseconds;
                    tempRunningMetric.RecordingTime = (long) snapShot.RecordingTime.TotalMilliseconds;
                    tempRunningMetric.StepCount = snapShot.StepCount;
                    tempRunningMetric.Cadence = snapShot.Cadence;
                    tempRunningMetric.StepLength = snapShot.StepLength;
                    tempRunningMetric.ForwardStance = snapShot.ForwardStance;
                    tempRunningMetric.ForwardFlight = snapShot.ForwardFlight;
                    tempRunningMetric.OverStride = snapShot.OverStride;
                    tempRunningMetric.StepWidth = snapShot.StepWidth;
                    tempRunningMetric.StepAngle = snapShot.StepAngle;
                    tempRunningMetric.HeadAngle = snapShot.HeadAngle;
                    tempRunningMetric.VerticalOscillation = snapShot.VerticalOscillation;
                    tempRunningMetric.VerticalOscillationLeft = snapShot.VerticalOscillationLeft;
                    tempRunningMetric.VerticalOscillationRight = snapShot.VerticalOscillationRight;
                    tempRunningMetric.VerticalOscillationStance = snapShot.VerticalOscillationStance;
                    tempRunningMetric.VerticalOscillationFlight = snapShot.VerticalOscillationFlight;
                    tempRunningMetric.ContactTime = snapShot.ContactTime;
                    tempRunningMetric.ContactTimeLeft = snapShot.ContactTimeLeft;
                    tempRunningMetric.ContactTimeRight = snapShot.ContactTimeRight;
                    tempRunningMetric.FlightTime = snapShot.FlightTime;
                    tempRunningMetric.FlightTimeLeft = snapShot.FlightTimeLeft;
                    tempRunningMetric.FlightTimeRight = snapShot.FlightTimeRight;
                    tempRunningMetric.ContactFlightRatio = snapShot.ContactFlightRatio;
                    tempRunningMetric.ContactFlightRatioLeft = snapShot.ContactFlightRatioLeft;
                    tempRunningMetric.ContactFlightRatioRight = snapShot.ContactFlightRatioRight;
                    tempRunningMetric.MaxLoad = snapShot.MaxLoad;
                    tempRunningMetric.MaxLoadLeft = snapShot.MaxLoadLeft;
                    tempRunningMetric.MaxLoadRight = snapShot.MaxLoadRight;
                    tempRunningMetric.Impact = snapShot.Impact;
                    tempRunningMetric.Balance = snapShot.Balance;
                    tempRunningMetric.Stability = snapShot.Stability;
                    tempRunningMetric.StabilityLeft = snapShot.StabilityLeft;
                    tempRunningMetric.StabilityRight = snapShot.StabilityRight;
                    tempRunningMetric.LegStiffness = snapShot.LegStiffness;
                    // Linking to the session row found in this same transaction ties the metric to
                    // the current session.
                    tempRunningMetric.RunningRecord = tempRunningRecord;
                    realm.Add(tempRunningMetric);
                    transaction.Commit();
                }
            }
            // Runs after the metric transaction has been committed and disposed, so the session
            // totals are refreshed in a separate write.
            WriteRecord();
        }

        public void WriteLocation(GeoPoint geoPoint) {
            // Locations that arrive while paused are ignored, matching the guard in WriteMetric.
            if (IsPaused) return;
            using (var realm = Realm.GetInstance()) {
                using (var transaction = realm.BeginWrite()) {
                    var tempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    var tempRunningLocation = new TempRunningLocation();
                    tempRunningLocation.Index = _keyFactory.NextKey(tempRunningLocation, realm);
                    // Double.Equals, unlike ==, returns true for NaN compared with NaN. A point
                    // with a NaN latitude is therefore stored with Type 1, and any other point
                    // with Type 0.
                    tempRunningLocation.Type = geoPoint.Latitude.Equals(double.NaN) ? 1 : 0;
                    tempRunningLocation.RegisteredTime = geoPoint.RegisteredTime.ToPosixMill();
                    tempRunningLocation.TotalTime = (long) geoPoint.TotalTime.TotalMilliseconds;
                    tempRunningLocation.ActivityTime = (long) geoPoint.ActivityTime.TotalMilliseconds;
                    tempRunningLocation.RunningTime = (long) geoPoint.RunningTime.TotalMilliseconds;
                    tempRunningLocation.RecordingTime = (long) geoPoint.RecordingTime.TotalMilliseconds;
                    tempRunningLocation.Accuracy = geoPoint.Accuracy;
                    tempRunningLocation.Latitude = geoPoint.Latitude;
                    tempRunningLocation.Longitude = geoPoint.Longitude;
                    tempRunningLocation.Altitude = geoPoint.Altitude;
                    // A null Speed leaves both Speed and Pace null, because the null-conditional
                    // chain stops before conversion.
                    tempRunningLocation.Speed = (float?) geoPoint.Speed?.ToMps();
                    tempRunningLocation.Pace = (float?) geoPoint.Speed?.ToPaceKm()?.TotalSeconds;
                    // Distance is the in-memory total at this moment, not a value carried by
                    // geoPoint, so AddDistance must run before this call for the point to include
                    // the latest segment.
                    tempRunningLocation.Distance = GetTotalDistance();
                    // The value is total distance times weight times a fixed factor. For example,
                    // a distance of 1000 and a weight of 70 give 1000 × 70 × 0.001023 = 71.61.
                    tempRunningLocation.Calories = GetTotalDistance() * _weight * 0.001023f;
                    tempRunningLocation.RunningRecord = tempRunningRecord;
                    realm.Add(tempRunningLocation);
                    transaction.Commit();
                }
            }
            WriteRecord();
        }


        /// <summary>
        /// The guard means repeated calls write only one marker pair until WriteResume runs.
        /// IsPaused is set before the writes, so counters stop at once.
        /// </summary>
        public void WritePause() {
            if (!IsPaused) {
                IsPaused = true;
                using (var realm = Realm.GetInstance()) {
                    using (var transaction = realm.BeginWrite()) {
                        var tempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                        var tempRunningLocation = new TempRunningLocation();
                        tempRunningLocation.Index = _keyFactory.NextKey(tempRunningLocation, realm);
                        // The pause marker is a location row of Type 2 and a metric row of State
                        // 3. Its times come from the time stamper rather than from a GPS point or
                        // snapshot.
                        tempRunningLocation.Type = 2;
                        tempRunningLocation.RunningRecord = tempRunningRecord;
                        tempRunningLocation.RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill();
                        tempRunningLocation.TotalTime = (long) _timeStamper.GetTotalTime().TotalMilliseconds;
                        tempRunningLocation.ActivityTime = (long) _timeStamper.GetActiveTime().TotalMilliseconds;
                        tempRunningLocation.RunningTime = (long) _timeStamper.GetRunningTime().TotalMilliseconds;
                        tempRunningLocation.RecordingTime = (long) _timeStamper.GetRecordTime().TotalMilliseconds;
                        tempRunningLocation.Distance = GetTotalDistance();
                        tempRunningLocation.Calories = GetTotalDistance() * _weight * 0.001023f;
                        realm.Add(tempRunningLocation);
                        var tempRunningMetric = new TempRunningMetric();
                        tempRunningMetric.Index = _keyFactory.NextKey(tempRunningMetric, realm);
                        tempRunningMetric.State = 3;
                        // Both marker rows are written and committed in one transaction, so either
                        // both are saved or neither is.
                        tempRunningMetric.IsVirtual = true;
                        tempRunningMetric.RunningRecord = tempRunningRecord;
                        tempRunningMetric.RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill();
                        tempRunningMetric.TotalTime = (long) _timeStamper.GetTotalTime().TotalMilliseconds;
                        tempRunningMetric.ActivityTime = (long) _timeStamper.GetActiveTime().TotalMilliseconds;
                        tempRunningMetric.RunningTime = (long) _timeStamper.GetRunningTime().TotalMilliseconds;
                        tempRunningMetric.RecordingTime = (long) _timeStamper.GetRecordTime().TotalMilliseconds;
                        realm.Add(tempRunningMetric);
                        transaction.Commit();
                    }
                }
                WriteRecord();
            }
        }

        /// <summary>
        /// Mirrors WritePause: it acts only when paused, clears the flag first and then writes a
        /// marker pair.
        /// </summary>
        public void WriteResume() {
            if (IsPaused) {
                IsPaused = false;
                using (var realm = Realm.GetInstance()) {
                    using (var transaction = realm.BeginWrite()) {
                        var tempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                        var tempRunningLocation = new TempRunningLocation();
                        tempRunningLocation.Index = _keyFactory.NextKey(tempRunningLocation, realm);
                        // The resume marker uses location Type 3 and metric State 4, with the same
                        // current-time fields as the pause marker.
                        tempRunningLocation.Type = 3;
                        tempRunningLocation.RunningRecord = tempRunningRecord;
                        tempRunningLocation.RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill();
                        tempRunningLocation.TotalTime = (long) _timeStamper.GetTotalTime().TotalMilliseconds;
                        tempRunningLocation.ActivityTime = (long) _timeStamper.GetActiveTime().TotalMilliseconds;
                        tempRunningLocation.RunningTime = (long) _timeStamper.GetRunningTime().TotalMilliseconds;
                        tempRunningLocation.RecordingTime = (long) _timeStamper.GetRecordTime().TotalMilliseconds;
                        tempRunningLocation.Distance = GetTotalDistance();
                        tempRunningLocation.Calories = GetTotalDistance() * _weight * 0.001023f;
                        realm.Add(tempRunningLocation);
                        var tempRunningMetric = new TempRunningMetric();
                        tempRunningMetric.Index = _keyFactory.NextKey(tempRunningMetric, realm);
                        tempRunningMetric.State = 4;
                        tempRunningMetric.IsVirtual = true;
                        tempRunningMetric.RunningRecord = tempRunningRecord;
                        tempRunningMetric.RegisteredTime = DateTimeOffset.UtcNow.ToPosixMill();
                        tempRunningMetric.TotalTime = (long) _timeStamper.GetTotalTime().TotalMilliseconds;
                        tempRunningMetric.ActivityTime = (long) _timeStamper.GetActiveTime().TotalMilliseconds;
                        tempRunningMetric.RunningTime = (long) _timeStamper.GetRunningTime().TotalMilliseconds;
                        tempRunningMetric.RecordingTime = (long) _timeStamper.GetRecordTime().TotalMilliseconds;
                        realm.Add(tempRunningMetric);
                        transaction.Commit();
                    }
                }
                WriteRecord();
            }
        }

        /// <summary>
        /// Overwrites the session's time fields, distance, step count and duration with current
        /// values. Calling it repeatedly just refreshes the same row.
        /// </summary>
        public void WriteRecord() {
            using (var realm = Realm.GetInstance()) {
                using (var transaction = realm.BeginWrite()) {
                    var tempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    tempRunningRecord.TotalTime = (long) _timeStamper.GetTotalTime().TotalMilliseconds;
                    tempRunningRecord.ActivityTime = (long) _timeStamper.GetActiveTime().TotalMilliseconds;
                    tempRunningRecord.RunningTime = (long) _timeStamper.GetRunningTime().TotalMilliseconds;
                    tempRunningRecord.RecordingTime = (long) _timeStamper.GetRecordTime().TotalMilliseconds;
                    tempRunningRecord.Distance = GetTotalDistance();
                    // RecordingTime is in milliseconds and Duration is in seconds. For example,
                    // 90500 ms gives 90.5. A null RecordingTime gives 0.
                    tempRunningRecord.Duration = (float) TimeSpan
                        .FromMilliseconds(tempRunningRecord.RecordingTime ?? 0).TotalSeconds;
                    tempRunningRecord.StepCount = GetTotalStepCount();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Returns the key of the session row so other code can look up the row and its children.
        /// </summary>
        public long GetRecordIndex() {
            return _tempRunningRecordIndex;
        }

        public float GetTotalDistance() {
            return _totalDistance;
        }

        public int GetTotalStepCount() {
            return _totalSteps;
        }

        /// <summary>
        /// Adds to the distance total that WriteLocation, WriteRecord and Flush copy into the
        /// database. Input while paused is discarded, not buffered.
        /// </summary>
        public void AddDistance(float distance) {
            if (IsPaused) return;
            _totalDistance += distance;
        }

        /// <summary>
        /// Steps reach the database only when a later WriteRecord or Flush runs. Steps passed while
        /// paused are lost.
        /// </summary>
        public void AddStep(int steps) {
            if (IsPaused) return;
            _totalSteps += steps;
        }

        /// <summary>
        /// Returns the height read in the constructor; changes to the User after construction are
        /// not seen here.
        /// </summary>
        public float GetHeight() {
            return _height;
        }

        public float GetWeight() {
            return _weight;
        }

        /// <summary>
        /// Writes the same totals as WriteRecord except Duration, which keeps its last value.
        /// </summary>
        public void Flush() {
            using (var realm = Realm.GetInstance()) {
                using (var transaction = realm.BeginWrite()) {
                    var tempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
                    tempRunningRecord.Distance = GetTotalDistance();
                    tempRunningRecord.StepCount = GetTotalStepCount();
                    tempRunningRecord.TotalTime = (long) _timeStamper.GetTotalTime().TotalMilliseconds;
                    tempRunningRecord.RecordingTime = (long) _timeStamper.GetRecordTime().TotalMilliseconds;
                    tempRunningRecord.ActivityTime = (long) _timeStamper.GetActiveTime().TotalMilliseconds;
                    tempRunningRecord.RunningTime = (long) _timeStamper.GetRunningTime().TotalMilliseconds;
                    // Passing true as the update flag makes Realm update the row with the same
                    // primary key instead of rejecting it as a duplicate.
                    realm.Add(tempRunningRecord, true);
                    transaction.Commit();
                }
            }
        }
    }
}
