using MobileFramework.Configuration;
using MobileFramework.Database.Context;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService;
using MobileFramework.Database.EntityService.Preferences;
using System;

namespace MobileFramework.Database.Controller
{
    /// <summary>
    /// Opens the database of one user at a time. The app database's DatabaseCatalog maps each
    /// username to its database name; a user seen for the first time gets a new name there, so a
    /// username never becomes part of a file name. A null username (after logout) has a database
    /// of its own too, so nothing is written into the last user's database.
    /// </summary>
    public class UserContextController : ContextControllerBase<UserDbContext>, IUserContextController
    {
        private readonly IAppContextController appController;

        public UserContextController(IDatabaseContextCollection collection, IAppContextController appController) : base(collection)
        {
            this.appController = appController;

            Preferences = new UserPreferences(this);
        }

        public CatalogEntity ActualCatalog { get; private set; }

        public string Username { get; private set; }

        public bool IsOpen => DefaultContext != null;

        public bool IsClose => !IsOpen;

        /// <summary>
        /// Closes the database open now, then opens (or creates) the user's one, named for example
        /// "mobileapp.user.&lt;id&gt;.v1.db.ef" with the user database version of the config.
        /// </summary>
        public UserDbContext Open(string username)
        {
            Close();

            var key = (username ?? "").ToLowerInvariant();
            var catalog = appController.NewContext<CatalogEntityService, CatalogEntity>(service =>
            {
                var entity = service.FindByKey(key);
                if (entity == null)
                {
                    entity = new CatalogEntity
                    {
                        Username = key,
                        DatabaseName = appController.Name + ".user." + Guid.NewGuid().ToString("N")
                    };
                    service.Insert(entity);
                }
                return entity;
            });

            var context = OpenDatabase(catalog.DatabaseName, Config.ConfigData.App.SQLite.UserDatabaseVersion);
            ActualCatalog = catalog;
            Username = username;
            logger.Info(() => "User database '" + File + "' opened");
            return context;
        }

        public void Close()
        {
            CloseDefaultContext();
            ActualCatalog = null;
            Username = null;
        }

        public void DataCacheContext(Action<IUserDataCacheEntityService> action)
        {
            NewContext<UserDataCacheEntityService>(action);
        }

        public TResult DataCacheContext<TResult>(Func<IUserDataCacheEntityService, TResult> action)
        {
            return NewContext<UserDataCacheEntityService, TResult>(action);
        }

        public void DictionaryContext(Action<IUserDictionaryEntityService> action)
        {
            NewContext<UserDictionaryEntityService>(action);
        }

        public TResult DictionaryContext<TResult>(Func<IUserDictionaryEntityService, TResult> action)
        {
            return NewContext<UserDictionaryEntityService, TResult>(action);
        }

        public IUserPreferences Preferences { get; private set; }
    }
}
