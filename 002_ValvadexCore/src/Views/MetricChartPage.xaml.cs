/*
 * Builds a chart page whose plot view gets its own controller, with the mouse wheel bound to
 * zooming.
 */
using OxyPlot;
using OxyPlot.Xamarin.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MetricChartPage : UserControl.BaseContentPage
    {
        private PlotController plotController;

        public MetricChartPage()
        {
            InitializeComponent();

            // Setup mouse wheel to zoom
            this.plotController = new PlotController();
            this.plotController.BindMouseWheel(PlotCommands.ZoomWheel);
            // plotView is created by InitializeComponent, so the controller can only be attached
            // after that call.
            this.plotView.Controller = this.plotController;
        }
    }
}
