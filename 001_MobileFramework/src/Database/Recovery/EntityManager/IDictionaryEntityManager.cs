/*
 * Recovery dictionary manager with the same group and last-update operations as the v2 service,
 * but ResetAllLastUpdate reports through a responseOk callback and an optional onError callback.
 */
using MobileFramework.Database.Recovery.Entity.v1;
using System;
using System.Collections.Generic;

namespace MobileFramework.Database.Recovery.EntityManager;

public interface IDictionaryEntityManager
{
    List<DictionaryEntity> GetGroupList(string group);
    List<DictionaryEntity> GetDeviceInfoList();
    List<DictionaryEntity> GetAuthenticationList();
    void ResetAllLastUpdate(Action responseOk, Action<Exception> onError = null);
    void SetLastUpdate(string key, DateTime? value = default);
    DateTime? GetLastUpdate(string key);
}
