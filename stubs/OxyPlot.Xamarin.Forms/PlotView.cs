// Stand-in for OxyPlot.Xamarin.Forms (not served here): a view holding a real OxyPlot.Core model, and the colour bridge.
using OxyPlot;

namespace OxyPlot.Xamarin.Forms
{
    /// <summary>
    /// This only holds the model and controller; nothing renders it here, while OxyPlot's Android
    /// renderer draws the model.
    /// </summary>
    public class PlotView : global::Xamarin.Forms.View
    {
        public static readonly global::Xamarin.Forms.BindableProperty ModelProperty =
            global::Xamarin.Forms.BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView), null);

        public static readonly global::Xamarin.Forms.BindableProperty ControllerProperty =
            global::Xamarin.Forms.BindableProperty.Create(nameof(Controller), typeof(IPlotController), typeof(PlotView), null);

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public IPlotController Controller
        {
            get { return (IPlotController)GetValue(ControllerProperty); }
            set { SetValue(ControllerProperty, value); }
        }
    }

    public static class ExtensionMethods
    {
        public static OxyColor ToOxyColor(this global::Xamarin.Forms.Color color)
        {
            return OxyColor.FromArgb(ToByte(color.A), ToByte(color.R), ToByte(color.G), ToByte(color.B));
        }

        private static byte ToByte(double component)
        {
            return (byte)System.Math.Round(System.Math.Max(0, System.Math.Min(1, component)) * 255);
        }
    }
}

namespace OxyPlot.Xamarin.Forms.Platform.Android
{
    public static class PlotViewRenderer
    {
        public static void Init()
        {
        }
    }
}
