using System;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// The system proxy for a destination (the destination itself when it is not proxied).
    /// </summary>
    public interface IDefaultProxy
    {
        Uri GetDefaultProxy(Uri destination);
    }
}
