/*
 * Stores binding property values by name and tracks a dirty state that can be read through
 * IsDirty.
 */
using MobileFramework.Core.Utility.Pickers;
using System.Runtime.CompilerServices;

namespace MobileFramework.Core.Utility.Binder;

public interface IBindingPropertyContainer
{
    bool IsDirty { get; }
    /// <summary>
    /// Through CallerMemberName, Set and Get called inside a property accessor receive that
    /// property's name automatically.
    /// </summary>
    void Set<T>(T value, [CallerMemberName] string propertyName = "");
    void Set<TSource>(PickerSupportBase<TSource> picker, int value, [CallerMemberName] string propertyName = "");
    void SetAndDirty<T>(T value, [CallerMemberName] string propertyName = "");
    void SetAndDirty<TSource>(PickerSupportBase<TSource> picker, int value, [CallerMemberName] string propertyName = "");
    T Get<T>([CallerMemberName] string propertyName = "");
    /// <summary>
    /// This Get overload takes a default value; the other overload has none.
    /// </summary>
    T Get<T>(T defaultValue, [CallerMemberName] string propertyName = "");
    void Dirty(bool value = true);
    void FlushDirty();
}
