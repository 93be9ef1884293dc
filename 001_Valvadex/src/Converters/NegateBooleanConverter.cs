namespace Valvadex.Converters
{
    /// <summary>
    /// XAML의 Valvadex.Converters 이름으로 쓰는 Valvadex.Core.Converters.NegateBooleanConverter
    /// </summary>
    public class NegateBooleanConverter : Valvadex.Core.Converters.NegateBooleanConverter
    {
    }
}
