/*
 * Static text-formatting helper.
 */
using System.Linq;

namespace Valvadex.Support.Format
{
    public static class Formatter
    {
        /// <summary>
        /// 주소 바이트를 "AA:BB:CC:DD:EE:FF" 형식으로
        /// </summary>
        public static string FormatMacAddress(byte[] address)
        {
            // Each byte becomes two uppercase hex digits, joined by colons. For example, { 0x0A,
            // 0xFF } gives "0A:FF", and null gives null.
            return address == null ? null : string.Join(":", address.Select(b => b.ToString("X2")));
        }
    }
}
