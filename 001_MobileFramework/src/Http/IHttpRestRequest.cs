using System;
using System.Threading.Tasks;

namespace MobileFramework.Http
{
    /// <summary>
    /// A call to the web api (AppEngine.HttpRequest); HttpRestRequest is the implementation.
    /// </summary>
    public interface IHttpRestRequest<TResponse>
    {
        bool CheckAuthorizedFailed { get; set; }
        Task<IHttpEngineResponse<TResponse>> DoGetAsync(Action<IHttpEngineResponse<TResponse>> continueWith);
        Task<IHttpEngineResponse<TResponse>> DoPostAsync(object data, Action<IHttpEngineResponse<TResponse>> continueWith);
    }
}
