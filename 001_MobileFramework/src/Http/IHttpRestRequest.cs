using MobileFramework.Http.Authenticator;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Threading.Tasks;

namespace MobileFramework.Http
{
    /// <summary>
    /// A call to the web api (AppEngine.HttpRequest); HttpRestRequest is the implementation.
    /// </summary>
    public interface IHttpRestRequest<TResponse>
    {
        IAuthenticator Authenticator { get; set; }
        bool CheckAuthorizedFailed { get; set; }
        Task<IHttpEngineResponse<TResponse>> DoGetAsync(Action<IHttpEngineResponse<TResponse>> continueWith);
        Task<IHttpEngineResponse<TResponse>> DoPostAsync(JObject json, Action<IHttpEngineResponse<TResponse>> continueWith);
        Task<IHttpEngineResponse<TResponse>> DoPostAsync(object data, Action<IHttpEngineResponse<TResponse>> continueWith);
        Task<IHttpEngineResponse<TResponse>> DoPostAsync(string inputData, Encoding encoding, string contentType, Action<IHttpEngineResponse<TResponse>> continueWith);
    }
}
