/*
 * Reports true for values outside an inclusive band and records the relative overshoot as the
 * weight: negative below the band, and (value - upper) / upper above it.
 */
using System;

namespace Valvadex.Services.Alert.Threshold
{

	public class ExceptThresholdChecker : IThresholdChecker
	{
		private readonly double _lowerBound;
		private readonly double _upperBound;
		private double _currentWeight = double.NaN;

		public ExceptThresholdChecker(double lowerBound, double upperBound)
		{
			_lowerBound = lowerBound;
			_upperBound = upperBound;
		}

		public bool Check(double value)
		{
			if (value >= _lowerBound && value <= _upperBound)
			{
				_currentWeight = double.NaN;
				return false;
			}

			// 下回った場合は、割合の符号を負にする
			if (value < _lowerBound)
			{
				// For example, a band of -20 to 20 with value -25 gives (-20 - (-25)) / -20 =
				// -0.25, kept negative; with 26, the weight is 6 / 20 = 0.3. A zero bound yields
				// NaN.
				_currentWeight = (_lowerBound - value) / _lowerBound;
				if (double.IsNaN(_currentWeight) || double.IsInfinity(_currentWeight))
				{
					_currentWeight = double.NaN;
				}
				else
				{
					_currentWeight = -Math.Abs(_currentWeight);
				}
			}
			else
			{
				_currentWeight = (value - _upperBound) / _upperBound;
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
