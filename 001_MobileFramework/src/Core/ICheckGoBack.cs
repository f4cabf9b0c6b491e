/*
 * Pairs a parameterless GoBackIf method with a settable CanClose predicate delegate.
 */
using System;

namespace MobileFramework.Core;

public interface ICheckGoBack
{
    void GoBackIf();
    Func<bool> CanClose { get; set; }
}
