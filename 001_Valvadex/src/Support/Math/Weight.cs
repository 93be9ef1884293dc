namespace Valvadex.Support.Math
{
    /// <summary>
    /// 무게 값 (내부 단위: 킬로그램)
    /// </summary>
    public class Weight
    {
        private readonly double _kilograms;

        public Weight(double kilograms)
        {
            _kilograms = kilograms;
        }

        public double ToPound() => _kilograms / 0.45359237;
    }
}
