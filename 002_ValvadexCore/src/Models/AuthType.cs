/*
 * String constants holding the four authentication type names.
 */
namespace Valvadex.Core.Models 
{
    public static class AuthType 
    {
        public const string VALVADEX = "VALVADEX";
        public const string FACEBOOK = "FACEBOOK";
        public const string GOOGLE = "GOOGLE";
        public const string BAIDU = "BAIDU";
    }
}
