/*
 * Supplies, for each MetricChartTypeEnum value, what a metric chart needs: the name, unit labels,
 * definition and tip texts, an optimal band, default and maximum axis limits, a Y axis, a major
 * tick step and a converter from raw values to display values. Most methods read the unit-system
 * preference at call time and change units or scale factors from it. GetValueConverter puts raw
 * values into the display unit, and the bound methods give their limits in that same unit by
 * applying matching multipliers, so the two must change together. Values fetched before and after
 * a change of the preference differ, so callers must query again rather than keep old results.
 */
using System;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    /// <summary>
    /// Every method is a pure switch over the enum and keeps no state, so results depend only on
    /// the argument, the unit preference and the TextResource strings.
    /// </summary>
    public static class MetricChartTypeExtension
    {
        /// <summary>
        /// Returns the localized display name. Any value outside the thirteen listed cases, such as
        /// an integer cast to the enum, raises ArgumentOutOfRangeException.
        /// </summary>
        public static string GetMetricName(this MetricChartTypeEnum metricChartType)
        {
            switch (metricChartType)
            {
                case MetricChartTypeEnum.Cadence:
                    return TextResource.Common_Cadence;
                case MetricChartTypeEnum.Shock:
                    return TextResource.Common_Shock;
                case MetricChartTypeEnum.VerticalOscillation:
                    return TextResource.MetricChartPage_LabelMetricNameVO;
                case MetricChartTypeEnum.MaxForce:
                    return TextResource.MetricChartPage_LabelMetricNameMaxForce;
                case MetricChartTypeEnum.StepWidth:
                    return TextResource.MetricChartPage_LabelMetricNameStepWidth;
                case MetricChartTypeEnum.StepLength:
                    return TextResource.MetricChartPage_LabelMetricNameStepLength;
                case MetricChartTypeEnum.Altitude:
                    return TextResource.MetricChartPage_LabelMetricNameAltitude;
                case MetricChartTypeEnum.FlightTime:
                    return TextResource.MetricChartPage_LabelMetricNameFlightTime;
                case MetricChartTypeEnum.StanceTime:
                    return TextResource.MetricChartPage_LabelMetricNameStanceTime;
                case MetricChartTypeEnum.Symmetry:
                    return TextResource.Common_Symmetry;
                case MetricChartTypeEnum.Consistency:
                    return TextResource.MetricChartPage_LabelMetricNameConsistency;
                case MetricChartTypeEnum.HeadAngle:
                    return TextResource.Common_HeadAngle;
                case MetricChartTypeEnum.Pace:
                    return TextResource.MetricChartPage_LabelMetricNamePace;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Splits the metrics into two plot styles. Per-step measurements (cadence, step size,
        /// timings, shock, force, symmetry) get Scatter, while Pace, Altitude, HeadAngle and
        /// Consistency get Line. Unlisted values throw.
        /// </summary>
        public static ChartTypeEnum GetChartType(this MetricChartTypeEnum metricChartType)
        {
            switch (metricChartType)
            {
                case MetricChartTypeEnum.Cadence:
                case MetricChartTypeEnum.StepWidth:
                case MetricChartTypeEnum.StepLength:
                case MetricChartTypeEnum.VerticalOscillation:
                case MetricChartTypeEnum.FlightTime:
                case MetricChartTypeEnum.StanceTime:
                case MetricChartTypeEnum.Shock:
                case MetricChartTypeEnum.MaxForce:
                case MetricChartTypeEnum.Symmetry:
                    return ChartTypeEnum.Scatter;
                case MetricChartTypeEnum.Pace:
                case MetricChartTypeEnum.Altitude:
                case MetricChartTypeEnum.HeadAngle:
                case MetricChartTypeEnum.Consistency:
                    return ChartTypeEnum.Line;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Returns the column or header unit text. Unlike the bound and converter methods, it reads
        /// the "IsMetric" key straight from Xamarin.Essentials Preferences and not through
        /// PreferencesHelper.
        /// </summary>
        public static string GetUnitHeader(this MetricChartTypeEnum metricChartType)
        {
            // When no value is stored, Preferences.Get falls back to true, so a fresh install
            // takes the metric branch.
            if (Preferences.Get("IsMetric", true))
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.Pace:
                        return TextResource.MetricChartPage_LabelUnitHeaderPace;
                    case MetricChartTypeEnum.Cadence:
                        return TextResource.MetricChartPage_LabelUnitHeaderCadence;
                    case MetricChartTypeEnum.Altitude:
                        return TextResource.Common_M;
                    case MetricChartTypeEnum.HeadAngle:
                        return TextResource.MetricChartPage_LabelUnitHeaderHeadAngle;
                    case MetricChartTypeEnum.StepWidth:
                        return TextResource.MetricChartPage_LabelUnitHeaderStepWidth;
                    case MetricChartTypeEnum.StepLength:
                        return TextResource.Common_Cm;
                    case MetricChartTypeEnum.VerticalOscillation:
                        return TextResource.MetricChartPage_LabelUnitHeaderVO;
                    case MetricChartTypeEnum.FlightTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.StanceTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.Shock:
                        return TextResource.MetricChartPage_LabelUnitHeaderShock;
                    case MetricChartTypeEnum.MaxForce:
                        return TextResource.MetricChartPage_LabelUnitHeaderMaxForce;
                    case MetricChartTypeEnum.Symmetry:
                        return TextResource.Common_PercentSign;
                    case MetricChartTypeEnum.Consistency:
                        return TextResource.Common_PercentSign;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
                }
            }
            else
            {
                // The non-metric table differs only for Pace, Altitude, StepWidth, StepLength and
                // VerticalOscillation. Cadence, timings, Shock, MaxForce and percentages keep the
                // same header in both systems.
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.Pace:
                        return TextResource.MetricChartPage_LabelUnitHeaderPaceNonMetric;
                    case MetricChartTypeEnum.Cadence:
                        return TextResource.MetricChartPage_LabelUnitHeaderCadence;
                    case MetricChartTypeEnum.Altitude:
                        return TextResource.Common_UnitFeet;
                    case MetricChartTypeEnum.HeadAngle:
                        return TextResource.MetricChartPage_LabelUnitHeaderHeadAngle;
                    case MetricChartTypeEnum.StepWidth:
                        return TextResource.Common_Inch;
                    case MetricChartTypeEnum.StepLength:
                        return TextResource.MetricChartPage_LabelUnitHeaderStepLengthNonMetric;
                    case MetricChartTypeEnum.VerticalOscillation:
                        return TextResource.MetricChartPage_LabelUnitHeaderVONonMetric;
                    case MetricChartTypeEnum.FlightTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.StanceTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.Shock:
                        return TextResource.MetricChartPage_LabelUnitHeaderShock;
                    case MetricChartTypeEnum.MaxForce:
                        return TextResource.MetricChartPage_LabelUnitHeaderMaxForce;
                    case MetricChartTypeEnum.Symmetry:
                        return TextResource.Common_PercentSign;
                    case MetricChartTypeEnum.Consistency:
                        return TextResource.Common_PercentSign;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
                }
            }
        }

        /// <summary>
        /// Returns the short unit shown beside a single value. It can differ from GetUnitHeader for
        /// the same metric, as with Cadence and HeadAngle. Callers must allow an empty string.
        /// </summary>
        public static string GetUnit(this MetricChartTypeEnum metricChartType)
        {
            if (Preferences.Get("IsMetric", true))
            {
                switch (metricChartType)
                {
                    // Pace yields an empty string in both unit systems, because its value is shown
                    // as m:ss time text (see GetYAxis), not as a number with a unit.
                    case MetricChartTypeEnum.Pace:
                        return "";
                    case MetricChartTypeEnum.Cadence:
                        return TextResource.Common_Spm;
                    case MetricChartTypeEnum.Altitude:
                        return TextResource.Common_M;
                    case MetricChartTypeEnum.HeadAngle:
                        return TextResource.MetricChartPage_LabelUnitHeadAngle;
                    case MetricChartTypeEnum.StepWidth:
                        return TextResource.MetricChartPage_LabelUnitStepWidth;
                    case MetricChartTypeEnum.StepLength:
                        return TextResource.Common_Cm;
                    case MetricChartTypeEnum.VerticalOscillation:
                        return TextResource.Common_Cm;
                    case MetricChartTypeEnum.FlightTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.StanceTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.Shock:
                        return TextResource.MetricChartPage_LabelUnitShock;
                    case MetricChartTypeEnum.MaxForce:
                        return TextResource.MetricChartPage_LabelUnitMaxForce;
                    case MetricChartTypeEnum.Symmetry:
                        return TextResource.Common_PercentSign;
                    case MetricChartTypeEnum.Consistency:
                        return TextResource.Common_PercentSign;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
                }
            }
            else
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.Pace:
                        return "";
                    case MetricChartTypeEnum.Cadence:
                        return TextResource.Common_Spm;
                    case MetricChartTypeEnum.Altitude:
                        return TextResource.Common_UnitFeet;
                    case MetricChartTypeEnum.HeadAngle:
                        return TextResource.MetricChartPage_LabelUnitHeadAngle;
                    case MetricChartTypeEnum.StepWidth:
                        return TextResource.Common_Inch;
                    // Non-metric StepLength also gets an empty unit here, while its header still
                    // gets its own text from MetricChartPage_LabelUnitHeaderStepLengthNonMetric.
                    case MetricChartTypeEnum.StepLength:
                        return "";
                    case MetricChartTypeEnum.VerticalOscillation:
                        return TextResource.Common_Inch;
                    case MetricChartTypeEnum.FlightTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.StanceTime:
                        return TextResource.Common_Ms;
                    case MetricChartTypeEnum.Shock:
                        return TextResource.MetricChartPage_LabelUnitShock;
                    case MetricChartTypeEnum.MaxForce:
                        return TextResource.MetricChartPage_LabelUnitMaxForce;
                    case MetricChartTypeEnum.Symmetry:
                        return TextResource.Common_PercentSign;
                    case MetricChartTypeEnum.Consistency:
                        return TextResource.Common_PercentSign;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
                }
            }
        }

        /// <summary>
        /// Returns the explanatory definition text. Pace returns null, so callers must handle a
        /// null definition. Unlisted values throw.
        /// </summary>
        public static string GetDefinition(this MetricChartTypeEnum metricChartType)
        {
            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.Cadence:
                    return TextResource.MetricChartPage_LabelDefinitionCadence;
                case MetricChartTypeEnum.Altitude:
                    return TextResource.MetricChartPage_LabelDefinitionAltitude;
                case MetricChartTypeEnum.HeadAngle:
                    return TextResource.MetricChartPage_LabelDefinitionHeadAngle;
                case MetricChartTypeEnum.StepWidth:
                    return TextResource.MetricChartPage_LabelDefinitionStepWidth;
                case MetricChartTypeEnum.StepLength:
                    return TextResource.MetricChartPage_LabelDefinitionStepLength;
                case MetricChartTypeEnum.VerticalOscillation:
                    return TextResource.MetricChartPage_LabelDefinitionVO;
                case MetricChartTypeEnum.FlightTime:
                    return TextResource.MetricChartPage_LabelDefinitionFlightTime;
                case MetricChartTypeEnum.StanceTime:
                    return TextResource.MetricChartPage_LabelDefinitionStanceTime;
                case MetricChartTypeEnum.Shock:
                    return TextResource.MetricChartPage_LabelDefinitionShock;
                case MetricChartTypeEnum.MaxForce:
                    return TextResource.MetricChartPage_LabelDefinitionMaxForce;
                case MetricChartTypeEnum.Symmetry:
                    return TextResource.MetricChartPage_LabelDefinitionSymmetry;
                case MetricChartTypeEnum.Consistency:
                    return TextResource.MetricChartPage_LabelDefinitionConsistency;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Returns the tip text. Pace and Altitude return null, so a tip is not guaranteed for
        /// every metric.
        /// </summary>
        public static string GetTips(this MetricChartTypeEnum metricChartType)
        {
            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.Cadence:
                    return TextResource.MetricChartPage_LabelTipCadence;
                case MetricChartTypeEnum.Altitude:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.HeadAngle:
                    return TextResource.MetricChartPage_LabelTipHeadAngle;
                case MetricChartTypeEnum.StepWidth:
                    return TextResource.MetricChartPage_LabelTipStepWidth;
                case MetricChartTypeEnum.StepLength:
                    return TextResource.MetricChartPage_LabelTipStepLength;
                case MetricChartTypeEnum.VerticalOscillation:
                    return TextResource.MetricChartPage_LabelTipVO;
                case MetricChartTypeEnum.FlightTime:
                    return TextResource.MetricChartPage_LabelTipFlightTime;
                case MetricChartTypeEnum.StanceTime:
                    return TextResource.MetricChartPage_LabelTipStanceTime;
                case MetricChartTypeEnum.Shock:
                    return TextResource.MetricChartPage_LabelTipShock;
                case MetricChartTypeEnum.MaxForce:
                    return TextResource.MetricChartPage_LabelTipMaxForce;
                case MetricChartTypeEnum.Symmetry:
                    return TextResource.MetricChartPage_LabelTipSymmetry;
                case MetricChartTypeEnum.Consistency:
                    return TextResource.MetricChartPage_LabelTipConsistency;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Gives the lower edge of the optimal band in display units, or null when a metric has no
        /// band: Pace, Altitude, StepLength, FlightTime and StanceTime. Each non-null lower edge is
        /// at or above the matching GetDefaultLowerBound value.
        /// </summary>
        public static double? GetOptimalLowerBound(this MetricChartTypeEnum metricChartType)
        {
            // Starts at 1.0 so metric mode and any metric not listed below keep the constants
            // unchanged.
            var multiplier = 1.0;

            // PreferencesHelper.IsMetric is read once per call, so one result uses a single unit
            // system.
            if (!PreferencesHelper.IsMetric)
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.StepLength:
                        // 3.28 / 100 = 0.0328, which turns a centimetre constant into the same
                        // number as the feet value produced by the non-metric converter. For
                        // example, 120 × 0.0328 = 3.936, and 1.2 × 3.28 = 3.936.
                        multiplier = 3.28 / 100.0;
                        break;

                    case MetricChartTypeEnum.StepWidth:
                    case MetricChartTypeEnum.VerticalOscillation:
                        // 0.393 scales the centimetre constants to roughly match the ×39.37
                        // non-metric converter for StepWidth and VerticalOscillation. For example,
                        // 10 × 0.393 = 3.93 against 0.1 × 39.37 = 3.937.
                        multiplier = 0.393;
                        break;
                }
            }

            // The multiplier only matters for StepWidth and VerticalOscillation here. StepLength
            // also sets a multiplier above, but its case returns null.
            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.Cadence:
                    return 160;
                case MetricChartTypeEnum.Altitude:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.HeadAngle:
                    return -20;
                case MetricChartTypeEnum.StepWidth:
                    // The lower optimal step width is zero in both systems, because 0 times any
                    // multiplier is 0.
                    return 0 * multiplier;
                case MetricChartTypeEnum.StepLength:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.VerticalOscillation:
                    // Written as metres × 100, so metric gives 5 and non-metric gives 5 × 0.393 =
                    // 1.965.
                    return 0.05 * 100 * multiplier;
                case MetricChartTypeEnum.FlightTime:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.StanceTime:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.Shock:
                    return 0;
                case MetricChartTypeEnum.MaxForce:
                    return 1.7;
                case MetricChartTypeEnum.Symmetry:
                    // Symmetry and HeadAngle bands are symmetric around zero: ±2.5 and ±20.
                    return -2.5;
                case MetricChartTypeEnum.Consistency:
                    return 70;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Mirrors GetOptimalLowerBound, with the same nulls and multipliers. Together they define
        /// a band such as Cadence 160–200 or Consistency 70–100. Each non-null upper edge is at or
        /// below the matching GetDefaultUpperBound value.
        /// </summary>
        public static double? GetOptimalUpperBound(this MetricChartTypeEnum metricChartType)
        {
            var multiplier = 1.0;

            if (!PreferencesHelper.IsMetric)
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.StepLength:
                        multiplier = 3.28 / 100.0;
                        break;

                    case MetricChartTypeEnum.StepWidth:
                    case MetricChartTypeEnum.VerticalOscillation:
                        multiplier = 0.393;
                        break;
                }
            }
            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.Cadence:
                    return 200;
                case MetricChartTypeEnum.Altitude:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.HeadAngle:
                    return 20;
                case MetricChartTypeEnum.StepWidth:
                    // 0.15 × 100 gives 15 in metric and 15 × 0.393 = 5.895 in non-metric. This
                    // stays inside the default 0–20 range, scaled the same way.
                    return 0.15 * 100 * multiplier;
                case MetricChartTypeEnum.StepLength:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.VerticalOscillation:
                    // Metric gives 10 and non-metric gives 3.93. With the lower edge, the band is
                    // 5–10 or 1.965–3.93.
                    return 0.1 * 100 * multiplier;
                case MetricChartTypeEnum.FlightTime:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.StanceTime:
                    //不評価はじめ
                    return null;
                //不評価おわり
                case MetricChartTypeEnum.Shock:
                    return 100;
                case MetricChartTypeEnum.MaxForce:
                    return 2.5;
                case MetricChartTypeEnum.Symmetry:
                    return 2.5;
                case MetricChartTypeEnum.Consistency:
                    return 100;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Gives the default lower Y limit, always a number, in display units. Compared with the
        /// optimal methods, this multiplier table adds Altitude and Pace, because both have
        /// defaults here.
        /// </summary>
        public static double GetDefaultLowerBound(this MetricChartTypeEnum metricChartType)
        {
            var multiplier = 1.0;

            // Non-metric factors: StepLength 0.0328, Altitude 3.28, StepWidth and
            // VerticalOscillation 0.393, Pace 1.618. Every other metric keeps 1.0.
            if (!PreferencesHelper.IsMetric)
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.StepLength:
                        multiplier = 3.28 / 100.0;
                        break;

                    case MetricChartTypeEnum.Altitude:
                        multiplier = 3.28;
                        break;

                    case MetricChartTypeEnum.StepWidth:
                    case MetricChartTypeEnum.VerticalOscillation:
                        multiplier = 0.393;
                        break;

                    case MetricChartTypeEnum.Pace:
                        // For Pace the non-metric factor is 1.618, while GetValueConverter scales
                        // raw pace by 1.609. The two are close but not equal, so a converted pace
                        // and these limits do not scale by exactly the same factor.
                        multiplier = 1.618;
                        break;
                }
            }

            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    // Pace limits are in seconds, as the TimeSpanAxis in GetYAxis shows them. 330
                    // s appears as 5:30 in metric, and 330 × 1.618 = 533.94 s (about 8:54) in
                    // non-metric.
                    return 330 * multiplier;
                case MetricChartTypeEnum.Cadence:
                    return 120;
                case MetricChartTypeEnum.Altitude:
                    // Altitude defaults to ±10 in metric, or ±32.8 in non-metric (10 × 3.28).
                    return -10 * multiplier;
                case MetricChartTypeEnum.HeadAngle:
                    return -30;
                case MetricChartTypeEnum.StepWidth:
                    // The StepWidth default lower limit is a literal 0, so the multiplier set
                    // above has no effect on it.
                    return 0;
                case MetricChartTypeEnum.StepLength:
                    // StepLength defaults to 50 in metric and 50 × 0.0328 = 1.64 in non-metric.
                    return 50 * multiplier;
                case MetricChartTypeEnum.VerticalOscillation:
                    return 0.03 * 100 * multiplier;
                case MetricChartTypeEnum.FlightTime:
                    return 0;
                case MetricChartTypeEnum.StanceTime:
                    return 150;
                case MetricChartTypeEnum.Shock:
                    return 0;
                case MetricChartTypeEnum.MaxForce:
                    return 1.0;
                case MetricChartTypeEnum.Symmetry:
                    return -5;
                case MetricChartTypeEnum.Consistency:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Gives the default upper Y limit. It uses the same multiplier table as
        /// GetDefaultLowerBound, so the default range scales uniformly when the unit system
        /// changes.
        /// </summary>
        public static double GetDefaultUpperBound(this MetricChartTypeEnum metricChartType)
        {
            var multiplier = 1.0;

            if (!PreferencesHelper.IsMetric)
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.StepLength:
                        multiplier = 3.28 / 100.0;
                        break;

                    case MetricChartTypeEnum.Altitude:
                        multiplier = 3.28;
                        break;

                    case MetricChartTypeEnum.StepWidth:
                    case MetricChartTypeEnum.VerticalOscillation:
                        multiplier = 0.393;
                        break;

                    case MetricChartTypeEnum.Pace:
                        multiplier = 1.618;
                        break;
                }
            }

            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    // Pace default upper limit is 540 s (9:00) in metric, or 873.72 s (about
                    // 14:34) in non-metric.
                    return 540 * multiplier;
                case MetricChartTypeEnum.Cadence:
                    return 200;
                case MetricChartTypeEnum.Altitude:
                    return 10 * multiplier;
                case MetricChartTypeEnum.HeadAngle:
                    return 30;
                case MetricChartTypeEnum.StepWidth:
                    return 0.2 * 100 * multiplier;
                case MetricChartTypeEnum.StepLength:
                    // StepLength default range: metric 50–150, non-metric 1.64–4.92.
                    return 1.5 * 100 * multiplier;
                case MetricChartTypeEnum.VerticalOscillation:
                    return 0.12 * 100 * multiplier;
                case MetricChartTypeEnum.FlightTime:
                    return 150;
                case MetricChartTypeEnum.StanceTime:
                    return 350;
                case MetricChartTypeEnum.Shock:
                    return 120;
                case MetricChartTypeEnum.MaxForce:
                    return 2.5;
                case MetricChartTypeEnum.Symmetry:
                    return 5;
                case MetricChartTypeEnum.Consistency:
                    return 100;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Gives the outermost lower limit. For every metric it is at or below GetDefaultLowerBound
        /// under the same unit system, because both methods apply the same positive multiplier.
        /// </summary>
        public static double GetMaximumLowerBound(this MetricChartTypeEnum metricChartType)
        {
            var multiplier = 1.0;

            if (!PreferencesHelper.IsMetric)
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.StepLength:
                        multiplier = 3.28 / 100.0;
                        break;

                    case MetricChartTypeEnum.Altitude:
                        multiplier = 3.28;
                        break;

                    case MetricChartTypeEnum.StepWidth:
                    case MetricChartTypeEnum.VerticalOscillation:
                        multiplier = 0.393;
                        break;

                    case MetricChartTypeEnum.Pace:
                        multiplier = 1.618;
                        break;
                }
            }

            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    return 170 * multiplier;
                case MetricChartTypeEnum.Cadence:
                    return 0;
                case MetricChartTypeEnum.Altitude:
                    // double.MinValue is the most negative double, so Altitude has no practical
                    // lower limit. Its multiplier is not applied, which keeps the product from
                    // overflowing.
                    return double.MinValue;
                case MetricChartTypeEnum.HeadAngle:
                    return -50;
                case MetricChartTypeEnum.StepWidth:
                    return 0 * 100 * multiplier;
                case MetricChartTypeEnum.StepLength:
                    // 0.2 × 100 = 20 in metric, or 20 × 0.0328 = 0.656 in non-metric.
                    return 0.2 * 100 * multiplier;
                case MetricChartTypeEnum.VerticalOscillation:
                    return 0.01 * 100 * multiplier;
                case MetricChartTypeEnum.FlightTime:
                    return 0.0;
                case MetricChartTypeEnum.StanceTime:
                    return 100;
                case MetricChartTypeEnum.Shock:
                    return 0;
                case MetricChartTypeEnum.MaxForce:
                    return 1.0;
                case MetricChartTypeEnum.Symmetry:
                    return -8;
                case MetricChartTypeEnum.Consistency:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Gives the outermost upper limit, at or above GetDefaultUpperBound for each metric. For
        /// example, Cadence is 250 against 200, and Pace is 1200 s (20:00) against 540 s.
        /// </summary>
        public static double GetMaximumUpperBound(this MetricChartTypeEnum metricChartType)
        {
            var multiplier = 1.0;

            if (!PreferencesHelper.IsMetric)
            {
                switch (metricChartType)
                {
                    case MetricChartTypeEnum.StepLength:
                        multiplier = 3.28 / 100.0;
                        break;

                    case MetricChartTypeEnum.Altitude:
                        multiplier = 3.28;
                        break;

                    case MetricChartTypeEnum.StepWidth:
                    case MetricChartTypeEnum.VerticalOscillation:
                        multiplier = 0.393;
                        break;

                    case MetricChartTypeEnum.Pace:
                        multiplier = 1.618;
                        break;
                }
            }

            switch (metricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    return 1200 * multiplier;
                case MetricChartTypeEnum.Cadence:
                    return 250;
                case MetricChartTypeEnum.Altitude:
                    // double.MaxValue leaves Altitude unbounded above, and again no multiplier is
                    // applied.
                    return double.MaxValue;
                case MetricChartTypeEnum.HeadAngle:
                    return 50;
                case MetricChartTypeEnum.StepWidth:
                    return 0.25 * 100 * multiplier;
                case MetricChartTypeEnum.StepLength:
                    return 2.5 * 100 * multiplier;
                case MetricChartTypeEnum.VerticalOscillation:
                    return 0.15 * 100 * multiplier;
                case MetricChartTypeEnum.FlightTime:
                    return 200;
                case MetricChartTypeEnum.StanceTime:
                    return 400;
                case MetricChartTypeEnum.Shock:
                    return 150;
                case MetricChartTypeEnum.MaxForce:
                    return 3.0;
                case MetricChartTypeEnum.Symmetry:
                    return 8;
                case MetricChartTypeEnum.Consistency:
                    return 100;
                default:
                    throw new ArgumentOutOfRangeException(nameof(metricChartType), metricChartType, null);
            }
        }

        /// <summary>
        /// Builds a fresh left-side Y axis for the metric. Each call returns a new Axis object, so
        /// the caller may change or attach it freely.
        /// </summary>
        public static Axis GetYAxis(this MetricChartTypeEnum type)
        {
            Axis axis = null;
            switch (type)
            {
                case MetricChartTypeEnum.Pace:
                    // OxyPlot's TimeSpanAxis treats values as seconds, and the "m:ss" format shows
                    // 330 as 5:30. This is why the Pace limits and the 60 major step are given in
                    // seconds.
                    axis = new TimeSpanAxis() { StringFormat = "m:ss" };
                    break;
                case MetricChartTypeEnum.Cadence:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.Altitude:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.HeadAngle:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.StepWidth:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.StepLength:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.VerticalOscillation:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.FlightTime:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.StanceTime:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.Shock:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.MaxForce:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.Symmetry:
                    axis = new LinearAxis();
                    break;
                case MetricChartTypeEnum.Consistency:
                    axis = new LinearAxis();
                    break;
                // Unlike most methods here, an unlisted value falls back to a LinearAxis instead
                // of throwing.
                default:
                    axis = new LinearAxis();
                    break;
            }

            // The axis line and tick marks are made transparent, leaving only solid major
            // gridlines as visual guides. Zoom and pan are disabled, so the range set by the
            // caller stays fixed.
            axis.Position = AxisPosition.Left;
            axis.AxislineStyle = LineStyle.Solid;
            axis.AxislineColor = OxyColors.Transparent;
            axis.MinorTicklineColor = OxyColors.Transparent;
            axis.TicklineColor = OxyColors.Transparent;
            axis.MajorGridlineStyle = LineStyle.Solid;
            axis.IsZoomEnabled = false;
            axis.IsPanEnabled = false;
            return axis;
        }

        /// <summary>
        /// Returns a function that turns a raw metric value into the display unit expected by the
        /// bound, step and unit methods. Change a factor here and the matching multiplier in the
        /// bound methods must change with it.
        /// </summary>
        public static ValueConverter GetValueConverter(this MetricChartTypeEnum type)
        {
            if (PreferencesHelper.IsMetric)
            {
                switch (type)
                {
                    case MetricChartTypeEnum.Pace:
                        // Identity converters leave the value untouched. For these metrics the raw
                        // value is already in the unit of the bounds, such as Cadence 160–200.
                        return original => original;
                    case MetricChartTypeEnum.Cadence:
                        return original => original;
                    case MetricChartTypeEnum.Altitude:
                        return original => original;
                    case MetricChartTypeEnum.HeadAngle:
                        return original => original;
                    case MetricChartTypeEnum.StepWidth:
                        // ×100 puts StepWidth, StepLength and VerticalOscillation on the same
                        // scale as the bound constants written as metres × 100. For example, a raw
                        // 0.08 becomes 8, inside the VerticalOscillation optimal band of 5–10.
                        return original => original * 100;
                    case MetricChartTypeEnum.StepLength:
                        return original => original * 100;
                    case MetricChartTypeEnum.VerticalOscillation:
                        return original => original * 100;
                    case MetricChartTypeEnum.FlightTime:
                        // ×1000 puts FlightTime and StanceTime on the scale of their limits. For
                        // example, a raw 0.25 becomes 250, inside the StanceTime default range of
                        // 150–350 and labelled with Common_Ms.
                        return original => original * 1000;
                    case MetricChartTypeEnum.StanceTime:
                        return original => original * 1000;
                    case MetricChartTypeEnum.Shock:
                        return original => original;
                    case MetricChartTypeEnum.MaxForce:
                        return original => original;
                    case MetricChartTypeEnum.Symmetry:
                        return original => original;
                    case MetricChartTypeEnum.Consistency:
                        return original => original;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
            }
            else
            {
                // The non-metric table changes only Pace, Altitude, StepWidth, StepLength and
                // VerticalOscillation. Time, force, shock and percentage metrics convert exactly
                // as in metric.
                switch (type)
                {
                    case MetricChartTypeEnum.Pace:
                        // Pace is scaled by 1.609. A raw 300 s becomes 482.7 s, shown as about
                        // 8:02 on the m:ss axis.
                        return original => original * 1.609;
                    case MetricChartTypeEnum.Cadence:
                        return original => original;
                    case MetricChartTypeEnum.Altitude:
                        // Altitude ×3.28 matches the 3.28 multiplier in the default bounds and the
                        // Common_UnitFeet label. A raw 10 becomes 32.8, which is the default upper
                        // limit.
                        return original => original * 3.28;
                    case MetricChartTypeEnum.HeadAngle:
                        return original => original;
                    case MetricChartTypeEnum.StepWidth:
                        // ×39.37 is applied directly to the raw value. The bound methods reach
                        // nearly the same scale through ×100 then ×0.393, so 0.15 gives 5.9055
                        // here against an optimal edge of 5.895.
                        return original => original * 39.37;
                    case MetricChartTypeEnum.StepLength:
                        // StepLength ×3.28 equals the bounds' ×100 × 0.0328. A raw 1.5 gives 4.92,
                        // exactly the default upper limit.
                        return original => original * 3.28;
                    case MetricChartTypeEnum.VerticalOscillation:
                        return original => original * 39.37;
                    case MetricChartTypeEnum.FlightTime:
                        return original => original * 1000;
                    case MetricChartTypeEnum.StanceTime:
                        return original => original * 1000;
                    case MetricChartTypeEnum.Shock:
                        return original => original;
                    case MetricChartTypeEnum.MaxForce:
                        return original => original;
                    case MetricChartTypeEnum.Symmetry:
                        return original => original;
                    case MetricChartTypeEnum.Consistency:
                        return original => original;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
            }
        }

        /// <summary>
        /// Gives the spacing between major ticks, in the same display units as the converter
        /// output. Only the three length metrics depend on the unit system.
        /// </summary>
        public static double GetMajorStep(this MetricChartTypeEnum type)
        {
            // The preference is read once, before the switch, so all three unit-dependent cases in
            // a call use the same value.
            var isMetric = PreferencesHelper.IsMetric;

            switch (type)
            {
                case MetricChartTypeEnum.Pace:
                    return 60;
                case MetricChartTypeEnum.Cadence:
                    return 20;
                // Altitude returns double.NaN instead of a fixed step. If the result is assigned
                // to an OxyPlot axis MajorStep, NaN there means the library picks the step
                // automatically, which suits altitude's open-ended range.
                case MetricChartTypeEnum.Altitude:
                    //不評価はじめ
                    return double.NaN;
                //不評価おわり
                case MetricChartTypeEnum.HeadAngle:
                    return 10;
                case MetricChartTypeEnum.StepWidth:
                    // A 5 cm step over the metric 0–20 default gives four intervals. The inch
                    // scale (0–7.86) uses a step of 2.
                    return isMetric ? 5 : 2;
                case MetricChartTypeEnum.StepLength:
                    // StepLength steps by 30 on the 50–150 metric default, and by 1 on the
                    // 1.64–4.92 non-metric range.
                    return isMetric ? 30 : 1;
                case MetricChartTypeEnum.VerticalOscillation:
                    return isMetric ? 2 : 1;
                case MetricChartTypeEnum.FlightTime:
                    return 50;
                case MetricChartTypeEnum.StanceTime:
                    return 20;
                case MetricChartTypeEnum.Shock:
                    return 20;
                case MetricChartTypeEnum.MaxForce:
                    return 0.5;
                case MetricChartTypeEnum.Symmetry:
                    return 2;
                case MetricChartTypeEnum.Consistency:
                    return 20;
                default:
                    // Unlisted values get a step of 10 instead of an exception.
                    return 10;
            }
        }

        /// <summary>
        /// Returns the label for the first summary value. Only Altitude gets the "up" text. Every
        /// other metric, including any unlisted value, falls out of the switch to the average
        /// label, so this method never throws.
        /// </summary>
        public static string GetSignificantValue1Label(this MetricChartTypeEnum type)
        {
            switch (type)
            {
                case MetricChartTypeEnum.Altitude:
                    return TextResource.MetricChartPage_LabelUp;
                case MetricChartTypeEnum.Pace:
                case MetricChartTypeEnum.Cadence:
                case MetricChartTypeEnum.HeadAngle:
                case MetricChartTypeEnum.StepWidth:
                case MetricChartTypeEnum.StepLength:
                case MetricChartTypeEnum.VerticalOscillation:
                case MetricChartTypeEnum.FlightTime:
                case MetricChartTypeEnum.StanceTime:
                case MetricChartTypeEnum.Shock:
                case MetricChartTypeEnum.MaxForce:
                case MetricChartTypeEnum.Symmetry:
                case MetricChartTypeEnum.Consistency: break;
            }

            return TextResource.MetricChartPage_LabelAverage;
        }

        /// <summary>
        /// Returns the label for the second summary value: the "down" text for Altitude, otherwise
        /// the max label. As in GetSignificantValue1Label, the listed cases only break, so they and
        /// any unlisted value reach the same fallback and no exception is raised.
        /// </summary>
        public static string GetSignificantValue2Label(this MetricChartTypeEnum type)
        {
            switch (type)
            {
                case MetricChartTypeEnum.Altitude:
                    return TextResource.MetricChartPage_LabelDown;
                case MetricChartTypeEnum.Pace:
                case MetricChartTypeEnum.Cadence:
                case MetricChartTypeEnum.HeadAngle:
                case MetricChartTypeEnum.StepWidth:
                case MetricChartTypeEnum.StepLength:
                case MetricChartTypeEnum.VerticalOscillation:
                case MetricChartTypeEnum.FlightTime:
                case MetricChartTypeEnum.StanceTime:
                case MetricChartTypeEnum.Shock:
                case MetricChartTypeEnum.MaxForce:
                case MetricChartTypeEnum.Symmetry:
                case MetricChartTypeEnum.Consistency: break;
            }

            return TextResource.MetricChartPage_LabelMax;
        }
    }
}
