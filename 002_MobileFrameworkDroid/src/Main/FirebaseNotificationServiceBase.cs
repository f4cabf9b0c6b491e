/*
 * Receives push messages and token refreshes, turns each message into a system notification and
 * can pass it on to the foreground activity. OnMessageReceived wraps the message in a
 * MessagePayload, then builds the notification and forwards it inside AppEngine.AsyncAction.
 * Building the notification depends on ActivitySupport.Init having stored the main activity type,
 * because tapping the notification opens that type. Subclasses supply the icons and may override
 * the icon color, auto-cancel and forwarding.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using AndroidX.Core.App;
using Firebase.Messaging;
using Java.Lang;
using Java.Net;
using MobileFramework.Configuration;
using MobileFramework.Design.Xamarin;
using MobileFramework.Droid.Log;
using MobileFramework.Droid.Push;
using MobileFramework.Engine;
using MobileFramework.Log;
using Plugin.CurrentActivity;
using System;
using Xamarin.Forms.Platform.Android;
using Debug = System.Diagnostics.Debug;

namespace MobileFramework.Droid.Main
{
    public abstract class FirebaseNotificationServiceBase : FirebaseMessagingService, IPushService
    {
        public virtual bool NotifyToMainActivity { get; } = true;

        public abstract int GetSmallIcon { get; }

        public virtual Color GetSmallIconColor
        {
            get
            {
                return Designer.PrimaryColor.ToAndroid();
            }
        }

        public abstract Bitmap GetLargeIcon { get; }

        public virtual bool AutoCancel
        {
            get
            {
                return true;
            }
        }

        public override void OnCreate()
        {
            AndroidLogger.Instance.Info("Firebase messaging service created");
            base.OnCreate();
        }

        public override void OnNewToken(string token)
        {
            AndroidLogger.Instance.Info($"Received new push token: {token}");
            // The token goes to PushHelper together with whatever activity CrossCurrentActivity
            // reports at this moment; the returned task is not awaited.
            global::Android.App.Activity currentActivity = CrossCurrentActivity.Current.Activity;

            PushHelper.Instance.RegistertAzureHubAndNotifyTokenAsync(currentActivity, token);
        }

        /// <summary>
        /// Sealed, so subclasses shape notifications only through the icon and flag properties. The
        /// id is logged with ?. before the work is queued, so a null message does not fail here.
        /// </summary>
        public sealed override void OnMessageReceived(RemoteMessage message)
        {
            AndroidLogger.Instance.Info($"Received new push notification: {message?.MessageId}");

            AppEngine.AsyncAction(() =>
            {
                MessagePayload payload = new MessagePayload(message);

                CreateMessageNotification(payload);

                // Forwarding happens after the notification is posted, and only when the current
                // activity implements IPushNotifiable.
                if (NotifyToMainActivity)
                {
                    NotifiableActivity?.OnMessageReceived(payload);
                }
            });
            
        }

        private void CreateMessageNotification(MessagePayload payload)
        {
            AndroidLogger.Instance.Info($"Device notification start");

            try
            {
                Intent resultIntent = ActivitySupport.Instance.MainActivityIntent(this);
                // ClearTop closes any activities stacked above an already running main activity
                // when the notification is opened.
                resultIntent.AddFlags(ActivityFlags.ClearTop);

                // A random request code gives each notification its own one-shot pending intent,
                // and newer Android versions require an explicit mutability flag.
                var pendingIntentFlags = PendingIntentFlags.OneShot;
                if (OperatingSystemChecker.CheckSystemVersion(BuildVersion.M6))
                {
                    pendingIntentFlags |= PendingIntentFlags.Immutable;
                }
                var resultPendingIntent = PendingIntent.GetActivity(this, PushHelper.Instance.RandomId, resultIntent, pendingIntentFlags);

                AndroidLogger.Instance.Info($"Dispatch to notification channel");
                NotificationCompat.Builder builder = PushHelper.Instance.NotificationCompatBuilder(this, payload.ChannelId);
                var smallIcon = this.GetSmallIcon;
                // A subclass that returns 0 (no resource) gets the platform's email dialog icon,
                // so the builder always receives a small icon.
                if (smallIcon == 0)
                {
                    smallIcon = Android.Resource.Drawable.IcDialogEmail;
                }
                var smallIconColor = this.GetSmallIconColor;

                var largeIcon = GetLargeIcon;

                builder.SetContentIntent(resultPendingIntent)
                       .SetAutoCancel(this.AutoCancel)
                       .SetShowWhen(true)
                       .SetWhen(JavaSystem.CurrentTimeMillis())
                       .SetPriority((int)NotificationPriority.Default)
                       .SetSmallIcon(smallIcon)
                       .SetColor((int)smallIconColor)
                       .SetContentTitle(payload.Alert.Title);

                if (largeIcon != null)
                {
                    builder.SetLargeIcon(largeIcon);
                }

                // When the O8 check passes, the body goes into an expandable BigTextStyle;
                // otherwise it is set as plain content text.
                if (OperatingSystemChecker.CheckSystemVersion(BuildVersion.O8))
                {
                    builder.SetStyle(new NotificationCompat.BigTextStyle().BigText(payload.Alert.Body));
                }
                else
                {
                    builder.SetContentText(payload.Alert.Body);
                }

                // A non-blank image URL is downloaded and decoded. On success a BigPictureStyle
                // replaces the text style and keeps the body as its summary text. Any failure is
                // only logged, and the notification is sent without the picture.
                if (!string.IsNullOrWhiteSpace(payload.Image))
                {
                    try
                    {
                        //Download image
                        HttpURLConnection connection = (HttpURLConnection)new URL(payload.Image).OpenConnection();
                        connection.DoInput = true;
                        connection.Connect();
                        Bitmap img = BitmapFactory.DecodeStream(connection.InputStream);

                        //set bigPicture for notification.
                        NotificationCompat.BigPictureStyle bigPicture = new NotificationCompat.BigPictureStyle().BigPicture(img).SetSummaryText(payload.Alert.Body);

                        connection.Dispose();
                        builder.SetStyle(bigPicture);
                    }
                    catch (System.Exception e)
                    {
                        Logger.Instance.Error(() => $"Error download image '{payload.Image}'", e, false);
                        //Ignore image
                    }
                }

                if (payload.UseSound)
                {
                    builder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                }

                Notification notification = builder.Build();

                AndroidLogger.Instance.Info($"Send notification");
                var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                // RandomId is read again here, separately from the pending-intent request code,
                // and used as the notification id, so a new message normally adds a notification
                // rather than replacing an earlier one.
                notificationManager.Notify(PushHelper.Instance.RandomId, notification);
            }
            catch (System.Exception e)
            {
                // Errors from building or posting are logged here and do not leave this method, so
                // they never reach the messaging service.
                AndroidLogger.Instance.Error("Notification error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Returns the current activity only if it implements IPushNotifiable. Lookup errors are
        /// logged and give null, which is why the caller uses ?. on the result.
        /// </summary>
        public IPushNotifiable NotifiableActivity
        {
            get
            {
                try
                {
                    if (CrossCurrentActivity.Current.Activity is IPushNotifiable activity)
                    {
                        return activity;
                    }
                }
                catch (System.Exception e)
                {
                    AndroidLogger.Instance.Error("NotifyToActivity error: " + e.Message, e);
                }

                return null;
            }
        }
    }
}
