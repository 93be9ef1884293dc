using Valvadex.TextResources;
using Acr.UserDialogs;
using BranoLia;
using BranoLia.Support;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Net.Http;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Realms;

namespace Valvadex.ViewModels
{
    public class DeleteAccountPageViewModel :BindableBase
    {
        #region Field
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;

        private string _confirmString;

        public string ConfirmString
        {
            get => _confirmString;
            set
            {
                SetProperty(ref _confirmString, value);
                RaisePropertyChanged(nameof(IsDeleteButtonEnabled));
            }
        }

        public bool IsDeleteButtonEnabled => this.ConfirmString != null
                                             && this.ConfirmString.Equals(TextResource.DeleteAccountPage_LabelDelete);
        #endregion

        #region Command

        public DelegateCommand DeleteAccountCommand { get; set; }
        #endregion

        public DeleteAccountPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            DeleteAccountCommand = new DelegateCommand(NavigateToDeleteAccountConfirmPage);
          
        }

        /// <summary>
        /// 退会確認ダイアログを開く
        /// </summary>
        private async void NavigateToDeleteAccountConfirmPage()
        {
            // 退会確認ダイアログ表示
            var deleteConfirm = await _pageDialogService.DisplayAlertAsync(
                TextResource.Common_DialogDeleteAccountTitle,
                TextResource.Common_DialogDeleteAccountContent,
                TextResource.Common_Delete,
                TextResource.Common_Cancel); 
            if(!deleteConfirm) return;
                     
                    using (var http = new HttpManager())
            using (var realm = Realm.GetInstance())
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
                        await http.DeleteUser();
                        // ユーザ削除
                        realm.Write(() => realm.RemoveAll());
                        // region解除
                        PreferencesHelper.Host = null;
                        PreferencesHelper.HostingRegion = null;
                        PreferencesHelper.IsTempSigned = false;
                        PreferencesHelper.Token = null;
                        
                        HttpConfig.DefaultConfig.UserUuid = null;
                        HttpConfig.DefaultConfig.ServiceHost = null;
                        HttpConfig.DefaultConfig.Token = null;
                        var result = await _navigationService.NavigateAsync($"/RootNavigationPage/DeleteAccountConfirmPage");
                        if (!result.Success)
                        {
#if DEBUG
                            Console.WriteLine("ChangePassword:" + result.Exception.ToString());
#endif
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

        /// <summary>
        /// 通信エラーコード
        /// </summary>
        /// <param name="e"></param>
        private void OnApiException(ApiException e)
        {
            switch (e.ErrorCode)
            {
                case ErrorCode.EC_2001_USER_NOT_FOUND:
                    // 退会済み
                    break;
                case ErrorCode.EC_9999_UNKNOWN:
                    // 不明
                    break;
            }
            _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDeleteAccountTitle, e.Message, TextResource.Common_DialogClose);
        }

        private void OnException(Exception e)
        {
            if (e is HttpRequestException)
            {
                // Httpレスポンスエラー
            }
            _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDeleteAccountTitle, e.Message, TextResource.Common_DialogClose);
        }
    }
}
