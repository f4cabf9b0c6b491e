/*
 * Tests the flyout menu of a logged-in user. The helper Menu opens it, waits for it and taps an
 * entry. The tests check navigation, the avatar choice kept across a restart, the header refreshed
 * from the server at each return to the main screen, and the privacy page reached both before and
 * after login.
 */
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>The flyout menu of the logged user: its entries, the avatar, the user information in its header, privacy.</summary>
    public class MenuTests
    {
        const string Home = "=== Richieste di accesso";

        /// <summary>
        /// Opens the flyout and waits for it before tapping, so the tap never lands on the page
        /// behind.
        /// </summary>
        static void Menu(Session s, string entry)
        {
            s.Send("menu");
            s.Expect("=== Menu ===");
            s.Tap(entry);
        }

        [Fact]
        public void MenuEntriesNavigateAndTheAvatarSexIsKeptAcrossARestart()
        {
            using var s = new Session();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect(Home);
            Menu(s, "row: Settings");
            s.Expect("=== Impostazioni ===");
            Menu(s, "row: Informazioni");
            s.Expect("=== Informazioni ===");
            Menu(s, "row: Home");
            s.Expect(Home);

            // Male (default) -> Female -> Anonymous, kept in the user's preferences.
            s.Send("menu");
            // Two taps on the avatar icons move it two steps, and the third icon must still show
            // after the restart.
            s.Tap("[icon F0643 ");
            s.Tap("[icon F1077 ");
            s.Expect("[icon F169D ");
            s.Restart();
            s.Expect(Home);
            s.Send("menu");
            s.Expect("[icon F169D ");

            s.Tap("row: Logout");
            s.Expect("=== Accesso ===");
        }

        [Fact]
        public void UserInformationIsLoadedAtEachReturnToTheMainScreenAndAFailureIsAlerted()
        {
            using var s = new Session();
            s.Login("mario.rossi", "Autista#2024");
            s.Expect(Home);
            s.Send("menu");
            s.Expect("label: Trasporti Rossi Srl");
            s.Expect("label: mario.rossi@example.com");

            var user = s.Store.FindUser("mario.rossi");
            // The user is changed on the server only; the restart must show the new values in the
            // header.
            user.BusinessName = "Rossi Autotrasporti";
            user.Email = "m.rossi@example.com";
            s.Restart();
            s.Expect(Home);
            s.Send("menu");
            s.Expect("label: Rossi Autotrasporti");
            s.Expect("label: m.rossi@example.com");

            // The server no longer knows the user: its message is shown, the main screen opens all the same.
            user.UserName = "mario.rossi.old";
            s.Restart();
            s.Answer("User not found", "1");
            s.Expect(Home);
        }

        [Fact]
        public void PrivacyShowsThePrivacyPageFromTheLoginAndFromTheMenu()
        {
            // The same page is expected from the icon on the login page and, after login, from the
            // menu.
            const string page = "web: https://privacy.vendor.example/Quasania/";
            using var s = new Session();
            s.Tap("[icon F15A8 ");
            s.Expect(page);
            // Going back returns to the login page, so the login below can proceed.
            s.Send("back");
            s.Login("mario.rossi", "Autista#2024");
            s.Expect(Home);
            Menu(s, "row: Privacy e condizioni");
            s.Expect(page);
        }
    }
}
