/*
 * Backs the account settings page. On each navigation it reads the local user record from Realm
 * and turns its email, verification flag and account type into bindable labels, styling and
 * visibility switches. Three commands open the email verification, change password and delete
 * account pages. A fourth logs out by clearing stored preferences, the shared HTTP configuration
 * and the whole Realm database, then resetting navigation to the start page. One _isOnNavigating
 * flag is shared by all four handlers, so a tap made while a navigation is awaited is ignored.
 */
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using BranoLia;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using Realms;
using Valvadex.UIComponents;
using Acr.UserDialogs;
using Newtonsoft.Json;

namespace Valvadex.ViewModels
{
    public class AccountPageViewModel : BindableBase, INavigatedAware
    {
        #region StatementProperty
        /// <summary>
        /// 導航至電郵驗證頁面
        /// </summary>
        public DelegateCommand EmailVerificationCommand
        {
            get; set;
        }

        /// <summary>
        /// 導航至更改密碼頁面
        /// </summary>
        public DelegateCommand ChangePasswordCommand
        {
            get; set;
        }

        /// <summary>
        /// 導航至刪除帳戶頁面
        /// </summary>
        public DelegateCommand DeleteAccountCommand
        {
            get;set;
        }

        /// <summary>
        /// 登出
        /// </summary>
        public DelegateCommand LogoutCommand
        {
            get;set;
        }

        #endregion

        #region BindableProperty
        private string _email;
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        private string _emailVerifiedLabel;
        /// <summary>
        /// 郵箱是否已驗證標籤
        /// </summary>
        public string EmailVerifiedLabel
        {
            get => _emailVerifiedLabel;
            set => SetProperty(ref _emailVerifiedLabel, value);
        }

        /// <summary>
        /// Inverse of the user's verification flag. It drives the view, and it is also the guard
        /// that lets EmailVerificationCommand proceed only while the email is unverified.
        /// </summary>
        private bool _isNotEmailverified;
        /// <summary>
        /// 郵箱驗證狀態的開關
        /// </summary>
        public bool IsNotEmailVerified
        {
            get => _isNotEmailverified;
            set => SetProperty(ref _isNotEmailverified, value);
        }

        private bool _isEmailAccount;
        /// <summary>
        /// 是否為 Email 帳戶
        /// </summary>
        public bool IsEmailAccount
        {
            get => _isEmailAccount;
            set => SetProperty(ref _isEmailAccount, value);
        }

        /// <summary>
        /// 背景色 Item 類型
        /// </summary>
        private SettingsItemType _emailVerifiedStatus;
        /// <summary>
        /// Profile when the email is verified, Accent otherwise; it is chosen in OnNavigatedTo
        /// together with the label text.
        /// </summary>
        public SettingsItemType EmailVerifiedStatus
        {
            get => _emailVerifiedStatus;
            set => SetProperty(ref _emailVerifiedStatus, value);
        }
        #endregion

        #region Private Fields
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        /// <summary>
        /// Set before and cleared after each awaited NavigateAsync. While it is true, every command
        /// handler returns at once, so rapid repeated taps start one navigation.
        /// </summary>
        private bool _isOnNavigating = false;
        #endregion

        public AccountPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            EmailVerificationCommand = new DelegateCommand(NavigateToEmailVerificationPage);
            ChangePasswordCommand = new DelegateCommand(NavigateToChangePasswordPage);
            DeleteAccountCommand = new DelegateCommand(NavigateToDeleteAccountPage);
            LogoutCommand = new DelegateCommand(Logout);
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Also runs when the user returns from the pages these commands open, so a newly verified
        /// email shows up on return. Only plain strings and bools are copied out of the User before
        /// the realm instance is disposed.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            using (var realm = Realm.GetInstance())
            {
                User user = realm.GetOrMakeUser();
                Email = user.Email;
                // Example: a verified user gets the Verified label and SettingsItemType.Profile;
                // an unverified user gets the Not Verified label and Accent.
                EmailVerifiedLabel = user.IsEmailVerified == true ?
                        TextResources.TextResource.AccountPage_LabelVerifyEmailVerified :
                        TextResources.TextResource.AccountPage_LabelVerifyEmailNotVerified;
                EmailVerifiedStatus = user.IsEmailVerified == true ?
                        SettingsItemType.Profile :
                        SettingsItemType.Accent;
                IsNotEmailVerified = !user.IsEmailVerified;
                // Only the exact type string EMAIL marks an email account; any other value,
                // including null, leaves IsEmailAccount false.
                IsEmailAccount = user.Type == "EMAIL";
            }
        }

        /// <summary>
        /// 導航至郵件驗證頁面
        /// </summary>
        private async void NavigateToEmailVerificationPage()
        {
            // On an already verified account, tapping the row does nothing.
            if(!IsNotEmailVerified)
                return;

            if (_isOnNavigating)
            {
                return;
            }
            // The flag is cleared once NavigateAsync returns, whether or not result.Success is
            // true, so a refused navigation does not block the other commands.
            _isOnNavigating = true;
            var result = await _navigationService.NavigateAsync("EmailVerificationPage");
            if (!result.Success)
            {
                
            }
            _isOnNavigating = false;
        }

        /// <summary>
        /// 導航至更改密碼頁面
        /// </summary>
        private async void NavigateToChangePasswordPage()
        {
            if (_isOnNavigating)
                return;
            _isOnNavigating = true;
            var result = await _navigationService.NavigateAsync("ChangePasswordPage");
            if (!result.Success)
            {
                
            }
            _isOnNavigating = false;
        }

        /// <summary>
        /// 導航至刪除帳戶頁面
        /// </summary>
        private async void NavigateToDeleteAccountPage()
        {
            if (_isOnNavigating)
                return;
            _isOnNavigating = true;
            var result = await _navigationService.NavigateAsync("DeleteAccountPage");
            if (!result.Success)
            {
                
            }
            _isOnNavigating = false;
        }

        /// <summary>
        /// 登出帳戶
        /// </summary>
        private async void Logout()
        {
            // Clears session state in a fixed order under a loading indicator: stored preferences
            // first, then the process-wide HttpConfig defaults, then the local database. Only
            // after that does it navigate, so the start page opens with the old session's token,
            // host and data already cleared.
            using (var realm = Realm.GetInstance())
            {
                using(var dialog = UserDialogs.Instance.Loading(""))
                {
                    PreferencesHelper.Host = null;
                    PreferencesHelper.HostingRegion = null;
                    PreferencesHelper.IsTempSigned = false;
                    PreferencesHelper.Token = null;
                    
                    HttpConfig.DefaultConfig.UserUuid = null;
                    HttpConfig.DefaultConfig.ServiceHost = null;
                    HttpConfig.DefaultConfig.Token = null;
                    
                    // RemoveAll with no type argument deletes every object in the realm, not only
                    // the user, so all locally cached data is dropped on logout.
                    await realm.WriteAsync(_realm => _realm.RemoveAll());
                
                    if (_isOnNavigating)
                        return;
                    _isOnNavigating = true;
                    // The path starts with /, so Prism treats it as absolute and replaces the
                    // whole navigation stack; Back cannot return to the account page.
                    var result = await _navigationService.NavigateAsync("/RootNavigationPage/StartPage");
                    if (!result.Success)
                    {
                        
                    }
                    _isOnNavigating = false;
                }
            }
        }
    }
}
