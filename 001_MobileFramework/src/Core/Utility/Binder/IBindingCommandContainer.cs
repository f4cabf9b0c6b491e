/*
 * Creates Command objects for bindings from Action or Action<object> delegates, optionally with a
 * required tap count.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Binder;

public interface IBindingCommandContainer
{
    /// <summary>
    /// propertyName carries CallerMemberName, so a call inside a property named SaveCommand
    /// receives "SaveCommand" without passing it.
    /// </summary>
    Command BindedCommand(Action action, [CallerMemberName] string propertyName = "");

    Command BindedCommand(int numberOfTapsRequired, Action execute, [CallerMemberName] string propertyName = "");

    Command BindedCommand(Action<object> action, [CallerMemberName] string propertyName = "");

    Command BindedCommand(int numberOfTapsRequired, Action<object> execute, [CallerMemberName] string propertyName = "");
}
