/*
 * Builds the app's bottom-tabbed root page with a near-black tab bar and tracks the animatable
 * navigation page above it. Each time the page gets a parent, OnParentSet finds that navigation
 * page directly, or copies the one its parent content page or parent tabbed page already found, so
 * nested pages share one reference.
 */
using Naxam.Controls.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Valvadex.Core.UserControl;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RootTabbedPage : BottomTabbedPage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RootTabbedPage()
		{
            InitializeComponent();

            BarBackgroundColor = Color.FromRgb(10, 10, 10);

            NavigationPage parentNavigationPage = this.Parent as NavigationPage;
            if ( null != parentNavigationPage )
            {
                // Only Android gets the parent bar colors; other platforms keep their defaults.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        parentNavigationPage.BarBackgroundColor = Color.FromRgb(10, 10, 10);
                        parentNavigationPage.BarTextColor = Color.White;
                        break;
                }
            }
        }

        /// <summary>
        /// 親ページ( rootであるスコープを指定できるプロパティが真になっている Navigationpage) のプロパティ
        /// </summary>
        public Valvadex.Core.UserControl.AnimatableNavigationPage ParentNavigationPage { get; private set; }

        /// <summary>
        /// 親が変更された時に呼ばれる
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();

            // The checks run in order and stop at the first match, so a direct navigation parent
            // wins.
            var parentPage = Parent as Valvadex.Core.UserControl.AnimatableNavigationPage;
            if ( null != parentPage )
            {
                ParentNavigationPage = parentPage;
                return;
            }

            var parentBasePage = Parent as Valvadex.Core.UserControl.BaseContentPage;
            if ( null != parentBasePage )
            {
                // Takes the value the parent already resolved, which may itself be null.
                ParentNavigationPage = parentBasePage.ParentNavigationPage;
                return;
            }

            var parentTabbedPage = Parent as RootTabbedPage;
            if ( null != parentTabbedPage )
            {
                ParentNavigationPage = parentTabbedPage.ParentNavigationPage;
                return;
            }

            // Any other parent type, or no parent, clears the reference.
            ParentNavigationPage = null;
        }

    }
}
