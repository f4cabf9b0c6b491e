using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileFramework.Core.StandardPage;
using MobileFramework.DataContainer;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.Utility;
using MobileFramework.Droid.OnPlatform;
using MobileFramework.Localization;
using MobileFramework.OnPlatform;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>
    /// The Android head's platform services, and the framework's sounds, containers and texts, where a job rests on them
    /// and no other test reaches them. (The other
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
                bool found = InTheApp(() =>
                {
                    var beep = SoundService.Instance.Beep;
                    return beep.Bell() & beep.Call() & beep.Scanner() & beep.Tone();
                });
                Assert.True(found);
                Assert.Equal(4, played.Count(l => l.StartsWith("[sound] WAV")));
            }
            finally
            {
                DeviceScreen.Output = screen;
            }
        }

        /// <summary>The chain that loads a container (as the gate page loads its warehouses) sees it as its loader left it.</summary>
        [Fact]
        public void AContainersLoaderChainSeesItReadyOrInError()
        {
            var seen = InTheApp(() => new[] { new Warehouses(), new Warehouses { Error = "Server non raggiungibile" } }.Select(warehouses =>
            {
                string status = null;
                var chain = new ActionChain { UseProgress = false };
                chain.AddAction(warehouses.LoaderAction());
                chain.StartActionSequence(ActionChainLaunchMode.Syncro, _ => status = warehouses.Status + " " + warehouses.LastError);
                return status;
            }).ToList());
            Assert.Equal(new[] { "Ready ", "Error Server non raggiungibile" }, seen);
        }

        /// <summary>Two page types of one assembly each get their own texts' coordinate, also the second time.</summary>
        [Fact]
        public void EachPageTypeOfAnAssemblyKeepsItsOwnLocalization()
        {
            foreach (var page in new[] { typeof(AppInformationPage), typeof(NotImplemented), typeof(AppInformationPage) })
                Assert.Equal(page.FullName, I18n.LoadLocalizationCoordinate(page).ResourceId);
        }

        /// <summary>A container whose loader answers at once: its data, or the error it is given.</summary>
        class Warehouses : DataContainerBase<string>
        {
            public string Error;
            public Warehouses() => FlushOnChangeUser = false;
            protected override Action<ActionChainController, IContainerFilter> LoaderActionController => (controller, filter) =>
            {
                if (Error == null) ActionCompleted(controller, "VR01");
                else ActionCompletedWithError(controller, Error);
            };
        }

        /// <summary>Runs the framework code in this process, on a thread of its own as the phone's main thread.</summary>
        static T InTheApp<T>(Func<T> run) => Task.Factory.StartNew(() =>
        {
            Forms.Init(null, null);
            // as the app head registers them
            DependencyService.Register<ILogService, LogService>();
            DependencyService.Register<IPlatformHelper, MobileFramework.Droid.OnPlatform.PlatformHelper>();
            return run();
        }, TaskCreationOptions.LongRunning).Result;
    }
}
