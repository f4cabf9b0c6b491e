// Stand-in for the Mono.Android (Android SDK binding) types that 002 and the app head call: called members only.
// Activities and services run on the main looper (Android.OS.Looper); ActivityThread plays the part of the system.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { public string Label { get; set; } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { public bool Exported { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    public class Application : Context
    {
        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }

        internal readonly List<IActivityLifecycleCallbacks> Callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { Context = this; }
        public Application(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : this() { }

        /// <summary>The application context of the running app.</summary>
        public static Context Context { get; private set; }

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => Callbacks.Add(callback);
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => Callbacks.Remove(callback);
    }

    public class Activity : Context
    {
        internal bool Resumed, Started;
        public Intent Intent { get; set; }
        public Android.Net.Uri Referrer => null;
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnOptionsItemSelected(Android.Views.IMenuItem item) => false;
        /// <summary>With nothing left to go back to, the activity finishes.</summary>
        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Finish runs pause, stop, removal and destroy right away through ActivityThread.Finish,
        /// before it returns; real Android only marks the activity finishing and calls onPause,
        /// onStop and onDestroy later from the main looper.
        /// </summary>
        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            ActivityThread.Finish(this);
        }

        void Each(Action<Application.IActivityLifecycleCallbacks> call) { foreach (var cb in ActivityThread.Application?.Callbacks.ToList() ?? new()) call(cb); }
        internal void PerformCreate(Bundle b) { OnCreate(b); Each(cb => cb.OnActivityCreated(this, b)); }
        internal void PerformStart() { Started = true; OnStart(); Each(cb => cb.OnActivityStarted(this)); }
        internal void PerformResume() { Resumed = true; OnResume(); Each(cb => cb.OnActivityResumed(this)); }
        internal void PerformPause() { Resumed = false; OnPause(); Each(cb => cb.OnActivityPaused(this)); }
        /// <summary>
        /// The Bundle is saved before OnStop on every SdkInt here; real Android calls
        /// onSaveInstanceState after onStop for apps targeting API 28 or higher.
        /// </summary>
        internal void PerformStop() { Started = false; var b = new Bundle(); OnSaveInstanceState(b); Each(cb => cb.OnActivitySaveInstanceState(this, b)); OnStop(); Each(cb => cb.OnActivityStopped(this)); }
        internal void PerformDestroy() { OnDestroy(); Each(cb => cb.OnActivityDestroyed(this)); }
    }

    public class Service : Context
    {
        public virtual void OnCreate() { }
    }

    /// <summary>
    /// What the system does for the app: reads the app head's manifest attributes, creates the Application,
    /// starts activities named by intents (on the main looper), keeps the back stack.
    /// </summary>
    public static class ActivityThread
    {
        public static Application Application { get; private set; }
        public static List<Activity> Activities { get; } = new List<Activity>();
        public static Activity Top => Activities.LastOrDefault();
        public static NotificationManager NotificationManager { get; private set; } = new NotificationManager();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();

        /// <summary>Creates the [Application] of the app head and starts its launcher activity.</summary>
        public static void Start(System.Reflection.Assembly appHead)
        {
            Activities.Clear(); services.Clear();
            NotificationManager = new NotificationManager();
            Process.Killed = false;
            var types = appHead.GetTypes();
            var appType = types.Single(t => t.IsDefined(typeof(ApplicationAttribute), false));
            Application = (Application)Activator.CreateInstance(appType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
            Application.OnCreate();
            var launcher = types.Single(t => (t.GetCustomAttributes(typeof(ActivityAttribute), false).FirstOrDefault() as ActivityAttribute)?.MainLauncher == true);
            var intent = new Intent(Application, launcher) { Action = Intent.ActionMain };
            intent.AddCategory(Intent.CategoryLauncher);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }

        /// <summary>The app head's service declared for the given intent action, created on first use.</summary>
        public static Service GetService(string action)
        {
            var type = Application.GetType().Assembly.GetTypes().FirstOrDefault(t => t.IsDefined(typeof(ServiceAttribute), false)
                && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)));
            if (type == null) return null;
            if (!services.TryGetValue(type, out var service))
            {
                services[type] = service = (Service)Activator.CreateInstance(type);
                service.OnCreate();
            }
            return service;
        }

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component != null && typeof(Activity).IsAssignableFrom(intent.Component))
                Looper.MainLooper.Post(() => Launch(intent));
            else
                Xamarin.Essentials.DeviceScreen.Output($"[intent] {intent}");
        }

        static void Launch(Intent intent)
        {
            var previous = Top;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Activities.Add(activity);
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            if (previous == null) return;
            previous.PerformStop();
            if ((previous.GetType().GetCustomAttributes(typeof(ActivityAttribute), true).FirstOrDefault() as ActivityAttribute)?.NoHistory == true)
                previous.Finish();
        }

        /// <summary>The home button: the app's top activity goes to the background; pressed again, the launcher brings it back.</summary>
        public static void Home()
        {
            if (Top == null) return;
            if (Top.Resumed) { Top.PerformPause(); Top.PerformStop(); }
            else { Top.PerformStart(); Top.PerformResume(); }
        }

        internal static void Finish(Activity activity)
        {
            bool wasTop = activity == Top;
            if (activity.Resumed) activity.PerformPause();
            if (activity.Started) activity.PerformStop();
            Activities.Remove(activity);
            activity.PerformDestroy();
            if (wasTop && Top != null) { Top.PerformStart(); Top.PerformResume(); }
        }
    }

    public enum PendingIntentFlags { Immutable = 67108864, OneShot = 1073741824 }

    public class PendingIntent
    {
        public Intent Intent { get; private set; }
        /// <summary>
        /// Context, requestCode and flags are ignored and each call makes a new PendingIntent; real
        /// Android matches and reuses existing pending intents by request code and intent, and
        /// honours flags such as OneShot.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent };
    }

    public class Notification
    {
        public string ChannelId, Title, Text;
        public int SmallIcon, Color;
        public bool AutoCancel;
        public PendingIntent ContentIntent;
        public Android.Net.Uri Sound;
        public Android.Graphics.Bitmap LargeIcon, Picture;
    }

    public enum NotificationImportance { Default = 3, High = 4 }
    public enum NotificationVisibility { Public = 1 }
    public enum NotificationPriority { Default = 0 }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
    }

    /// <summary>Keeps the channels and shows each posted notification on the device screen.</summary>
    public class NotificationManager
    {
        public List<NotificationChannel> Channels { get; } = new List<NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // The whole channel is replaced, importance included; on real Android, creating a
            // channel whose id exists only updates its name and description, and the importance
            // set first stays.
            lock (Channels) { Channels.RemoveAll(c => c.Id == channel.Id); Channels.Add(channel); }
        }

        public void Notify(int id, Notification notification)
        {
            // The id is ignored and nothing checks that the channel exists; real Android replaces
            // an earlier notification posted with the same id and drops a notification whose
            // channel was never created on API 26 and up.
            Xamarin.Essentials.DeviceScreen.Output($"[notification] {notification.Title}: {notification.Text}");
        }
    }
}

namespace Android.Content
{
    public class ContentResolver { }

    public abstract class Context
    {
        public const string NotificationService = "notification";
        static readonly ContentResolver resolver = new ContentResolver();

        /// <summary>
        /// Any name but NotificationService gives null here, unlike Android, which returns the
        /// matching system service for every known name.
        /// </summary>
        public virtual object GetSystemService(string name) => name == NotificationService ? Android.App.ActivityThread.NotificationManager : null;
        public ContentResolver ContentResolver => resolver;
        public string PackageName => Xamarin.Essentials.AppInfo.PackageName;
        public Context ApplicationContext => Android.App.Application.Context;
        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();
        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public PackageManager PackageManager { get; } = new PackageManager();
        /// <summary>The device data folder.</summary>
        public Java.IO.File FilesDir => new Java.IO.File(Xamarin.Essentials.FileSystem.AppDataDirectory);

        public Java.IO.File GetExternalFilesDir(string type)
        {
            var path = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "external", type ?? "");
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public void StartActivity(Intent intent) => Android.App.ActivityThread.StartActivity(intent);
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, ClearWhenTaskReset = 0x80000, ClearTop = 0x4000000,
        NewTask = 0x10000000, NoHistory = 0x40000000
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN", ActionView = "android.intent.action.VIEW",
            ActionSend = "android.intent.action.SEND", ActionChooser = "android.intent.action.CHOOSER",
            CategoryDefault = "android.intent.category.DEFAULT", CategoryLauncher = "android.intent.category.LAUNCHER",
            ExtraStream = "android.intent.extra.STREAM", ExtraText = "android.intent.extra.TEXT",
            ExtraSubject = "android.intent.extra.SUBJECT", ExtraIntent = "android.intent.extra.INTENT", ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; set; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public List<string> Categories { get; } = new List<string>();
        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, Android.Net.Uri value) { Extras[name] = value; return this; }
        public string GetStringExtra(string name) => Extras.TryGetValue(name, out var v) ? v as string : null;
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetType(string type) { Type = type; return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Extras[ExtraIntent] = target;
            chooser.Extras[ExtraTitle] = title;
            return chooser;
        }

        public override string ToString() => string.Join(" ", new[] { Action, Component?.Name, Data?.ToString(), Type }.Where(s => !string.IsNullOrEmpty(s))
            .Concat(Extras.Select(e => $"{e.Key.Split('.').Last()}={e.Value}")));
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, SensorLandscape = 6, SensorPortrait = 7 }
    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageInfo
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    /// <summary>The app's package: name and version as Xamarin.Essentials' AppInfo gives them.</summary>
    public class PackageManager
    {
        /// <summary>
        /// Any packageName gives this app's name and version, and flags are ignored; real Android
        /// throws PackageManager.NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo
        {
            PackageName = packageName,
            VersionName = Xamarin.Essentials.AppInfo.VersionString,
            VersionCode = int.TryParse(Xamarin.Essentials.AppInfo.BuildString, out var code) ? code : 0
        };
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    [Flags]
    public enum UiMode { NightNo = 0x10, NightYes = 0x20, NightMask = 0x30 }

    public class Configuration { public UiMode UiMode { get; set; } = UiMode.NightNo; }

    public class Resources
    {
        public static Resources System { get; } = new Resources();
        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }

    public class ColorStateList
    {
        public Android.Graphics.Color DefaultColor { get; private set; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList { DefaultColor = color };
    }

    public class AssetFileDescriptor
    {
        public Java.IO.FileDescriptor FileDescriptor { get; set; }
        public long StartOffset { get; set; }
        public long Length { get; set; }
    }

    /// <summary>The APK assets: files under Assets/ beside the app.</summary>
    public class AssetManager
    {
        public AssetFileDescriptor OpenFd(string fileName)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Assets", fileName);
            if (!File.Exists(path)) throw new FileNotFoundException(fileName);
            return new AssetFileDescriptor { FileDescriptor = new Java.IO.FileDescriptor(path), Length = new FileInfo(path).Length };
        }
    }
}

namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes
    {
        Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25,
        O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The device's API level; settable.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
        }
    }

    public static class StrictMode
    {
        public static VmPolicy Policy { get; private set; }
        public static void SetVmPolicy(VmPolicy policy) => Policy = policy;
        public class VmPolicy
        {
            public class Builder { public VmPolicy Build() => new VmPolicy(); }
        }
    }

    public static class Environment
    {
        public const string DirectoryDocuments = "Documents", MediaMounted = "mounted", MediaMountedReadOnly = "mounted_ro", MediaRemoved = "removed";
        /// <summary>
        /// The state depends only on whether the folder exists; real Android reports the state of
        /// the storage volume holding the path, and a volume that is present but has no such folder
        /// still reads as mounted.
        /// </summary>
        public static string GetExternalStorageState(Java.IO.File path) => Directory.Exists(path?.AbsolutePath) ? MediaMounted : MediaRemoved;
        public static string GetStorageState(Java.IO.File path) => GetExternalStorageState(path);
    }

    public static class Process
    {
        /// <summary>Set when the app killed its own process: the device stops it.</summary>
        public static bool Killed { get; internal set; }
        public static int MyPid() => System.Environment.ProcessId;
        /// <summary>
        /// Nothing is stopped and pid is ignored; only Killed is set. On real Android, KillProcess
        /// on the app's own pid ends the process at once.
        /// </summary>
        public static void KillProcess(int pid)
        {
            Killed = true;
            Xamarin.Essentials.DeviceScreen.Output("[process killed]");
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public string Host => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u.Host : null;
        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS",
            ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS", ActionWifiSettings = "android.settings.WIFI_SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>android_id: 16 hex digits made on the first read and kept in the device data folder.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                // Any name but android_id gives null here, while real Android returns the stored
                // value of any secure setting.
                if (name != AndroidId) return null;
                var file = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "android_id");
                if (!File.Exists(file)) File.WriteAllText(file, Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8)).ToLowerInvariant());
                return File.ReadAllText(file);
            }
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager { public static void UpdateIdValues() { } }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE", WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    public static class Resource
    {
        public static class Drawable { public const int IcDialogEmail = 17301570; }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Sp = 2 }

    public class DisplayMetrics
    {
        static Xamarin.Essentials.DisplayInfo Main => Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
        public int WidthPixels { get; set; } = (int)Main.Width;
        public int HeightPixels { get; set; } = (int)Main.Height;
        public float Density { get; set; } = (float)Main.Density;
        public float Xdpi { get; set; } = (float)(Main.Density * 160);
        public float Ydpi { get; set; } = (float)(Main.Density * 160);
    }

    /// <summary>logcat: lines appended to logcat.txt in the device data folder.</summary>
    public static class Log
    {
        static readonly object gate = new object();
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            lock (gate) File.AppendAllText(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "logcat.txt"), $"{DateTime.Now:HH:mm:ss.fff} {level} {tag}: {msg}\n");
            // Each call returns 0; Android's Log methods return the number of bytes written.
            return 0;
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { TranslucentStatus = 0x4000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }

    public class Window
    {
        public Android.Graphics.Color StatusBarColor { get; private set; }
        public Android.Graphics.Color NavigationBarColor { get; private set; }
        public WindowManagerFlags Flags { get; private set; }
        public void SetStatusBarColor(Android.Graphics.Color color) => StatusBarColor = color;
        public void SetNavigationBarColor(Android.Graphics.Color color) => NavigationBarColor = color;
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }

    public interface IMenuItem { int ItemId { get; } }

    public class View
    {
        public View(Android.Content.Context context) { }
        public class LayoutChangeEventArgs : EventArgs { }
        public class FocusChangeEventArgs : EventArgs { public bool HasFocus { get; set; } }
        /// <summary>
        /// Neither event is raised anywhere in this stub, and the padding and text setters store
        /// nothing, unlike Android views, which lay out, take focus and draw.
        /// </summary>
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }
        public void SetPadding(int left, int top, int right, int bottom) { }
    }

    public class ViewGroup : View { public ViewGroup(Android.Content.Context context) : base(context) { } }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context) { }
        public Android.Graphics.PaintFlags PaintFlags { get; set; }
        public Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }
        public string Hint { get; set; }
        public void SetMaxLines(int maxLines) { }
        public void SetTextColor(Android.Graphics.Color color) { }
        public void SetHintTextColor(Android.Graphics.Color color) { }
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) { }
        public void SetRawInputType(Android.Text.InputTypes type) { }
    }

    public class EditText : TextView { public EditText(Android.Content.Context context) : base(context) { } }
    public class Button : TextView { public Button(Android.Content.Context context) : base(context) { } }

    public class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context) { }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Android.Content.Context context) : base(context) { }
        public class CheckedChangeEventArgs : EventArgs { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public bool Checked { get; set; }
    }

    public class Switch : CompoundButton
    {
        public Switch(Android.Content.Context context) : base(context) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
        public Android.Graphics.Drawables.Drawable ThumbDrawable { get; } = new Android.Graphics.Drawables.Drawable();
        public Android.Graphics.Drawables.Drawable TrackDrawable { get; } = new Android.Graphics.Drawables.Drawable();
        public void SetThumbResource(int resId) { }
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class WebView : Android.Views.View
    {
        public WebView(Android.Content.Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public void LoadUrl(string url) => Xamarin.Essentials.DeviceScreen.Output($"[webview] {url}");
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(byte r, byte g, byte b, byte a) { argb = (a << 24) | (r << 16) | (g << 8) | b; }
        public byte A => (byte)(argb >> 24);
        public static explicit operator int(Color color) => color.argb;
        public override string ToString() => $"#{argb:X8}";
    }

    [Flags]
    public enum PaintFlags { UnderlineText = 8 }

    public class ColorFilter { }
    public class LightingColorFilter : ColorFilter { public LightingColorFilter(int mul, int add) { } }
    public class PorterDuffColorFilter : ColorFilter { public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { } }
    public static class PorterDuff { public enum Mode { Multiply = 13, SrcAtop = 9 } }

    public class Bitmap : IDisposable
    {
        public byte[] Data { get; set; }
        public void Dispose() { }
    }

    public static class BitmapFactory
    {
        public class Options : IDisposable
        {
            public bool InJustDecodeBounds { get; set; }
            public int OutWidth { get; set; } = -1;
            public int OutHeight { get; set; } = -1;
            public void Dispose() { }
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            return new Bitmap { Data = memory.ToArray() };
        }

        /// <summary>Reads the size from a PNG header; other files decode to -1 x -1 as undecodable.</summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            var bytes = File.ReadAllBytes(pathName);
            // Bytes 16 to 23 are the width and height of the PNG header chunk, read big-endian: 00
            // 00 01 00 gives a width of 256. A real decoder reads every supported format and fills
            // in the pixels, where this stub only keeps the file's bytes.
            if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                opts.OutWidth = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
                opts.OutHeight = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
            }
            return opts.InJustDecodeBounds ? null : new Bitmap { Data = bytes };
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public int Alpha { get; set; } = 255;
        public ColorFilter Filter { get; private set; }
        public Drawable Mutate() => this;
        public void SetColorFilter(ColorFilter filter) => Filter = filter;
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { ClassNumber = 2, NumberFlagDecimal = 0x2000 }

    public static class TextUtils { public enum TruncateAt { End = 2 } }
}

namespace Android.Media
{
    public enum RingtoneType { Notification = 2 }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");
    }

    public class MediaPlayer
    {
        string source;
        public event EventHandler Prepared, Completion;
        public event EventHandler<ErrorEventArgs> Error;
        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length) => source = fd.Path;
        public void Prepare() => Prepared?.Invoke(this, EventArgs.Empty);
        public void Start()
        {
            Xamarin.Essentials.DeviceScreen.Output($"[sound] {Path.GetFileName(source)}");
            // Completion fires at once, inside Start, on the calling thread; a real MediaPlayer
            // fires it only when playback of the source has ended.
            Completion?.Invoke(this, EventArgs.Empty);
        }
        public void Release() => source = null;

        public class ErrorEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }
    }
}

namespace Android.Icu.Text
{
    /// <summary>Only named by an import in 002.</summary>
    public class Collator { }
}

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string pathname) { AbsolutePath = Path.GetFullPath(pathname); }
        public string AbsolutePath { get; }
        /// <summary>
        /// Nothing changes on disk; the result only says whether the file exists. Real
        /// File.setReadable changes the read permission and returns false when it cannot.
        /// </summary>
        public bool SetReadable(bool readable) => System.IO.File.Exists(AbsolutePath);
    }

    public class FileDescriptor
    {
        public FileDescriptor(string path) { Path = path; }
        public string Path { get; }
    }
}

namespace Java.Net
{
    public class URI
    {
        public URI(string str) { Value = new System.Uri(str); }
        public System.Uri Value { get; }
        public override string ToString() => Value.ToString();
    }

    public class URL
    {
        readonly string spec;
        public URL(string spec) { this.spec = spec; }
        public URLConnection OpenConnection() => new HttpURLConnection(spec);
    }

    public class URLConnection : IDisposable
    {
        protected readonly string Url;
        public URLConnection(string url) { Url = url; }
        public bool DoInput { get; set; }
        public Stream InputStream { get; protected set; }
        public virtual void Connect() { }
        public void Dispose() => InputStream?.Dispose();
    }

    public class HttpURLConnection : URLConnection
    {
        public HttpURLConnection(string url) : base(url) { }
        public override void Connect()
        {
            using var client = new System.Net.Http.HttpClient();
            // The whole body is downloaded during Connect with a blocking call, and an
            // unsuccessful HTTP status throws HttpRequestException; real HttpURLConnection only
            // opens the connection, streams the body from getInputStream and reports errors there
            // as IOException.
            InputStream = new MemoryStream(client.GetByteArrayAsync(Url).GetAwaiter().GetResult());
        }
    }
}

namespace Java.Util
{
    public class Locale
    {
        readonly string name;
        public Locale(string name) { this.name = name; }
        /// <summary>The device language (it_IT form): the machine's installed culture, en_US when it has none; settable.</summary>
        public static Locale Default { get; set; } = new Locale(System.Globalization.CultureInfo.InstalledUICulture.Name is var n && n.Length > 0 ? n.Replace('-', '_') : "en_US");
        public override string ToString() => name;
    }
}
