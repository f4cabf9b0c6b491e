namespace MobileFramework.App.Loader
{
    /// <summary>
    /// Marker of the page shown while the app starts (AppLoaderPage).
    /// </summary>
    public interface IAppLoaderPage
    {
    }
}
