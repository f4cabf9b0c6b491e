/*
 * Binds the preference store to the user database. Preferences are read and written through
 * UserDictionaryEntityService over UserDbContext, using the controller the caller supplies.
 */
using MobileFramework.Database.Controller;
using MobileFramework.Engine;

namespace MobileFramework.Database.EntityService.Preferences
{
    public class UserPreferences : PreferencesBase<UserDbContext, UserDictionaryEntityService>, IUserPreferences
    {
        public UserPreferences(IContextControllerBase<UserDbContext> controller)
            : base(controller)
        {

        }
    }
}
