/*
 * Turns taps on the slowest-pace and fastest-pace rows into navigation commands on the bound
 * PaceAlertPageViewModel. The TouchCompleted handlers act only on Android and the MR.Gestures tap
 * handlers act only on iOS, so each platform is served by one pair. A row opens its setting page
 * only when the overall pace alert flag and that row's own flag are both enabled; otherwise the
 * tap is ignored.
 */
using Valvadex.ViewModels.RunTabOptions;

using MR.Gestures;

using TouchEffect.EventArgs;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views.RunTabOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaceAlertPage
    {
        public PaceAlertPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Android path for the slowest-pace row. On iOS it does nothing, and
        /// OnSlowestPaceTappedGesture handles the tap instead.
        /// </summary>
        void OnSlowestPaceTapped(VisualElement sender, TouchCompletedEventArgs args)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                PaceAlertPageViewModel viewModel = BindingContext as PaceAlertPageViewModel;
                // Both the master switch and the slowest-pace switch must be on; if either is off,
                // the setting page is not opened.
                if (!viewModel.SlowestPaceAlertEnabled || !viewModel.PaceAlertEnabled)
                    return;
                viewModel?.NavigateToSlowestPaceSettingPageCommand.Execute();
            }
        }

        void OnFastestPaceTapped(VisualElement sender, TouchCompletedEventArgs args)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                PaceAlertPageViewModel viewModel = BindingContext as PaceAlertPageViewModel;
                if (!viewModel.FastestPaceAlertEnabled || !viewModel.PaceAlertEnabled)
                    return;
                viewModel?.NavigateToFastestPaceSettingPageCommand.Execute();
            }
        }

        /// <summary>
        /// iOS counterpart of OnSlowestPaceTapped, with the same two-flag check.
        /// </summary>
        void OnSlowestPaceTappedGesture(object sender, TapEventArgs e)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                PaceAlertPageViewModel viewModel = BindingContext as PaceAlertPageViewModel;
                if (!viewModel.SlowestPaceAlertEnabled || !viewModel.PaceAlertEnabled)
                    return;
                viewModel?.NavigateToSlowestPaceSettingPageCommand.Execute();
            }
        }

        /// <summary>
        /// iOS counterpart of OnFastestPaceTapped.
        /// </summary>
        void OnFastestPaceTappedGesture(object sender, TapEventArgs e)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                PaceAlertPageViewModel viewModel = BindingContext as PaceAlertPageViewModel;
                if (!viewModel.FastestPaceAlertEnabled || !viewModel.PaceAlertEnabled)
                    return;
                viewModel?.NavigateToFastestPaceSettingPageCommand.Execute();
            }
        }
    }
}
