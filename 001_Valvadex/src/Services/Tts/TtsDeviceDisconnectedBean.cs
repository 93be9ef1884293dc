/*
 * Returns the fixed device-disconnected sentence from the text resources, with no template choice
 * or formatting.
 */
using Valvadex.Services.Tts;
using Valvadex.TextResources;

namespace Valvadex.Services.Tts
{
    public class TtsDeviceDisconnectedBean : TtsBean
    {
        public override string ToTtsString()
        {
            return TextResource.Tts_DeviceDisconnected;
        }
    }
}
