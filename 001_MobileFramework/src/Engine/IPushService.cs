namespace MobileFramework.Engine
{
    /// <summary>
    /// Marks the platform service that receives push messages and tokens.
    /// </summary>
    public interface IPushService
    {
    }
}
