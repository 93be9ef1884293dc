/*
 * Platform enum; by declaration order Android is 0 and iOS is 1.
 */
namespace BranoLia.Support
{
    public enum PlatformCode
    {
        Android,
        iOS
    }
}
