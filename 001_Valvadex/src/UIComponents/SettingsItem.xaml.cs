using Valvadex;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsItem : ContentView
	{
		/// <summary>
		/// Title and Text have no default value, so they read null until they are set or bound.
		/// </summary>
		public static readonly BindableProperty TitleProperty =
			BindableProperty.Create("Title", typeof(string), typeof(SettingsItem));

		/// <summary>
		/// The three type properties start at SettingsItemType.Normal, so an item that sets none of
		/// them uses the normal style.
		/// </summary>
		public static readonly BindableProperty TitleTypeProperty =
			BindableProperty.Create("TitleType", typeof(SettingsItemType), typeof(SettingsItem), SettingsItemType.Normal);

		public static readonly BindableProperty TextProperty =
			BindableProperty.Create("Text", typeof(string), typeof(SettingsItem));

		public static readonly BindableProperty TextTypeProperty =
			BindableProperty.Create("TextType", typeof(SettingsItemType), typeof(SettingsItem), SettingsItemType.Normal);

		public static readonly BindableProperty BackgroundTypeProperty =
			BindableProperty.Create("BackgroundType", typeof(SettingsItemType), typeof(SettingsItem), SettingsItemType.Normal);

		/// <summary>
		/// Both visibility flags default to true, so an item shows its arrow and text unless they
		/// are turned off.
		/// </summary>
		public static readonly BindableProperty IsArrowVisibleProperty =
			BindableProperty.Create("IsArrowVisible", typeof(bool), typeof(SettingsItem), true);

		/// <summary>
		/// Registered under the name "IsTextVisible", which is the name property-changed
		/// notifications report, not the field name.
		/// </summary>
		public static readonly BindableProperty IsTextVisibleBindableProperty =
			BindableProperty.Create("IsTextVisible", typeof(bool), typeof(SettingsItem), true);

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the title type.
		/// </summary>
		public SettingsItemType TitleType
		{
			get { return (SettingsItemType)GetValue(TitleTypeProperty); }
			set { SetValue(TitleTypeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		/// <summary>
		/// Gets or sets the text type.
		/// </summary>
		public SettingsItemType TextType
		{
			get { return (SettingsItemType)GetValue(TextTypeProperty); }
			set { SetValue(TextTypeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the background type.
		/// </summary>
		public SettingsItemType BackgroundType
		{
			get { return (SettingsItemType)GetValue(BackgroundTypeProperty); }
			set { SetValue(BackgroundTypeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the is arrow visible.
		/// </summary>
		public bool IsArrowVisible
		{
			get { return (bool)GetValue(IsArrowVisibleProperty); }
			set { SetValue(IsArrowVisibleProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is text visible.
		/// </summary>
		public bool IsTextVisible
		{
			get { return (bool)GetValue(IsTextVisibleBindableProperty); }
			set { SetValue(IsTextVisibleBindableProperty, value); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Valvadex.UIComponents.SettingsItem"/> class.
		/// </summary>
		public SettingsItem()
		{
			// Builds the child views declared in the XAML, so named elements are null before this
			// call.
			InitializeComponent();
		}
	}
}
