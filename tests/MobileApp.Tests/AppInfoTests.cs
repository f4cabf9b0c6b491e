/*
 * Drives the app information page through a Session. It covers the page's labels, the seven-tap
 * logo toggle of DEBUG_MODE, the server address entry shown in debug mode, and the update
 * announcement that the server's Data.Version triggers. Tests change the running server's
 * in-memory Store, or start a second server with Server.Program.Build. They read results back from
 * preferences, the screen, the received statistics and the device's logcat.txt. Count tallies a
 * log line so a test can wait for one more version check.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>The app information page (login shortcut and flyout), its debug easter egg and server setting, and the version check.</summary>
    public class AppInfoTests
    {
        /// <summary>
        /// The log line written each time the version data arrives. Count of it tells how many
        /// version checks have run.
        /// </summary>
        const string Loaded = "Get best app version data loaded";

        [Fact]
        public void InformationShowsTheDetailsAndSevenLogoTapsToggleDebugModeAcrossRestarts()
        {
            using var s = new Session();
            s.Tap("icon F02FD");
            s.Expect("=== Informazioni ===");
            // The version and build come from AppInfo, while manufacturer, model and the 1080x1920
            // size are the fixed DeviceInfo and DeviceDisplay values.
            foreach (var text in new[] { "label: DrariRix", "label: 1.0.0 (1)", "label: Google", "label: Pixel 5", "label: 1080x1920 px", "label: " + s.Preference("SERVER_ADDRESS") })
                s.Expect(text);

            // six taps are not enough (the assembly list opening shows they were all handled), the seventh turns debug on
            for (int i = 0; i < 6; i++)
                s.Tap("tap: logoApp");
            // Opening the assembly list shows that the six taps were handled, so the missing build
            // scenario label proves six taps are not enough.
            s.Tap("label: Assemblies list");
            s.Expect("MobileFramework");
            Assert.DoesNotContain(s.Screen, l => l.Contains("Scenario di build"));
            s.Tap("tap: logoApp");
            s.Expect("label: Scenario di build");
            // Preferences stores a bool through ToString, so debug on reads back as "True" and off
            // as "False".
            Assert.Equal("True", s.Preference("DEBUG_MODE"));
            Assert.True(Session.Until(() => Stats(s).Any(x => (int)x["Type"] == 7 && (string)x["SubTypeCode"] == "debug-on")));

            // The preference file outlives the restart, so the version label now carries "debug"
            // and seven more taps switch it off.
            s.Restart();
            s.Tap("icon F02FD");
            s.Expect("label: 1.0.0 (1) debug");
            for (int i = 0; i < 7; i++)
                s.Tap("tap: logoApp");
            Assert.True(Session.Until(() => s.Preference("DEBUG_MODE") == "False"));
            Assert.True(Session.Until(() => Stats(s).Any(x => (string)x["SubTypeCode"] == "debug-off")));
        }

        [Fact]
        public void InDebugTheServerAddressIsChangedFromThePageKeptAcrossRestartsAndReset()
        {
            using var s = new Session(start: false);
            // Port 0 makes the second server take a free port, and Urls.First gives the real
            // address once it has started.
            var other = Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            other.StartAsync().GetAwaiter().GetResult();
            try
            {
                // Debug mode is set before the start because the server address row is used only
                // with debug on.
                s.SetPreference("DEBUG_MODE", "True");
                s.Start();
                s.Tap("icon F02FD");
                s.Tap("label: Server  >");
                s.Expect("entry: [Indirizzo del server] '" + s.Preference("SERVER_ADDRESS") + "' (disabled)");
                s.Tap("icon F033E");
                s.Type("entry: [Indirizzo del server]", other.Urls.First());
                s.Send("back");
                s.Expect("=== Accesso ===");
                Assert.Contains("[toast] Server cambiato", s.Log);

                // the new address is used at once and after a restart (the session is checked there)
                s.Login("mario.rossi", "Autista#2024");
                s.Expect("=== Richieste di accesso");
                // The login reached the second server only, which shows the changed address was
                // used at once.
                Assert.Contains(Server.Store.Of(other).Sessions.Values, x => x.UserName == "mario.rossi");
                Assert.Empty(s.Store.Sessions);
                // The restart goes straight to the requests page, so the saved address and its
                // session were used again.
                s.Restart();
                s.Expect("=== Richieste di accesso");

                // reset (three taps) goes back to the configuration's address
                s.Send("menu");
                s.Tap("Informazioni");
                s.Tap("label: Server  >");
                s.Expect("entry: [Indirizzo del server] '" + other.Urls.First() + "' (disabled)");
                // Three taps of Annulla reset the address. The entry falls back to the
                // configuration's address and the preference is gone, so it reads as null.
                for (int i = 0; i < 3; i++)
                    s.Tap("button: Annulla");
                s.Expect("entry: [Indirizzo del server] 'http://127.0.0.1:5080' (disabled)");
                Assert.Null(s.Preference("SERVER_ADDRESS"));
            }
            finally
            {
                // The second server is stopped even when an assertion fails.
                other.StopAsync().GetAwaiter().GetResult();
            }
        }

        [Fact]
        public void VersionCheckShowsNothingWhenUpToDateAndAnnouncesANewerReleaseOnce()
        {
            using var s = new Session();
            s.Tap("icon F02FD");
            s.Expect("=== Informazioni ===");
            // Exactly one check must have finished before "show", so the missing update button
            // reflects an up-to-date answer.
            Assert.True(Session.Until(() => Count(s, Loaded) == 1));
            s.Send("show");
            Assert.False(s.Sees("tool: Nuova versione", 2));

            // Store data is read per request, so raising the number above build 1 makes the next
            // check announce 1.1.0.
            s.Store.Data.Version.LastAppVersion = "1.1.0";
            s.Store.Data.Version.LastAppVersionNumber = 2;
            s.Send("back");
            s.Login("mario.rossi", "Autista#2024");
            s.Answer("Disponibile nuova versione, eventualmente aggiornati 1.1.0", "Aggiorna dopo");
            s.Send("menu");
            s.Tap("Informazioni");
            s.Tap("tool: Nuova versione disponibile");
            Assert.True(s.Sees("[browser] market://details", log: true));
            // The store address gets "{AppId}" replaced by AppInfo.PackageName, the lower-cased
            // assembly name.
            Assert.Contains("id=draririx.droid", s.Log);

            // the same release is not announced again
            int checks = Count(s, Loaded);
            s.Restart();
            s.Expect("=== Richieste di accesso");
            Assert.True(Session.Until(() => Count(s, Loaded) > checks, 30));
            Assert.False(s.Sees("Disponibile nuova versione", 2));
        }

        [Fact]
        public void AMandatoryReleaseIsAnnouncedAsMandatoryAndUpdateNowOpensTheStore()
        {
            using var s = new Session();
            s.Store.Data.Version.LastAppVersion = "2.0.0";
            s.Store.Data.Version.LastAppVersionNumber = 5;
            s.Store.Data.Version.Mandatory = true;
            s.Login("mario.rossi", "Autista#2024");
            // Choosing update now opens the store, and the app still goes on to the requests page.
            s.Answer("Disponibile nuova versione, aggiorna per continuare ad utilizzare la app 2.0.0", "Aggiorna ora");
            Assert.True(s.Sees("[browser] market://details", log: true));
            Assert.Contains("id=draririx.droid", s.Log);
            s.Expect("=== Richieste di accesso");
        }

        internal static System.Collections.Generic.List<System.Text.Json.Nodes.JsonNode> Stats(Session s)
        {
            // The lock is taken on the Store and the list is copied, so callers enumerate a
            // snapshot.
            lock (s.Store) return s.Store.Statistics.ToList();
        }

        /// <summary>
        /// Regex.Escape makes the text match literally, and the whole logcat file is searched each
        /// time.
        /// </summary>
        static int Count(Session s, string text) => Regex.Matches(File.ReadAllText(Path.Combine(s.DataDir, "logcat.txt")), Regex.Escape(text)).Count;
    }
}
