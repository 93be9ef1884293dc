/*
 * Code-behind for a tab page that just loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
	public partial class HistoryTabPage : Xamarin.Forms.ContentPage
	{
		public HistoryTabPage()
		{
			InitializeComponent();
		}
	}
}
