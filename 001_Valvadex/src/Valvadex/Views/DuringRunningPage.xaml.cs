using System.Reactive.Subjects;
using System.Timers;
using Valvadex.ViewModels;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Analytics;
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
    public partial class DuringRunningPage : ContentPage
    {
        
    }
}
