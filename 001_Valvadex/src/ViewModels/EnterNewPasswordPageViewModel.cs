/*
 * Lets a user replace a temporary password. OnNavigatedTo stores the tempPassword navigation
 * parameter, and ChangingPasswordCommand runs NavigateToDone, which validates the two entries
 * locally and then sends the temporary and new passwords to the server. On success the returned
 * user is saved to Realm and the stored session is cleared: host, region, token, the temp-sign
 * flag and the HTTP client defaults. An alert then asks the user to sign in, and the app navigates
 * to the sign-in page. Local validation failures go to PasswordErrorLabel; server and network
 * failures become alerts.
 */
using Xamarin.Forms;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using BranoLia;
using System.Net.Http;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Valvadex.Services.Database;
using Acr.UserDialogs;
using Valvadex.Core.Models.Domains;
using Realms;
using BranoLia.Support;
using BranoLia.Bean.Request;
using BranoLia.Bean.Response;

namespace Valvadex.ViewModels
{
    public class EnterNewPasswordPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IUserDialogs _userDialogs;

        public DelegateCommand ChangingPasswordCommand { get; set; }

        private string _newPassword;
        public string NewPassword
        {
            get => _newPassword;
            set => SetProperty(ref _newPassword, value);
        }

        private string _verifyPassword;
        public string VerifyPassword
        {
            get => _verifyPassword;
            set => SetProperty(ref _verifyPassword, value);
        }

        private string _passwordErrorLabel;
        public string PasswordErrorLabel
        {
            get => _passwordErrorLabel;
            set => SetProperty(ref _passwordErrorLabel, value);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets PasswordErrorLabel and returns:
        /// empty new password, empty confirmation, mismatch, length, then unsupported characters.
        /// </summary>
        private async void NavigateToDone()
        {
            if (NewPassword == null || NewPassword.Trim().Length == 0)
            {
                PasswordErrorLabel = TextResource.SignInPage_LabelPasswordIsEmpty;
                return;
            }
            if (VerifyPassword == null || VerifyPassword.Trim().Length == 0)
            {
                PasswordErrorLabel = TextResource.SignInPage_LabelPasswordIsEmpty;
                return;
            }
            // The two entries are compared untrimmed, so a trailing space in only one field counts
            // as a mismatch.
            if (NewPassword != VerifyPassword)
            {
                PasswordErrorLabel = TextResource.EnterNewPasswordPage_LabelPasswordNotMatch;
                return;
            }
            // Length is counted after trimming, e.g. "abcdefg " trims to 7 and is rejected, while
            // the untrimmed NewPassword is what gets sent below.
            if (NewPassword.Trim().Length > 16 || NewPassword.Trim().Length < 8)
            {
                PasswordErrorLabel = TextResource.Common_YourPasswordMustBe8to16;
                return;
            }

            string unSupportedChars = NewPassword.GetUnsupportedPasswordChars();

            // A non-empty result is appended to the message after a space and shown to the user.
            if (unSupportedChars.Length > 0)
            {
                PasswordErrorLabel = TextResource.Common_YourPasswordCannotContain + " " + unSupportedChars;
                return;
            }

            using (HttpManager http = new HttpManager())
            {
                using (Realm realm = Realm.GetInstance())
                {
                    // The connectivity check comes before the loading overlay, so an offline
                    // device gets the alert without any server call.
                    if (!http.IsOnNetwork())
                    {
                        _pageDialogService.ShowNetworkOffAlert();
                        return;
                    }

                    using (UserDialogs.Instance.Loading(""))
                    {
                        try
                        {
                            BeanUser beanUser = await http.UpdateUser(_tempPassword, NewPassword);
                            realm.SaveUser(beanUser.ToUser());

                            // Clears the session in the preferences and in
                            // HttpConfig.DefaultConfig alike, before the alert, so the old session
                            // is already gone while the dialog is open.
                            PreferencesHelper.Host = null;
                            PreferencesHelper.HostingRegion = null;
                            PreferencesHelper.IsTempSigned = false;
                            PreferencesHelper.Token = null;
                            HttpConfig.DefaultConfig.UserUuid = null;
                            HttpConfig.DefaultConfig.ServiceHost = null;
                            HttpConfig.DefaultConfig.Token = null;

                            // After the alert closes, the absolute URI starting with a slash makes
                            // Prism replace the navigation stack with the sign-in page, so this
                            // page cannot be returned to.
                            await _pageDialogService.DisplayAlertAsync(
                                TextResource.Common_PasswordChangeConfirmTitle,
                                TextResource.Common_PleaseLoginAgain,
                                TextResource.Common_PasswordChangeConfirmOK);
                            //NOTE 암호 변경으로 token이 만료 되기 때문에 다시 로그인 해줘야 함
                            INavigationResult result = await _navigationService.NavigateAsync("/RootNavigationPage/SignInPage");
                            if (!result.Success)
                            {
                            }
                        }
                        catch (ApiException e)
                        {
                            OnApiException(e);
                        }
                        catch (Exception e)
                        {
                            OnException(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set only in OnNavigatedTo; the as cast leaves it null when the parameter holds something
        /// other than a string.
        /// </summary>
        private string _tempPassword;

        public EnterNewPasswordPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IUserDialogs userDialogs)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _userDialogs = userDialogs;

            ChangingPasswordCommand = new DelegateCommand(NavigateToDone);
        }

        /// <summary>
        /// The alert is not awaited, so this returns while the dialog is still showing; every error
        /// code takes the same path through the switch.
        /// </summary>
        private void OnApiException(ApiException e)
        {
            _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            switch (e.ErrorCode)
            {
                case ErrorCode.ResError:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// An HttpRequestException gets the network-off alert; any other exception shows its own
        /// message.
        /// </summary>
        private void OnException(Exception e)
        {
            if (e is HttpRequestException)
            {
                _pageDialogService.ShowNetworkOffAlert();
            }
            else
            {
                _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {

        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            _tempPassword = parameters["tempPassword"] as string;
        }
    }
}
