/*
 * Authenticates by adding the token as a sessionToken request parameter instead of setting a
 * header.
 */
namespace MobileFramework.Http.Authenticator
{
    public class QueryStringAuthenticator : IAuthenticator
    {
        public readonly string Token;

        public QueryStringAuthenticator(string token)
        {
            Token = token;
        }

        public void Apply<TResponse>(HttpRestRequest<TResponse> request)
        {
            request.AddRequestParameter("sessionToken", Token);
        }
    }
}
