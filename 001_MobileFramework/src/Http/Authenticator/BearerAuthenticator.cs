/*
 * Puts the token into a Bearer Authorization header in the request's HttpClient defaults, so every
 * later call through that client carries it.
 */
using System.Net.Http.Headers;

namespace MobileFramework.Http.Authenticator
{
    public class BearerAuthenticator : IAuthenticator
    {
        public readonly string Token;

        public BearerAuthenticator(string token)
        {
            Token = token;
        }

        public void Apply<TResponse>(HttpRestRequest<TResponse> httpRestRequest)
        {
            httpRestRequest.HttpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Bearer", Token);
        }
    }
}
