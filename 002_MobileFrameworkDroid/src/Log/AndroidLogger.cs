using MobileFramework.Droid.Configuration;
using MobileFramework.Droid.OnPlatform;
using MobileFramework.OnPlatform;
using System;
using Xamarin.Essentials;

namespace MobileFramework.Droid.Log
{
    /// <summary>
    /// Revisita di MobileFramework.Droid.Log.AndroidLogger in modo da creare un contesto di istanza unica:
    /// ottimizza l'uso della memoria 
    /// </summary>
    public class AndroidLogger
    {
        /// <summary>
        /// accesso a istanza unica
        /// </summary>
        public static AndroidLogger Instance { get { return instance; } }
        /// <summary>
        /// One LogService for the whole process, created by the static singleton below.
        /// </summary>
        readonly ILogService log;

        AndroidLogger()
        {
            // The tag is fixed at construction, e.g. app name "Shop" gives the tag "MobileApp
            // Shop"; only code in the same assembly can change it.
            Tag = $"MobileApp {AppInfo.Name}";
            log = new LogService();
        }

        /// <summary>
        /// Suffisso di log
        /// </summary>
        public string Tag {
            get;
            internal set;
        }

        /// <summary>
        /// Log informativo
        /// </summary>
        /// <param name="message"></param>
        public void Info(string message)
        {
            // The message is wrapped in a lambda only to match the ILogService signature; the
            // string is already built.
            log.Info(Tag, () => message);
        }

        /// <summary>
        /// Log informativo
        /// </summary>
        /// <param name="tag">Tag complementare</param>
        /// <param name="message"></param>
        public void Info(string tag, string message)
        {
            log.Info(tag, () => message);
        }
        /// <summary>
        /// Log di warning
        /// </summary>
        /// <param name="message"></param>
        public void Warn(string message)
        {
            log.Warn(Tag, () => message);
        }
        /// <summary>
        /// Log di warnign
        /// </summary>
        /// <param name="tag">Tag complementare</param>
        /// <param name="message"></param>
        public void Warn(string tag, string message)
        {
            log.Warn(tag, () => message);
        }
        /// <summary>
        /// Log di warning
        /// </summary>
        /// <param name="message"></param>
        /// <param name="e">Exceptione</param>
        public void Warn(string message, Exception e)
        {
            log.Warn(Tag, () => message, e);
        }
        /// <summary>
        /// Log di warnign
        /// </summary>
        /// <param name="tag">Tag complementare</param>
        /// <param name="message"></param>
        /// <param name="e">Exceptione</param>
        public void Warn(string tag, string message, Exception e)
        {
            log.Warn(tag, () => message, e);
        }
        /// <summary>
        /// Log di errore
        /// </summary>
        /// <param name="message"></param>
        public void Error(string message)
        {
            log.Error(Tag, () => message);
        }
        /// <summary>
        /// Log d'errore
        /// </summary>
        /// <param name="tag">Tag complementare</param>
        /// <param name="message"></param>
        public void Error(string tag, string message)
        {
            log.Error(tag, () => message);
        }
        /// <summary>
        /// Log di errore
        /// </summary>
        /// <param name="message"></param>
        /// <param name="e">Exception</param>
        public void Error(string message, Exception e)
        {
            log.Error(Tag, () => message, e);
        }
        /// <summary>
        /// Log d'errore
        /// </summary>
        /// <param name="tag">Tag complementare</param>
        /// <param name="message"></param>
        /// <param name="e">Exception</param>
        public void Error(string tag, string message, Exception e)
        {
            log.Error(tag, () => message, e);
        }

        /// <summary>
        /// Static initialisation creates the single instance on first use of the class, so AppInfo
        /// must already be readable then.
        /// </summary>
        private static readonly AndroidLogger instance = new AndroidLogger();
    }
}
