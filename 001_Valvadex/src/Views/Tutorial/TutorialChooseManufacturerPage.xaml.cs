/*
 * Builds the tutorial's manufacturer list in code. It adds one tappable row, and a tap sends
 * Manufacturer.SOUL to the view model's ContinueCommand. The list is built right after
 * InitializeComponent, because that is the first point where a BindingContext can be read.
 */
using System.CodeDom.Compiler;
using Valvadex.TextResources;
using Valvadex.UIComponents;
using Valvadex.ViewModels.Tutorial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views.Tutorial
{
    public partial class TutorialChooseManufacturerPage : ContentPage
    {
        public TutorialChooseManufacturerPage()
        {
            InitializeComponent();
            InitializeProductList();
        }

        private void InitializeProductList()
        {
            var viewModel = BindingContext as TutorialChooseManufacturerPageViewModel;
            // Without a view model of the expected type, no row is added and the list stays as the
            // XAML defines it.
            if (viewModel == null) return;
            DeviceList.Children.Add(new SettingsItem()
            {
                Title = TextResource.TutorialHowToConnectPage_LabelSoul,
                GestureRecognizers = {
                    new TapGestureRecognizer()
                    {
                        Command = viewModel.ContinueCommand,
                        CommandParameter = Manufacturer.SOUL
                    }
                },
                IsArrowVisible = true
            }); 
        }
    }
}
