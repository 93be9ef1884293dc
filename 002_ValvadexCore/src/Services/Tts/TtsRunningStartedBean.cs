/*
 * Returns the fixed resource text for starting a run.
 */
using Valvadex.Core.Properties;

namespace Valvadex.Core.Services.Tts
{
    public class TtsRunningStartedBean : TtsBean
    {
        public override string ToTtsString()
        {
            return AppResources.TtsRunningStarted;
        }
    }
}
