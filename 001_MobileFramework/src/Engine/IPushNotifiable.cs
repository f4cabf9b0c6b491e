using MobileFramework.Engine.PushMessage;

namespace MobileFramework.Engine
{
    /// <summary>
    /// Something on screen (the main activity) that wants each push message as it arrives.
    /// </summary>
    public interface IPushNotifiable
    {
        void OnMessageReceived(IMessagePayload payload);
    }
}
