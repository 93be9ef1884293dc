/*
 * Fills the tutorial's product choice screen in code, using two containers from the XAML named
 * DALVITRO and SOUL. Each row is a SettingsItem with an arrow. Tapping a row passes a ProductType
 * to the view model's ContinueCommand as the command parameter, so the chosen product reaches the
 * view model that way. The constructor calls this method after InitializeComponent because it
 * needs the BindingContext available by then.
 */
using System.CodeDom.Compiler;
using Valvadex.TextResources;
using Valvadex.UIComponents;
using Valvadex.ViewModels.Tutorial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views.Tutorial
{
    public partial class TutorialChooseProductPage : ContentPage
    {
        public TutorialChooseProductPage()
        {
            InitializeComponent();
            InitializeProductList();
        }

        private void InitializeProductList()
        {
            // Both containers are emptied before the view-model check. Running the method again
            // never duplicates rows, and a missing view model leaves both containers empty.
            DALVITRO.Children.Clear();
            SOUL.Children.Clear();
            var viewModel = BindingContext as TutorialChooseProductPageViewModel;
            if (viewModel == null) return;

            //Mark: DALVITRO
            DALVITRO.Children.Add(new SettingsItem()
            {
                Title = TextResource.TutorialChooseProductPage_LabelDeviceName4,
                GestureRecognizers = {
                    new TapGestureRecognizer()
                    {
                        // First DALVITRO row. Tapping it passes HA_ET65BV.
                        Command = viewModel.ContinueCommand,
                        CommandParameter = ProductType.HA_ET65BV
                    }
                },
                IsArrowVisible = true
            });
            // Second DALVITRO row. It uses the same command but passes HA_ET870BV.
            DALVITRO.Children.Add(new SettingsItem()
            {
                Title = TextResource.TutorialChooseProductPage_LabelDeviceName5,
                GestureRecognizers = {
                    new TapGestureRecognizer()
                    {
                        Command = viewModel.ContinueCommand,
                        CommandParameter = ProductType.HA_ET870BV
                    }
                },
                IsArrowVisible = true
            });

            //Mark: Soul
            SOUL.Children.Add(new SettingsItem()
            {
                Title = TextResource.TutorialChooseProductPage_LabelDeviceName1,
                GestureRecognizers = {
                    new TapGestureRecognizer()
                    {
                        // The SOUL group has a single row, which passes RunFreeProBio.
                        Command = viewModel.ContinueCommand,
                        CommandParameter = ProductType.RunFreeProBio
                    }
                },
                IsArrowVisible = true
            });
        }
    }
}
