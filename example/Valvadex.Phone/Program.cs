// The phone's part and no more: creates the Android Application, launches the MainLauncher activity,
// pumps the main queue and shows the current page as text. Commands from standard input:
// tap <text or name> | type <field> <text> | pick <picker> <item or yyyy-MM-dd> | toggle <switch> | hold <text> | open <uri>
// | back | wait <seconds> | show | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech.Tts;
using NordicDfu.Device;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Xamarin.Forms.Application;

namespace Valvadex.Phone
{
    public static class Program
    {
        private static readonly Assembly _head = typeof(Valvadex.Droid.SplashScreenActivity).Assembly;
        /// <summary>
        /// For each kind, the number of entries already printed, so that New returns only those
        /// added since.
        /// </summary>
        private static readonly Dictionary<string, int> _shown = new Dictionary<string, int>();

        public static void Main()
        {
            // The poster and the queue are set up before CreateApplication, so work posted during
            // startup lands on the queue that Pump runs.
            Handler.MainThreadPoster = MainQueue.Post;
            MainQueue.Install();
            NordicDfuDevice.Install();
            BiomechEngine.Sensor.FromSetting();
            AndroidHost.CreateApplication(_head);
            AndroidHost.LaunchMainActivity(_head);
            // Gives startup at least 3 s before the first screen is printed.
            Settle(TimeSpan.FromSeconds(3));
            Console.WriteLine(Show());

            // the app goes on while the user reads the screen: the main queue runs until the next command comes in
            var commands = new System.Collections.Concurrent.BlockingCollection<string>();
            // Console.ReadLine blocks, so input is read on its own thread while the main thread
            // keeps pumping. IsBackground lets "quit" end the process.
            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                {
                    commands.Add(read);
                }
                // At end of input the loop finishes once every queued line is handled.
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!commands.IsCompleted)
            {
                // Waits at most 20 ms for a command, then pumps the app.
                if (!commands.TryTake(out var line, 20))
                {
                    MainQueue.Pump();
                    continue;
                }
                // Split into the command and the rest, which may hold spaces.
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
                            // A field name may hold spaces. The longest name matching the start of
                            // the text wins.
                            var (input, typed) = NamedAtStart<InputView>(rest, v => (v as Entry)?.Placeholder, "field");
                            input.Text = typed;
                            break;
                        case "pick":
                            var pick = rest.Split(' ', 2);
                            // A date picker is looked up by name first. A missing second word
                            // throws, and the error is printed below.
                            if (Find<DatePicker>(p => Named(p, pick[0], null), false) is DatePicker date)
                            {
                                date.Date = DateTime.ParseExact(pick[1].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                                break;
                            }
                            var (picker, item) = NamedAtStart<Picker>(rest, p => p.Title, "Picker");
                            // First throws when no item matches, and the error is printed below.
                            picker.SelectedIndex = picker.Items.IndexOf(picker.Items.First(i => Same(i, item)));
                            break;
                        case "toggle":
                            // a switch by its name, else the one beside the text (the nearest row holding it)
                            var toggle = All<Switch>(CurrentPage()).Where(t => Same(t.StyleId, rest) || t.Parent != null && Texts(t.Parent).Any(x => Same(x, rest)))
                                .OrderBy(t => Same(t.StyleId, rest) ? 0 : All<Element>(t.Parent).Count()).FirstOrDefault()
                                ?? throw new InvalidOperationException($"no switch named '{rest}'");
                            // An exact name match sorts first. Otherwise the switch whose parent
                            // holds the fewest elements wins.
                            toggle.IsToggled = !toggle.IsToggled;
                            break;
                        case "hold":
                            Hold(rest);
                            break;
                        case "open":
                            if (!AndroidHost.OpenUri(_head, rest))
                            {
                                throw new InvalidOperationException($"no activity of the app takes {rest}");
                            }
                            break;
                        case "back":
                            Back();
                            break;
                        default:
                            Console.WriteLine("? tap <text> | type <field> <text> | pick <picker> <item> | toggle <switch> | hold <text> | open <uri> | back | wait <seconds> | show | quit");
                            // An unknown command skips the settle and the screen print.
                            continue;
                    }
                }
                catch (Exception e)
                {
                    // Any failure is printed with "!" and the loop goes on.
                    Console.WriteLine("! " + e.Message);
                }
                // With zero, this pumps until the queue has been idle for 2 s, or for 5 s at most.
                Settle(TimeSpan.Zero);
                Console.WriteLine(Show());
            }
        }

        // Pumps the main queue for at least the given time, then until it has been idle for a moment, at most 5 s more
        // (timers, such as a GPS fix every second, keep it busy: a user looks at the screen anyway).
        private static void Settle(TimeSpan atLeast)
        {
            // Example: with atLeast 1 s and a queue busy the whole time, the loop ends after 6 s.
            // With an idle queue it ends after 2 s.
            var end = DateTime.UtcNow + atLeast;
            var idleSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end || (DateTime.UtcNow - idleSince < TimeSpan.FromSeconds(2) && DateTime.UtcNow < end.AddSeconds(5)))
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
            // The top popup comes before the page. Navigation and tab pages are unwrapped down to
            // the page shown. The result is null when no application exists.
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
            if (AndroidHost.CurrentActivity == null)
            {
                // Requests are still reported after the app closes, such as a browser it opened on
                // the way out.
                return "== (the app is closed: no activity runs)" + string.Join("", Requests().Select(r => Environment.NewLine + "!! " + r));
            }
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
            text.AddRange(Requests().Select(r => "!! " + r));
            return string.Join(Environment.NewLine, text);
        }

        // What the app asked the OS since the last look (browser, e-mail, share, other apps, speech), and the notifications shown.
        private static IEnumerable<string> Requests()
        {
            // For a share entry, the text after the last ": " is taken as a file path, and its
            // size is added when that file exists.
            var opened = New("opened", Xamarin.Essentials.HostRecord.Opened.ToList())
                .Select(o => o.StartsWith("share ") && File.Exists(o.Substring(o.LastIndexOf(": ") + 2)) ? $"{o} ({new FileInfo(o.Substring(o.LastIndexOf(": ") + 2)).Length} bytes)" : o);
            var uris = New("uris", OpenedUris.All.ToList()).Select(u => "browser " + u);
            var intents = New("intents", AndroidHost.StartedIntents).Where(i => i.ComponentType == null).Select(i => $"intent {i.Action} {i.Data}".TrimEnd());
            var spoken = New("tts", TextToSpeech.SpokenTexts).Concat(New("speech", Xamarin.Essentials.HostRecord.Spoken.ToList())).Select(t => "says " + t);
            // Notifications bypass New, so they are printed again on every look while they stay
            // active.
            var notifications = ((NotificationManager)AndroidHost.Application.GetSystemService(Context.NotificationService)).ActiveNotifications.Values
                .Select(n => $"notification {n.ContentTitle}: {n.ContentText}");
            return opened.Concat(uris).Concat(intents).Concat(spoken).Concat(notifications).ToList();
        }

        /// <summary>
        /// This assumes the lists only grow. After a list shrinks, nothing shows until it passes
        /// its old count.
        /// </summary>
        private static IEnumerable<T> New<T>(string kind, IList<T> all)
        {
            _shown.TryGetValue(kind, out var seen);
            _shown[kind] = all.Count;
            return all.Skip(seen);
        }

        private static void Describe(Element element, List<string> text, string indent, bool inTappable = false)
        {
            // A hidden element is left out together with everything inside it.
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            // The flag passes to descendants, so a label inside a tappable view is marked [tap].
            inTappable |= element is View tappable && Tappable(tappable);
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text ?? label.FormattedText?.ToString()):
                    text.Add(indent + (label.Text ?? label.FormattedText.ToString()) + (inTappable ? " [tap]" : ""));
                    break;
                case Entry entry:
                    // A password is shown as one '*' per character.
                    text.Add($"{indent}[field {entry.Placeholder ?? entry.StyleId}] {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}");
                    break;
                case InputView input:
                    text.Add($"{indent}[field {input.StyleId}] {input.Text}");
                    break;
                case Button button:
                    text.Add($"{indent}[button {button.Text ?? button.StyleId}]");
                    break;
                case DatePicker date:
                    text.Add($"{indent}[date {date.StyleId}] {date.Date:yyyy-MM-dd}");
                    break;
                case Picker picker:
                    // With no selection, SelectedIndex is -1, and ElementAtOrDefault then gives
                    // null. Only the first 8 items are listed.
                    text.Add($"{indent}[picker {picker.StyleId ?? picker.Title}] {picker.Items.ElementAtOrDefault(picker.SelectedIndex)} ({string.Join(" | ", picker.Items.Take(8))}{(picker.Items.Count > 8 ? $" | ... {picker.Items.Count} in all" : "")})");
                    break;
                case Switch toggle:
                    text.Add($"{indent}[switch {toggle.StyleId ?? Texts(toggle.Parent).FirstOrDefault()}] {(toggle.IsToggled ? "on" : "off")}");
                    break;
                // Skip(1) drops the view itself, since All yields an element before its children.
                case View view when Tappable(view) && !Texts(view).Any() && !All<View>(view).Skip(1).Any(Tappable) && Names(view).FirstOrDefault() is string name:
                    // an innermost tap target without text: named by its x:Name or its image
                    text.Add($"{indent}[tap {name}]");
                    break;
                case ListView list:
                    foreach (var cell in list.TemplatedItems.OfType<ViewCell>())
                    {
                        var labels = new List<string>();
                        Describe(cell.View, labels, "");
                        text.Add(indent + (list.IsGroupHeader(cell) ? "# " : "- ") + string.Join(" · ", labels));
                    }
                    // The cells are described above, so the children loop must not describe them
                    // again.
                    return;
            }
            foreach (var child in element.LogicalChildren)
            {
                Describe(child, text, indent, inTappable);
            }
        }

        private static bool Tappable(View view)
        {
            // A public parameterless SendTapped method, found by reflection, also counts as
            // tappable.
            return view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() || view.GetType().GetMethod("SendTapped", Type.EmptyTypes) != null
                || EffectCommand(view) != null || view.Effects.OfType<TouchEffect.TouchEff>().Any();
        }

        // the tap command an effect attached (XamEffects Commands.Tap, AiForms AddCommand)
        private static ICommand EffectCommand(View view)
        {
            return XamEffects.Commands.GetTap(view) ?? AiForms.Effects.AddCommand.GetCommand(view);
        }

        private static void Tap(string text)
        {
            // While a dialog is open, every tap answers it. The order is dialog, tab, toolbar
            // item, button, tappable view, then list cell.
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
            // a button by its text or name, else the innermost tappable view holding the text or named so
            var target = Find<View>(v => v is Button b && (Same(b.Text, text) || Same(b.StyleId, text)), false)
                ?? All<View>(page).LastOrDefault(v => Tappable(v) && Texts(v).Concat(Names(v)).Any(t => Same(t, text)));
            if (target is Button button)
            {
                button.SendClicked();
                return;
            }
            if (target != null)
            {
                // a touch reaches every handler the view has: effect commands, MR.Gestures, recognizers, TouchEffect
                if (target.IsEnabled && EffectCommand(target) is ICommand command && command.CanExecute(null))
                {
                    command.Execute(null);
                }
                target.GetType().GetMethod("SendTapped", Type.EmptyTypes)?.Invoke(target, null);
                foreach (var tap in target.GestureRecognizers.OfType<TapGestureRecognizer>())
                {
                    tap.SendTapped(target);
                }
                foreach (var touch in target.Effects.OfType<TouchEffect.TouchEff>())
                {
                    touch.SendCompleted();
                }
                return;
            }
            foreach (var list in All<ListView>(page))
            {
                var cell = list.TemplatedItems.OfType<ViewCell>().FirstOrDefault(c => !list.IsGroupHeader(c) && Texts(c.View).Any(t => Same(t, text)));
                if (cell != null)
                {
                    // The item passed on is the cell's BindingContext.
                    list.NotifyItemTapped(cell.BindingContext);
                    return;
                }
            }
            throw new InvalidOperationException($"nothing to tap named '{text}'");
        }

        // A long press: MR.Gestures Down, held 4 s while the page runs, then Up; a TouchEffect completes; else it is a tap.
        private static void Hold(string text)
        {
            // The target must have a SendDown method or a TouchEffect. Otherwise the press falls
            // back to a tap.
            var target = All<View>(CurrentPage()).LastOrDefault(v => (v.GetType().GetMethod("SendDown") != null || v.Effects.OfType<TouchEffect.TouchEff>().Any())
                && Texts(v).Concat(Names(v)).Any(t => Same(t, text)));
            if (target == null)
            {
                Tap(text);
                return;
            }
            target.GetType().GetMethod("SendDown")?.Invoke(target, null);
            // The queue is pumped during the hold, so the page's timers run as they would under a
            // real finger.
            Settle(TimeSpan.FromSeconds(4));
            target.GetType().GetMethod("SendUp")?.Invoke(target, null);
            foreach (var touch in target.Effects.OfType<TouchEffect.TouchEff>())
            {
                touch.SendCompleted();
            }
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
                // A popup that does not handle back itself is popped. The pop is not awaited, so
                // the pump that follows finishes it.
                if (!popup.SendBackButtonPressed())
                {
                    PopupNavigation.Instance.PopAsync();
                }
                return;
            }
            var activity = AndroidHost.CurrentActivity ?? throw new InvalidOperationException("the app is closed: no activity to go back in");
            activity.OnBackPressed();
        }

        /// <summary>
        /// With required false, no match returns null instead of throwing.
        /// </summary>
        private static T Find<T>(Func<T, bool> match, bool required = true) where T : Element
        {
            var found = All<T>(CurrentPage()).FirstOrDefault(match);
            if (found == null && required)
            {
                throw new InvalidOperationException($"no {typeof(T).Name} like that on this page");
            }
            return found;
        }

        // The view named at the start of the text by its x:Name or other name (a field's placeholder, a picker's title),
        // which may hold spaces, and the rest of the text.
        private static (T View, string After) NamedAtStart<T>(string text, Func<T, string> otherName, string kind) where T : Element
        {
            // The name must be followed by a space and is matched ignoring case. The longest match
            // wins, so "Email confirm" beats "Email".
            var named = All<T>(CurrentPage()).Select(v => (View: v, Name: new[] { otherName(v), v.StyleId }
                    .FirstOrDefault(n => n != null && text.StartsWith(n + " ", StringComparison.OrdinalIgnoreCase))))
                .Where(f => f.Name != null).OrderByDescending(f => f.Name.Length).FirstOrDefault();
            if (named.View == null)
            {
                throw new InvalidOperationException($"no {kind} named like that on this page");
            }
            // Example: "City name Seoul" with a field named "City name" gives that field and
            // "Seoul".
            return (named.View, text.Substring(named.Name.Length + 1));
        }

        private static IEnumerable<T> All<T>(Element element) where T : Element
        {
            // Hidden subtrees are never searched, so Find, Tap and the other lookups never reach a
            // hidden view.
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            // The element comes before its descendants, so the walk is depth-first in document
            // order.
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
            // Label texts come before button texts, and null texts are dropped.
            return All<Label>(element).Select(l => l.Text ?? l.FormattedText?.ToString()).Concat(All<Button>(element).Select(b => b.Text)).Where(t => t != null);
        }

        // the x:Names in the view and the files of the images it holds
        private static IEnumerable<string> Names(View view)
        {
            return All<View>(view).Select(v => v.StyleId).Concat(All<Image>(view).Select(i => (i.Source as FileImageSource)?.File)).Where(n => n != null);
        }

        private static bool Named(Element element, string name, string placeholder)
        {
            return Same(element.StyleId, name) || Same(placeholder, name);
        }

        private static bool Same(string a, string b)
        {
            // A null first argument never matches. The second argument must not be null.
            return a != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
