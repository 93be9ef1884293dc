/*
 * Base page that finds its enclosing AnimatableNavigationPage and copies its own transition type
 * into it each time it appears. OnParentSet looks only one level up. It takes a navigation-page
 * parent directly, or borrows ParentNavigationPage from a BaseContentPage or RootTabbedPage
 * parent, and clears it for any other parent. A "Transition" navigation parameter can replace the
 * page's value before it appears. As a result, the navigation page holds the value of the page
 * shown most recently.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Valvadex.Core.Views;

namespace Valvadex.Core.UserControl
{
    /// <summary>
    /// Base content pageで共通して使用するプロパティやメソッドを予めoverrideしておきます。
    /// </summary>
    public class BaseContentPage : ContentPage, INavigatingAware
    {
        public static readonly BindableProperty TransitionTypeProperty = BindableProperty.Create(nameof(TransitionType), typeof(TransitionType), typeof(AnimatableNavigationPage), TransitionType.SlideFromBottom);
        public TransitionType TransitionType
        {
            get { return (TransitionType)GetValue(TransitionTypeProperty); }
            set { SetValue(TransitionTypeProperty, value); }
        }

        public AnimatableNavigationPage ParentNavigationPage { get; private set; }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (this.Parent is AnimatableNavigationPage)
            {
                ParentNavigationPage = (AnimatableNavigationPage)this.Parent;
            }
            else if (this.Parent is BaseContentPage)
            {
                ParentNavigationPage = ((BaseContentPage)this.Parent).ParentNavigationPage;
            }
            else if (this.Parent is RootTabbedPage)
            {
                ParentNavigationPage = ((RootTabbedPage)this.Parent).ParentNavigationPage;
            }
            else
            {
                ParentNavigationPage = null;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (ParentNavigationPage != null)
            {
                ParentNavigationPage.TransitionType = this.TransitionType;
            }
        }

        /// <summary>
        /// The parameter value is cast directly, so it must be a TransitionType; navigation without
        /// the key keeps the page's current value.
        /// </summary>
        public void OnNavigatingTo(NavigationParameters parameters)
        {
            if (parameters.ContainsKey("Transition"))
            {
                this.TransitionType = (TransitionType)parameters["Transition"];
            }
        }
    }
}
