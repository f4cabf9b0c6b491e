/*
 * A read-only registration DateTime plus four device identifier strings.
 */
using System;

namespace MobileFramework.Engine;

public interface IAppDeviceInfo
{
    DateTime Registration { get; }

    string GetDeviceId { get; }
    string GetDeviceIdRandom { get; }
    string DeviceUUId { get; }
    string AzureDeviceUUIdTag { get; }
}
