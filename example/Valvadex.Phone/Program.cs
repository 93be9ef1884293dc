// The phone's part and no more: creates the Android Application, launches the MainLauncher activity,
// pumps the main queue and shows the current page as text. Commands from standard input:
// tap <text> | type <field> <text> | pick <picker> <item> | back | wait <seconds> | show | quit
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.OS;
using NordicDfu.Device;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Xamarin.Forms.Application;

namespace Valvadex.Phone
{
    public static class Program
    {
        public static void Main()
        {
            Handler.MainThreadPoster = MainQueue.Post;
            MainQueue.Install();
            NordicDfuDevice.Install();
            BiomechEngine.Sensor.FromSetting();
            var head = typeof(Valvadex.Droid.SplashScreenActivity).Assembly;
            AndroidHost.CreateApplication(head);
            AndroidHost.LaunchMainActivity(head);
            Settle(TimeSpan.FromSeconds(3));
            Console.WriteLine(Show());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }
                var rest = parts.Length > 1 ? parts[1] : "";
                try
                {
                    switch (parts[0])
                    {
                        case "quit":
                            return;
                        case "show":
                            break;
                        case "wait":
                            Settle(TimeSpan.FromSeconds(double.Parse(rest)));
                            break;
                        case "tap":
                            Tap(rest);
                            break;
                        case "type":
                            // the field is named by its placeholder or x:Name, which may hold spaces
                            var input = All<InputView>(CurrentPage()).Select(v => (View: v, Name: new[] { (v as Entry)?.Placeholder, v.StyleId }
                                    .FirstOrDefault(n => n != null && rest.StartsWith(n + " ", StringComparison.OrdinalIgnoreCase))))
                                .Where(f => f.Name != null).OrderByDescending(f => f.Name.Length).FirstOrDefault();
                            if (input.View == null)
                            {
                                throw new InvalidOperationException("no field named like that on this page");
                            }
                            input.View.Text = rest.Substring(input.Name.Length + 1);
                            break;
                        case "pick":
                            var pick = rest.Split(' ', 2);
                            var picker = Find<Picker>(p => Named(p, pick[0], p.Title));
                            picker.SelectedIndex = picker.Items.IndexOf(picker.Items.First(i => Same(i, pick[1])));
                            break;
                        case "back":
                            Back();
                            break;
                        default:
                            Console.WriteLine("? tap <text> | type <field> <text> | pick <picker> <item> | back | wait <seconds> | show | quit");
                            continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
                Settle(TimeSpan.Zero);
                Console.WriteLine(Show());
            }
        }

        // Pumps the main queue for at least the given time, then until it has been idle for a moment.
        private static void Settle(TimeSpan atLeast)
        {
            var end = DateTime.UtcNow + atLeast;
            var idleSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end || DateTime.UtcNow - idleSince < TimeSpan.FromSeconds(2))
            {
                if (MainQueue.Pump() > 0)
                {
                    idleSince = DateTime.UtcNow;
                }
                Thread.Sleep(20);
            }
        }

        private static Page CurrentPage()
        {
            Page page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Application.Current?.VisiblePage;
            while (true)
            {
                if (page is NavigationPage navigation)
                {
                    page = navigation.CurrentPage;
                }
                else if (page is MultiPage<Page> tabs)
                {
                    page = tabs.CurrentPage;
                }
                else
                {
                    return page;
                }
            }
        }

        private static string Show()
        {
            var text = new List<string>();
            var page = CurrentPage();
            text.Add($"== {page?.Title ?? ""} ({page?.GetType().Name})");
            if (page?.Parent is MultiPage<Page> tabs)
            {
                text.Add("tabs: " + string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? $"*{c.Title}*" : c.Title)));
            }
            if (page != null)
            {
                text.AddRange(page.ToolbarItems.Select(t => $"[toolbar {t.Text}]"));
                Describe(page, text, "");
            }
            text.AddRange(Dialogs.Open.Select(d => $"!! {d.Kind}: {d.Title} {d.Message} [{string.Join("] [", d.Buttons)}]"));
            return string.Join(Environment.NewLine, text);
        }

        private static void Describe(Element element, List<string> text, string indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text ?? label.FormattedText?.ToString()):
                    text.Add(indent + (label.Text ?? label.FormattedText.ToString()) + (Tappable(label) ? " [tap]" : ""));
                    break;
                case Entry entry:
                    text.Add($"{indent}[field {entry.Placeholder ?? entry.StyleId}] {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}");
                    break;
                case InputView input:
                    text.Add($"{indent}[field {input.StyleId}] {input.Text}");
                    break;
                case Button button:
                    text.Add($"{indent}[button {button.Text ?? button.StyleId}]");
                    break;
                case Picker picker:
                    text.Add($"{indent}[picker {picker.StyleId ?? picker.Title}] {picker.SelectedItem ?? picker.Items.ElementAtOrDefault(picker.SelectedIndex)} ({string.Join(" | ", picker.Items.Take(8))}{(picker.Items.Count > 8 ? $" | ... {picker.Items.Count} in all" : "")})");
                    break;
                case Switch toggle:
                    text.Add($"{indent}[switch {toggle.StyleId}] {(toggle.IsToggled ? "on" : "off")}");
                    break;
                case ListView list:
                    foreach (var cell in list.TemplatedItems.OfType<ViewCell>())
                    {
                        var labels = new List<string>();
                        Describe(cell.View, labels, "");
                        text.Add(indent + "- " + string.Join(" · ", labels));
                    }
                    return;
            }
            foreach (var child in element.LogicalChildren)
            {
                Describe(child, text, indent);
            }
        }

        private static bool Tappable(View view)
        {
            return view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() || view.GetType().GetMethod("SendTapped", Type.EmptyTypes) != null;
        }

        private static void Tap(string text)
        {
            var dialog = Dialogs.Open.LastOrDefault();
            if (dialog != null)
            {
                dialog.Answer(dialog.Buttons.FirstOrDefault(b => Same(b, text)) ?? throw new InvalidOperationException($"the open dialog has no button '{text}'"));
                return;
            }
            var page = CurrentPage();
            if (page.Parent is MultiPage<Page> tabs && tabs.Children.FirstOrDefault(c => Same(c.Title, text)) is Page tab)
            {
                tabs.CurrentPage = tab;
                return;
            }
            if (page.ToolbarItems.FirstOrDefault(t => Same(t.Text, text)) is ToolbarItem item)
            {
                item.Activate();
                return;
            }
            // a button by its text, else the innermost tappable view holding the text
            var target = Find<View>(v => v is Button b && Same(b.Text, text), false)
                ?? All<View>(page).LastOrDefault(v => Tappable(v) && Texts(v).Any(t => Same(t, text)));
            switch (target)
            {
                case Button button:
                    button.SendClicked();
                    return;
                case View view when view.GetType().GetMethod("SendTapped", Type.EmptyTypes) is var send && send != null:
                    send.Invoke(view, null);
                    return;
                case View view:
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    {
                        tap.SendTapped(view);
                    }
                    return;
            }
            foreach (var list in All<ListView>(page))
            {
                var cell = list.TemplatedItems.OfType<ViewCell>().FirstOrDefault(c => Texts(c.View).Any(t => Same(t, text)));
                if (cell != null)
                {
                    list.NotifyItemTapped(cell.BindingContext);
                    return;
                }
            }
            throw new InvalidOperationException($"nothing to tap named '{text}'");
        }

        private static void Back()
        {
            if (Dialogs.Open.LastOrDefault() is DialogRequest dialog)
            {
                dialog.Cancel();
                return;
            }
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                if (!popup.SendBackButtonPressed())
                {
                    PopupNavigation.Instance.PopAsync();
                }
                return;
            }
            AndroidHost.CurrentActivity.OnBackPressed();
        }

        private static T Find<T>(Func<T, bool> match, bool required = true) where T : Element
        {
            var found = All<T>(CurrentPage()).FirstOrDefault(match);
            if (found == null && required)
            {
                throw new InvalidOperationException($"no {typeof(T).Name} like that on this page");
            }
            return found;
        }

        private static IEnumerable<T> All<T>(Element element) where T : Element
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            if (element is T found)
            {
                yield return found;
            }
            foreach (var child in element.LogicalChildren.SelectMany(All<T>))
            {
                yield return child;
            }
        }

        private static IEnumerable<string> Texts(Element element)
        {
            return All<Label>(element).Select(l => l.Text).Concat(All<Button>(element).Select(b => b.Text)).Where(t => t != null);
        }

        private static bool Named(Element element, string name, string placeholder)
        {
            return Same(element.StyleId, name) || Same(placeholder, name);
        }

        private static bool Same(string a, string b)
        {
            return a != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
