using MobileFramework.Configuration;
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.Controller;
using System;
using System.Collections.Generic;

namespace MobileFramework.Database.Context
{
    /// <summary>
    /// The context controllers of the app, one per context type. Each controller registers itself
    /// when it is built (ContextControllerBase); a module's controller built with a null collection
    /// registers in AppEngine's collection, so it must be built after the engine started.
    /// </summary>
    public class DatabaseContextCollection : IDatabaseContextCollection
    {
        private readonly Dictionary<Type, object> managers = new Dictionary<Type, object>();

        public IAppContextController AppController { get; private set; }

        public IUserContextController UserController { get; private set; }

        /// <summary>
        /// Opens the app database (name and version from App.SQLite of the config) and prepares the
        /// user controller, whose database opens with OpenUserContext.
        /// </summary>
        public DatabaseContextCollection OpenDefaultContext()
        {
            var sqlite = Config.ConfigData.App.SQLite;
            AppController = new AppContextController(this, sqlite.AppDatabase, sqlite.AppDatabaseVersion);
            UserController = new UserContextController(this, AppController);
            return this;
        }

        /// <summary>
        /// A later registration of the same context type replaces the earlier one.
        /// </summary>
        public void Register<TContext>(IContextControllerBase<TContext> dbContectManager) where TContext : SQLiteDbContext
        {
            lock (managers)
            {
                managers[typeof(TContext)] = dbContectManager;
            }
        }

        /// <summary>
        /// Null when no controller of that context type is registered.
        /// </summary>
        public IContextControllerBase<TContext> GetContextManager<TContext>() where TContext : SQLiteDbContext
        {
            lock (managers)
            {
                managers.TryGetValue(typeof(TContext), out object manager);
                return manager as IContextControllerBase<TContext>;
            }
        }

        public UserDbContext OpenUserContext(string username)
        {
            return UserController.Open(username);
        }

        public void CloseUserContext()
        {
            UserController.Close();
        }
    }
}
