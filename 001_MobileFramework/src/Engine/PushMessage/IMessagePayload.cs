namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// A push message as the platform received it.
    /// </summary>
    public interface IMessagePayload
    {
        IAlert Alert { get; }
    }
}
