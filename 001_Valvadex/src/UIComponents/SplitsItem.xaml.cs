/*
 * Code-behind for a reusable view whose XAML is compiled at build time.
 */
using Valvadex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SplitsItem : ContentView
    {
		public SplitsItem ()
		{
			// Builds the children declared in XAML; skipping it leaves the view empty.
			InitializeComponent ();
		}
	}
}
