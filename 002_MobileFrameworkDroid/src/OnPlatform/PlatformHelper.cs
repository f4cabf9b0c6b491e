/*
 * Answers platform queries for shared code: the device id, app version and package name, process
 * control, and the loaded assemblies. AndroidId must be set from outside before GetDeviceIdCustom
 * returns anything. The version and package getters ask the package manager through the current
 * activity on every read, so they need an activity to be current. The advertising values and the
 * hardware machine are fixed.
 */
using Android.OS;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MobileFramework.Droid.OnPlatform
{
    public class PlatformHelper : IPlatformHelper
    {
        /// <summary>
        /// Only outside code can set this, and it is read back only through GetDeviceIdCustom.
        /// </summary>
        public static string AndroidId { private get; set; }

        public string GetAdvertisingIdentifier
        {
            get
            {
                return "";
            }
        }

        public bool IsAdvertisingTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        public string GetDeviceIdCustom
        {
            get
            {
                return AndroidId;
            }
        }

        public string AppVersion
        {
            get
            {
                // Flag 0 asks for no extra package details; VersionName is the version string
                // meant for display.
                return CrossCurrentActivity.Current.Activity.PackageManager.GetPackageInfo(CrossCurrentActivity.Current.Activity.PackageName, 0).VersionName;
            }
        }

        public int AppVersionNumber
        {
            get
            {
                // Returns the same integer VersionCode as AndroidVersionCode.
                return AndroidVersionCode;
            }
        }

        public string GetPackageName
        {
            get
            {
                return CrossCurrentActivity.Current.Activity.PackageManager.GetPackageInfo(CrossCurrentActivity.Current.Activity.PackageName, 0).PackageName;
            }
        }

        public int AndroidVersionCode
        {
            get
            {
                return CrossCurrentActivity.Current.Activity.PackageManager.GetPackageInfo(CrossCurrentActivity.Current.Activity.PackageName, 0).VersionCode;
            }
        }

        public string GetHarwareMachine
        {
            get
            {
                return null;
            }
        }

        public void KillApplication()
        {
            // Kills this process at once, whereas CloseApplication only finishes the current
            // activity and leaves the process running.
            Process.KillProcess(Process.MyPid());
        }

        public void CloseApplication()
        {
            CrossCurrentActivity.Current.Activity.Finish();
        }

        public Assembly GetCurrentAssembly
        {
            get
            {
                return Assembly.GetExecutingAssembly();
            }
        }

        public List<Assembly> GetAppAssemblies
        {
            get
            {
                List<Assembly> assembly = new List<Assembly>();
                // Copies the loaded assemblies into a new list, so changing the list does not
                // affect the app domain.
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    assembly.Add(a);
                }
                return assembly;
            }
        }

        public List<AssemblyInfo> GetAppAssembliesInfo
        {
            get
            {
                List<AssemblyInfo> assembly = new List<AssemblyInfo>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    // If an assembly's name or version can't be read, the loop stops there: the
                    // error is logged and only the entries gathered so far are returned.
                    try
                    {
                        assembly.Add(new AssemblyInfo()
                        {
                            Name = a.GetName().Name,
                            FullName = a.FullName,
                            Version = a.GetName().Version.ToString()
                        });
                    }
                    catch (Exception e)
                    {
                        Logger.Instance.Error(() => $"GetAppAssembliesInfo in error for '{a.FullName}'", e, false);
                        return assembly;
                    }
                }
                return assembly;
            }
        }
    }
}
