using System;
using System.Collections.Generic;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// App Center start, events and errors (DependencyService, used by AppEngine and Logger).
    /// </summary>
    public interface IMicrosoftAppCenterHelper
    {
        void StartAsync(string key, bool startCrashes, bool startAnalytics);
        void TrackEvent(string name, IDictionary<string, string> properties = null);
        void TrackError(Exception exception, IDictionary<string, string> properties = null);
    }
}
