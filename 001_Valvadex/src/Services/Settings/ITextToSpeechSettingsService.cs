using System.Threading.Tasks;

namespace Valvadex.Services.Settings
{
    // This allows the user to play the test sound, check whether the TTS engine is installed, and go to the TTS engine settings.
    public interface ITextToSpeechSettingsService
    {
        string GetCurrentTtsEngine();
        void OpenTtsSettings();
        /// <summary>
        /// Only TestTts returns a Task; the other two members return directly.
        /// </summary>
        Task TestTts();
    }
}
