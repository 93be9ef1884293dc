/*
 * Implements a press-and-hold stop control. Pressing starts a loop that checks every 50 ms and
 * counts down 3, 2, 1 on an overlay. Releasing hides the overlay and ends the loop. Holding past
 * three seconds runs the bound view model's secondary action command.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Timers;
using Valvadex.ViewModels;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Analytics;
using MR.Gestures;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Plugin.Multilingual;
using Prism.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DuringRunningPage : ContentPage
    {
        /// <summary>
        /// Set by the down handler and cleared by the up handler, so the loop exits on its next
        /// check.
        /// </summary>
        private bool _isHolding = false;
        private DateTime _startedTime = DateTime.Now;
        public DuringRunningPage()
        {
            InitializeComponent();            
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true swallows the hardware back button.
            return true;
        }
        private async void OnDownStopButton(object sender, DownUpEventArgs e)
        {
            _isHolding = true;
            _startedTime = DateTime.Now;
            HoldToStopContainer.IsVisible = true;
            HoldToStopValue.Text = "3";
            while (_isHolding)
            {
                // For example, 1500 ms elapsed falls in the second branch and shows "2".
                TimeSpan pressedTime = DateTime.Now.Subtract(_startedTime);
                if (pressedTime.TotalMilliseconds < 1000)
                {
                    HoldToStopValue.Text = "3";
                }
                else if (pressedTime.TotalMilliseconds < 2000)
                {
                    HoldToStopValue.Text = "2";
                }
                else if (pressedTime.TotalMilliseconds < 3000)
                {
                    HoldToStopValue.Text = "1";
                }
                else
                {
                    HoldToStopValue.Text = "0";
                    SendStopCommand();
                    // Without the break, the command would fire again every 50 ms while the button
                    // stays held.
                    break;
                }
                // Yields to the UI thread so the release event can run.
                await Task.Delay(50);
            }
        }
        private void OnUpStopButton(object sender, DownUpEventArgs e)
        {
            _isHolding = false;
            HoldToStopContainer.IsVisible = false;
        }
        private void SendStopCommand()
        {
            // Does nothing if the binding context is not this view model.
            if (this.BindingContext is DuringRunningPageViewModel viewModel)
            {
                viewModel.SecondaryActionCommand.Execute();
            }
        }
    }
}
