using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Theme
{
    public partial class BaseTheme : ResourceDictionary
    {
    }
}
