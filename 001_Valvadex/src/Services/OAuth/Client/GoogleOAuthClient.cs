using Valvadex.Services.OAuth.Interface;
using BranoLia.Support;
using BranoLia.ThirdParty;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Valvadex.Services.OAuth.Client
{
    public class GoogleOAuthClient : IOAuthenticator
    {
        static GoogleOAuthClient _instance;
        public event EventHandler<OAuthEventArgs> Completed;

        private GoogleOAuthClient() { }

        public async Task AuthorizeWithBrowser()
        {
            // 給設計用
#if MOCKY_DEBUG
            AppCode appCode = AppCode.Valvadex_Uat;
#else
            AppCode appCode = AppCode.Valvadex_Test;
#endif
            await Browser.OpenAsync(OAuthPath.GetGooglePath(appCode), BrowserLaunchMode.SystemPreferred);
        }

        public string GetAuthorizationUrl()
        {
#if MOCKY_DEBUG
            AppCode appCode = AppCode.Valvadex_Uat;
#else
            AppCode appCode = AppCode.Valvadex_Test;
#endif
            return OAuthPath.GetGooglePath(appCode);
        }

        public void OnOpenedDeepLink(Uri uri)
        {
            Completed?.Invoke(this, new OAuthEventArgs(uri));
        }

        public static GoogleOAuthClient GetInstance()
        {
            return _instance ?? (_instance = new GoogleOAuthClient());
        }
    }
}
