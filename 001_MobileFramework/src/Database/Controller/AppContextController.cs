/*
 * Opens the application database when constructed and gives typed entry points for the message,
 * data-cache and dictionary entity services. Each entry point passes the caller's delegate to the
 * inherited NewContext together with a concrete service type. One form takes an action; the other
 * takes a function and returns its result.
 */
using MobileFramework.Database.Context;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService;
using MobileFramework.Database.EntityService.Preferences;

using System;

namespace MobileFramework.Database.Controller
{
    public class AppContextController : ContextControllerBase<AppDbContext>, IAppContextController
    {
        /// <summary>
        /// OpenDatabase runs before AppPreferences is created with this controller, so the
        /// preferences object receives a controller whose database has already been opened.
        /// </summary>
        public AppContextController(IDatabaseContextCollection collection, string name, int version, bool migrate = false) : base(collection)
        {
            OpenDatabase(name, version, migrate);

            Preferences = new AppPreferences(this);
        }

        public void MessageContext(Action<IMessageEntityService> action)
        {
            NewContext<MessageEntityService>(action);
        }

        public TResult MessageContext<TResult>(Func<IMessageEntityService, TResult> action)
        {
            return NewContext<MessageEntityService, TResult>(action);
        }

        public void DataCacheContext(Action<IAppDataCacheEntityService> action)
        {
            NewContext<AppDataCacheEntityService>(action);
        }

        public TResult DataCacheContext<TResult>(Func<IAppDataCacheEntityService, TResult> action)
        {
            return NewContext<AppDataCacheEntityService, TResult>(action);
        }

        public void DictionaryContext(Action<IAppDictionaryEntityService> action)
        {
            NewContext<AppDictionaryEntityService>(action);
        }

        public TResult DictionaryContext<TResult>(Func<IAppDictionaryEntityService, TResult> action)
        {
            return NewContext<AppDictionaryEntityService, TResult>(action);
        }

        /// <summary>
        /// Set only in the constructor and not replaced afterwards.
        /// </summary>
        public IAppPreferences Preferences { get; private set; }
    }
}
