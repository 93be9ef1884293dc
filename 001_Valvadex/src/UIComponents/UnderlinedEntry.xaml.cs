/*
 * Wraps an inner text entry and an underline element, both declared in the companion XAML, behind
 * bindable properties. Each property except Text has a change callback that copies the new value
 * onto the matching inner control, so consumers bind to this view rather than to its parts.
 * Callbacks fire only when a value changes, so an unset property leaves the inner control at its
 * own default.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnderlinedEntry : ContentView
    {
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(
            "Placeholder",
            typeof(string),
            typeof(UnderlinedEntry),
            default(string),
            BindingMode.OneWay,
            null,
            (bindable, oldvalue, newvalue) =>
            {
                // The as-cast guards against the callback running on another bindable type;
                // nothing is forwarded in that case.
                var control = bindable as UnderlinedEntry;
                if (control == null)
                    return;

                control.TextEntry.Placeholder = newvalue as string;
            });

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            "Text",
            typeof(string),
            typeof(UnderlinedEntry),
            default(string),
            BindingMode.OneWay);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(
            "IsPassword",
            typeof(bool),
            typeof(UnderlinedEntry),
            false,
            BindingMode.OneWay,
            null,
            (bindable, oldvalue, newvalue) =>
            {
                var control = bindable as UnderlinedEntry;
                if (control == null)
                    return;

                // A null or non-bool value falls back to false, so the inner entry masks text only
                // when true was explicitly set.
                control.TextEntry.IsPassword = newvalue as bool? ?? false;
            });

        public bool IsPassword
        {
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
        }

        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(
            "Keyboard",
            typeof(Keyboard),
            typeof(UnderlinedEntry),
            Keyboard.Plain,
            BindingMode.OneWay,
            null,
            (bindable, oldvalue, newvalue) =>
            {
                var control = bindable as UnderlinedEntry;
                if (control == null)
                    return;

                // A value that is not a Keyboard becomes null through the as-cast and is passed on
                // as null.
                control.TextEntry.Keyboard = newvalue as Keyboard;
            });

        public Keyboard Keyboard
        {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
        }
        
        /// <summary>
        /// Unlike the other properties here, this one defaults to a two-way binding mode.
        /// </summary>
        public static readonly BindableProperty UnderlineColorProperty = BindableProperty.Create(
            "UnderlineColor",
            typeof(Color),
            typeof(UnderlinedEntry),
            Color.Transparent,
            BindingMode.TwoWay,
            null,
            (bindable, oldvalue, newvalue) =>
            {
                var control = bindable as UnderlinedEntry;
                if (control == null)
                    return;

                // The unboxing cast relies on the property's declared Color type to reject values
                // of other types before this callback runs.
                control.Underline.BackgroundColor = (Color)newvalue;
            });

        public Color UnderlineColor
        {
            get { return (Color)GetValue(UnderlineColorProperty); }
            set { SetValue(UnderlineColorProperty, value); }
        }

        public UnderlinedEntry()
        {
            // Creates TextEntry and Underline from the XAML; the change callbacks dereference
            // them, so this must run before any property is set.
            InitializeComponent();
        }
    }
}
