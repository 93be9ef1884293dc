/*
 * Reports online only when the device has full internet access; the HttpManager instance itself is
 * never consulted.
 */
using BranoLia;
using Xamarin.Essentials;

namespace Valvadex.Support.Extensions
{
    public static class HttpManagerExtension
    {
        public static bool IsOnNetwork(this HttpManager http)
        {
           
            return (Connectivity.NetworkAccess == NetworkAccess.Internet);
        }
    }
}
