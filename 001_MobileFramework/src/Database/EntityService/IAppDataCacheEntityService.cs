using MobileFramework.Database.Controller;

namespace MobileFramework.Database.EntityService;

/// <summary>
/// Service on the app database's data cache.
/// </summary>
public interface IAppDataCacheEntityService : IDataCacheEntityService<AppDbContext>
{
}
