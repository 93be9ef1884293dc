/*
 * Lists notices stored in the local Realm database, newest first, and opens one when it is tapped.
 * On each navigation to the page other than a Back navigation, the Notice records are read,
 * converted to BeanNotice and sorted by CreatedAt descending into NoticeList. A tap passes the
 * chosen BeanNotice to the notice page under the "Notice" key. _isOnNavigating ignores further
 * taps until that navigation has finished.
 */
using Acr.UserDialogs;
using Valvadex.Core.Models.Domains;
using BranoLia.Bean.Response;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Valvadex.Support.Extensions;

namespace Valvadex.ViewModels
{
    /// <summary>
    /// お知らせ一覧ページのViewModel
    /// </summary>
    public class NoticeListPageViewModel : BindableBase, INavigatedAware
    {
        /// <summary>
        /// ナビゲーションサービス
        /// </summary>
        private readonly INavigationService _navigationService;

        /// <summary>
        /// タップ判定フラグ
        /// </summary>
        private bool _isOnNavigating = false;

        /// <summary>
        /// お知らせ一覧
        /// </summary>
        private List<BeanNotice> _noticeList;

        /// <summary>
        /// 処理のキャンセル用
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// お知らせ内容ページへ遷移するコマンド
        /// </summary>
        public DelegateCommand<BeanNotice> NavigateToNoticePageCommand { get; set;}

        /// <summary>
        /// お知らせ一覧のリスト生成
        /// </summary>
        public List<BeanNotice> NoticeList
        {
            get => _noticeList;
            set => SetProperty(ref _noticeList, value);
        }

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="navigationService"></param>
        public NoticeListPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            NavigateToNoticePageCommand = new DelegateCommand<BeanNotice>(NavigateToNoticePage);

            // Starts with an empty list so the bound view has a non-null source before
            // OnNavigatedTo loads the data.
            NoticeList = new List<BeanNotice>();
        }

        /// <summary>
        /// NoticeContentにお知らせ内容を遷移する
        /// </summary>
        /// <param name="notice"></param>
        private async void NavigateToNoticePage(BeanNotice notice)
        {
            // A second tap while the first navigation is still being awaited returns here, so the
            // notice page is not pushed twice.
            if (_isOnNavigating)
                return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading("")) {
                // The "Notice" key has to match the key NoticePageViewModel.OnNavigatedTo reads.
                NavigationParameters navigationParam = new NavigationParameters
                {
                    { "Notice", notice},
                };

                var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(PageNames.NoticePage)}", navigationParam, animated: true);
                if (!result.Success)
                {
                }
            }

            // Reached only after NavigateAsync has completed and the loading overlay has been
            // disposed.
            _isOnNavigating = false;
        }

        #region Interface of INavigatedAware

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Returning from the notice page skips the reload, so the list keeps its current
            // contents and order.
            if (parameters.GetNavigationMode() == NavigationMode.Back)
                return;

            using (UserDialogs.Instance.Loading(""))
            using (var realm = Realm.GetInstance())
            {
                // The first ToList copies the Realm results into memory before ToBeanNotice runs,
                // and the last ToList builds the finished list before the Realm instance is
                // disposed. Sorting by CreatedAt descending turns 100, 300, 200 into 300, 200,
                // 100.
                NoticeList = realm.All<Notice>()?.ToList()?.Select(x => x.ToBeanNotice())?.OrderByDescending(x => x.CreatedAt)?.ToList();
            }
        }

        #endregion
    }
}
