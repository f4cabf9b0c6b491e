namespace MobileFramework.Engine.Utility
{
    /// <summary>
    /// How an ActionChain runs its actions: Async starts them all at once, Syncro starts each
    /// when the previous one completes, Pipe runs them one after another in the launch loop.
    /// </summary>
    public enum ActionChainLaunchMode
    {
        Pipe,
        Syncro,
        Async
    }

    /// <summary>
    /// A background service that repeats an action (CycleThreadBase).
    /// </summary>
    public interface ICycleThread
    {
    }

    /// <summary>
    /// File helpers held by AppEngine (FileUtilities).
    /// </summary>
    public interface IFileUtilities
    {
    }
}
