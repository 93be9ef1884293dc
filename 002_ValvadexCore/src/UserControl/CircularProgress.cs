/*
 * Skia canvas view that draws a progress ring: a full circle in a purple stroke with a white arc
 * over it. The arc starts at the top and sweeps clockwise through Progress × 360 degrees. Setting
 * Progress invalidates the surface, which raises PaintSurface, and the handler clears the canvas
 * and draws the whole ring again.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    internal class CircularProgress : SKCanvasView
    {
        /// <summary>
        /// Progress is a fraction of a full turn, and RedrawCanvas is its property-changed
        /// callback, so each new value schedules a repaint.
        /// </summary>
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(double), typeof(CircularProgress), default(double), BindingMode.OneWay, null, RedrawCanvas);
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(SKBitmapImageSource), typeof(CircularProgress), default(SKBitmapImageSource), BindingMode.OneWay, null, null);
        public SKBitmapImageSource Source
        {
            get { return (SKBitmapImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Both paints are created again on every paint pass, and the circle and the arc share one
        /// rectangle so the arc lies exactly on the circle.
        /// </summary>
        public CircularProgress() : base()
        {
            // skiaによる描画処理
            this.PaintSurface += (sender, args) =>
            {
                // 円用のSKPaint作成
                var paint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 6,
                    Color = Color.FromHex("#b888d6").ToSKColor()
                };

                // 白塗り用のSKPaint作成（円弧用）
                var whitePaint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 6,
                    Color = SKColors.White
                };

                // キャンバスやサイズ受け取り
                var info = args.Info;
                // args.Info gives the canvas size in pixels, so the 5-pixel inset keeps the 6-wide
                // strokes, centred on the outline, inside the canvas.
                var surface = args.Surface;
                var canvas = surface.Canvas;

                // 前の描画をクリア
                canvas.Clear();

                // 円弧用のSKRect作成
                var rect = new SKRect(5, 5, info.Width - 5, info.Height - 5);

                // 始点と終点の角度（開始は-90levelから、角度は360*Progress、Progress=進捗）
                var startAngle = -90;
                // Example: Progress 0.25 gives a sweep of 90 degrees, from the top of the ring to
                // its right-hand side.
                var sweepAngle = 360 * (float)this.Progress;
                // 円を描く
                canvas.DrawOval(rect, paint);
                //円弧を描画するままではアンチエイリアス（ギザギザ）処理がされないようなので
                //SkiaSharp.SKPathを間に入れて描画処理をしている
                using (var path = new SKPath())
                {
                    path.AddArc(rect, startAngle, sweepAngle);
                    canvas.DrawPath(path, whitePaint);
                }
            };
        }

        /// <summary>
        /// バインダブルプロパティの値が変更された時に再描画
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldvalue"></param>
        /// <param name="newvalue"></param>
        private static void RedrawCanvas(BindableObject bindable, object oldvalue, object newvalue)
        {
            (bindable as CircularProgress)?.InvalidateSurface();
        }
    }
}
