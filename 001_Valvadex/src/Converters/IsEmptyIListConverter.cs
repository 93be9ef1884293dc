namespace Valvadex.Converters
{
    /// <summary>
    /// XAML의 Valvadex.Converters 이름으로 쓰는 Valvadex.Core.Converters.IsEmptyIListConverter
    /// </summary>
    public class IsEmptyIListConverter : Valvadex.Core.Converters.IsEmptyIListConverter
    {
    }
}
