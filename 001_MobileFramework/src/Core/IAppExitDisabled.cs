namespace MobileFramework.Core
{
    /// <summary>
    /// Marker of the pages on which the back button does not leave the app.
    /// </summary>
    public interface IAppExitDisabled
    {
    }
}
