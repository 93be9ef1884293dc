/*
 * Selects which pace limit, slowest or fastest, an alert option refers to.
 */
namespace Valvadex.ViewModels.RunTabOptions
{
    public enum PaceAlertType
    {
        Slowest,
        Fastest
    };
}
