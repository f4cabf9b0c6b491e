/*
 * Builds Command objects from delegates; unlike IBindingCommandContainer, it adds generic
 * Action<T> overloads.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel;

public interface IUseBindingCommandContainer
{
    Command BindedCommand(Action action, [CallerMemberName] string propertyName = "");

    /// <summary>
    /// In every overload, propertyName defaults through CallerMemberName to the name of the calling
    /// member.
    /// </summary>
    Command BindedCommand(int numberOfTapsRequired, Action action, [CallerMemberName] string propertyName = "");

    Command BindedCommand(Action<object> action, [CallerMemberName] string propertyName = "");

    /// <summary>
    /// The generic overloads let the handler take a typed parameter T instead of object.
    /// </summary>
    Command BindedCommand<T>(Action<T> action, [CallerMemberName] string propertyName = "");

    Command BindedCommand(int numberOfTapsRequired, Action<object> action, [CallerMemberName] string propertyName = "");

    Command BindedCommand<T>(int numberOfTapsRequired, Action<T> action, [CallerMemberName] string propertyName = "");
}
