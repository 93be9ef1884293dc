/*
 * Collects and checks the details of a new account that arrives from a Facebook sign-in, then
 * registers it with the server. Prism calls OnNavigatingTo first, which fills the Facebook id,
 * access token, email and names from navigation parameters. The bound page lets the user edit
 * these and fires SignUpCommand. SignUp validates the fields, calls the server, stores the
 * returned host and token in preferences, replaces the local Realm contents with the fetched user
 * and moves on to the profile page. Failures go to OnApiException or OnException, which show
 * alerts; a duplicate account is sent to the sign-in page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Acr.UserDialogs;
using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Support;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;

namespace Valvadex.ViewModels
{
    public class SignUpFacebookPageViewModel : BindableBase, INavigatingAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;

        private string _email;
        private string _lastName;
        private string _firstName;
        private string _emailErrorLabel;
        private string _firstNameErrorLabel;

        private bool _isLoading;
        private bool _isEmailChangeable;
        private int _selectedIndex;

        private RegionInfo _selectedRegion;

        /// <summary>
        /// These two are set only in OnNavigatingTo and are not bound to the page; SignUp sends
        /// them unchanged in the request.
        /// </summary>
        private string _id;
        private string _accessToken;

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value);
        }

        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        public string EmailErrorLabel
        {
            get => _emailErrorLabel;
            set => SetProperty(ref _emailErrorLabel, value);
        }

        public string FirstNameErrorLabel
        {
            get => _firstNameErrorLabel;
            set => SetProperty(ref _firstNameErrorLabel, value);
        }

        public bool IsEmailChangeable
        {
            get => _isEmailChangeable;
            set => SetProperty(ref _isEmailChangeable, value);
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetProperty(ref _selectedIndex, value);
        }

        public RegionInfo SelectedRegion
        {
            get => _selectedRegion;
            set => SetProperty(ref _selectedRegion, value);
        }

        /// <summary>
        /// Builds a new list on every read: one RegionInfo per specific culture, with Distinct
        /// merging cultures that share a region (en-US and es-US both give US), sorted by display
        /// name.
        /// </summary>
        public List<RegionInfo> RegionPickerOptions
        {
            get => CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(x => new RegionInfo(x.Name))
                .Distinct()
                .OrderBy(x => x.DisplayName)
                .ToList();
        }

        #region DelegateCommand

        public DelegateCommand ShowTermsAndConditionCommand { get; set; }

        public DelegateCommand ShowPrivacyPolicyCommand { get; set; }

        public DelegateCommand ShowPersonalInformationAgreementCommand { get; set; }

        public DelegateCommand SignUpCommand { get; set; }

        public DelegateCommand QuitCommand { get; set; }

        #endregion

        public SignUpFacebookPageViewModel(INavigationService navigationService,
            IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            SignUpCommand = new DelegateCommand(SignUp);
            ShowTermsAndConditionCommand = new DelegateCommand(ShowTermsAndCondition);
            ShowPersonalInformationAgreementCommand = new DelegateCommand(ShowPersonalInformationAgreement);
            ShowPrivacyPolicyCommand = new DelegateCommand(ShowPrivacyPolicy);
            QuitCommand = new DelegateCommand(NavigateToBack);

            // Starts from the region saved in preferences and falls back to the device's current
            // region when none is stored.
            SelectedRegion = PreferencesHelper.RegionInfo ?? RegionInfo.CurrentRegion;
        }

        private async void SignUp()
        {
            // Both labels are cleared first so an earlier error disappears, and each check returns
            // on failure, so one attempt sets at most one label.
            EmailErrorLabel = null;
            FirstNameErrorLabel = null;

            // Whitespace-only input such as "   " counts as empty.
            if (Email == null || Email.Trim().Length == 0)
            {
                EmailErrorLabel = TextResource.SignUpAccountPage_LabelUsernameIsEmpty;
                return;
            }

            // The result is written back to Email, so a full-width at sign becomes the ASCII one
            // before the format check, and the page shows the corrected address.
            Email = Email.Replace("＠", "@");
            if (!Email.IsEmailFormat())
            {
                EmailErrorLabel = TextResource.SignUpAccountPage_LabelUsernameMustBeEmail;
                return;
            }

            if (FirstName == null || FirstName.Trim().Length == 0)
            {
                FirstNameErrorLabel = TextResource.SignUpAccountPage_LabelFirstNameIsEmpty;
                return;
            }

            using (var http = new HttpManager())
            using (var realm = Realm.GetInstance())
            {
                // With no network the method returns without showing any alert here.
                if (!http.IsOnNetwork())
                    return;

                // The loading indicator covers the request, the user fetch and the navigation, and
                // closes when this block ends, whether the try completes or an exception is
                // caught.
                using (UserDialogs.Instance.Loading(""))
                {
                    try
                    {
                        // Id carries the entered email, and Country sends the picked region's
                        // two-letter ISO code, for example "JP" for Japan.
                        var beanAccessInfo =
                            await http.SignUpWithFacebook(new BeanFacebookUserInsert
                            {
                                Id = _email,
                                FacebookId = _id,
                                FacebookAccessToken = _accessToken,
                                FirstName = FirstName,
                                LastName = LastName,
                                Country = SelectedRegion.TwoLetterISORegionName,
                                Type = @"FACEBOOK"
                            });

                        // The host, hosting region, temporary-sign flag and token are saved before
                        // GetUser is awaited.
                        PreferencesHelper.Host = beanAccessInfo.Host;
                        PreferencesHelper.HostingRegion = beanAccessInfo.HostingRegion;
                        PreferencesHelper.IsTempSigned = beanAccessInfo.IsTempSigned;
                        PreferencesHelper.Token = beanAccessInfo.Token;

                        var beanUser = await http.GetUser();
                        // RemoveAll inside a write transaction deletes every object in the local
                        // Realm, so nothing from an earlier account is left before the fetched
                        // user is saved.
                        realm.Write(() => realm.RemoveAll());
                        realm.SaveUser(beanUser.ToUser());

                        await _navigationService.NavigateAsync("SignUpProfilePage");
                    }
                    catch (ApiException e)
                    {
                        // The handlers are async void and not awaited, so the loading indicator,
                        // HttpManager and Realm are disposed while their alert may still be open.
                        OnApiException(e);
                    }
                    catch (Exception e)
                    {
                        OnException(e);
                    }
                }
            }
        }

        private async void ShowTermsAndCondition()
        {
            using (UserDialogs.Instance.Loading(""))
            {
                await _navigationService.NavigateAsync("TermsAndConditionPage");
            }
        }

        private async void ShowPrivacyPolicy()
        {
            using (UserDialogs.Instance.Loading(""))
            {
                await _navigationService.NavigateAsync("PrivacyPolicyPage");
            }
        }

        private async void ShowPersonalInformationAgreement()
        {
            using (UserDialogs.Instance.Loading(""))
            {
                await _navigationService.NavigateAsync("TransferPersonalInfoPage");
            }
        }

        private async void NavigateToBack()
        {
            await _navigationService.GoBackAsync();
        }

        public void OnNavigatingTo(INavigationParameters parameters)
        {
            // Prism calls this before the page appears; the as casts turn any non-string value
            // into null.
            _id = parameters["id"] as string;
            _accessToken = parameters["access_token"] as string;
            Email = parameters["email"] as string;
            FirstName = parameters["first_name"] as string;
            LastName = parameters["last_name"] as string;
            IsEmailChangeable = Email == null || Email == "undefined";
        }

        private async void OnApiException(ApiException e)
        {
            // Only DuplicateUserInformation gets the already-member alert; once it closes,
            // "../../SignInPage" removes two pages from the navigation stack and pushes the
            // sign-in page.
            if (e.ErrorCode == ErrorCode.DuplicateUserInformation)
            {
                // 既に登録されているユーザーです
                await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogAlreadyMemberTitle,
                    TextResource.Common_DialogAlreadyMemberContent, TextResource.Common_DialogClose);
                await _navigationService.NavigateAsync("../../SignInPage");
            }
            else
            {
                // Any other API error shows the server's message with no title.
                await _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }
        }

        private async void OnException(Exception e)
        {
            // Non-API failures, including those from GetUser or navigation, show the exception's
            // message.
            await _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
        }
    }
}
