/*
 * Builds the spoken text for alerts that have cleared, picking a random template from a JSON list
 * resource. A single type fills a single-item template; several are joined into one phrase for a
 * multi-item template.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Valvadex.Core.Services.Alert;
using Valvadex.Core.Properties;
using Newtonsoft.Json;

namespace Valvadex.Core.Services.Tts
{
    public class TtsAlertOffBean : TtsBean
    {
        public AlertType[] Types { get; private set; }

        public TtsAlertOffBean(AlertType[] types,  System.DateTime registeredTime)
        {
            // A null array becomes empty, so ToTtsString returns an empty string instead of
            // failing.
            Types = types ?? new AlertType[0];
            this.RegisteredTime = registeredTime;
        }

        public override string ToTtsString()
        {
            var random = new System.Random();
            if (Types == null || Types.Length == 0)
            {
                return "";
            }
            if (Types.Length == 1)
            {
                // The resource is parsed as a JSON array of format strings each call, and one is
                // chosen at random.
                var ttsAlertClearSingle = JsonConvert.DeserializeObject<List<string>>(AppResources.TtsAlertClearSingle);
                return string.Format(ttsAlertClearSingle[random.Next(ttsAlertClearSingle.Count)],  Types.First().ToTtsString());
            }
            var ttsAlertClearMulti = JsonConvert.DeserializeObject<List<string>>(AppResources.TtsAlertClearMulti);
            var rt = new StringBuilder();
            // Builds a list where the conjunction resource comes before the last item, e.g. A, B,
            // C becomes "A, B, <conjunction> C" and two items become "A, <conjunction> B".
            for (var i = 0; i < Types.Length; i++)
            {
                if (i == Types.Length - 1)
                {
                    rt.Append(", ").Append(AppResources.TtsAlertConjunction).Append(" ");
                }
                else if (i > 0)
                {
                    rt.Append(", ");
                }
                rt.Append(Types[i].ToTtsString());
            }
            return string.Format(ttsAlertClearMulti[random.Next(ttsAlertClearMulti.Count)], rt.ToString());
        }
    }
}
