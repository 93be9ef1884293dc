/*
 * Reads and sets the current locale as a CultureInfo.
 */
using System.Globalization;

namespace Valvadex.Core.Support.i18n
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);
    }
}
