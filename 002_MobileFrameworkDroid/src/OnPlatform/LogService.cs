/*
 * Writes messages to the Android log, each prefixed with a fixed-width level tag. Messages arrive
 * as delegates and are built only when the level is written, so Trace and Debug cost nothing
 * unless their configuration flag is on. Warnings and errors that carry an exception add follow-up
 * lines through StackTrace.
 */
using Android.Util;
using MobileFramework.Extension;
using MobileFramework.OnPlatform;
using System;

namespace MobileFramework.Droid.OnPlatform
{
    public class LogService : ILogService
    {
        public void Trace(string tag, Func<string> message)
        {
            // Trace depends on the localhost setting rather than the debug one; both Trace and
            // Debug are written at Info priority.
            if (MobileFramework.Configuration.Config.IsLocalhost)
                Android.Util.Log.Info(tag, "[TRACE] " + (message?.Invoke()));
        }

        public void Debug(string tag, Func<string> message)
        {
            if (MobileFramework.Configuration.Config.IsDebug)
                Android.Util.Log.Info(tag, "[DEBUG] " + (message?.Invoke()));
        }

        public void Info(string tag, Func<string> message)
        {
            Android.Util.Log.Info(tag, "[INFO ] " + (message?.Invoke()));
        }

        public void Warn(string tag, Func<string> message)
        {
            Warn(tag, message, null);
        }

        public void Warn(string tag, Func<string> message, Exception e)
        {
            Android.Util.Log.Warn(tag, "[WARN ] " + (message?.Invoke()));
            if (e != null)
            {
                StackTrace(tag, "WARN ", e);
            }
        }

        public void Error(string tag, Func<string> message)
        {
            Error(tag, message, null);
        }

        public void Error(string tag, Func<string> message, Exception e)
        {
            Android.Util.Log.Error(tag, $"[ERROR] " + (message?.Invoke()));
            if (e != null)
            {
                StackTrace(tag, "ERROR", e);
            }
        }

        /// <summary>
        /// Writes the message, then the innermost inner exception's message if there is one, then
        /// the stack trace, each as its own Warn line numbered upward from .2, e.g. .2, .3, .4 when
        /// an inner exception exists.
        /// </summary>
        private void StackTrace(string tag, string type, Exception e)
        {
            int i = 2;
            Android.Util.Log.Warn(tag, $"[{type}] (.{i++}) " + e.Message);
            if (e.InnerException != null)
            {
                Android.Util.Log.Warn(tag, $"[{type}] [CAUSEDBY] (.{i++}) " + e.LastInnerException().Message);
            }
            Android.Util.Log.Warn(tag, $"[{type}] [STACKTRACE] (.{i++})" + e.StackTrace);
        }
    }
}
