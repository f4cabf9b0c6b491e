namespace MobileFramework.Http.Authenticator
{
    /// <summary>
    /// Puts the credentials on a request before it is sent.
    /// </summary>
    public interface IAuthenticator
    {
        void Apply<TResponse>(HttpRestRequest<TResponse> httpRestRequest);
    }
}
