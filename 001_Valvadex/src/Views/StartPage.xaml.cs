/*
 * Code-behind for the start page. A press of the hardware back button first closes the view
 * model's popup, and only when no popup is showing does normal back navigation run.
 */
using System;
using System.CodeDom.Compiler;
using Valvadex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class StartPage : ContentPage
    {
        public StartPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            var viewModel = BindingContext as StartPageViewModel;
            // Returning true consumes the back press, so only the popup closes.
            if (viewModel.IsPopupVisible)
            {
                viewModel.IsPopupVisible = false;
                return true;
            }
            return base.OnBackButtonPressed();
        }

        private void StackLayout_OnTapped(object sender, EventArgs e)
        {
        }
    }
}
