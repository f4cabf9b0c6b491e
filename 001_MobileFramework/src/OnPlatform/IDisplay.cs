namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Screen of the device (DependencyService, through DeviceService): the drawable grid in
    /// device-independent units and the dots per inch of each axis (0 when unknown).
    /// </summary>
    public interface IDisplay
    {
        int DrawableGridWidth { get; }
        int DrawableGridHeight { get; }
        double Xdpi { get; }
        double Ydpi { get; }
    }
}
