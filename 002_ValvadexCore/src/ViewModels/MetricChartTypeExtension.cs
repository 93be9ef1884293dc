/*
 * Maps each MetricChartType to what a chart screen needs for it: localized text from AppResources,
 * optional target bounds, theme colors from the running application's resource dictionary, a
 * delegate that rescales raw values, and preconfigured OxyPlot axes. Every member is a stateless
 * extension method that switches on the enum, so callers can use them in any order from any view
 * model. An unlisted value is handled differently by each group of methods. The text lookups fall
 * back to a placeholder, while the bound, color and converter lookups throw
 * ArgumentOutOfRangeException. The value axis falls back to a linear axis, and the domain axis
 * ignores the type entirely. The colors sort the thirteen handled types into three groups that
 * share resource keys.
 */
using System;
using Valvadex.Core.Properties;
using Xamarin.Forms;
using OxyPlot;
using OxyPlot.Axes;

namespace Valvadex.Core.ViewModels
{
    /// <summary>
    /// Each per-type switch lists the same thirteen cases, so a new enum value needs a case in
    /// every method. Without one it reaches the default branch, which gives placeholder text, an
    /// exception or a plain linear axis depending on the method.
    /// </summary>
    public static class MetricChartTypeExtension
    {
        #region 文字情報

        /// <summary>
        /// Returns the localized display name of the metric from AppResources.
        /// </summary>
        public static string GetMetricName(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace: return AppResources.LabelGraphMetricNamePace;
                case MetricChartType.Cadence: return AppResources.LabelGraphMetricNameCadence;
                case MetricChartType.Altitude: return AppResources.LabelGraphMetricNameAltitude;
                case MetricChartType.HeadAngle: return AppResources.LabelGraphMetricNameHeadAngle;
                case MetricChartType.StepWidth: return AppResources.LabelGraphMetricNameStepWidth;
                case MetricChartType.StepLength: return AppResources.LabelGraphMetricNameStepLength;
                case MetricChartType.VerticalOscillation: return AppResources.LabelGraphMetricNameVO;
                case MetricChartType.FlightTime: return AppResources.LabelGraphMetricNameFlightTime;
                case MetricChartType.StanceTime: return AppResources.LabelGraphMetricNameStanceTime;
                case MetricChartType.Shock: return AppResources.LabelGraphMetricNameShock;
                case MetricChartType.MaxForce: return AppResources.LabelGraphMetricNameMaxForce;
                case MetricChartType.Symmetry: return AppResources.LabelGraphMetricNameSymmetry;
                case MetricChartType.Consistency: return AppResources.LabelGraphMetricNameConsistency;
                // An unlisted type gives the literal Unknown rather than an empty string, unlike
                // the other text lookups here.
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Returns the unit label shown beside the metric's values; an unlisted type gives an empty
        /// string, so the result can be concatenated without a null check.
        /// </summary>
        public static string GetUnitString(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace: return AppResources.LabelGraphUnitPace;
                case MetricChartType.Cadence: return AppResources.LabelGraphUnitCadence;
                case MetricChartType.Altitude: return AppResources.LabelGraphUnitAltitude;
                case MetricChartType.HeadAngle: return AppResources.LabelGraphUnitHeadAngle;
                case MetricChartType.StepWidth: return AppResources.LabelGraphUnitStepWidth;
                case MetricChartType.StepLength: return AppResources.LabelGraphUnitStepLength;
                case MetricChartType.VerticalOscillation: return AppResources.LabelGraphUnitVO;
                case MetricChartType.FlightTime: return AppResources.LabelGraphUnitFlightTime;
                case MetricChartType.StanceTime: return AppResources.LabelGraphUnitStanceTime;
                case MetricChartType.Shock: return AppResources.LabelGraphUnitShock;
                case MetricChartType.MaxForce: return AppResources.LabelGraphUnitMaxForce;
                case MetricChartType.Symmetry: return AppResources.LabelGraphUnitSymmetry;
                case MetricChartType.Consistency: return AppResources.LabelGraphUnitConsistency;
                default: return "";
            }
        }

        /// <summary>
        /// First summary-value label. Altitude is the only type that gets the AltitudeUp resource;
        /// every other handled type uses the average label through the fall-through cases.
        /// </summary>
        public static string GetSignificantLabel1(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                case MetricChartType.Cadence:
                case MetricChartType.HeadAngle:
                case MetricChartType.StepWidth:
                case MetricChartType.StepLength:
                case MetricChartType.VerticalOscillation:
                case MetricChartType.FlightTime:
                case MetricChartType.StanceTime:
                case MetricChartType.Shock:
                case MetricChartType.MaxForce:
                case MetricChartType.Symmetry:
                case MetricChartType.Consistency:
                    return AppResources.LabelGraphPageAverage;
                case MetricChartType.Altitude:
                    return AppResources.LabelGraphPageAltitudeUp;
                default: return "";
            }
        }

        /// <summary>
        /// Second summary-value label, paired with GetSignificantLabel1: the max label for every
        /// handled type except Altitude, which gets the AltitudeDown resource instead.
        /// </summary>
        public static string GetSignificantLabel2(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                case MetricChartType.Cadence:
                case MetricChartType.HeadAngle:
                case MetricChartType.StepWidth:
                case MetricChartType.StepLength:
                case MetricChartType.VerticalOscillation:
                case MetricChartType.FlightTime:
                case MetricChartType.StanceTime:
                case MetricChartType.Shock:
                case MetricChartType.MaxForce:
                case MetricChartType.Symmetry:
                case MetricChartType.Consistency:
                    return AppResources.LabelGraphPageMax;
                case MetricChartType.Altitude:
                    return AppResources.LabelGraphPageAltitudeDown;
                default: return "";
            }
        }

        /// <summary>
        /// Returns the unit header text for the metric, using the same case-by-case pattern as
        /// GetUnitString but reading the LabelGraphUnitHeader resources; an unlisted type gives an
        /// empty string.
        /// </summary>
        public static string GetUnitHeaderString(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace: return AppResources.LabelGraphUnitHeaderPace;
                case MetricChartType.Cadence: return AppResources.LabelGraphUnitHeaderCadence;
                case MetricChartType.Altitude: return AppResources.LabelGraphUnitHeaderAltitude;
                case MetricChartType.HeadAngle: return AppResources.LabelGraphUnitHeaderHeadAngle;
                case MetricChartType.StepWidth: return AppResources.LabelGraphUnitHeaderStepWidth;
                case MetricChartType.StepLength: return AppResources.LabelGraphUnitHeaderStepLength;
                case MetricChartType.VerticalOscillation: return AppResources.LabelGraphUnitHeaderVO;
                case MetricChartType.FlightTime: return AppResources.LabelGraphUnitHeaderFlightTime;
                case MetricChartType.StanceTime: return AppResources.LabelGraphUnitHeaderStanceTime;
                case MetricChartType.Shock: return AppResources.LabelGraphUnitHeaderShock;
                case MetricChartType.MaxForce: return AppResources.LabelGraphUnitHeaderMaxForce;
                case MetricChartType.Symmetry: return AppResources.LabelGraphUnitHeaderSymmetry;
                case MetricChartType.Consistency: return AppResources.LabelGraphUnitHeaderConsistency;
                default: return "";
            }
        }

        /// <summary>
        /// Returns the localized definition text for the metric, or an empty string for an unlisted
        /// type.
        /// </summary>
        public static string GetDefinition(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace: return AppResources.LabelGraphDefinitionPace;
                case MetricChartType.Cadence: return AppResources.LabelGraphDefinitionCadence;
                case MetricChartType.Altitude: return AppResources.LabelGraphDefinitionAltitude;
                case MetricChartType.HeadAngle: return AppResources.LabelGraphDefinitionHeadAngle;
                case MetricChartType.StepWidth: return AppResources.LabelGraphDefinitionStepWidth;
                case MetricChartType.StepLength: return AppResources.LabelGraphDefinitionStepLength;
                case MetricChartType.VerticalOscillation: return AppResources.LabelGraphDefinitionVO;
                case MetricChartType.FlightTime: return AppResources.LabelGraphDefinitionFlightTime;
                case MetricChartType.StanceTime: return AppResources.LabelGraphDefinitionStanceTime;
                case MetricChartType.Shock: return AppResources.LabelGraphDefinitionShock;
                case MetricChartType.MaxForce: return AppResources.LabelGraphDefinitionMaxForce;
                case MetricChartType.Symmetry: return AppResources.LabelGraphDefinitionSymmetry;
                case MetricChartType.Consistency: return AppResources.LabelGraphDefinitionConsistency;
                default: return "";
            }
        }

        /// <summary>
        /// Returns the localized tip text for the metric.
        /// </summary>
        public static string GetTip(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace: return AppResources.LabelGraphTipPace;
                case MetricChartType.Cadence: return AppResources.LabelGraphTipCadence;
                case MetricChartType.Altitude: return AppResources.LabelGraphTipAltitude;
                case MetricChartType.HeadAngle: return AppResources.LabelGraphTipHeadAngle;
                case MetricChartType.StepWidth: return AppResources.LabelGraphTipStepWidth;
                case MetricChartType.StepLength: return AppResources.LabelGraphTipStepLength;
                case MetricChartType.VerticalOscillation: return AppResources.LabelGraphTipVO;
                case MetricChartType.FlightTime: return AppResources.LabelGraphTipFlightTime;
                case MetricChartType.StanceTime: return AppResources.LabelGraphTipStanceTime;
                case MetricChartType.Shock: return AppResources.LabelGraphTipShock;
                case MetricChartType.MaxForce: return AppResources.LabelGraphTipMaxForce;
                case MetricChartType.Symmetry: return AppResources.LabelGraphTipSymmetry;
                case MetricChartType.Consistency: return AppResources.LabelGraphTipConsistency;
                // Unlike the other text lookups, an unlisted type yields null here, so callers
                // must check for null before using the result as a string.
                default: return null;
            }
        }

        /// <summary>
        /// Returns the lower end of the metric's optimal range, or null when the type has no lower
        /// value. Only Cadence (150), HeadAngle (-20), Symmetry (-3) and Consistency (70) have one.
        /// The numbers are returned as written and are not passed through GetValueConverter here.
        /// </summary>
        public static double? GetOptimalLowerBound(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace: return null;

                case MetricChartType.Cadence: return 150;

                case MetricChartType.Altitude: return null;

                case MetricChartType.HeadAngle: return -20;

                case MetricChartType.StepWidth: return null;

                case MetricChartType.StepLength: return null;

                case MetricChartType.VerticalOscillation: return null;

                case MetricChartType.FlightTime: return null;

                case MetricChartType.StanceTime: return null;
                case MetricChartType.Shock: return null;

                case MetricChartType.MaxForce: return null;

                case MetricChartType.Symmetry: return -3;

                case MetricChartType.Consistency: return 70;

                // Unlike the text lookups, an unlisted type throws here instead of returning a
                // fallback.
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Returns the upper end of the optimal range, or null, and pairs with
        /// GetOptimalLowerBound. HeadAngle gives -20 to 20, Symmetry -3 to 3 and Consistency 70 to
        /// 100. Cadence has only a lower value, while StepWidth (17), VerticalOscillation (10),
        /// Shock (110) and MaxForce (3) have only an upper value.
        /// </summary>
        public static double? GetOptimalUpperBound(this MetricChartType type)
        {
            switch (type)
            {
                // Pace has no body of its own and falls through to Cadence's null.
                case MetricChartType.Pace:
                case MetricChartType.Cadence: return null;

                case MetricChartType.Altitude: return null;

                case MetricChartType.HeadAngle: return 20;

                case MetricChartType.StepWidth: return 17;

                case MetricChartType.StepLength: return null;

                case MetricChartType.VerticalOscillation: return 10;

                case MetricChartType.FlightTime: return null;

                case MetricChartType.StanceTime: return null;
                case MetricChartType.Shock: return 110;

                case MetricChartType.MaxForce: return 3;

                case MetricChartType.Symmetry: return 3;

                case MetricChartType.Consistency: return 100;

                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        #endregion

        #region イメージカラー

        /// <summary>
        /// Returns the light theme color for the metric's group, read from
        /// Application.Current.Resources. Pace, Cadence and Altitude use the ActivityPage key,
        /// HeadAngle through StanceTime use the RunningFormPage key, and Shock, MaxForce, Symmetry
        /// and Consistency use the InjuryRiskPage key. The key must exist in the dictionary and
        /// hold a Color, otherwise the indexer or the cast throws.
        /// </summary>
        public static Color GetLightColor(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                case MetricChartType.Cadence:
                case MetricChartType.Altitude:
                    // The (Color) cast unboxes the stored resource, so a resource of any other
                    // type under this key throws InvalidCastException.
                    return (Color) Xamarin.Forms.Application.Current.Resources["ActivityPageLightColor"];
                case MetricChartType.HeadAngle:
                case MetricChartType.StepWidth:
                case MetricChartType.StepLength:
                case MetricChartType.VerticalOscillation:
                case MetricChartType.FlightTime:
                case MetricChartType.StanceTime:
                    return (Color) Xamarin.Forms.Application.Current.Resources["RunningFormPageLightColor"];
                case MetricChartType.Shock:
                case MetricChartType.MaxForce:
                case MetricChartType.Symmetry:
                case MetricChartType.Consistency:
                    return (Color) Xamarin.Forms.Application.Current.Resources["InjuryRiskPageLightColor"];
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Primary color, with the same three-way grouping and lookup rules as GetLightColor but
        /// using the PrimaryColor keys.
        /// </summary>
        public static Color GetPrimaryColor(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                case MetricChartType.Cadence:
                case MetricChartType.Altitude:
                    return (Color)Xamarin.Forms.Application.Current.Resources["ActivityPagePrimaryColor"];
                case MetricChartType.HeadAngle:
                case MetricChartType.StepWidth:
                case MetricChartType.StepLength:
                case MetricChartType.VerticalOscillation:
                case MetricChartType.FlightTime:
                case MetricChartType.StanceTime:
                    return (Color)Xamarin.Forms.Application.Current.Resources["RunningFormPagePrimaryColor"];
                case MetricChartType.Shock:
                case MetricChartType.MaxForce:
                case MetricChartType.Symmetry:
                case MetricChartType.Consistency:
                    return (Color)Xamarin.Forms.Application.Current.Resources["InjuryRiskPagePrimaryColor"];
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Every handled type reads the same AxisColor resource. The grouped cases matter only
        /// because an unlisted type still throws instead of getting that color.
        /// </summary>
        public static Color GetAxisColor(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                case MetricChartType.Cadence:
                case MetricChartType.Altitude:
                    return (Color)Xamarin.Forms.Application.Current.Resources["AxisColor"];
                case MetricChartType.HeadAngle:
                case MetricChartType.StepWidth:
                case MetricChartType.StepLength:
                case MetricChartType.VerticalOscillation:
                case MetricChartType.FlightTime:
                case MetricChartType.StanceTime:
                    return (Color)Xamarin.Forms.Application.Current.Resources["AxisColor"];
                case MetricChartType.Shock:
                case MetricChartType.MaxForce:
                case MetricChartType.Symmetry:
                case MetricChartType.Consistency:
                    return (Color)Xamarin.Forms.Application.Current.Resources["AxisColor"];
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Same pattern as GetAxisColor: all handled types share the AxisLabelColor resource, and
        /// an unlisted type throws.
        /// </summary>
        public static Color GetAxisLabelColor(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                case MetricChartType.Cadence:
                case MetricChartType.Altitude:
                    return (Color)Xamarin.Forms.Application.Current.Resources["AxisLabelColor"];
                case MetricChartType.HeadAngle:
                case MetricChartType.StepWidth:
                case MetricChartType.StepLength:
                case MetricChartType.VerticalOscillation:
                case MetricChartType.FlightTime:
                case MetricChartType.StanceTime:
                    return (Color)Xamarin.Forms.Application.Current.Resources["AxisLabelColor"];
                case MetricChartType.Shock:
                case MetricChartType.MaxForce:
                case MetricChartType.Symmetry:
                case MetricChartType.Consistency:
                    return (Color)Xamarin.Forms.Application.Current.Resources["AxisLabelColor"];
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }


        /// <summary>
        /// Background color for the tip, grouped the same way as GetLightColor but using the
        /// TipColor keys.
        /// </summary>
        public static Color GetTipBackgroundColor(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                case MetricChartType.Cadence:
                case MetricChartType.Altitude:
                    return (Color)Xamarin.Forms.Application.Current.Resources["ActivityPageTipColor"];
                case MetricChartType.HeadAngle:
                case MetricChartType.StepWidth:
                case MetricChartType.StepLength:
                case MetricChartType.VerticalOscillation:
                case MetricChartType.FlightTime:
                case MetricChartType.StanceTime:
                    return (Color)Xamarin.Forms.Application.Current.Resources["RunningFormPageTipColor"];
                case MetricChartType.Shock:
                case MetricChartType.MaxForce:
                case MetricChartType.Symmetry:
                case MetricChartType.Consistency:
                    return (Color)Xamarin.Forms.Application.Current.Resources["InjuryRiskPageTipColor"];
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        #endregion

        /// <summary>
        /// Returns a delegate that rescales a raw metric value before display. Most types pass
        /// values through unchanged. StepWidth and VerticalOscillation multiply by 100, and
        /// FlightTime and StanceTime multiply by 1000.
        /// </summary>
        public static ValueConverter GetValueConverter(this MetricChartType type)
        {
            switch (type)
            {
                case MetricChartType.Pace:
                    // Identity conversion: Pace values are plotted as given, and the Pace value
                    // axis from GetValueAxis reads them as seconds.
                    return original => original;
                case MetricChartType.Cadence:
                    return original => original;
                case MetricChartType.Altitude:
                    return original => original;
                case MetricChartType.HeadAngle:
                    return original => original;
                case MetricChartType.StepWidth:
                    // Example: a raw value of 0.12 becomes 12.
                    return original => original * 100;
                case MetricChartType.StepLength:
                    return original => original;
                case MetricChartType.VerticalOscillation:
                    return original => original * 100;
                case MetricChartType.FlightTime:
                    // Example: a raw value of 0.25 becomes 250; StanceTime below uses the same
                    // factor.
                    return original => original * 1000;
                case MetricChartType.StanceTime:
                    return original => original * 1000;
                case MetricChartType.Shock:
                    return original => original;
                case MetricChartType.MaxForce:
                    return original => original;
                case MetricChartType.Symmetry:
                    return original => original;
                case MetricChartType.Consistency:
                    return original => original;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        
        /// <summary>
        /// Builds a new value axis for the metric: a TimeSpanAxis for Pace and a LinearAxis for
        /// every other type, including unlisted ones, then applies one shared style. Because each
        /// call creates a new instance, a caller can change its range or colors without affecting
        /// other charts.
        /// </summary>
        public static Axis GetValueAxis(this MetricChartType type)
        {
            // Starts as null, but every switch branch, including default, assigns an axis, so the
            // styling below never sees null.
            Axis valueAxis = null;
            switch (type)
            {
                case MetricChartType.Pace:
                    // TimeSpanAxis treats plotted values as seconds and formats them with m:ss, so
                    // a value of 330 is labeled 5:30.
                    valueAxis = new TimeSpanAxis() {StringFormat = "m:ss"};
                    break;
                case MetricChartType.Cadence:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.Altitude:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.HeadAngle:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.StepWidth:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.StepLength:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.VerticalOscillation:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.FlightTime:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.StanceTime:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.Shock:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.MaxForce:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.Symmetry:
                    valueAxis = new LinearAxis();
                    break;
                case MetricChartType.Consistency:
                    valueAxis = new LinearAxis();
                    break;
                default:
                    // Unlike the lookups above, an unlisted type does not throw here; it simply
                    // gets a linear axis.
                    valueAxis = new LinearAxis();
                    break;
            }

            // The shared style is applied after the switch so every branch gets it. It sets a
            // solid 2.5-thick axis line on the left, no minor ticks and no gridlines. It also
            // turns off zoom and pan and makes tick lines transparent, leaving only the line and
            // labels visible.
            valueAxis.AxislineStyle = LineStyle.Solid;
            valueAxis.AxislineThickness = 2.5;
            valueAxis.Position = AxisPosition.Left;
            valueAxis.MinorTickSize = 0;
            valueAxis.MajorGridlineStyle = LineStyle.None;
            valueAxis.MinorGridlineStyle = LineStyle.None;
            valueAxis.IsZoomEnabled = false;
            valueAxis.IsPanEnabled = false;
            valueAxis.TicklineColor = OxyColors.Transparent;
            return valueAxis;
        }

        /// <summary>
        /// Builds a new horizontal time axis with the same style as GetValueAxis, placed at the
        /// bottom and labeled m:ss. The type argument does not influence the result, so every
        /// metric shares one horizontal layout.
        /// </summary>
        public static Axis GetDomainAxis(this MetricChartType type)
        {
            Axis domainAxis = null;
                domainAxis = new TimeSpanAxis() { AxislineStyle = LineStyle.Solid, AxislineThickness = 2.5, Position = AxisPosition.Bottom, MinorTickSize = 0, MajorGridlineStyle = LineStyle.None, MinorGridlineStyle = LineStyle.None, IsZoomEnabled = false, IsPanEnabled = false, StringFormat = "m:ss", TicklineColor = OxyColors.Transparent };
            return domainAxis;
        }
    }
}
