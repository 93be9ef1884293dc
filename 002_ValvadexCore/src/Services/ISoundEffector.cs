/*
 * Plays two beeps: an alert-on beep and an alert-finished beep.
 */
namespace Valvadex.Core.Services
{
    public interface ISoundEffector
    {
        void PlayAlertOnBeep();
        void PlayAlertFinishedBeep();
    }
}
