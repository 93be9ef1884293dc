using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Valvadex.Support.Extensions
{
    public static class StringExtension
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public static bool IsEmailFormat(this string value)
        {
            // Trimmed so surrounding whitespace does not fail the match.
            return value != null && EmailRegex.IsMatch(value.Trim());
        }

        /// <summary>
        /// 비밀번호에 쓸 수 없는 문자 (공백, ASCII가 아닌 문자) 를 중복 없이 돌려준다
        /// </summary>
        public static string GetUnsupportedPasswordChars(this string value)
        {
            // Keeps everything outside printable ASCII '!'..'~': space, control characters and
            // non-ASCII. Null gives an empty string.
            return new string((value ?? string.Empty).Where(c => c < '!' || c > '~').Distinct().ToArray());
        }

        /// <summary>
        /// base64url (토큰의 payload 처럼 '-', '_' 를 쓰고 '=' 패딩이 없는) 문자열을 바이트로 돌려준다
        /// </summary>
        public static byte[] FromBase64Url(this string value)
        {
            var base64 = value.Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of 4. Length 22 gets "==", 23 gets "=", and 24 gets nothing.
            return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
        }
    }
}
