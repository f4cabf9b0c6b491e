using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Database.EntityService;

/// <summary>
/// Service on the catalog of user databases (username to database name).
/// </summary>
public interface ICatalogEntityService : IEntityService<CatalogEntity, AppDbContext>
{
}
