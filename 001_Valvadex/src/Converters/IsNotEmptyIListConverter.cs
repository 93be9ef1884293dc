namespace Valvadex.Converters
{
    /// <summary>
    /// XAML의 Valvadex.Converters 이름으로 쓰는 Valvadex.Core.Converters.IsNotEmptyIListConverter
    /// </summary>
    public class IsNotEmptyIListConverter : Valvadex.Core.Converters.IsNotEmptyIListConverter
    {
    }
}
