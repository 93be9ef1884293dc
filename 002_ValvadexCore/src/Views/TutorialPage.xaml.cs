/*
 * Builds a three-page tutorial carousel (welcome, Bluetooth connection, device registration) and,
 * once the page appears, queues a main-thread change that lets the carousel fill the remaining
 * vertical space.
 */
using Valvadex.Core.UserControl;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using Valvadex.Core.UserControl.Tutorial;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialPage : BaseContentPage
    {
        public TutorialPage()
        {
            this.InitializeComponent();            
            // The carousel shows its pages in the order of these Add calls.
            ObservableCollection<View> list = new ObservableCollection<View>();
            list.Add(new WelcomeTutorialView());
            list.Add(new ConnectBluetoothView());
            list.Add(new RegisterDeviceView());
            TutorialCarousel.ItemsSource = list;
        }

        public void RemoveStackLayoutForResize()
        {
            TutorialCarousel.VerticalOptions = LayoutOptions.FillAndExpand;
        }

        protected override void OnAppearing()
        {      
            base.OnAppearing();
            // Posting to the main thread lets the resize run after OnAppearing returns.
            Device.BeginInvokeOnMainThread(async () =>
            {
                RemoveStackLayoutForResize();
            });
        }
    }  
}
