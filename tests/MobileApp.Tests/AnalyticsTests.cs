using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace MobileApp.Tests
{
    public class AnalyticsTests
    {
        readonly ITestOutputHelper o;
        public AnalyticsTests(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Dump()
        {
            using var s = new Session();
            s.Expect("=== Accesso ===");
            s.Login("mario.rossi", "wrong");
            s.Answer("Wrong user", "1");
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            s.Send("home"); System.Threading.Thread.Sleep(1000); s.Send("home");
            System.Threading.Thread.Sleep(3000);
            lock (s.Store) foreach (var x in s.Store.Statistics) o.WriteLine(x.ToJsonString());
            foreach (var x in s.Store.Devices) o.WriteLine(x.Value.ToJsonString());
            o.WriteLine(s.Log);
        }
    }
}
