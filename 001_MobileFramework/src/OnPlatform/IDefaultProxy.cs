namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// The system proxy for a destination (DefaultProxy).
    /// </summary>
    public interface IDefaultProxy
    {
    }
}
