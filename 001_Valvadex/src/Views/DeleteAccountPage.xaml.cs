/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Prism.Mvvm;

namespace Valvadex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DeleteAccountPage : ContentPage
	{
		public DeleteAccountPage()
		{
			// Builds the page's controls from that XAML.
			InitializeComponent();
		}
	}
}
