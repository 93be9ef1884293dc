/*
 * Chart kinds for the result page, and the running metrics, from pace through consistency, that a
 * metric chart can plot.
 */
namespace Valvadex.ViewModels
{
    public enum ChartTypeEnum
    {
        Scatter,
        Line,
        Pie
    }
    public enum MetricChartTypeEnum
    {
        Pace,
        Cadence,
        Altitude,
        HeadAngle,
        StepWidth,
        StepLength,
        VerticalOscillation,
        FlightTime,
        StanceTime,
        Shock,
        MaxForce,
        Symmetry,
        Consistency,
    }
}
