/*
 * Implements IWebProxy so that every destination, whatever its host, is routed through the single
 * proxy URI given at construction. No host is ever bypassed, and Credentials are whatever the
 * caller assigns.
 */
using System.Net;

namespace MobileFramework.Http
{
    /// <summary>
    /// Proxy
    /// </summary>
    public class CustomProxy : IWebProxy
    {
        private readonly System.Uri _proxyUri;

        /// <summary>
        /// Credentials
        /// </summary>
        public ICredentials Credentials { get; set; }

        public CustomProxy(System.Uri proxyUri)
        {
            _proxyUri = proxyUri;
        }

        public System.Uri GetProxy(System.Uri destination)
        {
            return _proxyUri;
        }

        public bool IsBypassed(System.Uri host)
        {
            return false;
        }
    }
}
