/*
 * Hub for test pages: each command hands a fixed page name to Prism's navigation service. All but
 * one push a single page by name. The chart command instead passes a UnitType parameter set to
 * Cadence and navigates to a path that puts a navigation page in front of the chart page.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;

namespace Valvadex.ViewModels.Tests
{
    public class MainPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;

        public DelegateCommand NavigateToUserControlTestPageCommand
        {
            get;
            private set;
        }
        public DelegateCommand NavigateToFlexLayoutTestPageCommand
        {
            get;
            private set;
        }
        public DelegateCommand NavigateToListViewTestPageCommand
        {
            get;
            private set;
        }
        public DelegateCommand NavigateToSplitsTestPageCommand
        {
            get;
            private set;
        }

        public DelegateCommand NavigateToMetricChartPageCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Commands are created once here; their setters are private, so the view binds to the same
        /// instances for the page's whole life.
        /// </summary>
        public MainPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            NavigateToUserControlTestPageCommand = new DelegateCommand(NavigateToUserControlTestPage);
            NavigateToFlexLayoutTestPageCommand = new DelegateCommand(NavigateToFlexLayoutTestPage);
            NavigateToListViewTestPageCommand = new DelegateCommand(NavigateToListViewTestPage);
            NavigateToSplitsTestPageCommand = new DelegateCommand(NavigateToSplitsTestPage);
            NavigateToMetricChartPageCommand = new DelegateCommand(NavigateToMetricChartPage);
        }

        /// <summary>
        /// NavigateAsync is not awaited, so the command returns before navigation finishes and its
        /// result is never looked at.
        /// </summary>
        private void NavigateToUserControlTestPage()
        {
            _navigationService.NavigateAsync("UserControlTestPage");
        }

        private void NavigateToFlexLayoutTestPage()
        {
            _navigationService.NavigateAsync("FlexLayoutTestPage");
        }

        private void NavigateToListViewTestPage()
        {
            _navigationService.NavigateAsync("ListViewTestPage");
        }

        private void NavigateToSplitsTestPage()
        {
            _navigationService.NavigateAsync("SplitsTestPage");
        }

        private void NavigateToMetricChartPage()
        {
            // The receiving page must read the chart type under the same "UnitType" key string
            // used here.
            var navigationParameters = new NavigationParameters
            {
                { "UnitType", MetricChartTypeEnum.Cadence }
            };
            _navigationService.NavigateAsync("RootNavigationPage/MetricChartPage", navigationParameters, true);
        }
    }
}
