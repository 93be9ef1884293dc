/*
 * Seven alert kinds, each tied to one metric, from speed through symmetry.
 */
namespace Valvadex.Core.Services.Alert
{
    public enum AlertType
    {
        Speed, Cadence, Ilr, HeadAngle, StepWidth, VerticalOscillation, Symmetry
    }
}
