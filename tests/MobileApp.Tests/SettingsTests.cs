using System.Linq;
using Xunit;

namespace MobileApp.Tests
{
    /// <summary>The settings page: theme, language, the system's settings of the app.</summary>
    public class SettingsTests
    {
        // The login page's settings icon; its icons take the theme's default action colour (light #616161, dark #B0BEC5).
        const string LoginSettings = "[icon F08BB ";
        const string DarkIcons = "[icon F08BB #FFB0BEC5]";

        [Fact]
        public void DarkThemeIsAppliedAndKeptAcrossARestart()
        {
            using var s = new Session();
            s.Expect("[icon F08BB #FF616161]");
            s.Login("mario.rossi", "Autista#2024");
            s.Expect("=== Richieste di accesso");
            s.Send("menu");
            s.Tap("row: Settings");
            s.Tap("label: tema di sistema");
            s.Answer("[sheet] Tema", "tema dark");
            s.Expect("label: tema dark");
            Assert.Equal("3", s.Preference("USER_THEME"));

            // Pages built from now on take the dark theme: the login page after logout, and after a restart.
            s.Send("menu");
            s.Tap("row: Logout");
            s.Expect(DarkIcons);
            s.Restart();
            s.Expect(DarkIcons);
        }

        [Fact]
        public void LanguageFromTheLoginSettingsIsUsedAtTheNextStartAndAppSettingsOpen()
        {
            using var s = new Session();
            s.Tap(LoginSettings);
            s.Tap("[icon F0951 ");
            Assert.True(s.Sees("[intent] android.settings.APPLICATION_DETAILS_SETTINGS package:", log: true));

            // Declined: the language stays the system's.
            s.Tap("label: Automatica");
            s.Answer("[sheet] Lingua", "Italiano (Italia)");
            s.Answer("L'APPLICAZIONE DEVE ESSERE RIAVVIATA", "No, grazie");
            Assert.True(Session.Until(() => !s.Screen.Any(l => l.StartsWith("[alert]")), 10));
            Assert.Null(s.Preference("USER_CULTURE"));

            // Confirmed: the app closes; the next start takes the choice as the user's language.
            s.Tap("label: Italiano (Italia)");
            s.Answer("[sheet] Lingua", "Italiano (Italia)");
            s.Answer("L'APPLICAZIONE DEVE ESSERE RIAVVIATA", "Conferma");
            Assert.True(s.Sees("[process killed]", log: true));
            s.Restart();
            s.Tap("[icon F02FD ");
            s.Expect("=== Informazioni ===");
            s.Expect("label: Italiano (Italia)");
        }
    }
}
