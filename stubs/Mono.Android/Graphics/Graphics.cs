// Stand-in for Mono.Android's Android.Graphics (not served here): colours and drawables as plain values; nothing is drawn.
using Android.Views;

namespace Android.Graphics
{
    /// <summary>
    /// Holds colours as packed ARGB integers, each component masked to its low eight bits, and
    /// drawables as values that remember only their level and, for layer drawables, the layers set
    /// by id; colour filters, shapes and corner radii are accepted and ignored.
    /// </summary>
    public struct Color
    {
        private readonly int _argb;

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
        }

        public int ToArgb()
        {
            return _argb;
        }

        public static implicit operator int(Color color)
        {
            return color._argb;
        }
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            SrcIn = 5
        }
    }
}

namespace Android.Graphics.Drawables
{
    using System.Collections.Generic;

    public abstract class Drawable : Java.Lang.Object
    {
        public int Level { get; private set; }

        public bool SetLevel(int level)
        {
            Level = level;
            return true;
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public enum ShapeType
    {
        Rectangle = 0
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable()
        {
        }

        public GradientDrawable(Orientation orientation, int[] colors)
        {
        }

        public enum Orientation
        {
            TlBr
        }

        public void SetColor(int argb)
        {
        }

        public void SetShape(ShapeType shape)
        {
        }

        public void SetCornerRadius(float radius)
        {
        }
    }

    public class LayerDrawable : Drawable
    {
        private readonly Dictionary<int, Drawable> _layers = new Dictionary<int, Drawable>();

        internal LayerDrawable()
        {
        }

        public Drawable FindDrawableByLayerId(int id)
        {
            return _layers.TryGetValue(id, out var drawable) ? drawable : null;
        }

        public bool SetDrawableByLayerId(int id, Drawable drawable)
        {
            _layers[id] = drawable;
            return true;
        }
    }

    public enum ClipDrawableOrientation
    {
        Horizontal = 1
    }

    public class ClipDrawable : Drawable
    {
        public ClipDrawable(Drawable drawable, GravityFlags gravity, ClipDrawableOrientation orientation)
        {
        }
    }

    public class ScaleDrawable : Drawable
    {
        public ScaleDrawable(Drawable drawable, GravityFlags gravity, float scaleWidth, float scaleHeight)
        {
        }
    }
}
