// Stand-in for Prism.Common.PageUtilities and Prism's page behaviors (Prism.Forms 7.x, not served here): aware-interface calls on pages and view models.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    internal static class PageUtilities
    {
        private static int _prismNavigationDepth;

        /// <summary>True while Prism itself pushes or pops, so the device-back handlers leave those changes alone.</summary>
        public static bool IsPrismNavigating => _prismNavigationDepth > 0;

        public static IDisposable Source()
        {
            return new PrismNavigationScope();
        }

        /// <summary>The page on top: the top popup, else the top modal page or the main page, through NavigationPages to their current page.</summary>
        public static Page GetCurrentPage(Application application, bool includePopups = true)
        {
            if (application?.MainPage == null)
            {
                return null;
            }

            var page = includePopups ? PopupSupport.Stack().LastOrDefault() : null;
            page = page ?? application.MainPage.Navigation.ModalStack.LastOrDefault() ?? application.MainPage;
            while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
            {
                page = navigationPage.CurrentPage;
            }

            return page;
        }

        /// <summary>The NavigationPage that <paramref name="page"/> pushes onto, and the page of its stack that holds <paramref name="page"/>.</summary>
        public static NavigationPage GetNavigationHost(Page page, out Page stackPage)
        {
            stackPage = page;
            if (page is NavigationPage self)
            {
                return self;
            }

            while (stackPage?.Parent is TabbedPage tabbedPage)
            {
                stackPage = tabbedPage;
            }

            return stackPage?.Parent as NavigationPage;
        }

        /// <summary>Prism's page behaviors and view-model autowiring for a page created by navigation.</summary>
        public static void Prepare(Page page)
        {
            foreach (var each in Family(page))
            {
                if (ViewModelLocator.GetAutowireViewModel(each) == null)
                {
                    ViewModelLocator.SetAutowireViewModel(each, true);
                }

                each.Appearing += (s, e) => Targets(each).OfType<IPageLifecycleAware>().ToList().ForEach(a => a.OnAppearing());
                each.Disappearing += (s, e) => Targets(each).OfType<IPageLifecycleAware>().ToList().ForEach(a => a.OnDisappearing());
                if (each is TabbedPage tabbedPage)
                {
                    var previous = tabbedPage.CurrentPage;
                    tabbedPage.CurrentPageChanged += (s, e) =>
                    {
                        SetActive(previous, false);
                        previous = tabbedPage.CurrentPage;
                        SetActive(previous, true);
                    };
                }

                if (each is NavigationPage navigationPage)
                {
                    navigationPage.Popped += (s, e) => OnDevicePopped(e.Page);
                }
            }
        }

        public static void SelectTab(TabbedPage tabbedPage, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                var tab = tabbedPage.Children.FirstOrDefault(c => PageNavigationRegistry.GetName(c) == name
                        || (c is NavigationPage n && n.CurrentPage != null && PageNavigationRegistry.GetName(n.CurrentPage) == name))
                    ?? throw new NavigationException($"The tabbed page has no tab named \"{name}\".");
                tabbedPage.CurrentPage = tab;
            }

            SetActive(tabbedPage.CurrentPage, true);
        }

        /// <summary>A page that left without Prism (device back button): the page now on top learns it, the popped page is destroyed.</summary>
        public static void OnDevicePopped(Page popped)
        {
            if (IsPrismNavigating || popped == null)
            {
                return;
            }

            var parameters = new NavigationParameters();
            parameters.AddInternal(INavigationParametersExtensions.NavigationModeKey, NavigationMode.Back);
            OnNavigatedFrom(popped, parameters);
            OnNavigatedTo(GetCurrentPage(Application.Current), parameters);
            Destroy(popped);
        }

        public static async Task<bool> CanNavigateAsync(Page page, INavigationParameters parameters)
        {
            foreach (var target in Targets(page))
            {
                if (target is IConfirmNavigationAsync confirmAsync && !await confirmAsync.CanNavigateAsync(parameters))
                {
                    return false;
                }

                if (target is IConfirmNavigation confirm && !confirm.CanNavigate(parameters))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>IInitialize, IInitializeAsync and INavigatingAware, on the page and every page it holds.</summary>
        public static async Task OnInitializedAsync(Page page, INavigationParameters parameters)
        {
            foreach (var target in Family(page).SelectMany(Targets))
            {
                (target as IInitialize)?.Initialize(parameters);
                if (target is IInitializeAsync initializeAsync)
                {
                    await initializeAsync.InitializeAsync(parameters);
                }

                (target as INavigatingAware)?.OnNavigatingTo(parameters);
            }
        }

        public static void OnNavigatingTo(Page page, INavigationParameters parameters)
        {
            foreach (var target in Current(page, true).SelectMany(Targets))
            {
                (target as INavigatingAware)?.OnNavigatingTo(parameters);
            }
        }

        public static void OnNavigatedFrom(Page page, INavigationParameters parameters)
        {
            foreach (var target in Current(page, true).SelectMany(Targets))
            {
                (target as INavigatedAware)?.OnNavigatedFrom(parameters);
            }
        }

        public static void OnNavigatedTo(Page page, INavigationParameters parameters, bool intoNavigationPage = true)
        {
            foreach (var target in Current(page, intoNavigationPage).SelectMany(Targets))
            {
                (target as INavigatedAware)?.OnNavigatedTo(parameters);
            }
        }

        /// <summary>IDestructible on the page, every page it holds, and their view models (view model first).</summary>
        public static void Destroy(Page page)
        {
            if (page == null)
            {
                return;
            }

            // Only IDestructible is called here. Prism's DestroyPage also clears the page's
            // Behaviors and sets its BindingContext to null, which this stub leaves in place.
            foreach (var each in Family(page).Reverse().ToList())
            {
                foreach (var target in Targets(each).Reverse().OfType<IDestructible>())
                {
                    target.Destroy();
                }
            }
        }

        public static void Invoke<T>(Page page, Action<T> action) where T : class
        {
            foreach (var target in Current(page, true).SelectMany(Targets).OfType<T>())
            {
                action(target);
            }
        }

        private static void SetActive(Page page, bool active)
        {
            foreach (var target in Current(page, true).SelectMany(Targets).OfType<IActiveAware>())
            {
                target.IsActive = active;
            }
        }

        /// <summary>The page and its view model (when the view model is its own object).</summary>
        private static IEnumerable<object> Targets(Page page)
        {
            yield return page;
            if (page.BindingContext != null && page.BindingContext != page)
            {
                yield return page.BindingContext;
            }
        }

        /// <summary>The page and, through tabs (and NavigationPages when asked), the pages currently shown in it.</summary>
        private static IEnumerable<Page> Current(Page page, bool intoNavigationPage)
        {
            while (page != null)
            {
                yield return page;
                page = page is TabbedPage tabbedPage ? tabbedPage.CurrentPage
                    : intoNavigationPage && page is NavigationPage navigationPage ? navigationPage.CurrentPage
                    : null;
            }
        }

        /// <summary>The page and every page it holds: tabs and navigation stacks.</summary>
        private static IEnumerable<Page> Family(Page page)
        {
            yield return page;
            IEnumerable<Page> children = page is TabbedPage tabbedPage ? tabbedPage.Children
                : page is NavigationPage navigationPage ? navigationPage.Navigation.NavigationStack
                : Enumerable.Empty<Page>();
            foreach (var child in children.ToList().SelectMany(Family))
            {
                yield return child;
            }
        }

        private sealed class PrismNavigationScope : IDisposable
        {
            private bool _disposed;

            public PrismNavigationScope()
            {
                _prismNavigationDepth++;
            }

            public void Dispose()
            {
                if (!_disposed)
                {
                    _disposed = true;
                    _prismNavigationDepth--;
                }
            }
        }
    }
}
