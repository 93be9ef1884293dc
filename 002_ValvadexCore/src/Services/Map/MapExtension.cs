/*
 * Reports the map type held in a static field shared by every instance.
 */
namespace Valvadex.Core.Services.Map
{
    public class MapExtension: IMapExtension
    {
        /// <summary>
        /// Being static, an assignment here changes the result of GetMapType for every instance.
        /// </summary>
        public static SupportedMapType MapType = SupportedMapType.Google;
        public SupportedMapType GetMapType()
        {
            return MapType;
        }

    }
}
