/*
 * Alert choices: Disabled, or one of seven running metrics to alert on.
 */
namespace Valvadex.Services.Alert
{
    public enum AlertType
    {
        Disabled,
        HeadAngle,
        VerticalOscillation,
        StepWidth,
        Shock,
        Symmetry,
        Cadence,
        Pace
    }
}
