namespace Valvadex.Converters
{
    /// <summary>
    /// XAML의 Valvadex.Converters 이름으로 쓰는 Valvadex.Core.Converters.IsNotNullOrEmptyStringConverter
    /// </summary>
    public class IsNotNullOrEmptyStringConverter : Valvadex.Core.Converters.IsNotNullOrEmptyStringConverter
    {
    }
}
