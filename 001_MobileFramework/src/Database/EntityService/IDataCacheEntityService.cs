/*
 * Cache entity service: WriteData stores a value under a key, with readLimit defaulting to 5 and
 * expireMinute to 10, and reads deserialize to T.
 */
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Database.EntityService;

public interface IDataCacheEntityService<TContext> : IEntityService<DataCacheEntity, TContext> where TContext : SQLiteDbContext
{
    void WriteData(string key, object value, int readLimit = 5, int expireMinute = 10);
    T ReadValidDeserializedDataByKey<T>(string key);
}
