/*
 * Renders a square share image of a recorded route and writes it to a PNG file. Binding
 * PathCollection, IsDark, Distance, Pace or Time, or changing the points collection, requests a
 * repaint. Each paint builds its own 1400×1400 offscreen surface instead of drawing on the view's
 * canvas. ConvertDrawablePoint projects the points into a fitted box, and CreatePath joins them
 * into a polyline. A placeholder picture stands in when no points remain, and the logo and three
 * metric columns are drawn on top. The PNG then goes to a platform-specific path, and IsDone is
 * set to true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Essentials;
using Valvadex.Services.Preferences;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Valvadex.Support.Math;
using Valvadex.Converters;
using ImTools;
using Valvadex.TextResources;

namespace Valvadex.UserControls
{
    public class GeoPathImage : SKCanvasView
    {
        public ObservableCollection<Point> PathCollection
        {
            get { return (ObservableCollection<Point>)GetValue(PathCollectionProperty); }
            set { SetValue(PathCollectionProperty, value); }
        }

        public static readonly BindableProperty PathCollectionProperty = BindableProperty.Create(
            nameof(PathCollection),
            typeof(ObservableCollection<Point>),
            typeof(GeoPathImage),
            new ObservableCollection<Point>(),
            BindingMode.OneWay, propertyChanged: PathCollectionPropertyChanged);

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one, so
        /// later adds and removes also trigger a repaint. Replacing the collection itself triggers
        /// one immediately.
        /// </summary>
        private static void PathCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            GeoPathImage geoPathImage = bindable as GeoPathImage;
            ObservableCollection<Point> oldCollection = oldValue as ObservableCollection<Point>;
            ObservableCollection<Point> newCollection = newValue as ObservableCollection<Point>;

            if (oldCollection != null && geoPathImage != null)
            {
                oldCollection.CollectionChanged -= geoPathImage.OnPathCollectionChanged;
            }

            if (newCollection != null && geoPathImage != null)
            {
                newCollection.CollectionChanged += geoPathImage.OnPathCollectionChanged;
            }

            geoPathImage?.InvalidateSurface();
        }

        /// <summary>
        /// Two-way, so the true set once the file is written flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty IsDoneProperty = BindableProperty.Create(
            nameof(IsDone),
            typeof(bool),
            typeof(GeoPathImage),
            false,
            BindingMode.TwoWay);

        public bool IsDone {
            get { return (bool)GetValue(IsDoneProperty); }
            set { SetValue(IsDoneProperty, value); }
        }

        public bool IsDark{
            get { return (bool)GetValue(IsDarkProperty); }
            set { SetValue(IsDarkProperty, value); }
        }

        public static readonly BindableProperty IsDarkProperty = BindableProperty.Create(
            nameof(IsDark),
            typeof(bool),
            typeof(GeoPathImage),
            false,
            propertyChanged: IsDarkPropertyChanged);
            

        /// <summary>
        /// Requests a repaint so the background, route and text colors and the logo variant follow
        /// the new theme.
        /// </summary>
        private static void IsDarkPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            GeoPathImage geoPathImage = bindable as GeoPathImage;
            ObservableCollection<bool> oldCollection = oldValue as ObservableCollection<bool>;
            ObservableCollection<bool> newCollection = newValue as ObservableCollection<bool>;

            if (oldCollection != null && geoPathImage != null)
            {
                oldCollection.CollectionChanged -= geoPathImage.OnPathCollectionChanged;
            }

            if (newCollection != null && geoPathImage != null)
            {
                newCollection.CollectionChanged += geoPathImage.OnPathCollectionChanged;
            }

            geoPathImage?.InvalidateSurface();
        }

        public static readonly BindableProperty DistanceProperty = BindableProperty.Create(
            nameof(Distance),
            typeof(double),
            typeof(GeoPathImage),
            0.0,
            BindingMode.OneWay,
            propertyChanged: RecordCollectionPropertyChanged);

        public double Distance
        {
            get { return (double)GetValue(DistanceProperty); }
            set { SetValue(DistanceProperty, value); }
        }

        public static readonly BindableProperty PaceProperty = BindableProperty.Create(
            nameof(Pace),
            typeof(TimeSpan),
            typeof(GeoPathImage),
            new TimeSpan(),
            BindingMode.OneWay,
            propertyChanged: RecordCollectionPropertyChanged);

        public TimeSpan Pace
        {
            get { return (TimeSpan)GetValue(PaceProperty); }
            set { SetValue(PaceProperty, value); }
        }

        public static readonly BindableProperty TimeProperty = BindableProperty.Create(
            nameof(Time),
            typeof(TimeSpan),
            typeof(GeoPathImage),
            new TimeSpan(),
            BindingMode.OneWay,
            propertyChanged: RecordCollectionPropertyChanged);

        public TimeSpan Time
        {
            get { return (TimeSpan)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// Distance, Pace and Time share this callback, so a change to any of them repaints the
        /// metric text.
        /// </summary>
        private static void RecordCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            GeoPathImage geoPathImage = bindable as GeoPathImage;
            ObservableCollection<long> oldCollection = oldValue as ObservableCollection<long>;
            ObservableCollection<long> newCollection = newValue as ObservableCollection<long>;

            if (oldCollection != null && geoPathImage != null)
            {
                oldCollection.CollectionChanged -= geoPathImage.OnPathCollectionChanged;
            }

            if (newCollection != null && geoPathImage != null)
            {
                newCollection.CollectionChanged += geoPathImage.OnPathCollectionChanged;
            }

            geoPathImage?.InvalidateSurface();
        }

        private string _filePath;
        private DistanceConverter _disConverter;
        /// <summary>
        /// Sizes the view as a square whose side is the main display's width in device-independent
        /// units minus 32.
        /// </summary>
        public GeoPathImage()
        {
            DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
            
            var canvasWidth = (float)(displayInfo.Width / displayInfo.Density) - 32;

            WidthRequest = canvasWidth;
            HeightRequest = canvasWidth;

            IsDark = false;
            
            _disConverter = new DistanceConverter();

            PaintSurface += OnSurface;
        }

        /// <summary>
        /// Integer percentage of a length, with the division done first: (1400 / 100) * 3 = 42. For
        /// lengths that are not multiples of 100, the remainder is dropped before multiplying.
        /// </summary>
        private int PositionCalculate(int point, int percent)
        {
            return (point / 100) * percent;
        }

        private float ConvertGps(float lon, float lat, int zoom, bool isX)
        {
           double  R = 6371.009; //Radius of the eaarth

            if (isX ==true)
            {
                return (float)(((lon + 180.0) / 360.0) * (1 << zoom));
            }
            else if(isX == false)
            {
                return (float)((1.0 - Math.Log(Math.Tan((lat * Math.PI) / 180.0) +
                1 / Math.Cos((lat * Math.PI) / 180.0))
                / Math.PI) / 2.0 * (1 << zoom));
            }
            else return 0;
        }

        /// <summary>
        /// Paints the share image and saves it. All positions are percentages of canvasWidth.
        /// Streams and the surface are disposed in finally, even when drawing or saving fails.
        /// </summary>
        private void OnSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            // The output image is always 1400 pixels square, independent of the on-screen size.
            int canvasWidth = 1400;
            SKImageInfo info = new SKImageInfo(canvasWidth, canvasWidth);
            SKSurface surface = SKSurface.Create(info);
            SKCanvas canvas = surface.Canvas;

            //이미지 불러오기
            Assembly assembly = GetType().GetTypeInfo().Assembly;
            var filePath = IsDark == true ? "Valvadex.RawResources.Image.Valvadex.RunspectLogoWhite.png" : "Valvadex.RawResources.Image.Valvadex.RunspectLogoBlack.png";
            var backgroundPath = "Valvadex.RawResources.Image.Valvadex.shareIndoor.png";
            object backgroundColor = IsDark == true ? Application.Current.Resources["Color.Geo.DarkBackGround"] : Application.Current.Resources["Color.Geo.LightBackGround"];
            object pathColor = IsDark == true ? Application.Current.Resources["Color.Geo.DarkRoute"] : Application.Current.Resources["Color.Geo.LightRoute"];
            object textColor = IsDark == true ? Application.Current.Resources["Color.Geo.DarkRoute"] : Application.Current.Resources["Color.Geo.LightFont"];

            Stream stream = assembly.GetManifestResourceStream(filePath);
            Stream backStream = assembly.GetManifestResourceStream(backgroundPath);

            // 배경 칠하기
            canvas.Clear(((Color)backgroundColor).ToSKColor());

            // Picks a typeface that contains the first character of the localized distance label,
            // so label glyphs for the current language can render.
            SKTypeface eng = SKFontManager.Default.MatchCharacter(TextResource.ActivityView_LabelDistance[0]);

            // 그림 Paint 만들기
            SKPaint paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = ((Color)pathColor).ToSKColor(),
                StrokeWidth = 9.5f,
                StrokeJoin = SKStrokeJoin.Round,
                IsAntialias = true
            };
            SKPaint facePaintText1 = new SKPaint
            {
                TextSize = PositionCalculate(canvasWidth, 3),
                Typeface = eng,
                TextEncoding = SKTextEncoding.Utf8,
                IsAntialias = true,
                Color = ((Color)textColor).ToSKColor(),
                IsStroke = false
            };
            SKPaint facePaintText2 = new SKPaint
            {
                TextSize = PositionCalculate(canvasWidth, 6),
                IsAntialias = true,
                Color = ((Color)textColor).ToSKColor(),
                IsStroke = false,
                FakeBoldText = true
            };
            //Paint에 따라 밖까지 그림이 그려지니, Point를 보정한다.
            int labelWidth = info.Width - PositionCalculate(canvasWidth, 10);
            // Fit box for the route: 1400 − 140 = 1260 wide and 1400 − 280 = 1120 high, which
            // leaves room for the logo and the metric rows.
            int labelHeight = info.Width - PositionCalculate(canvasWidth, 20);

            ObservableCollection<Point> path = PathCollection;
            List<SKPoint> pathPoints = ConvertDrawablePoint(labelWidth, labelHeight, path);

            // Shifts every point right by 112 and down by 168, placing the fitted box below the
            // logo.
            List<SKPoint> convertedPathPoints = pathPoints
             .Select(point => new SKPoint(point.X + PositionCalculate(canvasWidth, 8), point.Y + PositionCalculate(canvasWidth, 12)))
             .ToList();


            // Column x positions as percentages: 6, 42 and 72 give 84, 588 and 1008 pixels. Labels
            // sit at y 1232 (88%) and values at y 1330 (95%).
            int dis = 6, pac = 42, time = 72;
            try
            {
                // No drawable points, because the collection was empty or every point was dropped
                // as NaN. A placeholder picture resized to 620×652 is drawn at (378, 378) instead,
                // since CreatePath throws on zero points.
                if (ArrayTools.IsNullOrEmpty(convertedPathPoints.ToArray()))
                {
                    int d = 27;
                    canvas.DrawImage(SKImage.FromBitmap(SKBitmap.Decode(backStream)
                    .Resize(new SKImageInfo(620, 652), SKBitmapResizeMethod.Mitchell)), PositionCalculate(canvasWidth, d), PositionCalculate(canvasWidth, d));

                }
                else
                {
                    //PathCollection 그리기
                    SKPath pathCollections = CreatePath(convertedPathPoints.ToArray());
                    canvas.DrawPath(pathCollections, paint);
                }

                //RunspectLogo
                canvas.DrawImage(SKImage.FromBitmap(SKBitmap.Decode(stream)
                .Resize(new SKImageInfo(451, 87), SKBitmapResizeMethod.Mitchell)), PositionCalculate(canvasWidth, 5), PositionCalculate(canvasWidth, 5));

                //Distance
                canvas.DrawText(TextResource.RunningView_LabelDistance,
         PositionCalculate(canvasWidth, dis), PositionCalculate(canvasWidth, 88), facePaintText1);
                // Distance with two decimals, in the unit chosen by the IsMetric preference.
                canvas.DrawText(ConvertDistance(Distance, 2),
                 PositionCalculate(canvasWidth, dis), PositionCalculate(canvasWidth, 95), facePaintText2);


                //Pace
                canvas.DrawText(TextResource.MetricChartPage_LabelMetricNamePace,
        PositionCalculate(canvasWidth, pac), PositionCalculate(canvasWidth, 88), facePaintText1);
                canvas.DrawText(ConvertPace(Pace),
                 PositionCalculate(canvasWidth, pac), PositionCalculate(canvasWidth, 95), facePaintText2);

                //Time
                canvas.DrawText(TextResource.RunningView_LabelTime,
        PositionCalculate(canvasWidth, time), PositionCalculate(canvasWidth, 88), facePaintText1);
                // Shows only the hours, minutes and seconds components; any days in Time are not
                // part of the format.
                canvas.DrawText(string.Format("{0:hh\\:mm\\:ss}", Time),
                 PositionCalculate(canvasWidth, time), PositionCalculate(canvasWidth, 95), facePaintText2);

                // Convert surface to image
                byte[] data = surface.Snapshot().Encode(SKEncodedImageFormat.Png, 120).ToArray();

                //Save Image Path
                _filePath = "";
                // Android writes to the Pictures folder, with a "Dark" suffix taken from the
                // stored preference rather than the IsDark property. The directory is created
                // first. iOS writes into the app cache directory.
                if (Device.RuntimePlatform == Device.Android)
                {
                    string platform = PreferencesHelper.IsDark == true ? "Dark" : "";
                    _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "/Runspect" + platform + ".png");
                    Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                }
                if (Device.RuntimePlatform == Device.iOS)
                {
                    _filePath = Path.Combine(FileSystem.CacheDirectory + "/Runspect.png");
                }

                File.WriteAllBytes(_filePath, data);

                // Signals through the two-way binding that the PNG file now exists.
                IsDone = true;
            }
            catch (Exception ex)
            {
                // Logs and rethrows; finally still releases the surface and both resource streams.
                Console.WriteLine("GeoPathImage Exception : " + ex);
                throw;
            }
            finally
            {
                surface?.Dispose();
                stream?.Dispose();
                backStream?.Dispose();
            }
        }


        /// <summary>
        /// parameter sets the "n" format's decimal places; null means none. The IsMetric
        /// preference, which defaults to true, selects kilometers or miles.
        /// </summary>
        private string ConvertDistance(double distance, int? parameter)
        {
            string Para = parameter == null ? "0" : parameter.ToString();
            var dis = Valvadex.Support.Math.Distance.FromMeter(distance);
            if (Preferences.Get("IsMetric", true))
            {
                return dis.ToKiloMeter().ToString("n" + Para) + TextResource.Common_UnitKilometer;
            }
            else
            {
                return dis.ToMiles().ToString("n" + Para) + TextResource.Common_UnitMile;
            }
        }
        /// <summary>
        /// In metric mode the pace is shown as is. Otherwise the ticks are multiplied by 1.609 to
        /// express per-mile pace: 5:00 becomes 8:02.7, shown as "08'02''". Hours are not in the
        /// format.
        /// </summary>
        private string ConvertPace(TimeSpan pace)
        {
            string ts;
            if (Preferences.Get("IsMetric", true))
            {
                ts = TimeSpan.FromTicks(pace.Ticks).ToString(@"mm\'ss\'\'");
            }
            else
            {
                ts = TimeSpan.FromTicks((long)(pace.Ticks * 1.609f)).ToString(@"mm\'ss\'\'");
            }
            return ts;
        }
        public double ConvertToRadians(double angle)
        {
            return (Math.PI / 180) * angle;
        }
        /// <summary>
        /// Projects geographic points into a box of canvasWidth × canvasHeight pixels. Point.X is
        /// read as latitude and Point.Y as longitude. Empty input yields an empty list.
        /// </summary>
        private List<SKPoint> ConvertDrawablePoint(float canvasWidth, float canvasHeight,
            IList<Point> points)
        {
            double minX = Double.MaxValue;
            double maxX = Double.MinValue;
            double minY = Double.MaxValue;
            double maxY = Double.MinValue;

            var convertedPoints = points.Select(point => new { lat = point.X, lon = point.Y, x = point.X, y = point.Y }).ToList();


            // Scales longitude by the cosine of the first point's latitude, so east-west and
            // north-south distances are comparable near the route.
            points = convertedPoints.Select(point => new Point(point.lon * Math.Cos(ConvertToRadians(convertedPoints[0].lat)), point.lat)).ToList();

            // Negates latitude so that north ends up at the top, since screen y grows downward.
            points = points.Select(point => new Point(point.X, -point.Y)).ToList();

            foreach (var point in points)
            {
                if (point.X < minX)
                    minX = point.X;

                if (point.X > maxX)
                    maxX = point.X;

                if (point.Y < minY)
                    minY = point.Y;

                if (point.Y > maxY)
                    maxY = point.Y;
            }

            double pathWidth = Math.Abs(maxX - minX);
            double pathHeight = Math.Abs(maxY - minY);

            double wFactor = canvasWidth / pathWidth;
            double hFactor = canvasHeight / pathHeight;

            // Uses the smaller factor so the whole route fits in both directions. For example, a
            // 0.01 × 0.005 path in 1260 × 1120 gives factors 126000 and 224000, so the ratio is
            // 126000.
            double ratio = Math.Min(wFactor, hFactor);

            double shiftX = (canvasWidth - pathWidth * ratio) * 0.5;
            double shiftY = (canvasHeight - pathHeight * ratio) * 0.5;

            // The shift centers the route, and the axis that limits the fit gains 10% of its
            // length. In the example, shiftY = (1120 − 630) / 2 = 245 and shiftX = 0 + 126, so x
            // runs from 126 to 1134 after the 0.8 scaling below.
            if (ratio == wFactor)
            {
                shiftX += (canvasWidth) * 0.1;
            }
            else
            {
                shiftY += (canvasHeight) * 0.1;
            }
            List<SKPoint> castBridgePoints = points
            .Select(point => new SKPoint((float)((point.X - minX) * ratio * 0.8 + shiftX), (float)((point.Y - minY) * ratio * 0.8 + shiftY))).ToList();

            // If all points coincide, both factors are infinite and 0 × infinity gives NaN. Such
            // points are removed, with i stepped back so the next element is not skipped.
            for (int i = 0; i < castBridgePoints.Count; i++)
            {
                if (float.IsNaN(castBridgePoints[i].X) || float.IsNaN(castBridgePoints[i].Y))
                {
                    castBridgePoints.RemoveAt(i);
                    i--;
                }
            }
            return castBridgePoints;
        }

        private void OnPathCollectionChanged(object o, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            InvalidateSurface();
        }
        public static SKPath CreatePath(params SKPoint[] Points)
        {
            return CreatePath(null, Points);
        }

        /// <summary>
        /// Builds a polyline. A new path starts with MoveTo at the first point. When appending to
        /// an existing path, the first point is skipped and lines continue from that path's current
        /// point. A single point yields only a MoveTo, and an empty array throws.
        /// </summary>
        public static SKPath CreatePath(SKPath AppendTo, params SKPoint[] Points)
        {
            int Count = Points.Length;

            if (Count == 0) throw new ArgumentException("No points provided.", nameof(Points));

            if (AppendTo == null)
            {
                AppendTo = new SKPath();
                AppendTo.MoveTo(Points[0]);
            }

            if (Count == 1) return AppendTo;

            if (Count == 2)
            {
                AppendTo.LineTo(Points[1]);
                return AppendTo;
            }

            for (int Position = 1; Position < Count; Position++)
            {
                AppendTo.LineTo(Points[Position]);
            }

            return AppendTo;
        }
    }
}
