/*
 * Provides a lazily created singleton for leaving the app: the phone dialer, the email composer
 * and the system browser through Xamarin.Essentials, plus the OS settings screens through a
 * platform ILaunchHelper. It resolves ILaunchHelper once, when the instance is first created.
 * Failures are caught and logged rather than thrown. For errors other than the specific cases it
 * handles, it also shows a translated alert through DialogService. The email and browser calls
 * block the calling thread with Wait until the Essentials task completes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using MobileFramework.OnPlatform;
using MobileFramework.Log;
using MobileFramework.Localization;

namespace MobileFramework.Engine.Service
{
    public sealed class LaunchService : ILaunchService
    {
        /// <summary>
        /// Created on the first read of Instance.
        /// </summary>
        private static readonly Lazy<ILaunchService> lazy = new Lazy<ILaunchService>(() => new LaunchService());

        public readonly ILaunchHelper LaunchHelper;

        private LaunchService()
        {
            LaunchHelper = DependencyService.Get<ILaunchHelper>();
        }

        public static ILaunchService Instance => lazy.Value;

        /// <summary>
        /// A null or blank number, or a device without a dialer, is only logged. Any other
        /// exception is logged and also reported to the user in an alert.
        /// </summary>
        public void MakeDialCall(string number)
        {
            try
            {
                PhoneDialer.Open(number);
            }
            catch (ArgumentNullException e)
            {
                Logger.Instance.Error(() => { return $"Number was null or white space"; }, e, false);
            }
            catch (FeatureNotSupportedException e) //Feature not supported on device
            {
                Logger.Instance.Error(() => { return $"Phone Dialer is NOT SUPPORTED on this device"; }, e, false);
            }
            catch (Exception e) // Other error has occurred.
            {
                Logger.Instance.Error(() => { return $"Phone Dialer UNHANDLED ERROR"; }, e, false);
                DialogService.Instance.Alert(AppInfo.Name, I18n.Translate("MESSAGE_ERROR_MAKE_DIAL_CALL"), I18n.Translate("BUTTON_CLOSE"));
            }
        }

        /// <summary>
        /// Wraps the arguments into a message with a single recipient and passes it to SendEmail.
        /// </summary>
        public void SendEmailTo(string mailTo, string subject, string body)
        {
            SendEmail(new EmailMessage
            {
                Subject = subject,
                Body = body,
                To = new List<string>() { mailTo }
            });
        }

        public void SendEmail(EmailMessage message)
        {
            try
            {
                // Wait blocks until the composer call finishes and rethrows its failure here, so
                // the catch blocks below can handle it.
                Email.ComposeAsync(message).Wait();
            }
            catch (FeatureNotSupportedException e) //Email is not supported on this device
            {
                Logger.Instance.Error(() => { return $"Email is NOT SUPPORTED on this device"; }, e, false);
            }
            catch (Exception e) // Some other exception occurred
            {
                Logger.Instance.Error(() => { return $"Send email UNHANDLED ERROR"; }, e, false);
                DialogService.Instance.Alert(AppInfo.Name, I18n.Translate("MESSAGE_ERROR_SEND_EMAIL"), I18n.Translate("BUTTON_CLOSE"));
            }
        }

        public void OpenDefaultBrowser(string url)
        {
            try
            {
                // SystemPreferred asks Essentials for the in-app system browser where the platform
                // provides one.
                Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred).Wait();
            }
            catch (Exception e)
            {
                Logger.Instance.Error(() => { return $"Open default browser UNHANDLED ERROR"; }, e, false);
                DialogService.Instance.Alert(AppInfo.Name, I18n.Translate("MESSAGE_ERROR_OPEN_BROWSER"), I18n.Translate("BUTTON_CLOSE"));
            }
        }

        #region OS settings

        /// <summary>
        /// The OS settings calls are passed directly to the platform helper resolved in the
        /// constructor.
        /// </summary>
        public void ApplicationSettings()
        {
            LaunchHelper.ApplicationSettings();
        }

        public void LocationSettings()
        {
            LaunchHelper.LocationSettings();
        }

        public void WiFiSettings()
        {
            LaunchHelper.WiFiSettings();
        }

        #endregion
    }
}
