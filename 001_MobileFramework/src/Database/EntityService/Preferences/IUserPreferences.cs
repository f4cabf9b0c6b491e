using MobileFramework.Database.Controller;

namespace MobileFramework.Database.EntityService.Preferences;

/// <summary>
/// Preferences kept in the database of the user logged in.
/// </summary>
public interface IUserPreferences : IPreferences<UserDbContext, IDictionaryEntityService<UserDbContext>>
{
}
