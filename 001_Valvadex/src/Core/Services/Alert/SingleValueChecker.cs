/*
 * Turns a stream of raw readings for one metric into an on/off alert state with hysteresis.
 * PushValue keeps the last windowSize readings. Once the window is full, it averages them and
 * tests the average with the on checker while the confirmed state is off, or with the off checker
 * while it is on, and stores that checker's weight. CurrentOnState holds the latest result, while
 * BeforeOnState changes only when the caller calls ConfirmStateChange, so a difference between the
 * two marks a transition not yet announced. Reset, SetThresholdChecker, SetWindowSize and
 * PushValue share one lock over the window, the checkers and the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valvadex.Services.Alert;
using Valvadex.Services.Alert.Threshold;

namespace Valvadex.Core.Services.Alert
{

	public class SingleValueChecker
	{
		private IThresholdChecker _onChecker;
		private IThresholdChecker _offChecker;
		private readonly Queue<double> _rawQueue;
		/// <summary>
		/// Signed weight from whichever checker PushValue last used; it is NaN while the window is
		/// not yet full.
		/// </summary>
		private double _signedWeight;
		private int _windowSize;

		private readonly object _locker;

		public Valvadex.Services.Alert.AlertType Type { get; private set; }
		public bool BeforeOnState { get; private set; }
		public bool CurrentOnState { get; private set; }
		public bool IsChanged => !(BeforeOnState == CurrentOnState);

		public SingleValueChecker(Valvadex.Services.Alert.AlertType type,
		                          IThresholdChecker onChecker,
		                          IThresholdChecker offChecker)
			: this(type, 1, onChecker, offChecker)
		{
		}

		public SingleValueChecker(Valvadex.Services.Alert.AlertType type,
		                          int windowSize,
		                          IThresholdChecker onChecker,
		                          IThresholdChecker offChecker)
		{
			Type = type;
			_windowSize = windowSize;
			_locker = new object();

			_onChecker = onChecker;
			_offChecker = offChecker;
			_rawQueue = new Queue<double>(_windowSize);

			Reset();
		}

		/// <summary>
		/// Reset Threshold Status.
		/// </summary>
		public void Reset()
		{
			lock (_locker)
			{
				_rawQueue.Clear();
				_signedWeight = 0;
				BeforeOnState = false;
				CurrentOnState = false;
			}
		}

		public void SetThresholdChecker(IThresholdChecker onChecker, IThresholdChecker offChecker)
		{
			lock (_locker)
			{
				_onChecker = onChecker;
				_offChecker = offChecker;
			}
		}

		public void SetWindowSize(int size)
		{
			// Sizes of zero or below are ignored and the current window stays in use.
			if (size <= 0)
			{
				return;
			}
			lock (_locker)
			{
				_windowSize = size;
				// Shrinking drops the oldest readings until the window fits. Growing leaves the
				// window short, so PushValue reports off with a NaN weight until enough new
				// readings arrive.
				while (_rawQueue.Count > _windowSize)
				{
					_rawQueue.Dequeue();
				}
			}
		}

		public void ConfirmStateChange()
		{
			BeforeOnState = CurrentOnState;
		}

		public bool PushValue(double value)
		{
			lock (_locker)
			{
				// For example, a window of 3 holding 4, 5 and 6: pushing 7 drops 4, and the
				// average of 5, 6 and 7, which is 6, is tested.
				if (_rawQueue.Count < _windowSize)
				{
					_rawQueue.Enqueue(value);
				}
				else
				{
					_rawQueue.Dequeue();
					_rawQueue.Enqueue(value);
				}
				if (_rawQueue.Count == _windowSize)
				{
					// GetCurrentWeight must follow Check on the same checker, because the weight
					// is whatever that Check just stored.
					CurrentOnState = BeforeOnState ? _offChecker.Check(GetFilteredValues()) : _onChecker.Check(GetFilteredValues());
					_signedWeight = BeforeOnState ? _offChecker.GetCurrentWeight() : _onChecker.GetCurrentWeight();
				}
				else
				{
					CurrentOnState = false;
					_signedWeight = double.NaN;
				}
			}

			return CurrentOnState;
		}

		public double GetFilteredValues()
		{
			return _rawQueue.Average();
		}

		public double GetWeight()
		{
			return _signedWeight;
		}

		public double GetWeightAbsolute()
		{
			return Math.Abs(_signedWeight);
		}
	}
}
