/*
 * Declares a contract for request objects that render themselves as JSON text.
 */
namespace BranoLia.Bean
{
    public interface IRequestBean
    {
        /// <summary>
        /// Each implementing class supplies its own serialization.
        /// </summary>
        string ToJsonString();
    }
}
