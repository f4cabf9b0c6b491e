using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Server;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>
    /// Push messages: the token registration, the pull of the user's messages into the local Message table, a push
    /// becoming a notification (and, in the foreground, a pull and an alert), the message list page with its badge.
    /// </summary>
    public class PushTests
    {
        const string Home = "=== Richieste di accesso";
        const string Welcome = "7d0c2a52-0b55-4d2e-9a53-0c1e5b8f0a01", Hours = "7d0c2a52-0b55-4d2e-9a53-0c1e5b8f0a02", LucaWelcome = "7d0c2a52-0b55-4d2e-9a53-0c1e5b8f0a03";

        // DrariRix links no message list: the grid menu of the test app (tests/TestApp) has the toolbar button to it.
        static readonly string TestApp = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../TestApp/bin",
            new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, new DirectoryInfo(AppContext.BaseDirectory).Name, "TestApp.dll"));

        [Fact]
        public void FirstStartSendsThePushTokenToTheServer()
        {
            using var s = new Session();
            Assert.True(Session.Until(() => !s.Store.Registrations.IsEmpty), s.Log);
            var info = s.Store.Registrations.Values.Single()["RegistrationsInfo"].AsArray().Single();
            Assert.Equal(2, (int)info["Type"]); // FCM
            Assert.Equal(File.ReadAllText(Path.Combine(s.DataDir, "fcm_token")), (string)info["Code"]);
        }

        [Fact]
        public void LoginPullsTheUsersMessagesAndAnotherUserFindsOnlyHis()
        {
            using var s = new Session();
            s.Store.FindUser("luca.bianchi").MustChangePassword = false;
            s.Login("mario.rossi", "Autista#2024");
            s.Expect(Home);
            Assert.True(Session.Until(() => Messages(s, "DrariRix").SequenceEqual(new[] { Welcome, Hours })), s.Log);

            s.Send("menu");
            s.Tap("row: Logout");
            s.Login("luca.bianchi", "Primo#Accesso1");
            s.Expect(Home);
            Assert.True(Session.Until(() => Messages(s, "DrariRix").SequenceEqual(new[] { LucaWelcome })), s.Log);
        }

        [Fact]
        public void PushInTheForegroundPullsAndAlertsInTheBackgroundOnlyNotifies()
        {
            using var s = new Session();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect(Home);
            Assert.True(Session.Until(() => Messages(s, "DrariRix").Count == 2), s.Log);

            // In the background: a notification, no alert, no pull.
            s.Send("home");
            var first = AddMessage(s, "Turno");
            s.Send("push {\"title\":\"Turno\",\"message\":\"Domani si parte alle 5\"}");
            Assert.True(s.Sees("[notification] Turno: Domani si parte alle 5", log: true), s.Log);

            // In the foreground: a notification, the new messages pulled, then the alert ("alert" JSON wins over title/message).
            s.Send("home");
            var second = AddMessage(s, "Carico");
            s.Send("push {\"alert\":\"{\\\"Title\\\":\\\"Carico\\\",\\\"Body\\\":\\\"Pronto al VR01\\\"}\",\"title\":\"x\"}");
            Assert.True(s.Sees("[notification] Carico: Pronto al VR01", log: true), s.Log);
            s.Answer("[alert] Carico", "1");
            Assert.Contains(first, Messages(s, "DrariRix"));
            Assert.Contains(second, Messages(s, "DrariRix"));
            Assert.DoesNotContain("[alert] Turno", s.Log);
        }

        [Fact]
        public void MessageListDeletesShowsTheImageReadsAndTheBadgeCountsUnreadMessages()
        {
            using var s = new Session(start: false, appHead: TestApp);
            var notice = AddMessage(s, "Avviso");
            s.Start();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("tool: Notifiche [icon F009E "); // ringing bell: unread messages
            s.Tap("tool: Notifiche");
            s.Expect("row: Avviso");

            // Deleted on the phone only.
            s.Tap("action: Rimuovi");
            Assert.True(Session.Until(() => !s.Screen.Exists(l => l.Contains("row: Avviso"))), s.Log);
            Assert.Equal(new[] { Welcome, Hours }, Messages(s, "testapp"));

            // The image opens full size; the server is told it was viewed, and read.
            s.Tap("tap: MessageListCell");
            s.Expect("=== Orari ===");
            Assert.True(Session.Until(() => Message(s, Hours).ImageViewed != null && Message(s, Hours).Read != null), s.Log);
            s.Tap("tool: Chiudi");

            // Tapping a message reads it; the server is told.
            s.Tap("tap: Benvenuto");
            Assert.True(Session.Until(() => Message(s, Welcome).Read != null), s.Log);
            Assert.Null(Message(s, notice).Read);
            s.Send("back");
            s.Expect("tool: Notifiche [icon F009A "); // bell: nothing left to read
        }

        static Message Message(Session s, string uuid) => s.Store.Data.Messages.Single(m => m.Uuid == uuid);

        /// <summary>A new message for mario.rossi on the server; its uuid.</summary>
        static string AddMessage(Session s, string title)
        {
            var uuid = Guid.NewGuid().ToString();
            lock (s.Store)
                s.Store.Data.Messages.Add(new Message { Uuid = uuid, UserName = "mario.rossi", Title = title, Text = title, DateInsert = DateTime.UtcNow.ToString("o") });
            return uuid;
        }

        /// <summary>The uuids of the messages in the phone's Message table (not deleted), by uuid.</summary>
        static List<string> Messages(Session s, string app)
        {
            using var db = s.Database(app.ToLowerInvariant() + ".v1.db.ef");
            using var cmd = db.CreateCommand();
            cmd.CommandText = "select Uuid from Message where Deleted is null order by Uuid";
            var uuids = new List<string>();
            using var r = cmd.ExecuteReader();
            while (r.Read()) uuids.Add(r.GetString(0));
            return uuids;
        }
    }
}
