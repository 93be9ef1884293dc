/*
 * Builds full OAuth entry URLs for the three external providers on the production auth host, with
 * the app code in the path.
 */
using System;
using BranoLia.Support;

namespace BranoLia.ThirdParty
{
    public static class OAuthPath
    {
        public static readonly string OAuthGlobalHost = HttpConfig.ProductAuthHost;

        
        public static string GetGooglePath(AppCode appCode)
        {
            // The app code is formatted by its enum member name between the version segment and
            // the provider segment.
            return String.Format("{0}/v1/oauth2/{1}/google", OAuthGlobalHost, appCode);
        }

        public static string GetFacebookPath(AppCode appCode)
        {
            return String.Format("{0}/v1/oauth2/{1}/facebook", OAuthGlobalHost, appCode);
        }

        public static string GetApplePath(AppCode appCode)
        {
            return String.Format("{0}/v1/oauth2/{1}/apple", OAuthGlobalHost, appCode);
        }
    }
}
