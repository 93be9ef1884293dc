/*
 * Builds every alert speech bean, both with all seven alert types and with just the first, plus an
 * on-alert bean for each type with the third argument given as 1 and as -1, and checks that each
 * spoken string is not blank and keeps no token brace.
 */
using System;
using System.Collections.Generic;
using Valvadex.Services.Alert;
using Valvadex.Services.Tts;
using Xunit;

namespace Valvadex.Tests
{
    // The speech strings the beans read as JSON lists of phrases parse and fill their tokens.
    public class ResourceTests
    {
        [Fact]
        public void EveryAlertSpeechParsesAsItsBeanReadsIt()
        {
            var types = new[] { AlertType.HeadAngle, AlertType.VerticalOscillation, AlertType.StepWidth, AlertType.Shock, AlertType.Symmetry, AlertType.Cadence, AlertType.Pace };
            var now = DateTime.UtcNow;
            // types[..1] is a one-element array holding only HeadAngle, so the bad-briefing and
            // off beans are tried with a single type as well as seven.
            var beans = new List<TtsBean> { new TtsAlertGoodBriefing(now), new TtsAlertBadBriefing(types, now), new TtsAlertBadBriefing(types[..1], now),
                new TtsAlertOffBean(types, now), new TtsAlertOffBean(types[..1], now) };
            foreach (var type in types)
            {
                beans.Add(new TtsAlertOnBean(type, now, 1));
                beans.Add(new TtsAlertOnBean(type, now, -1));
            }
            for (var i = 0; i < 20; i++) // each bean speaks one of its phrases at random
            {
                foreach (var bean in beans)
                {
                    var text = bean.ToTtsString();
                    Assert.False(string.IsNullOrWhiteSpace(text), bean.GetType().Name);
                    // A "{" left in the text means a token was not filled.
                    Assert.DoesNotContain("{", text);
                }
            }
        }
    }
}
