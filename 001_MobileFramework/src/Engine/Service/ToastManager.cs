/*
 * Shows Acr toasts from any thread. All paths end in Open(message, options), which builds a
 * ToastConfig on the main thread, applies the caller's options and displays it. Any exception
 * there is caught on the main thread and sent to the log and both error trackers, so the caller is
 * never told of a failure. The duration-based overloads place the toast at the bottom.
 */
using System;
using Acr.UserDialogs;
using MobileFramework.Log;
using Xamarin.Forms;

namespace MobileFramework.Engine.Service
{
    public class ToastManager
    {
        private readonly ILogger logger = Logger.Instance;
        private readonly IUserDialogs AcrUserDialogs = DependencyService.Get<IUserDialogs>();

        public void Show(string message, TimeSpan duration)
        {
            Open(message, duration, null);
        }

        /// <summary>
        /// The tap action is attached only when one is supplied, so Show produces a toast with no
        /// action.
        /// </summary>
        public void Open(string message, TimeSpan duration, Action<ToastAction> action)
        {
            Open(message, (config) => 
            {
                config.SetDuration(duration);
                config.SetPosition(ToastPosition.Bottom);

                if (action != null)
                {
                    config.SetAction(action);
                }

            });
        }

        /// <summary>
        /// options runs on the main thread after the message is set, so it can change any toast
        /// setting, including the message.
        /// </summary>
        public void Open(string message, Action<ToastConfig> options)
        {
            AppEngine.BeginInvokeOnMainThread(() => 
            {
                try
                {
                    var config = new ToastConfig(message);

                    if (options != null)
                    {
                        options(config);
                    }

                    AcrUserDialogs.Toast(config);
                }
                catch (Exception e)
                {
                    logger?.Action((log) =>
                    {
                        log.Error(()=> { return $"Error in open toast"; }, e, true);
                        log.TrackAzureError(() => { return $"Error in open toast"; }, e, null);
                        log.TrackAnalyticsError(() => { return $"Error in open toast"; }, e, null);
                    });
                }
            });
        }
    }
}
