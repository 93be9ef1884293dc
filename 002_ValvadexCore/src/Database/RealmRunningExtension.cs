/*
 * Turns a run into stored Realm objects, either by summarising a temporary record or by saving an
 * insert that is already assembled. The first AddRunningRecord creates an empty RunningRecord with
 * a fresh key and runs ValidateRunningRecord inside one write transaction. That method thins the
 * temporary metrics and locations to at most 300 each through the two filter helpers, copies each
 * kept entry into a new Realm object, and folds their values into totals, averages and milestone
 * times written onto the record. The second AddRunningRecord stores a record with its metrics and
 * locations as supplied, assigns keys and links, and reads the record back by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.Support;
using Valvadex.Core.Support.Math;
using Realms;

namespace Valvadex.Core.Database
{
    /// <summary>
    /// Extension methods on Realm; every primary key used here comes from PrimaryKeyFactory.NextKey
    /// and is assigned before the object is added to the realm.
    /// </summary>
    public static class RealmRunningExtension
    {
        /// <summary>
        /// Summarises tempRunningRecord into a new stored record with the given title; the
        /// isOutdoor byte is stored as given in the record's Indoor field. Any exception while
        /// building the objects rolls the whole write back and propagates, so no record, metric or
        /// location from this call is left half saved.
        /// </summary>
        public static void AddRunningRecord(this Realm realm, TempRunningRecord tempRunningRecord, string title, byte isOutdoor)
        {
            PrimaryKeyFactory keyFactory = PrimaryKeyFactory.GetInstance();

            RunningRecord newRecord = new RunningRecord();
            // The key is taken before the write transaction opens; the record itself is added only
            // at the end of ValidateRunningRecord, after all of its locations and metrics.
            newRecord.LocalIndex = keyFactory.NextKey(newRecord, realm);
            newRecord.Title = title;
            newRecord.Indoor = isOutdoor;

            using (var transaction = realm.BeginWrite())
            {
                try
                {
                    // Adds every kept location, every kept metric and finally the record itself
                    // through this one transaction.
                    realm.ValidateRunningRecord(newRecord, tempRunningRecord);
                    transaction.Commit();
                }
                catch
                {
                    // Rollback and then rethrow: the caller sees the original exception and the
                    // realm keeps none of the objects added so far.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores an already assembled record with its metrics and locations in one asynchronous
        /// write and returns the stored record. The record is marked Finished and Uploaded, and
        /// every child gets its own key and a link back to the record. Unlike the other overload,
        /// nothing is filtered or recomputed, so record values are kept as supplied.
        /// </summary>
        public static async Task<RunningRecord> AddRunningRecord(this Realm realm, V1RunningInsert runningInsert)
        {
            RunningRecord record = null;
            // The key is copied out of the write callback so the record can be looked up
            // afterwards through the caller's realm instead of the instance passed into the
            // callback.
            long? localIndex = null;
            PrimaryKeyFactory keyFactory = PrimaryKeyFactory.GetInstance();

            await Task.WhenAll(realm.WriteAsync(_realm =>
            {
                record = runningInsert.Record;
                // Keys are assigned inside the write, before each Add, for the record and for each
                // metric and location.
                record.LocalIndex = keyFactory.NextKey(record, _realm);
                localIndex = record.LocalIndex;
                record.Finished = true;
                record.Uploaded = true;

                _realm.Add(record);
                foreach (RunningMetric metric in runningInsert.Metrics)
                {
                    metric.Index = keyFactory.NextKey(metric, _realm);
                    metric.RunningRecord = record;
                    _realm.Add(metric);
                }
                foreach (RunningLocation location in runningInsert.Locatoins)
                {
                    location.Index = keyFactory.NextKey(location, _realm);
                    location.RunningRecord = record;
                    _realm.Add(location);
                }
            }));

            // Returns the object read back through realm by the captured key, not the instance
            // that was added inside the callback.
            return realm.Find<RunningRecord>(localIndex);
        }

        /// <summary>
        /// Builds the record's summary from tempRecord and adds all children and the record to
        /// realm, so it must run inside an open write transaction such as the one the first
        /// AddRunningRecord opens. Locations feed distance, calories, time maxima, elevations and
        /// milestone times; metrics feed step count and per-field averages. Every value is then
        /// written onto record, which is marked Finished and added last.
        /// </summary>
        private static void ValidateRunningRecord(
            this Realm realm,
            RunningRecord record,
            TempRunningRecord tempRecord)
        {
            // Both lists come back sorted by RegisteredTime and thinned to at most 300 entries;
            // only these kept entries are stored and summarised.
            List<TempRunningMetric> metrics = GetFilteredMetrics(tempRecord, 300);
            List<TempRunningLocation> locations = GetFilteredLocations(tempRecord, 300);
            PrimaryKeyFactory keyFactory = PrimaryKeyFactory.GetInstance();

            // Finished starts false and is set true only after every summary field below has been
            // assigned.
            record.Finished = false;
            record.Uploaded = false;
            record.Height = tempRecord.Height;
            record.Weight = tempRecord.Weight;
            record.RegisteredTime = tempRecord.RegisteredTime;
            record.UpdatedTime = tempRecord.RegisteredTime;

            // Elapsed values are measured from the temp record's RegisteredTime; maxRegisteredTime
            // grows as later locations and metrics are seen and marks the end used for Duration.
            long runningStartTime = tempRecord.RegisteredTime;
            long maxRegisteredTime = tempRecord.RegisteredTime;

            // These four totals start from the temp record's values, 0 when null, and later only
            // rise to the largest value seen in any location.
            long? totalTime = tempRecord.TotalTime ?? 0;
            long? activityTime = tempRecord.ActivityTime ?? 0;
            long? runningTime = tempRecord.RunningTime ?? 0;
            long? recordingTime = tempRecord.RecordingTime ?? 0;

            // NaN means no location has been seen yet: the first location replaces it, later ones
            // keep the maximum, and a value still NaN at the end is stored as null.
            float? distance = float.NaN;
            float? calories = float.NaN;

            // Each sum below is paired with a count of the samples that were not NaN; the stored
            // value is sum divided by count, so skipped samples do not pull an average down.
            int? stepCount = 0;
            float? cadence = 0;
            int cadenceTimes = 0;
            float? stepLength = 0;
            int stepLengthTimes = 0;
            float? forwardStance = 0;
            int forwardStanceTimes = 0;
            float? forwardFlight = 0;
            int forwardFlightTimes = 0;
            float? overstride = 0;
            int overstrideTimes = 0;
            float? stepWidth = 0;
            int stepWidthTimes = 0;
            float? stepAngle = 0;
            int stepAngleTimes = 0;
            float? headAngle = 0;
            int headAngleTimes = 0;
            float? verticalOscillation = 0;
            int verticalOscillationTimes = 0;
            float? verticalOscillationLeft = 0;
            int verticalOscillationLeftTimes = 0;
            float? verticalOscillationRight = 0;
            int verticalOscillationRightTimes = 0;
            float? verticalOscillationStance = 0;
            int verticalOscillationStanceTimes = 0;
            float? verticalOscillationFlight = 0;
            int verticalOscillationFlightTimes = 0;
            float? contactTime = 0;
            int contactTimeTimes = 0;
            float? contactTimeLeft = 0;
            int contactTimeLeftTimes = 0;
            float? contactTimeRight = 0;
            int contactTimeRightTimes = 0;
            float? flightTime = 0;
            int flightTimeTimes = 0;
            float? flightTimeLeft = 0;
            int flightTimeLeftTimes = 0;
            float? flightTimeRight = 0;
            int flightTimeRightTimes = 0;
            float? contactFlightRatio = 0;
            int contactFlightRatioTimes = 0;
            float? contactFlightRatioLeft = 0;
            int contactFlightRatioLeftTimes = 0;
            float? contactFlightRatioRight = 0;
            int contactFlightRatioRightTimes = 0;
            float? maxLoad = 0;
            int maxLoadTimes = 0;
            float? maxLoadLeft = 0;
            int maxLoadLeftTimes = 0;
            float? maxLoadRight = 0;
            int maxLoadRightTimes = 0;
            float? impact = 0;
            int impactTimes = 0;
            float? balance = 0;
            int balanceTimes = 0;
            float? stability = 0;
            int stabilityTimes = 0;
            float? stabilityLeft = 0;
            int stabilityLeftTimes = 0;
            float? stabilityRight = 0;
            int stabilityRightTimes = 0;
            float? legStiffness = 0;
            int legStiffnessTimes = 0;

            // Milestone times, NaN until the first location whose distance exceeds 5000, 10000,
            // 21097.5 or 42195; the value is the elapsed RegisteredTime divided by 1000, and later
            // locations never overwrite it.
            float? record_5km = float.NaN;
            float? record_10km = float.NaN;
            float? record_half = float.NaN;
            float? record_full = float.NaN;

            List<double> elevations = new List<double>();

            // With one location or none, nothing from locations is used: distance, calories and
            // milestones stay NaN and end as null, and no location is stored.
            if (locations.Count > 1)
            {
                foreach (TempRunningLocation location in locations)
                {
                    maxRegisteredTime = Math.Max(location.RegisteredTime, maxRegisteredTime);
                    // The largest distance and calorie values seen become the run's totals; a null
                    // value counts as 0.
                    distance = float.IsNaN(distance.Value) ? location.Distance ?? 0 : Math.Max(location.Distance ?? 0, distance.Value);
                    calories = float.IsNaN(calories.Value) ? location.Calories ?? 0 : Math.Max(location.Calories ?? 0, calories.Value);
                    totalTime = Math.Max(location.TotalTime, totalTime ?? 0);
                    activityTime = Math.Max(location.ActivityTime, activityTime ?? 0); ;
                    runningTime = Math.Max(location.RunningTime, runningTime ?? 0); ;
                    recordingTime = Math.Max(location.RecordingTime, recordingTime ?? 0); ;

                    // Only Type 0 locations with a finite altitude feed the elevation list.
                    if (
                        location.Type == 0 &&
                        location.Altitude != null &&
                        !double.IsNaN(location.Altitude.Value) &&
                        !double.IsInfinity(location.Altitude.Value)
                       )
                    {
                        elevations.Add((double)location.Altitude);
                    }

                    // Example: with runningStartTime 1000000 and the first location beyond 5000
                    // registered at 1600000, record_5km becomes 600; the NaN check keeps that
                    // first crossing.
                    if (float.IsNaN(record_5km.Value) && (location.Distance ?? 0) > 5000)
                    {
                        record_5km = (float?)(location.RegisteredTime - runningStartTime) / 1000f;
                    }
                    if (float.IsNaN(record_10km.Value) && (location.Distance ?? 0) > 10000)
                    {
                        record_10km = (float?)(location.RegisteredTime - runningStartTime) / 1000f;
                    }
                    // The nullable comparison is false when Distance is null, the same outcome the
                    // ?? 0 form gives for the other thresholds.
                    if (float.IsNaN(record_half.Value) && (double?)location.Distance > 21097.5)
                    {
                        record_half = (float?)(location.RegisteredTime - runningStartTime) / 1000f;
                    }
                    if (float.IsNaN(record_full.Value) && (location.Distance ?? 0) > 42195)
                    {
                        record_full = (float?)(location.RegisteredTime - runningStartTime) / 1000f;
                    }

                    // Each kept location becomes a new RunningLocation with its own key, filled by
                    // Save from the temp location and the record.
                    RunningLocation newLocation = new RunningLocation();
                    newLocation.Index = keyFactory.NextKey(newLocation, realm);
                    newLocation.Save(location, record);
                    realm.Add(newLocation);
                }
            }

            // The cases chain with goto: state 2 accumulates the per-step sums, falls into state 1
            // for step count and cadence, then into state 0, which stretches the end time and
            // stores the metric. A metric with any other State is neither counted nor stored.
            foreach (TempRunningMetric metric in metrics)
            {
                switch (metric.State)
                {
                    case 2:
                        {
                            // Each field is summed only when it is not NaN and keeps its own
                            // count; OverStride and HeadAngle are also checked for null, while the
                            // other fields read .Value directly and so must be non-null in
                            // run-state metrics.
                            if (!float.IsNaN(metric.StepLength.Value))
                            {
                                stepLength = (stepLength + metric.StepLength);
                                stepLengthTimes++;
                            }
                            if (!float.IsNaN(metric.ForwardStance.Value))
                            {
                                forwardStance = forwardStance + metric.ForwardStance;
                                forwardStanceTimes++;
                            }
                            if (!float.IsNaN(metric.ForwardFlight.Value))
                            {
                                forwardFlight = (forwardFlight + metric.ForwardFlight);
                                forwardFlightTimes++;
                            }
                            if (metric.OverStride != null && !float.IsNaN(metric.OverStride.Value))
                            {
                                overstride = (overstride + metric.OverStride);
                                overstrideTimes++;
                            }
                            if (!float.IsNaN(metric.StepWidth.Value))
                            {
                                stepWidth = (stepWidth + metric.StepWidth);
                                stepWidthTimes++;
                            }
                            if (!float.IsNaN(metric.StepAngle.Value))
                            {
                                stepAngle = (stepAngle + metric.StepAngle);
                                stepAngleTimes++;
                            }
                            if (metric.HeadAngle != null && !float.IsNaN(metric.HeadAngle.Value))
                            {
                                headAngle = (headAngle + metric.HeadAngle);
                                headAngleTimes++;
                            }
                            if (!float.IsNaN(metric.VerticalOscillation.Value))
                            {
                                verticalOscillation = verticalOscillation + metric.VerticalOscillation;
                                verticalOscillationTimes++;
                            }
                            if (!float.IsNaN(metric.VerticalOscillationLeft.Value))
                            {
                                verticalOscillationLeft = verticalOscillationLeft + metric.VerticalOscillationLeft;
                                verticalOscillationLeftTimes++;
                            }
                            if (!float.IsNaN(metric.VerticalOscillationRight.Value))
                            {
                                verticalOscillationRight = verticalOscillationRight + metric.VerticalOscillationRight;
                                verticalOscillationRightTimes++;
                            }
                            if (!float.IsNaN(metric.VerticalOscillationStance.Value))
                            {
                                verticalOscillationStance = verticalOscillationStance + metric.VerticalOscillationStance;
                                verticalOscillationStanceTimes++;
                            }
                            if (!float.IsNaN(metric.VerticalOscillationFlight.Value))
                            {
                                verticalOscillationFlight = verticalOscillationFlight + metric.VerticalOscillationFlight;
                                verticalOscillationFlightTimes++;
                            }
                            if (!float.IsNaN(metric.ContactTime.Value))
                            {
                                contactTime = contactTime + metric.ContactTime;
                                contactTimeTimes++;
                            }
                            if (!float.IsNaN(metric.ContactTimeLeft.Value))
                            {
                                contactTimeLeft = contactTimeLeft + metric.ContactTimeLeft;
                                contactTimeLeftTimes++;
                            }
                            if (!float.IsNaN(metric.ContactTimeRight.Value))
                            {
                                contactTimeRight = contactTimeRight + metric.ContactTimeRight;
                                contactTimeRightTimes++;
                            }
                            if (!float.IsNaN(metric.FlightTime.Value))
                            {
                                flightTime = flightTime + metric.FlightTime;
                                flightTimeTimes++;
                            }
                            if (!float.IsNaN(metric.FlightTimeLeft.Value))
                            {
                                flightTimeLeft = flightTimeLeft + metric.FlightTimeLeft;
                                flightTimeLeftTimes++;
                            }
                            if (!float.IsNaN(metric.FlightTimeRight.Value))
                            {
                                flightTimeRight = flightTimeRight + metric.FlightTimeRight;
                                flightTimeRightTimes++;
                            }
                            if (!float.IsNaN(metric.ContactFlightRatio.Value))
                            {
                                contactFlightRatio = contactFlightRatio + metric.ContactFlightRatio;
                                contactFlightRatioTimes++;
                            }
                            if (!float.IsNaN(metric.ContactFlightRatioLeft.Value))
                            {
                                contactFlightRatioLeft = contactFlightRatioLeft + metric.ContactFlightRatioLeft;
                                contactFlightRatioLeftTimes++;
                            }
                            if (!float.IsNaN(metric.ContactFlightRatioRight.Value))
                            {
                                contactFlightRatioRight = contactFlightRatioRight + metric.ContactFlightRatioRight;
                                contactFlightRatioRightTimes++;
                            }
                            if (!float.IsNaN(metric.MaxLoad.Value))
                            {
                                maxLoad = maxLoad + metric.MaxLoad;
                                maxLoadTimes++;
                            }
                            if (!float.IsNaN(metric.MaxLoadLeft.Value))
                            {
                                maxLoadLeft = maxLoadLeft + metric.MaxLoadLeft;
                                maxLoadLeftTimes++;
                            }
                            if (!float.IsNaN(metric.MaxLoadRight.Value))
                            {
                                maxLoadRight = maxLoadRight + metric.MaxLoadRight;
                                maxLoadRightTimes++;
                            }
                            if (!float.IsNaN(metric.Impact.Value))
                            {
                                impact = impact + metric.Impact;
                                impactTimes++;
                            }
                            if (!float.IsNaN(metric.Balance.Value))
                            {
                                balance = balance + metric.Balance;
                                balanceTimes++;
                            }
                            if (!float.IsNaN(metric.Stability.Value))
                            {
                                stability = stability + metric.Stability;
                                stabilityTimes++;
                            }
                            if (!float.IsNaN(metric.StabilityLeft.Value))
                            {
                                stabilityLeft = stabilityLeft + metric.StabilityLeft;
                                stabilityLeftTimes++;
                            }
                            if (!float.IsNaN(metric.StabilityRight.Value))
                            {
                                stabilityRight = stabilityRight + metric.StabilityRight;
                                stabilityRightTimes++;
                            }
                            if (!float.IsNaN(metric.LegStiffness.Value))
                            {
                                legStiffness = legStiffness + metric.LegStiffness;
                                legStiffnessTimes++;
                            }
                        }
                        goto case 1;
                    case 1:
                        {
                            // The largest StepCount seen is kept rather than a sum; StepCount and
                            // Cadence must be non-null for walk and run states.
                            stepCount = Math.Max(metric.StepCount.Value, stepCount.Value);
                            if (!float.IsNaN(metric.Cadence.Value))
                            {
                                cadence = (cadence + metric.Cadence);
                                cadenceTimes++;
                            }
                        }
                        goto case 0;
                    case 0:
                        {
                            // Every stored metric pushes the end time to at least its
                            // RegisteredTime plus 6400, so Duration can extend past the last
                            // location.
                            maxRegisteredTime = Math.Max(metric.RegisteredTime.Value + 6400L, maxRegisteredTime);
                            RunningMetric newMetric = new RunningMetric();
                            newMetric.Index = keyFactory.NextKey(newMetric, realm);
                            newMetric.Save(metric, record);
                            realm.Add(newMetric);
                        }
                        break;
                }
            }

            // Both stay NaN, and Altitude ends as null, unless at least three elevations were
            // collected.
            double peak = double.NaN;
            double valley = double.NaN;

            if (elevations.Count >= 3)
            {
                List<double> smoothedElevations = new List<double>();
                // A three-sample moving average smooths the elevations; a value is taken only once
                // the window reports IsFilled.
                MovingAverage ma = new MovingAverage(3);
                for (int i = 0; i < elevations.Count; i++)
                {
                    ma.Push(elevations[i]);
                    if (ma.IsFilled)
                    {
                        smoothedElevations.Add(ma.Average());
                    }
                }
                // The peak returned by PeakDetectElevation, called with argument 3, becomes the
                // record's Altitude.
                PeakDetection.PeakDetectElevation(smoothedElevations, 3d, out peak, out valley);
            }

            // This variable holds the total distance, or null when no location set it; it is
            // stored as Distance and divided by total time to give Speed.
            float? speed = !float.IsNaN(distance.Value) ? distance : null;
            // Duration is (maxRegisteredTime − start) / 1000; for example 1000000 to 2806400 gives
            // 1806.4.
            float? time = (maxRegisteredTime - runningStartTime) / 1000f;

            long? TotalTime = totalTime;
            long? ActivityTime = activityTime;
            long? RunningTime = runningTime;
            long? RecordingTime = recordingTime;
            // Speed is distance over TotalTime / 1000 and Pace is 1000 over Speed: 5000 with a
            // TotalTime of 1500000 gives about 3.33, and Pace 300.
            float? Speed = FloatExtension.Divide(speed, TotalTime / 1000f);
            float? Pace = FloatExtension.Divide(1000f, Speed);
            float? Calories = !float.IsNaN(calories.Value) ? calories : null;
            int? StepCount = stepCount;
            float? Altitude = !double.IsNaN(peak) ? (float?)peak : null;
            // Each average divides its sum by its sample count through FloatExtension.Divide; with
            // no samples both are 0, and the stored value is whatever Divide returns for that
            // case.
            float? Cadence = FloatExtension.Divide(cadence, (float)cadenceTimes);
            float? StepLength = FloatExtension.Divide(stepLength, (float)stepLengthTimes);
            float? ForwardStance = FloatExtension.Divide(forwardStance, (float)forwardStanceTimes);
            float? ForwardFlight = FloatExtension.Divide(forwardFlight, (float)forwardFlightTimes);
            float? Overstride = FloatExtension.Divide(overstride, (float)overstrideTimes);
            float? StepWidth = FloatExtension.Divide(stepWidth, (float)stepWidthTimes);
            float? StepAngle = FloatExtension.Divide(stepAngle, (float)stepAngleTimes);
            float? HeadAngle = FloatExtension.Divide(headAngle, (float)headAngleTimes);
            float? VerticalOscillation = FloatExtension.Divide(verticalOscillation, (float)verticalOscillationTimes);
            float? VerticalOscillationLeft = FloatExtension.Divide(verticalOscillationLeft, (float)verticalOscillationLeftTimes);
            float? VerticalOscillationRight = FloatExtension.Divide(verticalOscillationRight, (float)verticalOscillationRightTimes);
            float? VerticalOscillationStance = FloatExtension.Divide(verticalOscillationStance, (float)verticalOscillationStanceTimes);
            float? VerticalOscillationFlight = FloatExtension.Divide(verticalOscillationFlight, (float)verticalOscillationFlightTimes);
            float? ContactTime = FloatExtension.Divide(contactTime, (float)contactTimeTimes);
            float? ContactTimeLeft = FloatExtension.Divide(contactTimeLeft, (float)contactTimeLeftTimes);
            float? ContactTimeRight = FloatExtension.Divide(contactTimeRight, (float)contactTimeRightTimes);
            float? FlightTime = FloatExtension.Divide(flightTime, (float)flightTimeTimes);
            float? FlightTimeLeft = FloatExtension.Divide(flightTimeLeft, (float)flightTimeLeftTimes);
            float? FlightTimeRight = FloatExtension.Divide(flightTimeRight, (float)flightTimeRightTimes);
            float? ContactFlightRatio = FloatExtension.Divide(contactFlightRatio, (float)contactFlightRatioTimes);
            float? ContactFlightRatioLeft = FloatExtension.Divide(contactFlightRatioLeft, (float)contactFlightRatioLeftTimes);
            float? ContactFlightRatioRight = FloatExtension.Divide(contactFlightRatioRight, (float)contactFlightRatioRightTimes);
            float? MaxLoad = FloatExtension.Divide(maxLoad, (float)maxLoadTimes);
            float? MaxLoadLeft = FloatExtension.Divide(maxLoadLeft, (float)maxLoadLeftTimes);
            float? MaxLoadRight = FloatExtension.Divide(maxLoadRight, (float)maxLoadRightTimes);
            float? Impact = FloatExtension.Divide(impact, (float)impactTimes);
            float? Balance = FloatExtension.Divide(balance, (float)balanceTimes);
            float? Stability = FloatExtension.Divide(stability, (float)stabilityTimes);
            float? StabilityLeft = FloatExtension.Divide(stabilityLeft, (float)stabilityLeftTimes);
            float? StabilityRight = FloatExtension.Divide(stabilityRight, (float)stabilityRightTimes);
            float? LegStiffness = FloatExtension.Divide(legStiffness, (float)legStiffnessTimes);
            // Milestones never reached stay NaN and are stored as null.
            float? Record_5km = !float.IsNaN(record_5km.Value) ? record_5km : null;
            float? Record_10km = !float.IsNaN(record_10km.Value) ? record_10km : null;
            float? Record_half = !float.IsNaN(record_half.Value) ? record_half : null;
            float? Record_full = !float.IsNaN(record_full.Value) ? record_full : null;

            record.Distance = speed;
            record.Duration = time;
            record.TotalTime = TotalTime;
            record.ActivityTime = ActivityTime;
            record.RunningTime = RunningTime;
            record.RecordingTime = RecordingTime;
            record.Speed = Speed;
            record.Pace = Pace;
            record.Calories = Calories;
            record.StepCount = StepCount;
            record.Altitude = Altitude;
            record.Cadence = Cadence;
            record.StepLength = StepLength;
            record.ForwardStance = ForwardStance;
            record.ForwardFlight = ForwardFlight;
            record.Overstride = Overstride;
            record.StepWidth = StepWidth;
            record.StepAngle = StepAngle;
            record.HeadAngle = HeadAngle;
            record.VerticalOscillation = VerticalOscillation;
            record.VerticalOscillationLeft = VerticalOscillationLeft;
            record.VerticalOscillationRight = VerticalOscillationRight;
            record.VerticalOscillationStance = VerticalOscillationStance;
            record.VerticalOscillationFlight = VerticalOscillationFlight;
            record.ContactTime = ContactTime;
            record.ContactTimeLeft = ContactTimeLeft;
            record.ContactTimeRight = ContactTimeRight;
            record.FlightTime = FlightTime;
            record.FlightTimeLeft = FlightTimeLeft;
            record.FlightTimeRight = FlightTimeRight;
            record.ContactFlightRatio = ContactFlightRatio;
            record.ContactFlightRatioLeft = ContactFlightRatioLeft;
            record.ContactFlightRatioRight = ContactFlightRatioRight;
            record.MaxLoad = MaxLoad;
            record.MaxLoadLeft = MaxLoadLeft;
            record.MaxLoadRight = MaxLoadRight;
            record.Impact = Impact;
            record.Balance = Balance;
            record.Stability = Stability;
            record.StabilityLeft = StabilityLeft;
            record.StabilityRight = StabilityRight;
            record.LegStiffness = LegStiffness;
            record.Record_5km = Record_5km;
            record.Record_10km = Record_10km;
            record.Record_half = Record_half;
            record.Record_full = Record_full;
            record.Finished = true;
            // The record is added last, after all of its locations and metrics in the same
            // transaction.
            realm.Add(record);
        }

        /// <summary>
        /// Sorts the metrics by RegisteredTime and keeps every factor-th one, with factor =
        /// ceil(count / max), so at most max remain. Example: 750 metrics with max 300 give factor
        /// 3 and keep indices 0, 3, …, 747, which is 250 entries; 200 metrics give factor 1 and
        /// keep all. An empty list gives factor 0, raised to 1, and an empty result.
        /// </summary>
        private static List<TempRunningMetric> GetFilteredMetrics(TempRunningRecord tempRecord, int max)
        {
            int count = tempRecord.Metrics.Count();
            int factor = (int)Math.Ceiling((double)(count / (double)max));
            if (factor == 0) { factor = 1; }

            List<TempRunningMetric> metrics = tempRecord.Metrics.OrderBy(metric => metric.RegisteredTime).ToList();
            List<TempRunningMetric> filtered = new List<TempRunningMetric>();
            for (int i = 0; i < count; i += factor)
            {
                filtered.Add(metrics[i]);
            }
            return filtered;
        }
        /// <summary>
        /// Same thinning as GetFilteredMetrics, applied to the temp record's locations.
        /// </summary>
        private static List<TempRunningLocation> GetFilteredLocations(TempRunningRecord tempRecord, int max)
        {
            int count = tempRecord.Locations.Count();
            int factor = (int)Math.Ceiling((double)(count / (double)max));
            if (factor == 0) { factor = 1; }

            List<TempRunningLocation> locations = tempRecord.Locations.OrderBy(location => location.RegisteredTime).ToList();
            List<TempRunningLocation> filtered = new List<TempRunningLocation>();
            for (int i = 0; i < count; i += factor)
            {
                filtered.Add(locations[i]);
            }
            return filtered;
        }
    }
}
