/*
 * Tests a double against a threshold and exposes a current weight.
 */
namespace Valvadex.Core.Services
{
    public interface IThresholdChecker
    {
        bool Check(double value);
        double GetCurrentWeight();
    }
}
