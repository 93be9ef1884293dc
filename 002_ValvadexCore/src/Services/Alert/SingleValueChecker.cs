/*
 * Tracks whether one metric is abnormal. It averages a sliding window of the metric's values and
 * picks one of two threshold checkers based on the state the caller last confirmed. CurrentOnState
 * is recomputed on every push, while BeforeOnState changes only through ConfirmStateChange, so the
 * pair shows a change the caller has not yet acknowledged.
 */
using System.Collections.Generic;
using System.Linq;
using Prism.Events;

namespace Valvadex.Core.Services.Alert
{
    public class SingleValueChecker
    {
        public AlertType Type { get; private set; }

        /// <summary>
        /// This is the confirmed state, and it also decides which threshold checker PushValue uses.
        /// </summary>
        public bool BeforeOnState { get; private set; }

        public bool CurrentOnState { get; private set; }

        public bool IsChanged { get => BeforeOnState != CurrentOnState; }

        private readonly IThresholdChecker _onChecker;
        private readonly IThresholdChecker _offChecker;

        private readonly Queue<double> _rawQueue;

        private double _signedWeight;

        private readonly int _windowSize;

        private readonly object _locker;

        public SingleValueChecker(AlertType type, IThresholdChecker onChecker, IThresholdChecker offChecker) : this(type, 1, onChecker, offChecker)
        {
        }

        /// <summary>
        /// windowSize must be at least 1: with 0, the first push would dequeue from an empty queue
        /// and throw.
        /// </summary>
        public SingleValueChecker(AlertType type, int windowSize, IThresholdChecker onChecker, IThresholdChecker offChecker)
        {
            Type = type;
            _windowSize = windowSize;
            _locker = new object();
            _onChecker = onChecker;
            _offChecker = offChecker;
            _rawQueue = new Queue<double>(_windowSize);
            Reset();
        }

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

        public void ConfirmStateChange()
        {
            BeforeOnState = CurrentOnState;
        }

        public bool PushValue(double value)
        {
            lock (_locker)
            {
                // Only the last _windowSize values are kept. Example with a window of 2: pushing
                // 2.0, 4.0 and 5.0 leaves {4.0, 5.0}, which averages to 4.5.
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
                    // While confirmed on, the off checker's result becomes the new state, so a
                    // true result keeps the alert on.
                    if (BeforeOnState)
                    {
                        CurrentOnState = _offChecker.Check(GetFilteredValues());
                        _signedWeight = _offChecker.GetCurrentWeight();
                    }
                    else
                    {
                        CurrentOnState = _onChecker.Check(GetFilteredValues());
                        _signedWeight = _onChecker.GetCurrentWeight();
                    }
                }
                else
                {
                    // Until the window fills, the metric reads as normal and its weight as NaN.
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
            return System.Math.Abs(_signedWeight);
        }
    }
}
