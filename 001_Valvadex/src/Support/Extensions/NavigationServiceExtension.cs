/*
 * Detects modal navigation by checking the current navigation URI path for the literal
 * useModalNavigation=true parameter.
 */
using System;
using Prism.Navigation;

namespace Valvadex.Support.Extensions
{
    public static class NavigationServiceExtension
    {
        public static bool IsModalNavigation(this INavigationService navigationService)
        {
            return navigationService.GetNavigationUriPath().Contains("useModalNavigation=true");
        }
    }
}
