using System;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Platform log writer used by Logger (DependencyService); the tag names the app.
    /// </summary>
    public interface ILogService
    {
        void Trace(string tag, Func<string> message);
        void Debug(string tag, Func<string> message);
        void Info(string tag, Func<string> message);
        void Warn(string tag, Func<string> message);
        void Warn(string tag, Func<string> message, Exception e);
        void Error(string tag, Func<string> message);
        void Error(string tag, Func<string> message, Exception e);
    }
}
