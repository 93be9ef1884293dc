/*
 * Drives a sign-up page that registers an account either by email and password or through Google,
 * Facebook or Apple authorization. The email path checks the form fields in a fixed order and
 * stops at the first failure, setting one error label. If all checks pass, it calls the sign-up
 * API, stores the returned host, region and token in preferences, fetches the new user, replaces
 * the local Realm contents with it and opens the profile page. The provider paths only open an
 * authorization page. The result arrives later through each client's Completed event. That event
 * is subscribed in OnNavigatedTo and removed in OnNavigatedFrom or by the handler itself, and it
 * leads to a provider-specific sign-up page that receives the callback's query string.
 */
using Acr.UserDialogs;
using Valvadex.Services.Database;
using Valvadex.Services.OAuth.Client;
using Valvadex.Services.Preferences;
using Valvadex.Services.Safari;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Valvadex.UIComponents.PopupPages;
using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Support;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class SignUpAccountPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IUserDialogs _userDialog;
        private readonly ISafariService _safariService;
        /// <summary>
        /// Backing field for Email; SignUp sends this field as the account Id, so it carries
        /// whatever value Email last wrote, including the normalized at sign.
        /// </summary>
        private string _email;
        private string _password;
        private string _lastName;
        private string _firstName;
        private string _emailErrorLabel;
        private string _passwordErrorLabel;
        private string _firstNameErrorLabel;
        private bool _isLoading;
        public DelegateCommand ShowTermsAndConditionCommand { get; set; }
        public DelegateCommand ShowPrivacyPolicyCommand { get; set; }
        public DelegateCommand ShowPersonalInformationAgreementCommand { get; set; }
        public DelegateCommand SignUpCommand { get; set; }
        public DelegateCommand QuitCommand { get; set; }
        public DelegateCommand SignUpWithAppleCommand { get; set; }
        public DelegateCommand SignUpWithFacebookCommand { get; set; }
        public DelegateCommand SignUpWithGoogleCommand { get; set; }
        public string Email { get => _email; set => SetProperty(ref _email, value); }
        public string Password { get => _password; set => SetProperty(ref _password, value); }
        public string LastName { get => _lastName; set => SetProperty(ref _lastName, value); }
        public string FirstName { get => _firstName; set => SetProperty(ref _firstName, value); }
        public string EmailErrorLabel { get => _emailErrorLabel; set => SetProperty(ref _emailErrorLabel, value); }
        public string PasswordErrorLabel { get => _passwordErrorLabel; set => SetProperty(ref _passwordErrorLabel, value); }
        public string FirstNameErrorLabel { get => _firstNameErrorLabel; set => SetProperty(ref _firstNameErrorLabel, value); }
        private int _selectedIndex;
        public int SelectedIndex { get => _selectedIndex; set => SetProperty(ref _selectedIndex, value); }
        private RegionInfo _selectedRegion;
        /// <summary>
        /// Starts from the saved preference or the device region; its two-letter ISO code is sent
        /// as the account's country.
        /// </summary>
        public RegionInfo SelectedRegion { get => _selectedRegion; set => SetProperty(ref _selectedRegion, value); }
        private bool _isChina;
        /// <summary>
        /// Computed once in the constructor; changing SelectedRegion afterwards does not update it.
        /// </summary>
        public bool IsChina { get => _isChina; set => SetProperty(ref _isChina, value); }
        /// <summary>
        /// Rebuilt on every read: one RegionInfo per specific culture, repeated regions dropped by
        /// Distinct under RegionInfo equality, then sorted by display name, so each read allocates
        /// a new list.
        /// </summary>
        public List<RegionInfo> RegionPickerOptions => CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(x => new RegionInfo(x.Name)).Distinct().OrderBy(x => x.DisplayName).ToList();
        /// <summary>
        /// Raised only after SignUp passes validation and the network check, and lowered once the
        /// sign-up attempt ends, whether it succeeded or its exception was caught.
        /// </summary>
        public bool IsLoading { get => _isLoading; set => SetProperty(ref _isLoading, value); }
        /// <summary>
        /// The three OAuth clients are fetched in the constructor; their Completed events are how
        /// provider results reach this view model.
        /// </summary>
        private readonly GoogleOAuthClient _googleOAuthClient;
        private readonly FacebookOAuthClient _facebookOAuthClient;
        private readonly AppleOAuthClient _appleOAuthClient;

        /// <summary>
        /// The loading indicator stays up while the page is pushed and is hidden when the using
        /// block disposes the Loading handle.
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

        /// <summary>
        /// Same pattern as ShowTermsAndCondition, for the privacy policy page.
        /// </summary>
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

        /// <summary>
        /// Same pattern as ShowTermsAndCondition, for the personal information transfer page.
        /// </summary>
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

        /// <summary>
        /// Validates in this order: email present, email format, password present, password length,
        /// first name present, password characters, stopping at the first failure. It is async
        /// void, so every failure after validation must be caught here; API errors go to
        /// OnApiException and all others to OnException.
        /// </summary>
        private async void SignUp()
        {
            // All three labels are cleared first, so only the current attempt's single failure is
            // displayed.
            EmailErrorLabel = null;
            PasswordErrorLabel = null;
            FirstNameErrorLabel = null;

            // Whitespace-only input counts as empty.
            if (Email == null || Email.Trim().Length == 0)
            {
                EmailErrorLabel = TextResource.SignUpAccountPage_LabelUsernameIsEmpty;
                return;
            }

            // Full-width at signs become ASCII before the format check, and the result is written
            // back through Email, so both the field and _email hold the normalized text.
            Email = Email.Replace("＠", "@");

            if (!Email.IsEmailFormat())
            {
                EmailErrorLabel = TextResource.SignUpAccountPage_LabelUsernameMustBeEmail;
                return;
            }

            if (Password == null || Password.Trim().Length == 0)
            {
                PasswordErrorLabel = TextResource.SignUpAccountPage_LabelPasswordIsEmpty;
                return;
            }

            // Length is measured after trimming: for example "  abc1234  " trims to 7 characters
            // and fails, while any trimmed length from 8 to 16 passes.
            if (Password.Trim().Length > 16 || Password.Trim().Length < 8)
            {
                PasswordErrorLabel = TextResource.Common_YourPasswordMustBe8to16;
                return;
            }

            if (FirstName == null || FirstName.Trim().Length == 0)
            {
                FirstNameErrorLabel = TextResource.SignUpAccountPage_LabelFirstNameIsEmpty;
                return;
            }

            // Checked last, so a password with both a bad length and unsupported characters
            // reports only the length. The label appends the characters returned by the extension.
            if (Password.GetUnsupportedPasswordChars().Length > 0)
            {
                PasswordErrorLabel = TextResource.Common_YourPasswordCannotContain + " " + Password.GetUnsupportedPasswordChars();
                return;
            }

            using HttpManager http = new HttpManager();
            using Realm realm = Realm.GetInstance();
            // The HttpManager and Realm are using declarations, so they stay alive until the
            // method ends, across the awaits below. When offline, the network alert shows and
            // IsLoading is never raised.
            if (!http.IsOnNetwork())
            {
                _pageDialogService.ShowNetworkOffAlert();
                return;
            }

            IsLoading = true;
            using (UserDialogs.Instance.Loading())
            {
                try
                {
                    // Country is SelectedRegion's two-letter code, for example "JP" for Japan;
                    // Type marks this as an email registration.
                    var accessInfo = await http.SignUp(new BeanUserInsert
                    {
                        Id = _email,
                        Password = Password,
                        FirstName = FirstName,
                        LastName = LastName,
                        Country = SelectedRegion.TwoLetterISORegionName,
                        Type = "EMAIL"
                    });
                    // Preferences are written before GetUser, so they are already saved even if
                    // fetching or storing the user throws afterwards.
                    PreferencesHelper.Host = accessInfo.Host;
                    PreferencesHelper.HostingRegion = accessInfo.HostingRegion;
                    PreferencesHelper.IsTempSigned = accessInfo.IsTempSigned;
                    PreferencesHelper.Token = accessInfo.Token;
                    var beanUser = await http.GetUser();
                    // Every object in the local Realm is removed inside one write transaction
                    // before the new user is saved, so no earlier local data survives the sign-up.
                    realm.Write(() => realm.RemoveAll());
                    realm.SaveUser(beanUser.ToUser());


                    // The leading slash makes this an absolute Prism navigation, which replaces
                    // the navigation stack instead of pushing onto it.
                    var result = await _navigationService.NavigateAsync("/RootNavigationPage/SignUpProfilePage");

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
            // Reached after success and after either catch block, since both fall through.
            IsLoading = false;
            return;
        }

        /// <summary>
        /// On iOS the authorization URL opens through the Safari service; elsewhere the client
        /// opens a browser itself. Either way, the result comes back later through Completed and is
        /// handled by OnGoogleDataReceived.
        /// </summary>
        private async void SignUpWithGoogle()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await _safariService.OpenSafariService(_googleOAuthClient.GetAuthorizationUrl());
            }
            else
            {
                await _googleOAuthClient.AuthorizeWithBrowser();
            }
        }

        /// <summary>
        /// Same flow as SignUpWithGoogle; the result is handled by OnFacebookDataReceived.
        /// </summary>
        private async void SignUpWithFacebook()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await _safariService.OpenSafariService(_facebookOAuthClient.GetAuthorizationUrl());
            }
            else
            {
                await _facebookOAuthClient.AuthorizeWithBrowser();
            }
        }

        /// <summary>
        /// Same flow as SignUpWithGoogle; the result is handled by OnAppleDataReceived.
        /// </summary>
        private async void SignUpWithApple()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await _safariService.OpenSafariService(_appleOAuthClient.GetAuthorizationUrl());
            }
            else
            {
                await _appleOAuthClient.AuthorizeWithBrowser();
            }
        }

        private async void NavigateToBack()
        {
            await _navigationService.GoBackAsync();
        }


        /// <summary>
        /// Binds each command to its handler, picks the starting region and fetches the OAuth
        /// clients. Event subscription is left to OnNavigatedTo.
        /// </summary>
        public SignUpAccountPageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialogService,
            IUserDialogs userDialog,
            ISafariService safariService)
        {
            _safariService = safariService;
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _userDialog = userDialog;

            ShowTermsAndConditionCommand = new DelegateCommand(ShowTermsAndCondition);
            ShowPersonalInformationAgreementCommand = new DelegateCommand(ShowPersonalInformationAgreement);
            ShowPrivacyPolicyCommand = new DelegateCommand(ShowPrivacyPolicy);
            SignUpCommand = new DelegateCommand(SignUp);
            QuitCommand = new DelegateCommand(NavigateToBack);
            SignUpWithAppleCommand = new DelegateCommand(SignUpWithApple);
            SignUpWithFacebookCommand = new DelegateCommand(SignUpWithFacebook);
            SignUpWithGoogleCommand = new DelegateCommand(SignUpWithGoogle);

            SelectedRegion = PreferencesHelper.RegionInfo ?? RegionInfo.CurrentRegion;
            // True when the saved flag is set or the starting region code is "CN".
            IsChina = PreferencesHelper.IsChina || SelectedRegion.TwoLetterISORegionName == "CN";


            _googleOAuthClient = GoogleOAuthClient.GetInstance();
            _facebookOAuthClient = FacebookOAuthClient.GetInstance();
            _appleOAuthClient = AppleOAuthClient.GetInstance();
        }

        /// <summary>
        /// Only three error codes produce feedback; an ApiException with any other code shows
        /// nothing. A duplicate ID is reported under the email field rather than in a dialog. It is
        /// async void, so SignUp does not wait for the alerts.
        /// </summary>
        private async void OnApiException(ApiException e)
        {
            if (e.ErrorCode == ErrorCode.AlreadyExistsIDError)
            {
                EmailErrorLabel = TextResource.SignUpAccountPage_LabelUsernameInUse;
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
        /// HttpRequestException is treated as lost connectivity; any other exception shows its own
        /// message in an alert that is not awaited.
        /// </summary>
        private void OnException(Exception e)
        {
            if (e is HttpRequestException)
            {
                _pageDialogService.ShowNetworkOffAlert();
            }
            else
            {
                _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }
        }

        /// <summary>
        /// Googleの認証が完了した時の処理
        /// </summary>
        private async void OnGoogleDataReceived(object sender, Services.OAuth.OAuthEventArgs e)
        {
            // Closes the Safari view that SignUpWithGoogle opened on iOS before continuing.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await _safariService.CloseSafariService();
            }

            // Unsubscribes at once so the handler runs once per subscription; OnNavigatedTo adds
            // it again on the next visit.
            _googleOAuthClient.Completed -= OnGoogleDataReceived;

            // Shows a toast popup, waits 1300 ms, then pops it before navigating.
            await PopupNavigation.Instance.PushAsync(new ToastPopupPage("Loading", 2000), true);
            await Task.Delay(1300);
            await PopupNavigation.Instance.PopAsync();


            // Prism parses the callback URI's query string into navigation parameters for the
            // Google sign-up page; the relative name pushes onto the current stack.
            var result = await _navigationService.NavigateAsync("SignUpGooglePage", new NavigationParameters(e.Uri.Query));
            if (!result.Success)
            {
            }
        }

        /// <summary>
        /// Facebookの認証が完了した時の処理
        /// </summary>
        private async void OnFacebookDataReceived(object sender, Services.OAuth.OAuthEventArgs e)
        {
            // Closes the Safari view opened by SignUpWithFacebook on iOS.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await _safariService.CloseSafariService();
            }

            // Runs once per subscription, as in the Google handler.
            _facebookOAuthClient.Completed -= OnFacebookDataReceived;

            await PopupNavigation.Instance.PushAsync(new ToastPopupPage("Loading", 2000), true);
            await Task.Delay(1300);
            await PopupNavigation.Instance.PopAsync();

            // Passes the Facebook callback query string as navigation parameters.
            var result = await _navigationService.NavigateAsync("SignUpFacebookPage", new NavigationParameters(e.Uri.Query));
            if (!result.Success)
            {
            }
        }

        /// <summary>
        /// Appleの認証が完了した時の処理
        /// </summary>
        private async void OnAppleDataReceived(object sender, Services.OAuth.OAuthEventArgs e)
        {
            // Closes the Safari view opened by SignUpWithApple on iOS.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await _safariService.CloseSafariService();
            }

            // Runs once per subscription, as in the Google handler.
            _appleOAuthClient.Completed -= OnAppleDataReceived;

            await PopupNavigation.Instance.PushAsync(new ToastPopupPage("Loading", 2000), true);
            await Task.Delay(1300);
            await PopupNavigation.Instance.PopAsync();

            // The query keys (id, access_token, email and others) are read by
            // SignUpApplePageViewModel.OnNavigatingTo.
            var result = await _navigationService.NavigateAsync("SignUpApplePage", new NavigationParameters(e.Uri.Query));
            if (!result.Success)
            {
            }
        }

        /// <summary>
        /// Pairs with OnNavigatedTo so each visit adds and later removes one subscription per
        /// client.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            _googleOAuthClient.Completed -= OnGoogleDataReceived;
            _facebookOAuthClient.Completed -= OnFacebookDataReceived;
            _appleOAuthClient.Completed -= OnAppleDataReceived;
        }

        /// <summary>
        /// Subscribes on each arrival, so a provider flow started from this page reports back here.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            _googleOAuthClient.Completed += OnGoogleDataReceived;
            _facebookOAuthClient.Completed += OnFacebookDataReceived;
            _appleOAuthClient.Completed += OnAppleDataReceived;
        }
    }
}
