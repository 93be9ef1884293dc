/*
 * Builds a control template that shows the page content with a dimmed, spinning busy overlay on
 * top, visible while the templated control's parent reports busy.
 */
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Xamarin.Forms;

namespace Valvadex.Core
{
    public partial class App : PrismApplication
    {

        private ControlTemplate CreateBusyTemplate()
        {
            // The factory runs each time the template is applied, so every control gets its own
            // fresh tree.
            return new ControlTemplate(() =>
            {
                var root = new AbsoluteLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                var presenter = new ContentPresenter();
                AbsoluteLayout.SetLayoutFlags(presenter, AbsoluteLayoutFlags.All);
                // With all flags proportional, x and y of 1 place the child at (parentSize −
                // childSize) × 1, which is 0 for a full-size child, so it fills the layout.
                AbsoluteLayout.SetLayoutBounds(presenter, new Rectangle(1, 1, 1, 1));
                root.Children.Add(presenter);

                var overlay = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.FromHex("#88000000")
                };
                // Resolves against the templated control's Parent, so the overlay shows only while
                // that object's IsBusy is true.
                overlay.SetBinding(VisualElement.IsVisibleProperty, new TemplateBinding("Parent.IsBusy"));
                AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(1, 1, 1, 1));

                var indicator = new ActivityIndicator
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    IsRunning = true,
                    WidthRequest = 50,
                    HeightRequest = 50,
                    Color = Color.Gray
                };
                overlay.Children.Add(indicator);
                // Added after the presenter so it draws above the content.
                root.Children.Add(overlay);

                return root;
            });
        }
    }
}
