// Stand-in for Prism.PrismApplicationBase and Prism.DryIoc.PrismApplication (Prism.Forms/Prism.DryIoc.Forms 7.x, not served here).
using DryIoc;
using Prism.AppModel;
using Prism.DryIoc;
using Prism.Ioc;
using Prism.Logging;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        private readonly IPlatformInitializer _platformInitializer;
        private DryIocContainerExtension _containerExtension;

        protected PrismApplicationBase(IPlatformInitializer initializer = null)
        {
            _platformInitializer = initializer;
            InitializeInternal();
        }

        public static new PrismApplicationBase Current => Application.Current as PrismApplicationBase;

        public IContainerProvider Container => _containerExtension;

        protected INavigationService NavigationService { get; set; }

        /// <summary>Registers the app's types; the platform initializer's registrations run just before.</summary>
        protected virtual void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }

        protected abstract void OnInitialized();

        protected override void OnResume()
        {
            base.OnResume();
            PageUtilities.Invoke<IApplicationLifecycleAware>(PageUtilities.GetCurrentPage(this), a => a.OnResume());
        }

        protected override void OnSleep()
        {
            base.OnSleep();
            PageUtilities.Invoke<IApplicationLifecycleAware>(PageUtilities.GetCurrentPage(this), a => a.OnSleep());
        }

        private void InitializeInternal()
        {
            _containerExtension = new DryIocContainerExtension(new Container());
            RegisterRequiredTypes(_containerExtension);
            _platformInitializer?.RegisterTypes(_containerExtension);
            RegisterTypes(_containerExtension);
            NavigationService = (INavigationService)_containerExtension.Resolve(typeof(INavigationService));
            ModalPopped += (s, e) => PageUtilities.OnDevicePopped(e.Modal);
            OnInitialized();
        }

        /// <summary>
        /// Registers just these five services. Prism's RegisterRequiredTypes also adds others, such
        /// as IEventAggregator, IApplicationProvider and the module catalog and manager, so those
        /// resolve here only if the app or the platform initializer registers them.
        /// </summary>
        private static void RegisterRequiredTypes(DryIocContainerExtension containerRegistry)
        {
            containerRegistry.RegisterInstance(typeof(IContainerProvider), containerRegistry);
            containerRegistry.RegisterInstance(typeof(IContainerRegistry), containerRegistry);
            containerRegistry.RegisterSingleton(typeof(ILoggerFacade), typeof(DebugLogger));
            containerRegistry.RegisterSingleton(typeof(IPageDialogService), typeof(PageDialogService));
            containerRegistry.Register(typeof(INavigationService), typeof(PageNavigationService));
        }
    }
}

namespace Prism.DryIoc
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer initializer = null) : base(initializer)
        {
        }
    }
}
