/*
 * Takes speech requests through PushTts and reports Speaking or None through SpeakingStateEvent.
 */
namespace Valvadex.Services.Tts
{
    public interface ITextToSpeech
    {
        event System.EventHandler<SpeakingState> SpeakingStateEvent;
        void PushTts(TtsBean bean);
    }

    public enum SpeakingState
    {
        None,
        Speaking
    }
}
