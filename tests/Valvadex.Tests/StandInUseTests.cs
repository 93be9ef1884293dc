using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.ViewModels;
using Valvadex.Views;
using Xamarin.Forms;
using Xunit;

namespace Valvadex.Tests
{
    // Issue 11: the history page as the program shows it, through the templates and grouped list of the Forms stand-in.
    public class StandInUseTests
    {
        [Fact]
        public void HistoryOpensWithRunsOfTwoMonthsAndListsThem()
        {
            using var phone = Phone.OnStartPage("KR");
            SaveRun(1, "March run", new DateTime(2024, 3, 15, 12, 0, 0, DateTimeKind.Utc));
            SaveRun(2, "May run", new DateTime(2024, 5, 15, 12, 0, 0, DateTimeKind.Utc));

            // each row's template binds its tap through {x:Reference RootView}, the page's name
            var list = OpenHistory(phone);

            Assert.True(phone.RunUntil(() => Rows(list).Count == 2), string.Join(" / ", Rows(list)));
            Assert.Contains("May run", Rows(list)[0]);
            Assert.Contains("March run", Rows(list)[1]);
        }

        [Fact]
        public void HistoryShowsARunSavedWhileItIsOpen()
        {
            using var phone = Phone.OnStartPage("KR");
            var list = OpenHistory(phone);

            // the month's group is added first, the row into it afterwards
            SaveRun(1, "June run", new DateTime(2024, 6, 15, 12, 0, 0, DateTimeKind.Utc));

            Assert.True(phone.RunUntil(() => Rows(list).Count == 1 && Rows(list)[0].Contains("June run")), string.Join(" / ", Rows(list)));
        }

        private static void SaveRun(long localIndex, string title, DateTime start)
        {
            using var realm = Realm.GetInstance();
            realm.Write(() => realm.Add(new RunningRecord
            {
                LocalIndex = localIndex, Title = title, RegisteredTime = new DateTimeOffset(start).ToUnixTimeMilliseconds(), RecordingTime = 1_800_000,
                Height = 1.7f, Weight = 65, Finished = true, UuidBytes = Guid.NewGuid().ToByteArray(),
            }, true));
        }

        private static ListView OpenHistory(Phone phone)
        {
            phone.Open<HistoryTabPageViewModel>("/RootNavigationPage/StartPage/" + nameof(HistoryTabPage));
            return Phone.Descendants(Assert.IsType<HistoryTabPage>(phone.CurrentPage)).OfType<ListView>().Single();
        }

        // the text each row of the list shows
        private static List<string> Rows(ListView list)
        {
            return list.TemplatedItems.Select(cell => string.Join(" ", Phone.Descendants(cell).OfType<Label>().Select(label => label.Text))).ToList();
        }
    }
}
