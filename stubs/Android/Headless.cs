// Stand-in for Android's main looper and for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android):
// Forms.Init installs a headless platform (Device.PlatformServices, Device.Info, system resources, dialogs,
// IsPlatformEnabled and Appearing/Disappearing as pages come and go). Nothing is drawn: the device reads the pages.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android.OS
{
    /// <summary>The main thread's queue: the thread that prepared it pumps it; awaits come back to it.</summary>
    public sealed class Looper
    {
        readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        readonly AutoResetEvent posted = new AutoResetEvent(false);
        readonly Thread thread = Thread.CurrentThread;

        public static Looper MainLooper { get; private set; }
        /// <summary>Runs after each batch of work: the Forms platform follows the pages there.</summary>
        public event Action Idle;
        public bool IsCurrentThread => Thread.CurrentThread == thread;

        /// <summary>Makes the calling thread the main thread, with a SynchronizationContext posting to it.</summary>
        public static Looper Prepare()
        {
            // Android's Looper.prepare returns nothing, throws if the thread already has a looper,
            // and leaves the main looper to prepareMainLooper. Here every call makes a new looper,
            // makes it MainLooper and installs a SynchronizationContext on the calling thread, so
            // awaits there resume on it.
            MainLooper = new Looper();
            SynchronizationContext.SetSynchronizationContext(new Context(MainLooper));
            return MainLooper;
        }

        /// <summary>
        /// Android's Looper has no Post; work is posted through a Handler there. Setting the event
        /// wakes a RunUntil that is waiting for work.
        /// </summary>
        public void Post(Action action) { queue.Enqueue(action); posted.Set(); }

        /// <summary>Runs what was queued when called, then the Idle work. Returns how many ran.</summary>
        public int RunPending()
        {
            int count = 0;
            // Unlike Looper.loop, which runs until quit, this runs only the actions queued when it
            // starts. n is read first, so an action that posts more leaves that work for the next
            // call.
            for (int n = queue.Count; n > 0 && queue.TryDequeue(out var action); n--, count++) Guard(action);
            Guard(() => Idle?.Invoke());
            return count;
        }

        /// <summary>An exception on the main thread is shown; the loop goes on.</summary>
        void Guard(Action action)
        {
            // On Android an uncaught exception on the main thread ends the app; here it is only
            // printed and the loop goes on.
            try { action(); }
            catch (Exception e)
            {
                Xamarin.Essentials.DeviceScreen.Output($"[error] {e.GetType().Name}: {e.Message}");
            }
        }

        /// <summary>Pumps until the condition holds (true) or the time is up (false).</summary>
        public bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                RunPending();
                if (condition()) return true;
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) return false;
                posted.WaitOne(left < TimeSpan.FromMilliseconds(20) ? left : TimeSpan.FromMilliseconds(20));
            }
        }

        sealed class Context : SynchronizationContext
        {
            readonly Looper looper;
            public Context(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                looper.Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>A dialog on the screen: alert, action sheet, prompt or a picker's list. Answer with a choice (its text
    /// or its 1-based number) or, for a prompt, with the text typed (null = cancel).</summary>
    public class Dialog
    {
        readonly Action<string> done;

        public Dialog(string kind, string title, string message, IEnumerable<string> choices, Action<string> done)
        {
            Kind = kind; Title = title; Message = message;
            Choices = choices.Where(c => c != null).ToList();
            this.done = done;
        }

        public string Kind { get; }
        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Choices { get; }
        public string Placeholder { get; set; }
        public bool IsAnswered { get; private set; }

        public void Answer(string answer)
        {
            if (IsAnswered) return;
            IsAnswered = true;
            Forms.Dialogs.Remove(this);
            if (Kind != "prompt" && int.TryParse(answer, out var n) && n >= 1 && n <= Choices.Count) answer = Choices[n - 1];
            done(answer);
        }

        public IEnumerable<string> Lines()
        {
            yield return $"[{Kind}] {Title}";
            if (!string.IsNullOrEmpty(Message)) yield return "  " + Message;
            if (Kind == "prompt") yield return $"  (type the text{(string.IsNullOrEmpty(Placeholder) ? "" : ": " + Placeholder)})";
            for (int i = 0; i < Choices.Count; i++) yield return $"  {i + 1}) {Choices[i]}";
        }
    }
}

namespace Xamarin.Forms
{
    using Xamarin.Forms.Platform.Android;

    public static class Forms
    {
        static readonly object subscriber = new object();
        static readonly HashSet<Page> shown = new HashSet<Page>();

        /// <summary>The open dialogs, waiting to be answered.</summary>
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();

        public static void Init(global::Android.Content.Context activity, Bundle bundle)
        {
            // Unlike the Android Forms.Init, which readies the renderers for the activity, this
            // one installs headless services and reuses or prepares the main looper itself. It can
            // be called again: it clears open dialogs and the shown-page set and subscribes each
            // handler once.
            var looper = Looper.MainLooper ?? Looper.Prepare();
            Ticker.SetDefault(null);
            Device.PlatformServices = new PlatformServices(looper);
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Dialogs.Clear();
            shown.Clear();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (p, a) =>
                Show(new Dialog("alert", a.Title, a.Message, new[] { a.Accept, a.Cancel }, r => a.SetResult(r != null && r == a.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (p, a) =>
                Show(new Dialog("sheet", a.Title, null, new[] { a.Destruction }.Concat(a.Buttons ?? new string[0]).Append(a.Cancel), a.SetResult)));
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (p, a) =>
                Show(new Dialog("prompt", a.Title, a.Message, new[] { a.Accept, a.Cancel }, a.SetResult) { Placeholder = a.Placeholder }));
            looper.Idle -= FollowPages;
            looper.Idle += FollowPages;
        }

        public static void Show(Dialog dialog) => Dialogs.Add(dialog);

        /// <summary>The pages on the screen, outermost first: top modal (or main page), then the pages it shows.</summary>
        public static List<Page> VisiblePages()
        {
            var pages = new List<Page>();
            var main = Application.Current?.MainPage;
            if (main == null) return pages;
            void Walk(Page page)
            {
                if (page == null) return;
                pages.Add(page);
                switch (page)
                {
                    case FlyoutPage f: if (f.IsPresented) Walk(f.Flyout); Walk(f.Detail); break;
                    case NavigationPage n: Walk(n.CurrentPage); break;
                    case TabbedPage t: Walk(t.CurrentPage); break;
                    case CarouselPage c: Walk(c.CurrentPage); break;
                }
            }
            Walk(main.Navigation.ModalStack.LastOrDefault() ?? main);
            return pages;
        }

        /// <summary>The Android back button: a modal page closes unless it handles it; then the main page's turn.</summary>
        public static bool SendBackButtonPressed()
        {
            var main = Application.Current?.MainPage;
            if (main == null) return false;
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal == null) return main.SendBackButtonPressed();
            if (!modal.SendBackButtonPressed()) main.Navigation.PopModalAsync();
            return true;
        }

        /// <summary>What renderers do as pages come and go: enable the platform on what is shown, send Appearing/Disappearing.</summary>
        static void FollowPages()
        {
            var pages = VisiblePages();
            foreach (var gone in shown.Where(p => !pages.Contains(p)).ToList())
            {
                shown.Remove(gone);
                gone.SendDisappearing();
            }
            foreach (var page in pages)
            {
                Enable(page);
                if (shown.Add(page)) page.SendAppearing();
            }
        }

        static void Enable(Element element)
        {
            if (element is VisualElement v) v.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren) if (!(child is Page)) Enable(child);
        }

        sealed class PlatformServices : IPlatformServices
        {
            readonly Looper looper;
            static readonly HashSet<Timer> timers = new HashSet<Timer>();
            public PlatformServices(Looper looper) { this.looper = looper; }

            public bool IsInvokeRequired => !looper.IsCurrentThread;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => global::Android.Content.Res.Resources.System.Configuration.UiMode.HasFlag(global::Android.Content.Res.UiMode.NightYes) ? OSAppTheme.Dark : OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => looper.Post(action);
            public Ticker CreateTicker() => new HeadlessTicker(looper);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            public Color GetNamedColor(string name) => Color.Default;
            /// <summary>
            /// Instead of launching a browser to view the URI, the stub only prints it.
            /// </summary>
            public void OpenUriAction(Uri uri) => Xamarin.Essentials.DeviceScreen.Output($"[browser] {uri}");
            public void QuitApplication() => global::Android.App.ActivityThread.Top?.Finish();
            /// <summary>
            /// Every view measures 100 by 20 whatever its content and constraints; the Android
            /// platform measures the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken);
            public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "userstore"));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: case NamedSize.Caption: return 12;
                    case NamedSize.Medium: case NamedSize.Body: return 16;
                    case NamedSize.Subtitle: return 18;
                    case NamedSize.Large: case NamedSize.Header: return 20;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            /// <summary>The callback runs on the main thread every interval while it returns true.</summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => looper.Post(() =>
                {
                    if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else { lock (timers) timers.Remove(timer); timer.Dispose(); }
                }));
                lock (timers) timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        sealed class HeadlessTicker : Ticker
        {
            readonly Looper looper;
            Timer timer;
            public HeadlessTicker(Looper looper) { this.looper = looper; }
            protected override void EnableTimer() => timer = new Timer(_ => looper.Post(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }

        sealed class HeadlessDeviceInfo : DeviceInfo
        {
            static global::Android.Util.DisplayMetrics M => global::Android.Content.Res.Resources.System.DisplayMetrics;
            public override Size PixelScreenSize => new Size(M.WidthPixels, M.HeightPixels);
            public override Size ScaledScreenSize => new Size(M.WidthPixels / M.Density, M.HeightPixels / M.Density);
            public override double ScalingFactor => M.Density;
        }

        public sealed class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// This dictionary is empty, so Device.Styles keys such as BodyStyle or TitleStyle find
            /// no style here, while the Android provider fills them from the theme's text
            /// appearances.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        sealed class UserStore : IIsolatedStorageFile
        {
            readonly string root;
            public UserStore(string root) { this.root = root; Directory.CreateDirectory(root); }
            string P(string path) => Path.Combine(root, path);
            public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(P(path)); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(P(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(P(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(P(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(P(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(P(path), mode, access, share));
        }
    }
}
