/*
 * Thirteen metrics a chart can plot, from pace through symmetry and consistency.
 */
namespace Valvadex.Core.ViewModels
{
    public enum MetricChartType
    {
        Pace, Cadence, Altitude, HeadAngle, StepWidth, StepLength, VerticalOscillation, FlightTime, StanceTime, Shock, MaxForce, Symmetry, Consistency
    }
}
