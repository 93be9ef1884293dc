/*
 * When the root tab page loads and the device reports a connection, it flushes and then
 * synchronizes Realm data through the shared sync service on the UI thread.
 */
using Prism.Navigation;
using Valvadex.Core.Database;
using Valvadex.Core.NavigationParams;
using Plugin.Connectivity;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    public class RootTabbedPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public RootTabbedPageViewModel(INavigationService navigationService) : base(navigationService)
        {

        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The work is queued on the main thread, so the returned task finishes once
                    // the work is queued, not when Flush and Sync complete; Flush is awaited
                    // before Sync starts.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await RealmSynchronizeSerivce.GetInstance().Flush();
                        await RealmSynchronizeSerivce.GetInstance().Sync();
                    });
                }
            });
        }

        public override void Destroy()
        {

        }
    }
}
