/*
 * Formats the spoken progress briefing from Distance, RecordTime and AveragePace. The milestone
 * preferences pick one of four templates: whole or half kilometres, or whole or half miles. Any
 * other milestone type returns an empty string. Record time is spoken as total minutes plus the
 * seconds part, so 1 h 15 min 30 s reads as 75 and 30.
 */
using System;
using Valvadex.Services.Preferences;
using Valvadex.Support.Math;
using Valvadex.TextResources;

namespace Valvadex.Services.Tts
{
    public class TtsBriefingBean : TtsBean
    {
        public Distance Distance { get; set; }
        public TimeSpan RecordTime { get; set; }
        public TimeSpan AveragePace { get; set; }

        public override string ToTtsString()
        {
            if (PreferencesHelper.MilestoneType == 1) //Km
            {
                if (PreferencesHelper.MilestoneValue == 0) //500m
                {
                    // The second value is the tenths digit: 2750 m gives 2 km, and Truncate(27.5)
                    // - 20 = 7.
                    return string.Format(TextResource.Tts_BriefingFormHalfKilo,
                        (int) Distance.ToKiloMeter(), System.Math.Truncate(Distance.ToMeter() / 100) - (int) Distance.ToKiloMeter() * 10,
                        (int) RecordTime.TotalMinutes, RecordTime.Seconds,
                        AveragePace.Minutes, AveragePace.Seconds);
                }
                else // 1000m
                {
                    return string.Format(TextResource.Tts_BriefingForm,
                        (int) Distance.ToKiloMeter(),
                        (int) RecordTime.TotalMinutes, RecordTime.Seconds,
                        AveragePace.Minutes, AveragePace.Seconds);
                }
            }
            else if (PreferencesHelper.MilestoneType == 2)
            {
                // Only milestone value 2 uses the half-mile form; any other value falls back to
                // whole miles.
                if (PreferencesHelper.MilestoneValue == 2)
                {
                    // Tenths of a mile work the same way: 3.46 mi gives 3, and Truncate(34.6) - 30
                    // = 4.
                    return string.Format(TextResource.Tts_BriefingFormHalfMile,
                        (int) Distance.ToMiles(), System.Math.Truncate(Distance.ToMiles() * 10) - (int) Distance.ToMiles() * 10,
                        (int) RecordTime.TotalMinutes, RecordTime.Seconds,
                        AveragePace.Minutes, AveragePace.Seconds);
                }
                else
                {
                    return string.Format(TextResource.Tts_BriefingFormMile, (int) Distance.ToMiles(),
                        (int) RecordTime.TotalMinutes, RecordTime.Seconds,
                        AveragePace.Minutes, AveragePace.Seconds);
                }
            }

            return "";
        }
    }
}
