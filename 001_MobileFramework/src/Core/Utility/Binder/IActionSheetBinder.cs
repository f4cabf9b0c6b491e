/*
 * Exposes read-only binding state for an action-sheet selector, grouped into editor flags,
 * data-provider counts and flags, and three commands for select, reset and search.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Binder;

public interface IActionSheetBinder
{
    // Editor
    bool IsEnabled { get; }
    bool DirtyEnabled { get; }
    bool IsSelected { get; }
    bool IsEmpty { get; }
    bool IsDataVisible { get; }
    string DataLabel { get; }
    bool IsPlaceholderVisible { get; }
    string Placeholder { get; }

    // Providers
    bool DataHasOne { get; }
    bool DataEmpty { get; }
    int DataCount { get; }
    bool IsDynamicSearchEnabled { get; }
    bool IsDynamicFilterApplied { get; }

    // Command
    Command SelectCommand { get; }
    Command ResetCommand { get; }
    Command SearchCommand { get; }
}
