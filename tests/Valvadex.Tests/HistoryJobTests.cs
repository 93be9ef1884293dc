/*
 * Tests history, run detail and notices on signed-in installs. SignedIn builds a Phone whose setup
 * writes the preferences that sign-in would leave, then waits for the run tab. SaveRun writes a
 * finished, not-yet-uploaded run into Realm, and Run reads it back. Tab switches the root tabs to
 * a page so its controls can be searched. Rows reads the history list's item view models, and
 * Answer answers the newest open dialog of a kind. The server side is checked through the
 * HttpManager from ServerFixture.SignUp.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BranoLia;
using BranoLia.Bean.Response;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using Valvadex.UIComponentsViewModels;
using Valvadex.ViewModels;
using Valvadex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Valvadex.Tests
{
    // History, run detail and notices of a signed-in install against the replacement server.
    public class HistoryJobTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public HistoryJobTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task RunUploadedByOneInstallIsDownloadedByASecondAndListed()
        {
            var (access, _, _) = await _server.SignUp();
            // Install A is disposed before B is created, so only one Phone is live at a time.
            using (var a = SignedIn(access))
            {
                // a finished run saved on install A is uploaded by the tabs' synchronizer
                SaveRun("Harbour loop");
                Assert.True(a.RunUntil(() => Run()?.Uploaded == true), "not uploaded");
            }

            using var b = SignedIn(access);
            // Tab selects the history tab before its list is searched.
            var list = Phone.Descendants(Tab<HistoryTabPage>()).OfType<ListView>().Single();

            // The run appears on B only if B downloaded it from the server, since B never saved
            // it.
            Assert.True(b.RunUntil(() => Rows(list).Any(row => row.RunningTitle == "Harbour loop")));
        }

        [Fact]
        public async Task RenameAndDeleteReachTheServer()
        {
            var (access, http, _) = await _server.SignUp();
            using var phone = SignedIn(access);
            SaveRun("Harbour loop");
            Assert.True(phone.RunUntil(() => Run()?.Uploaded == true), "not uploaded");
            var runUuid = new Guid(Run().UuidBytes).ToString();
            var list = Phone.Descendants(Tab<HistoryTabPage>()).OfType<ListView>().Single();
            Assert.True(phone.RunUntil(() => Rows(list).Any()));
            ((HistoryTabPageViewModel)list.BindingContext).NavigateToRunningDetailInfoPageCommand.Execute(Rows(list).Single());
            var detail = phone.Shown<RunningDetailInfoPageViewModel>();

            detail.EditCommand.Execute();
            Answer(phone, "actionsheet", TextResource.Common_EditTitle);
            var prompt = phone.Shown<PromptPopupPageViewModel>();
            // 70 characters are entered but 64 are kept, both in Realm and on the server.
            prompt.Text = new string('x', 70);
            prompt.SaveCommand.Execute();
            Assert.True(phone.RunUntil(() => Run().Title == new string('x', 64)));
            Assert.Equal(new string('x', 64), phone.Done(http.GetRunningRecord(runUuid)).Title);

            detail.EditCommand.Execute();
            // Delete needs two answers, first in the action sheet and then in the confirming
            // alert.
            Answer(phone, "actionsheet", TextResource.Common_Delete);
            Answer(phone, "alert", TextResource.Common_Delete);
            Assert.True(phone.RunUntil(() => Run() == null));
            // After deletion the server refuses the record, which comes out as an ApiException.
            Assert.Throws<ApiException>(() => phone.Done(http.GetRunningRecord(runUuid)));
        }

        [Fact]
        public async Task PostedNoticeOpensOnArrivalAndShowsOnTheNoticeList()
        {
            var (access, _, _) = await _server.SignUp();
            var file = Path.GetTempFileName();
            // The environment variable names a file with one notice. The finally block unsets it
            // and deletes the file, so other tests see no notices.
            File.WriteAllText(file, "[{\"id\": \"0000-20240601-0000001\", \"title\": \"Maintenance\", \"content\": \"<p>Down at two</p>\", \"createdAt\": 1717200000000, \"type\": 0, \"appCode\": \"Vgd\", \"platformCode\": \"Android\"}]");
            Environment.SetEnvironmentVariable("VALVADEX_NOTICES", file);
            try
            {
                // The notice page opens before the tabs, so this phone does not wait to arrive.
                using var phone = SignedIn(access, false);

                Assert.True(phone.RunUntil(() => phone.CurrentPage?.BindingContext is NoticePageViewModel notice && notice.NoticeContent == "<p>Down at two</p>"));
                ((NoticePageViewModel)phone.CurrentPage.BindingContext).NavigateToBackCommand.Execute();
                Assert.True(phone.RunUntil(() => phone.CurrentPage is RunTabPage));
                ((SettingTabPageViewModel)Tab<SettingTabPage>().BindingContext).NoticeCommand.Execute();
                var list = phone.Shown<NoticeListPageViewModel>();
                // The notice list holds only the posted notice.
                Assert.Equal("0000-20240601-0000001", list.NoticeList.Single().Id);
            }
            finally
            {
                Environment.SetEnvironmentVariable("VALVADEX_NOTICES", null);
                File.Delete(file);
            }
        }

        // An install signed in to the account, as sign-in leaves the preferences; it arrives at the tabs.
        private static Phone SignedIn(BeanAccessInfo access, bool arrive = true)
        {
            // The setup sets region, host, token and first-login flag the way a sign-in leaves
            // them.
            var phone = new Phone(() =>
            {
                PreferencesHelper.RegionInfo = new RegionInfo("KR");
                PreferencesHelper.Host = access.Host;
                PreferencesHelper.Token = access.Token;
                PreferencesHelper.IsFirstLogin = false;
            });
            // With arrive false the wait is skipped, so the caller decides which page to expect
            // first.
            Assert.True(!arrive || phone.RunUntil(() => phone.CurrentPage is RunTabPage));
            return phone;
        }

        private static void SaveRun(string title)
        {
            using var realm = Realm.GetInstance();
            // With update set to true, Add replaces a stored record that has the same primary key
            // instead of throwing. Uploaded false leaves the run for the synchronizer to upload.
            realm.Write(() => realm.Add(new RunningRecord
            {
                LocalIndex = 1, Title = title, RegisteredTime = 1_717_200_000_000, RecordingTime = 1_800_000, TotalTime = 1_800_000, Distance = 5000,
                Height = 1.7f, Weight = 65, Finished = true, Loaded = true, Uploaded = false, UuidBytes = Guid.NewGuid().ToByteArray(),
            }, true));
        }

        private static RunningRecord Run()
        {
            using var realm = Realm.GetInstance();
            // Each test saves at most one run, so the first record is that run, or null once it is
            // deleted.
            return realm.All<RunningRecord>().FirstOrDefault();
        }

        // The tab chosen on the tabs the install arrived at.
        private static Page Tab<T>()
        {
            // Assumes MainPage is a NavigationPage whose root is RootTabbedPage. The casts throw
            // on any other page.
            var tabs = (RootTabbedPage)((NavigationPage)Application.Current.MainPage).RootPage;
            // Switching tabs is a side effect the callers rely on, because the page is searched or
            // used after being chosen.
            tabs.CurrentPage = tabs.Children.OfType<T>().Cast<Page>().Single();
            return tabs.CurrentPage;
        }

        private static List<HistoryListItemCardViewModel> Rows(ListView list)
        {
            // Reads the binding contexts of the cells the ListView has built, skipping any that
            // are not history cards.
            return list.TemplatedItems.Select(cell => cell.BindingContext).OfType<HistoryListItemCardViewModel>().ToList();
        }

        private static void Answer(Phone phone, string kind, string button)
        {
            Assert.True(phone.RunUntil(() => Dialogs.Open.Any(d => d.Kind == kind)), "no " + kind);
            // When several dialogs of the kind are open, the newest one is answered.
            Dialogs.Open.Last(d => d.Kind == kind).Answer(button);
        }
    }
}
