/*
 * Enables compiled XAML across the whole assembly, and builds ValvadexTheme by loading its markup
 * in the constructor.
 */
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace Valvadex.Theme
{

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ValvadexTheme
	{
		public ValvadexTheme()
		{
			InitializeComponent();
		}
	}
}
