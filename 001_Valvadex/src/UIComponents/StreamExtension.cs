/*
 * Reads a whole stream into a byte array.
 */
using System.IO;

namespace Valvadex.UIComponents
{
    public static class StreamExtension
    {
        public static byte[] ToBytes(this Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Copies from the stream's current position to its end. The caller still owns and
                // disposes the stream.
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
