// Stand-in for Mapsui.Forms 2.x (not served here): a map view that keeps its map, pins and drawables; nothing is drawn.
using System;
using System.Collections.ObjectModel;

namespace Mapsui.UI
{
    /// <summary>
    /// A map view that keeps the map, pins and drawables it is given without drawing them; setting
    /// Map runs the map's Home action at once, and ViewportInitialized fires a single time, the
    /// first time the view gets a parent.
    /// </summary>
    public interface IMapControl
    {
        Map Map { get; set; }

        event EventHandler ViewportInitialized;
    }
}

namespace Mapsui.UI.Forms
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public enum PinType
    {
        Pin,
        Icon
    }

    public class Pin
    {
        public Pin(MapView mapView)
        {
            MapView = mapView;
        }

        public MapView MapView { get; }

        public Position Position { get; set; }

        public PinType Type { get; set; }

        public string Label { get; set; }

        public float Scale { get; set; } = 1f;

        public global::Xamarin.Forms.Point Anchor { get; set; }

        public byte[] Icon { get; set; }
    }

    public abstract class Drawable
    {
        public global::Xamarin.Forms.Color StrokeColor { get; set; }

        public float StrokeWidth { get; set; }
    }

    public class Polyline : Drawable
    {
        public ObservableCollection<Position> Positions { get; } = new ObservableCollection<Position>();
    }

    public class MapView : global::Xamarin.Forms.View, IMapControl
    {
        private bool _viewportInitialized;
        private Map _map;

        public event EventHandler ViewportInitialized;

        /// <summary>Setting the map shows its home view.</summary>
        public Map Map
        {
            get { return _map; }
            set
            {
                _map = value;
                _map?.Home?.Invoke(_map);
            }
        }

        public bool IsZoomButtonVisible { get; set; } = true;

        public bool IsMyLocationButtonVisible { get; set; } = true;

        public bool IsNorthingButtonVisible { get; set; } = true;

        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public ObservableCollection<Drawable> Drawables { get; } = new ObservableCollection<Drawable>();

        /// <summary>The viewport exists once the view is in a layout.</summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null && !_viewportInitialized)
            {
                _viewportInitialized = true;
                ViewportInitialized?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
