/*
 * Extension methods that show fixed alert dialogs with titles, messages and button labels from the
 * text resources.
 */
using System;
using System.Threading.Tasks;
using Valvadex.TextResources;
using Prism.Services;
using Xamarin.Forms;

namespace Valvadex.Support.Extensions
{
    public static class PageDialogServiceExtension
    {
        /// <summary>
        /// This is async void, so callers cannot await it or catch its exceptions; it shows the
        /// network-off message with a single OK button.
        /// </summary>
        public static async void ShowNetworkOffAlert(this IPageDialogService dialogService)
        {
            await dialogService.DisplayAlertAsync(TextResource.Common_DialogNetworkNotConnectedTitle,
                TextResource.Common_DialogNetworkNotConnectedContent,
                TextResource.Common_OK);
        }

        /// <summary>
        /// Returns true when the skip-all button is pressed and false on cancel.
        /// </summary>
        public static async Task<bool> ShowTutorialSkipAlert(this IPageDialogService dialogService)
        {
            return await dialogService.DisplayAlertAsync(TextResource.Common_DialogSkipSetupTitle,
                TextResource.Common_DialogSkipSetupContent,
                TextResource.Common_DialogSkipSetupSkipAll,
                TextResource.Common_Cancel);
        }
    }
}
