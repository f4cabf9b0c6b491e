// Stand-in for the Android libraries 002 calls: AndroidX (AppCompat, Core), Firebase Messaging, Play Services
// (availability), Azure Messaging (notification hub), App Center, Plugin.CurrentActivity and the Android side of
// Acr.UserDialogs (activity tracking). Called members only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity { }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>Only named by an import in 002.</summary>
    public class Toolbar { }
}

namespace AndroidX.Core.Content
{
    public static class FileProvider
    {
        /// <summary>A content:// uri naming the file under the provider's authority.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
            => Android.Net.Uri.Parse($"content://{authority}/{Uri.EscapeDataString(System.IO.Path.GetFileName(file.AbsolutePath))}");
    }
}

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public abstract class Style { internal abstract void Apply(Notification n); }

        public class BigTextStyle : Style
        {
            string text;
            public BigTextStyle BigText(string cs) { text = cs; return this; }
            internal override void Apply(Notification n) => n.Text = text;
        }

        public class BigPictureStyle : Style
        {
            Android.Graphics.Bitmap picture; string summary;
            public BigPictureStyle BigPicture(Android.Graphics.Bitmap b) { picture = b; return this; }
            public BigPictureStyle SetSummaryText(string cs) { summary = cs; return this; }
            internal override void Apply(Notification n) { n.Picture = picture; n.Text = summary; }
        }

        /// <summary>Collects the settings into a plain Notification.</summary>
        public class Builder
        {
            readonly Notification n = new Notification();
            Style style;
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { n.ChannelId = channelId; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetShowWhen(bool show) => this;
            public Builder SetWhen(long when) => this;
            public Builder SetPriority(int pri) => this;
            public Builder SetSmallIcon(int icon) { n.SmallIcon = icon; return this; }
            public Builder SetColor(int argb) { n.Color = argb; return this; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) { n.LargeIcon = icon; return this; }
            public Builder SetStyle(Style s) { style = s; return this; }
            public Builder SetSound(Android.Net.Uri sound) { n.Sound = sound; return this; }
            public Notification Build() { style?.Apply(n); return n; }
        }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage
    {
        public RemoteMessage(IDictionary<string, string> data, string messageId = null)
        {
            Data = data;
            MessageId = messageId ?? Guid.NewGuid().ToString("N");
        }
        public string MessageId { get; }
        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnNewToken(string token) { }
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult { public const int Success = 0, ServiceMissing = 1; }

    /// <summary>Play services are there on this device.</summary>
    public class GoogleApiAvailabilityLight
    {
        public static GoogleApiAvailabilityLight Instance { get; } = new GoogleApiAvailabilityLight();
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing;
        public string GetErrorString(int errorCode) => errorCode == ConnectionResult.Success ? "SUCCESS" : "SERVICE_MISSING";
    }
}

namespace WindowsAzure.Messaging
{
    public static class ConnectionString
    {
        public static string CreateUsingSharedAccessKeyWithListenAccess(Java.Net.URI endPoint, string keyValue)
            => $"Endpoint={endPoint};SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey={keyValue}";
    }

    public class Registration
    {
        public string RegistrationId { get; internal set; }
        public string PNSHandle { get; internal set; }
        public string[] Tags { get; internal set; }
    }

    /// <summary>A hub kept on the device: registrations by push handle, each with a new id.</summary>
    public class NotificationHub
    {
        static readonly List<Registration> registrations = new List<Registration>();

        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            if (string.IsNullOrEmpty(notificationHubPath) || string.IsNullOrEmpty(connectionString))
                throw new ArgumentException("Notification hub path and connection string are required");
        }

        public Registration Register(string pnsHandle, params string[] tags)
        {
            var registration = new Registration { RegistrationId = Guid.NewGuid().ToString(), PNSHandle = pnsHandle, Tags = tags };
            lock (registrations) registrations.Add(registration);
            return registration;
        }

        public void UnregisterAll(string pnsHandle) { lock (registrations) registrations.RemoveAll(r => r.PNSHandle == pnsHandle); }
        public void Unregister() { lock (registrations) registrations.Clear(); }
    }
}

namespace Microsoft.AppCenter
{
    public enum LogLevel { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7, None = 99 }

    public static class AppCenter
    {
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;
        public static string AppSecret { get; private set; }
        public static Type[] Services { get; private set; } = new Type[0];
        public static void Start(string appSecret, params Type[] services) { AppSecret = appSecret; Services = services; }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>Keeps the tracked events once App Center was started with Analytics.</summary>
    public static class Analytics
    {
        public static List<(string Name, IDictionary<string, string> Properties)> Events { get; } = new List<(string, IDictionary<string, string>)>();
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (AppCenter.Services.Contains(typeof(Analytics))) lock (Events) Events.Add((name, properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>Keeps the tracked errors once App Center was started with Crashes.</summary>
    public static class Crashes
    {
        public static List<(Exception Error, IDictionary<string, string> Properties)> Errors { get; } = new List<(Exception, IDictionary<string, string>)>();
        public static Task<bool> HasCrashedInLastSessionAsync() => Task.FromResult(false);
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            if (AppCenter.Services.Contains(typeof(Crashes))) lock (Errors) Errors.Add((exception, properties));
        }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        Context AppContext { get; }
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        class Current_ : ICurrentActivity
        {
            public Activity Activity { get; set; }
            public Context AppContext => Android.App.Application.Context;
            public void Init(Activity activity, Bundle bundle) => Activity = activity;
        }
        public static ICurrentActivity Current { get; } = new Current_();
    }
}

namespace Acr.UserDialogs.Infrastructure
{
    /// <summary>Follows the app's activities so the dialogs know the one on top.</summary>
    public class ActivityLifecycleCallbacks : Application.IActivityLifecycleCallbacks
    {
        public static Activity CurrentTopActivity { get; private set; }

        public static void Register(Application app) => app.RegisterActivityLifecycleCallbacks(new ActivityLifecycleCallbacks());

        public static void Register(Activity activity)
        {
            CurrentTopActivity = activity;
            Register((Application)activity.ApplicationContext);
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => CurrentTopActivity = activity;
        public void OnActivityResumed(Activity activity) => CurrentTopActivity = activity;
        public void OnActivityDestroyed(Activity activity) { if (CurrentTopActivity == activity) CurrentTopActivity = null; }
        public void OnActivityStarted(Activity activity) { }
        public void OnActivityPaused(Activity activity) { }
        public void OnActivityStopped(Activity activity) { }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }
    }
}
