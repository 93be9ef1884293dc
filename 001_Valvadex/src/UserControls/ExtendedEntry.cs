/*
 * An Entry subclass that adds no members or behaviour of its own.
 */
namespace Valvadex.UserControls
{
    using Xamarin.Forms;

    public class ExtendedEntry : Entry
    {
        public ExtendedEntry()
        {

        }
    }
}
