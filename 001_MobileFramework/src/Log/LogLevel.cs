namespace MobileFramework.Log
{
    /// <summary>
    /// Level of a log line kept in the local log (LogEntity.Level).
    /// </summary>
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error
    }
}
