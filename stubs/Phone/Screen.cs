// Stands in for the phone's screen, touch and keys, and for the Android activity that starts the
// app: creates SmartLMS.App and sends it the start; shows pages (Appearing/Disappearing as they are
// pushed, popped, removed, made MainPage or the current tab), alerts and action sheets; prints the
// page on screen as text, each thing a finger can use numbered; takes a user's actions as commands:
//   tap N | type N text | pick N index | date N yyyy-MM-dd | time N HH:mm | row N i | tab i | back
//   and, while an alert, action sheet or picker dialog is open, the answer (a button's text or
//   number; an item, date or time; "back" or "cancel" dismisses). A picker's dialog opens when it is
//   tapped or when the app calls Focus() on it, hidden or not, as on Android.
// After each command the main thread runs until the app is idle (no message queued, no HTTP request
// in flight, then a short quiet time; at most SMARTLMS_SETTLE_SECONDS, default 30).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// Drives SmartLMS from the console the way a phone would. Main reads commands, and Do runs
    /// each one through Act on the faked main thread. Settle then pumps MainQueue until the app is
    /// idle, and Render prints the screen again. Render rebuilds the targets list that command
    /// numbers index, so a number always refers to the last printed screen; Act renders first for
    /// the same reason. Reconcile compares the current page chain with the pages last shown and
    /// sends Disappearing and then Appearing for the part that changed. It runs while the app
    /// settles and whenever MainPage, a modal, a container's current page or a navigation request
    /// changes. While an alert, action sheet or picker dialog is open, every command is taken as
    /// its answer.
    /// </summary>
    public class Screen
    {
        public static readonly List<string> Opened = new List<string>();      // addresses opened with Device.OpenUri
        public static readonly List<Exception> Errors = new List<Exception>(); // what the app threw and did not catch
        public static TimeSpan Quiet = TimeSpan.FromMilliseconds(100);
        public static TimeSpan Limit = TimeSpan.FromSeconds(double.TryParse(Environment.GetEnvironmentVariable("SMARTLMS_SETTLE_SECONDS"), out var s) ? s : 30);
        static readonly object subscriber = new object();
        static Screen current;

        Application app;
        List<Page> shown = new List<Page>();   // the pages on screen, outermost first
        readonly HashSet<Page> watched = new HashSet<Page>();
        readonly List<object> dialogs = new List<object>();   // open alerts, action sheets and picker dialogs, the last on top
        readonly List<Element> targets = new List<Element>(); // what the numbers on screen point at
        VisualElement focused;

        public Application App => app;
        public Page CurrentPage => Chain().LastOrDefault();
        public string Text => Render();

        // The phone's locale (the app is written for it: "1-3" is 1 March).
        static readonly CultureInfo india = CultureInfo.GetCultureInfo("en-IN");

        public static void Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = india;
            var screen = Start();
            Console.WriteLine(screen.Text);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                Console.WriteLine("\n> " + line.Trim());
                Console.WriteLine(screen.Do(line));
            }
        }

        public static Screen Start()
        {
            if (current == null)
            {
                AndroidPlatform.Init();
                MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert", (page, args) => current.dialogs.Add(args));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, "Xamarin.ShowActionSheet", (page, args) => current.dialogs.Add(args));
            }
            var screen = current = new Screen();
            screen.OnMain(() =>
            {
                screen.app = new SmartLMS.App();
                screen.app.PropertyChanged += (o, e) => { if (e.PropertyName == "MainPage") MainQueue.Run(() => screen.Reconcile()); };
                screen.app.ModalPushed += (o, e) => MainQueue.Run(() => screen.Reconcile());
                screen.app.ModalPopped += (o, e) => MainQueue.Run(() => screen.Reconcile());
                screen.app.SendStart();
            });
            return screen;
        }

        public string Do(string command)
        {
            string note = null;
            OnMain(() => note = Act(command.Trim()));
            return note == null ? Text : "! " + note + "\n" + Text;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("[phone] the app threw (a phone would close it): " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        // Runs on this thread as the phone's main thread, then lets the app settle.
        public void OnMain(Action action)
        {
            var before = SynchronizationContext.Current;
            MainQueue.Thread = Thread.CurrentThread;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = india;
            SynchronizationContext.SetSynchronizationContext(MainQueue.Context);
            try
            {
                while (MainQueue.RunOne()) { }
                try { action(); } catch (Exception e) { Report(e); }
                Settle();
            }
            finally { SynchronizationContext.SetSynchronizationContext(before); }
        }

        void Settle()
        {
            var end = DateTime.UtcNow + Limit;
            var quietFrom = DateTime.UtcNow;
            while (DateTime.UtcNow < end)
            {
                if (MainQueue.RunOne() || Reconcile()) quietFrom = DateTime.UtcNow;
                else if (HttpWatch.InFlight > 0) { MainQueue.Wait(TimeSpan.FromMilliseconds(50)); quietFrom = DateTime.UtcNow; }
                else if (DateTime.UtcNow - quietFrom >= Quiet) return;
                else MainQueue.Wait(Quiet - (DateTime.UtcNow - quietFrom));
            }
            Console.WriteLine($"[phone] still busy after {Limit.TotalSeconds}s");
        }

        // The chain of pages on screen: the top modal page or MainPage, then each container's current page.
        List<Page> Chain()
        {
            var chain = new List<Page>();
            var modal = app?.NavigationProxy.ModalStack;
            Page page = modal?.Count > 0 ? modal[modal.Count - 1] : app?.MainPage;
            for (; page != null; page = page is FlyoutPage f ? f.Detail : (page as IPageContainer<Page>)?.CurrentPage) chain.Add(page);
            return chain;
        }

        // What the platform's renderers do: pages newly on screen appear, pages gone disappear.
        bool Reconcile()
        {
            var now = Chain();
            foreach (var page in now) { Watch(page); Enable(page); }
            int k = 0;
            while (k < now.Count && k < shown.Count && now[k] == shown[k]) k++;
            if (k == now.Count && k == shown.Count) return false;
            var old = shown;
            shown = now;
            for (int i = old.Count - 1; i >= k; i--) old[i].SendDisappearing();
            for (int i = k; i < now.Count; i++) now[i].SendAppearing();
            return true;
        }

        void Watch(Page page)
        {
            if (!watched.Add(page)) return;
            page.PropertyChanged += (o, e) => { if (e.PropertyName == "CurrentPage" || e.PropertyName == "Detail" || e.PropertyName == "IsPresented") MainQueue.Run(() => Reconcile()); };
            if (page is INavigationPageController nav)
            {
                // A renderer completes each navigation request after showing the change.
                EventHandler<NavigationRequestedEventArgs> complete = (o, e) =>
                {
                    var done = new System.Threading.Tasks.TaskCompletionSource<bool>();
                    e.Task = done.Task;
                    // The push or pop is completed as soon as the queued Reconcile has run, with
                    // no transition time. Android's renderers complete this task only after the
                    // page change has been animated.
                    MainQueue.Run(() => { Reconcile(); done.SetResult(true); });
                };
                nav.PushRequested += complete;
                nav.PopRequested += complete;
                nav.PopToRootRequested += complete;
            }
        }

        // Gives each view on screen what its renderer would: enabled, and taking focus requests.
        void Enable(Element element)
        {
            Attach(element);
            foreach (var child in ((IElementController)element).LogicalChildren) if (!(child is Page)) Enable(child);
        }

        void Attach(Element element)
        {
            if (!(element is VisualElement visual) || visual.IsPlatformEnabled) return;
            visual.IsPlatformEnabled = true;
            visual.FocusChangeRequested += FocusRequested;
        }

        // Focus() / Unfocus() from the app; focusing a picker opens its dialog, even a hidden one.
        void FocusRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            var v = (VisualElement)sender;
            e.Result = true;
            if (e.Focus && (v is Picker || v is DatePicker || v is TimePicker) && !dialogs.Contains(v)) dialogs.Add(v);
            if (!e.Focus) dialogs.Remove(v);
            SetFocus(v, e.Focus);
        }

        void SetFocus(VisualElement v, bool on)
        {
            if (on && focused != null && focused != v) SetFocus(focused, false);
            if (on) focused = v; else if (focused == v) focused = null;
            v.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, on);
        }

        // The value a picker's dialog would take from this answer, or null.
        static object Parse(VisualElement v, string arg)
        {
            switch (v)
            {
                case Picker p: int i = int.TryParse(arg, out var k) ? k : p.Items.IndexOf(arg); return i >= 0 && i < p.Items.Count ? (object)i : null;
                case DatePicker d: return DateTime.TryParseExact(arg, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) && date >= d.MinimumDate.Date && date <= d.MaximumDate ? (object)date : null;
                case TimePicker t: return TimeSpan.TryParseExact(arg, @"hh\:mm", CultureInfo.InvariantCulture, out var time) ? (object)time : null;
            }
            return null;
        }

        static void Set(VisualElement v, object value)
        {
            if (v is Picker p) p.SelectedIndex = (int)value;
            if (v is DatePicker d) d.Date = (DateTime)value;
            if (v is TimePicker t) t.Time = (TimeSpan)value;
        }

        static string Ask(VisualElement v) => v is Picker p ? "an item's index or text: " + string.Join(" | ", p.Items.Select((x, i) => $"{i} {x}"))
            : v is DatePicker d ? $"a date yyyy-MM-dd from {d.MinimumDate:yyyy-MM-dd} to {d.MaximumDate:yyyy-MM-dd}" : "a time HH:mm";

        string Act(string line)
        {
            Render();
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            if (dialogs.Count > 0) return Answer(line);
            string verb = words[0].ToLowerInvariant(), arg = words.Length > 2 ? words[2] : "";
            if (verb == "back") return Back();
            if (verb == "tab") return Tab(words.Length > 1 ? words[1] : "");
            if (words.Length < 2 || !int.TryParse(words[1], out int n) || n < 1 || n > targets.Count)
                return "no such item: " + line + " (commands: tap N, type N text, pick N index, date N yyyy-MM-dd, time N HH:mm, row N i, tab i, back)";
            var target = targets[n - 1];
            if (target is VisualElement ve && !ve.IsEnabled) return $"{n} is disabled";
            switch (verb)
            {
                case "tap": return Tap(target);
                case "type" when target is InputView input:
                    SetFocus(input, true);
                    // The whole text is set at once, so TextChanged fires once per type command,
                    // while typing on a phone raises it for every keystroke.
                    input.Text = arg;
                    // Completed and SearchButtonPressed are always raised here, as if the
                    // keyboard's done or search key were pressed after each type command. On a
                    // phone they fire only when the user presses that key.
                    if (input is Entry entry) entry.SendCompleted();
                    if (input is SearchBar search) search.OnSearchButtonPressed();
                    SetFocus(input, false);
                    if (input is Editor editor) editor.SendCompleted();
                    return null;
                case "pick" when target is Picker:
                case "date" when target is DatePicker:
                case "time" when target is TimePicker:
                    var value = Parse((VisualElement)target, arg);
                    if (value == null) return $"{verb} {n} takes " + Ask((VisualElement)target);
                    SetFocus((VisualElement)target, true); Set((VisualElement)target, value); SetFocus((VisualElement)target, false);
                    return null;
                case "row" when target is ListView list && int.TryParse(arg, out int r) && r >= 0 && r < list.TemplatedItems.Count:
                    list.NotifyRowTapped(r, list.TemplatedItems[r]);
                    return null;
            }
            return $"cannot {line}";
        }

        string Tap(Element target)
        {
            switch (target)
            {
                case Button b: b.SendPressed(); b.SendReleased(); b.SendClicked(); return null;
                case ImageButton b: b.SendPressed(); b.SendReleased(); b.SendClicked(); return null;
                case Switch s: s.IsToggled = !s.IsToggled; return null;
                case CheckBox c: c.IsChecked = !c.IsChecked; return null;
                case RadioButton r: r.IsChecked = true; return null;
                case ToolbarItem t: ((IMenuItemController)t).Activate(); return null;
                case Picker _: case DatePicker _: case TimePicker _: case InputView _: ((VisualElement)target).Focus(); return null;
                case View v when v.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    foreach (var g in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.SendTapped(v);
                    return null;
            }
            return "cannot tap that: use type, pick, date, time or row";
        }

        string Tab(string arg)
        {
            var tabs = Chain().OfType<MultiPage<Page>>().LastOrDefault();
            if (tabs == null) return "no tabs on screen";
            if (!int.TryParse(arg, out int i) || i < 0 || i >= tabs.Children.Count) return "no such tab: " + arg;
            tabs.CurrentPage = tabs.Children[i];
            return null;
        }

        // Android's back key: a modal page first, then the page's own handling (NavigationPage pops).
        string Back()
        {
            var modal = app.NavigationProxy.ModalStack;
            if (modal.Count > 0)
            {
                if (!modal[modal.Count - 1].SendBackButtonPressed()) _ = app.NavigationProxy.PopModalAsync();
                return null;
            }
            if (app.MainPage?.SendBackButtonPressed() == true) return null;
            // On Android an unhandled back press on the first page finishes the activity. This
            // stub only returns this note and leaves the app running on the same page.
            return "back on the first page: the phone leaves the app";
        }

        static List<string> Choices(object dialog) => dialog is AlertArguments a
            ? new[] { a.Accept, a.Cancel }.Where(c => c != null).ToList()
            : ((ActionSheetArguments)dialog).Buttons.Concat(new[] { ((ActionSheetArguments)dialog).Destruction, ((ActionSheetArguments)dialog).Cancel }).Where(c => c != null).ToList();

        string Answer(string line)
        {
            var dialog = dialogs[dialogs.Count - 1];
            if (dialog is VisualElement picker)
            {
                var value = Parse(picker, line);
                if (value == null && line != "back" && line != "cancel") return "answer with " + Ask(picker) + ", or cancel";
                dialogs.Remove(picker);
                if (value != null) Set(picker, value);
                SetFocus(picker, false);
                return null;
            }
            var choices = Choices(dialog);
            int k = int.TryParse(line, out int n) && n >= 1 && n <= choices.Count ? n - 1 : choices.FindIndex(c => string.Equals(c.Trim(), line, StringComparison.OrdinalIgnoreCase));
            if (k < 0 && line != "back") return "answer with one of: " + string.Join(" | ", choices.Select((c, i) => $"{i + 1} {c}"));
            dialogs.RemoveAt(dialogs.Count - 1);
            if (dialog is AlertArguments alert) alert.SetResult(k >= 0 && alert.Accept != null && k == 0);
            else ((ActionSheetArguments)dialog).SetResult(k >= 0 ? choices[k] : ((ActionSheetArguments)dialog).Cancel);
            return null;
        }

        // ---- the screen as text ----

        string Render()
        {
            targets.Clear();
            foreach (var page in Chain()) Enable(page);
            var sb = new StringBuilder();
            var modal = app?.NavigationProxy.ModalStack;
            Page top = modal?.Count > 0 ? modal[modal.Count - 1] : app?.MainPage;
            if (top == null) sb.AppendLine("(blank screen)");
            else RenderPage(sb, top, "===", "");
            if (dialogs.Count > 0)
            {
                var d = dialogs[dialogs.Count - 1];
                if (d is VisualElement v) sb.AppendLine($"--- {v.GetType().Name.ToLowerInvariant()} dialog ---").AppendLine("answer: " + Ask(v) + ", or cancel");
                else
                {
                    if (d is AlertArguments a) sb.AppendLine($"--- alert: {a.Title} ---").AppendLine(a.Message);
                    else sb.AppendLine($"--- action sheet: {((ActionSheetArguments)d).Title} ---");
                    sb.AppendLine("answer: " + string.Join(" | ", Choices(d).Select((c, i) => $"{i + 1} {c}")));
                }
            }
            return sb.ToString().TrimEnd();
        }

        void RenderPage(StringBuilder sb, Page page, string bar, string back)
        {
            if (page is NavigationPage nav) { RenderPage(sb, nav.CurrentPage, bar, nav.StackDepth > 1 ? "< " : ""); return; }
            if (page is FlyoutPage flyout) { RenderPage(sb, flyout.IsPresented ? flyout.Flyout : flyout.Detail, bar, back); return; }
            sb.AppendLine($"{bar} {back}{(string.IsNullOrEmpty(page.Title) ? "" : page.Title + " ")}[{page.GetType().Name}] {bar}");
            foreach (var item in page.ToolbarItems) sb.AppendLine($"[{Add(item)}] menu \"{item.Text}\"");
            if (page is MultiPage<Page> tabs)
            {
                sb.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select((c, i) => $"{i} {c.Title}{(c == tabs.CurrentPage ? " *" : "")}")));
                if (tabs.CurrentPage != null) RenderPage(sb, tabs.CurrentPage, "---", "");
            }
            else if (page is ContentPage content && content.Content != null) RenderView(sb, content.Content, 0);
        }

        int Add(Element e) { targets.Add(e); return targets.Count; }

        void RenderView(StringBuilder sb, Element e, int depth)
        {
            Attach(e);
            if (e is VisualElement ve && !ve.IsVisible) return;
            string pad = new string(' ', depth * 2), off = e is VisualElement v && !v.IsEnabled ? " (disabled)" : "";
            void Line(string text) => sb.Append(pad).AppendLine(text.Replace("\n", "\n" + pad));
            if (e is View view && !(e is Button) && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                if (e is Label tl) { Line($"[{Add(e)}] tap \"{tl.Text ?? tl.FormattedText?.ToString()}\"{off}"); return; }
                Line($"[{Add(e)}] tap:{off}");
                pad += "  "; depth++;
            }
            switch (e)
            {
                case Label l:
                    var text = l.Text ?? l.FormattedText?.ToString();
                    if (!string.IsNullOrEmpty(text)) Line(text);
                    return;
                case Button b: Line($"[{Add(b)}] button \"{b.Text}\"{(b.ImageSource is FileImageSource f ? " " + f.File : "")}{off}"); return;
                case ImageButton ib: Line($"[{Add(ib)}] image button{off}"); return;
                case Entry en: Line($"[{Add(en)}] entry \"{en.Placeholder}\": {(en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text)}{off}"); return;
                case InputView iv: Line($"[{Add(iv)}] {iv.GetType().Name.ToLowerInvariant()} \"{iv.Placeholder}\": {iv.Text}{off}"); return;
                case Picker p:
                    Line($"[{Add(p)}] picker \"{p.Title}\": " + (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? $"{p.SelectedIndex} {p.Items[p.SelectedIndex]}" : "(none)")
                        + " | items: " + string.Join("; ", p.Items.Select((x, i) => $"{i} {x}")) + off);
                    return;
                case DatePicker d: Line($"[{Add(d)}] date {d.Date:yyyy-MM-dd} \"{d.Date.ToString(d.Format)}\"{off}"); return;
                case TimePicker t: Line($"[{Add(t)}] time {t.Time:hh\\:mm}{off}"); return;
                case Switch sw: Line($"[{Add(sw)}] switch {(sw.IsToggled ? "on" : "off")}{off}"); return;
                case CheckBox cb: Line($"[{Add(cb)}] checkbox {(cb.IsChecked ? "on" : "off")}{off}"); return;
                case RadioButton rb: Line($"[{Add(rb)}] radio \"{rb.Content}\" {(rb.IsChecked ? "on" : "off")}{off}"); return;
                case ActivityIndicator ai: if (ai.IsRunning) Line("(busy)"); return;
                case ListView list:
                    var rows = list.TemplatedItems;
                    int selected = list.SelectedItem == null ? -1 : rows.GetGlobalIndexOfItem(list.SelectedItem);
                    Line($"[{Add(list)}] list, {rows.Count} rows{(selected >= 0 ? $", row {selected} selected" : "")}{off}");
                    if (list.HeaderElement is View header) RenderView(sb, header, depth + 1);
                    for (int i = 0; i < rows.Count; i++)
                    {
                        Line($"  row {i}:");
                        switch (rows[i])
                        {
                            case ViewCell vc: if (vc.View != null) RenderView(sb, vc.View, depth + 2); break;
                            case TextCell tc: sb.Append(pad).AppendLine($"    {tc.Text}{(string.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail)}"); break;
                            case SwitchCell sc: sb.Append(pad).AppendLine($"    {sc.Text}: {(sc.On ? "on" : "off")}"); break;
                            case EntryCell ec: sb.Append(pad).AppendLine($"    {ec.Label}: {ec.Text}"); break;
                        }
                    }
                    if (list.FooterElement is View footer) RenderView(sb, footer, depth + 1);
                    return;
            }
            var children = ((IElementController)e).LogicalChildren.AsEnumerable();
            if (e is Grid) children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c));
            foreach (var child in children.ToList()) RenderView(sb, child, depth);
        }
    }
}
