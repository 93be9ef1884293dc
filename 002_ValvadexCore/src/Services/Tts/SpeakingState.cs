/*
 * Only two states: None when idle, and Speaking while speech plays.
 */
namespace Valvadex.Core.Services.Tts
{
    public enum SpeakingState
    {
        None, Speaking
    }
}
