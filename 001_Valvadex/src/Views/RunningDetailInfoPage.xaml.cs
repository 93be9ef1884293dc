/*
 * Fills a carousel with four detail views, in this order: activity, running form, injury risk and
 * splits. On Android they are added in the constructor. On iOS they are added the first time the
 * page appears. The carousel is bound to an observable collection, so the later additions show up
 * without resetting ItemsSource. Every appearance then queues a resize of the activity view on the
 * main thread.
 */
using System.Collections.ObjectModel;
using Valvadex.UIComponents.RunningDetailInfoPageView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunningDetailInfoPage : ContentPage
    {
        readonly ObservableCollection<View> collection;
        /// <summary>
        /// Kept as a field so OnAppearing can resize the same activity view instance that sits in
        /// the carousel.
        /// </summary>
        readonly ActivityView _activityView;
        public RunningDetailInfoPage()
        {
            InitializeComponent();

            _activityView = new ActivityView();
            collection = new ObservableCollection<View>();
            
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                collection.Add(_activityView);
                collection.Add(new RunningFormView());
                collection.Add(new InjuryRiskView());
                collection.Add(new SplitsView());
            }
                
            CarouselViewContainer.ItemsSource = collection;
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The empty-count check stops later appearances from adding a second set of views.
            if (DeviceInfo.Platform == DevicePlatform.iOS && collection.Count == 0)
            {
                collection.Add(_activityView);
                collection.Add(new RunningFormView());
                collection.Add(new InjuryRiskView());
                collection.Add(new SplitsView());
            }
            
            Device.BeginInvokeOnMainThread(() => {
                _activityView.ResizeLayout();
            });
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
