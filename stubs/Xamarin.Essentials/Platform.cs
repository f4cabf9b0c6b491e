// Stands in for Xamarin.Essentials Platform (Android) and Permissions.BasePlatformPermission.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The activity and bundle are taken as object, and the grant results as Array, so this assembly needs no
    /// Android types; nothing in the stand-in uses the activity.
    /// </summary>
    public static class Platform
    {
        public static void Init(object activity, object bundle)
        {
        }

        /// <summary>Permission requests are answered at once (see Permissions), so none wait for this.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Array grantResults)
        {
        }
    }

    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    public static class Permissions
    {
        /// <summary>The stand-in device grants every permission an app declares.</summary>
        public class BasePlatformPermission
        {
            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => new (string, bool)[0];

            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);

            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
        }
    }
}
