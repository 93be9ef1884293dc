/*
 * Shows a route on a small map that takes no gestures, drawing the bound point list as a polyline
 * with start and end markers. The constructor reads a preference once and builds either a Mapsui
 * map with OpenStreetMap tiles or a Google map, never both, and adds it to MainLayout. Changes to
 * the color, width or point list all lead to RepaintMap, which clears the chosen map's drawings
 * and redraws them from the current values. Point list changes first wait on a task that completes
 * once the map view has been added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Valvadex.Services.Preferences;
using Mapsui.Projection;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocalizedMapView : ContentView
    {
        /// <summary>
        /// Color and width changes trigger a repaint right away. The width defaults to 2, and a
        /// width of 0 makes RepaintMap draw nothing.
        /// </summary>
        public static readonly BindableProperty PolylineColorProperty = BindableProperty.Create("PolylineColor", typeof(Color), typeof(LocalizedMapView), null, BindingMode.OneWay, null, PolylineColorPropertyChanged);
        public static readonly BindableProperty PolylineWidthProperty = BindableProperty.Create("PolylineWidth", typeof(int), typeof(LocalizedMapView), 2, BindingMode.OneWay, null, PolylineWidthPropertyChanged);
        public static readonly BindableProperty PointListProperty = BindableProperty.Create("PointList", typeof(IList<Point>), typeof(LocalizedMapView), null, BindingMode.OneWay, null, PointListPropertyChanged);
        /// <summary>
        /// Picks which embedded start and end images RepaintMap loads. It is a plain field, so a
        /// change takes effect only at the next repaint.
        /// </summary>
        public bool isSoul = true;

        private static void PolylineColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (LocalizedMapView)bindable;
            control.RepaintMap();
        }

        public Color PolylineColor
        {
            get { return (Color)GetValue(PolylineColorProperty); }
            set { SetValue(PolylineColorProperty, value); }
        }

        private static void PolylineWidthPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (LocalizedMapView)bindable;
            control.RepaintMap();
        }

        public int PolylineWidth
        {
            get { return (int)GetValue(PolylineWidthProperty); }
            set { SetValue(PolylineWidthProperty, value); }
        }

        private static async void PointListPropertyChanged(BindableObject bindable,
                                                              object oldvalue, object newvalue)
        {
            var control = (LocalizedMapView)bindable;
            // Waits until InitMapsuiMap or InitGoogleMap has completed the task, so the repaint
            // runs only after a map view has been created and added to the layout.
            await control._mapLoadingTcs.Task;
            control.RepaintMap();
        }

        public IList<Point> PointList
        {
            get { return (IList<Point>)GetValue(PointListProperty); }
            set { SetValue(PointListProperty, value); }
        }

        /// <summary>
        /// Read once in the constructor, it decides for the life of the control which of the two
        /// map fields is set and which branch RepaintMap takes.
        /// </summary>
        private readonly bool IsInChina;
        /// <summary>
        /// Completed after the map view is in MainLayout, and awaited by point list changes.
        /// </summary>
        private TaskCompletionSource<bool> _mapLoadingTcs;
        private readonly Map googleMap;
        private readonly Mapsui.Map mapsuiMap;
        private Mapsui.UI.Forms.MapView mapsuiView;
        private Mapsui.UI.IMapControl mapsuiControl;

        public LocalizedMapView()
        {
            InitializeComponent();
            _mapLoadingTcs = new TaskCompletionSource<bool>();
            IsInChina = PreferencesHelper.IsChina;
            if (IsInChina)
            {
                // On the Mapsui path the map gets an OpenStreetMap tile layer, but it is only
                // assigned to the view in RepaintMap.
                mapsuiMap = new Mapsui.Map();
                mapsuiMap.Layers.Add(Mapsui.Utilities.OpenStreetMap.CreateTileLayer());
                googleMap = null;
                InitMapsuiMap();
            }
            else
            {
                mapsuiMap = null;
                googleMap = new Map();
                InitGoogleMap();
            }
        }

        private void InitMapsuiMap()
        {
            // The view has a fixed height request of 320, with its zoom, location and north
            // buttons hidden.
            mapsuiView = new Mapsui.UI.Forms.MapView()
            {
                HeightRequest = 320,
                IsZoomButtonVisible = false,
                IsMyLocationButtonVisible = false,
                IsNorthingButtonVisible = false
            };
            mapsuiControl = mapsuiView;
            mapsuiControl.ViewportInitialized += Control_ViewportInitialized;
            MainLayout.Children.Add(mapsuiView);
            _mapLoadingTcs.SetResult(true);
        }
        private void Control_ViewportInitialized(object sender, EventArgs e)
        {
        }

        private void InitGoogleMap()
        {
            // Every gesture and control is turned off and the map is disabled, so the route is a
            // static preview that the user can't pan or zoom.
            googleMap.UiSettings.CompassEnabled = false;
            googleMap.UiSettings.ScrollGesturesEnabled = false;
            googleMap.UiSettings.ZoomControlsEnabled = false;
            googleMap.UiSettings.ZoomGesturesEnabled = false;
            googleMap.UiSettings.MyLocationButtonEnabled = false;
            googleMap.UiSettings.RotateGesturesEnabled = false;
            googleMap.IsEnabled = false;
            MainLayout.Children.Add(googleMap);
            _mapLoadingTcs.SetResult(true);
        }

        /// <summary>
        /// Builds the Mapsui home box from two points whose X is latitude and Y is longitude. It
        /// widens each side by 15% of the span and converts the result to spherical mercator. For
        /// example, latitudes 10 and 20 give a margin of 1.5, so the box runs from 8.5 to 21.5, and
        /// longitudes are widened the same way.
        /// </summary>
        private static Mapsui.Geometries.BoundingBox GetLimitsOfMadagaskar(Mapsui.Geometries.Point NorthEast, Mapsui.Geometries.Point SouthWest)
        {
            double km = Math.Abs((NorthEast.X - SouthWest.X) * 0.15);
            double km1 = Math.Abs((NorthEast.Y - SouthWest.Y) * 0.15);
            // FromLonLat takes longitude first, so Y and X are swapped back here.
            Mapsui.Geometries.BoundingBox bb = new Mapsui.Geometries.BoundingBox(SphericalMercator.FromLonLat(NorthEast.Y + km1, NorthEast.X + km), SphericalMercator.FromLonLat(SouthWest.Y - km1, SouthWest.X - km));
            return bb;
        }

        private void RepaintMap()
        {
            // Nothing is drawn, and nothing earlier is cleared, unless there are at least two
            // points and a nonzero width. A single point leaves the old route on screen.
            if (PointList != null && PointList.Count > 1 && PolylineWidth != 0 && !PolylineColor.Equals(null))
            {
                var positionPointList = PointList.Select(point => new Position(point.X, point.Y));
                // These bounds feed both the Mapsui home box and the Google camera. Point.X is
                // used as latitude and Point.Y as longitude throughout.
                Bounds bounds = Xamarin.Forms.GoogleMaps.Bounds.FromPositions(positionPointList);
                var assembly = typeof(LocalizedMapView).GetTypeInfo().Assembly;
                var startImageName = isSoul ? "Valvadex.RawResources.Image.Soul.startingpoint.png" : "Valvadex.RawResources.Image.Valvadex.startingpoint.png";
                var endImageName = isSoul ? "Valvadex.RawResources.Image.Soul.endingpoint.png" : "Valvadex.RawResources.Image.Valvadex.endingpoint.png";
                // Both streams are opened on every repaint. The Mapsui branch reads them as pin
                // icon bytes, and the Google branch uses them only on Android.
                var coorMapStartPointImageStream = assembly.GetManifestResourceStream(startImageName);
                var coorMapEndPointImageStream = assembly.GetManifestResourceStream(endImageName);

                if (IsInChina)
                {
                    if (mapsuiView.Drawables.Any())
                    {
                        mapsuiView.Drawables.Clear();
                    }
                    if (mapsuiView.Pins.Any())
                    {
                        mapsuiView.Pins.Clear();
                    }

                    // The Google Bounds corners are reused here, with latitude placed in X to
                    // match GetLimitsOfMadagaskar.
                    var mapsuiBound = GetLimitsOfMadagaskar(new Mapsui.Geometries.Point(bounds.NorthEast.Latitude, bounds.NorthEast.Longitude), new Mapsui.Geometries.Point(bounds.SouthWest.Latitude, bounds.SouthWest.Longitude));
                    // Home tells Mapsui to fit the enlarged box when the map is shown.
                    mapsuiMap.Home = navigator => navigator.NavigateTo(mapsuiBound, Mapsui.Utilities.ScaleMethod.Fill);
                    mapsuiControl.Map = mapsuiMap;
                    var startImage = coorMapStartPointImageStream.ToBytes();
                    var endImage = coorMapEndPointImageStream.ToBytes();
                    // The start and end pins sit on the first and last points and are drawn at
                    // half size.
                    var startPin = new Mapsui.UI.Forms.Pin(mapsuiView)
                    {
                        Position = new Mapsui.UI.Forms.Position(PointList.First().X, PointList.First().Y),
                        Type = Mapsui.UI.Forms.PinType.Icon,
                        Label = "Start",
                        Scale = 0.5f,
                        Anchor = new Point(0.0, 0.5),
                        Icon = startImage
                    };
                    var endPin = new Mapsui.UI.Forms.Pin(mapsuiView)
                    {
                        Position = new Mapsui.UI.Forms.Position(PointList.Last().X, PointList.Last().Y),
                        Type = Mapsui.UI.Forms.PinType.Icon,
                        Label = "End",
                        Scale = 0.5f,
                        Anchor = new Point(0.0, 0.5),
                        Icon = endImage
                    };
                    // The polyline follows every point in list order.
                    var polyLine = new Mapsui.UI.Forms.Polyline { StrokeColor = PolylineColor, StrokeWidth = PolylineWidth };
                    foreach (Point p in PointList)
                    {
                        polyLine.Positions.Add(new Mapsui.UI.Forms.Position(p.X, p.Y));
                    }
                    mapsuiView.Pins.Add(startPin);
                    mapsuiView.Pins.Add(endPin);
                    mapsuiView.Drawables.Add(polyLine);
                }
                else
                {
                    if (googleMap.Polylines.Any()) googleMap.Polylines.Clear();
                    if (googleMap.Pins.Any()) googleMap.Pins.Clear();
                    // A padding of 60 keeps the route off the map edges. The initial update covers
                    // the first layout, and MoveCamera below covers later repaints.
                    googleMap.InitialCameraUpdate = CameraUpdateFactory.NewBounds(bounds, 60);
                    var polyLine = googleMap.Polylines.FirstOrDefault() ?? new Polyline { StrokeColor = PolylineColor, StrokeWidth = PolylineWidth };
                    polyLine.Positions.Clear();

                    foreach (var point in positionPointList)
                    {
                        polyLine.Positions.Add(point);
                    }

                    var startPin =
                            new Pin
                            {
                                Type = PinType.Place,
                                Position = positionPointList.First(),
                                Label = "",
                                Anchor = new Point(0.5, 0.5),
                                Icon = BitmapDescriptorFactory.FromBundle("startingpoint.png"),
                                IsDraggable = false
                            };
                    var endPin =
                            new Pin
                            {
                                Type = PinType.Generic,
                                Position = positionPointList.Last(),
                                Label = "",
                                Anchor = new Point(0.5, 0.5),
                                Icon = BitmapDescriptorFactory.FromBundle("endingpoint.png"),
                                IsDraggable = false
                            };

                    // On Android the bundle icons are replaced by the embedded images chosen by
                    // isSoul, while other platforms keep the bundle images.
                    if (Device.RuntimePlatform == "Android")
                    {
                        startPin.Icon = BitmapDescriptorFactory.FromStream(coorMapStartPointImageStream);
                        endPin.Icon = BitmapDescriptorFactory.FromStream(coorMapEndPointImageStream);
                    }

                    // The polyline list was cleared above, so this block adds the line and both
                    // pins and then moves the camera to the bounds.
                    if (googleMap.Polylines.Count == 0)
                    {
                        googleMap.Polylines.Add(polyLine);
                        googleMap.Pins.Add(startPin);
                        googleMap.Pins.Add(endPin);
                        googleMap.MoveCamera(CameraUpdateFactory.NewBounds(bounds, 60));
                    }
                }
            }
        }
    }
}
