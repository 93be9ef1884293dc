/*
 * Reports true for values strictly above one bound, storing the relative excess as the weight, and
 * NaN otherwise.
 */
namespace Valvadex.Services.Alert.Threshold
{
	public class OverThresholdChecker : IThresholdChecker
	{
		private readonly double _upperBound;
		private double _currentWeight = double.NaN;

		public OverThresholdChecker(double upperBound)
		{
			_upperBound = upperBound;
		}

		public bool Check(double value)
		{
			if (value <= _upperBound)
			{
				_currentWeight = double.NaN;
				return false;
			}

			// For example, bound 110 and value 121 give (121 - 110) / 110 = 0.1; a bound of 0
			// gives NaN.
			_currentWeight = (value - _upperBound) / _upperBound;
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
