/*
 * Splits an OAuth flow in two: start in the browser, then resume from a deep-link URI.
 */
using System;
using System.Threading.Tasks;

namespace Valvadex.Services.OAuth.Interface
{
    interface IOAuthenticator
    {
        Task AuthorizeWithBrowser();
        void OnOpenedDeepLink(Uri uri);
    }
}
