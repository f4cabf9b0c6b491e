namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Platform touches on the page being shown (PageHelper).
    /// </summary>
    public interface IPageHelper
    {
    }
}
