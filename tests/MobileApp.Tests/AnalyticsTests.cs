/*
 * Checks the analytics path from end to end, with the app driven through a Session. The app posts
 * a device trace into the server store's Devices and uploads events into Statistics. Events not
 * yet sent wait in the Analytics table of the phone's database file. The first test follows the
 * trace from before login to after it, then checks the order and payload of the events. The second
 * test aims the app at a port nobody listens on, then restarts it against the live server and
 * waits for every kept event to arrive. Stats comes from AppInfoTests through the static using.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using static MobileApp.Tests.AppInfoTests;

namespace MobileApp.Tests
{
    /// <summary>The analytics the app buffers in its database and uploads: events and the device trace.</summary>
    public class AnalyticsTests
    {
        [Fact]
        public void TheDeviceIsTracedAndLoginErrorLoginAndBackgroundEventsReachTheServer()
        {
            using var s = new Session();
            s.Expect("=== Accesso ===");
            // Devices is keyed by device id, so a single entry means one trace, posted before any
            // login and therefore without a User.
            Assert.True(Session.Until(() => s.Store.Devices.Count == 1));
            var device = s.Store.Devices.Values.Single();
            Assert.Equal("Pixel 5", (string)device["Device"]["DeviceModel"]);
            Assert.Null(device["User"]);

            s.Login("mario.rossi", "wrong");
            s.Answer("Wrong user name or password", "1");
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            Assert.True(Session.Until(() => (string)s.Store.Devices.Values.Single()["User"]?["Username"] == "mario.rossi"));

            // home button and back: sleep and resume
            s.Send("home");
            // The sleep's upload must show in the log before the second home press resumes the
            // app.
            Assert.True(Session.Until(() => File.ReadAllText(Path.Combine(s.DataDir, "logcat.txt")).Contains("sendBufferDataAsync in application sleep")));
            Thread.Sleep(500);
            s.Send("home");
            Assert.True(Session.Until(() => Stats(s).Any(x => (int)x["Type"] == 4)));

            // Page openings (type 5, as in the second test) are dropped. That leaves the failed
            // login (9), the login (1), and 3 and 4 from the sleep and the resume, in the order
            // they arrived.
            var events = Stats(s).Where(x => (int)x["Type"] != 5).ToList();
            Assert.Equal(new[] { 9, 1, 3, 4 }, events.Select(x => (int)x["Type"]));
            Assert.Equal("{\"username\":\"mario.rossi\",\"code\":\"invalid_grant\",\"message\":\"Wrong user name or password\"}", events[0]["Metadata"].ToJsonString());
            Assert.Equal("mario.rossi", (string)events[1]["SubTypeCode"]);
            Assert.Equal("mario.rossi", (string)events[2]["Username"]);
            // A row leaves the table only once it is uploaded, so an empty buffer means every
            // event was delivered.
            Assert.True(Session.Until(() => Buffer(s).Count == 0));
        }

        [Fact]
        public void EventsStayBufferedWhileTheServerIsUnreachableAndAreSentAtTheNextStart()
        {
            using var s = new Session(start: false);
            var live = s.Preference("SERVER_ADDRESS");
            // Binding port 0 lets the system pick a free port. Stopping the listener leaves that
            // port closed, so each upload fails to connect.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            s.SetPreference("SERVER_ADDRESS", "http://127.0.0.1:" + port);
            s.Start();
            s.Expect("=== Accesso ===");
            // the opening of the login page, kept with its failed upload counted
            Assert.True(Session.Until(() => Buffer(s).Any(r => r.Type == 5 && r.Errors > 0)));
            var kept = Buffer(s).Select(r => r.Uuid).ToList();

            s.Stop();
            s.SetPreference("SERVER_ADDRESS", live);
            s.Start();
            // Each kept row is matched by its EventUUId against the statistics the live server
            // received after the restart.
            Assert.True(Session.Until(() => kept.All(u => Stats(s).Any(x => (string)x["EventUUId"] == u))));
            Assert.True(Session.Until(() => Buffer(s).Count == 0));
        }

        /// <summary>The events waiting in the phone's Analytics table.</summary>
        static List<(int Type, int Errors, string Uuid)> Buffer(Session s)
        {
            using var db = s.Database("draririx.v1.db.ef");
            var cmd = db.CreateCommand();
            cmd.CommandText = "SELECT EventType, ErrorCount, EventUUId FROM Analytics";
            var rows = new List<(int, int, string)>();
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
                rows.Add((reader.GetInt32(0), reader.GetInt32(1), reader.GetString(2)));
            return rows;
        }
    }
}
