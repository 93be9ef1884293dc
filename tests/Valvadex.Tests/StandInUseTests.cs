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
    // The history page as the program shows it, through the templates and grouped list of the Forms stand-in.
    public class StandInUseTests
    {
        [Fact]
        public void HistoryOpensWithRunsOfTwoMonthsAndListsThem()
        {
            using var phone = Phone.OnStartPage("KR");
            // 1500 m and 2500 m show as 1.5km and 2.5km and total 4.0km.
            SaveRun(1, "March run", new DateTime(2024, 3, 15, 12, 0, 0, DateTimeKind.Utc), 1500);
            SaveRun(2, "May run", new DateTime(2024, 5, 15, 12, 0, 0, DateTimeKind.Utc), 2500);

            // each row's template binds its tap through {x:Reference RootView}, the page's name
            var list = OpenHistory(phone);

            // The list fills in after opening, so the rows are awaited. On failure the message
            // shows what rows there were.
            Assert.True(phone.RunUntil(() => Rows(list).Count == 2), string.Join(" / ", Rows(list)));
            // Newest run first.
            Assert.Contains("May run", Rows(list)[0]);
            Assert.Contains("March run", Rows(list)[1]);
            // the total summary first, then each month's header, newest first, with its count and distance
            Assert.Equal(new[] { "Total runs 2 runs Total distance 4.0km", "2024 May 1 runs .  2.5km", "2024 March 1 runs .  1.5km" }, Rows(list, headers: true));
        }

        [Fact]
        public void HistoryShowsARunSavedWhileItIsOpen()
        {
            using var phone = Phone.OnStartPage("KR");
            var list = OpenHistory(phone);

            // the month's group is added first, the row into it afterwards
            SaveRun(1, "June run", new DateTime(2024, 6, 15, 12, 0, 0, DateTimeKind.Utc));

            Assert.True(phone.RunUntil(() => Rows(list).Count == 1 && Rows(list)[0].Contains("June run")), string.Join(" / ", Rows(list)));
            // The distance defaults to 0, so both the total and the month show 0.0km.
            Assert.Equal(new[] { "Total runs 1 runs Total distance 0.0km", "2024 June 1 runs .  0.0km" }, Rows(list, headers: true));
        }

        private static void SaveRun(long localIndex, string title, DateTime start, float distance = 0)
        {
            using var realm = Realm.GetInstance();
            realm.Write(() => realm.Add(new RunningRecord
            {
                LocalIndex = localIndex, Title = title, RegisteredTime = new DateTimeOffset(start).ToUnixTimeMilliseconds(), RecordingTime = 1_800_000,
                Distance = distance, Height = 1.7f, Weight = 65, Finished = true, UuidBytes = Guid.NewGuid().ToByteArray(),
            }, true));
        }

        private static ListView OpenHistory(Phone phone)
        {
            phone.Open<HistoryTabPageViewModel>("/RootNavigationPage/StartPage/" + nameof(HistoryTabPage));
            // The page must hold exactly one ListView.
            return Phone.Descendants(Assert.IsType<HistoryTabPage>(phone.CurrentPage)).OfType<ListView>().Single();
        }

        // the text each row (or each group header) of the list shows
        private static List<string> Rows(ListView list, bool headers = false)
        {
            // IsGroupHeader separates header cells from run rows. Each cell's labels are joined
            // with single spaces into one string.
            return list.TemplatedItems.Where(cell => list.IsGroupHeader(cell) == headers).Select(cell => string.Join(" ", Phone.Descendants(cell).OfType<Label>().Select(label => label.Text))).ToList();
        }
    }
}
