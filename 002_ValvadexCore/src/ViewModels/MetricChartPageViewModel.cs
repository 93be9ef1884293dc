/*
 * Builds the state of a chart page for one metric of a stored run: colours, texts, an OxyPlot line
 * of that metric against time with an optional optimal band, and two summary strings.
 * LoadDataAsync runs LoadChart on a background task. LoadChart takes its colours, labels, axes and
 * value converter from the MetricChartType value. It then reads the RunningRecord from Realm and
 * walks either the record's locations (pace, altitude) or its metrics (every other type). The
 * bounds gathered during that walk size both axes, and the same points yield the average, minimum
 * and maximum that a final per-type switch formats for display.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Prism.Commands;
using Prism.Navigation;

using Xamarin.Forms;

using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;

using Realms;

using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Support.Math;

namespace Valvadex.Core.ViewModels
{
    /// <summary>
    /// Every bindable property goes through SetProperty, so the view is notified of each value as
    /// LoadChart assigns it, even partway through a load.
    /// </summary>
    public class MetricChartPageViewModel : ViewModelBase<MetricChartNavigationParam>
    {
        #region Public Properties

        public Color PrimaryColor
        {
            get { return _primaryColor; }
            set { SetProperty(ref _primaryColor, value); }
        }

        public Color LightColor
        {
            get { return _lightColor; }
            set { SetProperty(ref _lightColor, value); }
        }

        /// <summary>
        /// Backing fields for the colour properties; LoadChart fills them from the chart type
        /// before it builds the plot, because the axis, line and band colours are read back from
        /// these properties.
        /// </summary>
        private Color _primaryColor, _lightColor, _axisColor, _axisLabelColor, _tipBackgroundColor;
        public Color AxisColor
        {
            get { return _axisColor; }
            set { SetProperty(ref _axisColor, value); }
        }

        public Color AxisLabelColor
        {
            get { return _axisLabelColor; }
            set { SetProperty(ref _axisLabelColor, value); }
        }

        public Color TipBackgroundColor
        {
            get { return _tipBackgroundColor; }
            set { SetProperty(ref _tipBackgroundColor, value); }
        }

        public string MetricName
        {
            get { return _metricName; }
            set { SetProperty(ref _metricName, value); }
        }

        public string Definition
        {
            get { return _definition; }
            set { SetProperty(ref _definition, value); }
        }

        public string Tip
        {
            get { return _tip; }
            set { SetProperty(ref _tip, value); }
        }

        public string Unit
        {
            get { return _unit; }
            set { SetProperty(ref _unit, value); }
        }

        public string UnitHeader
        {
            get { return _unitHeader; }
            set { SetProperty(ref _unitHeader, value); }
        }

        public string SignificantValue1
        {
            get { return _significantValue1; }
            set { SetProperty(ref _significantValue1, value); }
        }

        public string SignificantValue2
        {
            get { return _significantValue2; }
            set { SetProperty(ref _significantValue2, value); }
        }

        private string _definition;
        public PlotModel PlotModel
        {
            get { return _plotModel; }
            set { SetProperty(ref _plotModel, value); }
        }

        private PlotModel _plotModel;
        public bool HasOptimalRange
        {
            get { return _hasOptimalRange; }
            set { SetProperty(ref _hasOptimalRange, value); }
        }

        private string _metricName, _unit, _significantValue1, _significantValue2, _unitHeader, _tip;
        public string SignificantLabel1
        {
            get { return _significantLabel1; }
            set { SetProperty(ref _significantLabel1, value); }
        }

        public string SignificantLabel2
        {
            get { return _significantLabel2; }
            set { SetProperty(ref _significantLabel2, value); }
        }

        private bool _hasOptimalRange;
        #endregion

        #region Public Commands

        /// <summary>
        /// Bound to the page's back action; it only pops the navigation stack.
        /// </summary>
        public DelegateCommand NavigateToBackCommand { get; private set; }

        #endregion

        #region Private Fields

        private string _significantLabel1, _significantLabel2;
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults stand until LoadChart runs. The colours are transparent, the value strings show
        /// "-", and Tip is null, so a page shown before loading ends displays blanks rather than
        /// stale values.
        /// </summary>
        public MetricChartPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            PrimaryColor = Color.Transparent;
            LightColor = Color.Transparent;
            AxisColor = Color.Transparent;
            AxisLabelColor = Color.Transparent;
            TipBackgroundColor = Color.Transparent;
            Definition = "";
            MetricName = "";
            Unit = "";
            UnitHeader = "-";
            SignificantValue1 = "-";
            SignificantValue2 = "-";
            Tip = null;

            HasOptimalRange = false;
            SignificantLabel1 = "";
            SignificantLabel2 = "";
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// async void, because DelegateCommand needs a void action. Any exception from GoBackAsync
        /// is therefore not observed by the command.
        /// </summary>
        private async void NavigateToBack()
        {
            await GoBackAsync();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The chart is read from NavigationParam, not from the param argument. LoadChart runs
        /// inside Task.Run, so each Realm instance it opens is created and disposed on that same
        /// worker thread.
        /// </summary>
        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                LoadChart(NavigationParam.Type, NavigationParam.RunningRecordIndex);
            });
        }

        public override void Destroy()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills every display property for one chart type. runningRecordIndex may be null or point
        /// to no record; in both cases the series stays empty and the axes fall back to default
        /// ranges.
        /// </summary>
        private void LoadChart(MetricChartType type, long? runningRecordIndex)
        {
            PrimaryColor = type.GetPrimaryColor();
            LightColor = type.GetLightColor();
            AxisColor = type.GetAxisColor();
            AxisLabelColor = type.GetAxisLabelColor();
            TipBackgroundColor = type.GetTipBackgroundColor();

            MetricName = type.GetMetricName();
            Definition = type.GetDefinition();
            Tip = type.GetTip();

            Unit = type.GetUnitString();
            UnitHeader = type.GetUnitHeaderString();
            SignificantLabel1 = type.GetSignificantLabel1();
            SignificantLabel2 = type.GetSignificantLabel2();

            // The axes come from the chart type, and this method then overrides their line colour,
            // thickness and limits.
            Axis domainAxis = type.GetDomainAxis();
            Axis valueAxis = type.GetValueAxis();

            domainAxis.AxislineColor = AxisColor.ToOxyColor();
            valueAxis.AxislineColor = AxisColor.ToOxyColor();
            domainAxis.AxislineThickness = 1.0;
            valueAxis.AxislineThickness = 1.0;

            // The converter is applied to every raw y value before the bounds check, so the axis
            // ranges and summaries are in converted units.
            ValueConverter convert = type.GetValueConverter();

            // InterpolationAlgorithm is null, so consecutive points are joined with straight
            // segments and not smoothed.
            LineSeries line = new LineSeries
            {
                Background = OxyColors.Transparent,
                StrokeThickness = 3,
                InterpolationAlgorithm = null,
                Color = PrimaryColor.ToOxyColor()
            };

            // The area series draws the optimal band between Points (lower edge) and Points2
            // (upper edge). Its outline is transparent, so only the light fill shows.
            AreaSeries area = new AreaSeries
            {
                Background = OxyColors.Transparent,
                Fill = LightColor.ToOxyColor(),
                StrokeThickness = 0.5,
                Color = OxyColors.Transparent,
                Color2 = LightColor.ToOxyColor()
            };

            // minX starts at 0, so the domain axis always includes 0 whenever the times are
            // non-negative. The other three start at opposite extremes so that the first valid
            // point replaces them. A minY still equal to its start value later signals that no
            // valid point was seen.
            double minX = 0.0;
            double maxX = -9999999999.0;
            double minY = 9999999999.0;
            double maxY = -9999999999.0;

            // One bound is enough to show the band. A missing bound is later stretched to the edge
            // of the value axis.
            double? optimalLowerBound = type.GetOptimalLowerBound();
            double? optimalUpperBound = type.GetOptimalUpperBound();
            if (optimalLowerBound != null || optimalUpperBound != null)
                HasOptimalRange = true;

            // Each branch orders its points by TotalTime so the line is drawn left to right in
            // time order.
            using (Realm realm = Realm.GetInstance())
            {
                RunningRecord record = realm.Find<RunningRecord>(runningRecordIndex);
                // Pace and altitude come from location samples, and every other type comes from
                // metric samples.
                if (type == MetricChartType.Pace || type == MetricChartType.Altitude)
                {
                    var locations = record?.Locations
                        .OrderBy(location => location.TotalTime)
                        .ToList();

                    // A missing record leaves the list null through the null-conditional access.
                    // An empty list keeps the loop below harmless.
                    if (locations == null)
                        locations = new System.Collections.Generic.List<RunningLocation>();

                    foreach (RunningLocation location in locations)
                    {
                        // A null TotalTime plots at x = 0. The division by 1000 scales the stored
                        // time for the domain axis.
                        double x = (location.TotalTime ?? 0) / 1000.0f;
                        double y = double.NaN;
                        switch (type)
                        {
                            case MetricChartType.Pace:
                                y = location.Pace ?? double.NaN;
                                if (!double.IsNaN(y))
                                {
                                    // Pace values above 900 are turned into NaN, so they drop out
                                    // of the bounds and the summaries.
                                    if (y > 900)
                                        y = double.NaN;
                                }
                                break;
                            case MetricChartType.Altitude:
                                y = location.Altitude ?? double.NaN;
                                break;
                        }
                        // NaN goes into the converter as well. Only a value that is still NaN
                        // afterwards counts as missing.
                        y = convert(y);
                        // Only valid values widen the bounds. NaN points are still added to the
                        // series, which keeps its point count equal to the sample count.
                        if (!double.IsNaN(y))
                        {
                            minX = Math.Min(x, minX);
                            maxX = Math.Max(x, maxX);
                            minY = Math.Min(y, minY);
                            maxY = Math.Max(y, maxY);
                        }
                        line.Points.Add(new DataPoint(x, y));
                    }
                }
                else
                {
                    // Same flow as the location branch, but each case picks a different
                    // RunningMetric field. A type not listed here leaves y as NaN.
                    var metrics = record?.Metrics
                        .OrderBy(metric => metric.TotalTime)
                        .ToList();

                    if (metrics == null)
                        metrics = new System.Collections.Generic.List<RunningMetric>();

                    foreach (RunningMetric metric in metrics)
                    {
                        double x = (metric.TotalTime ?? 0) / 1000.0f;
                        double y = double.NaN;
                        switch (type)
                        {
                            case MetricChartType.Cadence:
                                y = metric.Cadence ?? double.NaN;
                                // A cadence of exactly 0 is treated as no reading, so it neither
                                // drags the minimum to zero nor lowers the average.
                                if (y == 0)
                                    y = double.NaN;
                                break;
                            case MetricChartType.HeadAngle:
                                y = metric.HeadAngle ?? double.NaN;
                                break;
                            case MetricChartType.StepWidth:
                                y = metric.StepWidth ?? double.NaN;
                                break;
                            case MetricChartType.StepLength:
                                y = metric.StepLength ?? double.NaN;
                                break;
                            case MetricChartType.VerticalOscillation:
                                y = metric.VerticalOscillation ?? double.NaN;
                                break;
                            case MetricChartType.FlightTime:
                                y = metric.FlightTime ?? double.NaN;
                                break;
                            case MetricChartType.StanceTime:
                                y = metric.ContactTime ?? double.NaN;
                                break;
                            case MetricChartType.Shock:
                                y = metric.Impact ?? double.NaN;
                                break;
                            case MetricChartType.MaxForce:
                                y = metric.MaxLoad ?? double.NaN;
                                break;
                            case MetricChartType.Symmetry:
                                y = metric.Balance ?? double.NaN;
                                break;
                            case MetricChartType.Consistency:
                                y = metric.Stability ?? double.NaN;
                                break;
                        }

                        y = convert(y);
                        if (!double.IsNaN(y))
                        {
                            minX = Math.Min(x, minX);
                            maxX = Math.Max(x, maxX);
                            minY = Math.Min(y, minY);
                            maxY = Math.Max(y, maxY);
                        }
                        line.Points.Add(new DataPoint(x, y));
                    }
                }
            }

            // This guards against a zero or inverted domain range. With no valid points maxX is
            // still its negative start value, so the axis becomes 0 to 10.
            if (minX >= maxX)
                maxX = minX + 10.0d;
            // With no valid points minY is still its start value, and the value range becomes 0 to
            // 30. With a single distinct value v, the range becomes v to v+10.
            if (minY >= maxY)
            {
                if (minY == 9999999999.0)
                {
                    minY = 0.0;
                    maxY = 30.0;
                }
                else
                {
                    maxY = minY + 10.0;
                }
            }
            
            // The data range is padded by 10% on each side. For example, minY 150 and maxY 200
            // give an offset of 5, so bottom is 145 and top is 205.
            double offsetY = (maxY - minY)*0.1;
            double left = minX;
            double right = maxX;
            double bottom = minY - offsetY;
            double top = maxY + offsetY;

            // The domain axis gets identical absolute and visible limits, which stops panning or
            // zooming past the data's time span.
            double absoluteMinimum = left;
            double absoluteMaximum = right;
            double minimum = left;
            double maximum = right;

            // The value axis is widened so the optimal band fits, plus 1 unit of margin.
            // Continuing the example with bounds 160 and 180: bottom is min(160, 145) - 1 = 144
            // and top is max(180, 205) + 1 = 206.
            double valueAxisBottom = Math.Min(optimalLowerBound ?? bottom, bottom) - 1.0;
            double valueAxisTop = Math.Max(optimalUpperBound ?? top, top) + 1.0;
            domainAxis.AbsoluteMinimum = absoluteMinimum;
            domainAxis.AbsoluteMaximum = absoluteMaximum;
            domainAxis.Minimum = minimum;
            domainAxis.Maximum = maximum;
            valueAxis.AbsoluteMinimum = valueAxisBottom;
            valueAxis.AbsoluteMaximum = valueAxisTop;
            valueAxis.Minimum = valueAxisBottom;
            valueAxis.Maximum = valueAxisTop;
            
            // Start and end positions are swapped only for pace, which flips the value axis so
            // smaller values are drawn higher.
            if (type == MetricChartType.Pace)
            {
                valueAxis.StartPosition = 1.0;
                valueAxis.EndPosition = 0.0;
            }

            // Four points give one horizontal band spanning the whole domain. A null bound takes
            // the matching value-axis edge, so the band stays open on that side.
            if (optimalLowerBound != null || optimalUpperBound != null)
            {
                area.Points.Add(new DataPoint(absoluteMinimum, optimalLowerBound ?? valueAxisBottom));
                area.Points2.Add(new DataPoint(absoluteMinimum, optimalUpperBound ?? valueAxisTop));
                area.Points.Add(new DataPoint(absoluteMaximum, optimalLowerBound ?? valueAxisBottom));
                area.Points2.Add(new DataPoint(absoluteMaximum, optimalUpperBound ?? valueAxisTop));
            }

            // A new PlotModel is assigned instead of mutating the current one, so the bound view
            // receives a single change notification for the finished chart.
            PlotModel = new PlotModel
            {
                PlotAreaBorderColor = OxyColors.Transparent,
                Padding = new OxyThickness(7, 8, 16, 0)
            };
            // The line is added before the area, so the band is rendered after the line.
            PlotModel.Axes.Add(domainAxis);
            PlotModel.Axes.Add(valueAxis);
            PlotModel.Series.Add(line);
            PlotModel.Series.Add(area);
            PlotModel.TextColor = AxisLabelColor.ToOxyColor();

            // DefaultIfEmpty(NaN) makes Average, Max and Min return NaN instead of throwing when
            // every point is NaN or the series is empty. That NaN later becomes "-" in the
            // display.
            double average = line.Points
                .Where(point => !double.IsNaN(point.Y))
                .Select(point => point.Y)
                .DefaultIfEmpty(double.NaN)
                .Average();

            double maximumValue = line.Points
                .Where(point => !double.IsNaN(point.Y))
                .Select(point => point.Y)
                .DefaultIfEmpty(double.NaN)
                .Max();

            double minimumValue = line.Points
                .Where(point => !double.IsNaN(point.Y))
                .Select(point => point.Y)
                .DefaultIfEmpty(double.NaN)
                .Min();

            // For pace, the shown average is taken from the record's own Pace field, not the mean
            // of plotted points. A null field gives NaN, and if the record is missing the mean is
            // kept.
            if (type == MetricChartType.Pace)
            {
                using (Realm realm = Realm.GetInstance())
                {
                    RunningRecord record = realm.Find<RunningRecord>(NavigationParam.RunningRecordIndex);
                    if (record != null)
                    {
                        average = record.Pace ?? double.NaN;
                    }
                }
            }

            // Altitude ignores the plotted statistics. All three are reset to NaN and stay NaN
            // unless the record has at least three usable altitude samples.
            if (type == MetricChartType.Altitude)
            {
                using (Realm realm = Realm.GetInstance())
                {
                    average = double.NaN;
                    minimumValue = double.NaN;
                    maximumValue = double.NaN;
                    RunningRecord record = realm.Find<RunningRecord>(NavigationParam.RunningRecordIndex);
                    if (record != null)
                    {
                        // Only locations whose Type is 0 and whose altitude is present and finite
                        // are used, in time order. The ToList call loads them from Realm before
                        // the LINQ filters run in memory.
                        var values = record.Locations
                            .ToList()
                            .Where(location => location.Type == 0)
                            .Where(location => location.Altitude != null)
                            .Where(location => !double.IsNaN(location.Altitude.Value))
                            .Where(location => !double.IsInfinity(location.Altitude.Value))
                            .OrderBy(location => location.TotalTime)
                            .Select(location => location.Altitude ?? 0)
                            .ToList();

                        double ascent = double.NaN;
                        double descent = double.NaN;
                        // With fewer than three values, ascent and descent stay NaN, which later
                        // shows as "-".
                        if (values.Count >= 3)
                        {
                            var smooth = new System.Collections.Generic.List<double>();
                            // A three-sample moving average smooths the altitude series. Values
                            // are added to smooth only once the window reports it is filled, so
                            // the first samples contribute no output of their own.
                            var moving = new MovingAverage(3);
                            for (int i = 0; i < values.Count; i++)
                            {
                                moving.Push(values[i]);
                                if (moving.IsFilled)
                                    smooth.Add(moving.Average());
                            }

                            // The ascent and descent totals are stored in average and
                            // maximumValue. The Altitude case then shows them as the first and
                            // second values.
                            PeakDetection.PeakDetectElevation(smooth, 3, out ascent, out descent);
                            average = ascent;
                            maximumValue = descent;
                        }
                    }
                }
            }

            // Each type gets its own rounding format. Most types show the average and the maximum;
            // pace shows the minimum instead.
            switch (type)
            {
                case MetricChartType.Pace:
                    // For pace, NaN statistics are replaced by 0 here, so the "-'--'" text below
                    // is not reached and a missing pace shows as 0'00''.
                    average = double.IsNaN(average) ? 0 : average;
                    minimumValue = double.IsNaN(minimumValue) ? 0 : minimumValue;
                    maximumValue = double.IsNaN(maximumValue) ? 0 : maximumValue;
                    // Seconds are formatted as minutes, a quote, then two-digit seconds and a
                    // double quote. For example, 330 becomes 5'30''.
                    SignificantValue1 = double.IsNaN(average) ? "-'--'" : TimeSpan.FromSeconds(average).ToString(@"m\'ss\'\'");
                    SignificantValue2 = double.IsNaN(minimumValue) ? "-'--'" : TimeSpan.FromSeconds(minimumValue).ToString(@"m\'ss\'\'");
                    break;
                case MetricChartType.Cadence:
                    // The "###0" format rounds to a whole number and still prints a 0 for values
                    // below one.
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0");
                    break;
                case MetricChartType.Altitude:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0.0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0.0");
                    break;
                case MetricChartType.HeadAngle:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0");
                    break;
                case MetricChartType.StepWidth:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0");
                    break;
                case MetricChartType.StepLength:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0.00");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0.00");
                    break;
                case MetricChartType.VerticalOscillation:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("F1");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("F1");
                    break;
                case MetricChartType.FlightTime:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0");
                    break;
                case MetricChartType.StanceTime:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0");
                    break;
                case MetricChartType.Shock:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0");
                    break;
                case MetricChartType.MaxForce:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0.00");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0.00");
                    break;
                case MetricChartType.Symmetry:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0.0");
                    // Symmetry shows the larger deviation in either direction. For example, max
                    // 3.2 and min -5.1 give 5.1, because -min is greater than max.
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : (maximumValue > -minimumValue ? maximumValue.ToString("###0.0") : (-minimumValue).ToString("###0.0"));
                    break;
                case MetricChartType.Consistency:
                    SignificantValue1 = double.IsNaN(average) ? "-" : average.ToString("###0.0");
                    SignificantValue2 = double.IsNaN(maximumValue) ? "-" : maximumValue.ToString("###0.0");
                    break;
            }
        }
        #endregion
    }
}
