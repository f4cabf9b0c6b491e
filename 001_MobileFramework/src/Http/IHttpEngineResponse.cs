using System.Net;

namespace MobileFramework.Http
{
    /// <summary>
    /// The answer of a web api call; HttpEngineResponse is the implementation.
    /// </summary>
    public interface IHttpEngineResponse<T>
    {
        T ResponseData { get; }
        HttpStatusCode StatusCode { get; }
        int Status { get; }
        string Code { get; }
        string Message { get; }
        bool IsValid { get; }
    }
}
