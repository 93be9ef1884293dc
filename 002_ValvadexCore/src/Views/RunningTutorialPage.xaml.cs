/*
 * Builds a tutorial page whose carousel presents two views in order: voice coaching first, then
 * GPS.
 */
using System.Collections.ObjectModel;
using Valvadex.Core.UserControl.Tutorial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunningTutorialPage : ContentPage
    {
        public RunningTutorialPage()
        {
            // This must run first: it loads the XAML that sets RunningTutorialCarousel, which is
            // used below.
            this.InitializeComponent();

            var childrens = new ObservableCollection<View>();
            childrens.Add(new VoiceCoachingView());
            childrens.Add(new GpsView());
            RunningTutorialCarousel.ItemsSource = childrens;
        }
    }
}
