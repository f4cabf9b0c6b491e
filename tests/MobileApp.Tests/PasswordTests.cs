/*
 * Tests the forced password change of a user flagged for it at login. Entries are told apart by
 * their position among the ones labelled empty, with 1 for the old password, 2 for the new one and
 * 3 for its confirmation. The checks cover the page, the server's stored password and flag, and
 * the refusals from both the phone and the server.
 */
using Xunit;

namespace MobileApp.Tests
{
    public class PasswordTests
    {
        [Fact]
        public void ForcedChangeOpensAtLoginAndTheNewPasswordWorksNextTime()
        {
            using var s = new Session();
            s.Login("luca.bianchi", "Primo#Accesso1");
            s.Expect("label: luca.bianchi");
            // The change page opens before the server creates any session.
            Assert.Empty(s.Store.Sessions);
            // the old password comes pre-filled from the login
            s.Type("entry: []", "Nuova#Pass1", 2);
            s.Type("entry: []", "Nuova#Pass1", 3);
            s.Tap("button: OK");
            s.Expect("=== Accesso ===");
            var user = s.Store.FindUser("luca.bianchi");
            // The server now holds the new password and has cleared the forced change.
            Assert.Equal("Nuova#Pass1", user.Password);
            Assert.False(user.MustChangePassword);

            // Logging in again with the new password reaches the main screen and creates a
            // session.
            s.Login("luca.bianchi", "Nuova#Pass1");
            s.Expect("=== Richieste di accesso");
            Assert.Contains(s.Store.Sessions.Values, x => x.UserName == "luca.bianchi");
        }

        [Fact]
        public void ForcedChangeShowsWhyANewPasswordIsRefused()
        {
            using var s = new Session();
            s.Login("luca.bianchi", "Primo#Accesso1");
            s.Expect("label: luca.bianchi");

            // confirmation differing from the new password: checked on the phone
            s.Type("entry: []", "Nuova#Pass1", 2);
            s.Type("entry: []", "Nuova#Pass2", 3);
            s.Tap("button: OK");
            // A confirmation that differs from the new password is refused on the phone with an
            // alert.
            s.Answer("Le password non coincidono", "1");

            // a rule of the server not met
            s.Type("entry: []", "nuovapass1", 2);
            s.Type("entry: []", "nuovapass1", 3);
            s.Tap("button: OK");
            // With no upper-case letter, the server refuses the new password and its message is
            // shown.
            s.Answer("The password must contain an upper-case letter", "1");

            // a wrong old password
            s.Type("entry: []", "Sbagliata#1", 1);
            s.Type("entry: []", "Nuova#Pass1", 2);
            s.Type("entry: []", "Nuova#Pass1", 3);
            s.Tap("button: OK");
            // The old password entry, filled at login, is overwritten here, and the server rejects
            // it.
            s.Answer("Current password not valid", "1");

            s.Expect("label: luca.bianchi");
            var user = s.Store.FindUser("luca.bianchi");
            // None of the three refusals changed the stored password or the forced flag, and the
            // page stays open.
            Assert.Equal("Primo#Accesso1", user.Password);
            Assert.True(user.MustChangePassword);
        }
    }
}
