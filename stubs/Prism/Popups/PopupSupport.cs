// Stand-in for Prism.Plugin.Popups 7.x (not served here): popup pages navigated through Rg.Plugins.Popup's PopupNavigation.
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Navigation;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public static class PopupExtensions
    {
        /// <summary>Pops every popup; each is told OnNavigatedFrom and destroyed, the page below is told OnNavigatedTo.</summary>
        public static Task<INavigationResult> ClearPopupStackAsync(this INavigationService navigationService, INavigationParameters parameters = null, bool animated = true)
        {
            return ((PageNavigationService)navigationService).ClearPopupStackAsync(parameters, animated);
        }
    }

    /// <summary>Popup pages go through Rg.Plugins.Popup's PopupNavigation instead of a navigation stack.</summary>
    internal static class PopupSupport
    {
        public static bool IsPopup(Page page)
        {
            return page is PopupPage;
        }

        public static IEnumerable<Page> Stack()
        {
            return PopupNavigation.Instance.PopupStack;
        }

        public static async Task PushAsync(Page page, bool animated)
        {
            using (PageUtilities.Source())
            {
                await PopupNavigation.Instance.PushAsync((PopupPage)page, animated);
            }
        }

        public static async Task RemoveAsync(Page page, bool animated)
        {
            using (PageUtilities.Source())
            {
                await PopupNavigation.Instance.RemovePageAsync((PopupPage)page, animated);
            }
        }

        public static async Task PopAllAsync(bool animated)
        {
            using (PageUtilities.Source())
            {
                await PopupNavigation.Instance.PopAllAsync(animated);
            }
        }
    }
}

namespace Prism.Plugin.Popups
{
    public static class PopupNavigationRegistrationExtensions
    {
        /// <summary>Popup support is built into the page navigation service; this registers that service, as the plugin does.</summary>
        public static IContainerRegistry RegisterPopupNavigationService(this IContainerRegistry containerRegistry)
        {
            // Only INavigationService is registered here. The plugin also registers
            // PopupNavigation.Instance as IPopupNavigation, so in this stub nothing that resolves
            // IPopupNavigation from the container is served.
            return containerRegistry.Register(typeof(INavigationService), typeof(PageNavigationService));
        }
    }
}
