/*
 * Binds the generic preferences base to the app database context and its dictionary service,
 * taking the context controller in its constructor.
 */
using MobileFramework.Database.Controller;

namespace MobileFramework.Database.EntityService.Preferences
{
    public class AppPreferences : PreferencesBase<AppDbContext, AppDictionaryEntityService>, IAppPreferences
    {
        public AppPreferences(IContextControllerBase<AppDbContext> controller)
            : base(controller)
        {
        }
    }
}
