/*
 * Navigation page that carries a bindable transition type, defaulting to SlideFromBottom, and
 * shows white bar text.
 */
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class AnimatableNavigationPage : NavigationPage
    {
        /// <summary>
        /// Bindable TransitionType
        /// </summary>
        public static readonly BindableProperty TransitionTypeProperty = BindableProperty.Create(nameof(TransitionType), typeof(TransitionType), typeof(AnimatableNavigationPage), TransitionType.SlideFromBottom);
        public TransitionType TransitionType
        {
            get { return (TransitionType)GetValue(TransitionTypeProperty); }
            set { SetValue(TransitionTypeProperty, value); }
        }

        /// <summary>
        /// Bar text is set to white on every instance, before any page is pushed.
        /// </summary>
        public AnimatableNavigationPage()
        {
            this.BarTextColor = Color.White;
        }
    }
}
