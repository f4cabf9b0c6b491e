namespace MobileFramework.Core.Utility
{
    /// <summary>
    /// Colours for icons; named by the platform designer, which sets none yet.
    /// </summary>
    public static class AwesomeColors
    {
    }
}
