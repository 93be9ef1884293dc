/*
 * Backs a legal and privacy menu in which each command navigates to one document page by name and
 * CloseCommand returns with GoBackAsync. Five of the document commands share _isOnNavigating, so a
 * second tap is ignored until the current navigation completes. The close menu starts hidden and
 * is shown when the page is opened with an IsCloseMenuVisible parameter.
 */
using System;
using Acr.UserDialogs;
using BranoLia;
using BranoLia.Bean.Request;
using Valvadex.Models;
using Valvadex.TextResources;
using Realms;
using Valvadex.Core.Models.Domains;
using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.Support.Extensions;
using Xamarin.Essentials;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Newtonsoft.Json;
using DryIoc;
using System.Net.Http;
using System.Net.Http.Headers;
using BranoLia.Bean.Response;
using Prism.AppModel;
using Valvadex.Services.Ble;
using Prism.Commands;
using BranoLia.Bean.Pair;
using Xamarin.Forms;
using Valvadex.Views;

namespace Valvadex.ViewModels
{
	public class LegalPrivacyPageViewModel : BindableBase, INavigatedAware
	{
		public LegalPrivacyPageViewModel(INavigationService navigationService, IUserDialogs userDialogs)
		{
			this._navigationService = navigationService;
			this._userDialog = userDialogs;

            TermsAndConditionsCommand = new DelegateCommand(NavigateToTermsAndConditionPage);
            PrivacyPolicyCommand = new DelegateCommand(NavigateToPrivacyPolicyPage);
            PersonalInformationTransferCommand = new DelegateCommand(NavigateToTransferPersonalInfoPage);
            SensitivePersonalInformationCommand = new DelegateCommand(NavigateToPersonalSensitiveInfoPage);
            PersonalLocationInformationCommand = new DelegateCommand(NavigateToPersonalLocationInfoPage);
            OpensourceLicensesCommand = new DelegateCommand(NavigateToOpensourceLicensesPage);
            CloseCommand = new DelegateCommand(CloseModal);
            // Hidden by default; only OnNavigatedTo can turn it on.
            IsCloseMenuVisible = false;
        }


		#region -- Public helpers --

		#endregion
		#region -- Public property declarations --

        public DelegateCommand TermsAndConditionsCommand { get; set; }
        public DelegateCommand PrivacyPolicyCommand { get; set; }
        public DelegateCommand PersonalInformationTransferCommand { get; set; }
        public DelegateCommand SensitivePersonalInformationCommand { get; set; }
        public DelegateCommand PersonalLocationInformationCommand { get; set; }
        public DelegateCommand OpensourceLicensesCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }
        /// <summary>
        /// Constant true; nothing in this class changes it.
        /// </summary>
        public bool IsSoulFit => true;

        public bool IsCloseMenuVisible
        {
            get { return _isCloseMenuVisible; }
            set { SetProperty(ref _isCloseMenuVisible, value); }
        }
		#endregion

		#region -- Private helpers --

        /// <summary>
        /// Pushes TermsAndConditionPage by its registered name relative to the current page. The
        /// guard is cleared once the task completes, whatever its result, and the four methods
        /// below follow the same pattern with their own page names.
        /// </summary>
        private async void NavigateToTermsAndConditionPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync($"TermsAndConditionPage");

            _isOnNavigating = false;
        }

        private async void NavigateToPrivacyPolicyPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync($"PrivacyPolicyPage");

            _isOnNavigating = false;
        }

        private async void NavigateToTransferPersonalInfoPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync($"TransferPersonalInfoPage");

            _isOnNavigating = false;
        }

        private async void NavigateToPersonalSensitiveInfoPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync($"PersonalSensitiveInfoPage");

            _isOnNavigating = false;
        }

        private async void NavigateToPersonalLocationInfoPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync($"PersonalLocationInfoPage");

            _isOnNavigating = false;
        }

        /// <summary>
        /// Routes by the OpensourceLicensePage type name, so the route follows that class name
        /// rather than a literal string.
        /// </summary>
        private async void NavigateToOpensourceLicensesPage()
        {
            await _navigationService.NavigateAsync($"{nameof(OpensourceLicensePage)}");
        }

        /// <summary>
        /// Returns to the page that opened this one.
        /// </summary>
        private async void CloseModal()
        {
            var result = await _navigationService.GoBackAsync(null, true);
        }

		#endregion

        #region -- Overrides --

        public void OnNavigatedFrom(INavigationParameters parameters)
        {

        }

        /// <summary>
        /// Only presence matters: any non-null value under IsCloseMenuVisible, including false,
        /// shows the close menu. Nothing here hides it again.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters["IsCloseMenuVisible"] != null)
            {
                IsCloseMenuVisible = true;
            }
        }

        #endregion

        #region -- Private declarations --

        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;

        private bool _isCloseMenuVisible;
        /// <summary>
        /// True while one of the guarded document navigations is running.
        /// </summary>
        private bool _isOnNavigating = false;

        #endregion
        
    }
}
