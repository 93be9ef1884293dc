/*
 * Reports true for values strictly below one bound, storing the relative shortfall as the weight,
 * and NaN otherwise.
 */
namespace Valvadex.Services.Alert.Threshold
{
	public class UnderThresholdChecker : IThresholdChecker
	{
		private readonly double _lowerBound;
		private double _currentWeight = double.NaN;

		public UnderThresholdChecker(double lowerBound)
		{
			_lowerBound = lowerBound;
		}

		public bool Check(double value)
		{
			if (value >= _lowerBound)
			{
				_currentWeight = double.NaN;
				return false;
			}

			// For example, bound 150 and value 135 give (150 - 135) / 150 = 0.1; a bound of 0
			// gives NaN.
			_currentWeight = (_lowerBound - value) / _lowerBound;
			if (double.IsNaN(_currentWeight) || double.IsInfinity(_currentWeight))
			{
				_currentWeight = double.NaN;
			}

			return true;
		}

		public double GetCurrentWeight()
		{
			return _currentWeight;
		}
	}
}
