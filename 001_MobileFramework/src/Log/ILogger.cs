/*
 * Sets out the application's logging levels plus event and error tracking for Azure and analytics.
 * Messages are passed as Func<string> factories, letting an implementation skip building text it
 * does not write. Error overloads can ask for a dialog when debugging.
 */
using System;
using System.Collections.Generic;

namespace MobileFramework.Log
{
    /// <summary>
    /// The application logger; Logger.Instance is the implementation.
    /// </summary>
    public interface ILogger
    {
        void Trace(Func<string> message);
        void Debug(Func<string> message);
        void Info(Func<string> message);
        void Warn(Func<string> message);
        void Warn(Func<string> message, Exception e);
        void Error(Func<string> message, bool showDialogIfDebug = false);
        void Error(Func<string> message, Exception e, bool showDialogIfDebug = false);
        /// <summary>
        /// Hands the logger itself to a caller-supplied action for grouped or custom logging.
        /// </summary>
        void Action(Action<ILogger> action);
        void ShowErrorDialogIfDebug(Func<string> message, Exception e = null);
        void TrackAzureEvent(string name, IDictionary<string, string> properties = null);
        void TrackAzureError(Func<string> message, Exception exception, IDictionary<string, string> properties = null);
        void TrackAnalyticsError(Func<string> message, Exception exception, IDictionary<string, string> properties = null);
        void TrackAnalyticsCustomEvent(string code, IDictionary<string, string> properties = null);
    }
}
