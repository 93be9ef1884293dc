/*
 * NavigationPage subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public class RootNavigationPage : NavigationPage
    {
    }
}
