/*
 * Manages tabs: AddTab registers a key together with a page factory that takes an int, and the
 * interface also offers fill-out checks.
 */
using MvvmHelpers;
using System;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel;

public interface ITabbedPageViewModel
{
    bool IsReadOnly { get; }
    void ClearAllTabs();
    /// <summary>
    /// P must derive from Page, and V must derive from the MvvmHelpers BaseViewModel.
    /// </summary>
    void AddTab<P, V>(string key, Func<int, P> funcPage) where P : Page where V : BaseViewModel;
    bool IsFilledOutAll();
    bool IsFilledOutBefore(int limitTabIndex);
}
