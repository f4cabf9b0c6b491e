using MobileFramework.Database.Controller;

namespace MobileFramework.Database.EntityService.Preferences;

/// <summary>
/// Preferences kept in the app database.
/// </summary>
public interface IAppPreferences : IPreferences<AppDbContext, IDictionaryEntityService<AppDbContext>>
{
}
