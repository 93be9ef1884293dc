using System;

namespace Valvadex.Support.Math
{
    /// <summary>
    /// 속도 값 (내부 단위: m/s)
    /// </summary>
    public class Speed
    {
        private readonly double _metersPerSecond;

        /// <summary>
        /// GPS가 아닌 추정으로 얻은 속도인지 여부
        /// </summary>
        public bool IsVirtual { get; set; }

        public Speed(double metersPerSecond)
        {
            _metersPerSecond = metersPerSecond;
        }

        public Speed(Distance distance, TimeSpan elapsed) : this(distance.ToMeter() / elapsed.TotalSeconds)
        {
        }

        public double ToMps() => _metersPerSecond;

        public double ToKph() => _metersPerSecond * 3.6;

        public double ToMiph() => _metersPerSecond * 3600.0 / 1609.344;

        /// <summary>
        /// 1km 당 걸리는 시간, 움직이지 않으면 null
        /// </summary>
        public TimeSpan? ToPaceKm() => ToPace(1000.0);

        /// <summary>
        /// 1mile 당 걸리는 시간, 움직이지 않으면 null
        /// </summary>
        public TimeSpan? ToPaceMi() => ToPace(1609.344);

        private TimeSpan? ToPace(double meters)
        {
            var seconds = meters / _metersPerSecond;
            if (double.IsNaN(seconds) || double.IsInfinity(seconds) || seconds <= 0)
            {
                return null;
            }

            return TimeSpan.FromSeconds(seconds);
        }
    }
}
