// Stand-in for Xamarin.Forms.GoogleMaps (not served here): a map view that keeps its pins, lines and camera; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Xamarin.Forms.GoogleMaps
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

    public sealed class Bounds
    {
        public Bounds(Position southWest, Position northEast)
        {
            SouthWest = southWest;
            NorthEast = northEast;
        }

        public Position SouthWest { get; }

        public Position NorthEast { get; }

        public static Bounds FromPositions(IEnumerable<Position> positions)
        {
            var list = positions.ToList();
            if (list.Count == 0)
            {
                throw new ArgumentException("No position given.", nameof(positions));
            }
            return new Bounds(
                new Position(list.Min(p => p.Latitude), list.Min(p => p.Longitude)),
                new Position(list.Max(p => p.Latitude), list.Max(p => p.Longitude)));
        }
    }

    public sealed class CameraUpdate
    {
        internal CameraUpdate(Bounds bounds, int padding)
        {
            Bounds = bounds;
            Padding = padding;
        }

        public Bounds Bounds { get; }

        public int Padding { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewBounds(Bounds bounds, int padding)
        {
            return new CameraUpdate(bounds, padding);
        }
    }

    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(string bundleName, Stream stream)
        {
            BundleName = bundleName;
            Stream = stream;
        }

        public string BundleName { get; }

        public Stream Stream { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBundle(string bundleName)
        {
            return new BitmapDescriptor(bundleName, null);
        }

        public static BitmapDescriptor FromStream(Stream stream)
        {
            return new BitmapDescriptor(null, stream);
        }
    }

    public enum PinType
    {
        Generic,
        Place
    }

    public class Pin
    {
        public PinType Type { get; set; }

        public Position Position { get; set; }

        public string Label { get; set; }

        public Point Anchor { get; set; }

        public BitmapDescriptor Icon { get; set; }

        public bool IsDraggable { get; set; }
    }

    public class Polyline
    {
        public Color StrokeColor { get; set; }

        public float StrokeWidth { get; set; }

        public IList<Position> Positions { get; } = new List<Position>();
    }

    public sealed class UiSettings
    {
        public bool CompassEnabled { get; set; }

        public bool ScrollGesturesEnabled { get; set; }

        public bool ZoomControlsEnabled { get; set; }

        public bool ZoomGesturesEnabled { get; set; }

        public bool MyLocationButtonEnabled { get; set; }

        public bool RotateGesturesEnabled { get; set; }
    }

    /// <summary>
    /// Pins, polylines and settings are only kept in lists and flags; the library draws them on a
    /// Google map and lets the settings govern gestures and buttons.
    /// </summary>
    public class Map : View
    {
        private CameraUpdate _camera;

        public UiSettings UiSettings { get; } = new UiSettings();

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public IList<Polyline> Polylines { get; } = new ObservableCollection<Polyline>();

        public CameraUpdate InitialCameraUpdate { get; set; }

        /// <summary>The camera the map shows: the last one moved to, else the initial one.</summary>
        public CameraUpdate Camera => _camera ?? InitialCameraUpdate;

        /// <summary>
        /// Only remembers the update for Camera, where the library moves the shown map to it.
        /// </summary>
        public void MoveCamera(CameraUpdate cameraUpdate)
        {
            _camera = cameraUpdate;
        }
    }
}
