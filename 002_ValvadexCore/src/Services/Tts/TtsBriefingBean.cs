/*
 * Formats an end-of-session briefing from distance, record time and average pace.
 */
using Valvadex.Core.Support.Math;
using Valvadex.Core.Properties;

namespace Valvadex.Core.Services.Tts
{
    public class TtsBriefingBean : TtsBean
    {
        public Distance Distance { get; set; }
        public System.TimeSpan RecordTime { get; set; }
        public System.TimeSpan AveragePace { get; set; }

        public override string ToTtsString()
        {
            // Values are truncated, e.g. 5.8 km says 5, and 1 h 5 min 30 s says 65 minutes 30
            // seconds; pace hours are dropped.
            return string.Format(AppResources.TtsBriefingForm, (int)Distance.ToKiloMeter(), (int)RecordTime.TotalMinutes, RecordTime.Seconds, AveragePace.Minutes, AveragePace.Seconds);
        }
    }
}
