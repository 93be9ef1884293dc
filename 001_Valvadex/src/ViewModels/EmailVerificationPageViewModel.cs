/*
 * Runs an email verification screen: it can send a verification mail on arrival, then asks the
 * server for the verification status every five seconds while the page is shown. When the server
 * reports the address verified, polling stops, the single button changes from resend to done, and
 * the flag is saved on the local Realm user. The button's text and command are both bindable
 * properties and are swapped together on success. The timer is started in OnNavigatedTo and
 * stopped in OnNavigatedFrom or once verification succeeds.
 */
using Acr.UserDialogs;
using BranoLia;
using BranoLia.Bean.Response;
using BranoLia.Support;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Valvadex.Support;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Valvadex.UIComponents.PopupPages;
using Rg.Plugins.Popup.Services;
using Realms;
using Valvadex.Core.Models.Domains;
using System;
using System.Net.Http;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class EmailVerificationPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Drives the polling; it is built in the constructor but does not run until OnNavigatedTo
        /// starts it.
        /// </summary>
        private readonly StoppableTimer _timer;

        private string _email;
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        private bool _isEmailVerified;
        public bool IsEmailVerified
        {
            get => _isEmailVerified;
            set => SetProperty(ref _isEmailVerified, value);
        }

        private string _resendAndDonebuttonText;
        public string ResendAndDoneButtonText
        {
            get => _resendAndDonebuttonText;
            set => SetProperty(ref _resendAndDonebuttonText, value);
        }

        private DelegateCommand _resendAndDoneCommand;
        /// <summary>
        /// Settable rather than fixed because CheckVerificationStatus replaces the resend command
        /// with Done, and SetProperty notifies the bound button of the new command.
        /// </summary>
        public DelegateCommand ResendAndDoneCommand
        {
            get => _resendAndDoneCommand;
            set => SetProperty(ref _resendAndDoneCommand, value);
        }

        public EmailVerificationPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            ResendAndDoneCommand = new DelegateCommand(ResendMail);
            ResendAndDoneButtonText = TextResource.EmailVerificationPage_ButtonResend;
            _timer = new StoppableTimer(TimeSpan.FromSeconds(5), CheckVerificationStatus, true);
        }
        
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            _timer.Stop();
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            string path = _navigationService.GetNavigationUriPath();
            // Only when the navigation path contains AccountPage is the stored email shown and a
            // mail sent; on other paths Email is not set here and only polling begins.
            if (path.Contains("AccountPage"))
            {
                using (HttpManager http = new HttpManager())
                {
                    using (Realm realm = Realm.GetInstance())
                    {
                        Email = realm.GetOrMakeUser().Email;

                        try
                        {
                            // Errors are caught here so that the timer below still starts even
                            // when sending fails.
                            await http.VerifyUserEmailAfterSignUp(AppCode.IXROVEL);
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
            _timer.Start();
        }

        private void OnApiException(ApiException e)
        {

        }

        private void OnException(Exception e)
        {
            if (e is HttpRequestException)
            {

            }
        }

        /// <summary>
        /// Called on each timer tick. Any failure of the status request returns early, leaving
        /// IsEmailVerified and the timer as they were, so the next tick tries again.
        /// </summary>
        private async void CheckVerificationStatus()
        {
            using (HttpManager http = new HttpManager())
            {
                try
                {
                    IsEmailVerified = await http.GetEmailVerificationStatus();
                }
                catch
                {
                    return;
                }
            }

            if (IsEmailVerified)
            {
                // Stopped first so that no further status polls run once the address is verified.
                _timer.Stop();
                ResendAndDoneButtonText = TextResource.Common_Done;
                ResendAndDoneCommand = new DelegateCommand(Done);

                using (Realm realm = Realm.GetInstance())
                {
                    User user = realm.GetOrMakeUser();
                    // Realm changes must happen inside Write; the flag is stored on the local user
                    // record returned by GetOrMakeUser.
                    realm.Write(() => user.IsEmailVerified = IsEmailVerified);
                }
            }
        }

        /// <summary>
        /// Both catch blocks return, so the confirmation toast appears only after a successful
        /// send, and only once the loading overlay has been disposed.
        /// </summary>
        private async void ResendMail()
        {
            ToastPopupPage toast = new ToastPopupPage(TextResource.Common_EmailSentAlert, 2000, "preparerunview_connected.png", 60, false);

            using (HttpManager http = new HttpManager())
            {
                using (UserDialogs.Instance.Loading(""))
                {
                    try
                    {
                        await http.VerifyUserEmailAfterSignUp(AppCode.IXROVEL);
                    }
                    catch (ApiException e)
                    {
                        OnApiException(e);
                        return;
                    }
                    catch (Exception e)
                    {
                        OnException(e);
                        return;
                    }
                }
                await PopupNavigation.PushAsync(toast);
            }
        }

        private async void Done()
        {
            // Goes back one page, showing a loading overlay while the navigation is awaited.
            using (UserDialogs.Instance.Loading(""))
            {
                INavigationResult result = await _navigationService.GoBackAsync();
                if (!result.Success)
                {
                }
            }
        }
    }
}
