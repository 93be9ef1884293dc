using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Core.Models.Domains;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Realms;

namespace Valvadex.ViewModels
{
    public class CalibrationPageViewModel : BindableBase, INavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialog;

        #region Fields
        private bool _isTutorial;
        private bool _isNavigating;

        public bool IsTutorial
        {
            get => _isTutorial;
            set => SetProperty(ref _isTutorial, value);
        }

        private bool _isCloseMenuVisible;
        public bool IsCloseMenuVisible
        {
            get => _isCloseMenuVisible;
            set => SetProperty(ref _isCloseMenuVisible, value);
        } 
        #endregion

        #region Commands
        public DelegateCommand OpenCalibrationCommand { get; set; }
        public DelegateCommand CloseModalCommand { get; set; }
        public DelegateCommand SkipCommand { get; set; }
        #endregion

        public CalibrationPageViewModel(INavigationService navigationService, IPageDialogService pageDialog)
        {
            _navigationService = navigationService;
            _pageDialog = pageDialog;
            IsTutorial = false;
            _isNavigating = false;

            OpenCalibrationCommand= new DelegateCommand(OpenCalibration);
            CloseModalCommand = new DelegateCommand(CloseModal);
            SkipCommand = new DelegateCommand(Skip);
        }

        /// <summary>
        /// Skipボタンタッチハンドル
        /// </summary>
        private async void Skip()
        {
            if(! await _pageDialog.ShowTutorialSkipAlert()) return;
            await _navigationService.GoBackAsync(null, true);
        }

        /// <summary>
        /// Openボタンタッチハンドル
        /// </summary>
        private async void OpenCalibration()
        {
            if(_isNavigating) return;
            _isNavigating = true;

            try
            {
                using (var realm = Realm.GetInstance())
                {
                    var preference = realm.All<Preference>().FirstOrDefault();

                    if (preference != null && preference.FirmwareVersion >= 'C')
                    {
                        // fv『C』以降ならキャリブレーションモード実行可能
                        var navigationResult = await _navigationService.NavigateAsync("CalibrationOverlayPage",null, true);
                        if (!navigationResult.Success)
                        {
#if DEBUG
                            Debug.WriteLine(navigationResult.Exception.ToString());
#endif
                        }
                    }
                    else
                    {
                        await HandleFirmwareUpdateNeeded();
                    }
                }
            }
            catch (Exception)
            {
#if DEBUG
                throw;
#endif
            }
            finally
            {
                _isNavigating = false;
            }
        }
        
        /// <summary>
        /// ファームウェアアップデートダイアログ表示
        /// </summary>
        /// <returns></returns>
        private async Task HandleFirmwareUpdateNeeded()
        {
            // ファームウェアアップデートダイアログ表示
            var confirmAlert = await _pageDialog.DisplayAlertAsync(
                TextResource.Common_DialogFirmwareUpdateRequiredTitle,
                TextResource.Common_DialogFirmwareUpdateRequiredContent,
                TextResource.Common_DialogFirmwareUpdateRequiredUpdate, TextResource.Common_Cancel);
            
            // アップデートダイアログを開く
            if (confirmAlert)
            {
                var navigationResult = await _navigationService.NavigateAsync("FirmwareUpdatePage");
                if (!navigationResult.Success)
                {
#if DEBUG
                    Debug.WriteLine(navigationResult.Exception.ToString());
#endif
                }
            }
        }
        
        /// <summary>
        /// モーダル画面を閉じるハンドル
        /// </summary>
        private async void CloseModal()
        {
            if(_isNavigating) return;
            _isNavigating = true;
            var result = await _navigationService.GoBackAsync(null, true);
            if (!result.Success)
            {
#if DEBUG
                Debug.WriteLine(result.Exception.ToString());
#endif
            }
            _isNavigating = false;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
#if DEBUG
            Debug.WriteLine("Calibration - Navigated From");
#endif
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
#if DEBUG
            Debug.WriteLine("Calibration - Navigated To");
#endif
            using (var realm = Realm.GetInstance())
            {
                var preference = realm.All<Preference>().FirstOrDefault();
                if (preference != null)
                {
                }
            }
        }

        /// <summary>
        /// 画面遷移可能通知
        /// </summary>
        /// <param name="parameters"></param>
        public async void OnNavigatingTo(INavigationParameters parameters)
        {
#if DEBUG
            Debug.WriteLine("Calibration - Navigating To");
#endif
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                IsTutorial = (parameters["IsTutorial"] as bool?).GetValueOrDefault();
                IsCloseMenuVisible = (parameters["IsCloseMenuVisible"] as bool?).GetValueOrDefault();
            }
            else
            {
                // Calibration完了時
                if (parameters["IsCalibrated"] is bool isCalibrated && isCalibrated)
                {
                    if (IsCloseMenuVisible)
                    {
                        CloseModal();
                    }
                    else
                    {
                        await _navigationService.GoBackAsync();
                    }
                }

                using (var realm = Realm.GetInstance())
                {
                    var preference = realm.All<Preference>().FirstOrDefault();
                    if (preference != null && preference.HeadAngleAdjustment != null && IsTutorial)
                    {
                        var result = await _navigationService.NavigateAsync("TutorialEndTutorialPage");
                        if (!result.Success)
                        {
#if DEBUG
                            Debug.WriteLine(result.Exception.ToString());
#endif
                        }
                    }
                }
            }
        }
    }
}
