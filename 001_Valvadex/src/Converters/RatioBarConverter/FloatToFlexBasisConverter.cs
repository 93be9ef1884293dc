/*
 * Converts a 0–1 ratio into a relative FlexBasis so FlexLayout children can size the parts of a
 * ratio bar.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Valvadex.Converters.RatioBarConverter
{
    /// <summary>
    /// 0 ~ 1 비율을 상대 FlexBasis로
    /// </summary>
    public class FloatToFlexBasisConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The true flag makes the basis relative, so 0.25 takes a quarter of the main axis.
            // System.Convert is qualified because the method name Convert hides the class.
            return new FlexBasis(System.Convert.ToSingle(value), true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
