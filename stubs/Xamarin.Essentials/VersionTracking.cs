// Stands in for Xamarin.Essentials VersionTracking: the builds the app started with, kept in the app-data folder.
using System;
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        const string FileName = "versiontracking.json";
        static string trackedDirectory;
        static bool firstLaunchForCurrentBuild;

        /// <summary>
        /// Records one start of the app: each build seen is kept with the time of its first start.
        /// </summary>
        public static void Track()
        {
            lock (DataFile.Sync)
            {
                var build = AppInfo.VersionString + " (" + AppInfo.BuildString + ")";
                var builds = DataFile.Read(FileName);
                firstLaunchForCurrentBuild = !builds.ContainsKey(build);
                if (firstLaunchForCurrentBuild)
                {
                    builds[build] = DateTime.Now.ToString("o", CultureInfo.InvariantCulture);
                    DataFile.Write(FileName, builds);
                }
                trackedDirectory = FileSystem.AppDataDirectory;
            }
        }

        /// <summary>True when this start is the first one of the current version and build (tracked on first use for a new app-data folder).</summary>
        public static bool IsFirstLaunchForCurrentBuild
        {
            get
            {
                if (trackedDirectory != FileSystem.AppDataDirectory)
                    Track();
                return firstLaunchForCurrentBuild;
            }
        }
    }
}
