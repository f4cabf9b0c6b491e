/*
 * Opens three system settings screens (this app's details page, location sources and Wi-Fi) from
 * the activity the current-activity plugin reports. Each method builds its intent and starts it.
 * On any exception it logs the error and shows a translated alert titled with the app name,
 * instead of throwing.
 */
using Android.Content;
using Android.Net;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using Plugin.CurrentActivity;
using System;
using Xamarin.Essentials;

namespace MobileFramework.Droid.OnPlatform
{
    public class LaunchHelper : ILaunchHelper
    {
        public void ApplicationSettings()
        {
            try
            {
                // The "package:" URI limits the details screen to this app, e.g. "package:"
                // followed by the app's own package name.
                Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + global::Android.App.Application.Context.PackageName));
                // If no activity is current, or no settings app handles the action, the exception
                // goes to the catch block and the user sees the alert.
                CrossCurrentActivity.Current.Activity.StartActivity(intent);
            }
            catch (Exception e)
            {
                Logger.Instance.Error(() => "Error open settings intent", e, false);
                DialogService.Instance.Alert(AppInfo.Name, I18n.Translate(nameof(AppUIResource.MESSAGE_ERROR_OPEN_SETTINGS)),
                                             I18n.Translate(nameof(AppUIResource.BUTTON_CLOSE)));
            }
        }

        public void LocationSettings()
        {
            try
            {
                Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                CrossCurrentActivity.Current.Activity.StartActivity(intent);
            }
            catch (Exception e)
            {
                Logger.Instance.Error(() => "Error open settings intent", e, false);
                DialogService.Instance.Alert(AppInfo.Name, I18n.Translate(nameof(AppUIResource.MESSAGE_ERROR_OPEN_SETTINGS)),
                                             I18n.Translate(nameof(AppUIResource.BUTTON_CLOSE)));
            }
        }

        public void WiFiSettings()
        {
            try
            {
                // Same pattern as the other two settings screens; only the intent action differs.
                Intent intent = new Intent(Android.Provider.Settings.ActionWifiSettings);
                CrossCurrentActivity.Current.Activity.StartActivity(intent);
            }
            catch (Exception e)
            {
                Logger.Instance.Error(() => "Error open settings intent", e, false);
                DialogService.Instance.Alert(AppInfo.Name, I18n.Translate(nameof(AppUIResource.MESSAGE_ERROR_OPEN_SETTINGS)),
                                             I18n.Translate(nameof(AppUIResource.BUTTON_CLOSE)));
            }
        }
    }
}
