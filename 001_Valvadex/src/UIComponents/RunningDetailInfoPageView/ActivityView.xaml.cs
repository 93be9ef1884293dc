/*
 * A Xamarin.Forms content view that builds its layout from compiled XAML and can hide one stacked
 * section when asked.
 */
using Valvadex.Models;
using Valvadex.Services;
using Prism.Events;
using Prism.Ioc;
using Prism.Logging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents.RunningDetailInfoPageView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityView : ContentView
    {
        public ActivityView()
        {
            InitializeComponent();
        }

        public void ResizeLayout()
        {
            // An invisible element takes no space in Xamarin.Forms layouts, so the surrounding
            // content reflows into the freed area.
            StackLayoutForResize.IsVisible = false;

        }
    }
}
