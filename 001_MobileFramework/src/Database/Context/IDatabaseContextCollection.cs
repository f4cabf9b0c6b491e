/*
 * Registers and retrieves context controllers for each SQLiteDbContext type, exposes the app and
 * user controllers, and opens or closes the user context.
 */
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.Controller;

namespace MobileFramework.Database.Context;

public interface IDatabaseContextCollection
{
    void Register<TContext>(IContextControllerBase<TContext> dbContectManager) where TContext : SQLiteDbContext;

    IContextControllerBase<TContext> GetContextManager<TContext>() where TContext : SQLiteDbContext;

    IAppContextController AppController { get; }
    IUserContextController UserController { get; }

    /// <summary>
    /// OpenUserContext takes a username and returns a UserDbContext.
    /// </summary>
    UserDbContext OpenUserContext(string username);
    void CloseUserContext();
}
