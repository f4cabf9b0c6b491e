/*
 * Registers a module whose root page is UserInfoShortPage under the key in NAME. Its constructor
 * supplies a starter and two page-opening hooks, all with empty bodies.
 */
using System.Reflection;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Utility;
using Xamarin.Forms;

namespace Module.Core.Info.Short
{
    public class UserInfoShortService : AppModuleBase
    {
        public static readonly string NAME = "app-userInfoShort";

        public readonly bool CheckPasswordToSave;

        public UserInfoShortService() : base(typeof(UserInfoShortPage), NAME)
        {
            // The starter carries the localization resource type. Initialize receives a list but
            // ignores it.
            SetupModuleStarter = new AppModuleStarter(typeof(Resources.Localization), null)
            {
                Initialize = (list) =>
                {
                },
            };
            OnBeforeOpenRootPage = (o) =>
            {
            };
            OnAfterRootPageOpened = (options, page) =>
            {
            };
        }
    }
}
