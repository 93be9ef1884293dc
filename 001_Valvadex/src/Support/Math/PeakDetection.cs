/*
 * Elevation gain and loss using a threshold as hysteresis, so swings smaller than the threshold
 * are ignored.
 */
using System.Collections.Generic;

namespace Valvadex.Support.Math
{
    public static class PeakDetection
    {
        /// <summary>
        /// 고도 값에서 threshold 이상 바뀌는 골과 봉우리를 찾아 누적 상승(gain)과 누적 하강(loss, 음수)을 구한다.
        /// </summary>
        public static void PeakDetectElevation(List<double> values, double threshold, out double gain, out double loss)
        {
            gain = 0;
            loss = 0;
            if (values.Count == 0)
            {
                gain = double.NaN;
                loss = double.NaN;
                return;
            }

            // Until the first move of at least threshold, direction stays 0 while min and max
            // track the range so far. The first leg therefore starts from that min or max, not
            // from values[0]; a rise is tested before a fall.
            var min = values[0];
            var max = values[0];
            var extreme = values[0];
            var candidate = values[0];
            var direction = 0;
            // After that, extreme is the last confirmed turning point and candidate is the
            // furthest point since. A reversal of at least threshold from candidate confirms
            // candidate as the next turning point and adds the finished leg to gain or loss.
            foreach (var value in values)
            {
                if (direction == 0)
                {
                    min = System.Math.Min(min, value);
                    max = System.Math.Max(max, value);
                    if (value - min >= threshold)
                    {
                        extreme = min;
                        candidate = value;
                        direction = 1;
                    }
                    else if (max - value >= threshold)
                    {
                        extreme = max;
                        candidate = value;
                        direction = -1;
                    }
                }
                else if (direction > 0)
                {
                    if (value > candidate) candidate = value;
                    else if (candidate - value >= threshold)
                    {
                        gain += candidate - extreme;
                        extreme = candidate;
                        candidate = value;
                        direction = -1;
                    }
                }
                else
                {
                    if (value < candidate) candidate = value;
                    else if (value - candidate >= threshold)
                    {
                        loss -= extreme - candidate;
                        extreme = candidate;
                        candidate = value;
                        direction = 1;
                    }
                }
            }

            // The last leg is added without needing a reversal, since it is already at least
            // threshold long. Example with threshold 2 over 0, 3, 1, 5, 2: gain is 3 + 4 = 7 and
            // loss is -2 - 3 = -5. If no move reaches threshold, both stay 0.
            if (direction > 0) gain += candidate - extreme;
            else if (direction < 0) loss -= extreme - candidate;
        }
    }
}
