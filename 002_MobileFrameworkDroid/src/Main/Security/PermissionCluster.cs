/*
 * Named groups of Android permission strings, exposed as four static clusters (storage, location,
 * phone and camera). They are built once in the static constructor and read through their Name and
 * Permissions properties. Storage holds two permissions, Location seven, Phone one and Camera two.
 * The property setters are internal, so code outside the assembly can read each cluster's name and
 * list but cannot reassign them. Callers get each cluster's permissions as a string array holding
 * the standard android.permission identifiers.
 */
namespace MobileFramework.Droid.Main.Security {
    public class PermissionCluster {
        /// <summary>
        /// Assigned by the static constructor before first use; the fields themselves are public
        /// and writable.
        /// </summary>
        public static PermissionCluster StorageCluster;

        public static PermissionCluster LocationCluster;

        public static PermissionCluster PhoneCluster;

        public static PermissionCluster CameraCluster;

        public string Name { get; internal set; }

        public string[] Permissions { get; internal set; }

        /// <summary>
        /// Runs once, before any static field is first read, so the clusters are never null when
        /// first accessed.
        /// </summary>
        static PermissionCluster() {
            StorageCluster = new PermissionCluster {
                Name = "Storage",
                Permissions = new[] {
                                    "android.permission.READ_EXTERNAL_STORAGE",
                                    "android.permission.WRITE_EXTERNAL_STORAGE"
                                }
            };
            LocationCluster = new PermissionCluster {
                Name = "Location",
                Permissions = new[] {
                                    "android.permission.AUTHENTICATE_ACCOUNTS",
                                    "android.permission.ACCESS_COARSE_LOCATION",
                                    "android.permission.ACCESS_FINE_LOCATION",
                                    "android.permission.ACCESS_NETWORK_STATE",
                                    "android.permission.ACCESS_WIFI_STATE",
                                    "android.permission.ACCESS_LOCATION_EXTRA_COMMANDS",
                                    "android.permission.ACCESS_MOCK_LOCATION"
                                }
            };

            PhoneCluster = new PermissionCluster {
                Name = "Phone",
                Permissions = new[] { "android.permission.CALL_PHONE" }
            };

            CameraCluster = new PermissionCluster {
                Name = "Camera",
                Permissions = new[] {
                                    "android.permission.CAMERA",
                                    "android.permission.FLASHLIGHT"
                                }
            };
        }
    }
}
