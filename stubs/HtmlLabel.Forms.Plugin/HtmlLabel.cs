// Stand-in for Xam.Plugin.HtmlLabel 3.x (not served here): a Label whose Text holds HTML.
namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Xamarin.Forms.Label
    {
    }
}
