using Valvadex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunTabOption
    {
        /// <summary>
        /// The title property.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(
                nameof(Title),
                typeof(string),
                typeof(RunTabOption),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// The active option content property.
        /// </summary>
        public static readonly BindableProperty ActiveOptionContentProperty =
            BindableProperty.Create(
                nameof(ActiveOptionContent),
                typeof(string),
                typeof(RunTabOption),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// The inactive option content property.
        /// </summary>
        public static readonly BindableProperty InactiveOptionContentProperty =
            BindableProperty.Create(
                nameof(InactiveOptionContent),
                typeof(string),
                typeof(RunTabOption),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// The active icon source property.
        /// </summary>
        public static readonly BindableProperty ActiveIconSourceProperty =
            BindableProperty.Create(
                nameof(ActiveIconSource),
                typeof(ImageSource),
                typeof(RunTabOption),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// The inactive icon source property.
        /// </summary>
        public static readonly BindableProperty InactiveIconSourceProperty =
            BindableProperty.Create(
                nameof(InactiveIconSource),
                typeof(ImageSource),
                typeof(RunTabOption),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// The is inactive property.
        /// </summary>
        public static readonly BindableProperty IsInactiveProperty =
            BindableProperty.Create(
                nameof(IsInactive),
                typeof(bool),
                typeof(RunTabOption),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            // Bindings and styles call SetValue on the bindable property directly and skip this
            // wrapper, so any logic added to these setters will not run for bound values. Every
            // property here is registered TwoWay, so a change made on the control is written back
            // to the bound source unless the binding sets its own mode.
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Gets or sets the option content shown in the active state.
        /// </summary>
        /// <value>The active option content.</value>
        public string ActiveOptionContent
        {
            // The default is null, so an unset content value reads as null rather than an empty
            // string.
            get => (string)GetValue(ActiveOptionContentProperty);
            set => SetValue(ActiveOptionContentProperty, value);
        }

        /// <summary>
        /// Gets or sets the option content shown in the inactive state.
        /// </summary>
        /// <value>The inactive option content.</value>
        public string InactiveOptionContent
        {
            get => (string)GetValue(InactiveOptionContentProperty);
            set => SetValue(InactiveOptionContentProperty, value);
        }

        /// <summary>
        /// Gets or sets the active icon source.
        /// </summary>
        /// <value>The active icon source.</value>
        public ImageSource ActiveIconSource
        {
            // The default is null, so an unset icon reads as null rather than an empty source.
            get => (ImageSource)GetValue(ActiveIconSourceProperty);
            set => SetValue(ActiveIconSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets the inactive icon source.
        /// </summary>
        /// <value>The inactive icon source.</value>
        public ImageSource InactiveIconSource
        {
            get => (ImageSource)GetValue(InactiveIconSourceProperty);
            set => SetValue(InactiveIconSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:Valvadex.UIComponents.RunTabOption"/> is inactive.
        /// </summary>
        /// <value><c>true</c> if this <see cref="T:Valvadex.UIComponents.RunTabOption"/> is inactive; otherwise, <c>false</c>.</value>
        public bool IsInactive
        {
            // The unboxing cast requires the stored value to be a bool, so IsInactiveProperty must
            // never be set to null or to a value of another type, or this getter throws.
            get => (bool)GetValue(IsInactiveProperty);
            set => SetValue(IsInactiveProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Valvadex.UIComponents.RunTabOption"/> class.
        /// </summary>
        public RunTabOption()
        {
            // This loads the compiled XAML for the control, so it must stay first in the
            // constructor, before any code touches elements declared there.
            InitializeComponent();
        }
    }
}
