/*
 * User database controller: Open takes a username and returns a UserDbContext, and Close takes
 * nothing. DataCacheContext and DictionaryContext hand user-scoped entity services to callbacks in
 * Action and Func forms.
 */
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService;
using MobileFramework.Database.EntityService.Preferences;
using System;

namespace MobileFramework.Database.Controller;

public interface IUserContextController : IContextControllerBase<UserDbContext>
{
    CatalogEntity ActualCatalog { get; }

    string Username { get; }

    UserDbContext Open(string username);

    void Close();

    /// <summary>
    /// IsOpen and IsClose are separate read-only properties; the interface does not tie them
    /// together.
    /// </summary>
    bool IsOpen { get; }

    bool IsClose { get; }

    void DataCacheContext(Action<IUserDataCacheEntityService> action);

    TResult DataCacheContext<TResult>(Func<IUserDataCacheEntityService, TResult> action);

    void DictionaryContext(Action<IUserDictionaryEntityService> action);

    TResult DictionaryContext<TResult>(Func<IUserDictionaryEntityService, TResult> action);

    IUserPreferences Preferences { get; }
}
