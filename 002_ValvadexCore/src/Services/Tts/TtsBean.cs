/*
 * Base for spoken messages, each carrying the time it was registered.
 */
namespace Valvadex.Core.Services.Tts
{
    public abstract class TtsBean
    {
        /// <summary>
        /// Defaults to the UTC creation time; subclasses may overwrite it.
        /// </summary>
        public System.DateTime RegisteredTime { get; set; } = System.DateTime.UtcNow;

        public abstract string ToTtsString();
    }
}
