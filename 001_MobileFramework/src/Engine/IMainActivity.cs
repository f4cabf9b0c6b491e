namespace MobileFramework.Engine
{
    /// <summary>
    /// Marks the platform's main activity, the one that hosts the app.
    /// </summary>
    public interface IMainActivity
    {
    }
}
