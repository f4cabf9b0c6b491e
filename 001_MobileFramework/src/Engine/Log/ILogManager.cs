using MobileFramework.Database.Entity.v2;
using MobileFramework.Log;
using System;
using System.Collections.Generic;

namespace MobileFramework.Engine.Log
{
    /// <summary>
    /// The local log kept in the app database; LocalLogManager is the implementation.
    /// </summary>
    public interface ILogManager
    {
        LogEntity Track(LogLevel level, Func<string> message, Func<string?>? tag = null);
        List<LogEntity> List();
        void Delete(LogEntity entity);
    }
}
