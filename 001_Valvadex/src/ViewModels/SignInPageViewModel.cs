/*
 * Runs a sign-in page: email and password fields with inline error labels, Google, Facebook and
 * Apple OAuth sign-in, and links to legal and password-recovery pages. Email sign-in that passes
 * validation, and every OAuth callback, feeds a pending server call into SignIn. SignIn stores the
 * returned host and token in preferences, syncs the user into the local Realm database, then
 * navigates to either the new-password page or the main tabbed page. OAuth completion handlers are
 * attached in OnNavigatedTo and detached in OnNavigatedFrom, and each handler also detaches itself
 * when it fires. Most navigations share the _isOnNavigating flag, so a second tap while one is
 * pending is ignored.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using Acr.UserDialogs;

using BranoLia;
using BranoLia.Bean.Response;
using BranoLia.Support;

using Valvadex.Core.Models.Domains;
using Valvadex.Services.Database;
using Valvadex.Services.OAuth;
using Valvadex.Services.OAuth.Client;
using Valvadex.Services.Preferences;
using Valvadex.Services.Safari;
using Valvadex.Support.Extensions;
using Valvadex.UIComponents.PopupPages;

using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;

using Realms;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using TextResource = Valvadex.TextResources.TextResource;

using Xamarin.Essentials;

namespace Valvadex.ViewModels
{
    /// <summary>
    /// INavigatedAware supplies the OnNavigatedTo and OnNavigatedFrom hooks that add and remove the
    /// OAuth event subscriptions.
    /// </summary>
    public class SignInPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService     _navigationService;
        private readonly IPageDialogService     _pageDialogService;
        private readonly IUserDialogs           _userDialog;
        private readonly ISafariService _safariService;
        private string _email;
        private string _password;
        private string _emailErrorLabel;
        private string _passwordErrorLabel;
        private bool _isLoading;
        private bool _isChina;

        public DelegateCommand LoginCommand { get; set; }
        public DelegateCommand NavigateToForgotPasswordPageCommand { get; set; }
        public DelegateCommand ShowTermsAndConditionCommand { get; set; }
        public DelegateCommand ShowPrivacyPolicyCommand { get; set; }
        public DelegateCommand ShowPersonalInformationAgreementCommand { get; set; }
        public DelegateCommand QuitCommand { get; set; }
        public DelegateCommand SignInWithGoogleCommand { get; set; }
        public DelegateCommand SignInWithFacebookCommand { get; set; }
        public DelegateCommand SignInWithAppleCommand { get; set; }
        
        /// <summary>
        /// Obtained once in the constructor; their Completed events are what invoke
        /// SignInWithGoogle, SignInWithFacebook and SignInWithApple.
        /// </summary>
        private readonly GoogleOAuthClient  _googleOAuthClient;
        private readonly FacebookOAuthClient _facebookOAuthClient;
        private readonly AppleOAuthClient _appleOAuthClient;

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public string EmailErrorLabel
        {
            get => _emailErrorLabel;
            set => SetProperty(ref _emailErrorLabel, value);
        }

        public string PasswordErrorLabel
        {
            get => _passwordErrorLabel;
            set => SetProperty(ref _passwordErrorLabel, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// Set only in the constructor, from stored preferences and the region code.
        /// </summary>
        public bool IsChina
        {
            get => _isChina;
            set => SetProperty(ref _isChina, value);
        }

        public SignInPageViewModel(
            INavigationService      navigationService,
            IPageDialogService      pageDialogService,
            IUserDialogs            userDialog,
            ISafariService          safariService
        )
        {
            // 注入代表
            _navigationService =                navigationService;
            _pageDialogService =                pageDialogService;
            _userDialog =                       userDialog;
            _safariService =                    safariService;
            
            // 连结ICommand与方法
            LoginCommand =                              new DelegateCommand(OnSignIn);
            ShowTermsAndConditionCommand =              new DelegateCommand(ShowTermsAndCondition);
            ShowPersonalInformationAgreementCommand =   new DelegateCommand(ShowPersonalInformationAgreement);
            ShowPrivacyPolicyCommand =                  new DelegateCommand(ShowPrivacyPolicy);
            NavigateToForgotPasswordPageCommand =       new DelegateCommand(NavigateToForgotPasswordPage);
            QuitCommand =                               new DelegateCommand(NavigateToBack);
            SignInWithGoogleCommand =                   new DelegateCommand(OnSignInWithGoogle);
            SignInWithFacebookCommand =                 new DelegateCommand(OnSignInWithFacebook);
            SignInWithAppleCommand =                    new DelegateCommand(OnSignInWithApple);

            // 判断是不是中国
            var regionInfo = PreferencesHelper.RegionInfo ?? System.Globalization.RegionInfo.CurrentRegion;
            IsChina =
                PreferencesHelper.IsChina           ||
                regionInfo.TwoLetterISORegionName == "CN";
            
            // 给予绑定Google账号与Facebook账号
            _googleOAuthClient =                        GoogleOAuthClient.GetInstance();
            _facebookOAuthClient =                      FacebookOAuthClient.GetInstance();
            _appleOAuthClient =                         AppleOAuthClient.GetInstance();
        }
        
        /// <summary>
        /// Both labels are cleared first so stale messages disappear. The checks stop at the first
        /// failure, so at most one label is set per tap. Whitespace-only input counts as empty
        /// because of Trim, but untrimmed values are sent to the server.
        /// </summary>
        private void OnSignIn()
        {
            EmailErrorLabel = null;
            PasswordErrorLabel = null;
            
            if (Email == null || Email.Trim().Length == 0)
            {
                EmailErrorLabel = TextResource.SignInPage_LabelUsernameIsEmpty;
            }
            else if (Password == null || Password.Trim().Length == 0)
            {
                PasswordErrorLabel = TextResource.SignInPage_LabelPasswordIsEmpty;
            }
            else if (Password == null || Password.Trim().Length == 0)
            {
                PasswordErrorLabel = TextResource.SignInPage_LabelPasswordIsEmpty;
            }
            else
            {
                // 将全角@换成半角@
                Email = Email.Replace("＠", "@");
                // Runs after the full-width replacement, so an address typed with a full-width at
                // sign passes the format check. Writing back to Email also updates the bound
                // field.
                if (!Email.IsEmailFormat())
                {
                    EmailErrorLabel = TextResource.SignInPage_LabelUsernameEmailFormat;
                }
                else
                {
                    // http.SignIn is invoked while this argument is evaluated, before SignIn runs
                    // its network check. SignIn awaits the task and disposes http.
                    var http = new HttpManager();
                    SignIn(http, http.SignIn(Email, Password), e =>
                    {
                        // Receives only ApiException; other exceptions go to OnException. Only
                        // wrong credentials produce a visible message, and it is shown on the
                        // email label.
                        switch (e.ErrorCode)
                        {
                            case ErrorCode.IncorrectUsernameOrPassword:
                                EmailErrorLabel = TextResource
                                    .SignInPage_LabelIncorrectLoginInfo;
                                break;
                            case ErrorCode.UserLocked:
                                break;
                            case ErrorCode.ServerError:
                                // 伺服器错误
                                break;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// On iOS the authorization URL opens in the Safari service; other platforms let the client
        /// open a browser. Either way, the result arrives later through Completed and
        /// SignInWithGoogle.
        /// </summary>
        private async void OnSignInWithGoogle()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                await _safariService.OpenSafariService(_googleOAuthClient.GetAuthorizationUrl());
            else
                await _googleOAuthClient.AuthorizeWithBrowser();
        }
        
        private async void OnSignInWithFacebook()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                await _safariService.OpenSafariService(_facebookOAuthClient.GetAuthorizationUrl());
            else
                await _facebookOAuthClient.AuthorizeWithBrowser();
        }
        
        private async void OnSignInWithApple()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                await _safariService.OpenSafariService(_appleOAuthClient.GetAuthorizationUrl());
            else
                await _appleOAuthClient.AuthorizeWithBrowser();
        }

        /// <summary>
        /// Removing the handler here means a repeated Completed event cannot start a second sign-in
        /// until OnNavigatedTo subscribes again.
        /// </summary>
        private async void SignInWithGoogle(object sender, OAuthEventArgs eventArgs)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                await _safariService.CloseSafariService();
            
            _googleOAuthClient.Completed -= SignInWithGoogle;

            // The loading toast stays up for about 1.3 seconds before it is popped, and parsing
            // waits until then.
            await PopupNavigation.Instance.PushAsync(new ToastPopupPage("Loading", 2000, null, 0, true));
            await Task.Delay(1300);
            await PopupNavigation.Instance.PopAsync();

            var query = System.Web.HttpUtility.ParseQueryString(eventArgs.Uri.Query);
            var email = query["email"];
            var accessToken = query["access_token"];
            var id = query["sub"];  // 请求Google API的ID都是叫`sub`喔(恶寒~~
            
            var http = new HttpManager();
            // The lambda is async but is passed as an Action, so SignIn does not wait for this
            // navigation to finish.
            SignIn(http, http.SignInWithGoogle(email, accessToken, id), async e =>
            {
                switch (e.ErrorCode)
                {
                    case ErrorCode.IncorrectUsernameOrPassword:
                        // IncorrectUsernameOrPassword sends the user to SignUpGooglePage. The raw
                        // callback query is reused as navigation parameters, so that page receives
                        // the same email, token and id.
                        var result = await _navigationService.NavigateAsync(
                            "SignUpGooglePage",
                            new NavigationParameters(eventArgs.Uri.Query));
                        if (!result.Success)
                        {
                        }

                        break;
                    case ErrorCode.UserLocked:
                        break;
                    case ErrorCode.ServerError:
                        // 伺服器错误
                        break;
                }
            });
        }
        
        /// <summary>
        /// Same sequence as SignInWithGoogle, but the id is read from "id" and the sign-up fallback
        /// is SignUpFacebookPage.
        /// </summary>
        private async void SignInWithFacebook(object sender, OAuthEventArgs eventArgs)
        {
            // Close Safari On the iOS Device
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                await _safariService.CloseSafariService();
            
            _facebookOAuthClient.Completed -= SignInWithFacebook;

            await PopupNavigation.Instance.PushAsync(new ToastPopupPage("Loading", 2000, null, 0, true));
            await Task.Delay(1300);
            await PopupNavigation.Instance.PopAsync();

            var query = System.Web.HttpUtility.ParseQueryString(eventArgs.Uri.Query);
            var email = query["email"];
            var accessToken = query["access_token"];
            var id = query["id"];
            
            var http = new HttpManager();
            SignIn(http, http.SignInWithFacebook(email, accessToken, id), async e =>
            {
                switch (e.ErrorCode)
                {
                    case ErrorCode.IncorrectUsernameOrPassword:
                        var result = await _navigationService.NavigateAsync(
                            "SignUpFacebookPage",
                            new NavigationParameters(eventArgs.Uri.Query));
                        if (!result.Success)
                        {
                        }

                        break;
                    case ErrorCode.UserLocked:
                        break;
                    case ErrorCode.ServerError:
                        // 伺服器错误
                        break;
                }
            });
        }

        /// <summary>
        /// Same sequence again, but Apple's callback carries a refresh token and no email, so it
        /// sends id, access token and refresh token.
        /// </summary>
        private async void SignInWithApple(object sender, OAuthEventArgs eventArgs)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                await _safariService.CloseSafariService();
            
            _appleOAuthClient.Completed -= SignInWithApple;

            await PopupNavigation.Instance.PushAsync(new ToastPopupPage("Loading", 2000, null, 0, true));
            await Task.Delay(1300);
            await PopupNavigation.Instance.PopAsync();

            var query = System.Web.HttpUtility.ParseQueryString(eventArgs.Uri.Query);
            var id = query["id"];
            var accessToken = query["access_token"];
            var refreshToken = query["refresh_token"];
            
            var http = new HttpManager();
            SignIn(http, http.SignInWithApple(accessToken, refreshToken, id), async e =>
            {
                switch (e.ErrorCode)
                {
                    case ErrorCode.IncorrectUsernameOrPassword:
                        var result = await _navigationService.NavigateAsync(
                            "SignUpApplePage",
                            new NavigationParameters(eventArgs.Uri.Query));
                        if (!result.Success)
                        {
                        }

                        break;
                    case ErrorCode.UserLocked:
                        break;
                    case ErrorCode.ServerError:
                        // 伺服器错误
                        break;
                }
            });
        }

        /// <summary>
        /// Shared by all sign-in paths. The using declarations dispose http and the Realm instance
        /// when the method exits, including the early return on no network. Because it is async
        /// void, callers cannot await it or observe its exceptions.
        /// </summary>
        private async void SignIn(HttpManager http, Task<BeanAccessInfo> signInFunction, Action<ApiException> onApiException)
        {
            using var httpScope = http;
            using var realm = Realm.GetInstance();
            if (!http.IsOnNetwork())
            {
                _pageDialogService.ShowNetworkOffAlert();
                return;
            }
            
            // Disposing the loading dialog when this block exits hides it.
            using (UserDialogs.Instance.Loading("", null, null, true, MaskType.Black))
            {
                IsLoading = true;
                try
                {
                    var beanAccessInfo =    await signInFunction;

                    // Host, region, temporary-sign-in flag and token are all stored before GetUser
                    // is called.
                    PreferencesHelper.Host = beanAccessInfo.Host;
                    PreferencesHelper.HostingRegion = beanAccessInfo.HostingRegion;
                    PreferencesHelper.IsTempSigned = beanAccessInfo.IsTempSigned;
                    PreferencesHelper.Token = beanAccessInfo.Token;

                    var beanUser =              await http.GetUser();
                    var user =                  realm.GetOrMakeUser();

                    // 从Server取得User的UpdatedTime
                    var localUpdateTime =       user.LocalUpdatedTime ?? 0;
                    var serverUpdatedTime =     beanUser.ServerUpdatedTime ?? 0;

                    // 如果UUID不等于，将Realm全清掉
                    var isOtherUser =           user.UUID != beanUser.UUID;
                    if (isOtherUser)
                        realm.Write(() => { realm.RemoveAll(); });
                    
                    // 如果是其他用户或Server UpdateTime较新，更新Realm
                    if (isOtherUser || localUpdateTime < serverUpdatedTime)
                        realm.SaveUser(beanUser.ToUser());

                    // 如果是临时登入
                    if (PreferencesHelper.IsTempSigned)
                    {
                        PreferencesHelper.Host =            null;
                        PreferencesHelper.HostingRegion =   null;
                        PreferencesHelper.IsTempSigned =    false;
                        PreferencesHelper.Token =           null;
                        
                        // Another navigation is already running, so this sign-in stops here.
                        if (_isOnNavigating) return;
                        _isOnNavigating = true;

                        var result = await _navigationService.NavigateAsync(
                            "/RootNavigationPage/EnterNewPasswordPage", 
                            new NavigationParameters("tempPassword=" + Password));
                        if (!result.Success)
                        {
                        }
                        
                        _isOnNavigating = false;
                        
                        return;
                    }

                    // 判断语言
                    if (PreferencesHelper.RegionInfo?.TwoLetterISORegionName != beanUser.Country)
                    {
                    }

                    if (_isOnNavigating) return;
                    _isOnNavigating = true;
                        
                    // The leading slash makes this an absolute Prism navigation, which replaces
                    // the whole stack with the tabbed root page and selects RunTabPage.
                    var result2 = await _navigationService.NavigateAsync(
                        "/RootNavigationPage/RootTabbedPage?selectedTab=RunTabPage");
                    if (!result2.Success)
                    {
                    }

                    _isOnNavigating = false;
                }
                catch (ApiException e)
                {
                    // The caller decides how each ApiException code is shown; every other
                    // exception type goes to OnException.
                    onApiException(e);
                }
                catch (Exception e)
                {
                    OnException(e);
                }

                IsLoading = false;
            }   
        }

        /// <summary>
        /// Shared by SignIn and the page-link commands. It is set before each NavigateAsync call
        /// and cleared after the call is awaited.
        /// </summary>
        private bool _isOnNavigating = false;

        /// <summary>
        /// A relative URI with useModalNavigation pushes a new navigation page modally, so
        /// ForgotPasswordPage gets its own navigation bar on top of the sign-in page.
        /// </summary>
        private async void NavigateToForgotPasswordPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync(
                "RootNavigationPage/ForgotPasswordPage",
                useModalNavigation:true,
                animated:true);
            if (!result.Success)
            {
            }
            
            _isOnNavigating = false;
        }
        
        /// <summary>
        /// Pushed onto the current stack and guarded by the same flag as the other links.
        /// </summary>
        private async void ShowTermsAndCondition()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync("TermsAndConditionPage");
            if (!result.Success)
            {
            }
            
            _isOnNavigating = false;
        }

        private async void ShowPrivacyPolicy()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync("PrivacyPolicyPage");
            if (!result.Success)
            {
            }
            
            _isOnNavigating = false;
        }

        private async void ShowPersonalInformationAgreement()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync("TransferPersonalInfoPage");
            if (!result.Success)
            {
            }

            _isOnNavigating = false;
        }

        /// <summary>
        /// Not guarded by _isOnNavigating, so it can run while another navigation is pending.
        /// </summary>
        private async void NavigateToBack()
        {
            await _navigationService.GoBackAsync();
        }
        
        /// <summary>
        /// Pattern-matches on the exception type; only HttpRequestException has a case.
        /// </summary>
        private void OnException(Exception e)
        {
            switch (e)
            {
                case HttpRequestException httpRequestException:
                    break;
            }
        }

        /// <summary>
        /// Removing a handler that is not subscribed is a no-op. The handlers' own unsubscribe and
        /// this method therefore never conflict.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            _googleOAuthClient.Completed -= SignInWithGoogle;
            _facebookOAuthClient.Completed -= SignInWithFacebook;
            _appleOAuthClient.Completed -= SignInWithApple;
        }

        /// <summary>
        /// Subscribing only while this page is shown keeps OAuth callbacks from starting a sign-in
        /// while another page is in front.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            _googleOAuthClient.Completed += SignInWithGoogle;
            _facebookOAuthClient.Completed += SignInWithFacebook;
            _appleOAuthClient.Completed += SignInWithApple;
        }
    }
}
