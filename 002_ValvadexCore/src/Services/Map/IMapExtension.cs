/*
 * Reports which SupportedMapType a map extension implementation targets.
 */
namespace Valvadex.Core.Services.Map
{
    public interface IMapExtension
    {
        SupportedMapType GetMapType();
    }
}
