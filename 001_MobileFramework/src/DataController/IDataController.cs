/*
 * Exposes a loader delegate that takes an ActionChainController.
 */
using MobileFramework.Engine.Utility;
using System;

namespace MobileFramework.DataController;

public interface IDataController
{
    Action<ActionChainController> LoaderAction { get; }
}
