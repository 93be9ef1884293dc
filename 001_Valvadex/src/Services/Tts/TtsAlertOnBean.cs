/*
 * Turns a single alert into a spoken warning. The alert type selects which JSON template list in
 * the text resources to use. For head angle, symmetry and pace, the sign of Weight picks between
 * two lists. One entry is then chosen at random, and types without a case give an empty string.
 */
using System;
using System.Collections.Generic;
using Valvadex.Services.Alert;
using Valvadex.Services.Tts;
using Valvadex.TextResources;
using Newtonsoft.Json;

namespace Valvadex.Services.Tts
{
    public class TtsAlertOnBean : TtsBean
    {
        public AlertType Type { get; private set; }
        /// <summary>
        /// Signed value that only matters for the three direction-dependent types; the other cases
        /// ignore it.
        /// </summary>
        public double Weight { get; private set; }

        public TtsAlertOnBean(AlertType type, DateTime registeredTime, double weight)
        {
            Type = type;
            RegisteredTime = registeredTime;
            Weight = weight;
        }

        public override string ToTtsString()
        {
            Random random = new Random();
            switch (Type)
            {
                case AlertType.Cadence:
                {
                    var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertCadenceLow);
                    return list[random.Next(list.Count)];
                }
                case AlertType.Shock:
                {
                    var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertShockHigh);
                    return list[random.Next(list.Count)];
                }
                case AlertType.HeadAngle:
                {
                    // A Weight of zero or more picks the high list; a negative Weight picks the
                    // low one.
                    var list = JsonConvert.DeserializeObject<List<string>>(Weight >= 0 ? TextResource.Tts_AlertHeadAngleHigh : TextResource.Tts_AlertHeadAngleLow);
                    return list[random.Next(list.Count)];
                }
                case AlertType.StepWidth:
                {
                    var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertStepWidthHigh);
                    return list[random.Next(list.Count)];
                }
                case AlertType.VerticalOscillation:
                {
                    var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertVoHigh);
                    return list[random.Next(list.Count)];
                }
                case AlertType.Symmetry:
                {
                    // Here zero goes the other way: a Weight of 0 or less picks the left list, and
                    // above 0 picks the right.
                    var list = JsonConvert.DeserializeObject<List<string>>(Weight <= 0 ? TextResource.Tts_AlertSymmetryLeft : TextResource.Tts_AlertSymmetryRight);
                    return list[random.Next(list.Count)];
                }
                case AlertType.Pace:
                {
                    // As with head angle, a Weight of exactly 0 counts as high.
                    var list = JsonConvert.DeserializeObject<List<string>>(Weight >= 0 ? TextResource.Tts_AlertPaceHigh : TextResource.Tts_AlertPaceLow);
                    return list[random.Next(list.Count)];
                }
                // Any other AlertType yields an empty string, so nothing meaningful is spoken.
                default:
                    return "";
            }
        }
    }
}
