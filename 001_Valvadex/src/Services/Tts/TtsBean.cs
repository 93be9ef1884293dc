using System;

namespace Valvadex.Services.Tts
{
    /// <summary>
    /// Base class of tts bean
    /// </summary>
    public abstract class TtsBean
    {
        /// <summary>
        /// Defaults to creation time in UTC. Subclasses that take a time in their constructor
        /// overwrite it.
        /// </summary>
        public DateTime RegisteredTime { get; set; } = DateTime.UtcNow;
        public abstract string ToTtsString();
    }
}
