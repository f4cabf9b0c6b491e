namespace MobileFramework.Design.Xamarin
{
    /// <summary>
    /// Android versions by API level, so a value compares directly with the device's SDK level.
    /// </summary>
    public enum BuildVersion
    {
        L5 = 21,
        M6 = 23,
        O8 = 26
    }
}
