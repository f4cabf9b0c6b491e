/*
 * App database controller: each scoped context method hands an entity service to a callback, with
 * an Action overload for side effects and a Func overload that returns TResult.
 */
using MobileFramework.Database.EntityService;
using MobileFramework.Database.EntityService.Preferences;
using System;

namespace MobileFramework.Database.Controller;

public interface IAppContextController : IContextControllerBase<AppDbContext>
{
    void MessageContext(Action<IMessageEntityService> action);

    TResult MessageContext<TResult>(Func<IMessageEntityService, TResult> action);

    void DataCacheContext(Action<IAppDataCacheEntityService> action);

    TResult DataCacheContext<TResult>(Func<IAppDataCacheEntityService, TResult> action);

    void DictionaryContext(Action<IAppDictionaryEntityService> action);

    TResult DictionaryContext<TResult>(Func<IAppDictionaryEntityService, TResult> action);

    /// <summary>
    /// Preferences is a read-only property, not a callback-scoped method like the others.
    /// </summary>
    IAppPreferences Preferences { get; }
}
