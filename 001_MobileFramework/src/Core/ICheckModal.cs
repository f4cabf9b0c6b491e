/*
 * Describes modal page state: a flag for being opened as modal, a settable CanClose predicate, and
 * an AfterModalClose callback that takes an object.
 */
using System;

namespace MobileFramework.Core;

public interface ICheckModal
{
    Action<object> AfterModalClose { get; set; }
    bool IsOpenedAsModal { get; set; }
    void ModalCloseAsyncIf();
    Func<bool> CanClose { get; set; }
    bool InternalAutomaticAddModalCloseButton { get; set; }
}
