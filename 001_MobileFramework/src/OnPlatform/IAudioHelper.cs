namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Plays an audio file of the app package (DependencyService, through SoundService).
    /// </summary>
    public interface IAudioHelper
    {
    }
}
