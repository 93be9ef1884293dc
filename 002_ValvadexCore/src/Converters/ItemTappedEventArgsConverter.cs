/*
 * Turns an ItemTappedEventArgs value into the tapped item for a binding. ProvideValue returns this
 * same instance, so the class also works as a markup extension and XAML can use it inline without
 * a resource entry.
 */
using System;

using Xamarin.Forms;

namespace Valvadex.Core.Converters
{
    public class ItemTappedEventArgsConverter 
                            : Xamarin.Forms.Xaml.IMarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
            var eventArgs = value as ItemTappedEventArgs;
            // A null value or a value of another type throws ArgumentException instead of
            // returning null.
            if (!(value is ItemTappedEventArgs))
                throw new ArgumentException("Expected value to be of type ItemTappedEventArgs", nameof(value));

            return eventArgs.Item;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
