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
        ICycleThread StartService();
        void StopService();
    }

    /// <summary>
    /// File helpers held by AppEngine (FileUtilities).
    /// </summary>
    public interface IFileUtilities
    {
        string SaveFileFromBlob(string path, string fileName, string blobData);
        string NormalizeFileName(string filename);
    }
}
