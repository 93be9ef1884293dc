using Valvadex.Services.OAuth.Interface;
using BranoLia.Support;
using BranoLia.ThirdParty;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Valvadex.Services.OAuth.Client
{
    public class FacebookOAuthClient : IOAuthenticator
    {
        static FacebookOAuthClient _instance;
        public event EventHandler<OAuthEventArgs> Completed;

        private FacebookOAuthClient() { }

        public async Task AuthorizeWithBrowser()
        {
            // 給設計用
#if MOCKY_DEBUG
            AppCode appCode = AppCode.Valvadex_Uat;
#else
            AppCode appCode = AppCode.Valvadex_Test;
#endif
            await Browser.OpenAsync(OAuthPath.GetFacebookPath(appCode), BrowserLaunchMode.SystemPreferred);
        }

        public string GetAuthorizationUrl()
        {
#if MOCKY_DEBUG
            AppCode appCode = AppCode.Valvadex_Uat;
#else
            AppCode appCode = AppCode.Valvadex_Test;
#endif
            return OAuthPath.GetFacebookPath(appCode);
        }

        public void OnOpenedDeepLink(Uri uri)
        {
            Completed?.Invoke(this, new OAuthEventArgs(uri));
        }

        public static FacebookOAuthClient GetInstance()
        {
            return _instance ?? (_instance = new FacebookOAuthClient());
        }
    }
}
