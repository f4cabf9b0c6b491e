/*
 * Starts Microsoft App Center crash and analytics services on Android and forwards events and
 * errors to them. StartAsync builds the service list from its two flags, records which services it
 * started, and sets Started last. TrackEvent and TrackError call the SDKs directly and do not
 * check those flags.
 */
using MobileFramework.Configuration;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;

namespace MobileFramework.Droid.OnPlatform
{
    public class MicrosoftAppCenterHelper : IMicrosoftAppCenterHelper
    {

        public bool AnalyticsStarted { get; internal set; }
        public bool CrashesStarted { get; internal set; }
        public bool HasCrashedInLastSession { get; internal set; }
        public bool Started { get; internal set; }


        public void StartAsync(string key, bool startCrashes, bool startAnalytics)
        {
            ILogger log = Logger.Instance;

            // A blank key, or both flags false, starts nothing: every status property keeps its
            // previous value and only a warning is logged.
            if (!string.IsNullOrWhiteSpace(key) && (startCrashes || startAnalytics)) {
                log.Info(() => $"Microsoft AppCenter for Android configured: crashes {startCrashes}, analytics {startAnalytics}");

                var services = new List<Type>();
                if (startCrashes) {
                    services.Add(typeof(Crashes));
                    this.CrashesStarted = true;
                }

                if (startAnalytics) {
                    services.Add(typeof(Analytics));
                    this.AnalyticsStarted = true;
                }
                // Verbose SDK logging is set before AppCenter.Start, so it also covers the
                // start-up itself.
                if (Config.IsDebug) {
                    AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;
                }

                AppCenter.Start(key, services.ToArray());

                log.Info(() => $"Microsoft AppCenter for Android started");
                // The crash check is not awaited, so HasCrashedInLastSession is updated whenever
                // the query completes.
                this.CheckHasCrashedInLastSession();
                if (HasCrashedInLastSession)
                    log.Warn(() => "Microsoft AppCenter, found crashes in previous session");
                this.Started = true;

            }
            else {
                log.Warn(() => $"Microsoft AppCenter for Android");
            }          
        }

        /// <summary>
        /// Callers cannot await this async void method. Its only effect is storing the SDK's answer
        /// in HasCrashedInLastSession.
        /// </summary>
        private async void CheckHasCrashedInLastSession()
        {
            this.HasCrashedInLastSession = await Crashes.HasCrashedInLastSessionAsync();
        }

        /// <summary>
        /// properties may be null. The name and properties pass unchanged to the Analytics SDK.
        /// </summary>
        public void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Analytics.TrackEvent(name, properties);
        }

        public void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Crashes.TrackError(exception, properties);
        }
    }
}
