using MobileFramework.Database.Context.SQLite;

namespace MobileFramework.Database.Controller;

/// <summary>
/// A service working on one context of type TContext; the controllers create it through
/// Activator with that context.
/// </summary>
public interface IService<TContext> where TContext : SQLiteDbContext
{
}
