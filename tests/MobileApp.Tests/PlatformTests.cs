using System.Linq;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>
    /// The Android head's platform services where a job rests on them and no other test reaches them. (The other
    /// tests run the phone in its default en_US; databases in the data folder, app settings, share: see their tests.)
    /// </summary>
    public class PlatformTests
    {
        [Fact]
        public void PhoneInItalianLogsInWithItalian()
        {
            using var s = new Session(start: false);
            s.Environment["LANG"] = "it_IT.UTF-8";
            s.Start();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            Assert.Equal("it-IT", s.Store.Sessions.Values.Single().Lng);
        }
    }
}
