// Stand-in for Prism's navigation registration (Prism.Forms 7.x, not served here): RegisterForNavigation and the page-name registry.
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public static class PageNavigationRegistry
    {
        private static readonly Dictionary<string, Type> _pages = new Dictionary<string, Type>();

        public static void Register(string name, Type pageType)
        {
            _pages[name] = pageType;
        }

        public static IEnumerable<string> Names => _pages.Keys;

        public static bool IsRegistered(string name)
        {
            return _pages.ContainsKey(name);
        }

        /// <summary>The name a page was registered under (the first one for its type), else its type name.</summary>
        public static string GetName(Page page)
        {
            var type = page.GetType();
            return _pages.FirstOrDefault(p => p.Value == type).Key ?? type.Name;
        }
    }
}

namespace Prism.Ioc
{
    public static class NavigationRegistrationExtensions
    {
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null)
            where TView : Page
        {
            RegisterForNavigation(containerRegistry, typeof(TView), name);
        }

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null)
            where TView : Page
            where TViewModel : class
        {
            RegisterForNavigation(containerRegistry, typeof(TView), name);
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
        }

        private static void RegisterForNavigation(IContainerRegistry containerRegistry, Type viewType, string name)
        {
            name = string.IsNullOrEmpty(name) ? viewType.Name : name;
            // Pages are built with their parameterless constructor (a NavigationPage must not get a made-up root page).
            ((Prism.DryIoc.DryIocContainerExtension)containerRegistry).RegisterView(viewType, name);
            Prism.Navigation.PageNavigationRegistry.Register(name, viewType);
        }
    }
}
