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
            Assert.Contains(s.Store.Sessions.Values, x => x.UserName == "mario.rossi");
        }
    }
}
