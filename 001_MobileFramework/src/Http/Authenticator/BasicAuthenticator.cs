/*
 * Sets an HTTP Basic Authorization header on the request's HttpClient from a username and
 * password.
 */
using System;
using System.Net.Http.Headers;
using System.Text;

namespace MobileFramework.Http.Authenticator
{
    public class BasicAuthenticator : IAuthenticator
    {
        public readonly string Username;
        public readonly string Password;

        public BasicAuthenticator(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public void Apply<TResponse>(HttpRestRequest<TResponse> httpRestRequest)
        {
            var authHeader = string.Format("{0}:{1}", Username, Password);
            // Example: user "a" and password "b" become "a:b", which is UTF-8 encoded to the
            // Base64 text "YTpi".
            var base64AuthHeader = Convert.ToBase64String(Encoding.UTF8.GetBytes(authHeader));
            // This is a default header, so it applies to every later request sent through the same
            // HttpClient.
            httpRestRequest.HttpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", base64AuthHeader);
        }
    }
}
