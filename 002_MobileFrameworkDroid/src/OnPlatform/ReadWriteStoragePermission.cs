/*
 * Declares the storage permission set for Xamarin.Essentials checks: read and write external
 * storage, both flagged as runtime permissions, so one check or request covers both.
 */
using Android.App;
using System.Collections.Generic;
using static Xamarin.Essentials.Permissions;

namespace MobileFramework.Droid.OnPlatform
{
    public class ReadWriteStoragePermission : BasePlatformPermission
    {
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions
        {
            get
            {
                var results = new List<(string androidPermission, bool isRuntime)>();
                results.Add((Android.Manifest.Permission.ReadExternalStorage, true));
                results.Add((Android.Manifest.Permission.WriteExternalStorage, true));

                return results.ToArray();
            }
        }
    }
}
