// Stand-in for Xamarin.Forms.BaiduMaps (not served here): a map view that keeps its lines, centre and zoom; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.BaiduMaps
{
    public struct Coordinate
    {
        public Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public class Polyline
    {
        public Color Color { get; set; }

        public int Width { get; set; }

        public ObservableCollection<Coordinate> Points { get; set; } = new ObservableCollection<Coordinate>();
    }

    public class Map : View
    {
        private bool _loaded;

        /// <summary>Raised once, when the map is first put in a layout, from the main queue (that is when a map has loaded).</summary>
        public event EventHandler Loaded;

        public float ZoomLevel { get; set; }

        public Coordinate Center { get; set; }

        public bool ShowCompass { get; set; }

        public bool ShowScaleBar { get; set; }

        public bool ShowUserLocation { get; set; }

        public bool ShowZoomControl { get; set; }

        public IList<Polyline> Polylines { get; } = new ObservableCollection<Polyline>();

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null && !_loaded)
            {
                _loaded = true;
                Device.BeginInvokeOnMainThread(() => Loaded?.Invoke(this, EventArgs.Empty));
            }
        }
    }
}
