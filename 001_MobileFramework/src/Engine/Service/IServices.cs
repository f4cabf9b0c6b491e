namespace MobileFramework.Engine.Service
{
    /// <summary>
    /// Sounds of the app (SoundService).
    /// </summary>
    public interface ISoundService
    {
        Beep Beep { get; }
    }

    /// <summary>
    /// Hands a request to another app of the phone (LaunchService).
    /// </summary>
    public interface ILaunchService
    {
        void ApplicationSettings();
    }

    /// <summary>
    /// The mask behind the loading dialog. It is cast to Acr.UserDialogs.MaskType, so the
    /// values shared with it keep its numbers; LIGHT50 and DARK20 (a light or dark veil) follow.
    /// </summary>
    public enum WaitingMaskType
    {
        None = 0,
        Clear = 1,
        LIGHT50 = 4,
        DARK20 = 5
    }
}
