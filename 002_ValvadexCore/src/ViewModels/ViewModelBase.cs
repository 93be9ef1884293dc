/*
 * Base class for the page view models: it hooks Prism's navigation, page and application lifecycle
 * callbacks and wraps the navigation service. Navigation runs in two steps. OnNavigatingTo turns
 * the incoming parameters into a T stored in NavigationParam, then OnNavigatedTo passes that value
 * to the subclass's LoadDataAsync while IsBusy is held true. Subclasses check IsBusy in their
 * commands, so taps are ignored while data loads or a navigation runs. The three navigate helpers
 * differ only in which string-array extension builds the route.
 */
using System;
using System.Threading.Tasks;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Support;
using Prism;
using Prism.AppModel;
using Prism.Mvvm;
using Prism.Navigation;

namespace Valvadex.Core.ViewModels
{
    public abstract class ViewModelBase<T> : BindableBase
        , INavigationAware
        , INavigatedAware
        , INavigatingAware
        , IDestructible
        , IActiveAware
        , IPageLifecycleAware
        , IApplicationLifecycleAware
        where T : BaseNavigationParam, new()
    {
        /*
         * Abstract
         * */
        protected abstract Task LoadDataAsync(BaseNavigationParam param);
        
        /// <summary>
        /// Satisfies IDestructible, which Prism invokes when the page is destroyed.
        /// </summary>
        public abstract void Destroy();
        
        /*
         *  Property
         * */
        protected T NavigationParam { get; private set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        private string _title;

        private bool _isBusy;

        private INavigationService NavigationService { get; set; }

        public ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
            IsBusy = false;
        }
        
        public virtual void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public virtual async void OnNavigatedTo(NavigationParameters parameters)
        {
            /* 네비게이션 후 로딩 */
            IsBusy = true;
            // NavigationParam may still be null here, or may hold an earlier navigation's value,
            // when StoreParameter rejected the new parameters.
            await LoadDataAsync(NavigationParam);
            IsBusy = false;
        }

        public virtual void OnNavigatingTo(NavigationParameters parameters)
        {
            /* 네비게이션하기 전 parameter 저장 */
            StoreParameter(parameters);
        }
        
        /*
         * Event
         * */
        protected bool StoreParameter(NavigationParameters parameters)
        {
            try
            {
                // Null or empty parameters leave NavigationParam unchanged and return false.
                if (parameters == null || parameters.Count == 0)
                {
                    return false;
                }
                
                // The new() constraint lets each subclass get its own parameter type, filled from
                // the raw parameters.
                var navigationParam = new T();
                navigationParam.ApplyNavigationParameters(parameters);
                NavigationParam = navigationParam;
                return true;
            }
            catch
            {
                // Any failure while filling the parameters is swallowed, and NavigationParam keeps
                // its previous value.
                return false;
            }
        }
        
        /*
         * INavigatedAware
         *
         * OnNavigated : 화면 전환시 생명주기.
         * Settings 화면 -> Detail 화면   >>   Settings <OnNavigatedFrom> Detail <OnNavigatedTo>
         * 
         */
        
        /*
         * IPageLifecycleAware
         *
         * v3(최신버전)에서 Xamarin.Forms의 Page의 Appearing/Disappearing을 이용해 LifeCycle를 통제
         * onAppearing(),OnDisappearing() , OnResume() and OnSleep() - 화면 전체에 적용
         * 
         */
        
        public virtual void OnAppearing()
        {
        }
        
        public virtual void OnDisappearing()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnSleep()
        {
        }
        
        /*
         * IActiveAware
         *  
         * IsActive - Tab 화면
         * Tabbed영역에서 모든 Tab화면들은 현재 View모델을 생성하고 유지. IsActive/IsActiveChanged는 탭의 활성화를 감지하는 것
         *
         * */
        public bool IsActive
        {
            get => _isActive;
            // SetProperty calls RaiseIsActiveChanged only when the value actually changes, so
            // repeated tab selections raise no event.
            set => SetProperty(ref _isActive, value, RaiseIsActiveChanged);
        }
        
        public event EventHandler IsActiveChanged;

        protected virtual void RaiseIsActiveChanged() => IsActiveChanged?.Invoke(this, EventArgs.Empty);

        private bool _isActive;
        
        /*
         *
         * Navigation methods
         */
        protected Task<bool> GoBackAsync(BaseNavigationParam parameters = null
                                     , bool? useModalNavigation = null
                                     , bool animated = true)
        {
            // Unlike the navigate helpers, this passes a null parameters argument through
            // unchanged.
            return NavigationService.GoBackAsync(parameters, useModalNavigation, animated);
        }
        
        
        protected Task NavigateAsyncRelative(BaseNavigationParam parameters, params string[] pages)
        {
            // A null argument becomes an empty BaseNavigationParam, so the navigation service
            // always receives a parameter object.
            if (parameters == null)
            {
                parameters = new BaseNavigationParam();
            }

            // The route built by MakeRelativeUri is used, for example, to push SignUpDetailPage
            // after sign-up.
            return NavigationService.NavigateAsync(uri: pages.MakeRelativeUri(),
                parameters: parameters,
                useModalNavigation: null,
                animated: true);
        }
        
        protected Task NavigateAsyncAbsolute(BaseNavigationParam parameters, params string[] pages)
        {
            if (parameters == null)
            {
                parameters = new BaseNavigationParam();
            }

            // The absolute route is used for SignInPage, where it replaces the whole navigation
            // stack.
            return NavigationService.NavigateAsync(uri: pages.MakeAbsoluteUri(),
                parameters: parameters,
                useModalNavigation: null,
                animated: true);
        }
        
        protected Task NavigateAsyncTabbedPage(BaseNavigationParam parameters, params string[] pages)
        {
            if (parameters == null)
            {
                parameters = new BaseNavigationParam();
            }

            // Every view model here uses this helper to reach RunningPage or the settings pages.
            return NavigationService.NavigateAsync(uri: pages.MakeTabbedPageUri(),
                parameters: parameters,
                useModalNavigation: null,
                animated: true);
        }       
    }
}
