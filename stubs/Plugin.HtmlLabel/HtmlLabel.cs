// Stand-in for Xam.Plugin.HtmlLabel 2.x (not served here): a Label whose Text holds HTML.
namespace Plugin.HtmlLabel
{
    public class HtmlLabel : Xamarin.Forms.Label
    {
    }
}
