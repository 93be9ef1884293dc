/*
 * Navigation parameters naming a running record index and the MetricChartType to chart, plus the
 * inherited transition.
 */
using System;
using Valvadex.Core.ViewModels;

namespace Valvadex.Core.NavigationParams
{
    public class MetricChartNavigationParam : BaseNavigationParam
    {
        #region Input Parameters

        /// <summary>
        /// This key string matches the one DetailHistoryNavigationParam uses, so entries copied
        /// between the two sets are read under the same name.
        /// </summary>
        protected const string KeyRunningRecordIndex = "RunningRecordIndex";
        protected const string KeyType = "Type";

        public long RunningRecordIndex { 
            // Requires a boxed long; an int stored under this key throws InvalidCastException.
            get => (long) this[KeyRunningRecordIndex];
            set => this.Add(KeyRunningRecordIndex, value);
        }

        public MetricChartType Type
        {
            get => (MetricChartType) this[KeyType];
            set => this.Add(KeyType, value);
        }

        #endregion

        #region Input constructors

        public MetricChartNavigationParam(
        UserControl.TransitionType transition = UserControl.TransitionType.None)
        : base(transition) { }
        public MetricChartNavigationParam() { }

    #endregion
}
}
