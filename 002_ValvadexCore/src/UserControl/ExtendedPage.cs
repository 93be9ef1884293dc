/*
 * Gives the base content page two bindable colors, StartColor and EndColor, which can be bound or
 * styled like any other page property. Both hold Color.Default until set.
 */
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class ExtendedPage : BaseContentPage
    {
        /// <summary>
        /// The navigation service parameter is optional with a null default, so the page can also
        /// be created with no arguments.
        /// </summary>
        public ExtendedPage(Prism.Navigation.INavigationService navigationService = null)
        {
        }

        /// <summary>
        /// Registered on ExtendedPage, so only pages of this type or derived from it carry the
        /// value.
        /// </summary>
        public static readonly BindableProperty StartColorProperty = BindableProperty.Create(
          propertyName: nameof(StartColor),
          returnType: typeof(Xamarin.Forms.Color),
          defaultValue: Xamarin.Forms.Color.Default,
          declaringType: typeof(ExtendedPage));

        public Xamarin.Forms.Color StartColor
        {
            get { return (Xamarin.Forms.Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        public static readonly BindableProperty EndColorProperty = BindableProperty.Create(
            propertyName: nameof(EndColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.Default,
            declaringType: typeof(ExtendedPage));

        public Xamarin.Forms.Color EndColor
        {
            get { return (Xamarin.Forms.Color)GetValue(EndColorProperty); }
            set { SetValue(EndColorProperty, value); }
        }
    }
}
