/*
 * Builds the spoken text for a newly raised alert: the alert type selects a JSON list resource of
 * phrases, and one is picked at random. For Speed, HeadAngle and Symmetry the sign of Weight
 * chooses between two resources; the other types ignore Weight.
 */
using Valvadex.Core.Services.Alert;
using Valvadex.Core.Properties;
using Newtonsoft.Json;

namespace Valvadex.Core.Services.Tts
{
    public class TtsAlertOnBean : TtsBean
    {
        public AlertType Type { get; private set; }
        /// <summary>
        /// Only its sign is read: zero or above selects the first resource of a pair, negative
        /// selects the second.
        /// </summary>
        public double Weight { get; private set; }

        public TtsAlertOnBean(AlertType type, System.DateTime registeredTime, double weight)
        {
            Type = type;
            this.RegisteredTime = registeredTime;
            Weight = weight;
        }

        public override string ToTtsString()
        {
            // A new Random is created on each call, and each case parses its resource again.
            var random = new System.Random();
            switch (Type)
            {
                case AlertType.Speed:
                    // Weight chooses the pace resource; the variable holds whichever list was
                    // selected, high or low.
                    var ttsAlertPaceHigh = JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(Weight >= 0 ? AppResources.TtsAlertPaceHigh : AppResources.TtsAlertPaceLow);
                    return ttsAlertPaceHigh[random.Next(ttsAlertPaceHigh.Count)];
                case AlertType.Cadence:
                    var ttsAlertCadenceLow = JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(AppResources.TtsAlertCadenceLow);
                    return ttsAlertCadenceLow[random.Next(ttsAlertCadenceLow.Count)];
                case AlertType.Ilr:
                    var ttsAlertShockHigh = JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(AppResources.TtsAlertShockHigh);
                    return ttsAlertShockHigh[random.Next(ttsAlertShockHigh.Count)];
                case AlertType.HeadAngle:
                    var ttsAlertHeadAngleHigh = JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(Weight >= 0 ? AppResources.TtsAlertHeadAngleHigh : AppResources.TtsAlertHeadAngleLow);
                    return ttsAlertHeadAngleHigh[random.Next(ttsAlertHeadAngleHigh.Count)];
                case AlertType.StepWidth:
                    var ttsAlertStepWidthHigh = JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(AppResources.TtsAlertStepWidthHigh);
                    return ttsAlertStepWidthHigh[random.Next(ttsAlertStepWidthHigh.Count)];
                case AlertType.VerticalOscillation:
                    var ttsAlertVoHigh = JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(AppResources.TtsAlertVoHigh);
                    return ttsAlertVoHigh[random.Next(ttsAlertVoHigh.Count)];
                case AlertType.Symmetry:
                    var ttsAlertSymmetryLeft = JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(Weight >= 0 ? AppResources.TtsAlertSymmetryLeft : AppResources.TtsAlertSymmetryRight);
                    return ttsAlertSymmetryLeft[random.Next(ttsAlertSymmetryLeft.Count)];
                // Alert types without a case produce an empty string.
                default:
                    return "";
            }
        }
    }
}
