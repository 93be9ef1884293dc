using System.Text.RegularExpressions;

namespace Valvadex.Support.Language
{
    /// <summary>
    /// 괄호로 쓴 조사 "은(는)", "이(가)", "을(를)", "과(와)", "아(야)", "(으)로" 를 앞 글자의 받침에 맞는 하나로 바꾼다
    /// </summary>
    public static class KoreanPostPosition
    {
        // 받침이 있을 때의 조사, 없을 때의 조사
        private static readonly string[,] Josa =
        {
            { "은", "는" }, { "이", "가" }, { "을", "를" }, { "과", "와" }, { "아", "야" }, { "으로", "로" }
        };

        // 숫자를 읽을 때 끝 글자: 영 일 이 삼 사 오 육 칠 팔 구
        private const string DigitReadings = "영일이삼사오육칠팔구";

        public static string ReplaceJosa(string message)
        {
            for (var i = 0; i < Josa.GetLength(0); i++)
            {
                var withFinal = Josa[i, 0];
                var withoutFinal = Josa[i, 1];
                // Matches one character followed by "X(Y)", "Y(X)" or "(first letter of X)Y". A
                // particle at the very start of the text has no preceding character, so it stays
                // unchanged.
                var pattern = "(.)(" + Regex.Escape(withFinal + "(" + withoutFinal + ")") + "|" + Regex.Escape(withoutFinal + "(" + withFinal + ")")
                              + "|" + Regex.Escape("(" + withFinal.Substring(0, 1) + ")" + withoutFinal) + ")";
                message = Regex.Replace(message, pattern, match =>
                {
                    var last = match.Groups[1].Value[0];
                    var final = FinalConsonant(last);
                    // A syllable ending in ㄹ (index 8) takes "로", not "으로". For example, "서울(으)로"
                    // becomes "서울로".
                    var useWithFinal = withFinal == "으로" ? final != 0 && final != 8 : final != 0;
                    return match.Groups[1].Value + (useWithFinal ? withFinal : withoutFinal);
                });
            }

            return message;
        }

        // 종성 번호 (0 = 받침 없음, 8 = ㄹ)
        private static int FinalConsonant(char c)
        {
            if (c >= '0' && c <= '9')
            {
                // A digit is judged by its Korean reading. For example, 3 is read as 삼, so "3은(는)"
                // becomes "3은".
                c = DigitReadings[c - '0'];
            }

            // In Unicode Hangul syllables, the offset from '가' mod 28 gives the final-consonant
            // index. Any other character counts as having no final consonant.
            return c >= '가' && c <= '힣' ? (c - '가') % 28 : 0;
        }
    }
}
