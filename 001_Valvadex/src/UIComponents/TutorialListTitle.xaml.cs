/*
 * Shows a tutorial list heading whose active and inactive images, title and state flags are
 * bindable, so a page can switch its look through data binding. The constructor loads the XAML
 * layout, makes the view its own binding context so the layout binds to these properties, and then
 * puts it in the inactive state.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialListTitle : ContentView
    {
        /// <summary>
        /// Registered with two-way binding by default, so a binding on this property also writes
        /// changes back to its source. The same holds for every bindable property below.
        /// </summary>
        public static readonly BindableProperty ActiveImageSourceProperty =
			BindableProperty.Create("ActiveImageSource", typeof(ImageSource), typeof(TutorialListTitle), null, BindingMode.TwoWay);

        public ImageSource ActiveImageSource
        {
            get => (ImageSource)GetValue(ActiveImageSourceProperty);
            set => SetValue(ActiveImageSourceProperty, value);
        }

        public static readonly BindableProperty InactiveImageSourceProperty =
            BindableProperty.Create("InactiveImageSource", typeof(ImageSource), typeof(TutorialListTitle), null, BindingMode.TwoWay);

        public ImageSource InactiveImageSource
        {
            get => (ImageSource)GetValue(InactiveImageSourceProperty);
            set => SetValue(InactiveImageSourceProperty, value);
        }

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(TutorialListTitle), null, BindingMode.TwoWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty IsDoneProperty =
			BindableProperty.Create("IsDone", typeof(bool), typeof(TutorialListTitle), null, BindingMode.TwoWay);

        public bool IsDone
        {
            get => (bool)GetValue(IsDoneProperty);
            set => SetValue(IsDoneProperty, value);
        }

        public static readonly BindableProperty IsActiveProperty =
			BindableProperty.Create("IsActive", typeof(bool), typeof(TutorialListTitle), null, BindingMode.TwoWay);

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public static readonly BindableProperty IsInactiveProperty =
			BindableProperty.Create("IsInactive", typeof(bool), typeof(TutorialListTitle), null, BindingMode.TwoWay);

        public bool IsInactive
        {
            get => (bool)GetValue(IsInactiveProperty);
            set => SetValue(IsInactiveProperty, value);
        }

        /// <summary>
        /// A plain property rather than a bindable one: setting it raises no change notification,
        /// so no XAML binding sees updates to it.
        /// </summary>
        public bool IsNextButtonClicked { get; set; }

		public TutorialListTitle()
        {
			InitializeComponent();
            // Layout bindings resolve against this view's own properties, replacing any context
            // inherited from the parent page.
            BindingContext = this;

            // The three flags are separate values and nothing here keeps them mutually exclusive.
            // Callers set each one individually to move between states.
            IsInactive = true;
            IsActive = false;
            IsDone = false;
		}
    }
}
