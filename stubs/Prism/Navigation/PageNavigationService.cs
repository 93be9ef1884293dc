// Stand-in for Prism.Navigation.PageNavigationService (Prism.Forms 7.x + Prism.Plugin.Popups, not served here): URI navigation over Xamarin.Forms pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Navigation
{
    internal class NavigationException : Exception
    {
        public NavigationException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public class PageNavigationService : INavigationService
    {
        private readonly IContainerProvider _container;

        public PageNavigationService(IContainerProvider container)
        {
            _container = container;
        }

        /// <summary>The page this service navigates from; null for the application's own service (the current page is used).</summary>
        public Page Page { get; set; }

        /// <summary>
        /// Reads the application from Application.Current. Prism's own PageNavigationService
        /// instead gets it from an IApplicationProvider passed to its constructor, along with the
        /// container, a page behavior factory and a logger.
        /// </summary>
        private static Application App => Application.Current;

        public NavigationResultTask GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            return new NavigationResultTask(RunAsync(() => GoBackInternal(parameters, useModalNavigation, animated)));
        }

        public Task<INavigationResult> NavigateAsync(Uri uri, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            var text = uri.IsAbsoluteUri ? Uri.UnescapeDataString(uri.AbsolutePath) + uri.Query : uri.OriginalString;
            return NavigateAsync(text, parameters, useModalNavigation, animated);
        }

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            return RunAsync(() => NavigateInternal(name, parameters, useModalNavigation, animated));
        }

        internal Task<INavigationResult> ClearPopupStackAsync(INavigationParameters parameters, bool animated)
        {
            return RunAsync(async () =>
            {
                var popups = PopupSupport.Stack().ToList();
                if (popups.Count == 0)
                {
                    return Failure(new NavigationException("There is no popup to clear."));
                }

                var navigationParameters = WithMode(parameters, NavigationMode.Back);
                await PopupSupport.PopAllAsync(animated);
                foreach (var popup in Enumerable.Reverse(popups))
                {
                    PageUtilities.OnNavigatedFrom(popup, navigationParameters);
                    PageUtilities.Destroy(popup);
                }

                PageUtilities.OnNavigatedTo(PageUtilities.GetCurrentPage(App), navigationParameters);
                return Success();
            });
        }

        internal string GetNavigationUriPath()
        {
            var target = Page ?? PageUtilities.GetCurrentPage(App);
            var segments = new List<string>();
            var roots = new[] { (page: App.MainPage, modal: false) }
                .Concat(App.MainPage.Navigation.ModalStack.Select(p => (page: p, modal: true)));
            foreach (var (root, modal) in roots)
            {
                segments.Add(PageNavigationRegistry.GetName(root) + (modal ? "?useModalNavigation=true" : string.Empty));
                if (root == target)
                {
                    break;
                }

                if (root is NavigationPage navigationPage)
                {
                    foreach (var page in navigationPage.Navigation.NavigationStack)
                    {
                        segments.Add(PageNavigationRegistry.GetName(page));
                        if (page == target)
                        {
                            return "/" + string.Join("/", segments);
                        }
                    }
                }
                else if (root is TabbedPage tabbedPage && tabbedPage.Children.Contains(target))
                {
                    break;
                }
            }

            return "/" + string.Join("/", segments);
        }

        private static async Task<INavigationResult> RunAsync(Func<Task<INavigationResult>> navigation)
        {
            try
            {
                return await navigation();
            }
            catch (Exception e)
            {
                return Failure(e);
            }
        }

        private async Task<INavigationResult> GoBackInternal(INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            var page = Page ?? PageUtilities.GetCurrentPage(App);
            var navigationParameters = WithMode(parameters, NavigationMode.Back);
            if (!await PageUtilities.CanNavigateAsync(page, navigationParameters))
            {
                return Failure(new NavigationException("The page refused to navigate back (IConfirmNavigation)."));
            }

            Page popped;
            var host = PageUtilities.GetNavigationHost(page, out var stackPage);
            if (PopupSupport.IsPopup(page))
            {
                await PopupSupport.RemoveAsync(page, animated);
                popped = page;
            }
            else if (useModalNavigation ?? !(host != null && host.Navigation.NavigationStack.Count > 1))
            {
                if (App.MainPage.Navigation.ModalStack.Count == 0)
                {
                    return Failure(new NavigationException("There is no modal page to go back from."));
                }

                using (PageUtilities.Source())
                {
                    popped = await App.MainPage.Navigation.PopModalAsync(animated);
                }
            }
            else
            {
                if (host.CurrentPage != stackPage)
                {
                    return Failure(new NavigationException("Only the page on top of the navigation stack can go back."));
                }

                using (PageUtilities.Source())
                {
                    popped = await host.PopAsync(animated);
                }
            }

            if (popped == null)
            {
                return Failure(new NavigationException("There is no page to go back to."));
            }

            // The page returned to learns it first (INavigatingAware), then as in a forward navigation.
            var previous = PageUtilities.GetCurrentPage(App);
            PageUtilities.OnNavigatingTo(previous, navigationParameters);
            PageUtilities.OnNavigatedFrom(popped, navigationParameters);
            PageUtilities.OnNavigatedTo(previous, navigationParameters);
            PageUtilities.Destroy(popped);
            return Success();
        }

        private async Task<INavigationResult> NavigateInternal(string uri, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            var absolute = uri.StartsWith("/", StringComparison.Ordinal) || App.MainPage == null;
            var segments = uri.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
            if (segments.Count == 0)
            {
                throw new NavigationException($"\"{uri}\" names no page.");
            }

            var from = absolute ? PageUtilities.GetCurrentPage(App) : Page ?? PageUtilities.GetCurrentPage(App);
            if (from != null && PopupSupport.IsPopup(from) && !absolute)
            {
                from = PageUtilities.GetCurrentPage(App, false);
            }

            var goBackCount = absolute ? 0 : segments.TakeWhile(s => s == "..").Count();
            segments.RemoveRange(0, goBackCount);
            if (goBackCount > 0 && segments.Count == 0)
            {
                return await GoBackInternal(parameters, useModalNavigation, animated);
            }

            var baseParameters = WithMode(parameters, NavigationMode.New);
            if (from != null && !await PageUtilities.CanNavigateAsync(from, baseParameters))
            {
                return Failure(new NavigationException("The page refused to navigate away (IConfirmNavigation)."));
            }

            // Pages that "../" removes from the navigation stack once the new pages are in place.
            var host = PageUtilities.GetNavigationHost(from, out var stackPage);
            var removed = new List<Page>();
            if (goBackCount > 0)
            {
                if (host != null && stackPage != host)
                {
                    removed.AddRange(host.Navigation.NavigationStack.Reverse().SkipWhile(p => p != stackPage).Take(goBackCount));
                }
                else
                {
                    for (var i = 0; i < goBackCount && App.MainPage.Navigation.ModalStack.Count > 0; i++)
                    {
                        using (PageUtilities.Source())
                        {
                            removed.Add(await App.MainPage.Navigation.PopModalAsync(false));
                        }
                    }

                    from = PageUtilities.GetCurrentPage(App, false);
                    host = PageUtilities.GetNavigationHost(from, out stackPage);
                }
            }

            var removalHost = host;
            var oldMainPage = App.MainPage;
            var oldModals = absolute ? oldMainPage?.Navigation.ModalStack.ToList() ?? new List<Page>() : null;
            var oldPopups = absolute ? PopupSupport.Stack().ToList() : null;
            var created = new List<(Page page, NavigationParameters parameters)>();
            Func<Task> pendingDisplay = null;
            var top = from;
            for (var i = 0; i < segments.Count; i++)
            {
                var (name, query) = SplitSegment(segments[i]);
                var segmentParameters = new NavigationParameters(query);
                foreach (var entry in baseParameters)
                {
                    segmentParameters.Add(entry.Key, entry.Value);
                }

                segmentParameters.AddInternal(INavigationParametersExtensions.NavigationModeKey, NavigationMode.New);
                var page = CreatePage(name);
                await PageUtilities.OnInitializedAsync(page, segmentParameters);
                if (page is TabbedPage tabs)
                {
                    PageUtilities.SelectTab(tabs, segmentParameters["selectedTab"] as string);
                }

                created.Add((page, segmentParameters));

                if (PopupSupport.IsPopup(page))
                {
                    await Flush(pendingDisplay);
                    pendingDisplay = null;
                    await PopupSupport.PushAsync(page, animated);
                    host = null;
                }
                else if (absolute && i == 0)
                {
                    var root = page;
                    pendingDisplay = async () =>
                    {
                        await PopupSupport.PopAllAsync(false);
                        using (PageUtilities.Source())
                        {
                            while (App.MainPage != null && App.MainPage.Navigation.ModalStack.Count > 0)
                            {
                                await App.MainPage.Navigation.PopModalAsync(false);
                            }
                        }

                        App.MainPage = root;
                    };
                    host = null;
                }
                else if (host == null || page is NavigationPage || (i == 0 && useModalNavigation == true))
                {
                    await Flush(pendingDisplay);
                    var below = top;
                    pendingDisplay = () => (below ?? App.MainPage).Navigation.PushModalAsync(page, animated);
                    host = null;
                }
                else
                {
                    using (PageUtilities.Source())
                    {
                        await host.PushAsync(page, animated && pendingDisplay == null);
                    }
                }

                if (page is NavigationPage navigationPage)
                {
                    host = navigationPage;
                }
                else if (page is TabbedPage tabbedPage)
                {
                    host = tabbedPage.CurrentPage as NavigationPage;
                }

                top = page;
            }

            await Flush(pendingDisplay);

            using (PageUtilities.Source())
            {
                foreach (var page in removed.Where(p => removalHost != null && removalHost.Navigation.NavigationStack.Contains(p)))
                {
                    removalHost.Navigation.RemovePage(page);
                }
            }

            if (stackPage != null)
            {
                PageUtilities.OnNavigatedFrom(stackPage, baseParameters);
            }

            foreach (var (page, segmentParameters) in created)
            {
                PageUtilities.OnNavigatedTo(page, segmentParameters, false);
            }

            foreach (var page in removed)
            {
                PageUtilities.Destroy(page);
            }

            if (absolute)
            {
                foreach (var page in oldPopups.Concat(Enumerable.Reverse(oldModals)))
                {
                    PageUtilities.Destroy(page);
                }

                if (oldMainPage != null && oldMainPage != App.MainPage)
                {
                    PageUtilities.Destroy(oldMainPage);
                }
            }

            return Success();
        }

        private static Task Flush(Func<Task> pendingDisplay)
        {
            return pendingDisplay == null ? Task.CompletedTask : pendingDisplay();
        }

        private Page CreatePage(string name)
        {
            if (!PageNavigationRegistry.IsRegistered(name))
            {
                throw new NavigationException($"No page is registered for navigation with the name \"{name}\".");
            }

            var page = (Page)_container.Resolve(typeof(object), name);
            PageUtilities.Prepare(page);
            return page;
        }

        private static (string name, string query) SplitSegment(string segment)
        {
            var separator = segment.IndexOf('?');
            return separator < 0 ? (segment, null) : (segment.Substring(0, separator), segment.Substring(separator + 1));
        }

        private static NavigationParameters WithMode(INavigationParameters parameters, NavigationMode mode)
        {
            var navigationParameters = NavigationParameters.From(parameters) ?? new NavigationParameters();
            navigationParameters.AddInternal(INavigationParametersExtensions.NavigationModeKey, mode);
            return navigationParameters;
        }

        private static INavigationResult Success()
        {
            return new NavigationResult { Success = true };
        }

        private static INavigationResult Failure(Exception exception)
        {
            return new NavigationResult { Success = false, Exception = exception };
        }
    }
}
