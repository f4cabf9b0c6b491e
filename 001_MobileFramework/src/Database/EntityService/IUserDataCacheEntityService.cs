using MobileFramework.Database.Controller;

namespace MobileFramework.Database.EntityService;

/// <summary>
/// Service on the user database's data cache.
/// </summary>
public interface IUserDataCacheEntityService : IDataCacheEntityService<UserDbContext>
{
}
