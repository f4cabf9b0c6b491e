/*
 * Provides a cache of JSON-serialized objects, built once and bound to the app database and the
 * user database. WriteData inserts or replaces a row with a read limit and an expiry time computed
 * from the current time. ReadValidDeserializedDataByKey treats expired rows as missing, counts
 * each read, and deserializes the stored JSON. Both methods log failures instead of passing them
 * to the caller, and a failed read returns default(T).
 */
using System;
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Database.EntityService
{
    public class AppDataCacheEntityService : DataCacheEntityServiceBase<AppDbContext>, IAppDataCacheEntityService
    {
        public AppDataCacheEntityService(AppDbContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Chains with default, passing a null context to the base constructor.
        /// </summary>
        public AppDataCacheEntityService()
            : this(default)
        {
        }
    }

    public class UserDataCacheEntityService : DataCacheEntityServiceBase<UserDbContext>, IUserDataCacheEntityService
    {
        public UserDataCacheEntityService(UserDbContext context)
            : base(context)
        {
        }

        public UserDataCacheEntityService()
            : this(default)
        {
        }
    }

    public abstract class DataCacheEntityServiceBase<TContext> : EntityServiceBase<DataCacheEntity, TContext>, IDataCacheEntityService<TContext>
        where TContext : SQLiteDbContext
    {
        public DataCacheEntityServiceBase(TContext context) : base(context)
        {
        }

        /// <summary>
        /// With the defaults, data written at 12:00 expires at 12:10 and has a read limit of 5. The
        /// factory runs only when UpdateOrInsert asks for a new entity.
        /// </summary>
        public void WriteData(string key, object value, int readLimit = 5, int expireMinute = 10)
        {
            try
            {
                this.UpdateOrInsert(key, () =>
                {
                    var dateTimeNow = DateTime.Now;
                    // Expiry uses local time, as does Insert.
                    var dateTimeWhen = dateTimeNow.AddMinutes(expireMinute);

                    try
                    {
                        return new DataCacheEntity{
                            Key = key,
                            ReadCounter = 0,
                            ReadLimit = readLimit,
                            Expire = dateTimeWhen,
                            SerializedData = Newtonsoft.Json.JsonConvert.SerializeObject(value),
                            Insert = dateTimeNow
                        };
                    }
                    catch (Exception e)
                    {
                        this.LogError(() => "Error in serialization data", e);
                        // A serialization failure is logged here, rethrown, and logged again by
                        // the outer catch below. It does not leave WriteData.
                        throw e;
                    }
                });
            }
            catch (Exception e)
            {
                this.LogError(() => "Error in DataCache.WriteData", e);
            }
        }

        public T ReadValidDeserializedDataByKey<T>(string key)
        {
            try
            {
                var data = this.Repository.Find(key);
                // An expired row is treated the same as a missing one, so the caller gets
                // default(T) and cannot tell the two apart.
                if (data != null && data.IsExpired)
                    data = null;

                if (data == null)
                    return default(T);

                // The counter is raised and saved before deserializing, so a read counts even when
                // deserialization then fails.
                data.ReadCounter++;
                SaveChanges();

                try
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(data.SerializedData);
                }
                catch (Exception e)
                {
                    this.LogError(() => "Error in deserialization data", e);
                    throw e;
                }
            }
            catch (Exception e)
            {
                LogError(() => "Error in DataCache.ReadValidDeserializedDataByKey", e);
                // Lookup, save and deserialization errors all end here, and each returns
                // default(T).
                return default(T);
            }
        }
    }
}
