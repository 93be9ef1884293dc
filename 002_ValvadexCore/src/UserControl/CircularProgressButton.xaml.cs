/*
 * Control that fills a ring over time and runs the page's stop command once the ring is full. A 20
 * ms timer calls Progress, which adds 0.02 per tick times a direction sign. Each OnDownUp call
 * flips the sign and restarts the timer. Filling from empty takes 50 ticks, about one second.
 */
using System;
using Valvadex.Core.Support;
using Valvadex.Support;
using Valvadex.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularProgressButton : ContentView
    {
        private StoppableTimer timer;
        private DuringRunningPageViewModel vm;

        private int abs;

        public CircularProgressButton()
        {
            InitializeComponent();
            // Starting at -1 makes the first tick clamp to 0 and stop the timer, so the ring stays
            // empty until the first OnDownUp.
            abs = -1;

            timer = new StoppableTimer(TimeSpan.FromMilliseconds(20), Progress, true);
            timer.Start();
        }

        private void OnDownUp(object sender, MR.Gestures.DownUpEventArgs e)
        {
            abs *= -1;

            timer.Start();
        }

        private void Progress()
        {
            double progress = ProgressControl.Progress + 0.02 * abs;
            if (progress >= 1)
            {
                // A full ring resets to empty before the command runs, so the timer stops on this
                // same tick.
                progress = 0;

                vm = BindingContext as DuringRunningPageViewModel;
                vm?.StopCommand.Execute();
            }
            if (progress < 0)
            {
                progress = 0;
            }

            ProgressControl.Progress = progress;

            if (progress == 0.0)
            {
                timer.Stop();
            }
        }
    }
}
