/*
 * Builds a page whose carousel shows four summary views, the first needing the map extension given
 * to the constructor. The views are created once and bound as the carousel's item source.
 */
using System.Collections.ObjectModel;
using Valvadex.Core.Services.Map;
using Valvadex.Core.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailHistoryPage : BaseContentPage
    {
        public DetailHistoryPage(IMapExtension mapExtension)
        {
            InitializeComponent();
            ObservableCollection<View> _CarouselViewSourceItems = new ObservableCollection<View>();
            _CarouselViewSourceItems.Add(new ActivitySummaryView(mapExtension));
            _CarouselViewSourceItems.Add(new RunningFormSummaryView());
            _CarouselViewSourceItems.Add(new InjuryRiskSummaryPage());
            _CarouselViewSourceItems.Add(new SplitSummaryView());
            CarouselViewContainer.ItemsSource = _CarouselViewSourceItems;
        }

        public void RemoveStackLayoutForResize()
        {
            // Setting true first means the false that follows is a real change even if the layout
            // was already hidden, so a visibility change is raised either way.
            StackLayoutForResize.IsVisible = true;
            StackLayoutForResize.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Only on iOS is the carousel shown each time the page appears.
            if (Device.RuntimePlatform == "iOS")
            {
                CarouselViewContainer.IsVisible = true;
            }
        }
    }
}
