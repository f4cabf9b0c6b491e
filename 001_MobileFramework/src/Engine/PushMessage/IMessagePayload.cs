namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// A push message as the platform received it.
    /// </summary>
    public interface IMessagePayload
    {
        string Id { get; }
        IAlert Alert { get; }
        string Sound { get; }
        bool UseSound { get; }
        int? Badge { get; }
        string Image { get; }
        ILocalData LocalData { get; }
        string ChannelId { get; }
    }
}
