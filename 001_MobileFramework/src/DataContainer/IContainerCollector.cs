/*
 * Collects data containers in a string-keyed dictionary, with Add and FlushAll operations.
 */
using System.Collections.Generic;

namespace MobileFramework.DataContainer;

public interface IContainerCollector
{
    IDictionary<string, IDataContainer> List { get; }

    void Add(IDataContainer dataContainer);

    void FlushAll();
}
