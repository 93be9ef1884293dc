/*
 * Completes an Apple-based sign-up. It takes the Apple identity and tokens from navigation
 * parameters, lets the user review the email, names and region, and registers the account.
 * OnNavigatingTo fills the fields before the page appears. SignUp then checks the email and first
 * name, calls the Apple sign-up API with the stored tokens, saves the returned host, region and
 * token to preferences, replaces the local Realm data with the fetched user and opens the profile
 * page. If the account already exists, a dialog is shown and the user is sent to the sign-in page.
 */
using Acr.UserDialogs;
using BranoLia.Bean.Request;
using BranoLia.Support;
using BranoLia;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;

namespace Valvadex.ViewModels
{
    public class SignUpApplePageViewModel : BindableBase, INavigatingAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private string _email;
        /// <summary>
        /// Nullable: stays null when no email_verified parameter arrives, rather than defaulting to
        /// false.
        /// </summary>
        private bool? _emailVerified;
        private string _lastName;
        private string _firstName;
        private string _emailErrorLabel;
        private string _firstNameErrorLabel;
        private bool _isLoading;
        /// <summary>
        /// Set true only when no email parameter arrived, so the user has to type one; nothing here
        /// sets it back to false.
        /// </summary>
        private bool _isEmailChangeable;
        private int _selectedIndex;
        private RegionInfo _selectedRegion;
        /// <summary>
        /// The Apple identity and tokens are set in OnNavigatingTo, are never shown, and are sent
        /// unchanged by SignUp.
        /// </summary>
        private string _id;
        private string _accessToken;
        private string _refreshToken;

        public string Email { get => _email; set => SetProperty(ref _email, value); }
        public string LastName { get => _lastName; set => SetProperty(ref _lastName, value); }
        public string FirstName { get => _firstName; set => SetProperty(ref _firstName, value); }
        public string EmailErrorLabel { get => _emailErrorLabel; set => SetProperty(ref _emailErrorLabel, value); }
        public string FirstNameErrorLabel { get => _firstNameErrorLabel; set => SetProperty(ref _firstNameErrorLabel, value); }
        public bool IsEmailChangeable { get => _isEmailChangeable; set => SetProperty(ref _isEmailChangeable, value); }
        public int SelectedIndex { get => _selectedIndex; set => SetProperty(ref _selectedIndex, value); }
        public RegionInfo SelectedRegion { get => _selectedRegion; set => SetProperty(ref _selectedRegion, value); }
        /// <summary>
        /// Rebuilt on every read, with repeated regions removed and the rest sorted by display
        /// name.
        /// </summary>
        public List<RegionInfo> RegionPickerOptions => CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(x => new RegionInfo(x.Name)).Distinct().OrderBy(x => x.DisplayName).ToList();

        public DelegateCommand ShowTermsAndConditionCommand { get; set; }
        public DelegateCommand ShowPrivacyPolicyCommand { get; set; }
        public DelegateCommand ShowPersonalInformationAgreementCommand { get; set; }
        public DelegateCommand SignUpCommand { get; set; }
        public DelegateCommand QuitCommand { get; set; }

        /// <summary>
        /// The starting region comes from saved preferences, or from the device region when none is
        /// saved.
        /// </summary>
        public SignUpApplePageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialogService
            )
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            SignUpCommand = new DelegateCommand(SignUp);
            ShowTermsAndConditionCommand = new DelegateCommand(ShowTermsAndCondition);
            ShowPersonalInformationAgreementCommand = new DelegateCommand(ShowPersonalInformationAgreement);
            ShowPrivacyPolicyCommand = new DelegateCommand(ShowPrivacyPolicy);
            QuitCommand = new DelegateCommand(NavigateToBack);
            SelectedRegion = PreferencesHelper.RegionInfo ?? RegionInfo.CurrentRegion;
        }

        /// <summary>
        /// Runs the same checks as the email sign-up but without the password ones: email present,
        /// email format, first name present. Only the first failure gets a label.
        /// </summary>
        private async void SignUp()
        {
            EmailErrorLabel = null;
            FirstNameErrorLabel = null;

            // メールアドレス形式のチェック
            if (Email == null || Email.Trim().Length == 0)
            {
                EmailErrorLabel = TextResource.SignUpAccountPage_LabelUsernameIsEmpty;
                return;
            }

            // Full-width at signs are converted before the format check and written back through
            // Email, which also updates _email.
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

            using HttpManager http = new HttpManager();
            using Realm realm = Realm.GetInstance();
            // When offline, the method returns without any message.
            if (http.IsOnNetwork())
            {
                using (UserDialogs.Instance.Loading())
                {
                    try
                    {
                        // Email comes from _email, which holds the normalized value; EmailVerified
                        // is null if the parameter was missing.
                        var accessInfo = await http.SignUpWithApple(new BeanAppleUserInsert
                        {
                            Email = _email,
                            EmailVerified = _emailVerified,
                            AppleId = _id,
                            AppleAccessToken = _accessToken,
                            AppleRefreshToken = _refreshToken,
                            FirstName = FirstName,
                            LastName = LastName,
                            Country = SelectedRegion.TwoLetterISORegionName,
                            Type = "APPLE"
                        });
                        // Preferences are written before GetUser, so they are already saved even
                        // if a later step throws.
                        PreferencesHelper.Host = accessInfo.Host;
                        PreferencesHelper.HostingRegion = accessInfo.HostingRegion;
                        PreferencesHelper.IsTempSigned = accessInfo.IsTempSigned;
                        PreferencesHelper.Token = accessInfo.Token;
                        var beanUser = await http.GetUser();
                        // Clears every object in the local Realm in one transaction before storing
                        // the new user.
                        realm.Write(() => realm.RemoveAll());
                        realm.SaveUser(beanUser.ToUser());

                        // A relative name pushes the profile page on top of the current stack.
                        var result = await _navigationService.NavigateAsync("SignUpProfilePage");

                        if (!result.Success)
                        {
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
        /// The loading indicator covers the navigation and is hidden when the using block ends.
        /// </summary>
        private async void ShowTermsAndCondition()
        {
            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("TermsAndConditionPage");

                if (!result.Success)
                {
                }
            }
        }

        private async void ShowPrivacyPolicy()
        {
            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("PrivacyPolicyPage");

                if (!result.Success)
                {
                }
            }
        }

        private async void ShowPersonalInformationAgreement()
        {
            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("TransferPersonalInfoPage");

                if (!result.Success)
                {
                }
            }
        }


        private async void NavigateToBack()
        {
            await _navigationService.GoBackAsync();
        }


        /// <summary>
        /// Runs before the page appears, so the fields are filled on first render. The keys match
        /// the query string that OnAppleDataReceived forwards, and a missing key yields null
        /// through the as casts.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
        {
            _id = parameters["id"] as string;
            _accessToken = parameters["access_token"] as string;
            _refreshToken = parameters["refresh_token"] as string;
            if (parameters["email_verified"] != null)
            {
                // bool.Parse accepts "true" or "false" in any letter case; any other text throws
                // FormatException, and OnNavigatingTo does not catch it.
                _emailVerified = bool.Parse(parameters["email_verified"] as string);
            }
            Email = parameters["email"] as string;
            FirstName = parameters["firstName"] as string;
            LastName = parameters["lastName"] as string;
            // With no email from Apple, the email field becomes editable so the user can enter
            // one.
            if (Email == null)
            {
                IsEmailChangeable = true;
            }
        }

        /// <summary>
        /// Only three error codes produce feedback. For an existing account, a dialog is shown,
        /// then "../../SignInPage" backs out two pages and opens the sign-in page.
        /// </summary>
        private async void OnApiException(ApiException e)
        {
            if (e.ErrorCode == ErrorCode.AlreadyExistsIDError)
            {
                // アカウントが既にある場合は、Appleでサインインを促す
                await _pageDialogService.DisplayAlertAsync(
                    TextResource.Common_DialogAlreadyMemberTitle,
                    TextResource.Common_DialogAlreadyMemberContent,
                    TextResource.Common_DialogClose
                    );
                var result = await _navigationService.NavigateAsync("../../SignInPage");
                if (!result.Success)
                {
                }
            }

            if (e.ErrorCode == ErrorCode.NotAllowAuthOperationError)
            {
                await _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }

            if (e.ErrorCode == ErrorCode.UnknownError)
            {
                await _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }
        }

        /// <summary>
        /// Every exception that is not an ApiException, including network failures, shows its raw
        /// message in an alert that is not awaited.
        /// </summary>
        private void OnException(Exception e)
        {
            _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
        }
    }
}
