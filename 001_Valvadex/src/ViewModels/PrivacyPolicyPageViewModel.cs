/*
 * Fetches the privacy policy text from the server through HttpManager each time the page is
 * navigated to and exposes it as PrivacyPolicy. IsLoading stays true while the request is in
 * flight. An ApiException goes to OnApiException and any other failure to OnException, and the
 * HttpManager is disposed after the request.
 */
using BranoLia;
using BranoLia.Bean;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Net.Http;
using Xamarin.Forms;

using BranoLia.Bean.Response;
using BranoLia.Support;
using Newtonsoft.Json;

namespace Valvadex.ViewModels
{
    /// <summary>
    /// View model for the privacy policy page; the bound text arrives asynchronously, so the view
    /// first shows the previous value, or null on a first visit.
    /// </summary>
    public class PrivacyPolicyPageViewModel : BindableBase, INavigatedAware
    {
        /// <summary>
        /// プライバシーポリシー
        /// </summary>
        private string _privacyPolicy;

        /// <summary>
        /// 取得、または設定をします
        /// Loadingアニメーション有効無効
        /// </summary>
        private bool _isLoading;

        #region [プロパティ]

        /// <summary>
        /// 取得、または設定をします
        /// </summary>
        public string PrivacyPolicy
        {
            get { return _privacyPolicy; }
            set { SetProperty(ref _privacyPolicy, value); }
        }

        /// <summary>
        /// 取得、または設定をします
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        #endregion

        #region [生成メソッド]

        public PrivacyPolicyPageViewModel(INavigationService navigationService)
        {
        }

        #endregion

        #region [Interface of INavigatedAware]

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Declared async void, so navigation continues while the request runs, and the page may
        /// appear before PrivacyPolicy is filled in.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            using(HttpManager http = new HttpManager())
            {
                try
                {
                    IsLoading = true;
                    // The awaited text replaces PrivacyPolicy; if the call throws, PrivacyPolicy
                    // keeps its previous value and the exception goes to the matching handler
                    // below.
                    PrivacyPolicy = await http.GetSoulFitPrivacyPolicyPage();
                }
                catch (ApiException e)
                {
                    OnApiException(e);
                }
                catch (Exception e)
                {
                    OnException(e);
                }

                // Sits after the try/catch rather than inside it, so the loading indicator is
                // cleared after both success and failure.
                IsLoading = false;
            }

        }

        /// <summary>
        /// APIの結果エラー時の処理
        /// </summary>
        /// <param name="e"></param>
        public void OnApiException(ApiException e)
        {
            // Only ErrorCode.BadParameter is singled out; any other error code leaves this method
            // with nothing done.
            if (e.ErrorCode == ErrorCode.BadParameter)
            {
            }
        }

        /// <summary>
        /// 通信周りの一般的の例外処理
        /// </summary>
        /// <param name="e"></param>
        public void OnException(Exception e)
        {
            // Only HttpRequestException is distinguished; other exception types leave this method
            // with nothing done.
            if (e is HttpRequestException)
            {
                             
            }
        }

        #endregion
    }
}
