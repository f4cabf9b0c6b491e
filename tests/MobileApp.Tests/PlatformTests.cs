using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileFramework.Engine.Service;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>
    /// The Android head's platform services and the framework's sounds where a job rests on them and no other test
    /// reaches them. (The other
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

        [Fact]
        public void EachBeepFindsItsSoundAndPlaysIt()
        {
            var played = new List<string>();
            var screen = DeviceScreen.Output;
            DeviceScreen.Output = played.Add;
            try
            {
                // in this process, on a thread of its own as the phone's main thread
                bool found = Task.Factory.StartNew(() =>
                {
                    Forms.Init(null, null);
                    var beep = SoundService.Instance.Beep;
                    return beep.Bell() & beep.Call() & beep.Scanner() & beep.Tone();
                }, TaskCreationOptions.LongRunning).Result;
                Assert.True(found);
                Assert.Equal(4, played.Count(l => l.StartsWith("[sound] WAV")));
            }
            finally
            {
                DeviceScreen.Output = screen;
            }
        }
    }
}
