/*
 * Checks with a web service whether a newer app build exists and reacts to the answer.
 * GetBestVersionAsync posts this device's version and platform data after a delay and passes a
 * valid response to the caller's continuation. InvasiveMessage keeps asking the user to update
 * through a Repeater until the user accepts. AlertMessage asks once for each new version number,
 * tracked in user preferences. Both dialogs hand the store URL to OpenStore. Version strings come
 * from Xamarin.Essentials AppInfo and PlatformHelper.
 */
using MobileFramework.App.Version.DTO;
using static MobileFramework.App.Version.DTO.AppVersionDTO;
using MobileFramework.Comunication;
using MobileFramework.Configuration;
using MobileFramework.Database.EntityService.Preferences;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using static MobileFramework.Engine.Utility.Timing;
using MobileFramework.Http;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.App.Version
{
    public class AppVersionManager : IAppVersionManager
    {
        private readonly AppEngine appEngine;

        /// <summary>
        /// VersionTracking.Track records the running version in the Xamarin.Essentials version
        /// history once, when the manager is created.
        /// </summary>
        public AppVersionManager(AppEngine appEngine)
        {
            this.appEngine = appEngine;
            VersionTracking.Track();
        }

        public System.Version Version
        {
            get { return AppInfo.Version; }
        }

        public string AppVersion
        {
            get { return AppInfo.VersionString; }
        }

        public int AppVersionNumber
        {
            get { return PlatformHelper.AppVersionNumber; }
        }

        /// <summary>
        /// For example, version "1.2.3" with number 45 in a debug build gives "1.2.3 (45) debug";
        /// with number 0 in a release build it is just "1.2.3".
        /// </summary>
        public string AppVersionInfo
        {
            get
            {
                return this.AppVersion + (this.AppVersionNumber > 0 ? " (" + this.AppVersionNumber.ToString() + ")" : "")
                    + (Config.IsDebug ? " debug" : "");
            }
        }

        public void GetBestVersionAsync(TimeSpan delay, Action<AppVersionDTO.AppVersionOutputDTO> continueWith = null)
        {
            var analytics_config = Config.ConfigData.Analytics;

            // With analytics disabled, nothing is sent and continueWith is never called.
            if (!analytics_config.Enabled)
            {
                return;
            }

            string url_service = Config.ConfigData.Server.WebApi.System.AppBestVersion;

            // An empty service URL is only logged at info level, and continueWith is again not
            // called.
            if (string.IsNullOrWhiteSpace(url_service))
            {
                this.appEngine.logger.Info(delegate ()
                {
                    return "No check app version, url is empty or null!";
                });
                return;
            }

            // The request is built and posted only after the delay, so the device and version data
            // are read at send time.
            AppEngine.AsyncAction(delay, delegate ()
            {
                DeviceService DEVICE_SERVICE = DeviceService.Instance;

                AppVersionInputDTO jsonToSend = new AppVersionInputDTO
                {
                    AppId = AppInfo.PackageName,
                    AppVersion = this.AppVersion,
                    AppVersionNumber = this.AppVersionNumber,
                    Idiom = DEVICE_SERVICE.IdiomId,
                    OSVersion = DEVICE_SERVICE.OSVersion.ToString(),
                    RuntimePlatform = DEVICE_SERVICE.Platform.ToString(),
                    Technology = DEVICE_SERVICE.PlatformId
                };

                Action<IHttpEngineResponse<AppVersionDTO.AppVersionOutputDTO>> callback =
                    delegate (IHttpEngineResponse<AppVersionDTO.AppVersionOutputDTO> result)
                    {
                        // Only a valid response reaches continueWith; on failure the status code
                        // is logged and the caller is not notified.
                        if (result.IsValid)
                        {
                            appEngine.logger.Info(delegate ()
                            {
                                return "Get best app version data loaded with success success!";
                            });
                            continueWith?.Invoke(result.ResponseData);
                        }
                        else
                        {
                            appEngine.logger.Error(delegate ()
                            {
                                return "Error get best app version data: "
                                        + "StatusCode ='" + result.StatusCode + "'";
                            }, false);
                        }
                    };

                appEngine.HttpRequest<AppVersionDTO.AppVersionOutputDTO>(url_service)
                    .DoPostAsync(jsonToSend, callback);
            });
        }

        /// <summary>
        /// Blank URIs are ignored; otherwise the store page opens in the external browser, and the
        /// returned task is not awaited.
        /// </summary>
        public void OpenStore(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
            {
                return;
            }

            Browser.OpenAsync(uri, BrowserLaunchMode.External);
        }

        /// <summary>
        /// Set once by InvasiveMessage and never cleared in this class, so later calls return early
        /// and the first result's text and store URL stay in use.
        /// </summary>
        public Repeater Repeater { get; private set; }

        private readonly TimeSpan TIMEOUT = TimeSpan.FromSeconds(30);

        public void InvasiveMessage(AppVersionDTO.AppVersionOutputDTO result)
        {
            if (this.Repeater != null)
            {
                return;
            }

            // While the app is in the background the callback does nothing; otherwise it sets
            // Pause before showing the dialog and clears it only when the user picks later, so the
            // prompt comes back.
            this.Repeater = new Repeater(TIMEOUT, delegate (Repeater me, int count)
            {
                if (AppEngine.IsBackground)
                {
                    return;
                }

                me.Pause = true;
                DialogService.Instance.Confirm(null,
                        I18n.Translate("MESSAGE_NEW_RELEASE_MANDATORY") + " " + result.LastAppVersion,
                        I18n.Translate("BUTTON_UPDATE_NOW"), I18n.Translate("BUTTON_UPDATE_LATER"),
                        delegate (bool status)
                        {
                            if (status)
                            {
                                // Accepting stops the repeater before opening the store, so the
                                // mandatory prompt ends after the first acceptance.
                                me.Stop();
                                this.OpenStore(result.StoreUrl);
                            }
                            else
                            {
                                me.Pause = false;
                            }
                        });
            });
            this.Repeater.DoAndRepeat();
        }

        private const string PREFERENCE_APP_VERSION_ALERT = "app.version.alert";

        /// <summary>
        /// Shows the alert at most once for each version number; for example, with 44 stored and 45
        /// returned the dialog shows and 45 is stored, and a later call with 45 returns at once.
        /// </summary>
        public void AlertMessage(AppVersionDTO.AppVersionOutputDTO result)
        {
            IUserPreferences preferences = appEngine.DatabaseContextCollection.UserController.Preferences;

            if (preferences.Get(PREFERENCE_APP_VERSION_ALERT, 0) == result.LastAppVersionNumber)
            {
                return;
            }
            // Stored before the dialog is shown, so the version counts as alerted even if the user
            // dismisses it.
            preferences.Set(PREFERENCE_APP_VERSION_ALERT, result.LastAppVersionNumber);

            DialogService.Instance.Confirm(null,
                    I18n.Translate("MESSAGE_NEW_RELEASE_ALERT") + " " + result.LastAppVersion,
                    I18n.Translate("BUTTON_UPDATE_NOW"), I18n.Translate("BUTTON_UPDATE_LATER"),
                    delegate (bool status)
                    {
                        if (status)
                        {
                            this.OpenStore(result.StoreUrl);
                        }
                    });
        }
    }
}
