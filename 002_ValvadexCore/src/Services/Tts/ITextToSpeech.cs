/*
 * Accepts TtsBean items through PushTts and reports the speaking state through an event.
 */
using System;

namespace Valvadex.Core.Services.Tts
{
    public interface ITextToSpeech
    {
        event EventHandler<SpeakingState> SpeakingStateEvent;

        void PushTts(TtsBean bean);
    }
}
