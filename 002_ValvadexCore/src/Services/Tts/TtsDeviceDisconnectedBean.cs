/*
 * Returns the fixed resource text for a disconnected device.
 */
using Valvadex.Core.Properties;

namespace Valvadex.Core.Services.Tts
{
    public class TtsDeviceDisconnectedBean : TtsBean
    {
        public override string ToTtsString()
        {
            return AppResources.TtsDeviceDisconnected;
        }
    }
}
