/*
 * Buffers analytics activity: RegisterActivity records a trace type with an optional code and
 * string data, SendBufferDataAsync sends after an optional delay, and flags report whether work is
 * in progress.
 */
using MobileFramework.Utility;
using System;
using System.Collections.Generic;

namespace MobileFramework.Engine.Analytics;

public interface IAnalyticsManager
{
    int BufferCount { get; }
    bool SendInProgress { get; }
    void SendBufferDataAsync(TimeSpan? delay = default);

    bool RegisterInProgress { get; }

    void RegisterActivity(AnalyticsTraceTypes type, string code = null, IDictionary<string, string> data = null);

    /// <summary>
    /// This overload adds a notConsolidate flag before the optional code and data.
    /// </summary>
    void RegisterActivity(AnalyticsTraceTypes type, bool notConsolidate, string code = null, IDictionary<string, string> data = null);

    void TraceDeviceAndUserInformationAsync();

    void CheckAndSyncAfterTraceUserInformation(Action action);
}
