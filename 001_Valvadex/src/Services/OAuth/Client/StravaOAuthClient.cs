/*
 * Runs the Strava OAuth flow. It opens the authorization page in the browser and reports the
 * redirect as a Completed event. It then exchanges the returned code, or later a refresh token,
 * for tokens at the token endpoint. GetInstance hands out one shared object, so the deep-link
 * handler and the code waiting on Completed meet on the same instance. The expected order is
 * AuthorizeWithBrowser, OnOpenedDeepLink, ExchangeToken, then RefreshToken once IsExpired reports
 * true.
 */
using Valvadex.Services.OAuth.Bean;
using Valvadex.Services.OAuth.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;

namespace Valvadex.Services.OAuth.Client
{
    public class StravaOAuthClient : IOAuthenticator
    {
        /// <summary>
        /// An environment variable can point every request at another host; otherwise the public
        /// Strava site is used. The variable is read again on each access.
        /// </summary>
        private static string Host => Environment.GetEnvironmentVariable("VALVADEX_STRAVA_HOST") ?? "https://www.strava.com";
        private const string ClientId = "STRAVA_CLIENT_ID";
        private const string ClientSecret = "STRAVA_CLIENT_SECRET";
        /// <summary>
        /// For OnOpenedDeepLink to receive the redirect, it has to come back to the app under this
        /// URI.
        /// </summary>
        private const string RedirectUri = "runspect://oauth.example/oauth2/strava";

        static StravaOAuthClient _instance;
        public event EventHandler<OAuthEventArgs> Completed;

        private StravaOAuthClient() { }

        public async Task AuthorizeWithBrowser()
        {
            await Browser.OpenAsync(GetAuthorizationUrl(), BrowserLaunchMode.SystemPreferred);
        }

        public string GetAuthorizationUrl()
        {
            // Only the redirect URI is escaped; the other query parts are used exactly as written.
            return $"{Host}/oauth/mobile/authorize?client_id={ClientId}&redirect_uri={Uri.EscapeDataString(RedirectUri)}"
                   + "&response_type=code&approval_prompt=auto&scope=activity:write,read";
        }

        public void OnOpenedDeepLink(Uri uri)
        {
            // Subscribers get the full redirect URI to pass to ExchangeToken. If nothing is
            // subscribed, the redirect is dropped.
            Completed?.Invoke(this, new OAuthEventArgs(uri));
        }

        /// <summary>
        /// 리다이렉트 URI의 code를 토큰으로 바꾼다
        /// </summary>
        public Task<StravaOAuthToken> ExchangeToken(Uri uri)
        {
            // ParseQueryString yields null when the redirect carries no code parameter.
            var code = HttpUtility.ParseQueryString(uri.Query)["code"];
            return RequestToken(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code }
            });
        }

        public Task<StravaOAuthToken> RefreshToken(string refreshToken)
        {
            return RequestToken(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken }
            });
        }

        public async Task Deauthorizate(string accessToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync($"{Host}/oauth/deauthorize",
                    new FormUrlEncodedContent(new Dictionary<string, string> { { "access_token", accessToken } }));
                // A non-success status throws HttpRequestException.
                response.EnsureSuccessStatusCode();
            }
        }

        public bool IsExpired(long expiresAt)
        {
            // A token counts as expired from its expiry second onward, in UNIX seconds. For
            // example, expiresAt 1000 is expired once the clock reaches 1000.
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= expiresAt;
        }

        private async Task<StravaOAuthToken> RequestToken(Dictionary<string, string> parameters)
        {
            // The client credentials are added to the caller's dictionary, so each grant supplies
            // only its own fields.
            parameters["client_id"] = ClientId;
            parameters["client_secret"] = ClientSecret;
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync($"{Host}/oauth/token", new FormUrlEncodedContent(parameters));
                response.EnsureSuccessStatusCode();
                // The JSON body maps onto StravaOAuthToken's snake_case properties.
                return JsonConvert.DeserializeObject<StravaOAuthToken>(await response.Content.ReadAsStringAsync());
            }
        }

        public static StravaOAuthClient GetInstance()
        {
            // Creates the instance on the first call and returns that same instance afterwards.
            return _instance ?? (_instance = new StravaOAuthClient());
        }
    }
}
