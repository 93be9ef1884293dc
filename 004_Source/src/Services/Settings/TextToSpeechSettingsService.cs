/*
 * Reports the label of the default speech engine, opens the system speech settings screen, and
 * plays a sample briefing through the app's own queued speech service.
 */
using Android.App;
using Android.Content;
using Valvadex.Services.Settings;
using System.Threading.Tasks;

namespace Valvadex.Droid.Services.Settings
{
    public class TextToSpeechSettingsService : ITextToSpeechSettingsService
    {
        /// <summary>
        /// Creates a separate engine instance with no init listener and matches each installed
        /// engine's name against the default; returns null when no entry matches, for example when
        /// no engine is installed.
        /// </summary>
        public string GetCurrentTtsEngine()
        {
            global::Android.Speech.Tts.TextToSpeech tts = new global::Android.Speech.Tts.TextToSpeech(Application.Context,null);
           foreach (global::Android.Speech.Tts.TextToSpeech.EngineInfo engine in tts.Engines)
            {
                if (engine.Name == tts.DefaultEngine)
                {
                    return engine.Label;
                }
            }
            return null;
        }
        
        public void OpenTtsSettings()
        {
            Xamarin.Forms.Forms.Context.StartActivity(new Intent("com.android.settings.TTS_SETTINGS"));
        }

        /// <summary>
        /// TTS test
        /// </summary>
        /// <returns></returns>
        public async Task TestTts()
        {
            // A fresh speaker is built for every test, and the briefing is stamped with the
            // current time.
            var MyTTS = new Valvadex.Droid.Services.Tts.TextToSpeech();
            await Task.Delay(500);// tts.Tts.TextToSpeech.mInit==false... 바로실행시하면 대화면 에러남

            MyTTS.PushTts(new Valvadex.Services.Tts.TtsAlertGoodBriefing(System.DateTime.Now));

        }
    }
}
