// Stand-in for Mapsui 2.x (not served here): the map, its layers and home view, geometry and the spherical-mercator projection.
using System;
using System.Collections.Generic;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Utilities;

namespace Mapsui
{
    /// <summary>
    /// Models a map as a list of layers plus a Home action, where navigating only records the
    /// requested extent; tile layers carry a name and fetch nothing, and the projection turns
    /// degrees of longitude and latitude into spherical-mercator metres on a sphere of the given
    /// radius.
    /// </summary>
    public interface INavigator
    {
        void NavigateTo(BoundingBox extent, ScaleMethod scaleMethod);
    }

    public class Map : INavigator
    {
        public IList<ILayer> Layers { get; } = new List<ILayer>();

        /// <summary>Sets the map's view when it is shown (the view the map navigates to).</summary>
        public Action<INavigator> Home { get; set; }

        public BoundingBox Extent { get; private set; }

        public void NavigateTo(BoundingBox extent, ScaleMethod scaleMethod)
        {
            // Only the extent is kept; scaleMethod is ignored in this stub, so Fit and Fill give
            // the same result, unlike Mapsui, where the method decides how the extent fits the
            // viewport.
            Extent = extent;
        }
    }
}

namespace Mapsui.Layers
{
    public interface ILayer
    {
        string Name { get; }
    }

    public class TileLayer : ILayer
    {
        public TileLayer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Mapsui.Utilities
{
    public enum ScaleMethod
    {
        Fill,
        Fit
    }

    public static class OpenStreetMap
    {
        /// <summary>No tile is fetched here: the layer only names its source.</summary>
        public static TileLayer CreateTileLayer()
        {
            return new TileLayer("OpenStreetMap");
        }
    }
}

namespace Mapsui.Geometries
{
    public class Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }

    public class BoundingBox
    {
        public BoundingBox(Point first, Point second)
        {
            Min = new Point(Math.Min(first.X, second.X), Math.Min(first.Y, second.Y));
            Max = new Point(Math.Max(first.X, second.X), Math.Max(first.Y, second.Y));
        }

        public Point Min { get; }

        public Point Max { get; }
    }
}

namespace Mapsui.Projection
{
    public static class SphericalMercator
    {
        private const double Radius = 6378137;

        public static Point FromLonLat(double lon, double lat)
        {
            var x = lon * Math.PI / 180 * Radius;
            var y = Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) * Radius;
            return new Point(x, y);
        }
    }
}
