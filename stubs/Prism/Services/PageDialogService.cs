// Stand-in for Prism.Services.IPageDialogService (Prism.Forms 7.x, not served here): alerts and action sheets answered by the host.
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);

        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);

        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
    }

    public class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return Dialogs.Show("alert", title, message, cancelButton).Result;
        }

        public async Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            var answer = await Dialogs.Show("alert", title, message, acceptButton, cancelButton).Result;
            return answer == acceptButton;
        }

        public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
        {
            var buttons = new[] { destroyButton }.Concat(otherButtons ?? new string[0]).Concat(new[] { cancelButton }).ToArray();
            return Dialogs.Show("actionsheet", title, null, buttons).Result;
        }
    }
}
