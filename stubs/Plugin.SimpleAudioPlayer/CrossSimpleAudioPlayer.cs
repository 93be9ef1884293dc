// Stand-in for Xam.Plugin.SimpleAudioPlayer (not served here): nothing sounds; the player keeps its state for the host to show.
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Loop { get; set; }

        bool IsPlaying { get; }

        bool Load(Stream audioStream);

        void Play();

        void Stop();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new RecordingPlayer();

        private sealed class RecordingPlayer : ISimpleAudioPlayer
        {
            private long _loadedLength = -1;

            public bool Loop { get; set; }

            public bool IsPlaying { get; private set; }

            public bool Load(Stream audioStream)
            {
                if (audioStream == null)
                {
                    return false;
                }
                Stop();
                _loadedLength = audioStream.CanSeek ? audioStream.Length : 0;
                return true;
            }

            public void Play()
            {
                // Only sets the flag; no sound plays, unlike the plugin, which starts playback of
                // the loaded audio.
                IsPlaying = _loadedLength >= 0;
            }

            public void Stop()
            {
                IsPlaying = false;
            }
        }
    }
}
