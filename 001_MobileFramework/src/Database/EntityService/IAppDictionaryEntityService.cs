using MobileFramework.Database.Controller;

namespace MobileFramework.Database.EntityService;

/// <summary>
/// Service on the app database's dictionary.
/// </summary>
public interface IAppDictionaryEntityService : IDictionaryEntityService<AppDbContext>
{
}
