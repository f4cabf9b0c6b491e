// The device stand-in (no library counterpart): starts an app head as Android does and shows its pages as text.
// Program.cs is a thin loop over standard input (the tests drive that).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Firebase.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Device
{
    public class Phone
    {
        public const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";

        Phone(Looper looper) { Looper = looper; }

        /// <summary>The main thread's queue; the thread that started the phone pumps it.</summary>
        public Looper Looper { get; }
        public bool IsRunning => ActivityThread.Activities.Count > 0 && !Process.Killed;
        public Dialog Dialog => Forms.Dialogs.LastOrDefault();

        /// <summary>
        /// Does what Android does: creates the app head's [Application], starts its launcher activity and runs the
        /// main thread until a Forms activity shows a page; on the first run Firebase hands the push service a token.
        /// </summary>
        public static Phone Start(Assembly appHead, TimeSpan? timeout = null)
        {
            var phone = new Phone(Looper.Prepare());
            Xamarin.Essentials.AppInfo.AppAssembly = appHead; // the package Android installed: name and version from its head
            ActivityThread.Start(appHead);
            phone.RunUntil(() => ActivityThread.Top is FormsAppCompatActivity && Xamarin.Forms.Application.Current?.MainPage != null, timeout ?? TimeSpan.FromSeconds(30));
            var tokenFile = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "fcm_token");
            if (!File.Exists(tokenFile))
            {
                // A real registration token comes from the Firebase servers, and the SDK calls
                // OnNewToken whenever one is issued or rotated. Here a random 40-character
                // lowercase hex string is made once and kept in fcm_token. OnNewToken runs only on
                // the run that creates that file, so a start with the file already present never
                // calls it.
                File.WriteAllText(tokenFile, Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(20)).ToLowerInvariant());
                (ActivityThread.GetService(MessagingEvent) as FirebaseMessagingService)?.OnNewToken(File.ReadAllText(tokenFile));
            }
            return phone;
        }

        public bool RunUntil(Func<bool> condition, TimeSpan timeout) => Looper.RunUntil(condition, timeout);

        public List<string> Screen() => Read().Select(i => i.Line).ToList();

        public void Tap(int number) => Item(number).Tap?.Invoke();

        /// <summary>Focuses the field, replaces its text, leaves it.</summary>
        public void Type(int number, string text)
        {
            var item = Item(number);
            if (!(item.Element is InputView input)) throw new InvalidOperationException($"{number} is not a text field");
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            // A keyboard changes Text one keystroke at a time, so on a device TextChanged fires
            // for each character. Here the whole text replaces the old one in a single assignment,
            // giving at most one TextChanged between the focus and unfocus changes.
            input.Text = text;
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            Looper.RunPending();
        }

        /// <summary>Pulls down the list that holds the element, as a finger does to refresh it.</summary>
        public void Pull(int number)
        {
            var list = Item(number).Element;
            while (list != null && !(list is ListView)) list = list.Parent;
            if (list is ListView lv && lv.IsPullToRefreshEnabled && !lv.IsRefreshing) ((IListViewController)lv).SendRefreshing();
            Looper.RunPending();
        }

        /// <summary>Home button: the app to the background, or (pressed again) back to the foreground.</summary>
        public void Home()
        {
            ActivityThread.Home();
            Looper.RunPending();
        }

        public void Back()
        {
            ActivityThread.Top?.OnBackPressed();
            Looper.RunPending();
        }

        /// <summary>Opens or closes the flyout menu.</summary>
        public void Menu()
        {
            var flyout = Forms.VisiblePages().OfType<FlyoutPage>().FirstOrDefault();
            if (flyout != null) flyout.IsPresented = !flyout.IsPresented;
            Looper.RunPending();
        }

        public void Answer(string answer)
        {
            Dialog?.Answer(answer);
            Looper.RunPending();
        }

        /// <summary>A push message with this data reaches the app's push service.</summary>
        public void Push(IDictionary<string, string> data)
        {
            var service = (FirebaseMessagingService)ActivityThread.GetService(MessagingEvent);
            service.OnMessageReceived(new RemoteMessage(data));
            Looper.RunPending();
        }

        class ScreenItem
        {
            public string Line;
            public Element Element;
            public Action Tap;
        }

        ScreenItem Item(int number)
        {
            var items = Read().Where(i => i.Element != null || i.Tap != null).ToList();
            if (number < 1 || number > items.Count) throw new ArgumentOutOfRangeException(nameof(number));
            return items[number - 1];
        }

        List<ScreenItem> Read()
        {
            var items = new List<ScreenItem>();
            var pages = Forms.VisiblePages();
            if (pages.Count == 0) return new List<ScreenItem> { new ScreenItem { Line = IsRunning ? "(starting)" : "(home screen)" } };
            var flyout = pages.OfType<FlyoutPage>().FirstOrDefault();
            var page = flyout?.IsPresented == true ? flyout.Flyout : pages.Last();
            items.Add(new ScreenItem { Line = $"=== {(string.IsNullOrEmpty(page.Title) ? pages.Select(p => p.Title).LastOrDefault(t => !string.IsNullOrEmpty(t)) ?? page.GetType().Name : page.Title)} ==={(flyout != null ? " (menu)" : "")}" });
            int n = 0;
            void Add(string text, Element element, Action tap) => items.Add(new ScreenItem { Line = $"{++n,3}. {text}", Element = element, Tap = tap });

            void Walk(Element e, bool inRow)
            {
                if (e is VisualElement v && !v.IsVisible) return;
                switch (e)
                {
                    case Label l:
                        var text = Text(l.Text ?? l.FormattedText?.ToString());
                        var tap = TapOf(l);
                        if (!inRow && text.Length > 0) Add("label: " + text + (tap != null ? "  >" : ""), l, tap);
                        return;
                    case Entry en:
                        Add($"entry: [{en.Placeholder}] '{(en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text)}'{Off(en)}", en, null);
                        return;
                    case Editor ed:
                        Add($"editor: [{ed.Placeholder}] '{ed.Text}'{Off(ed)}", ed, null);
                        return;
                    case Button b:
                        Add($"button: {Text(b.Text)}{Off(b)}", b, () => { if (b.IsEnabled) ((IButtonController)b).SendClicked(); });
                        return;
                    case Switch s:
                        Add($"switch: {(s.IsToggled ? "on" : "off")}{Off(s)}", s, () => { if (s.IsEnabled) s.IsToggled = !s.IsToggled; });
                        return;
                    case CheckBox c:
                        Add($"checkbox: {(c.IsChecked ? "[x]" : "[ ]")}{Off(c)}", c, () => { if (c.IsEnabled) c.IsChecked = !c.IsChecked; });
                        return;
                    case Picker p:
                        Add($"picker: {p.Title} = '{p.SelectedItem ?? (p.SelectedIndex >= 0 ? p.Items[p.SelectedIndex] : "")}'{Off(p)}", p, () =>
                        {
                            if (p.IsEnabled) Forms.Show(new Dialog("picker", p.Title, null, p.Items, a => { if (p.Items.Contains(a)) p.SelectedIndex = p.Items.IndexOf(a); }));
                        });
                        return;
                    case DatePicker d:
                        Add($"date: {d.Date:yyyy-MM-dd}{Off(d)}", d, () =>
                        {
                            if (d.IsEnabled) Forms.Show(new Dialog("prompt", "Date", "yyyy-MM-dd", new[] { "OK", "Cancel" }, a => { if (DateTime.TryParse(a, out var date)) d.Date = date; }));
                        });
                        return;
                    case TimePicker t:
                        Add($"time: {t.Time:hh\\:mm}{Off(t)}", t, () =>
                        {
                            if (t.IsEnabled) Forms.Show(new Dialog("prompt", "Time", "HH:mm", new[] { "OK", "Cancel" }, a => { if (TimeSpan.TryParse(a, out var time)) t.Time = time; }));
                        });
                        return;
                    case WebView w:
                        Add($"web: {(w.Source as UrlWebViewSource)?.Url}", w, null);
                        return;
                    case ListView lv:
                        if (lv.Header is Element header) Walk(header, inRow);
                        var cells = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
                        int index = 0;
                        foreach (var cell in lv.IsGroupingEnabled ? Enumerable.Range(0, cells.Count).SelectMany(g => cells.GetGroup(g)) : cells)
                        {
                            int row = index++;
                            var view = (cell as ViewCell)?.View;
                            var rowTap = view != null ? TapOf(view, own: true) : null;
                            Add("row: " + (view != null ? string.Join(" | ", Texts(view)) : Text((cell as TextCell)?.Text)), cell, rowTap ?? (() => lv.NotifyRowTapped(row, cell)));
                            if (view != null) foreach (var child in Children(view)) Walk(child, true);
                            // the row's long-press menu (context actions), listed under it
                            foreach (var action in cell.ContextActions) Add($"action: {Text(action.Text)}", action, () => ((IMenuItemController)action).Activate());
                        }
                        if (lv.Footer is Element footer) Walk(footer, inRow);
                        return;
                    case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        int before = items.Count;
                        foreach (var child in Children(e)) Walk(child, inRow);
                        var texts = string.Join(" | ", Texts(view));
                        if (items.Count == before) Add($"tap: {(texts.Length > 0 ? texts : Describe(view))}{Icon(view)}", view, TapOf(view));
                        return;
                }
                foreach (var child in Children(e)) Walk(child, inRow);
            }

            Walk(page, false);
            // the tab bar of a tabbed page: the open tab is marked *
            foreach (var tabs in page == flyout?.Flyout ? Enumerable.Empty<TabbedPage>() : pages.OfType<TabbedPage>())
                foreach (var tab in tabs.Children) Add($"tab: {Text(tab.Title)}{(tab == tabs.CurrentPage ? " *" : "")}", tab, () => tabs.CurrentPage = tab);
            foreach (var tool in page == flyout?.Flyout ? Enumerable.Empty<ToolbarItem>() : pages.SelectMany(p => p.ToolbarItems))
                Add($"tool: {tool.Text}{Glyph(tool.IconImageSource)}{(tool.IsEnabled ? "" : " (disabled)")}", tool, () => { if (tool.IsEnabled) ((IMenuItemController)tool).Activate(); });
            if (Dialog != null) items.AddRange(Dialog.Lines().Select(l => new ScreenItem { Line = l }));
            return items;
        }

        static IEnumerable<Element> Children(Element e)
        {
            var children = ((IElementController)e).LogicalChildren.Where(c => !(c is Page));
            return e is Grid ? children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)) : children;
        }

        static IEnumerable<string> Texts(Element e)
        {
            if (e is VisualElement v && !v.IsVisible) yield break;
            if (e is Label l && Text(l.Text ?? l.FormattedText?.ToString()).Length > 0) yield return Text(l.Text ?? l.FormattedText?.ToString());
            foreach (var t in Children(e).SelectMany(Texts)) yield return t;
        }

        /// <summary>What tapping the element does: the tap gesture of the element or (unless own) of its nearest ancestor.</summary>
        static Action TapOf(Element e, bool own = false)
        {
            for (var at = e; at != null && !(at is Page); at = own ? null : at.Parent)
            {
                var view = at as View;
                var gesture = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (gesture != null) return () => { if (view.IsEnabled) gesture.SendTapped(view); };
            }
            return null;
        }

        /// <summary>A name for a view without text: its own or an ancestor's name, else the nearest app-defined type.</summary>
        static string Describe(View view)
        {
            for (Element at = view; at != null && !(at is Page); at = at.Parent)
            {
                if (!string.IsNullOrEmpty(at.StyleId ?? at.AutomationId)) return at.StyleId ?? at.AutomationId;
                if (at.GetType().Assembly != typeof(View).Assembly) return at.GetType().Name;
            }
            return view is Image i && i.Source is FileImageSource f ? "image " + f.File : view.GetType().Name.ToLowerInvariant();
        }

        /// <summary>A font icon as the phone draws it: its glyph's code point and its colour.</summary>
        static string Icon(View view) => view is Image i ? Glyph(i.Source) : "";

        static string Glyph(ImageSource source) => source is FontImageSource f && !string.IsNullOrEmpty(f.Glyph) ? $" [icon {char.ConvertToUtf32(f.Glyph, 0):X} {f.Color.ToHex()}]" : "";

        static string Off(VisualElement v) => v.IsEnabled ? "" : " (disabled)";

        /// <summary>One line; icon-font glyphs (private use area) show as [icon].</summary>
        static string Text(string text) => string.Concat((text ?? "").Replace('\n', ' ').Replace("\r", "").Select(c => c >= '\uE000' && c <= '\uF8FF' ? "[icon]" : c.ToString())).Trim();
    }
}
