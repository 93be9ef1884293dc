/*
 * Builds the spoken message that alert types have cleared. A single type uses one template list,
 * filled with that type's name. Several types use a separate list, filled with the names joined by
 * commas and a conjunction. No types yields an empty string, and templates are picked at random on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Valvadex.Services.Alert;
using Valvadex.TextResources;
using Newtonsoft.Json;

namespace Valvadex.Services.Tts
{
    public class TtsAlertOffBean : TtsBean
    {
        public AlertType[] Types { get; private set; }

        public TtsAlertOffBean(AlertType[] types, DateTime registeredTime)
        {
            // A null array becomes empty, so later code sees Length 0 instead of null.
            Types = types ?? new AlertType[0];
            RegisteredTime = registeredTime;
        }

        public override string ToTtsString()
        {
            Random random = new Random();
            if (Types == null || Types.Length == 0)
            {
                return "";
            }
            else if (Types.Length == 1)
            {
                var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertClearSingle);
                var format = list[random.Next(list.Count)];
                return string.Format(format, Types.First().ToTtsString());
            }
            else
            {
                var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertClearMulti);
                var format = list[random.Next(list.Count)];
                StringBuilder sb = new StringBuilder();
                // Three types A, B, C join as "A, B, <conjunction> C".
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
