/*
 * Code-behind for an FAQ page of expandable sections: on platforms other than iOS, tapping a
 * section title toggles that section, and when the last section starts expanding the page scrolls
 * to its end.
 */
using System;
using Expandable;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FaqPage : ContentPage
	{
		public FaqPage()
		{
			InitializeComponent();

			LastTab.StatusChanged += OnLastTabStatusChanged;
		}

		private void OnLastTabStatusChanged(object sender, StatusChangedEventArgs e)
		{
			var feedBackExpendable = sender as ExpandableView;
			if (e.Status == ExpandStatus.Expanding)
			{
				// Scroll to the bottom edge of the expanding section, so it stays visible as it
				// opens.
				ScrollView.ScrollToAsync(feedBackExpendable, ScrollToPosition.End, true);
			}
		}

		public void OnTappedTitle(object sender, EventArgs args)
		{
			if (Device.RuntimePlatform == "iOS")
			{
			}
			else
			{
				var btn = sender as StackLayout;

				if (btn == null)
					return;

				// The tapped title must sit directly inside an ExpandableView; any other sender or
				// parent leaves the section unchanged.
				var childView = btn.Parent as ExpandableView;

				if (childView == null)
					return;

				childView.IsExpanded = !childView.IsExpanded;
			}
		}
	}
}
