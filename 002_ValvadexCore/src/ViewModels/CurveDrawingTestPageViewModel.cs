/*
 * Feeds a history card with a synthetic, growing path so the curve drawing can be watched as it
 * updates. The constructor seeds the card, then starts a repeating 0.1-second timer whose callback
 * appends one point per tick, sets the title to the tick count and moves the start time back three
 * hours.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Support;
using Valvadex.Support;
using Valvadex.Core.UserControlViewModels;
using Prism.Navigation;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    public class CurveDrawingTestPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public RunningHistoryCardViewModel HistoryCardViewModel { get; set; }

        public CurveDrawingTestPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            HistoryCardViewModel = new RunningHistoryCardViewModel
            {
                RunningTitle = "running title",
                StartDateTime = DateTime.Now,
                PathCollection = new ObservableCollection<Point>()
            };
            // Tick counter shared with the timer callback through the closure.
            var cnt = 0;
            var test = new StoppableTimer(TimeSpan.FromSeconds(0.1), () =>
            {
                // Cycles four phases of 20 ticks (two seconds) each; for example, cnt 45 gives
                // 45/20 = 2, and 2 % 4 = 2.
                var cond = cnt / 20 % 4;
                var ran = new Random();

                var pt = HistoryCardViewModel.PathCollection.LastOrDefault();
                var newpt = new Point(0, 30);
                // Point is a struct, so an empty collection yields (0,0); the path then starts at
                // (150,30).
                if (pt.X == 0 && pt.Y == 0)
                {
                    pt.X = 150;
                    pt.Y = 30;
                }

                switch (cond)
                {
                    // Random.Next excludes its upper bound, so this phase moves X by 0 to 39 and Y
                    // by 0 to 19.
                    case 0:
                        newpt.X = (float)(pt.X + (ran.Next(10, 50) - 10));
                        newpt.Y = (float)(pt.Y + (ran.Next(5, 25) - 5));
                        break;
                    case 1:
                        newpt.X = (float)(pt.X + ran.Next(5, 25));
                        newpt.Y = (float)(pt.Y + ran.Next(10, 50));
                        break;
                    case 2:
                        // Phases 2 and 3 mirror phases 0 and 1 with negative steps, bending the
                        // path back.
                        newpt.X = (float)(pt.X - ran.Next(10, 50));
                        newpt.Y = (float)(pt.Y - ran.Next(5, 25));
                        break;
                    case 3:
                        newpt.X = (float)(pt.X - (ran.Next(5, 25) - 5));
                        newpt.Y = (float)(pt.Y - (ran.Next(10, 50) - 10));
                        break;
                }

                HistoryCardViewModel.PathCollection.Add(newpt);
                HistoryCardViewModel.RunningTitle = cnt + " Test";
                HistoryCardViewModel.StartDateTime = HistoryCardViewModel.StartDateTime.Subtract(TimeSpan.FromHours(3));
                cnt++;
            }, true);
            test.Start();
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }

        public override void Destroy()
        {
        }
    }
}
