using System;

namespace MobileFramework.Engine.TypeEnum
{
    /// <summary>
    /// Why ContentPageEngine.DrawInterface is called; values combine.
    /// </summary>
    [Flags]
    public enum SizeAllocatedChangeFlag
    {
        None = 0,
        InitialLoad = 1,
        // A drawing on appearing (or at the first layout) sizes the page from nothing: both sides change.
        OnAppearingFirst = 2 | BothChanged,
        WidthChanged = 4,
        HeightChanged = 8,
        BothChanged = WidthChanged | HeightChanged,
        Debug = 16
    }

    /// <summary>
    /// The push service a registration belongs to; numbered as Configuration.Scenario
    /// (Google, Huawei).
    /// </summary>
    public enum ChannelType
    {
        FCM = 2,
        HMS = 3
    }
}
