// Stand-in for TouchEffect by AndreiMisiukevich (not served here): the touch effect, its attached settings and its Completed event.
// Nothing touches the screen here: the host completes a touch with SendCompleted.
using Xamarin.Forms;
using TouchEffect.EventArgs;

namespace TouchEffect.EventArgs
{
    public class TouchCompletedEventArgs : System.EventArgs
    {
        public TouchCompletedEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; }
    }
}

namespace TouchEffect.Delegates
{
    public delegate void TouchCompletedEventHandler(VisualElement sender, TouchCompletedEventArgs args);
}

namespace TouchEffect
{
    using TouchEffect.Delegates;

    /// <summary>
    /// The attached settings are only stored, and no press changes colour, animates or ripples, as
    /// the library does on a real touch.
    /// </summary>
    public class TouchEff : RoutingEffect
    {
        public static readonly BindableProperty PressedAnimationDurationProperty =
            BindableProperty.CreateAttached("PressedAnimationDuration", typeof(int), typeof(TouchEff), 0);

        public static readonly BindableProperty PressedBackgroundColorProperty =
            BindableProperty.CreateAttached("PressedBackgroundColor", typeof(Color), typeof(TouchEff), Color.Default);

        public static readonly BindableProperty RegularBackgroundColorProperty =
            BindableProperty.CreateAttached("RegularBackgroundColor", typeof(Color), typeof(TouchEff), Color.Default);

        public static readonly BindableProperty RippleCountProperty =
            BindableProperty.CreateAttached("RippleCount", typeof(int), typeof(TouchEff), 0);

        public TouchEff()
            : base("TouchEffect.TouchEff")
        {
        }

        public event TouchCompletedEventHandler Completed;

        public static int GetPressedAnimationDuration(BindableObject bindable)
        {
            return (int)bindable.GetValue(PressedAnimationDurationProperty);
        }

        public static void SetPressedAnimationDuration(BindableObject bindable, int value)
        {
            bindable.SetValue(PressedAnimationDurationProperty, value);
        }

        public static Color GetPressedBackgroundColor(BindableObject bindable)
        {
            return (Color)bindable.GetValue(PressedBackgroundColorProperty);
        }

        public static void SetPressedBackgroundColor(BindableObject bindable, Color value)
        {
            bindable.SetValue(PressedBackgroundColorProperty, value);
        }

        public static Color GetRegularBackgroundColor(BindableObject bindable)
        {
            return (Color)bindable.GetValue(RegularBackgroundColorProperty);
        }

        public static void SetRegularBackgroundColor(BindableObject bindable, Color value)
        {
            bindable.SetValue(RegularBackgroundColorProperty, value);
        }

        public static int GetRippleCount(BindableObject bindable)
        {
            return (int)bindable.GetValue(RippleCountProperty);
        }

        public static void SetRippleCount(BindableObject bindable, int value)
        {
            bindable.SetValue(RippleCountProperty, value);
        }

        public void SendCompleted()
        {
            Completed?.Invoke(Element as VisualElement, new TouchCompletedEventArgs(null));
        }
    }
}
