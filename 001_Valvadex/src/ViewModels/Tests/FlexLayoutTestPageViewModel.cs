/*
 * Bindable view model with no state or commands, backing a flex layout test page.
 */
using Prism.Mvvm;

namespace Valvadex.ViewModels.Tests
{
    public class FlexLayoutTestPageViewModel : BindableBase
    {
        public FlexLayoutTestPageViewModel()
        {

        }
    }
}
