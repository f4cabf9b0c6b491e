using MobileFramework.Database.Controller;

namespace MobileFramework.Database.EntityService;

/// <summary>
/// Service on the user database's dictionary.
/// </summary>
public interface IUserDictionaryEntityService : IDictionaryEntityService<UserDbContext>
{
}
