/*
 * Styles a settings list row can take, such as error, hyperlink or disabled.
 */
namespace Valvadex.UIComponents
{
    public enum SettingsItemType
    {
        Normal,
        Error,
        Confirm,
        Hyperlink,
        Disabled,
        Profile,
        Accent,
    }
}
