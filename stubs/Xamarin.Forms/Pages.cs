// Stand-in for Xamarin.Forms (not served here): application, pages, navigation stacks and dialogs answered by the host.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Imitates the Xamarin.Forms application and page classes in memory. Pages move between a main
    /// page, a modal stack on the Application and a stack in each NavigationPage, and each move
    /// raises the Appearing and Disappearing callbacks in order. Alerts, action sheets and prompts
    /// become DialogRequest objects in the static Dialogs list, and they stay pending until the
    /// host or a test answers or cancels them. Host code drives the lifecycle through the Send
    /// methods, and nothing is drawn or animated.
    /// </summary>
    public class Application : Element
    {
        private static Application _current;
        private readonly List<Page> _modalStack = new List<Page>();
        private ResourceDictionary _resources;
        private Page _mainPage;

        public Application()
        {
            _current = this;
        }

        public static Application Current
        {
            get { return _current; }
            set { _current = value; }
        }

        public event EventHandler<Page> PageAppearing;

        public event EventHandler<Page> PageDisappearing;

        public event EventHandler<ModalPushedEventArgs> ModalPushed;

        public event EventHandler<ModalPoppedEventArgs> ModalPopped;

        public Page MainPage
        {
            get
            {
                return _mainPage;
            }
            set
            {
                if (ReferenceEquals(_mainPage, value))
                {
                    return;
                }
                OnPropertyChanging();
                var old = _mainPage;
                var visibleOld = _modalStack.Count == 0;
                if (old != null)
                {
                    if (visibleOld)
                    {
                        old.SendDisappearing();
                    }
                    RemoveLogicalChild(old);
                }
                _mainPage = value;
                if (value != null)
                {
                    AddLogicalChild(value);
                    if (_modalStack.Count == 0)
                    {
                        value.SendAppearing();
                    }
                }
                OnPropertyChanged();
            }
        }

        public ResourceDictionary Resources
        {
            get
            {
                if (_resources == null)
                {
                    Resources = new ResourceDictionary();
                }
                return _resources;
            }
            set
            {
                if (_resources != null)
                {
                    _resources.ValuesChanged -= OnOwnResourcesChanged;
                }
                _resources = value;
                if (_resources != null)
                {
                    _resources.ValuesChanged += OnOwnResourcesChanged;
                }
                OnResourcesChanged();
            }
        }

        internal override ResourceDictionary OwnResources => _resources;

        private void OnOwnResourcesChanged(object sender, EventArgs e)
        {
            OnResourcesChanged();
        }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Returns a finished task without writing Properties anywhere. Xamarin.Forms persists the
        /// dictionary so that it is restored on the next launch; here Properties starts empty on
        /// each run.
        /// </summary>
        public Task SavePropertiesAsync()
        {
            return Task.CompletedTask;
        }

        public IReadOnlyList<Page> ModalStack => _modalStack;

        /// <summary>The page the user sees: the top modal page, else the main page.</summary>
        public Page VisiblePage => _modalStack.Count > 0 ? _modalStack[_modalStack.Count - 1] : _mainPage;

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected internal virtual void OnAppLinkRequestReceived(Uri uri)
        {
        }

        /// <summary>Host hook: the app started.</summary>
        public void SendStart()
        {
            OnStart();
        }

        /// <summary>Host hook: the app went to the background.</summary>
        public void SendSleep()
        {
            OnSleep();
        }

        /// <summary>Host hook: the app came back to the foreground.</summary>
        public void SendResume()
        {
            OnResume();
        }

        /// <summary>Host hook: an app link was opened.</summary>
        public void SendOnAppLinkRequestReceived(Uri uri)
        {
            OnAppLinkRequestReceived(uri);
        }

        internal void OnPageAppearing(Page page)
        {
            PageAppearing?.Invoke(this, page);
        }

        internal void OnPageDisappearing(Page page)
        {
            PageDisappearing?.Invoke(this, page);
        }

        internal Task PushModalAsync(Page page)
        {
            var covered = VisiblePage;
            _modalStack.Add(page);
            AddLogicalChild(page);
            covered?.SendDisappearing();
            ModalPushed?.Invoke(this, new ModalPushedEventArgs(page));
            page.SendAppearing();
            return Task.CompletedTask;
        }

        internal Task<Page> PopModalAsync()
        {
            if (_modalStack.Count == 0)
            {
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            }
            var page = _modalStack[_modalStack.Count - 1];
            _modalStack.RemoveAt(_modalStack.Count - 1);
            page.SendDisappearing();
            RemoveLogicalChild(page);
            ModalPopped?.Invoke(this, new ModalPoppedEventArgs(page));
            VisiblePage?.SendAppearing();
            return Task.FromResult(page);
        }
    }

    public class ModalPushedEventArgs : EventArgs
    {
        public ModalPushedEventArgs(Page modal)
        {
            Modal = modal;
        }

        public Page Modal { get; }
    }

    public class ModalPoppedEventArgs : EventArgs
    {
        public ModalPoppedEventArgs(Page modal)
        {
            Modal = modal;
        }

        public Page Modal { get; }
    }

    public class BackButtonPressedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page;
        }

        public Page Page { get; }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }

        IReadOnlyList<Page> ModalStack { get; }

        void InsertPageBefore(Page page, Page before);

        Task<Page> PopAsync();

        Task<Page> PopAsync(bool animated);

        Task<Page> PopModalAsync();

        Task<Page> PopModalAsync(bool animated);

        Task PopToRootAsync();

        Task PopToRootAsync(bool animated);

        Task PushAsync(Page page);

        Task PushAsync(Page page, bool animated);

        Task PushModalAsync(Page page);

        Task PushModalAsync(Page page, bool animated);

        void RemovePage(Page page);
    }

    internal sealed class NavigationProxy : INavigation
    {
        private readonly Element _owner;

        public NavigationProxy(Element owner)
        {
            _owner = owner;
        }

        private NavigationPage FindNavigationPage()
        {
            for (var e = _owner; e != null; e = e.Parent)
            {
                if (e is NavigationPage nav)
                {
                    return nav;
                }
            }
            return null;
        }

        private NavigationPage RequireNavigationPage()
        {
            return FindNavigationPage() ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        }

        private static Application App => Application.Current ?? throw new InvalidOperationException("There is no Application.");

        public IReadOnlyList<Page> NavigationStack => FindNavigationPage()?.Stack ?? (IReadOnlyList<Page>)new Page[0];

        public IReadOnlyList<Page> ModalStack => Application.Current?.ModalStack ?? new Page[0];

        public void InsertPageBefore(Page page, Page before) => RequireNavigationPage().InsertPageBefore(page, before);

        public Task<Page> PopAsync() => RequireNavigationPage().PopAsync();

        /// <summary>
        /// The animated flag is ignored here and in the other overloads below, and every push or
        /// pop completes at once. Xamarin.Forms animates the transition when the flag is true.
        /// </summary>
        public Task<Page> PopAsync(bool animated) => PopAsync();

        public Task<Page> PopModalAsync() => App.PopModalAsync();

        public Task<Page> PopModalAsync(bool animated) => PopModalAsync();

        public Task PopToRootAsync() => RequireNavigationPage().PopToRootAsync();

        public Task PopToRootAsync(bool animated) => PopToRootAsync();

        public Task PushAsync(Page page) => RequireNavigationPage().PushAsync(page);

        public Task PushAsync(Page page, bool animated) => PushAsync(page);

        public Task PushModalAsync(Page page) => App.PushModalAsync(page);

        public Task PushModalAsync(Page page, bool animated) => PushModalAsync(page);

        public void RemovePage(Page page) => RequireNavigationPage().RemovePage(page);
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty BackgroundImageSourceProperty = BindableProperty.Create(nameof(BackgroundImageSource), typeof(ImageSource), typeof(Page), null);

        private readonly ObservableCollection<ToolbarItem> _toolbarItems = new ObservableCollection<ToolbarItem>();
        private bool _hasAppeared;

        public Page()
        {
            // A removed item keeps its page as parent, so that it can be added back.
            _toolbarItems.CollectionChanged += (s, e) =>
            {
                foreach (ToolbarItem item in e.NewItems ?? new ToolbarItem[0])
                {
                    AddContextChild(item);
                }
            };
        }

        public event EventHandler Appearing;

        public event EventHandler Disappearing;

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public ImageSource IconImageSource
        {
            get { return (ImageSource)GetValue(IconImageSourceProperty); }
            set { SetValue(IconImageSourceProperty, value); }
        }

        public FileImageSource Icon
        {
            get { return IconImageSource as FileImageSource; }
            set { IconImageSource = value; }
        }

        public ImageSource BackgroundImageSource
        {
            get { return (ImageSource)GetValue(BackgroundImageSourceProperty); }
            set { SetValue(BackgroundImageSourceProperty, value); }
        }

        public IList<ToolbarItem> ToolbarItems => _toolbarItems;

        /// <summary>True while the page is on screen (between Appearing and Disappearing).</summary>
        public bool HasAppeared => _hasAppeared;

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        protected virtual bool OnBackButtonPressed()
        {
            var app = Application.Current;
            if (app != null && app.ModalStack.Contains(this))
            {
                app.PopModalAsync();
                return true;
            }
            return false;
        }

        /// <summary>Host hook: the user pressed the hardware back button while this page was shown.</summary>
        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
        }

        /// <summary>Host hook (also used by the navigation stacks): the page came on screen.</summary>
        public void SendAppearing()
        {
            if (_hasAppeared)
            {
                return;
            }
            _hasAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageAppearing(this);
            SendAppearingToChildren();
        }

        /// <summary>Host hook (also used by the navigation stacks): the page left the screen.</summary>
        public void SendDisappearing()
        {
            if (!_hasAppeared)
            {
                return;
            }
            SendDisappearingToChildren();
            _hasAppeared = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageDisappearing(this);
        }

        internal virtual void SendAppearingToChildren()
        {
        }

        internal virtual void SendDisappearingToChildren()
        {
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            // Xamarin.Forms asks the platform to show a native dialog. This stub instead records a
            // DialogRequest in Dialogs, and the task finishes only when the host calls Answer or
            // Cancel on it; nothing answers it by itself.
            return Dialogs.Show("alert", title, message, cancel).Result;
        }

        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var answer = await Dialogs.Show("alert", title, message, accept, cancel).Result;
            return answer == accept;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            var all = new List<string>();
            if (destruction != null)
            {
                all.Add(destruction);
            }
            all.AddRange(buttons ?? new string[0]);
            if (cancel != null)
            {
                all.Add(cancel);
            }
            // All choices go into one list ordered destruction, other buttons, cancel, and
            // Dialogs.Show drops null entries. The library keeps the three kinds apart for the
            // platform to lay out.
            return Dialogs.Show("actionsheet", title, null, all.ToArray()).Result;
        }

        public async Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", string placeholder = null,
            int maxLength = -1, Keyboard keyboard = null, string initialValue = "")
        {
            // maxLength and keyboard are ignored, unlike Xamarin.Forms, which limits the input
            // length and picks the keyboard. The host only gets the placeholder and the initial
            // value.
            var request = Dialogs.Show("prompt", title, message, accept, cancel);
            request.Placeholder = placeholder;
            request.InitialValue = initialValue;
            var answer = await request.Result;
            return answer == cancel || request.IsCancelled ? null : answer;
        }
    }

    public class TemplatedPage : Page
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedPage), null);

        public ControlTemplate ControlTemplate
        {
            get { return (ControlTemplate)GetValue(ControlTemplateProperty); }
            set { SetValue(ControlTemplateProperty, value); }
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) =>
            {
                var page = (ContentPage)b;
                page.RemoveLogicalChild((View)o);
                page.AddLogicalChild((View)n);
            });

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(NavigationPage), null);
        public static readonly BindableProperty TitleIconImageSourceProperty = BindableProperty.CreateAttached("TitleIconImageSource", typeof(ImageSource), typeof(NavigationPage), null);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage), null);
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), Color.Default);

        private readonly List<Page> _stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            PushPage(root);
        }

        public event EventHandler<NavigationEventArgs> Pushed;

        public event EventHandler<NavigationEventArgs> Popped;

        public event EventHandler<NavigationEventArgs> PoppedToRoot;

        public Color BarBackgroundColor
        {
            get { return (Color)GetValue(BarBackgroundColorProperty); }
            set { SetValue(BarBackgroundColorProperty, value); }
        }

        public Color BarTextColor
        {
            get { return (Color)GetValue(BarTextColorProperty); }
            set { SetValue(BarTextColorProperty, value); }
        }

        internal IReadOnlyList<Page> Stack => _stack;

        public Page CurrentPage => _stack.Count > 0 ? _stack[_stack.Count - 1] : null;

        public Page RootPage => _stack.Count > 0 ? _stack[0] : null;

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);

        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);

        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);

        public static string GetBackButtonTitle(BindableObject page) => (string)page.GetValue(BackButtonTitleProperty);

        public static void SetBackButtonTitle(BindableObject page, string value) => page.SetValue(BackButtonTitleProperty, value);

        public static ImageSource GetTitleIconImageSource(BindableObject bindable) => (ImageSource)bindable.GetValue(TitleIconImageSourceProperty);

        public static void SetTitleIconImageSource(BindableObject bindable, ImageSource value) => bindable.SetValue(TitleIconImageSourceProperty, value);

        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);

        public static void SetTitleView(BindableObject bindable, View value) => bindable.SetValue(TitleViewProperty, value);

        private void PushPage(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            // Only this stack is checked. Xamarin.Forms throws this error for any page that
            // already has a parent, whereas this stub accepts a page still attached to another
            // NavigationPage or to the Application.
            if (_stack.Contains(page))
            {
                throw new InvalidOperationException("Page must not already have a parent.");
            }
            _stack.Add(page);
            AddLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
        }

        public Task PushAsync(Page page)
        {
            var old = CurrentPage;
            PushPage(page);
            if (HasAppeared)
            {
                old?.SendDisappearing();
                page.SendAppearing();
            }
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task PushAsync(Page page, bool animated)
        {
            return PushAsync(page);
        }

        public Task<Page> PopAsync()
        {
            if (_stack.Count <= 1)
            {
                return Task.FromResult<Page>(null);
            }
            var page = CurrentPage;
            _stack.RemoveAt(_stack.Count - 1);
            if (HasAppeared)
            {
                page.SendDisappearing();
            }
            RemoveLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                CurrentPage.SendAppearing();
            }
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public Task<Page> PopAsync(bool animated)
        {
            return PopAsync();
        }

        public Task PopToRootAsync()
        {
            if (_stack.Count <= 1)
            {
                return Task.CompletedTask;
            }
            var top = CurrentPage;
            if (HasAppeared)
            {
                top.SendDisappearing();
            }
            var removed = _stack.Skip(1).ToList();
            _stack.RemoveRange(1, _stack.Count - 1);
            foreach (var page in removed)
            {
                RemoveLogicalChild(page);
            }
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                CurrentPage.SendAppearing();
            }
            PoppedToRoot?.Invoke(this, new NavigationEventArgs(RootPage));
            return Task.CompletedTask;
        }

        public Task PopToRootAsync(bool animated)
        {
            return PopToRootAsync();
        }

        internal void InsertPageBefore(Page page, Page before)
        {
            var index = _stack.IndexOf(before);
            if (index < 0)
            {
                throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            }
            _stack.Insert(index, page);
            InsertLogicalChild(index, page);
        }

        internal void RemovePage(Page page)
        {
            if (page == CurrentPage)
            {
                PopAsync();
                return;
            }
            if (_stack.Remove(page))
            {
                RemoveLogicalChild(page);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed())
            {
                return true;
            }
            if (_stack.Count > 1)
            {
                PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }

        internal override void SendAppearingToChildren()
        {
            CurrentPage?.SendAppearing();
        }

        internal override void SendDisappearingToChildren()
        {
            CurrentPage?.SendDisappearing();
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class MultiPage<T> : Page where T : Page
    {
        private readonly ElementCollection<T> _children;
        private T _currentPage;

        protected MultiPage()
        {
            _children = new ElementCollection<T>(this);
            _children.CollectionChanged += (s, e) =>
            {
                if (_currentPage == null && _children.Count > 0)
                {
                    CurrentPage = _children[0];
                }
                else if (_currentPage != null && !_children.Contains(_currentPage))
                {
                    CurrentPage = _children.FirstOrDefault();
                }
            };
        }

        public event EventHandler CurrentPageChanged;

        public IList<T> Children => _children;

        public T CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                if (ReferenceEquals(_currentPage, value))
                {
                    return;
                }
                OnPropertyChanging();
                var old = _currentPage;
                _currentPage = value;
                if (HasAppeared)
                {
                    old?.SendDisappearing();
                    value?.SendAppearing();
                }
                OnPropertyChanged();
                OnCurrentPageChanged();
            }
        }

        protected virtual void OnCurrentPageChanged()
        {
            CurrentPageChanged?.Invoke(this, EventArgs.Empty);
        }

        internal override void SendAppearingToChildren()
        {
            _currentPage?.SendAppearing();
        }

        internal override void SendDisappearingToChildren()
        {
            _currentPage?.SendDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            if (_currentPage != null && _currentPage.SendBackButtonPressed())
            {
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }

    public class TabbedPage : MultiPage<Page>
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty UnselectedTabColorProperty = BindableProperty.Create(nameof(UnselectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);

        public Color BarBackgroundColor
        {
            get { return (Color)GetValue(BarBackgroundColorProperty); }
            set { SetValue(BarBackgroundColorProperty, value); }
        }

        public Color BarTextColor
        {
            get { return (Color)GetValue(BarTextColorProperty); }
            set { SetValue(BarTextColorProperty, value); }
        }

        public Color SelectedTabColor
        {
            get { return (Color)GetValue(SelectedTabColorProperty); }
            set { SetValue(SelectedTabColorProperty, value); }
        }

        public Color UnselectedTabColor
        {
            get { return (Color)GetValue(UnselectedTabColorProperty); }
            set { SetValue(UnselectedTabColorProperty, value); }
        }
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>Stand-in only: one dialog shown to the user, waiting for the host to answer it.</summary>
    public sealed class DialogRequest
    {
        private readonly TaskCompletionSource<string> _result = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal DialogRequest(string kind, string title, string message, IReadOnlyList<string> buttons)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Buttons = buttons;
        }

        public string Kind { get; }

        public string Title { get; }

        public string Message { get; }

        public IReadOnlyList<string> Buttons { get; }

        public string Placeholder { get; set; }

        public string InitialValue { get; set; }

        public bool IsCancelled { get; private set; }

        public Task<string> Result => _result.Task;

        public bool IsAnswered => _result.Task.IsCompleted;

        /// <summary>Answers with a button's text, or with the typed text for a prompt.</summary>
        public void Answer(string buttonTextOrInput)
        {
            Dialogs.Close(this);
            _result.TrySetResult(buttonTextOrInput);
        }

        /// <summary>Dismisses the dialog (back button); the caller gets null.</summary>
        public void Cancel()
        {
            IsCancelled = true;
            Dialogs.Close(this);
            _result.TrySetResult(null);
        }
    }

    /// <summary>Stand-in only: the dialogs currently open, for the host (or a test) to read and answer.</summary>
    public static class Dialogs
    {
        private static readonly List<DialogRequest> _open = new List<DialogRequest>();

        public static event EventHandler<DialogRequest> Shown;

        public static IReadOnlyList<DialogRequest> Open
        {
            get
            {
                lock (_open)
                {
                    return _open.ToList();
                }
            }
        }

        public static DialogRequest Show(string kind, string title, string message, params string[] buttons)
        {
            var request = new DialogRequest(kind, title, message, (buttons ?? new string[0]).Where(b => b != null).ToList());
            lock (_open)
            {
                _open.Add(request);
            }
            Shown?.Invoke(null, request);
            return request;
        }

        internal static void Close(DialogRequest request)
        {
            lock (_open)
            {
                _open.Remove(request);
            }
        }
    }
}
