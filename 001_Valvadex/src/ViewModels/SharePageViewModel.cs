/*
 * Backs a page that shows one finished run's distance, pace, time and GPS route and sends a saved
 * image through the system share sheet. Prism calls OnNavigatingTo with navigation parameters: a
 * run index loads that record's locations from Realm into GpsList and PathCollection, and the
 * distance, pace and time are copied when they are present. ShareRunning chooses an image path for
 * Android or iOS and passes it to Xamarin.Essentials Share. Cancel goes back modally, guarded
 * against double taps by _isOnNavigating.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Preferences;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Rg.Plugins;

namespace Valvadex.ViewModels
{
    public class SharePageViewModel : BindableBase, INavigationAware
    {

        private readonly INavigationService _navigationService;

        public DelegateCommand ShareCommand { get; set; }
        public DelegateCommand CancelCommand { get; set; }
        public DelegateCommand EditBackgroundCommand { get; set; }
        private bool _isOnNavigating;
        
        private List<Point> _gpsList;
        private string _filePath;
        ObservableCollection<Point> _pathCollection;

        private double _distance;
        private TimeSpan _pace;
        private TimeSpan _time;

        public double Distance
        {
            get => _distance;
            set => SetProperty(ref _distance, value);
        }

        public TimeSpan Pace
        {
            get => _pace;
            set => SetProperty(ref _pace, value);
        }

        public TimeSpan Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        /// <summary>
        /// The setter moves the CollectionChanged subscription from the old collection to the new
        /// one, so only the current collection raises PathCollection change notifications for this
        /// view model.
        /// </summary>
        public ObservableCollection<Point> PathCollection
        {
            get => _pathCollection;
            set
            {
                if (_pathCollection != null)
                {
                    _pathCollection.CollectionChanged -= PathCollectionOnCollectionChanged;
                }

                SetProperty(ref _pathCollection, value);

                if (_pathCollection != null)
                {
                    _pathCollection.CollectionChanged += PathCollectionOnCollectionChanged;
                }
            }
        }

        public List<Point> GpsList
        {
            get => _gpsList;
            set
            {
                SetProperty(ref _gpsList, value);
            }
        }
        
        /// <summary>
        /// Turns item-level changes into a property change for PathCollection, so bindings that
        /// only watch the property still redraw when points are added or removed.
        /// </summary>
        private void PathCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            RaisePropertyChanged(nameof(PathCollection));
        }

        public SharePageViewModel(INavigationService navigationService)
        {
            // These Xamarin.Essentials features have to be enabled before ShareFileRequest is
            // used, so this runs in the constructor, before ShareRunning can be invoked.
            Xamarin.Essentials.ExperimentalFeatures.Enable(Xamarin.Essentials.ExperimentalFeatures.EmailAttachments, Xamarin.Essentials.ExperimentalFeatures.ShareFileRequest);
            
            _navigationService = navigationService;
            ShareCommand = new DelegateCommand(ShareRunning);
            CancelCommand = new DelegateCommand(NavigateToGoBack);

            PathCollection = new ObservableCollection<Point>();
        }

        private async void NavigateToGoBack()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.GoBackAsync(useModalNavigation: true);
            if (!result.Success)
            {
            }
            _isOnNavigating = false;
        }

        private async void ShareRunning()
        {
            try
            {
                // On Android the image is read from the Pictures folder, and the file name gets
                // "Dark" added before the extension when PreferencesHelper.IsDark is set. iOS
                // reads from the cache directory instead; any other platform shares nothing.
                if (Device.RuntimePlatform == global::Xamarin.Forms.Device.Android)
                {
                    var darkFileName = PreferencesHelper.IsDark ? "Dark" : string.Empty;
                    _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + @"/Runspect" + darkFileName + ".png");
                    await Xamarin.Essentials.Share.RequestAsync(new ShareFileRequest
                    {
                        Title = Xamarin.Essentials.AppInfo.Name,
                        File = new ShareFile(_filePath)
                    });
                }

                if (Device.RuntimePlatform == Device.iOS)
                {
                    _filePath = Path.Combine(FileSystem.CacheDirectory + "/Runspect.png");
                    await Xamarin.Essentials.Share.RequestAsync(new ShareFileRequest
                    {
                        Title = Xamarin.Essentials.AppInfo.Name,
                        File = new ShareFile(_filePath)
                    });
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("SharePageViewmodel Exception :" + e?.ToString());
            }
        }
        
        /// <summary>
        /// Points missing latitude or longitude are dropped, and each remaining one becomes
        /// Point(latitude, longitude). For example, three locations where one has a null longitude
        /// give two points. PathCollection is then replaced with a new collection of the same
        /// points, which rewires its CollectionChanged subscription.
        /// </summary>
        private void LoadLocation(long runningRecordIndex)
        {
            using (var realm = Realm.GetInstance())
            {
                var locations = realm.Find<RunningRecord>(runningRecordIndex).Locations.ToList();

                GpsList =
                    locations.Where(location => location.Latitude.HasValue && location.Longitude.HasValue)
                        .Select(location => new Point(location.Latitude.Value, location.Longitude.Value)).ToList();
                PathCollection = new ObservableCollection<Point>(GpsList);
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Runs before the page appears. Each value is applied only when it is present with exactly
        /// the type tested: a distance passed as an int fails the double pattern and leaves
        /// Distance unchanged.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
        {
            if (parameters["RunningRecordIndex"] is long runningRecordIndex)
            {
                LoadLocation(runningRecordIndex);
            }

            if (parameters["RunningDistance"] is double distance)
            {
                Distance = distance;
            }

            if (parameters["RunningPace"] is TimeSpan pace)
            {
                Pace = pace;
            }

            if (parameters["RunningTime"] is TimeSpan time)
            {
                Time = time;
            }
        }

    }
}
