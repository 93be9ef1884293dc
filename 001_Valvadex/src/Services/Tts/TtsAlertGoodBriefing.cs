/*
 * Returns one sentence chosen at random from the JSON list of good-briefing templates in the text
 * resources, spoken as is with no placeholder filled.
 */
using System;
using System.Collections.Generic;
using Valvadex.Services.Tts;
using Valvadex.TextResources;
using Newtonsoft.Json;

namespace Valvadex.Services.Tts
{
    public class TtsAlertGoodBriefing : TtsBean
    {
        public TtsAlertGoodBriefing(DateTime registeredTime)
        {
            RegisteredTime = registeredTime;
        }

        public override string ToTtsString()
        {
            Random random = new Random();
            var list = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertBriefingGood);
            var format = list[random.Next(list.Count)];
            return format;
        }
    }
}
