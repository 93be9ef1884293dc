// Stand-in for nexus.core (not served here): the string extension its importers call.
namespace nexus.core
{
    public static class StringUtils
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
