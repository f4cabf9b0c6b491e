/*
 * Provides typed helpers over the key-value dictionary table, built once and bound to the app
 * database and the user database. Rows are grouped by a Group string. Fixed group names select
 * device info, authentication data, and last-update times. Last-update entries are written as
 * DateTime values in the "last.update" group and read back through DictionaryEntity.DateTimeValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Utility;

namespace MobileFramework.Database.EntityService
{
    public class AppDictionaryEntityService : DictionaryEntityServiceBase<AppDbContext>, IAppDictionaryEntityService
    {
        public AppDictionaryEntityService(AppDbContext context)
            : base(context)
        {
        }

        public AppDictionaryEntityService()
            : this(default)
        {
        }
    }

    public class UserDictionaryEntityService : DictionaryEntityServiceBase<UserDbContext>, IUserDictionaryEntityService
    {
        public UserDictionaryEntityService(UserDbContext context)
            : base(context)
        {
        }

        public UserDictionaryEntityService()
            : this(default)
        {
        }
    }

    public abstract class DictionaryEntityServiceBase<TContext> : EntityServiceBase<DictionaryEntity, TContext>, IDictionaryEntityService<TContext> 
        where TContext : Context.SQLite.SQLiteDbContext
    {
        protected DictionaryEntityServiceBase(TContext context)
            : base(context)
        {
        }

        public List<DictionaryEntity> GetGroupList(string group)
        {
            // Matches the group exactly. A null group matches only rows whose Group is null.
            return this.Find(x => x.Group == group).ToList();
        }

        public List<DictionaryEntity> GetDeviceInfoList()
        {
            return this.GetGroupList("device");
        }

        public List<DictionaryEntity> GetAuthenticationList()
        {
            return this.GetGroupList("auth");
        }

        public void ResetAllLastUpdate()
        {
            // Removes every last-update row, so GetLastUpdate returns null for those keys until
            // they are set again.
            DeleteBulk(x => x.Group == "last.update");
        }

        public void SetLastUpdate(string key, DateTime? value = null)
        {
            // A missing value means "now" in local time. The DictionaryEntity constructor then
            // stores it through its DateTime overload, tagged DateTime.
            if (!value.HasValue) value = DateTime.Now;

            UpdateOrInsert(key, () =>
            {
                return new DictionaryEntity(key, value.Value, "last.update");
            });
        }

        public DateTime? GetLastUpdate(string key)
        {
            var row = FindByKey(key);
            // Returns null when the key is absent. If the row exists but is not tagged DateTime,
            // it returns DateTime.MinValue instead.
            return row?.DateTimeValue;
        }
    }
}
