/*
 * Reports true for values strictly between two bounds and records, as the weight, how close the
 * value is to the nearer bound relative to that bound.
 */
namespace Valvadex.Services.Alert.Threshold
{
	public class BetweenThresholdChecker : IThresholdChecker
	{
		private readonly double _lowerBound;
		private readonly double _upperBound;
		private double _currentWeight = double.NaN;

		public BetweenThresholdChecker(double lowerBound, double upperBound)
		{
			_lowerBound = lowerBound;
			_upperBound = upperBound;
		}

		public bool Check(double value)
		{
			// Values on either bound count as outside and leave the weight NaN.
			if (value <= _lowerBound || value >= _upperBound)
			{
				_currentWeight = double.NaN;
				return false;
			}

			// 上下限のどちらにより近いかを判定
			if (value - _lowerBound < _upperBound - value)
			{
				// For example, bounds 10 and 20 with value 12: the value is nearer the lower
				// bound, so the weight is (12 - 10) / 10 = 0.2. A bound of 0 gives NaN.
				_currentWeight = (value - _lowerBound) / _lowerBound;
				if (double.IsNaN(_currentWeight) || double.IsInfinity(_currentWeight))
				{
					_currentWeight = double.NaN;
				}
			}
			else
			{
				_currentWeight = (_upperBound - value) / _upperBound;
				if (double.IsNaN(_currentWeight) || double.IsInfinity(_currentWeight))
				{
					_currentWeight = double.NaN;
				}
			}

			return true;
		}

		public double GetCurrentWeight()
		{
			return _currentWeight;
		}
	}
}
