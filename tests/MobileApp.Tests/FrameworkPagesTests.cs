/*
 * Runs the test app head through a scripted Session to exercise the framework pages it maps. Each
 * test taps and types by on-screen labels, then checks the screen, the fake server store or the
 * phone's SQLite database. LoggedIn and Scalar are the shared helpers, and each test creates its
 * own Session and disposes it with using.
 */
using System;
using System.IO;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>
    /// The framework pages DrariRix does not map, reached through the mapping of another app on the framework
    /// (tests/TestApp): password recovery, grid menu, log history, share app, profile, cache panel, Bootcamp theme.
    /// </summary>
    public class FrameworkPagesTests
    {
        // tests/MobileApp.Tests/bin/<config>/<tfm> -> tests/TestApp/bin/<config>/<tfm>
        static readonly string TestApp = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../TestApp/bin",
            new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, new DirectoryInfo(AppContext.BaseDirectory).Name, "TestApp.dll"));

        /// <summary>
        /// Returns a session already past login, with the grid menu on screen. The caller owns the
        /// session and must dispose it.
        /// </summary>
        static Session LoggedIn()
        {
            var s = new Session(appHead: TestApp);
            s.Login("mario.rossi", "Autista#2024");
            // The LOG tile is waited for, so a caller's first tap targets the grid and not the
            // login page.
            s.Expect("label: LOG");
            return s;
        }

        [Fact]
        public void RecoveryLinkSendsTheUserNameAndTheServerMailsATemporaryPassword()
        {
            using var s = new Session(appHead: TestApp);
            s.Tap("label: Recupero password");
            s.Expect("=== Recupero password ===");
            s.Type("entry: [Username]", "nessuno");
            s.Tap("button: Esegui");
            // An unknown user name is answered with an alert, dismissed with choice 1, and no mail
            // is queued.
            s.Answer("not recognised", "1");
            Assert.Empty(s.Store.Outbox);

            // The recovery page stays open after the refusal, so the same field is typed again
            // with a known user.
            s.Type("entry: [Username]", "mario.rossi");
            s.Tap("button: Esegui");
            s.Answer("Riceverai una email", "1");
            s.Expect("=== Accesso ===");
            // Exactly one mail is expected, so the refused attempt above must have left nothing in
            // the outbox.
            var mail = Assert.Single(s.Store.Outbox);
            Assert.Equal("mario.rossi@example.com", mail.To);
            // Besides the mail, the server flags the user to change password at the next login.
            Assert.True(s.Store.FindUser("mario.rossi").MustChangePassword);
        }

        [Fact]
        public void GridMenuOpensTheLogHistoryWhichListsAndDeletesEntries()
        {
            using var s = LoggedIn();
            s.Expect("label: SHARE");
            s.Tap("label: LOG");
            // Waits for any history row; the login itself is expected to have written an entry
            // naming the user.
            s.Expect("row: ");
            Assert.Contains(s.Screen, l => l.Contains("Login mario.rossi"));
            s.Tap("action: Elimina");
            // The delete is checked in the phone database and polled through Session.Until with a
            // limit of 10, because it can finish after the tap returns.
            Assert.True(Session.Until(() => Scalar(s, "select count(*) from Log") == 0, 10));
            // Pulling the list down from its first row reloads it from the emptied table, after
            // which no row may remain on screen.
            s.Send("pull 1");
            Assert.True(Session.Until(() => !s.Screen.Exists(l => l.Contains("row: ")), 10), s.Log);
        }

        [Fact]
        public void ShareTileHandsTheAppLinkToTheDevice()
        {
            using var s = LoggedIn();
            s.Tap("label: SHARE");
            // The share request is looked for with log: true, and the app link must appear in the
            // session log.
            Assert.True(s.Sees("[share]", log: true), s.Log);
            Assert.Contains("https://example.org/testapp", s.Log);
        }

        [Fact]
        public void ProfileTileShowsTheUserAsTheServerHoldsIt()
        {
            using var s = LoggedIn();
            s.Tap("label: PROFILE");
            // Name, email and phone must match what the fake server holds for the logged user.
            s.Expect("label: Mario Rossi");
            s.Expect("label: mario.rossi@example.com");
            s.Expect("label: +39 045 0000001");
        }

        [Fact]
        public void CachePanelResetClearsTheLastUpdateMarks()
        {
            using var s = LoggedIn();
            // Login leaves exactly one last.update mark in the app dictionary; the reset must
            // bring the count to zero.
            Assert.Equal(1L, Scalar(s, "select count(*) from AppDictionary where \"Group\" = 'last.update'"));
            s.Send("menu");
            s.Tap("row: Settings");
            s.Expect("label: Cache");
            s.Tap("button: Pulisci cache");
            // The disabled button is waited for before the count is read again.
            s.Expect("button: Pulisci cache (disabled)");
            Assert.Equal(0L, Scalar(s, "select count(*) from AppDictionary where \"Group\" = 'last.update'"));
        }

        [Fact]
        public void BootcampThemeShowsTheWidgetsAndTheLightAndDarkThemes()
        {
            using var s = LoggedIn();
            s.Send("menu");
            s.Tap("row: Seleziona theme");
            s.Expect("button: ButtonDefault");
            // Turning the switch on is expected to show OFF and to disable the default button.
            s.Tap("switch: on");
            s.Expect("label: OFF");
            s.Expect("button: ButtonDefault (disabled)");
            s.Tap("tab: Theme: Light");
            // Each theme tab shows its settings as JSON, and the primary colour must differ
            // between the light and the dark tab.
            s.Expect("\"PrimaryColor\": \"#1565C0\"");
            s.Tap("tab: Theme: Dark");
            s.Expect("\"PrimaryColor\": \"#263238\"");
        }

        /// <summary>A value read from the app's database on the phone (config AppDatabase "testapp.db").</summary>
        static long Scalar(Session s, string sql)
        {
            // A connection and a command are opened and disposed on each call, so every read is a
            // fresh query.
            using var db = s.Database("testapp.v1.db.ef");
            using var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            // SQLite returns count(*) as a 64-bit integer, hence the cast to long and the 1L and
            // 0L expectations.
            return (long)cmd.ExecuteScalar();
        }
    }
}
