/*
 * Exposes an IsOn flag with check and set-off operations; delay and timeout both default to 0.
 */
using System;

namespace MobileFramework.Core.Utility;

public interface IDoubleClick
{
    bool IsOn { get; }
    bool Check(bool value = true);
    bool Check(Action actionTrue);
    void SetOff(int delay = 0);
    void CheckAutoSetOff(Action action, int timeout = 0);
}
