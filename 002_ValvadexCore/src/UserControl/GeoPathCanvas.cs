/*
 * Draws a list of 2D points as a smooth white curve on a SkiaSharp canvas, with a filled dot at
 * its end. Replacing the bound point collection, or changing its contents, invalidates the
 * surface. Each paint then rotates the points, scales and centers them into the canvas, thins long
 * lists by averaging, and fits a cubic spline through the result. The spline's Bézier control
 * points come from solving a banded linear system separately for the X and Y coordinates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class GeoPathCanvas : SKCanvasView
    {
        /// <summary>
        /// The default collection is created once with the property, so every canvas that never
        /// sets PathCollection gets that same instance.
        /// </summary>
        public static readonly BindableProperty PathCollectionProperty = BindableProperty.Create(
            "PathCollection",
            typeof(ObservableCollection<Point>),
            typeof(GeoPathCanvas),
            new ObservableCollection<Point>(),
            propertyChanged: PathCollectionPropertyChanged);

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one, so
        /// edits to a replaced collection stop causing redraws, then redraws once for the swap
        /// itself; a null on either side just skips that step.
        /// </summary>
        static void PathCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var canvas = bindable as GeoPathCanvas;

            var oldBoxView = oldValue as ObservableCollection<Point>;
            var newBoxView = newValue as ObservableCollection<Point>;

            if (oldBoxView != null && canvas != null)
            {
                oldBoxView.CollectionChanged -= canvas.OnPathCollectionChanged;
            }

            if (newBoxView != null && canvas != null)
            {
                newBoxView.CollectionChanged += canvas.OnPathCollectionChanged;
            }

            canvas?.InvalidateSurface();
        }

        /// <summary>
        /// Drawing happens only in this PaintSurface handler, so any change that should show must
        /// end in InvalidateSurface.
        /// </summary>
        public GeoPathCanvas()
        {
            PaintSurface += OnSurface;
        }

        private void OnSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            // Clearing comes before the empty check, so an empty collection leaves a cleared
            // surface.
            canvas.Clear();

            // The same paint strokes the curve and later, with its style switched to Fill, draws
            // the end dot.
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.White.ToSKColor(),
                StrokeWidth = 10f,
                StrokeJoin = SKStrokeJoin.Round,
                IsAntialias = true
            };

            int canvasWidth = info.Width;
            int canvasHeight = info.Height;

            var pointsRaw = PathCollection;

            var skPoints = ConvertDrawablePoint(canvasWidth, canvasHeight, pointsRaw);

            if (skPoints.Count == 0)
            {
                return;
            }

            // Lists above 30 points are thinned by averaging runs of groupCount consecutive
            // points: for 95 points groupCount is 3, index / 3 gives groups 0 to 31, and the curve
            // gets 32 points, the last one the average of two; from 31 to 59 points groupCount is
            // 1 and the list is kept as is.
            if (skPoints.Count > 30)
            {
                var groupCount = skPoints.Count / 30;

                if (groupCount > 1)
                {
                    skPoints = skPoints
                        .Select((point, i) => new { Point = point, Index = i })
                        .GroupBy(arg => arg.Index / groupCount, arg => arg.Point)
                        .Select(points => new SKPoint(points.Select(point => point.X).Average(), points.Select(point => point.Y).Average()))
                        .ToList();
                }
            }

            // The spline passes through every remaining point; the returned path belongs to the
            // caller and is disposed here after drawing.
            using (var path = CreateSpline(skPoints.ToArray()))
            {
                canvas.DrawPath(path, paint);
            }

            paint.Style = SKPaintStyle.Fill;
            // The dot marks the last point of the possibly thinned list, so it sits exactly where
            // the curve ends.
            canvas.DrawCircle(skPoints.Last().X, skPoints.Last().Y, 10f, paint);
        }

        /// <summary>
        /// Maps raw points to pixels: swap each (x, y) to (y, −x), so (1, 2) becomes (2, −1), take
        /// the bounding box, choose the smaller of the two axis scales so the box keeps its aspect
        /// ratio and fits, then draw at 80% of that scale plus an offset.
        /// </summary>
        private List<SKPoint> ConvertDrawablePoint(float canvasWidth, float canvasHeight, IList<Point> points)
        {
            var maxX = double.MinValue;
            var minX = double.MaxValue;

            var maxY = double.MinValue;
            var minY = double.MaxValue;

            // Force rotate
            points = points.Select(point => new Point(point.Y, -point.X)).ToList();

            // Get bound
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

            // Height and Width
            var pathWidth = maxX - minX;
            var pathHeight = maxY - minY;

            // Ratio between user's height/width and map size
            var ratioWidth = canvasWidth / pathWidth;
            var ratioHeight = canvasHeight / pathHeight;

            // Ratio to use
            var ratio = Math.Min(ratioWidth, ratioHeight);

            // Get shift
            var shiftX = (canvasWidth - pathWidth * ratio) * 0.5;
            var shiftY = (canvasHeight - pathHeight * ratio) * 0.5;

            // On the limiting axis the centering shift is 0, and adding 10% of the canvas together
            // with the 0.8 factor leaves a 10% margin at each end. For a 1000×500 canvas and a
            // 200×50 box: ratioWidth 5, ratioHeight 10, ratio 5, shiftX 0 + 100, shiftY (500 −
            // 250) · 0.5 = 125, so x spans 100 to 900 and y spans 125 to 325. Equal ratios take
            // the X branch.
            if (ratio == ratioWidth)
            {
                // Shift only X
                shiftX += canvasWidth * 0.1;
            }
            else
            {
                // Shift only Y
                shiftY += canvasHeight * 0.1;
            }

            return points
                        .Select(point => new SKPoint((float)((point.X - minX) * ratio * 0.8 + shiftX), (float)((point.Y - minY) * ratio * 0.8 + shiftY)))
                        .ToList();
        }

        /// <summary>
        /// Attached to and detached from the current collection by PathCollectionPropertyChanged.
        /// </summary>
        private void OnPathCollectionChanged(object o, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            InvalidateSurface();
        }

        public ObservableCollection<Point> PathCollection
        {
            get { return (ObservableCollection<Point>)GetValue(PathCollectionProperty); }
            set { SetValue(PathCollectionProperty, value); }
        }

        /// <summary>
        /// Starts a new path at the first point.
        /// </summary>
        public static SKPath CreateSpline(params SKPoint[] Points)
        {
            return CreateSpline(null, Points);
        }

        /// <summary>
        /// Builds a path with one cubic Bézier segment per neighbouring pair of points. If AppendTo
        /// is given, a straight line joins its current point to the first point instead of a new
        /// contour starting there.
        /// </summary>
        public static SKPath CreateSpline(SKPath AppendTo, params SKPoint[] Points)
        {
            // Number of Points.
            var n = Points.Length;

            // Check if there are any Points on input.
            if (n == 0)
            {
                throw new ArgumentException("No points provided.", nameof(Points));
            }

            // If AppendTo is null, create a new path.
            if (AppendTo == null)
            {
                AppendTo = new SKPath();
                AppendTo.MoveTo(Points[0]);
            }
            else
            {
                AppendTo.LineTo(Points[0]);
            }

            // Check how many points are given.
            if (n == 1)
            {
                return AppendTo;
            }

            if (n == 2)
            {
                AppendTo.LineTo(Points[1]);
                return AppendTo;
            }

            // Temporary Array.
            var temp = new double[n];

            // Get X components.
            for (var i = 0; i < n; i++)
            {
                // X and Y are solved independently through the same temp buffer; ax and bx are
                // fresh arrays from the first solve, so overwriting temp with Y values afterwards
                // leaves them intact.
                temp[i] = Points[i].X;
            }

            // Get Bx components.
            GetCubicBezierCoefficients(temp, out var ax, out var bx);

            // Get Y components.
            for (var i = 0; i < n; i++)
            {
                temp[i] = Points[i].Y;
            }

            // Get By components.
            GetCubicBezierCoefficients(temp, out var ay, out var by);

            // Add the segments.
            for (var i = 0; i < n - 1; i++)
            {
                // Segment i ends at Points[i + 1] and starts at the path's current point, left
                // there by the move, line or previous CubicTo.
                AppendTo.CubicTo(
                    (float)ax[i],
                    (float)ay[i],   // c1 = ax[i], ay[i]
                    (float)bx[i],
                    (float)by[i],   // c2 = bx[i], by[i]
                    Points[i + 1].X,
                    Points[i + 1].Y    // v2 = x[i+1], y[i+1]
                );
            }

            return AppendTo;
        }

        /// <summary>
        /// For one coordinate with values V[0..n], solves the control values A[i] and B[i] of n
        /// Bézier segments so the curve passes through every V with continuous first and second
        /// derivatives and zero second derivative at both ends. It needs at least three values,
        /// which CreateSpline ensures. Example: V = {0, 1, 2} gives A = {1/3, 4/3} and B = {2/3,
        /// 5/3}, the thirds of a straight line.
        /// </summary>
        public static void GetCubicBezierCoefficients(double[] V, out double[] A, out double[] B)
        {
            var n = V.Length - 1;
            // The 2n equations are rows of three numbers: even row 2k becomes A[k] + c·B[k] = d
            // with c in column 0, odd row 2k+1 is B[k] + c·A[k+1] = d with c in column 1, and d
            // always sits in column 2.
            var matrix = new double[(n << 1), 3];
            var vi = 0;
            int i = 0, ri;

            A = new double[n];
            B = new double[n];

            // Set-up matrix.
            var r1 = 2d;
            // r1..r3 encode 2·A[0] − B[0] = V[0] (zero curvature at the start), m1..m3 encode B[0]
            // + A[1] = 2·V[1] (equal slopes at V[1]), and M1..M3 with N1 and N3 encode A[0] −
            // 2·B[0] + 2·A[1] − B[1] = 0 (equal second derivatives there).
            var r2 = -1d;
            var r3 = V[vi++];
            double m1 = 1;
            var m2 = 1d;
            var m3 = 2 * V[vi++];
            double M1 = 1;
            var M2 = -2d;
            var M3 = 2d;
            var N1 = -1d;
            var N3 = 0d;

            // Each pass normalizes the r row, uses it and then the m row to remove A[k] and B[k]
            // from the M/N row, and stores the r and m rows. The reduced M/N row then becomes the
            // next pass's r row over A[k+1] and B[k+1].
            while (true)
            {
                var divident = 1 / r1;
                r1 = 1d;
                r2 *= divident;
                r3 *= divident;
                M1 -= r1;
                M2 -= r2;
                N3 -= r3;

                if (M2 != 0d)
                {
                    M3 -= M2 * m2;
                    N3 -= M2 * m3;
                    M2 = 0d;
                }

                matrix[i, 0] = r2;
                matrix[i, 1] = 0;
                matrix[i, 2] = r3;

                i++;

                matrix[i, 0] = m1;
                matrix[i, 1] = m2;
                matrix[i, 2] = m3;

                i++;

                // The loop stops after storing rows 2n−4 and 2n−3, because the last two rows need
                // the end condition rather than another continuity row.
                if (i >= (n << 1) - 2)
                {
                    break;
                }

                r1 = M3;
                r2 = N1;
                r3 = N3;
                m1 = 1d;
                m2 = 1d;
                m3 = 2 * V[vi++];
                M1 = 1d;
                M2 = -2d;
                M3 = 2d;
                N1 = -1d;
                N3 = 0d;
            }

            // Set-up last two rows of the matrix.
            r1 = M3;
            r2 = N1;
            r3 = N3;
            // The m row is 2·B[n−1] − A[n−1] = V[n], zero curvature at the last point. Adding the
            // normalized carried row removes A[n−1], so row 2n−1 is stored already solved for
            // B[n−1].
            m1 = 2d;
            m2 = 0;
            m3 = V[vi++];

            var div = 1 / r1;

            r1 = 1d;
            r2 *= div;
            r3 *= div;
            m1 += r2;
            m3 += r3;
            m3 /= m1;
            m1 = 1;

            matrix[i, 0] = r2;
            matrix[i, 1] = 0;
            matrix[i, 2] = r3;

            i++;

            matrix[i, 0] = m1;
            matrix[i, 1] = m2;
            matrix[i, 2] = m3;

            i++;

            // Get solution to matrix.
            vi--;

            // Back substitution runs from the bottom, two rows per pass: the odd row yields B[k]
            // after subtracting c·A[k+1], then the even row yields A[k] after subtracting c·B[k],
            // with vi stepping k down from n−1 to 0.
            while (i > 0)
            {
                // Last Row: ax.
                i--;

                // Row 2n−1 has no A[n] term, so only the earlier odd rows substitute the A value
                // found below them.
                if (i < ((n << 1) - 1))
                {
                    div = matrix[i, 1];

                    if (div != 0)
                    {
                        matrix[i, 1] = 0;
                        matrix[i, 2] -= div * matrix[i + 1, 2];
                    }
                }

                B[--vi] = matrix[i, 2];
                // Row Above: bx.
                i--;
                div = matrix[i, 0];

                if (div != 0)
                {
                    matrix[i, 0] = 0;
                    matrix[i, 2] -= div * matrix[i + 1, 2];
                }

                A[vi] = matrix[i, 2];
            }
        }
    }
}
