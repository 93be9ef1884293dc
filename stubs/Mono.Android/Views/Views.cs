// Stand-in for Mono.Android's Android.Views / Android.Widget / Android.Util (not served here): views that keep the values renderers set; nothing is laid out or drawn.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Center = 17,
        FillVertical = 112,
        Start = 8388611
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Drawable Background { get; private set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public void SetBackground(Drawable background)
        {
            Background = background;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// Empty here, while Android re-applies the view's drawable state.
        /// </summary>
        public void RefreshDrawableState()
        {
        }
    }

    public abstract class ViewGroup : View
    {
        protected ViewGroup(Context context) : base(context)
        {
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public GravityFlags Gravity { get; set; }

        /// <summary>
        /// This setting and SetLineSpacing are ignored and not kept, while on Android they change
        /// the text layout.
        /// </summary>
        public void SetIncludeFontPadding(bool includepad)
        {
        }

        public void SetLineSpacing(float add, float mult)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public Drawable ProgressDrawable { get; set; } = new LayerDrawable();
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context)
        {
        }

        public Drawable Thumb { get; set; }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context)
        {
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Dip = 1
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            // Only dip is scaled. Any other unit returns the value unchanged, while Android also
            // converts sp, pt, in and mm.
            return unit == ComplexUnitType.Dip ? value * metrics.Density : value;
        }
    }
}
