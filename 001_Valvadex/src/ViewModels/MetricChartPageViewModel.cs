/*
 * Builds an OxyPlot chart and two summary strings for one metric of a stored running record.
 * OnNavigatedTo reads the metric type and the record index from the navigation parameters. It also
 * sets the ratio-bar flags and values for max force and symmetry, then runs LoadChart through
 * MainThread. LoadChart takes labels, units, axis settings and bounds from extension methods on
 * MetricChartTypeEnum and reads the record from Realm. It plots pace and altitude from the
 * record's locations and every other metric from its metric samples. It then sizes both axes from
 * the plotted range and fills SignificantValue1 and SignificantValue2 from the series points or
 * from the record. CloseCommand pops the modal page behind a loading overlay.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Essentials;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using OxyPlot.Xamarin.Forms;
using Plugin.Multilingual;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Valvadex.Support.Math;
using Valvadex.TextResources;
using Realms;
using ChartTypeEnum = Valvadex.ViewModels.ChartTypeEnum;

namespace Valvadex.ViewModels
{
    public class MetricChartPageViewModel : BindableBase, INavigatedAware
    {
        /// <summary>
        /// Smallest span, in seconds, of the time axis. It is used as the axis MinimumRange and as
        /// the floor of its absolute maximum, so a 5 second run still gets a 0 to 20 second axis.
        /// </summary>
        const int MinimumXRange = 20;
        const double MinimumMajorRange = 1.0;

        readonly INavigationService _navigationService;
        readonly IUserDialogs _userDialog;


        int _xAxisMin = 0;
        int _xAxisMax = 40;
        int _yAxisMin = 0;
        int _yAxisMax = 200;

        /// <summary>
        /// The chosen metric. It is set from the "UnitType" navigation parameter before LoadChart
        /// is invoked, and LoadChart reads it for labels, data selection, bounds and formatting.
        /// </summary>
        MetricChartTypeEnum _metricChartType;
        /// <summary>
        /// Series shape for the metric, taken from GetChartType in LoadChart. It decides whether
        /// the line series or the scatter series is created, filled, added to the plot and used for
        /// statistics.
        /// </summary>
        ChartTypeEnum _chartType;

        string _metricTitle;
        string _dateTimeString;
        string _significantValue1;
        string _significantValue2;

        string _averageUnit;
        string _maxUnit;
        string _definition;
        string _tip;

        string _significantValue1Label;
        string _significantValue2Label;

        /// <summary>
        /// Start of the run in local time, its length, and start plus length. They are filled from
        /// the Realm record in LoadChart and used to build DateTimeString.
        /// </summary>
        DateTime _registeredTime;
        TimeSpan _totalTime;
        DateTime _endTime;


        bool _hasOptimalRange;
        bool _isMaxForceRatioBarvisible;
        bool _isSymmetryRatioBarvisible;
        bool _isRatiobarVisible;

        string _unitHeader;
        double _yAxisTickStepValue;
        /// <summary>
        /// Ratio-bar values read from the navigation parameters. They are only set for MaxForce
        /// (left, right, ratio) and Symmetry (ratio).
        /// </summary>
        double _maxLoadLeft, _maxLoadRight, _maxLoadRatio, _symmetryRatio;
        /// <summary>
        /// A new model is assigned on each LoadChart call, and the series are added to it after the
        /// assignment.
        /// </summary>
        PlotModel _metricChartPlotModel;



        public PlotModel MetricChartPlotModel
        {
            get => _metricChartPlotModel;
            set => SetProperty(ref _metricChartPlotModel, value);
        }


        public MetricChartTypeEnum MetricChartType
        {
            get => _metricChartType;
            set => SetProperty(ref _metricChartType, value);
        }

        public string MetricTitle
        {
            get => _metricTitle;
            set => SetProperty(ref _metricTitle, value);
        }
        public ChartTypeEnum ChartType
        {
            get => _chartType;
            set => SetProperty(ref _chartType, value);
        }

        public string DateTimeString
        {
            get => _dateTimeString;
            set => SetProperty(ref _dateTimeString, value);
        }

        public DateTime RegisteredTime
        {
            get => _registeredTime;
            set => SetProperty(ref _registeredTime, value);
        }

        public DateTime EndTime
        {
            get => _endTime;
            set => SetProperty(ref _endTime, value);
        }


        public TimeSpan TotalTime
        {
            get => _totalTime;
            set => SetProperty(ref _totalTime, value);
        }

        public string SignificantValue1
        {
            get => _significantValue1;
            set => SetProperty(ref _significantValue1, value);
        }

        public string SignificantValue2
        {
            get => _significantValue2;
            set => SetProperty(ref _significantValue2, value);
        }


        /// <summary>
        /// Set to true when the metric has either optimal bound. LoadChart never sets it back to
        /// false.
        /// </summary>
        public bool HasOptimalRange
        {
            get => _hasOptimalRange;
            set => SetProperty(ref _hasOptimalRange, value);
        }
        public string UnitHeader
        {
            get => _unitHeader;
            set => SetProperty(ref _unitHeader, value);
        }

        public double YAxisTickStepValue
        {
            get => _yAxisTickStepValue;
            set => SetProperty(ref _yAxisTickStepValue, value);
        }

        public string AverageUnit
        {
            get => _averageUnit;
            set => SetProperty(ref _averageUnit, value);
        }

        public string MaxUnit
        {
            get => _maxUnit;
            set => SetProperty(ref _maxUnit, value);
        }

        public string Definition
        {
            get => _definition;
            set => SetProperty(ref _definition, value);
        }

        public string Tip
        {
            get => _tip;
            set => SetProperty(ref _tip, value);
        }

        public double MaxLoadLeft
        {
            get => _maxLoadLeft;
            set => SetProperty(ref _maxLoadLeft, value);
        }

        public double MaxLoadRight
        {
            get => _maxLoadRight;
            set => SetProperty(ref _maxLoadRight, value);
        }

        public double MaxLoadRatio
        {
            get => _maxLoadRatio;
            set => SetProperty(ref _maxLoadRatio, value);
        }

        public double SymmetryRatio
        {
            get => _symmetryRatio;
            set => SetProperty(ref _symmetryRatio, value);
        }



        /// <summary>
        /// Visibility flags for the ratio bars. OnNavigatedTo clears all three and then turns on
        /// only the ones that match MaxForce or Symmetry.
        /// </summary>
        public bool IsMaxForceRatioVisible
        {
            get => _isMaxForceRatioBarvisible;
            set => SetProperty(ref _isMaxForceRatioBarvisible, value);
        }

        public bool IsSymmetryRatioVisible
        {
            get => _isSymmetryRatioBarvisible;
            set => SetProperty(ref _isSymmetryRatioBarvisible, value);
        }


        public bool IsRatiobarVisible
        {
            get => _isRatiobarVisible;
            set => SetProperty(ref _isRatiobarVisible, value);
        }

        public string SignificantValue1Label
        {
            get => _significantValue1Label;
            set => SetProperty(ref _significantValue1Label, value);
        }

        public string SignificantValue2Label
        {
            get => _significantValue2Label;
            set => SetProperty(ref _significantValue2Label, value);
        }

        /// <summary>
        /// Bound to the page's close action and created in the constructor, so it exists before the
        /// view binds to it.
        /// </summary>
        public DelegateCommand CloseCommand { get; private set; }

        public MetricChartPageViewModel(INavigationService navigationService,
                                        IUserDialogs userDialogs)
        {
            _navigationService = navigationService;
            _userDialog = userDialogs;
            CloseCommand = new DelegateCommand(Close);
        }


        /// <summary>
        /// Builds the whole chart for the record whose Realm primary key is runningRecordIndex. The
        /// steps run in a fixed order: text from the metric type, creation of the series, reading
        /// the data while tracking ranges, sizing the axes, the optional-range band, assembling the
        /// plot, and finally the summary values. The summary values read the points already added
        /// to the series, so they must come last.
        /// </summary>
        void LoadChart(long runningRecordIndex)
        {
            // Title, definition, tip and value labels all come from extension methods on the
            // metric type, so adding a metric means extending those methods too.
            MetricTitle = MetricChartType.GetMetricName();
            // Provisional text built from the current clock. It is overwritten once the record's
            // own start and end times are read below.
            DateTimeString = $"{DateTime.Now.ToString("MMMM dd, yyyy")} ({DateTime.Now.ToShortTimeString()}-{DateTime.UtcNow.ToShortTimeString()})";
            Definition = MetricChartType.GetDefinition();
            Tip = MetricChartType.GetTips();

            SignificantValue1Label = MetricChartType.GetSignificantValue1Label();
            SignificantValue2Label = MetricChartType.GetSignificantValue2Label();

            if (MetricChartType.GetOptimalLowerBound() != null || MetricChartType.GetOptimalUpperBound() != null)
            {
                HasOptimalRange = true;
            }
            // ChartType must be set here, before the switch below, because that switch creates
            // only the series matching it.
            ChartType = MetricChartType.GetChartType();
            UnitHeader = MetricChartType.GetUnitHeader();

            // Average and maximum share one unit string taken from the metric type.
            MaxUnit = AverageUnit = MetricChartType.GetUnit();

            // Colors are looked up by key in the application resource dictionary. The casts need
            // each key to hold a Xamarin.Forms Color.
            var dataColor = (Color)Prism.PrismApplicationBase.Current.Resources["Color.Graph.Data1"];
            var rangeColor = (Color)Prism.PrismApplicationBase.Current.Resources["Color.Graph.Range"];
            var fadedColor = (Color)Prism.PrismApplicationBase.Current.Resources["Color.Faded"];
            var textColor = (Color)Prism.PrismApplicationBase.Current.Resources["Color.Text.Alternative"];

            // Only the series that matches ChartType is created, and the other stays null. Later
            // switches on ChartType choose which one to fill and read.
            LineSeries metricLineSeries = null;
            ScatterSeries metricScatterSeries = null;

            switch (ChartType)
            {
                case ChartTypeEnum.Scatter:
                    metricScatterSeries = new ScatterSeries
                    {
                        MarkerType = MarkerType.Circle,
                        MarkerFill = dataColor.ToOxyColor(),
                        MarkerSize = 2.0
                    };
                    break;
                case ChartTypeEnum.Line:
                    metricLineSeries = new LineSeries
                    {
                        Background = OxyColors.Transparent,
                        LineJoin = LineJoin.Round,
                        BrokenLineColor = dataColor.ToOxyColor(),
                        StrokeThickness = 3,
                        Color = dataColor.ToOxyColor(),
                    };
                    break;
                default:
                    break;
            }

            // Band for the optimal range. Its outlines are transparent so only the fill shows, and
            // it gets points only when the metric has an optimal bound.
            var rangeSeries = new AreaSeries
            {
                Background = OxyColors.Transparent,
                Fill = rangeColor.ToOxyColor(),
                Color = OxyColors.Transparent,
                Color2 = OxyColors.Transparent,
            };

            // Converter from the metric type. It is applied to each stored value before plotting,
            // so the axis range and the statistics are in converted units.
            var yValueConverter = MetricChartType.GetValueConverter();
            var showMaxTimeInHour = false;

            // The Y axis object comes from the metric type and is only restyled here. Its limits
            // and step are set after the data has been read.
            var metricYAxis = MetricChartType.GetYAxis();
            metricYAxis.TextColor = textColor.ToOxyColor();
            metricYAxis.MajorGridlineColor = fadedColor.ToOxyColor();

            // Range trackers for valid points. xMin starts at 0, so the lower time never rises
            // above 0. The sentinels for xMax, yMin and yMax are replaced by the first valid
            // point. If no point is valid they stay crossed (yMin greater than yMax), which the
            // axis code detects.
            var xMin = 0.0;
            var xMax = -9999999999.0;

            var yMin = 9999999999.0;
            var yMax = -9999999999.0;

            // A Realm instance is opened for the read and disposed at the end of the block, and
            // all series points are built inside it.
            using (var db = Realm.GetInstance())
            {
                var runningRecord = db.Find<RunningRecord>(runningRecordIndex);

                long? recordingTime = runningRecord.RecordingTime;
                // Dividing a long? by a float gives a float?, so a missing recording time becomes
                // 0. Example: 4,200,000 ms gives 4200 s, which is above 3600, so the time axis
                // switches from m:ss to h:mm:ss labels.
                float timeInSecond = (recordingTime / 1000.0f) ?? default;
                if (timeInSecond > 3600)
                    showMaxTimeInHour = true;

                // The record stores its start as POSIX milliseconds and its length in
                // milliseconds. A missing length counts as zero, which makes EndTime equal to
                // RegisteredTime.
                RegisteredTime = DateTimeExtension.FromPosixMill(runningRecord.RegisteredTime).ToLocalTime();
                TotalTime = TimeSpan.FromMilliseconds(runningRecord.TotalTime ?? 0);
                EndTime = RegisteredTime.Add(TotalTime);
                // HH gives 24-hour digits and tt adds the AM/PM designator. ToUpper makes the
                // designator upper case in cultures that write it in lower case.
                DateTimeString = $"{RegisteredTime.ToShortDateString()} ({RegisteredTime.ToString("HH:mmtt").ToUpper()}-{EndTime.ToString("HH:mmtt").ToUpper()})";


                // Pace and altitude are read from the record's locations, and all other metrics
                // from its metric samples.
                if (MetricChartType == MetricChartTypeEnum.Pace || MetricChartType == MetricChartTypeEnum.Altitude)
                {
                    // Only locations whose Type is below 2 are plotted, sorted by their TotalTime.
                    // If ?. yields null, an empty list is used so the loop simply adds nothing.
                    var locations = runningRecord?.Locations.Where(location => location.Type < 2).OrderBy(location => location.TotalTime).ToList();
                    if (locations == null)
                    {
                        locations = new System.Collections.Generic.List<RunningLocation>();
                    }

                    foreach (var location in locations)
                    {
                        long? locationRecordingTime = location.RecordingTime;
                        // The X position is the point's recording time in seconds, and a missing
                        // time puts the point at 0.
                        double locationRecordingTimeInSecond = (locationRecordingTime ?? 0) / 1000.0f;
                        var chartValue = double.NaN;

                        // A missing value becomes NaN. A pace above 900 is also turned into NaN,
                        // which keeps it out of the axis range and the statistics.
                        switch (MetricChartType)
                        {
                            case MetricChartTypeEnum.Pace:
                                chartValue = location.Pace ?? (double)Double.NaN;
                                if (!Double.IsNaN(location.Pace ?? (float)Double.NaN) && (location.Pace > 900))
                                {
                                    chartValue = Double.NaN;
                                }
                                break;
                            case MetricChartTypeEnum.Altitude:
                                chartValue = location.Altitude ?? (double)Double.NaN;
                                break;
                            default:
                                break;
                        }

                        // Values are converted before the NaN test, so only converted values that
                        // are not NaN widen the ranges.
                        chartValue = yValueConverter(chartValue);
                        if (!double.IsNaN(chartValue))
                        {
                            xMin = Math.Min(locationRecordingTimeInSecond, xMin);
                            xMax = Math.Max(locationRecordingTimeInSecond, xMax);
                            yMin = Math.Min(chartValue, yMin);
                            yMax = Math.Max(chartValue, yMax);
                        }

                        // The point is added even when its value is NaN. OxyPlot treats such a
                        // point as invalid and does not draw it, which leaves a gap in a line
                        // series.
                        switch (ChartType)
                        {
                            case ChartTypeEnum.Line:
                                metricLineSeries.Points.Add(new DataPoint(locationRecordingTimeInSecond, chartValue));
                                break;
                            case ChartTypeEnum.Scatter:
                                metricScatterSeries.Points.Add(new ScatterPoint(locationRecordingTimeInSecond, chartValue));
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Metric samples whose State is below 3 are used, sorted by TotalTime. As with
                    // locations, a null result becomes an empty list.
                    var metrics = runningRecord?.Metrics.Where(metric => metric.State < 3).OrderBy(metric => metric.TotalTime).ToList();

                    if (metrics == null)
                    {
                        metrics = new System.Collections.Generic.List<RunningMetric>();
                    }

                    foreach (var metric in metrics)
                    {
                        long? metricRecordingTime = metric.RecordingTime;
                        double metricRecordingTimeInSecond = (metricRecordingTime ?? 0) / 1000.0f;
                        var chartValue = double.NaN;

                        // Each case picks one nullable field of the sample. A null field becomes
                        // NaN, so the sample keeps its time slot but adds no value.
                        switch (MetricChartType)
                        {
                            case MetricChartTypeEnum.Cadence:
                                chartValue = metric.Cadence ?? (double)Double.NaN;
                                // A cadence within 0.00001 of zero is treated as missing, so zero
                                // samples neither stretch the axis nor lower the average.
                                if (Math.Abs(chartValue) < 0.00001)
                                {
                                    chartValue = Double.NaN;
                                }
                                break;
                            case MetricChartTypeEnum.HeadAngle:
                                chartValue = metric.HeadAngle ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.StepWidth:
                                chartValue = metric.StepWidth ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.StepLength:
                                chartValue = metric.StepLength ?? Double.NaN;
                                break;
                            case MetricChartTypeEnum.VerticalOscillation:
                                chartValue = metric.VerticalOscillation ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.FlightTime:
                                chartValue = metric.FlightTime ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.StanceTime:
                                chartValue = metric.ContactTime ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.Shock:
                                chartValue = metric.Impact ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.MaxForce:
                                chartValue = metric.MaxLoad ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.Symmetry:
                                chartValue = metric.Balance ?? (double)Double.NaN;
                                break;
                            case MetricChartTypeEnum.Consistency:
                                chartValue = metric.Stability ?? (float)Double.NaN;
                                break;
                            default:
                                break;
                        }

                        chartValue = yValueConverter(chartValue);

                        // Same range tracking as for locations. Samples whose converted value is
                        // NaN do not move any of the four trackers.
                        if (!Double.IsNaN(chartValue))
                        {
                            xMin = Math.Min(metricRecordingTimeInSecond, xMin);
                            xMax = Math.Max(metricRecordingTimeInSecond, xMax);

                            yMin = Math.Min(chartValue, yMin);
                            yMax = Math.Max(chartValue, yMax);
                        }

                        switch (ChartType)
                        {
                            case ChartTypeEnum.Line:
                                metricLineSeries.Points.Add(new DataPoint(metricRecordingTimeInSecond, chartValue));
                                break;
                            case ChartTypeEnum.Scatter:
                                metricScatterSeries.Points.Add(new ScatterPoint(metricRecordingTimeInSecond, chartValue));
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // TimeSpanAxis reads values as seconds. The label format follows showMaxTimeInHour,
            // and MinimumRange keeps zooming from going below MinimumXRange seconds.
            var timeAxis = new TimeSpanAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Bottom,
                MinimumMajorStep = 1,
                AxislineStyle = LineStyle.Solid,
                AxislineColor = fadedColor.ToOxyColor(),
                TextColor = textColor.ToOxyColor(),
                MinorTicklineColor = OxyColors.Transparent,
                TicklineColor = OxyColors.Transparent,
                MinimumRange = MinimumXRange,
                MinimumPadding = 1.0,
                TitleColor = textColor.ToOxyColor(),
                StringFormat = showMaxTimeInHour ? "h:mm:ss" : "m:ss",

            };

            // Guards against having no valid time, or only time 0. In that case xMax is still the
            // sentinel or equals xMin, so the axis gets a 10 second span, and the MinimumXRange
            // floor below then widens it to 20.
            if (xMin >= xMax)
            {
                xMax = xMin + 10;
            }

            double displayYMin = 0;
            double displayYMax = 0;

            // With no valid values, or with all values equal, yMin is at least yMax, and the
            // metric's default bounds are used unchanged.
            if (yMin >= yMax)
            {
                displayYMin = MetricChartType.GetDefaultLowerBound();
                displayYMax = MetricChartType.GetDefaultUpperBound();
            }
            else
            {
                // Both margins are 10% of yMax, not of the span. Example: yMin 150 and yMax 180
                // give a margin of 18, so the range becomes 132 to 198. That range is then widened
                // to include the default bounds.
                var plusBoundry = yMax * 0.1;
                var minusBoundry = yMax * 0.1;
                var tempYMin = yMin - minusBoundry;
                var tempYMax = yMax + plusBoundry;
                displayYMin = Math.Min(MetricChartType.GetDefaultLowerBound(), tempYMin);
                displayYMax = Math.Max(MetricChartType.GetDefaultUpperBound(), tempYMax);

                // Altitude ignores the default bounds and pads by 10% of the span instead.
                // Example: 100 to 150 gives a margin of 5, so the range becomes 95 to 155.
                if (MetricChartType == MetricChartTypeEnum.Altitude)
                {
                    var appliedBoundry = (yMax - yMin) * 0.1;
                    displayYMin = yMin - appliedBoundry;
                    displayYMax = yMax + appliedBoundry;
                }
                else
                {
                    // Other metrics are then clipped to the metric's outer limits, so an outlier
                    // cannot stretch the axis past GetMaximumLowerBound or GetMaximumUpperBound.
                    displayYMin = Math.Max(MetricChartType.GetMaximumLowerBound(), displayYMin);
                    displayYMax = Math.Min(MetricChartType.GetMaximumUpperBound(), displayYMax);
                }
            }

            // The time axis starts at 0 rather than at xMin. Its end is the later of the last
            // valid time and MinimumXRange, and Maximum equals AbsoluteMaximum, so the whole run
            // is shown at first.
            var axisRealMinX = 0;
            var axisRealMaxX = xMax;


            var axisAbsMinX = axisRealMinX;
            var axisAbsMaxX = Math.Max(axisRealMaxX, MinimumXRange);

            timeAxis.AbsoluteMinimum = axisAbsMinX;
            timeAxis.AbsoluteMaximum = axisAbsMaxX;
            timeAxis.Minimum = axisRealMinX;
            timeAxis.Maximum = axisAbsMaxX;

            // Y uses the display range for both the visible and the absolute limits, so panning or
            // zooming cannot move past it.
            metricYAxis.AbsoluteMinimum = displayYMin;
            metricYAxis.AbsoluteMaximum = displayYMax;
            metricYAxis.Minimum = displayYMin;
            metricYAxis.Maximum = displayYMax;
            metricYAxis.MajorStep = MetricChartType.GetMajorStep();

            // StartPosition 1 and EndPosition 0 reverse the pace axis, so smaller pace values are
            // drawn at the top.
            if (MetricChartType == MetricChartTypeEnum.Pace)
            {
                metricYAxis.StartPosition = 1;
                metricYAxis.EndPosition = 0;
            }

            // The band spans the whole time axis. A missing bound falls back to the matching
            // display edge, so a metric with only a lower bound is shaded from that bound up to
            // the top.
            if (MetricChartType.GetOptimalLowerBound() != null || MetricChartType.GetOptimalUpperBound() != null)
            {
                rangeSeries.Points.Add(new DataPoint(axisAbsMinX, MetricChartType.GetOptimalLowerBound() ?? displayYMin));
                rangeSeries.Points2.Add(new DataPoint(axisAbsMinX, MetricChartType.GetOptimalUpperBound() ?? displayYMax));
                rangeSeries.Points.Add(new DataPoint(axisAbsMaxX, MetricChartType.GetOptimalLowerBound() ?? displayYMin));
                rangeSeries.Points2.Add(new DataPoint(axisAbsMaxX, MetricChartType.GetOptimalUpperBound() ?? displayYMax));
            }

            // Both axes are added before the model is published through the bound property.
            var plotModel = new OxyPlot.PlotModel
            {
                PlotAreaBorderColor = OxyColors.Transparent,
                Padding = new OxyThickness(16, 10, 16, 0),
            };
            plotModel.Axes.Add(timeAxis);
            plotModel.Axes.Add(metricYAxis);
            plotModel.TextColor = textColor.ToOxyColor();
            MetricChartPlotModel = plotModel;

            // The range band is added before the data series, so the data is drawn over the
            // shading.
            switch (ChartType)
            {
                case ChartTypeEnum.Scatter:
                    MetricChartPlotModel.Series.Add(rangeSeries);
                    MetricChartPlotModel.Series.Add(metricScatterSeries);
                    break;
                case ChartTypeEnum.Line:
                    MetricChartPlotModel.Series.Add(rangeSeries);
                    MetricChartPlotModel.Series.Add(metricLineSeries);
                    break;
                default:
                    break;
            }


            // Statistics are taken from the points already in the series, so they are in converted
            // units and cover only values that passed the NaN filters. DefaultIfEmpty(NaN) makes
            // Average, Max and Min return NaN for an empty series instead of throwing, and NaN is
            // later shown as a dash.
            double average;
            double maxValue;
            double minValue;

            switch (ChartType)
            {
                case ChartTypeEnum.Line:
                    average = metricLineSeries.Points
                                              .Where(point => !double.IsNaN(point.Y))
                                              .Select(point => point.Y)
                                              .DefaultIfEmpty(double.NaN)
                                              .Average();

                    maxValue = metricLineSeries.Points
                                               .Where(point => !double.IsNaN(point.Y))
                                               .Select(point => point.Y)
                                               .DefaultIfEmpty(double.NaN)
                                               .Max();

                    minValue = metricLineSeries.Points
                                               .Where(point => !double.IsNaN(point.Y))
                                               .Select(point => point.Y)
                                               .DefaultIfEmpty(double.NaN)
                                               .Min();
                    break;
                case ChartTypeEnum.Scatter:
                    average = metricScatterSeries.Points
                                                 .Where(point => !double.IsNaN(point.Y))
                                                 .Select(point => point.Y)
                                                 .DefaultIfEmpty(double.NaN)
                                                 .Average();

                    maxValue = metricScatterSeries.Points
                                                  .Where(point => !double.IsNaN(point.Y))
                                                  .Select(point => point.Y)
                                                  .DefaultIfEmpty(double.NaN)
                                                  .Max();

                    minValue = metricScatterSeries.Points
                                               .Where(point => !double.IsNaN(point.Y))
                                               .Select(point => point.Y)
                                               .DefaultIfEmpty(double.NaN)
                                               .Min();
                    break;
                default:
                    average = metricLineSeries.Points
                                              .Where(point => !double.IsNaN(point.Y))
                                              .Select(point => point.Y)
                                              .DefaultIfEmpty(double.NaN)
                                              .Average();

                    maxValue = metricLineSeries.Points
                                               .Where(point => !double.IsNaN(point.Y))
                                               .Select(point => point.Y)
                                               .DefaultIfEmpty(double.NaN)
                                               .Max();

                    minValue = metricLineSeries.Points
                                               .Where(point => !double.IsNaN(point.Y))
                                               .Select(point => point.Y)
                                               .DefaultIfEmpty(double.NaN)
                                               .Min();
                    break;
            }

            // For pace, the average shown is the record's own Pace, read through a fresh Realm
            // instance, not the mean of the plotted points. It is still unconverted here and is
            // converted when it is formatted below.
            if (MetricChartType == MetricChartTypeEnum.Pace)
            {
                using (var db2 = Realm.GetInstance())
                {

                    var runningRecord2 = db2.Find<RunningRecord>(runningRecordIndex);
                    if (runningRecord2 != null)
                    {
                        average = runningRecord2.Pace ?? double.NaN;
                    }
                }
            }

            // Altitude replaces all three values. Only locations with Type 0 and a finite altitude
            // are used, sorted by TotalTime. They are smoothed with a three-value moving average,
            // and PeakDetection.PeakDetectElevation is run on the smoothed list with 3.0. Its
            // converted topElevation output goes into average, its converted bottomElevation
            // output goes into maxValue, and minValue stays NaN.
            if (MetricChartType == MetricChartTypeEnum.Altitude)
            {
                using (var db2 = Realm.GetInstance())
                {
                    average = double.NaN;
                    minValue = double.NaN;
                    maxValue = double.NaN;

                    var runningRecord2 = db2.Find<RunningRecord>(runningRecordIndex);
                    if (runningRecord2 != null)
                    {
                        var gpsRunningAltitudes = runningRecord2.Locations
                                                                .ToList()
                                                                .Where(location => location.Type == 0
                                                                                   && location.Altitude != null
                                                                                   && !double.IsNaN(location.Altitude.Value)
                                                                                   && !double.IsInfinity(location.Altitude.Value))
                                                                .OrderBy(location => location.TotalTime)
                                                                .Select(location => location.Altitude ?? default)
                                                                .ToList();

                        double topElevation = double.NaN;
                        double bottomElevation = double.NaN;

                        // With fewer than three altitudes nothing is computed. All three values
                        // stay NaN and are shown as dashes.
                        if (gpsRunningAltitudes.Count >= 3)
                        {
                            var movingAverageValues = new System.Collections.Generic.List<double>();
                            var movingAverageQueue = new MovingAverage(3);

                            for (int i = 0; i < gpsRunningAltitudes.Count; ++i)
                            {
                                movingAverageQueue.Push(gpsRunningAltitudes[i]);
                                // Only averages taken once the queue reports IsFilled are kept, so
                                // the smoothed list starts with the first full window.
                                if (movingAverageQueue.IsFilled)
                                {
                                    movingAverageValues.Add(movingAverageQueue.Average());
                                }
                            }

                            PeakDetection.PeakDetectElevation(movingAverageValues, 3.0, out topElevation, out bottomElevation);

                            average = yValueConverter(topElevation);
                            maxValue = yValueConverter(bottomElevation);
                        };
                    }
                }
            }

            switch (MetricChartType)
            {
                case MetricChartTypeEnum.Pace:
                    // NaN values are replaced by 0, so the dash branches of the pace strings below
                    // are not taken.
                    if (Double.IsNaN(average))
                    {
                        average = 0;
                    }
                    if (Double.IsNaN(maxValue))
                    {
                        maxValue = 0;
                    }
                    if (Double.IsNaN(minValue))
                    {
                        minValue = 0;
                    }

                    // Example: if the converter returns 330 for the record pace,
                    // TimeSpan.FromSeconds gives 5'30''. SignificantValue2 shows minValue, the
                    // smallest plotted pace, which is already converted and so is not passed
                    // through the converter again.
                    SignificantValue1 = Double.IsNaN(average) ? "-'--'" : TimeSpan.FromSeconds(yValueConverter(average)).ToString(@"m\'ss\'\'");
                    SignificantValue2 = Double.IsNaN(minValue) ? "-'--'" : TimeSpan.FromSeconds(minValue).ToString(@"m\'ss\'\'");
                    break;
                case MetricChartTypeEnum.Cadence:
                    // The ###0 format rounds to a whole number with no group separator. Cadence
                    // puts a space before its unit, unlike most other metrics.
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0") + $" {AverageUnit}";
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0") + $" {MaxUnit}";
                    break;
                case MetricChartTypeEnum.Altitude:
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0.0") + AverageUnit;
                    // The second value shows the size of the bottomElevation result with its sign
                    // removed.
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : Math.Abs(maxValue).ToString("###0.0") + MaxUnit;
                    break;
                case MetricChartTypeEnum.HeadAngle:
                    if (Double.IsNaN(average))
                        SignificantValue1 = "-";
                    else
                    {
                        // A negative average angle is shown as its positive size with the down
                        // label. A zero or positive average uses the up label.
                        if (average < 0)
                            SignificantValue1 = (-average).ToString("###0") + TextResource.MetricChartPage_LabelHeadAngleDown;
                        else
                            SignificantValue1 = average.ToString("###0") + TextResource.MetricChartPage_LabelHeadAngleUp;
                    }

                    if (Double.IsNaN(maxValue) || Double.IsNaN(minValue))
                        SignificantValue2 = "-";
                    else
                    {
                        // The second value is whichever extreme is larger in size. Example:
                        // minValue -12 and maxValue 8 give 12 with the down label. On a tie, the
                        // maximum is shown with the up label.
                        if (Math.Abs(minValue) > Math.Abs(maxValue))
                            SignificantValue2 = (-minValue).ToString("###0") + TextResource.MetricChartPage_LabelHeadAngleDown;
                        else
                            SignificantValue2 = maxValue.ToString("###0") + TextResource.MetricChartPage_LabelHeadAngleUp;
                    }

                    break;
                case MetricChartTypeEnum.StepWidth:
                    // Metric users see whole numbers and imperial users see one decimal, both
                    // followed by the unit string from the metric type.
                    if (PreferencesHelper.IsMetric)
                    {
                        SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0") + AverageUnit;
                        SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0") + MaxUnit;
                    }
                    else
                    {
                        SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0.0") + AverageUnit;
                        SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0.0") + MaxUnit;
                    }
                    break;
                case MetricChartTypeEnum.StepLength:
                    if (PreferencesHelper.IsMetric)
                    {
                        SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0") + AverageUnit;
                        SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0") + MaxUnit;
                    }
                    else
                    {
                        // Imperial step length is read as feet and written by ToFeetInchString
                        // instead of using the unit suffix.
                        SignificantValue1 = Double.IsNaN(average) ? "-" : Distance.FromFeets(average).ToFeetInchString();
                        SignificantValue2 = Double.IsNaN(maxValue) ? "-" : Distance.FromFeets(maxValue).ToFeetInchString();
                    }
                    break;
                case MetricChartTypeEnum.VerticalOscillation:
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("F1") + AverageUnit;
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("F1") + MaxUnit;
                    break;
                case MetricChartTypeEnum.FlightTime:
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0") + AverageUnit;
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0") + MaxUnit;
                    break;
                case MetricChartTypeEnum.StanceTime:
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0") + AverageUnit;
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0") + MaxUnit;
                    break;
                case MetricChartTypeEnum.Shock:
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0") + AverageUnit;
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0") + MaxUnit;
                    break;
                case MetricChartTypeEnum.MaxForce:
                    // Max force is the only metric shown with two decimals.
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0.00") + AverageUnit;
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0.00") + MaxUnit;
                    break;
                case MetricChartTypeEnum.Symmetry:
                    if (Double.IsNaN(average))
                        SignificantValue1 = "-";
                    else
                    {
                        // A positive balance is labelled left, and a zero or negative one right,
                        // with the sign dropped. Example: -3.4 shows 3.4, the percent sign and the
                        // right label.
                        if (average > 0)
                            SignificantValue1 = (average).ToString("###0.0") + $"{TextResource.Common_PercentSign} " + TextResource.MetricChartPage_LabelUnitSymmetryLeft;
                        else
                            SignificantValue1 = (-average).ToString("###0.0") + $"{TextResource.Common_PercentSign} " + TextResource.MetricChartPage_LabelUnitSymmetryRight;
                    }

                    if (Double.IsNaN(maxValue) || Double.IsNaN(minValue))
                        SignificantValue2 = "-";
                    else
                    {
                        // The extreme that is larger in size is shown. On a tie, the minimum is
                        // shown with the right label.
                        if (Math.Abs(minValue) < Math.Abs(maxValue))
                            SignificantValue2 = (maxValue).ToString("###0.0") + $"{TextResource.Common_PercentSign} " + TextResource.MetricChartPage_LabelUnitSymmetryLeft;
                        else
                            SignificantValue2 = (-minValue).ToString("###0.0") + $"{TextResource.Common_PercentSign} " + TextResource.MetricChartPage_LabelUnitSymmetryRight;
                    }
                    break;
                case MetricChartTypeEnum.Consistency:
                    SignificantValue1 = Double.IsNaN(average) ? "-" : average.ToString("###0.0") + AverageUnit;
                    SignificantValue2 = Double.IsNaN(maxValue) ? "-" : maxValue.ToString("###0.0") + MaxUnit;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Shows a black-masked loading overlay while the modal page is popped. Disposing the
        /// overlay at the end of the using block hides it once GoBackAsync finishes.
        /// </summary>
        async void Close()
        {
            using (UserDialogs.Instance.Loading("", null, null, true, MaskType.Black))
            {
                var result = await _navigationService.GoBackAsync(useModalNavigation: true);
                if (!result.Success)
                {
                }
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// MetricChartType is set before LoadChart is invoked because LoadChart reads it for every
        /// label, bound and format. The record index is handed to LoadChart, which looks the record
        /// up itself.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            MetricChartType = parameters.GetValue<MetricChartTypeEnum>("UnitType");
            var runningRecordIndex = parameters.GetValue<long>("RunningRecordIndex");

            MainThread.BeginInvokeOnMainThread(() => LoadChart(runningRecordIndex));

            // All ratio-bar flags are cleared first, so only the branch for the current metric
            // turns any on. Metrics other than MaxForce and Symmetry show no ratio bar.
            IsMaxForceRatioVisible = false;
            IsSymmetryRatioVisible = false;
            IsRatiobarVisible = false;
            if (MetricChartType == MetricChartTypeEnum.MaxForce)
            {
                // Left, ratio and right values are read straight from the parameters passed in by
                // the caller.
                MaxLoadLeft = parameters.GetValue<double>("MaxLoadLeft");
                MaxLoadRatio = parameters.GetValue<double>("MaxLoadRatio");
                MaxLoadRight = parameters.GetValue<double>("MaxLoadRight");
                IsMaxForceRatioVisible = true;
                IsRatiobarVisible = true;
                IsSymmetryRatioVisible = false;
            }
            if (MetricChartType == MetricChartTypeEnum.Symmetry)
            {
                // Symmetry needs only the single ratio value from the parameters.
                SymmetryRatio = parameters.GetValue<double>("SymmetryRatio");
                IsMaxForceRatioVisible = false;
                IsSymmetryRatioVisible = true;
                IsRatiobarVisible = true;
            }
        }
    }
}
