/*
 * Builds the spoken briefing that names the alert types that went badly. A template is picked at
 * random from a JSON list in the text resources, and its placeholder is filled with the joined
 * type names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Valvadex.Services.Alert;
using Valvadex.Services.Tts;
using Valvadex.TextResources;
using Newtonsoft.Json;

namespace Valvadex.Services.Tts
{
    public class TtsAlertBadBriefing : TtsBean
    {
        public AlertType[] Types { get; private set; }

        public TtsAlertBadBriefing(AlertType[] types, DateTime registeredTime)
        {
            Types = types ?? new AlertType[0];
            RegisteredTime = registeredTime;
        }

        public override string ToTtsString()
        {
            Random random = new Random();
            // The list is deserialized and a template picked before the empty check, so the
            // resource is parsed on every call.
            var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertBriefingBad);
            var format = list[random.Next(list.Count)];
            if (Types == null || Types.Length == 0)
            {
                return "";
            }
            else if (Types.Length == 1)
            {
                return string.Format(format, Types[0].ToTtsString());
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // For A, B, C this gives "A, B, <conjunction> C"; for two types it gives "A,
                // <conjunction> B".
                for (var i = 0; i < Types.Length; i++)
                {
                    if (i == Types.Length - 1)
                    {
                        sb.Append(", ").Append(TextResource.Tts_AlertConjunction).Append(" ");
                    }
                    else if (i > 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(Types[i].ToTtsString());


                }

                return string.Format(format, sb.ToString());
            }
        }
    }
}
