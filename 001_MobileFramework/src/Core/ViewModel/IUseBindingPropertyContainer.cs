/*
 * Binding-prefixed counterpart of IBindingPropertyContainer, with set, set-and-dirty, get and a
 * flush for the dirty flag.
 */
using MobileFramework.Core.Utility.Pickers;
using System.Runtime.CompilerServices;

namespace MobileFramework.Core.ViewModel;
public interface IUseBindingPropertyContainer
{
    void FlushBindingDirty();
    bool IsBindingDirty { get; }
    void BindingSet<T>(T value, [CallerMemberName] string propertyName = "");
    /// <summary>
    /// The picker overloads take an int value alongside the PickerSupportBase picker.
    /// </summary>
    void BindingSet<TSource>(PickerSupportBase<TSource> picker, int value, [CallerMemberName] string propertyName = "");
    void BindingSetAndDirty<T>(T value, [CallerMemberName] string propertyName = "");
    void BindingSetAndDirty<TSource>(PickerSupportBase<TSource> picker, int value, [CallerMemberName] string propertyName = "");
    /// <summary>
    /// Unlike IBindingPropertyContainer, this interface offers only the Get that has no default
    /// value.
    /// </summary>
    T BindingGet<T>([CallerMemberName] string propertyName = "");
}
