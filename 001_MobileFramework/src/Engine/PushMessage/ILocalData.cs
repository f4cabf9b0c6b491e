namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// Data the device adds to a push message, such as an image read from a stream.
    /// </summary>
    public interface ILocalData
    {
    }
}
