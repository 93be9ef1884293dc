/*
 * Holds the hosts, session values and client details that every request reads, plus one shared
 * default instance.
 */
using System.Globalization;
using BranoLia.Support;

namespace BranoLia
{
    public class HttpConfig
    {
        /// <summary>
        /// Read once, when the type initializes; with the variable unset the built-in host is used.
        /// </summary>
        public static readonly string ProductAuthHost = System.Environment.GetEnvironmentVariable("VALVADEX_AUTH_HOST") ?? "https://auth.example";
        public static readonly string DevAuthHost = "http://dev.auth.example";

        public static readonly CultureInfo SystemDefaultCultureInfo = CultureInfo.CurrentCulture;

        /// <summary>
        /// The getter-only property returns the same object on every call, so any change through
        /// one reference shows through all of them.
        /// </summary>
        public static HttpConfig DefaultConfig { get; } = new HttpConfig
        {
            AuthHost = ProductAuthHost,
            ServiceHost = null,
            Token = null,
            UserUuid = null,
            AppVersion = null,
            AppCode = null,
            Language = SystemDefaultCultureInfo
        };

        public string AuthHost { get; set; }
        public string ServiceHost { get; set; }
        public string Token { get; set; }
        public string UserUuid { get; set; }
        public string AppVersion { get; set; }

        public AppCode? AppCode { get; set; }
        public CultureInfo Language { get; set; }
    }
}
