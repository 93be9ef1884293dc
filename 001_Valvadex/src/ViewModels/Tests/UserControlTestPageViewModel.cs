/*
 * Holds sample values for a page of custom controls: form fields, a start time with a duration,
 * toggle flags, and map drawing settings with a list of points. Every settable property stores
 * through SetProperty, so bindings are notified only when a value actually differs. The
 * constructor fills in the sample data, the toggle commands flip pairs of flags, and EndDateTime
 * is derived from two other properties. Both OnPropertyChanged overloads pass the change to the
 * base class before doing anything else.
 */
using System;
using System.Collections.Generic;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Valvadex.ViewModels.Tests
{
    public class UserControlTestPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;

        /// <summary>
        /// Backing fields, each read and written through the property of matching name.
        /// </summary>
        private DateTime _dateTime;
        private int _height;
        private string _email;
        private string _password;
        private DateTime _startDateTime;
        private TimeSpan _duration;
        private IList<Point> _pointList;
        private Color _polylineColor;
        private int _polylineWidth;
        private bool _showCompass;
        private bool _showZoomControl;
        private bool _showUserlocation;
        private bool _showScaleBar;

        /// <summary>
        /// Two pairs of flags that the toggle commands flip.
        /// </summary>
        private bool _voiceState1;
        private bool _voiceState2;
        private bool _outdoorState1;
        private bool _outdoorState2;

        /// <summary>
        /// Map의 Polyline Width
        /// </summary>
        public int PolylineWidth
        {
            get => _polylineWidth;
            set => SetProperty(ref _polylineWidth, value);
        }

        /// <summary>
        /// Map의 Polyline Color
        /// </summary>
        public Color PolylineColor
        {
            get => _polylineColor;
            set => SetProperty(ref _polylineColor, value);
        }
        public bool ShowCompass
        {
            get => _showCompass;
            set => SetProperty(ref _showCompass, value);
        }
        public bool ShowUserLocation
        {
            get => _showUserlocation;
            set => SetProperty(ref _showUserlocation, value);
        }
        public bool ShowZoomControl
        {
            get => _showZoomControl;
            set => SetProperty(ref _showZoomControl, value);
        }
        public bool ShowScaleBar
        {
            get => _showScaleBar;
            set => SetProperty(ref _showScaleBar, value);
        }

        public DateTime DateTime
        {
            get => _dateTime;
            set => SetProperty(ref _dateTime, value);
        }

        public int Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set => SetProperty(ref _startDateTime, value);
        }

        public TimeSpan Duration
        {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }

        public bool VoiceState1
        {
            get => _voiceState1;
            set => SetProperty(ref _voiceState1, value);
        }
        public bool VoiceState2
        {
            get => _voiceState2;
            set => SetProperty(ref _voiceState2, value);
        }
        public bool OutdoorState1
        {
            get => _outdoorState1;
            set => SetProperty(ref _outdoorState1, value);
        }
        public bool OutdoorState2
        {
            get => _outdoorState2;
            set => SetProperty(ref _outdoorState2, value);
        }

        /// <summary>
        /// The getter builds a new DelegateCommand on each read; every instance flips VoiceState1,
        /// so a bound control works whichever instance it holds. The other three toggles follow the
        /// same pattern.
        /// </summary>
        public DelegateCommand ToggleVoiceState1
        {
            get => new DelegateCommand(() =>
            {
                VoiceState1 = !VoiceState1;
            });
        }

        public DelegateCommand ToggleVoiceState2
        {
            get => new DelegateCommand(() =>
            {
                VoiceState2 = !VoiceState2;
            });
        }

        public DelegateCommand ToggleOutdoorState1
        {
            get => new DelegateCommand(() =>
            {
                OutdoorState1 = !OutdoorState1;
            });
        }

        public DelegateCommand ToggleOutdoorState2
        {
            get => new DelegateCommand(() =>
            {
                OutdoorState2 = !OutdoorState2;
            });
        }

        public IList<Point> PointList
        {
            get => _pointList;
            set => SetProperty(ref _pointList, value);
        }

        /// <summary>
        /// Runs the base notification first for every property name, then checks for Email.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(Email))
            {
            }
        }

        /// <summary>
        /// Computed on each read rather than stored: a 12:35:35 start plus the 11-minute Duration
        /// gives 12:46:35. Setting StartDateTime or Duration raises change notification under those
        /// two names only.
        /// </summary>
        public DateTime EndDateTime => StartDateTime.Add(Duration);

        /// <summary>
        /// Each assignment here goes through SetProperty and raises PropertyChanged before any view
        /// has subscribed.
        /// </summary>
        public UserControlTestPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            StartDateTime = new DateTime(2018, 9, 8, 12, 35, 35);
            Duration = TimeSpan.FromMinutes(11);

            Email = "tester@mail.example";
            Password = "asdfasdfad";

            // Five sample points for PointList; the polyline color and width are set before the
            // list is assigned.
            List<Point> list = new List<Point>()
            {
                new Point(36.374148934978486, 127.38743319968331),
                new Point(36.37403959242685, 127.38656022068871),
                new Point(36.37402106735527, 127.38605195175722),
                new Point(36.37400809019253, 127.38558424365347),
                new Point(36.374028947056416, 127.38509879189033)
            };

            this.PolylineColor = Color.Red;
            this.PolylineWidth = 10;
            this.PointList = list;
        }

        /// <summary>
        /// Same order as the string overload: base notification first, then the Email check on the
        /// event's PropertyName.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            if (args.PropertyName == nameof(this.Email))
            {
            }
        }
    }
}
