/*
 * Immutable length value stored in meters. The From factories convert feet and inches into meters,
 * and the To methods divide back out to the requested unit.
 */
namespace Valvadex.Support.Math
{
    /// <summary>
    /// 거리 값 (내부 단위: 미터)
    /// </summary>
    public class Distance
    {
        /// <summary>
        /// These are the exact definitions: 1 mile is 1609.344 m, 1 foot is 0.3048 m, and 1 inch is
        /// 0.0254 m.
        /// </summary>
        private const double MetersPerMile = 1609.344;
        private const double MetersPerFoot = 0.3048;
        private const double MetersPerInch = 0.0254;

        private readonly double _meters;

        public Distance(double meters)
        {
            _meters = meters;
        }

        public static Distance FromMeter(double meters) => new Distance(meters);

        public static Distance FromFeets(double feets) => new Distance(feets * MetersPerFoot);

        public static Distance FromInches(double inches) => new Distance(inches * MetersPerInch);

        /// <summary>
        /// 미터 값 (피커 표시 바인딩용)
        /// </summary>
        public double Meter => _meters;

        public double ToMeter() => _meters;

        public double ToKiloMeter() => _meters / 1000.0;

        public double ToMiles() => _meters / MetersPerMile;

        public double ToFeets() => _meters / MetersPerFoot;

        public double ToCentimeter() => _meters * 100.0;

        public double ToInches() => _meters / MetersPerInch;

        /// <summary>
        /// 5'11" 형식의 문자열
        /// </summary>
        public string ToFeetInchString()
        {
            // Rounds to whole inches before splitting into feet and inches. For example, 1.80 m is
            // 70.87 inches, which rounds to 71, and 71 / 12 = 5 with remainder 11 gives 5'11".
            var totalInches = (int) System.Math.Round(ToInches());
            return $"{totalInches / 12}'{totalInches % 12}\"";
        }

        /// <summary>
        /// 미터 값, 현재 문화권 형식 (float.Parse 로 되읽는다)
        /// </summary>
        public override string ToString() => _meters.ToString();
    }
}
