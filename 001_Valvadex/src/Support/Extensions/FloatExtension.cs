/*
 * Nullable float helpers that turn missing or non-finite results into null, so averages and ratios
 * never carry NaN or infinity onward.
 */
namespace Valvadex.Support.Extensions
{
    public static class FloatExtension
    {
        /// <summary>
        /// Returns null if either input is null. Float division by zero is not an error: 5/0 gives
        /// infinity and 0/0 gives NaN, and both come back as null.
        /// </summary>
        public static float? Divide(this float? sum, float? count)
        {
            float? result;
            if (sum == null || count == null)
            {
                return null;
            }
            else
            {
                result = sum / count;
                if (float.IsNaN(result.Value) || float.IsInfinity(result.Value))
                {
                    return null;
                }
                else
                {
                    return result;
                }
            }
        }
        
        /// <summary>
        /// Same rules for a non-nullable sum; only count can be null here.
        /// </summary>
        public static float? Divide(this float sum, float? count)
        {
            float? result;
            if (count == null)
            {
                return null;
            }
            else
            {
                result = sum / count;
                if (float.IsNaN(result.Value) || float.IsInfinity(result.Value))
                {
                    return null;
                }
                else
                {
                    return result;
                }
            }
        }
        
        /// <summary>
        /// Passes finite values through and maps null, NaN and either infinity to null.
        /// </summary>
        public static float? ToVaild(this float? data)
        {
            if (data == null || float.IsInfinity(data.Value) || float.IsNaN(data.Value))
            {
                return null;
            }
            else
            {
                return data;
            }
        }
    }
}
