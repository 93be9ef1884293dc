/*
 * Keeps the last windowSize pushed values in a queue and averages them. Every member locks the
 * queue, so pushes and reads from different threads do not interleave.
 */
using System.Collections.Generic;
using System.Linq;

namespace Valvadex.Support.Math
{
    /// <summary>
    /// 최근 windowSize개 값의 이동 평균
    /// </summary>
    public class MovingAverage
    {
        private readonly int _windowSize;
        private readonly Queue<double> _values = new Queue<double>();

        public MovingAverage(int windowSize)
        {
            _windowSize = windowSize;
        }

        public bool IsFilled
        {
            get { lock (_values) return _values.Count >= _windowSize; }
        }

        public void Push(double value)
        {
            lock (_values)
            {
                // Dropping from the front after each push keeps the queue at windowSize. With a
                // window of 3, pushing 1, 2, 3, 4 leaves 2, 3, 4, and Average gives 3.
                _values.Enqueue(value);
                while (_values.Count > _windowSize) _values.Dequeue();
            }
        }

        /// <summary>
        /// 값이 없으면 NaN
        /// </summary>
        public double Average()
        {
            lock (_values) return _values.Count == 0 ? double.NaN : _values.Average();
        }

        public void Reset()
        {
            lock (_values) _values.Clear();
        }
    }
}
