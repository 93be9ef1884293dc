// Stand-in for Mono.Android's Android.Media (not served here): an AudioManager that grants every audio focus request.
using Android.Content;

namespace Android.Media
{
    /// <summary>
    /// Audio attributes and focus requests are built without keeping any setting, and the audio
    /// manager answers every focus request and every abandonment with Granted, never calling a
    /// focus change listener.
    /// </summary>
    public enum AudioFocus
    {
        GainTransientMayDuck = 3
    }

    public enum AudioFocusRequest
    {
        Failed = 0,
        Granted = 1,
        Delayed = 2
    }

    public enum Stream
    {
        Music = 3
    }

    public class AudioAttributes : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder SetLegacyStreamType(Stream streamType)
            {
                return this;
            }

            public AudioAttributes Build()
            {
                return new AudioAttributes();
            }
        }
    }

    public class AudioFocusRequestClass : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(AudioFocus focusGain)
            {
            }

            public Builder SetOnAudioFocusChangeListener(AudioManager.IOnAudioFocusChangeListener listener)
            {
                return this;
            }

            public Builder SetAudioAttributes(AudioAttributes attributes)
            {
                return this;
            }

            public AudioFocusRequestClass Build()
            {
                return new AudioFocusRequestClass();
            }
        }
    }

    public sealed class AudioManager : Java.Lang.Object
    {
        internal AudioManager()
        {
        }

        public interface IOnAudioFocusChangeListener
        {
            void OnAudioFocusChange(AudioFocus focusChange);
        }

        public AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener listener, Stream streamType, AudioFocus durationHint)
        {
            return AudioFocusRequest.Granted;
        }

        public AudioFocusRequest RequestAudioFocus(AudioFocusRequestClass focusRequest)
        {
            return AudioFocusRequest.Granted;
        }

        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener listener)
        {
            return AudioFocusRequest.Granted;
        }

        public AudioFocusRequest AbandonAudioFocusRequest(AudioFocusRequestClass focusRequest)
        {
            return AudioFocusRequest.Granted;
        }
    }
}
