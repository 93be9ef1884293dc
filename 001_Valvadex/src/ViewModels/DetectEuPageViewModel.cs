using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Acr.UserDialogs;
using Valvadex.Services.Preferences;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Valvadex.TextResources;

namespace Valvadex.ViewModels
{
    public class DetectEuPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IUserDialogs _userDialog;

        #region Field

        private int _selectedIndex;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetProperty(ref _selectedIndex, value);
        }

        private RegionInfo _selectedRegion;

        public RegionInfo SelectedRegion
        {
            get => _selectedRegion;
            set => SetProperty(ref _selectedRegion, value);
        } 
        #endregion

        #region Command
        public DelegateCommand DoneCommand { get; set; }
        #endregion

        public List<RegionInfo> RegionPickerOptions =>
            CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(x => new RegionInfo(x.Name))
                .Distinct().OrderBy(x => x.DisplayName).ToList();

        private bool _isOnNavigating = false;
        public DetectEuPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,IUserDialogs userDialog )
        {
            _navigationService = navigationService;
            _userDialog = userDialog;
            _pageDialogService = pageDialogService;
            DoneCommand = new DelegateCommand(DoneSelectCountry);
            SelectedRegion = RegionInfo.CurrentRegion;
            
        }

        /// <summary>
        /// "完了"ボタン押下ハンドル
        /// </summary>
        private async void DoneSelectCountry()
        {
            if (SelectedRegion == null)
            {
                await _pageDialogService.DisplayAlertAsync(null, TextResource.DetectEuPage_LabelLawExplanation, TextResource.Common_DialogClose);
                return;
            }
            
            PreferencesHelper.RegionInfo = SelectedRegion;
            if(_isOnNavigating) return;
            _isOnNavigating = true;
            var result = await _navigationService.GoBackAsync(null, true);
            if (!result.Success)
            {
#if DEBUG
                Console.WriteLine("setting city background change err:" + result.Exception.ToString());
#endif
            }
            _isOnNavigating = false;
        }
    }
}
