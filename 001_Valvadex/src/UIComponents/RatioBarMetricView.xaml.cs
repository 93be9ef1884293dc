/*
 * A Xamarin.Forms view that draws a ratio bar and carries five bindable values: Ratio, ShowRatio,
 * Left, Right and Unit. Only Ratio has a change callback, and it sets the flex basis of LeftHandle
 * from the XAML so that the handle fills that fraction of its FlexLayout. The other four values
 * are only stored here, and nothing in this code reads them.
 */
using Valvadex.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatioBarMetricView : ContentView
    {
        #region Dependency Property

        /// <summary>
        /// Ratio is a fraction of the bar: 0.25 gives LeftHandle a relative basis of a quarter of
        /// the layout's main axis, and the rest is left to the other children.
        /// </summary>
        public static readonly BindableProperty RatioProperty =
            BindableProperty.Create(
                "Ratio",
                typeof(float),
                typeof(RatioBarMetricView),
                null,
                BindingMode.OneWay,
                propertyChanged: OnRatioChanged);

        public static readonly BindableProperty ShowRatioProperty =
            BindableProperty.Create(
                "ShowRatio",
                typeof(bool),
                typeof(RatioBarMetricView),
                false,
                BindingMode.OneWay);

        public static readonly BindableProperty LeftProperty = 
            BindableProperty.Create(
                "Left",
                typeof(double),
                typeof(RatioBarMetricView),
                null,
                BindingMode.OneWay);

        public static readonly BindableProperty RightProperty =
            BindableProperty.Create(
                "Right",
                typeof(double),
                typeof(RatioBarMetricView),
                null,
                BindingMode.OneWay);

        public static readonly BindableProperty UnitProperty =
            BindableProperty.Create(
                "Unit",
                typeof(string),
                typeof(RatioBarMetricView),
                null,
                BindingMode.OneWay);

        private static void OnRatioChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // A NaN ratio is ignored, so the handle keeps its last basis instead of receiving an
            // invalid relative size.
            if (bindable is RatioBarMetricView view)
                if (!float.IsNaN((float)newvalue))
                    FlexLayout.SetBasis(
                        view.LeftHandle,
                        new FlexBasis(
                                (float)newvalue,
                                isRelative: true)
                    );
        }
        #endregion
        #region Public Fields

        /// <summary>
        /// The setter goes through SetValue, so OnRatioChanged runs only when the stored value
        /// actually changes, and bound updates resize the handle the same way.
        /// </summary>
        public float Ratio {
            get => (float)GetValue(RatioProperty);
            set => SetValue(RatioProperty, value);
        }

        public bool ShowRatio {
            get => (bool)GetValue(ShowRatioProperty);
            set => SetValue(ShowRatioProperty, value);
        }

        public double Left {
            get => (double)GetValue(LeftProperty);
            set => SetValue(LeftProperty, value);
        }

        public double Right {
            get => (double)GetValue(RightProperty);
            set => SetValue(RightProperty, value);
        }

        public string Unit {
            get => (string)GetValue(UnitProperty);
            set => SetValue(UnitProperty, value);
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="RatioBarMetricView"/> class.
        /// </summary>
        public RatioBarMetricView()
        {
            // This builds the XAML tree, including LeftHandle, which OnRatioChanged dereferences.
            InitializeComponent();
        }
    }
}
