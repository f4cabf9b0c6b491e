/*
 * A named container whose LoaderAction builds an ActionChainController action; the filter defaults
 * to null.
 */
using MobileFramework.Engine.Utility;
using System;

namespace MobileFramework.DataContainer;

public interface IDataContainer
{
    void Flush();
    string Name { get; }
    Action<ActionChainController> LoaderAction(IContainerFilter filter = null);
}
