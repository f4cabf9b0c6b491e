namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// The visible text of a push message; the title can be filled in after reading.
    /// </summary>
    public interface IAlert
    {
        string Title { get; set; }
        string Body { get; set; }
    }
}
