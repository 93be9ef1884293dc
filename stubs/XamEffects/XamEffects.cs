// Stand-in for XamEffects (not served here): the attached touch colour, tap command and input setting the pages set.
// A tap is the host executing the element's Commands.Tap command.
using System.Windows.Input;
using Xamarin.Forms;

namespace XamEffects
{
    /// <summary>
    /// Setting Color only stores it; the library uses it as touch feedback on the view.
    /// </summary>
    public static class TouchEffect
    {
        public static readonly BindableProperty ColorProperty =
            BindableProperty.CreateAttached("Color", typeof(Color), typeof(TouchEffect), Color.Default);

        public static Color GetColor(BindableObject view)
        {
            return (Color)view.GetValue(ColorProperty);
        }

        public static void SetColor(BindableObject view, Color value)
        {
            view.SetValue(ColorProperty, value);
        }
    }

    public static class Commands
    {
        public static readonly BindableProperty TapProperty =
            BindableProperty.CreateAttached("Tap", typeof(ICommand), typeof(Commands), null);

        public static ICommand GetTap(BindableObject view)
        {
            return (ICommand)view.GetValue(TapProperty);
        }

        public static void SetTap(BindableObject view, ICommand value)
        {
            view.SetValue(TapProperty, value);
        }
    }

    public static class EffectsConfig
    {
        public static readonly BindableProperty ChildrenInputTransparentProperty =
            BindableProperty.CreateAttached("ChildrenInputTransparent", typeof(bool), typeof(EffectsConfig), false);

        public static bool GetChildrenInputTransparent(BindableObject view)
        {
            return (bool)view.GetValue(ChildrenInputTransparentProperty);
        }

        public static void SetChildrenInputTransparent(BindableObject view, bool value)
        {
            view.SetValue(ChildrenInputTransparentProperty, value);
        }
    }
}
