/*
 * Returns the fixed running-started sentence from the text resources, unchanged on every call.
 */
using Valvadex.Services.Tts;
using Valvadex.TextResources;

namespace Valvadex.Services.Tts
{
    public class TtsRunningStartedBean : TtsBean
    {
        public override string ToTtsString()
        {
            return TextResource.Tts_RunningStarted;
        }
    }
}
