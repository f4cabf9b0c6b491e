using Plugin.SimpleAudioPlayer;
using Xamarin.Essentials;

namespace MobileFramework.Engine.Service
{
    /// <summary>
    /// Sounds of the app (SoundService).
    /// </summary>
    public interface ISoundService
    {
        ISimpleAudioPlayer CurrentPlayer { get; }
        ISimpleAudioPlayer CreateSimpleAudioPlayer();
        Beep Beep { get; }
    }

    /// <summary>
    /// Hands a request to another app of the phone (LaunchService).
    /// </summary>
    public interface ILaunchService
    {
        void MakeDialCall(string number);
        void SendEmailTo(string mailTo, string subject, string body);
        void SendEmail(EmailMessage message);
        void OpenDefaultBrowser(string url);
        void ApplicationSettings();
        void LocationSettings();
        void WiFiSettings();
    }

    /// <summary>
    /// The mask behind the loading dialog. It is cast to Acr.UserDialogs.MaskType, so the
    /// values shared with it keep its numbers; LIGHT50 and DARK20 (a light or dark veil) follow.
    /// </summary>
    public enum WaitingMaskType
    {
        None = 0,
        Clear = 1,
        Black = 2,
        Gradient = 3,
        LIGHT50 = 4,
        DARK20 = 5
    }
}
