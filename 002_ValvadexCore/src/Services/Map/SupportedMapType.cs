/*
 * The two map providers the code can target: Baidu and Google.
 */
namespace Valvadex.Core.Services.Map
{
    public enum SupportedMapType
    {
        Baidu,
        Google,
    }
}
