using Android.App;
using Android.Graphics;
using MobileFramework.Droid.Main;

namespace MobileApp.Droid
{
    /// <summary>
    /// Receives the push messages and tokens of DrariRix.
    /// </summary>
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class PushService : FirebaseNotificationServiceBase
    {
        /// <summary>
        /// No icon of its own: the system one is used.
        /// </summary>
        public override int GetSmallIcon => 0;

        public override Bitmap GetLargeIcon => null;
    }
}
