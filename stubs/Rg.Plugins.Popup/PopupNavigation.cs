// Stand-in for Rg.Plugins.Popup (not served here): the popup stack above the current page; the host shows its top.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        [Obsolete("Use PopupNavigation.Instance")]
        public static Task PushAsync(PopupPage page, bool animate = true)
        {
            return Instance.PushAsync(page, animate);
        }

        [Obsolete("Use PopupNavigation.Instance")]
        public static Task PopAsync(bool animate = true)
        {
            return Instance.PopAsync(animate);
        }

        /// <summary>Pushing shows the page (Appearing, then the end of the appearing animation); popping hides it (Disappearing).
        /// Popping an empty stack or removing a page that is not shown does nothing.</summary>
        private sealed class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> _stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack
            {
                get
                {
                    lock (_stack)
                    {
                        return _stack.ToList();
                    }
                }
            }

            /// <summary>
            /// The animate argument is ignored and the returned task is already complete, whereas
            /// the plugin adds the page to the platform and waits for its Animation before the task
            /// ends.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                lock (_stack)
                {
                    if (_stack.Contains(page))
                    {
                        throw new InvalidOperationException("The page has been pushed already.");
                    }
                    _stack.Add(page);
                }
                if (page.Parent == null)
                {
                    page.Parent = Application.Current;
                }
                page.SendAppearing();
                page.SendAppearingAnimationEnd();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                PopupPage top;
                lock (_stack)
                {
                    top = _stack.LastOrDefault();
                }
                return top == null ? Task.CompletedTask : RemovePageAsync(top, animate);
            }

            public async Task PopAllAsync(bool animate = true)
            {
                foreach (var page in PopupStack.Reverse())
                {
                    await RemovePageAsync(page, animate);
                }
            }

            /// <summary>
            /// Here too the animate argument is ignored; the plugin plays the page's disappearing
            /// animation before it removes the page.
            /// </summary>
            public Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                bool removed;
                lock (_stack)
                {
                    removed = _stack.Remove(page);
                }
                if (removed)
                {
                    page.SendDisappearing();
                    if (page.Parent == Application.Current)
                    {
                        page.Parent = null;
                    }
                }
                return Task.CompletedTask;
            }
        }
    }
}
