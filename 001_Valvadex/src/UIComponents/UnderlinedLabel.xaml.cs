/*
 * Wraps a text entry and an underline element in one reusable view, exposing bindable properties
 * whose change callbacks copy each new value onto the matching child control. Placeholder,
 * IsPassword and Keyboard flow to TextEntry, and UnderlineColor sets the background of Underline;
 * the callbacks run only when a value changes, so a property's default is not pushed to the
 * children.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnderlinedLabel : ContentView {
	    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(
            "Placeholder",
            typeof(string),
            typeof(UnderlinedLabel),
            default(string),
            BindingMode.OneWay,
            propertyChanged: PlaceholderPropertyChanged);

	    /// <summary>
	    /// Defaults to false; the callback turns a null or non-bool new value into false through
	    /// GetValueOrDefault.
	    /// </summary>
	    public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(
            "IsPassword",
            typeof(bool),
            typeof(UnderlinedLabel),
            default(bool),
            BindingMode.OneWay,
            propertyChanged: IsPasswordPropertyChanged);

	    /// <summary>
	    /// Keyboard.Plain is only the stored default; TextEntry keeps its own keyboard until this
	    /// property is set to a different value.
	    /// </summary>
	    public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(
            "Keyboard",
            typeof(Keyboard),
            typeof(UnderlinedLabel),
            Keyboard.Plain,
            BindingMode.OneWay,
            propertyChanged: KeyboardPropertyChanged);

	    /// <summary>
	    /// Has no change callback, so setting Text only stores the value on this view and does not
	    /// copy it to TextEntry here.
	    /// </summary>
	    public static readonly BindableProperty TextProperty = BindableProperty.Create(
            "Text",
            typeof(string),
            typeof(UnderlinedLabel),
            default(string),
            BindingMode.OneWay);

	    /// <summary>
	    /// Bindings default to two-way here, unlike the other properties; Transparent is not
	    /// applied to Underline until a different color is set.
	    /// </summary>
	    public static readonly BindableProperty UnderlineColorProperty = BindableProperty.Create(
            "UnderlineColor",
            typeof(Color),
            typeof(UnderlinedLabel),
            Color.Transparent,
            BindingMode.TwoWay,
            propertyChanged: UnderlineColorPropertyChanged);

		public string Placeholder
		{
            get { return (string) GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
		}

		public bool IsPassword
		{
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
		}

		public Keyboard Keyboard
		{
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
		}

		public string Text
		{
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
		}

		public Color UnderlineColor
		{
            get { return (Color)GetValue(UnderlineColorProperty); }
            set { SetValue(UnderlineColorProperty, value); }
		}

		private static void PlaceholderPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			// The as-cast yields null when the callback fires on an object of another type, and
			// such calls are ignored.
			var titledEntry = bindable as UnderlinedLabel;
			if (titledEntry == null)
				return;
			
			titledEntry.TextEntry.Placeholder = newvalue as string;
		}

		private static void IsPasswordPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var titledEntry = bindable as UnderlinedLabel;
            if (titledEntry == null)
                return;

            titledEntry.TextEntry.IsPassword = (newvalue as bool?).GetValueOrDefault();
        }

		private static void KeyboardPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var titledEntry = bindable as UnderlinedLabel;
            if (titledEntry == null)
                return;

            // A new value that is not a Keyboard becomes null here.
            titledEntry.TextEntry.Keyboard = newvalue as Keyboard;
        }

		private static void UnderlineColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			var titledEntry = bindable as UnderlinedLabel;
			if (titledEntry == null)
				return;
			
			// Unboxes directly, so the new value must be a Color.
			titledEntry.Underline.BackgroundColor = (Color) newvalue;
		}

		/// <summary>
		/// InitializeComponent builds the named children TextEntry and Underline that every change
		/// callback writes to.
		/// </summary>
		public UnderlinedLabel() { InitializeComponent(); }
    }
}
