/*
 * Forwards log messages to a platform ILogService resolved through Xamarin.Forms
 * DependencyService, under a default tag built from the app name. Messages are passed as
 * Func<string>; trace and debug messages are only passed on when Config.IsLocalhost or
 * Config.IsDebug allows it, while info, warn and error always go through. Error calls can also
 * show a debug-only alert on the main thread. Further methods send events and errors to the App
 * Center helper, the engine's analytics manager or its local log store, adding common "error" and
 * "exception" properties first.
 */
using MobileFramework.Configuration;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Engine;
using MobileFramework.Engine.Analytics;
using MobileFramework.Engine.Service;
using MobileFramework.OnPlatform;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Log
{
    public sealed class Logger : ILogger
    {
        /// <summary>
        /// Lazy builds the logger on first Instance access; the constructor resolves the log
        /// service then, so a service registered later is not seen.
        /// </summary>
        private static readonly Lazy<ILogger> lazy = new Lazy<ILogger>(() => new Logger());

        public static ILogger Instance => lazy.Value;

        private readonly ILogService log;

        private Logger()
        {
            // Default tag for overloads without one, e.g. "MobileApp Shop" for app name "Shop".
            Tag = "MobileApp " + PlatformHelper.AppName;
            log = DependencyService.Get<ILogService>();
        }

        public string Tag { get; internal set; }

        public bool IsDebug => Config.IsDebug;

        public void Trace(Func<string> message)
        {
            // Trace level is gated by Config.IsLocalhost, not IsDebug.
            if (Config.IsLocalhost)
                log.Trace(Tag, message);
        }

        public void Trace(string tag, Func<string> message)
        {
            if (Config.IsLocalhost)
                log.Trace(tag, message);
        }

        public void Debug(Func<string> message)
        {
            if (Config.IsDebug)
                log.Debug(Tag, message);
        }

        public void Debug(string tag, Func<string> message)
        {
            if (Config.IsDebug)
                log.Debug(tag, message);
        }

        public void Info(Func<string> message)
        {
            log.Info(Tag, message);
        }

        public void Info(string tag, Func<string> message)
        {
            log.Info(tag, message);
        }

        public void Warn(Func<string> message)
        {
            log.Warn(Tag, message);
        }

        public void Warn(Func<string> message, Exception e)
        {
            log.Warn(Tag, message, e);
        }

        public void Warn(string tag, Func<string> message)
        {
            log.Warn(tag, message);
        }

        public void Warn(string tag, Func<string> message, Exception e)
        {
            log.Warn(tag, message, e);
        }

        public void Error(Func<string> message, bool showDialogIfDebug = false)
        {
            log.Error(Tag, message);
            // The message is logged first regardless; ShowErrorDialogIfDebug then checks
            // Config.IsDebug again itself.
            if (showDialogIfDebug)
                ShowErrorDialogIfDebug(message);
        }

        public void Error(Func<string> message, Exception e, bool showDialogIfDebug = false)
        {
            log.Error(Tag, message, e);
            if (showDialogIfDebug)
                ShowErrorDialogIfDebug(message, e);
        }

        public void Error(string tag, Func<string> message, bool showDialogIfDebug = false)
        {
            log.Error(tag, message);
            if (showDialogIfDebug)
                ShowErrorDialogIfDebug(message);
        }

        public void Error(string tag, Func<string> message, Exception e, bool showDialogIfDebug = false)
        {
            log.Error(tag, message, e);
            if (showDialogIfDebug)
                ShowErrorDialogIfDebug(message, e);
        }

        /// <summary>
        /// Runs the callback with this logger; a null callback is ignored.
        /// </summary>
        public void Action(Action<ILogger> action)
        {
            action?.Invoke(this);
        }

        public void ShowErrorDialogIfDebug(Func<string> message, Exception e = null)
        {
            if (Config.IsDebug)
            {
                // Unlike the log calls, the message is evaluated here at once; a null delegate
                // gives empty text, and with an exception only a hint is appended, not the trace
                // itself.
                string _message = message == null ? "" : message();
                if (e != null)
                    _message += "\nView stack trace!";

                // Posted to the main thread so this can be called from any thread.
                AppEngine.BeginInvokeOnMainThread(() =>
                {
                    DialogService.Instance.Alert("Error (debug mode)", _message, "Close", TimeSpan.FromSeconds(8));
                });
            }
        }

        public void TrackAzureEvent(string name, IDictionary<string, string> properties = null)
        {
            // Resolved on every call; when no helper is registered the event is dropped and an
            // error is logged instead.
            var _appCenterHelper = DependencyService.Get<IMicrosoftAppCenterHelper>();
            if (_appCenterHelper == null)
            {
                Error(() => { return "IAppCenterHelper is null, check configuration!"; });
                return;
            }

            _appCenterHelper.TrackEvent(name, properties);
        }

        public void TrackAzureError(Func<string> message, IDictionary<string, string> properties = null)
        {
            TrackAzureError(message, null, properties);
        }

        public void TrackAzureError(Func<string> message, Exception exception, IDictionary<string, string> properties = null)
        {
            var _appCenterHelper = DependencyService.Get<IMicrosoftAppCenterHelper>();
            if (_appCenterHelper == null)
            {
                Error(() => { return "IAppCenterHelper is null, check configuration!"; });
                return;
            }

            // Caller dictionaries are filled in place; keys they already set for "error" or
            // "exception" are kept.
            if (properties == null)
                properties = new Dictionary<string, string>();

            properties = InnerAddCommonProperties(properties, message, exception);
            _appCenterHelper.TrackError(exception, properties);
        }

        public void TrackAnalyticsError(Func<string> message, Exception exception, IDictionary<string, string> properties = null)
        {
            if (properties == null)
                properties = new Dictionary<string, string>();

            properties = InnerAddCommonProperties(properties, message, exception);
            // Silently skipped when the engine or its analytics manager is null; the message
            // delegate is invoked a second time here, after InnerAddCommonProperties already ran
            // it.
            AppEngine.Instance?.AnalyticsManager?.RegisterActivity(AnalyticsTraceTypes.Error, message?.Invoke(), properties);
        }

        public void TrackAnalyticsCustomEvent(string code, IDictionary<string, string> properties = null)
        {
            if (properties == null)
                properties = new Dictionary<string, string>();

            AppEngine.Instance?.AnalyticsManager?.RegisterActivity(AnalyticsTraceTypes.Custom, code, properties);
        }

        void InnerAddProperty(IDictionary<string, string> properties, string key, string value)
        {
            // Skips null values and never overwrites an existing key, so a missing exception
            // leaves no "exception" entry.
            if (value != null && !properties.ContainsKey(key))
                properties.Add(key, value);
        }

        IDictionary<string, string> InnerAddCommonProperties(IDictionary<string, string> properties, Func<string> message, Exception exception)
        {
            InnerAddProperty(properties, "error", message?.Invoke());
            InnerAddProperty(properties, "exception", exception?.Message);

            return properties;
        }

        public LogEntity TrackLocalDebug(Func<string> message, Func<string> tag = null)
        {
            // Returns null when AppEngine.Instance is null; otherwise returns the entry the local
            // log manager creates, here at debug level, as in the three methods below at their
            // levels.
            return AppEngine.Instance?.LocalLogManager.Track(LogLevel.Debug, message, tag);
        }

        public LogEntity TrackLocalInfo(Func<string> message, Func<string> tag = null)
        {
            return AppEngine.Instance?.LocalLogManager.Track(LogLevel.Info, message, tag);
        }

        public LogEntity TrackLocalWarn(Func<string> message, Func<string> tag = null)
        {
            return AppEngine.Instance?.LocalLogManager.Track(LogLevel.Warn, message, tag);
        }

        public LogEntity TrackLocalError(Func<string> message, Func<string> tag = null)
        {
            return AppEngine.Instance?.LocalLogManager.Track(LogLevel.Error, message, tag);
        }
    }
}
