using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Support;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Diagnostics;
using System.Net.Http;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;

namespace Valvadex.ViewModels
{
    public class ChangePasswordPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;

        #region Command
        public DelegateCommand ChangingPasswordCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }
        #endregion

        #region Field
        private string _oldPassword;
        public string OldPassword
        {
            get => _oldPassword;
            set => SetProperty(ref _oldPassword, value);
        }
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
        private string _oldPasswordErrorLabel;

        public string OldPasswordErrorLabel
        {
            get => _oldPasswordErrorLabel;
            set => SetProperty(ref _oldPasswordErrorLabel, value);
        }
        private string _newPasswordErrorLabel;

        public string NewPasswordErrorLabel
        {
            get => _newPasswordErrorLabel;
            set => SetProperty(ref _newPasswordErrorLabel, value);
        }
        private string _verifyPasswordErrorLabel;
        public string VerifyPasswordErrorLabel
        {
            get => _verifyPasswordErrorLabel;
            set => SetProperty(ref _verifyPasswordErrorLabel, value);
        }
        #endregion

        #region CommandHandler

        private bool _isOnNavigating = false;
        public ChangePasswordPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            ChangingPasswordCommand = new DelegateCommand(ChangePassword);
            CloseCommand = new DelegateCommand(Close);
        }


        public async void Close()
        {
            if(_isOnNavigating) return;
            _isOnNavigating = true;
            var result = await _navigationService.GoBackAsync();
            if (!result.Success)
            {
#if DEBUG
                Debug.WriteLine("ChangePassword - Close:" + result.Exception.ToString());
#endif
            }
            _isOnNavigating = false;
        }

        public async void ChangePassword()
        {
            OldPasswordErrorLabel = null;
            NewPasswordErrorLabel = null;
            VerifyPasswordErrorLabel = null;
            
            // 空チェック
            if (this.OldPassword == null || OldPassword.Trim().Length == 0)
            {
                OldPasswordErrorLabel = TextResource.ChangePasswordPage_LabelPasswordIsEmpty;
                return;
            }
            if (this.NewPassword == null || NewPassword.Trim().Length == 0)
            {
                NewPasswordErrorLabel = TextResource.ChangePasswordPage_LabelPasswordIsEmpty;
                return;
            }

            if (this.VerifyPassword == null || VerifyPassword.Trim().Length == 0)
            {
                VerifyPasswordErrorLabel = TextResource.ChangePasswordPage_LabelPasswordIsEmpty;
                return;
            }

            // 整合性チェック
            if (NewPassword != VerifyPassword)
            {
                VerifyPasswordErrorLabel = TextResource.ChangePasswordPage_LabelConfirmPassword;
                return;
            }

            // 文字数チェック
            if (NewPassword.Trim().Length > 16 || NewPassword.Trim().Length < 8)
            {
                NewPasswordErrorLabel = TextResource.Common_YourPasswordMustBe8to16;
                return;
            }
            if (VerifyPassword.Trim().Length > 16 || VerifyPassword.Trim().Length < 8)
            {
                VerifyPasswordErrorLabel = TextResource.Common_YourPasswordMustBe8to16;
                return;
            }

            string unSupportedChars = NewPassword.GetUnsupportedPasswordChars();
            if (unSupportedChars.Length > 0)
            {
                NewPasswordErrorLabel = $"{TextResource.Common_YourPasswordCannotContain} {unSupportedChars}";
                return;
            }
            // 使用できない文字列が使われていないかチェック
            string unSupportedVerifiedChars = VerifyPassword.GetUnsupportedPasswordChars();
            if (unSupportedVerifiedChars.Length > 0)
            {
                VerifyPasswordErrorLabel = $"{TextResource.Common_YourPasswordCannotContain} {unSupportedVerifiedChars}";
                return;
            }

            using (var http = new HttpManager())
            {
                if (!http.IsOnNetwork())
                {
                    _pageDialogService.ShowNetworkOffAlert();
                    return;
                }
                using (UserDialogs.Instance.Loading(string.Empty, null, null, true, MaskType.None))
                {
                    try
                    {
                        // サーバに問い合わせ
                        await http.UpdateUser(new BeanUserPasswordUpdate
                        {
                            Password = this.OldPassword,
                            NewPassword = this.NewPassword,
                            AuthType = "EMAIL"
                        });
                        // パスワード変更完了ダイアログ表示
                        await _pageDialogService.DisplayAlertAsync(
                            TextResource.Common_PasswordChangeConfirmTitle, "",
                            TextResource.Common_PasswordChangeConfirmOK);
                        await _navigationService.GoBackAsync();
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

        public void OnApiException(ApiException e)
        {
            switch (e.ErrorCode)
            {
                case ErrorCode.EC_1001_AUTHENTICATION_FAILED:
                    OldPasswordErrorLabel = TextResource.ChangePasswordPage_LabelPasswordIsIncorrect;
                    break;
                default:
                    _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
                    break;
            }
        }

        public void OnException(Exception e)
        {
            if (e is HttpRequestException httpRequestException)
            {
#if DEBUG
                Debug.WriteLine("http error");
#endif
                _pageDialogService.ShowNetworkOffAlert();
            }
            else
            {
                _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }
        }

        #endregion
    }
}
