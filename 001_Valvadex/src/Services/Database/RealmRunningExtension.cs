/*
 * Turns a buffered TempRunningRecord into a stored RunningRecord, stores records received from the
 * server, and deletes buffered data, all as Realm extension methods. On the local path,
 * AddRunningRecord opens one write transaction and calls ValidateRunningRecord inside it. That
 * method thins the buffered locations and metrics to at most 300 each through GetFilteredLocations
 * and GetFilteredMetrics, and copies each kept sample into a new RunningLocation or RunningMetric.
 * It then folds the samples into maxima and averages, writes them onto the record, and adds the
 * record last. An exception during that work rolls the whole transaction back. Every primary key
 * for a new object comes from the shared PrimaryKeyFactory instance, paired with the realm being
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Core.Models.Bean.Response;
using Valvadex.Core.Models.Domains;
using Valvadex.Support.Extensions;
using Valvadex.Support.Math;
using Realms;

namespace Valvadex.Services.Database
{
    /// <summary>
    /// Static so its methods can be called as realm.AddRunningRecord(...) or
    /// realm.DeleteTempRecord(...) on any open Realm.
    /// </summary>
    public static class RealmRunningExtension
    {
        #region 기록 추가

        /// <summary>
        /// Builds the record header (key, title, indoor flag, a fresh random UUID) before any write
        /// begins. ValidateRunningRecord then fills in the summary and adds the record together
        /// with its samples inside one write. A failure anywhere rolls back every sample already
        /// added and rethrows, so the caller sees the exception and the realm keeps none of this
        /// run's new objects.
        /// </summary>
        public static void AddRunningRecord(this Realm realm, TempRunningRecord tempRunningRecord, string title,
            byte isOutdoor)
        {
            var primaryKeyFactory = PrimaryKeyFactory.GetInstance();

            var record = new RunningRecord();
            // This key is taken before the transaction opens; the same factory later supplies a
            // key for each location and metric inside it.
            record.LocalIndex = primaryKeyFactory.NextKey(record, realm);
            record.Title = title;
            // Indoor is 2 when at least one buffered location has Type 0 and 1 otherwise. This
            // checks every buffered location, not only those kept after thinning. Example:
            // locations of types 1, 1, 0 give 2; no locations at all give 1.
            record.Indoor = (byte) (tempRunningRecord.Locations.Any(location => location.Type == 0) ? 2 : 1);
            // Loaded starts false and becomes true only after the summary has been built, just
            // before commit.
            record.Loaded = false;
            record.UuidBytes = Guid.NewGuid().ToByteArray();

            using (var transaction = realm.BeginWrite())
            {
                try
                {
                    // Adds every kept location and metric, and finally the record itself, to the
                    // realm, so all of them belong to this one transaction.
                    ValidateRunningRecord(realm, record, tempRunningRecord);

                    // Set after ValidateRunningRecord has added the record, so the change lands on
                    // the stored object and is committed with it.
                    record.Loaded = true;

                    transaction.Commit();
                }
                catch (Exception)
                {
                    // Resets the in-memory flag on a failed build before rollback discards
                    // everything written in this transaction.
                    record.Loaded = false;

                    transaction.Rollback();
                    // Rethrows so the caller learns of the failure; DeleteTempRecord, by contrast,
                    // swallows its errors.
                    throw;
                }
            }
        }

        /// <summary>
        /// 서버에서 받은 기록 추가 (002 RealmSynchronizeSerivce)
        /// </summary>
        public static async Task<RunningRecord> AddRunningRecord(this Realm realm, V1RunningInsert runningInsert)
        {
            // record and localIndex are assigned inside the write callback and read after it
            // completes; the key is what carries the result back to the caller.
            RunningRecord record = null;
            long? localIndex = null;
            var keyFactory = PrimaryKeyFactory.GetInstance();

            // All inserts run in one asynchronous write, so the record, its metrics and its
            // locations are committed together. Inside the callback only _realm, the instance
            // handed to it, is used for keys and adds.
            await realm.WriteAsync(_realm =>
            {
                record = runningInsert.Record;
                record.LocalIndex = keyFactory.NextKey(record, _realm);
                localIndex = record.LocalIndex;
                // Server records are marked finished and already uploaded, unlike locally built
                // ones, which ValidateRunningRecord leaves with Uploaded false.
                record.Finished = true;
                record.Uploaded = true;

                // The record is added before its children so that each metric and location can
                // link to it through RunningRecord.
                _realm.Add(record);
                foreach (var metric in runningInsert.Metrics)
                {
                    // Each metric and location gets its own key from the factory, evaluated
                    // against the write's realm, before it is linked to the record and added.
                    metric.Index = keyFactory.NextKey(metric, _realm);
                    metric.RunningRecord = record;
                    _realm.Add(metric);
                }
                // Locatoins is the property name on V1RunningInsert as it stands.
                foreach (var location in runningInsert.Locatoins)
                {
                    location.Index = keyFactory.NextKey(location, _realm);
                    location.RunningRecord = record;
                    _realm.Add(location);
                }
            });

            // Looks the record up again on the realm the caller holds, using the key captured in
            // the callback, and returns that instance rather than the object handled inside the
            // write.
            return realm.Find<RunningRecord>(localIndex);
        }

        #endregion

        #region 기록 삭제

        /// <summary>
        /// Removes one buffered run and every location and metric linked to it in one transaction.
        /// An unknown index is not an error: the method returns, and the using block disposes the
        /// uncommitted transaction. Any exception is caught and rolled back but not rethrown, so
        /// the caller cannot tell a failed delete from a successful one.
        /// </summary>
        public static void DeleteTempRecord(this Realm realm, long tempRunningRecordIndex)
        {
            using (var transaction = realm.BeginWrite())
            {
                try
                {
                    var tempRunningRecord = realm.Find<TempRunningRecord>(tempRunningRecordIndex);
                    if (tempRunningRecord == null)
                        return;

                    var tempLocations = tempRunningRecord.Locations;
                    var tempMetrics = tempRunningRecord.Metrics;

                    // Children are removed before the parent, while its Locations and Metrics
                    // collections can still be read through it.
                    realm.RemoveRange(tempLocations);
                    realm.RemoveRange(tempMetrics);
                    realm.Remove(tempRunningRecord);

                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.Rollback();
                }
            }
        }

        #endregion

        #region 유효성 검사

        /// <summary>
        /// Builds the summary of one run from the buffered samples and adds the samples and the
        /// record to the realm, so it must run inside an open write transaction, as
        /// AddRunningRecord arranges. Locations supply distance, calories, end time, elapsed-time
        /// maxima, altitude and split times. Metrics supply step count, cadence and the gait
        /// averages. Distance, calories, altitude and split times that never receive a value are
        /// stored as null.
        /// </summary>
        private static void ValidateRunningRecord(this Realm realm, RunningRecord record,
            TempRunningRecord tempRecord)
        {
            // Both lists are capped at 300 entries and sorted by RegisteredTime, so every later
            // step works on evenly spaced samples in time order.
            var tempMetrics = GetFilteredMetrics(tempRecord, 300);
            var tempLocations = GetFilteredLocations(tempRecord, 300);

            var primaryKeyFactory = PrimaryKeyFactory.GetInstance();

            // Finished stays false while the summary is built and is set true only at the end,
            // just before the record is added.
            record.Finished = false;
            record.Uploaded = false;

            record.Height = tempRecord.Height;
            record.Weight = tempRecord.Weight;
            
            record.RegisteredTime = tempRecord.RegisteredTime;
            // UpdatedTime starts equal to RegisteredTime for a freshly built record.
            record.UpdatedTime = tempRecord.RegisteredTime;

            // Start and end both begin at the buffered record's RegisteredTime. The end only moves
            // forward as later sample times are seen, and the gap between the two becomes
            // Duration.
            long? recordStartTime = tempRecord.RegisteredTime;
            long? recordEndTime = tempRecord.RegisteredTime;
            // The four elapsed times start from the buffered record's values, or 0 when absent,
            // and are then raised to the largest value found in any kept sample.
            var recordTotalTime = tempRecord.TotalTime ?? 0;
            var recordActivityTime = tempRecord.ActivityTime ?? 0;
            var recordRunningTime = tempRecord.RunningTime ?? 0;
            var recordRecordingTime = tempRecord.RecordingTime ?? 0;

            // NaN marks "not yet seen". The first location replaces it and later ones keep the
            // maximum; a NaN still present at the end is stored as null.
            float? recordDistance = float.NaN;
            float? recordCalories = float.NaN;

            // Step count is kept as a maximum across metrics, not a sum.
            int? metricsStepCount = 0;

            // Each gait value below has a sum and a divisor. The divisor counts only samples whose
            // value was present and not NaN, so missing readings do not pull the mean down.
            // Example: StepLength values 10, NaN and 14 give sum 24, divisor 2 and mean 12.
            int metricsCadenceDivisor = 0;
            float? metricsCadenceSum = 0;

            int metricsStepLengthDivisor = 0;
            float? metricsStepLengthSum = 0;

            int metricsForwardStanceDivisor = 0;
            float? metricsForwardStanceSum = 0;

            int metricsForwardFlightDivisor = 0;
            float? metricsForwardFlightSum = 0;

            int metricsOverStrideDivisor = 0;
            float? metricsOverStrideSum = 0;

            int metricsStepWidthDivisor = 0;
            float? metricsStepWidthSum = 0;

            int metricsStepAngleDivisor = 0;
            float? metricsStepAngleSum = 0;

            int metricsHeadAngleDivisor = 0;
            float? metricsHeadAngleSum = 0;

            int metricsVerticalOscillationDivisor = 0;
            float? metricsVerticalOscillationSum = 0;

            int metricsVerticalOscillationLeftDivisor = 0;
            float? metricsVerticalOscillationLeftSum = 0;

            int metricsVerticalOscillationRightDivisor = 0;
            float? metricsVerticalOscillationRightSum = 0;

            int metricsVerticalOscillationStanceDivisor = 0;
            float? metricsVerticalOscillationStanceSum = 0;

            int metricsVerticalOscillationFlightDivisor = 0;
            float? metricsVerticalOscillationFlightSum = 0;

            int metricsContactTimeDivisor = 0;
            float? metricsContactTimeSum = 0;

            int metricsContactTimeLeftDivisor = 0;
            float? metricsContactTimeLeftSum = 0;

            int metricsContactTimeRightDivisor = 0;
            float? metricsContactTimeRightSum = 0;

            int metricsFlightTimeDivisor = 0;
            float? metricsFlightTimeSum = 0;

            int metricsFlightTimeLeftDivisor = 0;
            float? metricsFlightTimeLeftSum = 0;

            int metricsFlightTimeRightDivisor = 0;
            float? metricsFlightTimeRightSum = 0;

            int metricsContactFlightRatioDivisor = 0;
            float? metricsContactFlightRatioSum = 0;

            int metricsContactFlightRatioLeftDivisor = 0;
            float? metricsContactFlightRatioLeftSum = 0;

            int metricsContactFlightRatioRightDivisor = 0;
            float? metricsContactFlightRatioRightSum = 0;

            int metricsMaxLoadDivisor = 0;
            float? metricsMaxLoadSum = 0;

            int metricsMaxLoadLeftDivisor = 0;
            float? metricsMaxLoadLeftSum = 0;

            int metricsMaxLoadRightDivisor = 0;
            float? metricsMaxLoadRightSum = 0;

            int metricsImpactDivisor = 0;
            float? metricsImpactSum = 0;

            int metricsBalanceDivisor = 0;
            float? metricsBalanceSum = 0;

            int metricsStabilityDivisor = 0;
            float? metricsStabilityum = 0;

            int metricsStabilityLeftDivisor = 0;
            float? metricsStabilityLeftSum = 0;

            int metricsStabilityRightDivisor = 0;
            float? metricsStabilityRightSum = 0;

            int metricsLegStiffnessDivisor = 0;
            float? metricsLegStiffnessSum = 0;

            // Split times stay NaN until the first location whose Distance passes the matching
            // threshold, and become null if the run never gets there.
            float? metricsRecord_5km = float.NaN;
            float? metricsRecord_10km = float.NaN;
            float? metricsRecord_half = float.NaN;
            float? metricsRecord_full = float.NaN;

            // Altitudes collected here feed the smoothing and peak detection that produce
            // record.Altitude.
            var recordAltitudeList = new List<double>();

            // With fewer than two kept locations this block is skipped. No RunningLocation is
            // stored, and distance, calories, altitude and split times all end as null.
            if (tempLocations.Count > 1)
            {
                foreach (var tempLocation in tempLocations)
                {
                    // The end time becomes the latest location time seen so far.
                    recordEndTime = Math.Max(tempLocation.RegisteredTime, recordEndTime.Value);

                    // Distance and calories keep the largest value reported by any location,
                    // counting a missing value as 0, so the highest reading wins rather than a
                    // sum. Example: distances 120, 340 and 330 give 340.
                    recordDistance = recordDistance.HasValue && !float.IsNaN(recordDistance.Value)
                        ? Math.Max(tempLocation.Distance ?? 0, recordDistance.Value)
                        : tempLocation.Distance ?? 0;

                    recordCalories = recordCalories.HasValue && !float.IsNaN(recordCalories.Value)
                        ? Math.Max(tempLocation.Calories ?? 0, recordCalories.Value)
                        : tempLocation.Calories ?? 0;

                    // Elapsed times on locations are read directly as values, whereas the metric
                    // loop below substitutes 0 for missing ones.
                    recordTotalTime = Math.Max(tempLocation.TotalTime, recordTotalTime);
                    recordActivityTime = Math.Max(tempLocation.ActivityTime, recordActivityTime);
                    recordRunningTime = Math.Max(tempLocation.RunningTime, recordRunningTime);
                    recordRecordingTime = Math.Max(tempLocation.RecordingTime, recordRecordingTime);

                    // Only Type 0 locations with a finite altitude are collected; null, NaN and
                    // infinity are skipped so they cannot skew the moving average.
                    if (tempLocation.Type == 0 && tempLocation.Altitude != null && !double.IsNaN((double) tempLocation.Altitude) &&
                        !double.IsInfinity((double) tempLocation.Altitude))
                        recordAltitudeList.Add((double) tempLocation.Altitude);

                    // Because locations are in time order, the first one past a threshold gives
                    // the earliest crossing. Its split is that location's time minus the run
                    // start, divided by 1000. Example: a start of 1,000,000 and a first location
                    // over 5000 at 1,620,000 give 620.
                    if (float.IsNaN((float)metricsRecord_5km) && tempLocation.Distance > 5000)
                        metricsRecord_5km = (tempLocation.RegisteredTime - recordStartTime) / 1000f;

                    if (float.IsNaN((float)metricsRecord_10km) && tempLocation.Distance > 10000)
                        metricsRecord_10km = (tempLocation.RegisteredTime - recordStartTime) / 1000f;

                    if (float.IsNaN((float)metricsRecord_half) && tempLocation.Distance > 21097.5)
                        metricsRecord_half = (tempLocation.RegisteredTime - recordStartTime) / 1000f;

                    if (float.IsNaN((float)metricsRecord_full) && tempLocation.Distance > 42195)
                        metricsRecord_full = (tempLocation.RegisteredTime - recordStartTime) / 1000f;
                    // Every kept location, with or without altitude, is copied into a new
                    // RunningLocation linked to the record.
                    var runningLocation = new RunningLocation();

                    runningLocation.Index = primaryKeyFactory.NextKey(runningLocation, realm);

                    runningLocation.Save(tempLocation, record);
                    // Passing false means a location whose primary key already exists makes Add
                    // throw instead of overwriting the stored object, and that failure reaches
                    // AddRunningRecord's rollback.
                    realm.Add(runningLocation, false);
                }
            }

            foreach (var tempMetric in tempMetrics)
            {
                // Metrics with any State other than 0, 1 or 2 are neither summarised nor stored.
                if (tempMetric.State != 0 && tempMetric.State != 1 && tempMetric.State != 2)
                    continue;

                // Only State 2 metrics contribute to the gait averages.
                if (tempMetric.State == 2)
                {
                    // StepLength and most fields below are read with .Value, so a null in any of
                    // them throws and AddRunningRecord rolls everything back. Only OverStride and
                    // HeadAngle are checked for null first.
                    if (!float.IsNaN(tempMetric.StepLength.Value))
                    {
                        metricsStepLengthSum = metricsStepLengthSum + tempMetric.StepLength;
                        metricsStepLengthDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ForwardStance.Value))
                    {
                        metricsForwardStanceSum = metricsForwardStanceSum + tempMetric.ForwardStance;
                        metricsForwardStanceDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ForwardFlight.Value))
                    {
                        metricsForwardFlightSum = metricsForwardFlightSum + tempMetric.ForwardFlight;
                        metricsForwardFlightDivisor++;
                    }

                    if (tempMetric.OverStride != null && !float.IsNaN((float) tempMetric.OverStride))
                    {
                        metricsOverStrideSum = metricsOverStrideSum + tempMetric.OverStride;
                        metricsOverStrideDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.StepWidth.Value))
                    {
                        metricsStepWidthSum = metricsStepWidthSum + tempMetric.StepWidth;
                        metricsStepWidthDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.StepAngle.Value))
                    {
                        metricsStepAngleSum = metricsStepAngleSum + tempMetric.StepAngle;
                        metricsStepAngleDivisor++;
                    }

                    if (tempMetric.HeadAngle != null && !float.IsNaN((float) tempMetric.HeadAngle))
                    {
                        metricsHeadAngleSum = metricsHeadAngleSum + tempMetric.HeadAngle;
                        metricsHeadAngleDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.VerticalOscillation.Value))
                    {
                        // The three vertical oscillation values and the stance and flight variants
                        // each keep their own sum and count, so the side averages can rest on
                        // different numbers of samples.
                        metricsVerticalOscillationSum =
                            metricsVerticalOscillationSum + tempMetric.VerticalOscillation;
                        metricsVerticalOscillationDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.VerticalOscillationLeft.Value))
                    {
                        metricsVerticalOscillationLeftSum =
                            metricsVerticalOscillationLeftSum + tempMetric.VerticalOscillationLeft;
                        metricsVerticalOscillationLeftDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.VerticalOscillationRight.Value))
                    {
                        metricsVerticalOscillationRightSum =
                            metricsVerticalOscillationRightSum + tempMetric.VerticalOscillationRight;
                        metricsVerticalOscillationRightDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.VerticalOscillationStance.Value))
                    {
                        metricsVerticalOscillationStanceSum =
                            metricsVerticalOscillationStanceSum + tempMetric.VerticalOscillationStance;
                        metricsVerticalOscillationStanceDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.VerticalOscillationFlight.Value))
                    {
                        metricsVerticalOscillationFlightSum =
                            metricsVerticalOscillationFlightSum + tempMetric.VerticalOscillationFlight;
                        metricsVerticalOscillationFlightDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ContactTime.Value))
                    {
                        metricsContactTimeSum = metricsContactTimeSum + tempMetric.ContactTime;
                        metricsContactTimeDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ContactTimeLeft.Value))
                    {
                        metricsContactTimeLeftSum = metricsContactTimeLeftSum + tempMetric.ContactTimeLeft;
                        metricsContactTimeLeftDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ContactTimeRight.Value))
                    {
                        metricsContactTimeRightSum = metricsContactTimeRightSum + tempMetric.ContactTimeRight;
                        metricsContactTimeRightDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.FlightTime.Value))
                    {
                        metricsFlightTimeSum = metricsFlightTimeSum + tempMetric.FlightTime;
                        metricsFlightTimeDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.FlightTimeLeft.Value))
                    {
                        metricsFlightTimeLeftSum = metricsFlightTimeLeftSum + tempMetric.FlightTimeLeft;
                        metricsFlightTimeLeftDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.FlightTimeRight.Value))
                    {
                        metricsFlightTimeRightSum = metricsFlightTimeRightSum + tempMetric.FlightTimeRight;
                        metricsFlightTimeRightDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ContactFlightRatio.Value))
                    {
                        metricsContactFlightRatioSum = metricsContactFlightRatioSum + tempMetric.ContactFlightRatio;
                        metricsContactFlightRatioDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ContactFlightRatioLeft.Value))
                    {
                        metricsContactFlightRatioLeftSum =
                            metricsContactFlightRatioLeftSum + tempMetric.ContactFlightRatioLeft;
                        metricsContactFlightRatioLeftDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.ContactFlightRatioRight.Value))
                    {
                        metricsContactFlightRatioRightSum =
                            metricsContactFlightRatioRightSum + tempMetric.ContactFlightRatioRight;
                        metricsContactFlightRatioRightDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.MaxLoad.Value))
                    {
                        metricsMaxLoadSum = metricsMaxLoadSum + tempMetric.MaxLoad;
                        metricsMaxLoadDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.MaxLoadLeft.Value))
                    {
                        metricsMaxLoadLeftSum = metricsMaxLoadLeftSum + tempMetric.MaxLoadLeft;
                        metricsMaxLoadLeftDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.MaxLoadRight.Value))
                    {
                        metricsMaxLoadRightSum = metricsMaxLoadRightSum + tempMetric.MaxLoadRight;
                        metricsMaxLoadRightDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.Impact.Value))
                    {
                        metricsImpactSum = metricsImpactSum + tempMetric.Impact;
                        metricsImpactDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.Balance.Value))
                    {
                        metricsBalanceSum = metricsBalanceSum + tempMetric.Balance;
                        metricsBalanceDivisor++;
                    }

                    // metricsStabilityum holds the Stability sum and is divided by
                    // metricsStabilityDivisor further down.
                    if (!float.IsNaN(tempMetric.Stability.Value))
                    {
                        metricsStabilityum = metricsStabilityum + tempMetric.Stability;
                        metricsStabilityDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.StabilityLeft.Value))
                    {
                        metricsStabilityLeftSum = metricsStabilityLeftSum + tempMetric.StabilityLeft;
                        metricsStabilityLeftDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.StabilityRight.Value))
                    {
                        metricsStabilityRightSum = metricsStabilityRightSum + tempMetric.StabilityRight;
                        metricsStabilityRightDivisor++;
                    }

                    if (!float.IsNaN(tempMetric.LegStiffness.Value))
                    {
                        metricsLegStiffnessSum = metricsLegStiffnessSum + tempMetric.LegStiffness;
                        metricsLegStiffnessDivisor++;
                    }
                }

                // States 1 and 2 both supply step count and cadence. State 0 metrics only widen
                // the time range and elapsed times, and they are still stored.
                if (tempMetric.State == 1 || tempMetric.State == 2)
                {
                    // Step count keeps the largest value seen; for example, 120, 480 and 470 give
                    // 480.
                    metricsStepCount = Math.Max(tempMetric.StepCount.Value, metricsStepCount.Value);
                    if (!float.IsNaN(tempMetric.Cadence.Value))
                    {
                        metricsCadenceSum = metricsCadenceSum + tempMetric.Cadence;
                        metricsCadenceDivisor++;
                    }
                }

                // Each metric pushes the end time to at least its own RegisteredTime plus 6400.
                // Example: a last metric at 2,000,000 makes the run end no earlier than 2,006,400.
                recordEndTime = Math.Max(tempMetric.RegisteredTime.Value + 6400, recordEndTime.Value);

                // Missing elapsed times on a metric count as 0 and so never lower the running
                // maximum.
                recordTotalTime = Math.Max(tempMetric.TotalTime ?? 0, recordTotalTime);
                recordActivityTime = Math.Max(tempMetric.ActivityTime ?? 0, recordActivityTime);
                recordRunningTime = Math.Max(tempMetric.RunningTime ?? 0, recordRunningTime);
                recordRecordingTime = Math.Max(tempMetric.RecordingTime ?? 0, recordRecordingTime);

                // Each metric that passed the State check is stored as a RunningMetric linked to
                // the record, after its values have been added to the sums.
                var runningMetric = new RunningMetric();
                runningMetric.Index = primaryKeyFactory.NextKey(runningMetric, realm);
                runningMetric.Save(tempMetric, record);
                realm.Add(runningMetric, false);
            }

            // Both peaks stay NaN when fewer than three altitudes were collected, and Altitude
            // then ends as null.
            double minPeak = double.NaN;
            double maxPeak = double.NaN;

            if (recordAltitudeList.Count >= 3)
            {
                var movingAverageList = new List<double>();
                // A window of 3 smooths the altitude series. An average is taken only once the
                // window reports that it is filled, so the earliest raw values yield no output of
                // their own.
                var movingAverage = new MovingAverage(3);

                for (var i = 0; i < recordAltitudeList.Count; i++)
                {
                    movingAverage.Push(recordAltitudeList[i]);
                    if (movingAverage.IsFilled) movingAverageList.Add(movingAverage.Average());
                }

                Valvadex.Support.Math.PeakDetection.PeakDetectElevation(movingAverageList, 3, out minPeak, out maxPeak);
            }

            // A distance still NaN here means no location was processed, and it is stored as null.
            var recordDistanceFloat = recordDistance.HasValue && !float.IsNaN(recordDistance.Value)
                ? (float?) recordDistance
                : null;

            // Duration is end minus start, divided by 1000; it is null only if either time is
            // null. Example: start 1,000,000 and end 2,006,400 give 1006.4.
            var recordDurationFloat = recordEndTime - recordStartTime == null
                ? null
                : (recordEndTime - recordStartTime) / 1000f;

            var recordTotalTimeLong = recordTotalTime;
            var recordActivityTimeLong = recordActivityTime;
            var recordRunningTimeLong = recordRunningTime;
            var recordRecordingTimeLong = recordRecordingTime;

            // Speed divides distance by recording time over 1000, and pace is 1000 over that
            // speed, both through the Divide helpers. Example: distance 5000 and recording time
            // 1,500,000 give 1500, speed 3.333 and pace 300.
            var recordSpeedFloat = recordDistanceFloat.Divide(recordRecordingTimeLong / 1000f);
            var recordPaceFloat = FloatExtension.Divide(1000f, recordSpeedFloat);

            var recordCaloriesFloat = recordCalories.HasValue && !float.IsNaN(recordCalories.Value)
                ? (float?) recordCalories
                : null;

            var metricsStepCountInt = metricsStepCount;

            // record.Altitude takes minPeak from the peak detection, or null when it stayed NaN.
            var recordAltitudefloat = double.IsNaN(minPeak) ? null : (float?) minPeak;

            // Each average divides its sum by the count of usable samples; the count is cast to
            // float? to match Divide. Example: cadences 170, 172 and 174 give 516 / 3 = 172.
            var metricsCadenceFloat = metricsCadenceSum.Divide((float?) metricsCadenceDivisor);

            var metricsStepLengthFloat = metricsStepLengthSum.Divide((float?) metricsStepLengthDivisor);
            var metricsForwardStanceFloat = metricsForwardStanceSum.Divide((float?) metricsForwardStanceDivisor);
            var metricsForwardFlightFloat = metricsForwardFlightSum.Divide((float?) metricsForwardFlightDivisor);

            var metricsStepWidthFloat = metricsStepWidthSum.Divide((float?) metricsStepWidthDivisor);
            var metricsStepAngleFloat = metricsStepAngleSum.Divide((float?) metricsStepAngleDivisor);
            var metricsHeadAngleFloat = metricsHeadAngleSum.Divide((float?) metricsHeadAngleDivisor);

            var metricsVerticalOscillationFloat =
                metricsVerticalOscillationSum.Divide((float?) metricsVerticalOscillationDivisor);
            var metricsVerticalOscillationLeftFloat =
                metricsVerticalOscillationLeftSum.Divide((float?) metricsVerticalOscillationLeftDivisor);
            var metricsVerticalOscillationRightFloat =
                metricsVerticalOscillationRightSum.Divide((float?) metricsVerticalOscillationRightDivisor);

            var metricsVerticalOscillationStanceFloat =
                metricsVerticalOscillationStanceSum.Divide((float?) metricsVerticalOscillationStanceDivisor);
            var metricsVerticalOscillationFlightFloat =
                metricsVerticalOscillationFlightSum.Divide((float?) metricsVerticalOscillationFlightDivisor);

            var metricsContactTimeFloat = metricsContactTimeSum.Divide((float?) metricsContactTimeDivisor);
            var metricsContactTimeLeftFloat = metricsContactTimeLeftSum.Divide((float?) metricsContactTimeLeftDivisor);
            var metricsContactTimeRightFloat =
                metricsContactTimeRightSum.Divide((float?) metricsContactTimeRightDivisor);

            var metricsFlightTimeFloat = metricsFlightTimeSum.Divide((float?) metricsFlightTimeDivisor);
            var metricsFlightTimeLeftFloat = metricsFlightTimeLeftSum.Divide((float?) metricsFlightTimeLeftDivisor);
            var metricsFlightTimeRightFloat = metricsFlightTimeRightSum.Divide((float?) metricsFlightTimeRightDivisor);

            var metricsContactFlightRatioFloat =
                metricsContactFlightRatioSum.Divide((float?) metricsContactFlightRatioDivisor);
            var metricsContactFlightRatioLeftFloat =
                metricsContactFlightRatioLeftSum.Divide((float?) metricsContactFlightRatioLeftDivisor);
            var metricsContactFlightRatioRightFloat =
                metricsContactFlightRatioRightSum.Divide((float?) metricsContactFlightRatioRightDivisor);

            var metricsMaxLoadFloat = metricsMaxLoadSum.Divide((float?) metricsMaxLoadDivisor);
            var metricsMaxLoadLeftFloat = metricsMaxLoadLeftSum.Divide((float?) metricsMaxLoadLeftDivisor);
            var metricsMaxLoadRightFloat = metricsMaxLoadRightSum.Divide((float?) metricsMaxLoadRightDivisor);

            var metricsImpactFloat = metricsImpactSum.Divide((float?) metricsImpactDivisor);
            var metricsBalanceFloat = metricsBalanceSum.Divide((float?) metricsBalanceDivisor);
            var metricsStabilityFloat = metricsStabilityum.Divide((float?) metricsStabilityDivisor);
            var metricsStabilityLeftFloat = metricsStabilityLeftSum.Divide((float?) metricsStabilityLeftDivisor);
            var metricsStabilityRightFloat = metricsStabilityRightSum.Divide((float?) metricsStabilityRightDivisor);

            var metricsLegStiffnessFloat = metricsLegStiffnessSum.Divide((float?) metricsLegStiffnessDivisor);

            // Split times still NaN here were never reached and are stored as null.
            var metricsRecord_5kmFloat = float.IsNaN((float) metricsRecord_5km) ? null : metricsRecord_5km;
            var metricsRecord_10kmFloat = float.IsNaN((float) metricsRecord_10km) ? null : metricsRecord_10km;
            var metricsRecord_halfFloat = float.IsNaN((float) metricsRecord_half) ? null : metricsRecord_half;
            var metricsRecord_fullFloat = float.IsNaN((float) metricsRecord_full) ? null : metricsRecord_full;

            // From here the computed values are only copied onto the record; none of them change
            // again.
            record.Distance = recordDistanceFloat;
            record.Duration = recordDurationFloat;

            record.TotalTime = recordTotalTimeLong;
            record.ActivityTime = recordActivityTimeLong;
            record.RunningTime = recordRunningTimeLong;
            record.RecordingTime = recordRecordingTimeLong;

            record.Speed = recordSpeedFloat;
            record.Pace = recordPaceFloat;

            record.Calories = recordCaloriesFloat;
            record.StepCount = metricsStepCountInt;
            record.Altitude = recordAltitudefloat;

            record.Cadence = metricsCadenceFloat;

            record.StepLength = metricsStepLengthFloat;
            record.ForwardStance = metricsForwardStanceFloat;
            record.ForwardFlight = metricsForwardFlightFloat;

            record.StepWidth = metricsStepWidthFloat;
            record.StepAngle = metricsStepAngleFloat;

            record.HeadAngle = metricsHeadAngleFloat;

            record.VerticalOscillation = metricsVerticalOscillationFloat;
            record.VerticalOscillationLeft = metricsVerticalOscillationLeftFloat;
            record.VerticalOscillationRight = metricsVerticalOscillationRightFloat;
            record.VerticalOscillationStance = metricsVerticalOscillationStanceFloat;
            record.VerticalOscillationFlight = metricsVerticalOscillationFlightFloat;

            record.ContactTime = metricsContactTimeFloat;
            record.ContactTimeLeft = metricsContactTimeLeftFloat;
            record.ContactTimeRight = metricsContactTimeRightFloat;
            record.FlightTime = metricsFlightTimeFloat;
            record.FlightTimeLeft = metricsFlightTimeLeftFloat;
            record.FlightTimeRight = metricsFlightTimeRightFloat;
            record.ContactFlightRatio = metricsContactFlightRatioFloat;
            record.ContactFlightRatioLeft = metricsContactFlightRatioLeftFloat;
            record.ContactFlightRatioRight = metricsContactFlightRatioRightFloat;

            record.MaxLoad = metricsMaxLoadFloat;
            record.MaxLoadLeft = metricsMaxLoadLeftFloat;
            record.MaxLoadRight = metricsMaxLoadRightFloat;

            record.Impact = metricsImpactFloat;
            record.Balance = metricsBalanceFloat;
            record.Stability = metricsStabilityFloat;
            record.StabilityLeft = metricsStabilityLeftFloat;
            record.StabilityRight = metricsStabilityRightFloat;

            record.LegStiffness = metricsLegStiffnessFloat;

            record.Record_5km = metricsRecord_5kmFloat;
            record.Record_10km = metricsRecord_10kmFloat;
            record.Record_half = metricsRecord_halfFloat;
            record.Record_full = metricsRecord_fullFloat;

            // Finished is set true only after every field is filled. The record is added last,
            // after all its locations and metrics already point to it.
            record.Finished = true;
            realm.Add(record, false);
        }

        /// <summary>
        /// Keeps at most max metrics by taking every divisor-th entry of the list sorted by
        /// RegisteredTime, starting with the first. Example: 650 metrics and max 300 give divisor
        /// ceil(650 / 300) = 3, so indices 0, 3, ..., 648 are kept, 217 entries. With 300 or fewer
        /// metrics the divisor is 1 and every metric is kept.
        /// </summary>
        private static List<TempRunningMetric> GetFilteredMetrics(TempRunningRecord tempRecord, int max)
        {
            var totalCount = tempRecord.Metrics.Count();
            var divisor = (int) Math.Ceiling((double) totalCount / max);
            // The divisor is 0 only for an empty list; the guard keeps the step positive, and the
            // loop then adds nothing.
            if (divisor == 0)
                divisor = 1;

            // Sorting first spreads the kept entries evenly over time and returns them in time
            // order.
            var orderedTempList = tempRecord.Metrics.OrderBy(metric => metric.RegisteredTime).ToList();
            var filteredTempList = new List<TempRunningMetric>();

            for (var i = 0; i < totalCount; i += divisor) filteredTempList.Add(orderedTempList[i]);

            return filteredTempList;
        }

        /// <summary>
        /// Applies the same thinning as GetFilteredMetrics to the locations. The last location is
        /// kept only when its index is a multiple of the divisor.
        /// </summary>
        private static List<TempRunningLocation> GetFilteredLocations(TempRunningRecord tempRecord, int max)
        {
            var totalCount = tempRecord.Locations.Count();
            var divisor = (int) Math.Ceiling((double) totalCount / max);
            if (divisor == 0)
                divisor = 1;

            // This time order lets the location loop treat the first sample past a distance
            // threshold as that split's crossing.
            var orderedTempList = tempRecord.Locations.OrderBy(location => location.RegisteredTime).ToList();
            var filteredTempList = new List<TempRunningLocation>();

            for (var i = 0; i < totalCount; i += divisor) filteredTempList.Add(orderedTempList[i]);

            return filteredTempList;
        }

        #endregion
    }
}
