using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace MobileFramework.Security
{
    /// <summary>
    /// Checks platform permissions and, when asked to, requests the ones not yet granted.
    /// </summary>
    public class PermissionButler
    {
        public static PermissionButler Instance { get; } = new PermissionButler();

        /// <summary>
        /// True when granted (after the request, if one is made).
        /// </summary>
        public bool CheckPermission(Permissions.BasePlatformPermission permission, bool request)
        {
            return CheckPermissionAndRequestIfAsync(permission, request).GetAwaiter().GetResult();
        }

        public async Task<bool> CheckPermissionAndRequestIfAsync(Permissions.BasePlatformPermission permission, bool request)
        {
            var status = await permission.CheckStatusAsync();
            if (status != PermissionStatus.Granted && request)
            {
                status = await permission.RequestAsync();
            }
            return status == PermissionStatus.Granted;
        }

        /// <summary>
        /// Runs the action only once the permission is granted.
        /// </summary>
        public async Task ActionWithGrantedPermissionAsync(Permissions.BasePlatformPermission permission, Action action)
        {
            if (await CheckPermissionAndRequestIfAsync(permission, true))
            {
                action();
            }
        }
    }
}
