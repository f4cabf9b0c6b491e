/*
 * Pairs a source list with a string item list and a settable Empty value.
 */
using System.Collections.Generic;

namespace MobileFramework.Core.Utility.Pickers;

public interface IPickerSupport<TSource>
{
    List<TSource> Source { get; }
    List<string> Items { get; }
    TSource Empty { get; set; }
}
