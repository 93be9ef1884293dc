/*
 * Formats running metrics for display, taking the unit, the decimal count and sometimes a unit
 * conversion from the parameter string that names the metric. The value is expected as a boxed
 * double in every case, and the metric or imperial choice is read once from PreferencesHelper
 * before the switch. Each case fills a number string and a unit string, and the two are
 * concatenated at the end. Numbers use the "n" format, so they get group separators in the current
 * culture. A null value short-circuits to a dash.
 */
using Valvadex.Services.Preferences;
using Valvadex.Support.Math;
using Valvadex.TextResources;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    public class NumberToStringDecimalPoint : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "-";
            }
            else
            {
                // Both strings start null. If the parameter matches no case or is null, they stay
                // null and the final concatenation returns an empty string.
                string result = null;
                string unit = null;

                int precision = 0;
                var isMetric = PreferencesHelper.IsMetric;

                // Parameter names must match the case labels exactly, including letter case.
                switch (parameter as string)
                {
                    // Example: 1234.6 with "n0" becomes "1,235" in an English culture, followed by
                    // a space and the calories unit.
                    case "Calories":
                        precision = 0;
                        unit = " " + TextResource.Common_UnitCalories;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;
                    case "Cadence":
                        precision = 0;
                        unit = " " + TextResource.Common_Spm;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;
                    case "Altitude":
                        // Only this case and HeadAngle test for NaN; they show a dash with no
                        // unit. Elsewhere, a NaN passed to ToString with "n" prints the culture's
                        // NaN symbol.
                        if (double.IsNaN((double)value))
                        {
                            result = "-";
                            unit = "";
                            break;
                        }
                        // The value is in metres. It is shown as metres or as feet, both with one
                        // decimal and a space before the unit.
                        if (isMetric)
                        {
                            precision = 1;
                            result = Distance.FromMeter((double)value).ToMeter().ToString("n" + precision.ToString());
                            unit = " " + TextResource.Common_M;
                        }
                        else
                        {
                            precision = 1;
                            result = Distance.FromMeter((double)value).ToFeets().ToString("n" + precision.ToString());
                            unit = " " + TextResource.Common_UnitFeet;
                        }
                        break;
                    case "HeadAngle":
                        precision = 0;

                        if (double.IsNaN((double)value))
                        {
                            result = "-";
                            unit = "";
                            break;
                        }

                        // The sign becomes a label instead of a minus: -12.4 shows "12" followed
                        // directly by the down label, and zero counts as up. Unit is still null
                        // here, and appending to null yields just the label with no space.
                        result = Math.Abs((double)value).ToString("n" + precision.ToString());
                        if ((double)value >= 0)
                        {
                            unit += TextResource.MetricChartPage_LabelHeadAngleUp;
                        }
                        else
                        {
                            unit += TextResource.MetricChartPage_LabelHeadAngleDown;
                        }
                        break;
                    case "VerticalOscillation":
                        // Vertical oscillation is converted from metres to centimetres or inches,
                        // with one decimal either way.
                        if (isMetric)
                        {
                            precision = 1;
                            result = Distance.FromMeter((double)value).ToCentimeter().ToString("n" + precision.ToString());
                            unit = " " + TextResource.Common_Cm;
                        }
                        else
                        {
                            precision = 1;
                            result = Distance.FromMeter((double)value).ToInches().ToString("n" + precision.ToString());
                            unit = " " + TextResource.Common_Inch;
                        }
                        break;
                    case "StepWidth":
                        // Step width differs from vertical oscillation only in showing whole
                        // centimetres on the metric side.
                        if (isMetric)
                        {
                            precision = 0;
                            result = Distance.FromMeter((double)value).ToCentimeter().ToString("n" + precision.ToString());
                            unit = " " + TextResource.Common_Cm;
                        }
                        else
                        {
                            precision = 1;
                            result = Distance.FromMeter((double)value).ToInches().ToString("n" + precision.ToString());
                            unit = " " + TextResource.Common_Inch;
                        }
                        break;
                    case "StepLength":
                        if (isMetric)
                        {
                            precision = 0;
                            result = Distance.FromMeter((double)value).ToCentimeter().ToString("n" + precision.ToString());
                            unit = " " + TextResource.Common_Cm;
                        }
                        else
                        {
                            // The imperial step length comes fully formatted from
                            // ToFeetInchString. Unit stays null, so nothing is appended.
                            result = Distance.FromMeter((double)value).ToFeetInchString();
                        }
                        break;
                    case "FlightTime":
                        // Flight and stance times are printed without conversion, rounded to whole
                        // numbers, with the milliseconds unit.
                        precision = 0;
                        unit = " " + TextResource.Common_Ms;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;
                    case "StanceTime":
                        precision = 0;
                        unit = " " + TextResource.Common_Ms;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;
                    // Leg stiffness and shock show one decimal with their units; the value is not
                    // converted.
                    case "LegStiffness":
                        precision = 1;
                        unit = " " + TextResource.Common_UnitLegStiffness;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;
                    case "Shock":
                        precision = 1;
                        unit = " " + TextResource.MetricChartPage_LabelUnitShock;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;

                    case "MaxForce":
                        // Max force is the only case shown with two decimals.
                        precision = 2;
                        unit = " " + TextResource.MetricChartPage_LabelUnitMaxForce;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;
                    case "Symmetry":
                        precision = 1;
                        unit = TextResource.Common_PercentSign;

                        // Zero and negative values get the right-side label and positive values
                        // the left. The magnitude is shown, so -3.2 becomes "3.2", then the
                        // percent sign, a space and the right label.
                        if ((double)value <= 0)
                        {
                            unit += " " + TextResource.MetricChartPage_LabelUnitSymmetryRight;
                        }
                        else
                        {
                            unit += " " + TextResource.MetricChartPage_LabelUnitSymmetryLeft;
                        }

                        result = Math.Abs((double)value).ToString("n" + precision.ToString());
                        break;
                    case "Consistency":
                        precision = 1;
                        // Unlike Symmetry, a space comes before the percent sign here.
                        unit = " " + TextResource.Common_PercentSign;
                        result = ((double)value).ToString("n" + precision.ToString());
                        break;
                }

                return result + unit;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
