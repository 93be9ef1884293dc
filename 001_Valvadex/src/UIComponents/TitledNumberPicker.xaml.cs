/*
 * A reusable view exposing five bindable properties (title, placeholder text, a current number and
 * lower and upper bounds) so page markup can set or bind them. Each CLR property only wraps
 * GetValue/SetValue on its static BindableProperty. Values set in code and values set through
 * bindings therefore share one store and raise the same change notifications.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitledNumberPicker : ContentView
    {
        /// <summary>
        /// The propertyName string must match the wrapper property's name so that XAML attributes
        /// and bindings resolve to this identifier.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            propertyName: "Title",
            returnType: typeof(string),
            declaringType: typeof(TitledNumberPicker),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(
            propertyName: "Placeholder",
            returnType: typeof(string),
            declaringType: typeof(TitledNumberPicker),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// With OneWay as the default, a binding pushes the source value into NumberValue. A value
        /// set on this view is not written back to the source unless the binding asks for TwoWay.
        /// </summary>
        public static readonly BindableProperty NumberValueProperty = BindableProperty.Create(
            propertyName: "NumberValue",
            returnType: typeof(int),
            declaringType: typeof(TitledNumberPicker),
            defaultValue: default(int),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Min and Max are stored as plain ints. None of the setters here compares NumberValue
        /// against them, so this class does not enforce the range.
        /// </summary>
        public static readonly BindableProperty MinProperty = BindableProperty.Create(
            propertyName: "Min",
            returnType: typeof(int),
            declaringType: typeof(TitledNumberPicker),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty MaxProperty = BindableProperty.Create(
            propertyName: "Max",
            returnType: typeof(int),
            declaringType: typeof(TitledNumberPicker),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public string Title
        {
            set { SetValue(TitleProperty, value); }
            get { return (string)GetValue(TitleProperty); }
        }

        public string Placeholder
        {
            set { SetValue(PlaceholderProperty, value); }
            get { return (string)GetValue(PlaceholderProperty); }
        }

        public int NumberValue
        {
            set { SetValue(NumberValueProperty, value); }
            get { return (int)GetValue(NumberValueProperty); }
        }

        public int Min
        {
            set { SetValue(MinProperty, value); }
            get { return (int)GetValue(MinProperty); }
        }

        public int Max
        {
            set { SetValue(MaxProperty, value); }
            get { return (int)GetValue(MaxProperty); }
        }

        /// <summary>
        /// InitializeComponent builds the child elements from the compiled XAML, so those elements
        /// can only be used after this call.
        /// </summary>
        public TitledNumberPicker()
        {
            InitializeComponent();
        }
    }
}
