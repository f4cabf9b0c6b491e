/*
 * Tests the gate check page and the access history list against the fake server and the phone's
 * gate SQLite database. Some tests log in and drive the gate form through OpenGateCheck and Fill.
 * Others call LoggedInAndStopped, seed rows with Insert and then Start the app again. Rows,
 * Message and Status read back what the app stored and drew, so assertions compare the screen, the
 * local table and the server's check list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;
using Server;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>The gate check (FAB on the access history) and the access history page.</summary>
    public class GateTests
    {
        /// <summary>
        /// The app writes history rows under the upper-cased user name; rows seeded under the
        /// lower-case name still count as the user's (trip 1003 below).
        /// </summary>
        const string Mario = "MARIO.ROSSI";

        [Fact]
        public void GateCheckStoresTheServerAnswerAndShowsItWithTheLoadTime()
        {
            using var s = new Session();
            // Trip 1001 (driver accepted) loads three hours from now, whatever the time of day.
            var load = DateTime.Now.AddHours(3);
            var trip = s.Store.Data.Trips.Single(t => t.TripNumber == "1001");
            // DayOffset counts whole calendar days from today, so a load after midnight lands on
            // the next day: at 22:30 a load three hours ahead is at 01:30 and the offset is 1.
            trip.DayOffset = (load.Date - DateTime.Today).Days;
            trip.LoadTime = load.ToString("HH:mm");
            // The expected row shows only the time for a load today and the full date and time
            // otherwise, matching the trip set above.
            var row = $"row: 1001 | {(load.Date == DateTime.Today ? load.ToString("HH:mm") : load.ToString("yyyy-MM-dd HH:mm"))} | FG456HJ | XA123BC";

            s.Login("mario.rossi", "Autista#2024");
            OpenGateCheck(s);
            Fill(s, "Verona - Deposito Nord", "1001", "xa123bc");
            s.Tap("button: Verifica accesso");
            // The seconds spent filling the form leave about 2 h 59 min, which the app is expected
            // to announce as 2 hours.
            s.Answer("Carico previsto tra 2 ore", "1");
            s.Expect(row);

            // The check wrote a single history row, under the upper-cased user name and the status
            // the server answered.
            Assert.Equal(new[] { $"{Mario}|1001|020" }, Rows(s));
            // The server received the warehouse code rather than its display name, and the plate
            // upper-cased although it was typed in lower case.
            Assert.Contains(s.Store.Checks, c => c.WarehouseCode == "VR01" && c.TripNumber == "1001" && c.TrailerPlate == "XA123BC");
            // The row must come back after a restart, so it was stored on the phone and not only
            // drawn.
            s.Restart();
            s.Expect(row);

            // A load more than a day away is told in hours, the whole day included.
            load = DateTime.Now.AddHours(27);
            trip.DayOffset = (load.Date - DateTime.Today).Days;
            trip.LoadTime = load.ToString("HH:mm");
            OpenGateCheck(s);
            Fill(s, "Verona - Deposito Nord", "1001", "xa123bc");
            s.Tap("button: Verifica accesso");
            // 27 hours ahead, less the elapsed seconds, gives 26 whole hours.
            s.Answer("Carico previsto tra 26 ore", "1");
        }

        [Fact]
        public void GateCheckErrorsAlertAndKeepAnUndefinedRowUntilTheTripIsFound()
        {
            using var s = new Session();
            s.Login("mario.rossi", "Autista#2024");
            OpenGateCheck(s);
            // With empty fields the check is refused on the phone, and nothing reaches the server.
            s.Tap("button: Verifica accesso");
            s.Answer("Compilare tutti i campi obbligatori", "1");
            Assert.Empty(s.Store.Checks);

            // An unknown trip: the server's message is shown, the page stays open and a "---" row keeps it.
            Pause();
            Fill(s, "Verona - Deposito Nord", "9999", "zz111zz");
            s.Tap("button: Verifica accesso");
            // The alert is matched by the upper-cased plate it contains.
            s.Answer("ZZ111ZZ", "1");
            s.Expect("button: Verifica accesso");
            // The failed lookup still leaves a history row, with "---" as its status.
            Assert.Equal(new[] { $"{Mario}|9999|---" }, Rows(s));
            Assert.Contains(Message(s, "9999"), s.Log);
            Pause();
            // Closing asks for confirmation, and choice 1 leaves the page.
            s.Tap("tool: Chiudi");
            s.Answer("Uscire dalla pagina", "1");
            // With the trip unknown, the row shows placeholder text in the columns the server did
            // not fill.
            var row = "row: 9999 | Sconosciuto | ??????? | ZZ111ZZ";
            Assert.Contains("[icon F0026 #FFDB0000]", Status(s, row));

            // Its status is not asked again; once the server knows the trip, the answer replaces the "---" row.
            s.Send("tap " + (s.Number(row) + 1));
            // The trip reaches the server only after that tap, so the next check can find it.
            s.Store.Data.Trips.Add(new Trip { WarehouseCode = "VR01", TripNumber = "9999", TrailerPlate = "ZZ111ZZ", Status = "010" });
            Pause();
            OpenGateCheck(s);
            Fill(s, "Verona - Deposito Nord", "9999", "zz111zz");
            s.Tap("button: Verifica accesso");
            // The same row now carries a new icon, replacing its "---" status instead of adding a
            // second row.
            Assert.Contains("[icon F05E0 ", Status(s, row));
            Assert.Equal(new[] { $"{Mario}|9999|010" }, Rows(s));
            s.Expect(row + " | " + Message(s, "9999"));
            // Two checks reached the server: the unknown trip and this one. The empty form and the
            // status tap sent none.
            Assert.Equal(2, s.Store.Checks.Count);
        }

        [Fact]
        public void HistoryShowsTheUsersRowsOfTheLastDaysNewestFirst()
        {
            using var s = LoggedInAndStopped();
            var now = DateTime.UtcNow;
            // Inserted 31 days ago, beyond the 15-day window, so the start is expected to purge
            // it.
            Insert(s, "mario.rossi", "2001", "010", now.AddDays(-31));
            Insert(s, Mario, "2002", "010", now.AddDays(-16));
            Insert(s, Mario, "1002", "030", now.AddDays(-14));
            Insert(s, "mario.rossi", "1003", "000", now.AddDays(-2));
            // A "---" row from a past day, which the start is expected to purge.
            Insert(s, Mario, "9998", "---", now.AddDays(-1));
            // Another user's recent row stays in the table but is not listed.
            Insert(s, "LUCA.BIANCHI", "2003", "020", now.AddHours(-1));
            Insert(s, Mario, "9997", "---", now);
            // Start relaunches the stopped app over the seeded table.
            s.Start();

            s.Expect("row: 1002");
            // Takes the trip number from each visible row in screen order, newest first: 9997
            // (now), 1003 (2 days ago), 1002 (14 days ago).
            Assert.Equal(new[] { "9997", "1003", "1002" }, s.Screen.Where(l => l.Contains("row: ")).Select(l => l.Split("row: ")[1].Split(' ')[0]));
            Assert.Contains("[icon F0026 #FFDB0000]", Status(s, "row: 9997"));
            Assert.Contains("[icon F00F6 ", Status(s, "row: 1003"));
            Assert.Contains("[icon F0028 #FFF08800]", Status(s, "row: 1002"));
            // Rows older than 15 days and "---" rows of past days are purged; another user's rows stay, unseen.
            Assert.Equal(new[] { $"{Mario}|1002|030", "mario.rossi|1003|000", "LUCA.BIANCHI|2003|020", $"{Mario}|9997|---" }, Rows(s));
        }

        [Fact]
        public void TappingAStatusAsksTheServerAgainAndRefreshReloadsTheHistory()
        {
            using var s = LoggedInAndStopped();
            // Seeded an hour ago with today's trip date; Insert takes the trailer plate from the
            // server's trip 1002.
            Insert(s, Mario, "1002", "030", DateTime.UtcNow.AddHours(-1), DateTime.Today);
            s.Start();
            // Before any new question, the row shows the seeded message "Stato 030" and
            // placeholder columns.
            Assert.Contains("[icon F0028 ", Status(s, "row: 1002 | Sconosciuto | ??????? | XA777ZZ | Stato 030"));

            // The server's status changes, so a new answer can be told from the stored one.
            s.Store.Data.Trips.Single(t => t.TripNumber == "1002").Status = "010";
            s.Send("tap " + (s.Number("row: 1002") + 1));
            // After the tap the row shows the load time and tractor plate from the server, and a
            // new icon.
            Assert.Contains("[icon F05E0 #FF4FC427]", Status(s, "row: 1002 | 09:00 | FG456HJ | XA777ZZ"));
            Assert.Equal(new[] { $"{Mario}|1002|010" }, Rows(s));
            s.Expect("row: 1002 | 09:00 | FG456HJ | XA777ZZ | " + Message(s, "1002"));
            // The status tap sent exactly one check for the trip, under the login name.
            Assert.Single(s.Store.Checks, c => c.TripNumber == "1002" && c.UserName == "mario.rossi");

            // Rows written meanwhile show after the toolbar refresh, and after pulling the list down.
            Insert(s, Mario, "1003", "000", DateTime.UtcNow);
            s.Tap("tool: Aggiorna");
            s.Expect("row: 1003");
            Insert(s, Mario, "2002", "999", DateTime.UtcNow);
            Pause();
            // The pull starts at the index the screen gives the 1003 row, and the reload must
            // bring in the 2002 row.
            s.Send("pull " + s.Number("row: 1003"));
            Assert.Contains("[icon F02D7 ", Status(s, "row: 2002"));
        }

        /// <summary>The app ignores a tap within 500 ms of the last command (its double-tap guard); a user is slower.</summary>
        static void Pause() => Thread.Sleep(600);

        /// <summary>
        /// Expects the history page to be open, then waits for the gate page before returning.
        /// </summary>
        static void OpenGateCheck(Session s)
        {
            s.Expect("=== Richieste di accesso");
            s.Tap("tap: FloatingButton");
            s.Expect("=== Accesso al varco");
        }

        static void Fill(Session s, string warehouse, string trip, string plate)
        {
            // The warehouse picker is answered by its display name, which then shows as a label.
            s.Tap("Seleziona il magazzino");
            s.Answer(warehouse, warehouse);
            s.Expect($"label: {warehouse}");
            s.Type("entry: [Numero viaggio]", trip);
            s.Type("entry: [Targa]", plate);
            // The typed plate is waited for on screen, quoted, before returning.
            s.Expect($"'{plate}'");
        }

        /// <summary>The line after a history row: its status icon.</summary>
        static string Status(Session s, string row)
        {
            // Waiting for the row first keeps FindIndex from returning -1, which would make the
            // method return the screen's first line.
            s.Expect(row);
            var screen = s.Screen;
            return screen[screen.FindIndex(l => l.Contains(row)) + 1];
        }

        /// <summary>Logs in once (the app makes its gate database), then stops the app so a test can write rows into it.</summary>
        static Session LoggedInAndStopped()
        {
            var s = new Session();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            // The app stays stopped, so callers must seed their rows and then call Start.
            s.Stop();
            return s;
        }

        /// <summary>
        /// Each helper opens its own connection to the gate database and disposes it.
        /// </summary>
        static SqliteConnection GateDb(Session s) => s.Database("draririx.gate.v1.db.ef");

        /// <summary>A history row as the app writes it (Insert in UTC).</summary>
        static void Insert(Session s, string user, string trip, string status, DateTime insert, DateTime? tripDate = null)
        {
            using var db = GateDb(s);
            var cmd = db.CreateCommand();
            // Insert is quoted in the column list because it is an SQL keyword.
            cmd.CommandText = "INSERT INTO AccessRequestHistory (UserName, TripNumber, WarehouseCode, TripDate, Status, Message, TrailerPlate, \"Insert\") " +
                "VALUES ($user, $trip, $warehouse, $tripDate, $status, $message, $plate, $insert)";
            cmd.Parameters.AddWithValue("$user", user);
            cmd.Parameters.AddWithValue("$trip", trip);
            cmd.Parameters.AddWithValue("$warehouse", "VR01");
            // A missing trip date has to be passed as DBNull.Value to be stored as NULL.
            cmd.Parameters.AddWithValue("$tripDate", (object)tripDate ?? DBNull.Value);
            cmd.Parameters.AddWithValue("$status", status);
            // The message is "Stato " plus the status, e.g. "Stato 030", which the history row
            // then shows.
            cmd.Parameters.AddWithValue("$message", "Stato " + status);
            // The trailer plate comes from the server's trip, or a fixed default when the server
            // has no such trip.
            cmd.Parameters.AddWithValue("$plate", s.Store.Data.Trips.FirstOrDefault(t => t.TripNumber == trip)?.TrailerPlate ?? "XA000AA");
            cmd.Parameters.AddWithValue("$insert", insert);
            cmd.ExecuteNonQuery();
        }

        /// <summary>The gate database's rows, oldest first, as "user|trip|status".</summary>
        static List<string> Rows(Session s)
        {
            using var db = GateDb(s);
            var cmd = db.CreateCommand();
            // Ordering by Id returns the rows in the order they were inserted.
            cmd.CommandText = "SELECT UserName, TripNumber, Status FROM AccessRequestHistory ORDER BY Id";
            var rows = new List<string>();
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
                rows.Add($"{reader.GetString(0)}|{reader.GetString(1)}|{reader.GetString(2)}");
            return rows;
        }

        /// <summary>The message the gate database holds for the trip.</summary>
        static string Message(Session s, string trip)
        {
            using var db = GateDb(s);
            var cmd = db.CreateCommand();
            cmd.CommandText = "SELECT Message FROM AccessRequestHistory WHERE TripNumber = $trip";
            cmd.Parameters.AddWithValue("$trip", trip);
            // When several rows hold the trip, ExecuteScalar returns the message of the first row
            // read.
            return (string)cmd.ExecuteScalar();
        }
    }
}
