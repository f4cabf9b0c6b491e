/*
 * Stores typed preferences as dictionary entries, one row per key, through a context controller.
 * Each call prefixes the key with "pref.", gets a fresh context and service from the controller's
 * NewContext overloads, and lets it be disposed when done, so nothing is cached between calls.
 * Setters insert an entry in the preference group or update the existing one. Getters return the
 * stored value or the caller's default.
 */
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService;
using MobileFramework.Database.EntityService.Dictionary;

namespace MobileFramework.Database.EntityService.Preferences
{
    /// <summary>
    /// TService is what the controller constructs from a TContext for each call; the interface is
    /// declared over IDictionaryEntityService&lt;TContext&gt;, which TService implements.
    /// </summary>
    public abstract class PreferencesBase<TContext, TService> : IPreferences<TContext, IDictionaryEntityService<TContext>>
        where TContext : SQLiteDbContext
        where TService : IDictionaryEntityService<TContext>
    {
        private readonly IContextControllerBase<TContext> Controller;

        public PreferencesBase(IContextControllerBase<TContext> controller)
        {
            Controller = controller;
        }

        /// <summary>
        /// Deletes by group, not by the "pref." prefix, so every entry in the "preference" group
        /// goes, whatever its key.
        /// </summary>
        public void Clear()
        {
            Controller.NewContext<TService>(service =>
            {
                service.DeleteBulk(x => x.Group == "preference");
            });
        }

        /// <summary>
        /// Example: "theme" becomes "pref.theme", which keeps preference keys apart from standard
        /// keys such as "auth.token".
        /// </summary>
        private string _buildKey(string key)
        {
            string rkey = "pref." + key;

            return rkey;
        }

        public void Remove(string key)
        {
            key = _buildKey(key);
            Controller.NewContext<TService>(service =>
            {
                service.DeleteByKey(key);
            });
        }

        /// <summary>
        /// Lookup and insert or update run in one context. If the controller is not opened, nothing
        /// is written and no error is raised.
        /// </summary>
        public void Set(string key, bool value)
        {
            key = _buildKey(key);
            Controller.NewContext<TService>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    service.Insert(new DictionaryEntity(key, value, DictionaryStandardGroup.PREFERENCE));
                }
                else
                {
                    entity.SetValue(value);
                    service.Update(entity);
                }
            });
        }

        /// <summary>
        /// If the controller is not opened, NewContext returns default(bool), so the result is
        /// false whatever defaultValue is.
        /// </summary>
        public bool Get(string key, bool defaultValue)
        {
            key = _buildKey(key);

            var result = Controller.NewContext<TService, bool>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    return defaultValue;
                }
                else
                {
                    // BoolValue is returned as stored, with no fallback to defaultValue.
                    return entity.BoolValue;
                }
            });

            return result;
        }

        public void Set(string key, string value)
        {
            key = _buildKey(key);
            Controller.NewContext<TService>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    service.Insert(new DictionaryEntity(key, value, DictionaryStandardGroup.PREFERENCE));
                }
                else
                {
                    entity.SetValue(value);
                    service.Update(entity);
                }
            });
        }

        /// <summary>
        /// If the controller is not opened, the result is null rather than defaultValue.
        /// </summary>
        public string Get(string key, string defaultValue)
        {
            key = _buildKey(key);

            var result = Controller.NewContext<TService, string>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    return defaultValue;
                }
                else
                {
                    return entity.StringValue;
                }
            });

            return result;
        }

        public void Set(string key, int value)
        {
            key = _buildKey(key);
            Controller.NewContext<TService>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    service.Insert(new DictionaryEntity(key, value, DictionaryStandardGroup.PREFERENCE));
                }
                else
                {
                    entity.SetValue(value);
                    service.Update(entity);
                }
            });
        }

        /// <summary>
        /// If the controller is not opened, the result is 0 rather than defaultValue.
        /// </summary>
        public int Get(string key, int defaultValue)
        {
            key = _buildKey(key);

            var result = Controller.NewContext<TService, int>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    return defaultValue;
                }
                else
                {
                    // An existing entry whose IntValue is null also yields defaultValue rather
                    // than zero.
                    return entity.IntValue ?? defaultValue;
                }
            });

            return result;
        }

        public void Set(string key, decimal value)
        {
            key = _buildKey(key);
            Controller.NewContext<TService>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    service.Insert(new DictionaryEntity(key, value, DictionaryStandardGroup.PREFERENCE));
                }
                else
                {
                    entity.SetValue(value);
                    service.Update(entity);
                }
            });
        }

        /// <summary>
        /// If the controller is not opened, the result is 0 rather than defaultValue.
        /// </summary>
        public decimal Get(string key, decimal defaultValue)
        {
            key = _buildKey(key);

            var result = Controller.NewContext<TService, decimal>(service =>
            {
                DictionaryEntity entity = service.FindByKey(key);
                if (entity == null)
                {
                    return defaultValue;
                }
                else
                {
                    // An existing entry whose DecimalValue is null yields defaultValue.
                    return entity.DecimalValue ?? defaultValue;
                }
            });

            return result;
        }
    }
}
