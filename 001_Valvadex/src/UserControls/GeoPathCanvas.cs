/*
 * Draws a route from a bindable collection of points onto a SkiaSharp canvas. Assigning
 * PathCollection subscribes to its change events, and any change invalidates the surface so
 * OnSurface runs again. Each paint projects the points into canvas pixels with
 * ConvertDrawablePoint, drops points where the direction barely changes, joins the rest with
 * straight segments from CreatePath, and marks the end with a filled dot and the start with a
 * ring. CreateSpline and GetCubicBezierCoefficients build smooth cubic Bézier paths through a
 * point array.
 */
namespace Valvadex.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using Prism;
    using Prism.Ioc;
    using SkiaSharp;
    using SkiaSharp.Views.Forms;
    using Xamarin.Forms;
    using Point = Xamarin.Forms.Point;

    public class GeoPathCanvas : SKCanvasView
    {
        public GeoPathCanvas()
        {
            // Hooking PaintSurface here means every InvalidateSurface call, including those from
            // collection changes, repaints through OnSurface.
            PaintSurface += OnSurface;
        }

        private void OnSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();
            // The key must exist in the application resources and hold a Xamarin.Forms Color,
            // otherwise the lookup or cast throws.
            var color = (Color)((Application)Application.Current).Resources["Color.Map.Route"];
            SKPaint paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = color.ToSKColor(),
                StrokeWidth = 6,
                StrokeJoin = SKStrokeJoin.Round,
                IsAntialias = true
            };

            // The projection fits the route into the surface's pixel size less 5 on each axis.
            int marginLeft = info.Width - 5;
            int marginRight = info.Height - 5;
            ObservableCollection<Point> points = PathCollection;

            var pointerData = ConvertDrawablePoint(marginLeft, marginRight, points);
            // Nothing is drawn when no point survives projection, as with an empty collection or
            // points that all coincide, where the scale becomes infinite and every coordinate
            // turns NaN.
            if (pointerData.Count == 0)
            {
                return;
            }
            // Only turning points are kept: bufX/bufY hold the unit direction of the last kept
            // segment and compareValue the dot product recorded when it was kept, so points along
            // a steady heading are dropped.
            const double angleLimit = 0.9;
            double bufX = 0;
            double bufY = 0;

            double monitorX, monitorY, m, n, value;
            double compareValue = 1;

            var resultPoints = new List<SKPoint>();

            for (int i = 0; i <= pointerData.Count - 2; i++)
            {
                // The first pass seeds the direction from the first segment and always keeps the
                // first point.
                if (i == 0)
                {
                    bufX = pointerData[1].X - pointerData[0].X;
                    bufY = pointerData[1].Y - pointerData[0].Y;

                    m = Math.Sqrt(Math.Pow(bufX, 2) + Math.Pow(bufY, 2));
                    // A zero-length segment from repeated points becomes a zero vector instead of
                    // a division by zero.
                    bufX = Math.Abs(m) < double.Epsilon ? 0.0 : bufX / m;
                    bufY = Math.Abs(m) < double.Epsilon ? 0.0 : bufY / m;
                    resultPoints.Add(pointerData[i]);
                    compareValue = 1;
                }

                monitorX = pointerData[i + 1].X - pointerData[i].X;
                monitorY = pointerData[i + 1].Y - pointerData[i].Y;

                n = Math.Sqrt(Math.Pow(monitorX, 2) + Math.Pow(monitorY, 2));
                monitorX = Math.Abs(n) < double.Epsilon ? 0.0 : monitorX / n;
                monitorY = Math.Abs(n) < double.Epsilon ? 0.0 : monitorY / n;

                // The dot product of two unit vectors is the cosine of the turn between the
                // tracked heading and this segment.
                value = monitorX * bufX + monitorY * bufY;
                // Going straight gives 1 and is skipped; a right angle gives 0, below 0.9 (a turn
                // over about 26 degrees), and is kept; doubling back gives -1, which is 2 away
                // from a compareValue of 1, so it is kept too.
                if (Math.Abs(value) < angleLimit || Math.Abs(value - compareValue) > 1)
                {
                    // pointerData[i] is where the new segment starts, so the vertex of the turn is
                    // kept and later segments are compared with the new heading.
                    resultPoints.Add(pointerData[i]);
                    bufX = monitorX;
                    bufY = monitorY;
                    compareValue = value;
                }
            }

            // The loop only adds segment starts, so the final point is appended here.
            resultPoints.Add(pointerData[pointerData.Count - 1]);
            using (var path = CreatePath(resultPoints.ToArray()))
            {
                canvas.DrawPath(path, paint);
            }

            // The paint is reused for the markers: a filled dot of radius 7 in the route colour
            // marks the end.
            paint.Style = SKPaintStyle.Fill;
            canvas.DrawCircle(resultPoints.Last().X, resultPoints.Last().Y, 7, paint);

            paint.StrokeWidth = 4;
            paint.Style = SKPaintStyle.Stroke;
            // The start gets a ring of radius 6 at width 4, then a white fill of radius 5 over its
            // inside, so it shows as a hollow marker.
            canvas.DrawCircle(resultPoints.First().X, resultPoints.First().Y, 6, paint);

            paint.Style = SKPaintStyle.Fill;
            paint.Color = Color.White.ToSKColor();
            canvas.DrawCircle(resultPoints.First().X, resultPoints.First().Y, 5, paint);

        }

        private List<SKPoint> ConvertDrawablePoint(double canvasWidth, double canvasHeight, IList<Point> points)
        {
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;

            // Each point becomes (Y times the cosine of the first point's X, X), with
            // 0.017453292519943295 equal to π/180 so that X is read in degrees.
            points = points.Select(point => new Point(point.Y * Math.Cos(0.017453292519943295
                * points[0].X), point.X)).ToList();
            // Canvas Y grows downward, so negating makes larger original X values draw higher.
            points = points.Select(point => new Point(point.X, -point.Y)).ToList();
            foreach (var point in points)
            {
                if (point.X < minX)
                {
                    minX = point.X;
                }
                if (point.X > maxX)
                {
                    maxX = point.X;
                }
                if (point.Y < minY)
                {
                    minY = point.Y;
                }
                if (point.Y > maxY)
                {
                    maxY = point.Y;
                }
            }

            // A zero span makes that axis's ratio infinite, and Math.Min then takes the other
            // axis.
            double calsWidth = Math.Abs(maxX - minX);
            double calcHeight = Math.Abs(maxY - minY);

            double widthRatio = canvasWidth / calsWidth;
            double heightRatio = canvasHeight / calcHeight;
            // Example: canvas 100×200 with spans 10×10 gives widthRatio 10 and heightRatio 20, so
            // ratio 10, shiftX 0 and shiftY 50.
            double ratio = Math.Min(widthRatio, heightRatio);

            double shiftX = (canvasWidth - (calsWidth * ratio)) * 0.5;
            double shiftY = (canvasHeight - (calcHeight * ratio)) * 0.5;

            // The axis that limited the scale gets an extra 10% offset: in the example shiftX
            // becomes 10, and after the 0.8 factor X spans 10 to 90 and Y 50 to 130.
            if (ratio == widthRatio) 
            {
                shiftX += canvasWidth * 0.1;                
            }
            else
            {
                shiftY += canvasHeight * 0.1;
            }

            var result = points.Select(point => new SKPoint(
                    (float)((point.X - minX) * ratio * 0.8 + shiftX),
                    (float)((point.Y - minY) * ratio * 0.8 + shiftY)
            )).ToList();
            // Removing NaN points turns coincident input into an empty list, which OnSurface
            // treats as nothing to draw.
            result.RemoveAll(point => float.IsNaN(point.X) || float.IsNaN(point.Y));
            return result;
        }

        private void OnPathCollectionChanged(object o, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            InvalidateSurface();
        }

        /// <summary>
        /// Item changes trigger redraws only for collections assigned through this property, since
        /// the change callback below is what subscribes to them.
        /// </summary>
        public static readonly BindableProperty PathCollectionProperty =
            BindableProperty.Create(nameof(PathCollection), typeof(ObservableCollection<Point>),
            typeof(GeoPathCanvas), new ObservableCollection<Point>(), BindingMode.TwoWay, null,
            PathCollectionPropertyChanged);

        /// <summary>
        /// Moves the CollectionChanged handler from the old collection to the new one, so a
        /// replaced collection no longer repaints this view; a null value only removes the
        /// subscription.
        /// </summary>
        private static void PathCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            GeoPathCanvas pathCanvasView = bindable as GeoPathCanvas;
            ObservableCollection<Point> oldCollection = oldValue as ObservableCollection<Point>;
            ObservableCollection<Point> newCollection = newValue as ObservableCollection<Point>;

            if (oldCollection != null && pathCanvasView != null)
            {
                oldCollection.CollectionChanged -= pathCanvasView.OnPathCollectionChanged;
            }

            if (newCollection != null && pathCanvasView != null)
            {
                newCollection.CollectionChanged += pathCanvasView.OnPathCollectionChanged;
            }

            pathCanvasView?.InvalidateSurface();
        }

        public ObservableCollection<Point> PathCollection
        {
            get => (ObservableCollection<Point>)GetValue(PathCollectionProperty);
            set => SetValue(PathCollectionProperty, value);
        }

        /// <summary>Create spline from the array of points.</summary>
        /// <param name="Points">
        ///  Points to connect with spline. At least two points are required.</param>
        /// <returns>Created SKPath.</returns>
        public static SKPath CreateSpline(params SKPoint[] Points)
        {
            return CreateSpline(null, Points);
        }

        /// <summary>Create spline and appends it to existing path.</summary>
        /// <param name="AppendTo">
        /// SKPath object where new spline should be appended. If null is specified new SKPath
        /// object is created and the spline starts with MoveTo(Points[0]);
        /// otherwise a line is drawn to Points[0] first.</param>
        /// <param name="Points">
        /// Points to connect with spline. At least two points are required.</param>
        /// <returns>Resulting SKPath with spline.</returns>
        public static SKPath CreateSpline(SKPath AppendTo, params SKPoint[] Points)
        {
            // An empty array throws, one point gives a path holding just its start, and two points
            // a straight line, so the Bézier step only runs with three or more points.
            int i, iN = Points.Length;

            if (iN == 0) throw new ArgumentException("No points provided.", nameof(Points));

            if (AppendTo == null) { AppendTo = new SKPath(); AppendTo.MoveTo(Points[0]); }
            else AppendTo.LineTo(Points[0]);

            if (iN == 1) return AppendTo;
            else if (iN == 2)
            {
                AppendTo.LineTo(Points[1]);
                return AppendTo;
            }

            // X and Y are solved as separate sequences: P1/P3 give each segment's first control
            // point and P2/P4 its second.
            var vals = new double[iN];
            for (i = 0; i < iN; i++) vals[i] = Points[i].X;
            double[] P1, P2; GetCubicBezierCoefficients(vals, out P1, out P2);

            for (i = 0; i < iN; i++) vals[i] = Points[i].Y;
            double[] P3, P4; GetCubicBezierCoefficients(vals, out P3, out P4);

            // n points give n-1 cubic segments, each ending on the next input point, so the curve
            // passes through every point.
            for (i = 0; i < iN - 1; i++)
            {
                AppendTo.CubicTo((float)P1[i], (float)P3[i], (float)P2[i], (float)P4[i],
                    Points[i + 1].X, Points[i + 1].Y);
            }
            return AppendTo;
        }
        public static SKPath CreatePath(params SKPoint[] Points)
        {
            return CreatePath(null, Points);
        }

        /// <summary>
        /// A new path starts at Points[0]; when AppendTo is given, lines run from its current point
        /// to Points[1] onward and Points[0] isn't added.
        /// </summary>
        public static SKPath CreatePath(SKPath AppendTo, params SKPoint[] Points)
        {
            int i, iN = Points.Length;

            if (iN == 0) throw new ArgumentException("No points provided.", nameof(Points));

            if (AppendTo == null)
            {
                AppendTo = new SKPath();
                AppendTo.MoveTo(Points[0]);
            }

            if (iN == 1) return AppendTo;
            else if (iN == 2)
            {
                AppendTo.LineTo(Points[1]);
                return AppendTo;
            }

            
            for (i = 1; i < iN; i++)
            {
                AppendTo.LineTo(Points[i]);
            }

            return AppendTo;
        }

        /// <summary>
        /// Calculates the control point coefficients of a cubic Bezier spline through the given values.
        /// </summary>
        /// <param name="V">Values</param>
        /// <param name="A">First control points</param>
        /// <param name="B">Second control points</param>
        public static void GetCubicBezierCoefficients(double[] V, out double[] A, out double[] B)
        {
            // Solves a 2N-row banded system for the two control points of each of the N segments:
            // zero second derivative at both ends, and matching first and second derivatives at
            // each inner value. It needs at least three values; column 2 of matrix holds the
            // right-hand side.
            int N = V.Length - 1, M = N << 1, i = 0, j = 0;
            double val, w1, u1, s1, w2, u2, s2, l3, m3, w3, u3, s3;
            double[,] matrix = new double[M, 3];
            A = new double[N]; B = new double[N];

            // These start the rows 2A0 − B0 = V0 and B0 + A1 = 2V1, plus a pending row A0 − 2B0 +
            // 2A1 − B1 = 0.
            w1 = 2; u1 = -1; s1 = V[j++];
            w2 = 1; u2 = 1; s2 = 2 * V[j++];
            l3 = 1; m3 = -2; w3 = 2; u3 = -1; s3 = 0;

            for (; ; )
            {
                // The pending row loses its previous-segment terms by subtracting the two stored
                // rows, leaving a row in the next segment's unknowns.
                val = 1.0 / w1; w1 = 1;
                u1 *= val; s1 *= val;
                l3 -= w1; m3 -= u1; s3 -= s1;
                if (m3 != 0) { w3 -= m3 * u2; s3 -= m3 * s2; m3 = 0; }

                matrix[i, 0] = u1; matrix[i, 1] = 0; matrix[i++, 2] = s1;

                matrix[i, 0] = w2; matrix[i, 1] = u2; matrix[i++, 2] = s2;

                if (i >= M - 2) break;

                w1 = w3; u1 = u3; s1 = s3;
                w2 = 1; u2 = 1; s2 = 2 * V[j++];
                l3 = 1; m3 = -2; w3 = 2; u3 = -1; s3 = 0;
            }

            w1 = w3; u1 = u3; s1 = s3;
            // The end condition 2B − A = V[N] is combined with the pending row to solve the last B
            // directly.
            w2 = 2; u2 = 0; s2 = V[j++];
            val = 1 / w1; w1 = 1;
            u1 *= val; s1 *= val;
            w2 += u1; s2 += s1;
            s2 /= w2; w2 = 1;

            matrix[i, 0] = u1; matrix[i, 1] = 0; matrix[i++, 2] = s1;

            matrix[i, 0] = w2; matrix[i, 1] = u2; matrix[i++, 2] = s2;
            // j drops back to N so back substitution fills B and A from the last segment down.
            j--;

            // Each pass removes the already solved next unknown from the B row, then from the A
            // row, storing segment j's values.
            while (i > 0)
            {
                if (--i < M - 1)
                {
                    val = matrix[i, 1];
                    if (val != 0) { matrix[i, 1] = 0; matrix[i, 2] -= val * matrix[i + 1, 2]; }
                }

                B[--j] = matrix[i, 2];
                val = matrix[--i, 0];
                if (val != 0) { matrix[i, 0] = 0; matrix[i, 2] -= val * matrix[i + 1, 2]; }
                A[j] = matrix[i, 2];
            }
        }
    }
}
