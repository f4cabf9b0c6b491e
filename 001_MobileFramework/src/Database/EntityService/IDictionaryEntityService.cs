/*
 * Dictionary entity service: it lists entries by group, device info or authentication, and reads
 * or sets a nullable last-update time per key.
 */
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using System;
using System.Collections.Generic;

namespace MobileFramework.Database.EntityService;

public interface IDictionaryEntityService<TContext> : IEntityService<DictionaryEntity, TContext> where TContext : SQLiteDbContext
{
    List<DictionaryEntity> GetGroupList(string group);
    List<DictionaryEntity> GetDeviceInfoList();
    List<DictionaryEntity> GetAuthenticationList();
    void ResetAllLastUpdate();
    /// <summary>
    /// value defaults to default(DateTime?), which is null.
    /// </summary>
    void SetLastUpdate(string key, DateTime? value = default);
    DateTime? GetLastUpdate(string key);
}
