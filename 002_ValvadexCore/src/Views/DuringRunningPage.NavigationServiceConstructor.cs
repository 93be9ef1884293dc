/*
 * Builds the page by passing the navigation service to the base class constructor, then loading
 * the page's XAML-declared layout.
 */
using System.Runtime.CompilerServices;
using Valvadex.Core.UserControl;
using Google.Protobuf;
using OxyPlot;
using Prism.Events;
using Prism.Navigation;
using Realms;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
	public partial class DuringRunningPage : ExtendedPage
	{
		public DuringRunningPage (INavigationService navigationService
			) : base(navigationService
			)
		{
			// Creates the controls declared in XAML, so fields for named elements stay null until
			// this call runs.
			InitializeComponent ();

		}
	}
}
