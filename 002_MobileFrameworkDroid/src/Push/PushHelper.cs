/*
 * Holds Android push-notification state in a lazy singleton: Firebase availability checks, Azure
 * Notification Hub settings, notification channels, token registration and foreground alerts.
 * ConfigureFirebirdServices must run first. It stores the NotificationManager, creates the channel
 * list and fills the static Azure hub settings that the channel and registration methods read. The
 * Firebase and Huawei registration methods retry every delay until AppEngine has device info and a
 * push manager, then hand the token to that manager. The Firebase path also registers the device
 * with the hub from the client when server registration is off. AppForeground and AppBackground
 * decide whether an incoming push opens an alert dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Firebase.Messaging;
using MobileFramework.Droid.Push;
using MobileFramework.Engine;
using MobileFramework.Localization;
using MobileFramework.Design.Xamarin;
using Java.Net;
using AndroidX.Core.App;
using Plugin.CurrentActivity;

namespace MobileFramework.Droid.Push
{
    public class PushHelper
    {
        /// <summary>
        /// Lazy creates the single instance on first access, and its default mode lets only one
        /// thread build it.
        /// </summary>
        private static readonly Lazy<PushHelper> lazy = new Lazy<PushHelper>(() => new PushHelper());
        public static PushHelper Instance { get { return lazy.Value; } }
        public const string DEFAULT_CHANNEL_ID = "default";
        /// <summary>
        /// Both registration methods share this retry counter, and nothing resets it, so the logged
        /// count is a running total across all registrations.
        /// </summary>
        private int jumpCount;
        /// <summary>
        /// Wait applied before each registration attempt and again for each retry.
        /// </summary>
        readonly TimeSpan DELAY = TimeSpan.FromSeconds(1);
        private PushHelper() { }

        public string DefaultTitle { get; private set; }

        /// <summary>
        /// These static hub settings are filled by ConfigureFirebirdServices and read by token
        /// registration. The server-registration flag also switches to true when client
        /// registration fails.
        /// </summary>
        public static bool AzureHubUseServerRegistration { get; private set; }
        public static string AzureHubName { get; private set; }
        public static string AzureHubConnectionString { get; private set; }

        /// <summary>
        /// The most recent hub created by client registration. UnregisterHubAzureHub acts on it.
        /// </summary>
        private static WindowsAzure.Messaging.NotificationHub AzureNotificationHub { get; set; }

        private NotificationManager NotificationManager { get; set; }
        /// <summary>
        /// Channels added through AddNotificationChannel. The list is null until
        /// ConfigureFirebirdServices runs.
        /// </summary>
        public List<NotificationChannel> NotificationChannels { get; private set; }

        #region Firebase
        /// <summary>
        /// Returns true only when Google Play Services reports Success. Any other code is logged,
        /// using the library's error text when the user can resolve it, and gives false.
        /// </summary>
        public bool IsGooglePlayServicesAvailable(Context context)
        {
            MobileFramework.Log.Logger.Instance.Info(() => "Checking Google Play Services for device");

            int resultCode = GoogleApiAvailabilityLight.Instance.IsGooglePlayServicesAvailable(context);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailabilityLight.Instance.IsUserResolvableError(resultCode))
                {
                    MobileFramework.Log.Logger.Instance.Error(() => GoogleApiAvailabilityLight.Instance.GetErrorString(resultCode));
                }
                else
                {
                    MobileFramework.Log.Logger.Instance.Error(() => "(Google Play Services) This device is not supported");
                }
                return false;
            }
            else
            {
                MobileFramework.Log.Logger.Instance.Info(() => "Google Play Services is available.");
                return true;
            }
        }
        /// <summary>
        /// An explicit azureHub overrides the configured one. When both are null, the static Azure
        /// settings keep whatever values they had.
        /// </summary>
        public void ConfigureFirebirdServices(NotificationManager notificationManager, string title, MobileFramework.Configuration.Data.ConfigDataAzureHub azureHub = null)
        {
            this.DefaultTitle = title;
            if (azureHub == null) azureHub = MobileFramework.Configuration.Config.ConfigData.Message.AzureHub;
            if (azureHub != null)
            {
                MobileFramework.Log.Logger.Instance.Info(() => "Push message use Azure Push Notification Hub");
                AzureHubUseServerRegistration = azureHub.UseServerRegistration;
                if (AzureHubUseServerRegistration)
                {
                    MobileFramework.Log.Logger.Instance.Info(() => "Use SERVER registation for Azure Push Notification Hub");
                }
                else
                {
                    MobileFramework.Log.Logger.Instance.Info(() => "Use CLIENT registation for Azure Push Notification Hub");
                    // Client registration needs a listen-access connection string built from the
                    // endpoint and key. An invalid endpoint shows an alert and leaves the previous
                    // connection string, while the hub name is still stored.
                    string HubEndpoint = azureHub.Endpoint;
                    string SasKeyValue = azureHub.AccessKey;
                    try
                    {
                        AzureHubConnectionString = WindowsAzure.Messaging.ConnectionString.CreateUsingSharedAccessKeyWithListenAccess(new URI(HubEndpoint), SasKeyValue);
                    }
                    catch(Exception ex) { Engine.Service.DialogService.Instance.Alert("PushConfig", "Not valid configuration for AzureHubConnection: " + ex.Message); }
                    AzureHubName = azureHub.HubName;
                }
            }

            // AddNotificationChannel uses both the manager and the list, so channels cannot be
            // created before this point when push is enabled on a version that uses them.
            this.NotificationManager = notificationManager;
            this.NotificationChannels = new List<NotificationChannel>();

            MobileFramework.Log.Logger.Instance?.Debug(()=> "PushHelper configured");
        }
        #endregion

        #region Channels
        /// <summary>
        /// A blank id or name falls back to DEFAULT_CHANNEL_ID and the translated description key.
        /// For example, (null, null) creates a high-importance channel "default".
        /// </summary>
        internal NotificationChannel CreateDefaultNotificationChannel(string channelId = null, string channelName = null,
            NotificationImportance importance = NotificationImportance.High)
        {
            if (string.IsNullOrWhiteSpace(channelId)) channelId = DEFAULT_CHANNEL_ID;
            if (string.IsNullOrWhiteSpace(channelName)) channelName = I18n.Translate("PUSH_DEFAULT_CHANNEL_DESCRIPTION");
            return AddNotificationChannel(channelId, channelName, importance);
        }
        public NotificationChannel AddNotificationChannel(string channelId, string channelName, NotificationImportance importance)
        {
            // Returns null and creates nothing when push is disabled or the inverse check against
            // BuildVersion.O8 passes. Callers must accept a null channel.
            if (!MobileFramework.Configuration.Config.ConfigData.Message.PushEnabled)
                return null;
            if (OperatingSystemChecker.CheckSystemVersionInverse(BuildVersion.O8))
                return null;
            string channelDescription = string.Empty; 
            NotificationChannel channel = new NotificationChannel(channelId, channelName, importance)
            {
                Description = channelDescription,
                LockscreenVisibility = NotificationVisibility.Public,
            };
            // The channel is registered with the system before it is added to the list, so an
            // exception here leaves the list unchanged.
            this.NotificationManager.CreateNotificationChannel(channel);
            this.NotificationChannels.Add(channel);
            return channel;
        }
        #endregion

        /// <summary>
        /// Returns at once. All work runs after DELAY through AppEngine.AsyncAction, and any
        /// exception is logged and tracked instead of reaching the caller.
        /// </summary>
        public void RegistertAzureHubAndNotifyTokenAsync(Context context, string token)
        {
            if (!MobileFramework.Configuration.Config.ConfigData.Message.PushEnabled) return;

            AppEngine.AsyncAction(DELAY, () =>
            {
                try
                {
                    var appEngine = AppEngine.Instance;
                    // Until AppEngine has both device info and a push manager, the method
                    // reschedules itself with no retry limit. Each retry passes two DELAY waits:
                    // the one scheduled here and the one at the start of the method.
                    if (appEngine.AppDeviceInfo == null || appEngine.PushMessageManager == null)
                    {
                        this.jumpCount += 1;
                        MobileFramework.Log.Logger.Instance?.Warn(() => "Retry with registration later (delay 1\")!");
                        AppEngine.AsyncAction(DELAY, () => { this.RegistertAzureHubAndNotifyTokenAsync(context, token); });
                        return;
                    }
                    else if(jumpCount > 0)
                    {
                        MobileFramework.Log.Logger.Instance?.Info(() => "Retry with registration for " + this.jumpCount.ToString() + "\"!");
                    }


                    var pushMessageManager = appEngine.PushMessageManager;

                    // The token is stored and reported to the push manager before any hub step, so
                    // a hub failure below still leaves the Firebase registration done.
                    pushMessageManager.PushToken = token;

                    pushMessageManager.RegisterFirebase(token);

                    if (!AzureHubUseServerRegistration)
                    {
                        // A new hub object replaces any earlier one on every client-side
                        // registration, using the static name and connection string.
                        PushHelper.AzureNotificationHub = new WindowsAzure.Messaging.NotificationHub(PushHelper.AzureHubName, PushHelper.AzureHubConnectionString, context);
                        if (AzureNotificationHub != null)
                        {
                            try
                            {
                                // Earlier registrations for this token are removed first. A
                                // failure here is logged and tracked, and registration still goes
                                // ahead.
                                AzureNotificationHub.UnregisterAll(token);
                            }
                            catch (Exception e)
                            {
                                MobileFramework.Log.Logger.Instance?.Action(log =>
                                {
                                    log.Error(() => "Error unregister previous hub: " + e.Message);
                                    var properties = new Dictionary<string, string> {
                                        { "registrationId", token },
                                        { "tag", appEngine?.AppDeviceInfo?.AzureDeviceUUIdTag }
                                    };
                                    log.Error(() => "Error in PushHandler.CompleteRegistrationAndNotifyTokenAsync(...) >> Hub.UnregisterAll(...)", e);
                                    log.TrackAzureError(() => "AzureUnregisterAll", e, properties);
                                    log.TrackAnalyticsError(() => "AzureUnregisterAll", e, properties);
                                });
                            }
                            try
                            {
                                // The device is tagged with its AzureDeviceUUIdTag. The hub's
                                // registration id and that tag are then passed to the push
                                // manager.
                                string[] tags = new string[] { appEngine.AppDeviceInfo.AzureDeviceUUIdTag };
                                WindowsAzure.Messaging.Registration hubRegistration = AzureNotificationHub.Register(token, tags);
                                pushMessageManager.RegisterAzure(hubRegistration.RegistrationId, appEngine.AppDeviceInfo.AzureDeviceUUIdTag);
                            }
                            catch (Exception e)
                            {
                                MobileFramework.Log.Logger.Instance?.Action(log =>
                                {
                                    log.Error(() => "Error register hub: " + e.Message);
                                    var properties = new Dictionary<string, string> {
                                        { "registrationId", token },
                                        { "tag", appEngine?.AppDeviceInfo.AzureDeviceUUIdTag }
                                    };
                                    log.Error(() => "Error in PushHelper.RegistertAzureHubAndNotifyTokenAsync(...) >> RegisterAzure(...)", e);
                                    log.TrackAzureError(() => "RegisterAzure", e, properties);
                                    log.TrackAnalyticsError(() => "RegisterAzure", e, properties);
                                });
                                // After a failure the static flag switches to server registration.
                                // This trace and every later call then skip client registration,
                                // until ConfigureFirebirdServices sets the flag again.
                                AzureHubUseServerRegistration = true;
                            }
                        }
                    }
                    // Runs on every pass that reaches this point, reporting whether the server or
                    // the client registers with the hub.
                    pushMessageManager.TracePushInformationAsync(AzureHubUseServerRegistration);
                }
                catch (Exception e)
                {
                    MobileFramework.Log.Logger.Instance?.Action(log =>
                    {
                        var properties = new Dictionary<string, string> {
                                        { "registrationId", token },
                                        { "tag", AppEngine.Instance?.AppDeviceInfo.AzureDeviceUUIdTag }
                                    };
                        log.Error(() => "Error in PushHelper.RegistertAzureHubAndNotifyTokenAsync(...)", e);
                        log.TrackAzureError(() => "RegistertAzureHubAndNotifyTokenAsync", e, properties);
                        log.TrackAnalyticsError(() => "RegistertAzureHubAndNotifyTokenAsync", e, properties);
                    });
                }
            });
        }

        /// <summary>
        /// Uses the same delayed retry flow as the Firebase path, but for Huawei tokens. It stores
        /// the token, calls RegisterHMS and traces with the current hub flag, and it never
        /// registers with the hub.
        /// </summary>
        public void RegistertHuaweiMessageServiceAndNotifyTokenAsync(Android.App.Activity context, string token)
        {
            if (!MobileFramework.Configuration.Config.ConfigData.Message.PushEnabled) return;

            AppEngine.AsyncAction(DELAY, () =>
            {
                try
                {
                    var appEngine = AppEngine.Instance;
                    if (appEngine.AppDeviceInfo == null || appEngine.PushMessageManager == null)
                    {
                        this.jumpCount += 1;
                        MobileFramework.Log.Logger.Instance?.Warn(() => "Retry with registration later (delay 1\")!");
                        AppEngine.AsyncAction(DELAY, () => { this.RegistertHuaweiMessageServiceAndNotifyTokenAsync(context, token); });
                        return;
                    }
                    else if (jumpCount > 0)
                    {
                        MobileFramework.Log.Logger.Instance?.Info(() => "Retry with registration for " + this.jumpCount.ToString() + "\"!");
                    }

                    var pushMessageManager = appEngine.PushMessageManager;

                    pushMessageManager.PushToken = token;

                    pushMessageManager.RegisterHMS(token);

                    pushMessageManager.TracePushInformationAsync(AzureHubUseServerRegistration);
                }
                catch (Exception e)
                {
                    MobileFramework.Log.Logger.Instance?.Action(log =>
                    {
                        var properties = new Dictionary<string, string> {
                                        { "registrationId", token }
                                    };
                        log.Error(() => "Error in PushHelper.RegistertHuaweiMessageServiceAndNotifyTokenAsync(...)", e);
                        log.TrackAzureError(() => "RegistertHuaweiMessageServiceAndNotifyTokenAsync", e, properties);
                        log.TrackAnalyticsError(() => "RegistertHuaweiMessageServiceAndNotifyTokenAsync", e, properties);
                    });
                }
            });
        }

        /// <summary>
        /// Does nothing unless a client-side registration has created a hub object.
        /// </summary>
        public void UnregisterHubAzureHub()
        {
            if (AzureNotificationHub != null)
            {
                AzureNotificationHub.Unregister();
            }
        }

        /// <summary>
        /// Within this class, only the foreground alert method reads this flag.
        /// </summary>
        public void AppForeground()
        {
            this.ForegroundActive = true;
        }
        public void AppBackground()
        {
            this.ForegroundActive = false;
        }

        public bool ForegroundActive
        {
            get;
            set;
        }

        /// <summary>
        /// Stays true while a push alert dialog is open, so a message arriving meanwhile is only
        /// logged. The dialog's close callback clears it.
        /// </summary>
        public bool SemaforoNotifichePopup
        {
            get;
            set;
        }

        /// <summary>
        /// Ignored while the app is in the background. In the foreground it first asks the push
        /// manager to fetch messages from the server, then shows the alert inside the callback
        /// passed to that request.
        /// </summary>
        public void ReceivedNotificationStandardAlertIfForegroudActive(MobileFramework.Engine.PushMessage.IMessagePayload payload)
        {
            if (!ForegroundActive) return;

            AppEngine.Instance.PushMessageManager.GetMessagesFromServerAsync(false, true, () =>
            {
                if (this.SemaforoNotifichePopup)
                {
                    MobileFramework.Log.Logger.Instance?.Warn(() => $"Push message alert is just open (or app in background):\nTitle = '{payload?.Alert.Title}'\nBody =  '{payload?.Alert.Body}'");
                    return;
                }
                this.SemaforoNotifichePopup = true;
                MobileFramework.Log.Logger.Instance?.Debug(() => $"Alert push message!");
                Engine.Service.DialogService.Instance.Alert(payload.Alert.Title, payload.Alert.Body, I18n.Translate("BUTTON_CLOSE"), () =>
                {
                    this.SemaforoNotifichePopup = false;
                });
            });

        }

        /// <summary>
        /// When CheckSystemVersion(BuildVersion.O8) passes, the builder is bound to a channel,
        /// defaulting to DEFAULT_CHANNEL_ID. Otherwise the channel-less constructor is used.
        /// </summary>
        public NotificationCompat.Builder NotificationCompatBuilder(Context context, string channelId = null)
        {
            NotificationCompat.Builder notificationBuilder = null;
            if (OperatingSystemChecker.CheckSystemVersion(BuildVersion.O8))
            {
                if (string.IsNullOrWhiteSpace(channelId)) channelId = DEFAULT_CHANNEL_ID;
                notificationBuilder = new NotificationCompat.Builder(context, channelId);
            }
            else
            {
                notificationBuilder = new NotificationCompat.Builder(context);
            }
            return notificationBuilder;
        }

        /// <summary>
        /// Each read creates a new Random and returns a value from 1 to 999, since Next excludes
        /// its upper bound. Values can repeat, so two notifications may get the same id.
        /// </summary>
        public int RandomId
        {
            get
            {
                Random rnd = new Random();
                return rnd.Next(1, 1000);
            }
        }
    }
}
