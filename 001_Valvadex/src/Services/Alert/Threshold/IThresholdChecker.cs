/*
 * Contract for testing a value against a threshold and reporting the current weight.
 */
namespace Valvadex.Services.Alert.Threshold
{
    public interface IThresholdChecker
    {
        bool Check(double value);
        double GetCurrentWeight();
    }
}
