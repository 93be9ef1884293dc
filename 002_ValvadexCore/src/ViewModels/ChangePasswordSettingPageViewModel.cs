/*
 * Changes the signed-in user's password on the server. SaveNewPassword first checks that the new
 * password and its confirmation are equal and shows a mismatch message if not. When they match, it
 * sends the current and new password with the user's UUID from Realm through
 * HttpManager.UpdateUser, and goes back on a non-null response. Any exception from that path shows
 * an incorrect-password message instead.
 */
using Valvadex.Core.Database;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Prism.Commands;
using Prism.Navigation;
using Realms;
using System;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{

    public class ChangePasswordSettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {

        // Error Message
        private string _errorMessage;

        // Password
        private string _password;

        /// <summary>
        /// The current password, passed as the first argument to UpdateUser.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { this.SetProperty(ref _password, value); }
        }

        // New Password
        private string _newPassword;

        public string NewPassword
        {
            get { return _newPassword; }
            set { this.SetProperty(ref _newPassword, value); }
        }

        // New Password Confirm
        private string _newPasswordConfirm;

        public string NewPasswordConfirm
        {
            get { return _newPasswordConfirm; }
            set { this.SetProperty(ref _newPasswordConfirm, value); }
        }

        // Http Service
        private HttpManager _http;



        public string ErrorMessage
        {
            get => _errorMessage; set => SetProperty(ref _errorMessage, value);
        }

        /// <summary>
        /// Navigate to before page command
        /// </summary>
        public DelegateCommand NavigateToBackCommand { get; set; }

        /// <summary>
        /// Navigate to save edited data in profile
        /// </summary>
        public DelegateCommand NavigateToSaveCommand { get; set; }

        public ChangePasswordSettingPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Command
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
            NavigateToSaveCommand = new DelegateCommand(SaveNewPassword);

            // Get http service
            _http = HttpManager.GetInstance();
        }

        /// <summary>
        /// Navigate to before page
        /// </summary>
        private async void NavigateToBack()
        {
            await GoBackAsync();
        }

        /// <summary>
        /// Save new password
        /// </summary>
        private async void SaveNewPassword()
        {
            // This is ordinal, case-sensitive string equality; two fields still null also compare
            // equal.
            if (NewPassword == NewPasswordConfirm)
            {
                using (var realm = Realm.GetInstance())
                {
                    try
                    {
                        // Set inside the try so the finally always clears it, even when GetUser or
                        // the request throws.
                        IsBusy = true;

                        // Get UserId
                        var targetUserId = realm.GetUser().UUID;

                        // Save to server db
                        if (await _http.UpdateUser(Password, NewPassword, "VALVADEX", targetUserId) != null)
                        {
                            // Navigate to before page
                            NavigateToBack();
                        }
                    }
                    catch (Exception)
                    {
                        // Every exception, network failures included, shows the incorrect-password
                        // text. A null response shows nothing and the page stays open.
                        ErrorMessage = AppResources.LabelChangePasswordSettingPagePasswordIsIncorrect;
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }
            }
            else
            {
                ErrorMessage = AppResources.LabelChangePasswordSettingPageConfirmPassword;
            }
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }

        public override void Destroy()
        {
        }
    }
}
