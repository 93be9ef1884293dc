// Stand-in for Prism.Navigation (Prism.Forms 7.x, not served here): the navigation service, its result and the navigation-aware interfaces.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Prism.Navigation
{
    public interface INavigationResult
    {
        bool Success { get; }

        Exception Exception { get; }
    }

    public class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }

        public Exception Exception { get; set; }
    }

    /// <summary>
    /// What GoBackAsync returns: awaited it gives the Prism 7.2 <see cref="INavigationResult"/>; it also converts to the
    /// Prism 7.0 <c>Task&lt;bool&gt;</c> (Success) and to <c>Task&lt;INavigationResult&gt;</c>, so one service serves both shapes.
    /// </summary>
    public readonly struct NavigationResultTask
    {
        private readonly Task<INavigationResult> _task;

        public NavigationResultTask(Task<INavigationResult> task)
        {
            _task = task;
        }

        public Task<INavigationResult> AsTask()
        {
            return _task;
        }

        public TaskAwaiter<INavigationResult> GetAwaiter()
        {
            return _task.GetAwaiter();
        }

        public ConfiguredTaskAwaitable<INavigationResult> ConfigureAwait(bool continueOnCapturedContext)
        {
            return _task.ConfigureAwait(continueOnCapturedContext);
        }

        public static implicit operator Task<INavigationResult>(NavigationResultTask result)
        {
            return result._task;
        }

        public static implicit operator Task(NavigationResultTask result)
        {
            return result._task;
        }

        public static implicit operator Task<bool>(NavigationResultTask result)
        {
            return result._task.ContinueWith(t => t.Result.Success, TaskContinuationOptions.ExecuteSynchronously);
        }
    }

    public interface INavigationService
    {
        NavigationResultTask GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        Task<INavigationResult> NavigateAsync(Uri uri, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }

    public static class INavigationServiceExtensions
    {
        /// <summary>The URI of the navigation stack down to the service's page; modal pages carry <c>?useModalNavigation=true</c>.</summary>
        public static string GetNavigationUriPath(this INavigationService navigationService)
        {
            return ((PageNavigationService)navigationService).GetNavigationUriPath();
        }
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters)
        {
            OnNavigatedFrom(NavigationParameters.From(parameters));
        }

        void OnNavigatedTo(INavigationParameters parameters)
        {
            OnNavigatedTo(NavigationParameters.From(parameters));
        }

        /// <summary>The Prism 7.0 shape, still implemented by the older generation of the app.</summary>
        void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        /// <summary>The Prism 7.0 shape, still implemented by the older generation of the app.</summary>
        void OnNavigatedTo(NavigationParameters parameters)
        {
        }
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(INavigationParameters parameters)
        {
            OnNavigatingTo(NavigationParameters.From(parameters));
        }

        /// <summary>The Prism 7.0 shape, still implemented by the older generation of the app.</summary>
        void OnNavigatingTo(NavigationParameters parameters)
        {
        }
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }

    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface IInitializeAsync
    {
        Task InitializeAsync(INavigationParameters parameters);
    }

    public interface IConfirmNavigation
    {
        bool CanNavigate(INavigationParameters parameters);
    }

    public interface IConfirmNavigationAsync
    {
        Task<bool> CanNavigateAsync(INavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }
}
