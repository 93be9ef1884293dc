// Stand-in for Acr.UserDialogs (not served here): dialogs answered by the host through the Forms stand-in's dialog registry.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        None,
        Black
    }

    public interface IUserDialogs
    {
        IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);

        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();

        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new HostDialogs();

        /// <summary>
        /// A loading indicator is an open "loading" entry in the dialog registry (no buttons, nobody awaits it);
        /// hiding it answers the entry with null, which closes it. One indicator at a time, as on the phone.
        /// An action sheet is an "actionsheet" entry whose buttons are the destructive one (when given), the others and cancel, as Forms' own action sheet;
        /// the host answers with the text of the chosen button.
        /// </summary>
        private sealed class HostDialogs : IUserDialogs
        {
            private readonly object _lock = new object();
            private DialogRequest _loading;

            public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
            {
                if (show)
                {
                    ShowLoading(title, maskType);
                }
                return new LoadingScope(this);
            }

            public void ShowLoading(string title = null, MaskType? maskType = null)
            {
                var request = Dialogs.Show("loading", title, null);
                lock (_lock)
                {
                    var old = _loading;
                    _loading = request;
                    old?.Answer(null);
                }
            }

            public void HideLoading()
            {
                DialogRequest request;
                lock (_lock)
                {
                    request = _loading;
                    _loading = null;
                }
                request?.Answer(null);
            }

            public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
            {
                var all = new[] { destructive }.Concat(buttons ?? new string[0]).Concat(new[] { cancel }).Where(b => b != null).ToArray();
                var request = Dialogs.Show("actionsheet", title, null, all);
                using (cancelToken?.Register(() => request.Answer(cancel)))
                {
                    return await request.Result;
                }
            }
        }

        private sealed class LoadingScope : IDisposable
        {
            private HostDialogs _owner;

            public LoadingScope(HostDialogs owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref _owner, null)?.HideLoading();
            }
        }
    }
}
