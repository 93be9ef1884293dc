/*
 * Builds a small route map for the activity summary from the GpsList of the bound
 * DetailHistoryPageViewModel, and picks a Google or Baidu map from what the injected map extension
 * reports. OnBindingContextChanged draws at once if points are already loaded, and draws again
 * whenever GpsList changes. DrawMap returns early once MapStackLayout has any child, so only the
 * first call that has points adds a map. Both drawing paths add the map to MapStackLayout on the
 * main thread, find the smallest and largest X and Y of the points, and draw the points as a
 * polyline framed by those extremes. Tapping the title swaps the label for an editable entry, and
 * losing focus swaps it back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Core.Models;
using Valvadex.Core.Services.Map;
using Valvadex.Core.Support;
using Valvadex.Core.ViewModels;
using Valvadex.Core.Views;
using FFImageLoading.Forms;
using MR.Gestures;
using Xamarin.Forms;
using Xamarin.Forms.BaiduMaps;
using Xamarin.Forms.Xaml;
using Map = Xamarin.Forms.BaiduMaps.Map;
using Grid = Xamarin.Forms.Grid;
using Label = Xamarin.Forms.Label;
using Page = Xamarin.Forms.Page;
using Point = Xamarin.Forms.Point;
using Polyline = Xamarin.Forms.BaiduMaps.Polyline;
using BoxView = Xamarin.Forms.BoxView;

namespace Valvadex.Core.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivitySummaryView : ContentView
    {
        /// <summary>
        /// Decides which map backend DrawMap builds, and is read again on every DrawMap call.
        /// </summary>
        private readonly IMapExtension _mapExtension;
        public ActivitySummaryView(IMapExtension mapExtension)
        {
            _mapExtension = mapExtension;
            InitializeComponent();

            // Reverses TapGestureRecognizer_OnTapped: when editing ends, the entry is hidden and
            // the label is shown again.
            EntryTitle.Unfocused += (s, e) =>
            {
                EntryTitle.IsVisible = false;
                LabelTitle.IsVisible = true;
            };

            // The command gets both title controls in one anonymous object, so whatever handles it
            // can reach the entry and the label together.
            UnfocusedCommand.CommandParameter = new
            {
                Entry = EntryTitle,
                Label = LabelTitle
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Only a DetailHistoryPageViewModel context is handled, and any other context leaves
            // the view unchanged.
            if (BindingContext is DetailHistoryPageViewModel context)
            {
                // Draws now when points are already present. Otherwise the PropertyChanged handler
                // below draws once GpsList is assigned.
                if (context.GpsList != null && context.GpsList.Count > 0)
                {
                    DrawMap();
                }

                context.PropertyChanged += (sender, args) =>
                {
                    // The property is matched by a literal name, so renaming GpsList on the view
                    // model would stop this redraw.
                    if (args.PropertyName == "GpsList")
                    {
                        context.IsBusy = true;
                        DrawMap();    
                        // On Android only, after a 100 ms delay, the enclosing DetailHistoryPage
                        // is found through Parent and asked to remove its resize stack layout. The
                        // delay's continuation is not tied to the UI thread, so the page call is
                        // sent back to the main thread.
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            Task.Delay(100).ContinueWith(task =>
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
// ReSharper disable once PossibleNullReferenceException
                                    var page = Parent.FindParent<DetailHistoryPage>();
                                    page.RemoveStackLayoutForResize();    
                                });
                            });
                        }
                        
                        context.IsBusy = false;
                    }        
                };
            }   
        }

        private void DrawMap()
        {
            // A map that is already present means drawing has happened, so repeated GpsList
            // changes do not stack a second map.
            if (MapStackLayout.Children.Any())
            {
                return;
            }

            // A missing context or a null list becomes an empty list, and the count check below
            // then skips drawing.
            var gpsList = (BindingContext as DetailHistoryPageViewModel)?.GpsList ?? new List<Point>();

            if (gpsList.Count > 0)
            {
                // Any map type other than Baidu, Google included, gets a Google map.
                switch (_mapExtension.GetMapType())
                {
                    case SupportedMapType.Google:
                        DrawGoogleMap(gpsList);
                        break;
                    case SupportedMapType.Baidu:
                        DrawBaiduMap(gpsList);
                        break;
                    default:
                        DrawGoogleMap(gpsList);
                        break;
                }
            }
        }

        private void DrawBaiduMap(List<Point> gpsList)
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            var baiduMap = new Map
            {
                HeightRequest = 204,
                ZoomLevel = 18,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ShowCompass = false,
                ShowScaleBar = false,
                ShowUserLocation = false,
                ShowZoomControl = false,
                BackgroundColor = Color.Black
            };

            // The transparent BoxView is added after the map in the same grid cell, so it lies on
            // top of the map's whole area.
            var blockView = new BoxView
            {
                BackgroundColor = Color.Transparent
            };
            
            grid.Children.Add(baiduMap);
            grid.Children.Add(blockView);
            
            // The grid goes into the layout on the main thread, and the path waits for the map's
            // Loaded event before it is drawn.
            Device.BeginInvokeOnMainThread(() =>
            {
                MapStackLayout.Children.Add(grid);
            });

            baiduMap.Loaded += (sender2, args2) =>
            {
                DrawPathOnBaiduMap(baiduMap, gpsList);
            };
        }

        private async void DrawGoogleMap(List<Point> gpsList)
        {
            var googleMap = new Xamarin.Forms.GoogleMaps.Map();
            // Unlike the Baidu path, this method awaits the map being added to MapStackLayout on
            // the main thread before it configures the map.
            var taskSource = new TaskCompletionSource<bool>();

            Device.BeginInvokeOnMainThread(() =>
            {
                MapStackLayout.Children.Add(googleMap);
                taskSource.TrySetResult(true);
            });

            await taskSource.Task;
            
            // All gestures and zoom controls are turned off, so the map stays fixed on the route.
            googleMap.UiSettings.RotateGesturesEnabled = false;
            googleMap.UiSettings.ScrollGesturesEnabled = false;
            googleMap.UiSettings.ZoomControlsEnabled = false;
            googleMap.UiSettings.ZoomGesturesEnabled = false;
            
            var line = new Xamarin.Forms.GoogleMaps.Polyline()
            {
                StrokeColor = Color.FromHex("ff184f"),
                StrokeWidth = 3
            };

            // The extremes start at the opposite double limits, so the first point sets all four.
            // gpsList is never empty here because DrawMap checks its count first.
            double minLongitude = Double.MaxValue, maxLongitude = Double.MinValue;
            double minLatitude = Double.MaxValue, maxLatitude = Double.MinValue;
            foreach (var point in gpsList)
            {
                if (point.X < minLongitude)
                {
                    minLongitude = point.X;
                }

                if (point.X > maxLongitude)
                {
                    maxLongitude = point.X;
                }

                if (point.Y < minLatitude)
                {
                    minLatitude = point.Y;
                }

                if (point.Y > maxLatitude)
                {
                    maxLatitude = point.Y;
                }
                
                // X is passed as the first Position argument and Y as the second, the same order
                // used for the corners of the bounds below.
                line.Positions.Add(new Xamarin.Forms.GoogleMaps.Position(point.X, point.Y));
            }

            var b = new Xamarin.Forms.GoogleMaps.Bounds(
                new Xamarin.Forms.GoogleMaps.Position(minLongitude, minLatitude),
                new Xamarin.Forms.GoogleMaps.Position(maxLongitude, maxLatitude));
            // The camera starts fitted to the route's bounding box with 60 units of padding.
            googleMap.InitialCameraUpdate = Xamarin.Forms.GoogleMaps.CameraUpdateFactory.NewBounds(b, 60);

            Device.BeginInvokeOnMainThread(() =>
            {
                googleMap.Polylines.Add(line);
            });
        }

        private async void DrawPathOnBaiduMap(Map map, List<Point> points)
        {
            double minLongitude = Double.MaxValue, maxLongitude = Double.MinValue;
            double minLatitude = Double.MaxValue, maxLatitude = Double.MinValue;
            foreach (var point in points)
            {
                if (point.X < minLongitude)
                {
                    minLongitude = point.X;
                }

                if (point.X > maxLongitude)
                {
                    maxLongitude = point.X;
                }

                if (point.Y < minLatitude)
                {
                    minLatitude = point.Y;
                }

                if (point.Y > maxLatitude)
                {
                    maxLatitude = point.Y;
                }
            }

            // The larger of the two spans picks both the stroke width here and the zoom in
            // SetBaiduMapZoom, using the same thresholds. For example, points spanning 0.01 in X
            // and 0.003 in Y give maxDiff 0.01. That is below 0.016 but not below 0.0072, so the
            // width is 8 and the zoom is 16.
            double diffLongitude = maxLongitude - minLongitude, diffLatitude = maxLatitude - minLatitude;
            var line = new Polyline()
            {
                Color = Color.FromHex("ff184f"),
                Points = new ObservableCollection<Coordinate>(points.Select(point => new Coordinate(point.X, point.Y)))
            };

            double maxDiff = Math.Max(diffLongitude, diffLatitude);
            if (maxDiff < 0.0016)
            {
                line.Width = 10;
            }
            else if (maxDiff < 0.0072)
            {
                line.Width = 9;
            }
            else if (maxDiff < 0.016)
            {
                line.Width = 8;
            }
            else if (maxDiff < 0.072)
            {
                line.Width = 7;
            }
            else if (maxDiff < 0.16)
            {
                line.Width = 6;
            }
            else if (maxDiff < 0.72)
            {
                line.Width = 5;
            }
            else if (maxDiff < 1)
            {
                line.Width = 4;
            }
            else
            {
                line.Width = 3;
            }

            // The center is the middle of the bounding box, so X from 1.0 to 1.2 gives 1.1.
            map.Center = new Coordinate(
                (minLongitude + maxLongitude) / 2,
                (minLatitude + maxLatitude) / 2);
            await Task.Delay(300);
            // After the 300 ms pause, iOS uses a third of the chosen width, so 9 becomes 3.
            if (Device.RuntimePlatform == Device.iOS)
            {
                line.Width /= 3;
            }

            // A single point makes no line, so the polyline is added only when there are at least
            // two points. Centering and zoom still apply either way.
            if (line.Points.Count > 1)
            {
                map.Polylines.Add(line);
            }

            SetBaiduMapZoom(map, maxDiff);
        }

        /// <summary>
        /// Turns the largest coordinate span into a zoom level, where smaller spans zoom in closer:
        /// 18 below 0.0016, stepping down to 13 below 0.72, then 10 below 1, and 8 at 1 or more.
        /// </summary>
        private void SetBaiduMapZoom(Map map, double maxDiff)
        {
            if (maxDiff < 0.0016)
            {
                map.ZoomLevel = 18;
            }
            else if (maxDiff < 0.0072)
            {
                map.ZoomLevel = 17;
            }
            else if (maxDiff < 0.016)
            {
                map.ZoomLevel = 16;
            }
            else if (maxDiff < 0.072)
            {
                map.ZoomLevel = 15;
            }
            else if (maxDiff < 0.16)
            {
                map.ZoomLevel = 14;
            }
            else if (maxDiff < 0.72)
            {
                map.ZoomLevel = 13;
            }
            else if (maxDiff < 1)
            {
                map.ZoomLevel = 10;
            }
            else
            {
                map.ZoomLevel = 8;
            }
        }

        /// <summary>
        /// Puts the title into edit mode by hiding the label, showing the entry and focusing it.
        /// The entry's Unfocused handler undoes this.
        /// </summary>
        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            LabelTitle.IsVisible = false;
            EntryTitle.IsVisible = true;
            EntryTitle.Focus();
        }
    }
}
