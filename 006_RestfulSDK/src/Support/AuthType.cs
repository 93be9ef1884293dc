/*
 * String constants for sign-in kinds, each equal to its own upper-case name.
 */
namespace BranoLia.Support
{
    public class AuthType
    {
        public const string EMAIL = "EMAIL";
        public const string PHONE = "PHONE";
        public const string FACEBOOK = "FACEBOOK";
        public const string GOOGLE = "GOOGLE";
        public const string APPLE = "APPLE";
    }
}
