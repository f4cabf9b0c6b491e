/*
 * Tests sign-in and the life of the login token. Each test drives a new Session and checks both
 * the screens reached and the fake server's Sessions map, so a token living on the server can be
 * told from one cached on the phone. Restart relaunches the app on the same phone data, which is
 * what lets a cached token or remembered credentials be tried.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace MobileApp.Tests
{
    public class LoginTests
    {
        [Fact]
        public void StartShowsLoginAndValidCredentialsOpenTheGateHistory()
        {
            using var s = new Session();
            s.Expect("=== Accesso ===");
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            // A successful login leaves a session for the user on the server.
            Assert.Contains(s.Store.Sessions.Values, x => x.UserName == "mario.rossi");
        }

        [Fact]
        public void CachedTokenOpensTheMainScreenUntilTheServerForgetsItOrTheBuildIsNew()
        {
            using var s = new Session();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");

            // a valid cached token: straight to the main screen, no new login
            s.Restart();
            s.Expect("=== Richieste di accesso");
            // The login page is never expected to appear on the way to the main screen.
            Assert.DoesNotContain("=== Accesso", s.Log);
            // A single session shows the restart reused the cached token instead of logging in
            // again.
            Assert.Single(s.Store.Sessions);

            // the first launch of a new build discards a token the server still accepts
            File.Delete(Path.Combine(s.DataDir, "versiontracking.json"));
            s.Restart();
            s.Expect("=== Accesso ===");

            // a token the server forgot: local logout, login page (credentials not remembered)
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            // The server forgets every token, while the phone still holds its own.
            s.Store.Sessions.Clear();
            s.Restart();
            s.Expect("=== Accesso ===");
            Assert.DoesNotContain("=== Richieste di accesso", s.Log);
        }

        [Fact]
        public void RememberedCredentialsLogInAgainWhenTheTokenIsDead()
        {
            using var s = new Session();
            s.Expect("entry: [Username]");
            s.Type("entry: [Username]", "mario.rossi");
            // The password entry has no placeholder, hence the empty brackets.
            s.Type("entry: []", "Autista#2024");
            // The remember switch starts off, and turning it on keeps the credentials for later
            // logins.
            s.Tap("switch: off");
            s.Expect("switch: on");
            s.Tap("button: Accedi");
            s.Expect("=== Richieste di accesso");
            // The token of this first login is kept, to show that the automatic login below gets a
            // new one.
            var first = s.Store.Sessions.Keys.Single();

            s.Store.Sessions.Clear();
            s.Restart();
            s.Expect("=== Richieste di accesso");
            Assert.DoesNotContain("=== Accesso", s.Log);
            // The remembered credentials logged in silently, making one new session for the same
            // user.
            var again = Assert.Single(s.Store.Sessions.Values);
            Assert.Equal("mario.rossi", again.UserName);
            Assert.NotEqual(first, again.Token);
        }

        [Fact]
        public void WrongCredentialsShowTheServerMessageAndStayOnLogin()
        {
            using var s = new Session();
            s.Login("mario.rossi", "Sbagliata#1");
            // The server's refusal comes as an alert, dismissed with choice 1.
            s.Answer("Wrong user name or password", "1");
            s.Expect("=== Accesso ===");
            Assert.Empty(s.Store.Sessions);
            // The server counted one failed attempt and created no session.
            Assert.Equal(1, s.Store.FindUser("mario.rossi").PasswordRetry);
        }

        [Fact]
        public void LogoutEndsTheTokenOnTheServerAndGoesBackToLogin()
        {
            using var s = new Session();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            s.Send("menu");
            s.Tap("row: Logout");
            s.Expect("=== Accesso ===");
            // The server side of the logout may end after the page change, so its session map is
            // polled.
            Assert.True(Session.Until(() => s.Store.Sessions.IsEmpty, 10), "the server still holds the session");

            // nothing cached any more: the next start shows the login page again
            s.Restart();
            s.Expect("=== Accesso ===");
            Assert.Empty(s.Store.Sessions);
        }
    }
}
