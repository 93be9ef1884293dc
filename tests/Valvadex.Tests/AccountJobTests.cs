/*
 * Drives the app through a simulated Phone. StartPhone opens a Phone on StartPage and points the
 * static HttpConfig.DefaultConfig.AuthHost at the fixture's server. Each test then executes
 * view-model commands and waits with RunUntil for the page or value it expects. SignUp walks
 * StartPage, SignUpAccountPage and SignUpProfilePage with a fresh e-mail and the password
 * Secret-123, so a later sign-in can reuse both. Results are checked from outside the pages,
 * through a new HttpManager from the fixture or through the default Realm, where the app keeps its
 * user record.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using BranoLia;
using BranoLia.Bean.Request;
using Realms;
using Valvadex.Services.Database;
using Valvadex.ViewModels;
using Valvadex.Views;
using Xunit;

namespace Valvadex.Tests
{
    // The account jobs through the program's pages and view models, against the replacement server.
    public class AccountJobTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public AccountJobTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ProfileSaveSendsTheChosenValues()
        {
            using var phone = StartPhone();
            var email = SignUp(phone);
            // SignUp ends on the profile page, so its binding context is the profile view model.
            var profile = (SignUpProfilePageViewModel)phone.CurrentPage.BindingContext;
            profile.DateOfBirth = new DateTime(1985, 3, 14);
            profile.SelectedSexIndex = 1;
            // The assert below expects 1.64 for this index, so index 74 stands for 164 cm and the
            // height list starts at 90 cm.
            profile.SelectedHeightMetricIndex = 164 - 90;
            profile.UserWeight = 58;
            profile.DoneCommand.Execute();

            // Leaving the profile page marks the end of the save, so the server is only queried
            // after that.
            Assert.True(phone.RunUntil(() => !(phone.CurrentPage is SignUpProfilePage)));
            var http = _server.NewHttpManager();
            var user = Task.Run(async () => { await http.SignIn(email, "Secret-123"); return await http.GetUser(); }).Result;
            // One tuple assert reports all four values at once when any differs. The chosen date
            // comes back as an eight-digit year-month-day string, sex index 1 as Gender false, and
            // the height in metres.
            Assert.Equal(("19850314", false, 1.64f, 58f), (user.DateOfBirth, user.Gender, user.Height, user.Weight));
        }

        [Fact]
        public void VerificationTurnsTrueAfterTheLinkIsFetched()
        {
            using var phone = StartPhone();
            SignUp(phone);
            var account = phone.Open<AccountPageViewModel>("/RootNavigationPage/RootTabbedPage/AccountPage");
            // The verification mail is read from console output, so standard output is captured
            // here and restored in the finally block, which keeps later output out of the writer.
            var console = Console.Out;
            var mails = new StringWriter();
            Console.SetOut(mails);
            try
            {
                account.EmailVerificationCommand.Execute();
                // Waits until a mail that contains the verification path has been written.
                Assert.True(phone.RunUntil(() => mails.ToString().Contains("/v1/verification/")));
            }
            finally
            {
                Console.SetOut(console);
            }
            // The verification command leaves the phone on the e-mail verification page.
            var page = (EmailVerificationPageViewModel)phone.CurrentPage.BindingContext;
            // Until the link is fetched, the page must report the address as unverified.
            Assert.False(page.IsEmailVerified);

            // The regex takes the link from its scheme up to the path segment after
            // /v1/verification/. Fetching it with a plain HttpClient stands for the user opening
            // the mail.
            Task.Run(() => new HttpClient().GetStringAsync(Regex.Match(mails.ToString(), @"http\S+/v1/verification/\w+").Value)).Wait();

            Assert.True(phone.RunUntil(() => page.IsEmailVerified));
            using var realm = Realm.GetInstance();
            // The flag must also reach the user record stored in Realm, not only the page.
            Assert.True(realm.GetOrMakeUser().IsEmailVerified);
        }

        [Fact]
        public void OAuthReturnForAnUnknownIdOpensTheMatchingSignUpPage()
        {
            using var phone = StartPhone();
            ((StartPageViewModel)phone.CurrentPage.BindingContext).LoginCommand.Execute();
            Assert.True(phone.RunUntil(() => phone.CurrentPage is SignInPage));

            // The id carries a fresh Guid, so no account holds it. The app must route to the
            // sign-up page and prefill the first name from the link.
            Assert.True(AndroidHost.OpenUri(typeof(Valvadex.Droid.SplashScreenActivity).Assembly,
                "soulfit://app.example/oauth2/facebook?id=fb-" + Guid.NewGuid().ToString("N") + "&access_token=t&first_name=Dee&last_name=Park"));

            Assert.True(phone.RunUntil(() => phone.CurrentPage is SignUpFacebookPage));
            Assert.Equal("Dee", ((SignUpFacebookPageViewModel)phone.CurrentPage.BindingContext).FirstName);
        }

        [Fact]
        public void OAuthReturnForAKnownIdReachesTheTabs()
        {
            var appleId = "ap-" + Guid.NewGuid().ToString("N");
            // The account is created straight on the server first, so the id in the link below is
            // already known.
            Task.Run(() => _server.NewHttpManager().SignUpWithApple(new BeanAppleUserInsert { AppleId = appleId, AppleAccessToken = "t", Email = appleId + "@mail.example", Type = "APPLE" })).Wait();
            using var phone = StartPhone();
            ((StartPageViewModel)phone.CurrentPage.BindingContext).LoginCommand.Execute();
            Assert.True(phone.RunUntil(() => phone.CurrentPage is SignInPage));

            AndroidHost.OpenUri(typeof(Valvadex.Droid.SplashScreenActivity).Assembly, $"soulfit://app.example/oauth2/apple?id={appleId}&access_token=t&refresh_token=r");

            // Reaching the tabs means a RootTabbedPage is somewhere on the main navigation stack,
            // not necessarily on top.
            Assert.True(phone.RunUntil(() => Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Any(p => p is RootTabbedPage)));
            // The stored e-mail shows the app fetched the account's user after signing in.
            Assert.Equal(appleId + "@mail.example", Realm.GetInstance().GetOrMakeUser().Email);
        }

        // A fresh install in Sweden on StartPage, the backend being the replacement server.
        private Phone StartPhone()
        {
            var phone = Phone.OnStartPage("SE");
            // AuthHost is a static setting, so it is set again for each phone.
            HttpConfig.DefaultConfig.AuthHost = _server.Url;
            return phone;
        }

        // Signs up by e-mail from StartPage; ends on the profile page.
        private static string SignUp(Phone phone)
        {
            ((StartPageViewModel)phone.CurrentPage.BindingContext).NavigateToSignUpPageCommand.Execute();
            Assert.True(phone.RunUntil(() => phone.CurrentPage is SignUpAccountPage));
            var account = (SignUpAccountPageViewModel)phone.CurrentPage.BindingContext;
            // A Guid makes each e-mail unique, so repeated sign-ups never hit the taken-address
            // refusal.
            account.Email = Guid.NewGuid().ToString("N") + "@mail.example";
            account.Password = "Secret-123";
            account.FirstName = "Ada";
            account.SignUpCommand.Execute();
            Assert.True(phone.RunUntil(() => phone.CurrentPage is SignUpProfilePage));
            return account.Email;
        }
    }
}
