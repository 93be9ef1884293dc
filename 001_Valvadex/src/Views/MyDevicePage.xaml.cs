/*
 * Builds the page from markup, then makes the page itself the binding source of its device image.
 */
using Valvadex.ViewModels;
using Valvadex.UserControls;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
	public partial class MyDevicePage : ContentPage
	{
		private ExtendedImage DeviceImage;

		public MyDevicePage()
		{
			InitializeComponent();
            // The image's bindings now resolve against the page's own properties, not any
            // inherited binding context.
            DeviceImage.BindingContext = this;
		}
	}
}
