/*
 * Shows one notice handed over by the notice list. OnNavigatedTo takes the BeanNotice from the
 * "Notice" parameter and copies its CreatedAt and Content into bindable properties. Internet
 * connectivity is sampled once, when the view model is constructed. A back command returns to the
 * previous page.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Essentials;

using BranoLia.Bean.Response;

namespace Valvadex.ViewModels
{
    /// <summary>
    /// お知らせ内容ページのViewModel
    /// </summary>
    public class NoticePageViewModel : BindableBase, INavigatedAware
    {
        /// <summary>
        /// ナビゲーションサービス
        /// </summary>
        private readonly INavigationService _navigationService;

        /// <summary>
        /// タイトル
        /// </summary>
        private string _title;

        /// <summary>
        /// お知らせ内容
        /// </summary>
        private string _noticeContent;

        /// <summary>
        /// 作成日時
        /// </summary>
        private long _createdAt;

        /// <summary>
        /// インターネット接続有無
        /// </summary>
        private bool _isInternetConnected;

        /// <summary>
        /// 通知お知らせパラメータ
        /// </summary>
        private BeanNotice _notice;

        /// <summary>
        /// 取得、または設定をします
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// 取得、または設定をします
        /// </summary>
        public string NoticeContent
        {
            get { return _noticeContent; }
            set { SetProperty(ref _noticeContent, value); }
        }

        /// <summary>
        /// 取得、または設定をします
        /// </summary>
        public long CreatedAt
        {
            get { return _createdAt; }
            set { SetProperty(ref _createdAt, value); }
        }

        /// <summary>
        /// 取得、または設定をします
        /// </summary>
        public bool IsInternetConnected
        {
            get { return _isInternetConnected; }
            set { SetProperty(ref _isInternetConnected, value); }
        }

        /// <summary>
        /// Holds the notice received in OnNavigatedTo; CreatedAt and NoticeContent are set from it
        /// only at that moment, so later changes to the same object are not reflected in them.
        /// </summary>
        public BeanNotice Notice
        {
            get
            {                
                return _notice;
            }
            set
            {
                SetProperty(ref _notice, value);
            }
        }
        
        /// <summary>
        /// 前の画面へ戻るコマンド
        /// </summary>
        public DelegateCommand NavigateToBackCommand { get; set; }

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="navigationService"></param>
        public NoticePageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
            // NetworkAccess is read only here, so IsInternetConnected shows the state at
            // construction and does not follow later network changes.
            IsInternetConnected = Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// 戻る
        /// </summary>
        private void NavigateToBack()
        {
            // The task from GoBackAsync is not awaited, so the command returns before the
            // navigation finishes.
            _navigationService.GoBackAsync();
        }
        #region Interface of INavigatedAware

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // When the "Notice" parameter is null, Notice, CreatedAt and NoticeContent keep their
            // previous values.
            if (parameters["Notice"] != null)
            {
                // The explicit cast throws InvalidCastException if the parameter holds anything
                // other than a BeanNotice.
                Notice = (BeanNotice)parameters["Notice"];
                CreatedAt = Notice.CreatedAt;
                NoticeContent = Notice.Content;
            }
        }

        #endregion
    }
}
