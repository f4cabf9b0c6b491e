// Stands in for Xamarin.Essentials FileSystem and the files Preferences, SecureStorage and VersionTracking keep there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// The app-data folder: env DEVICE_DATA_DIR (read on every call), else $HOME/.draririx-device.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("DEVICE_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".draririx-device");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    /// <summary>A JSON file of string values in the app-data folder, read and written on every call.</summary>
    internal static class DataFile
    {
        internal static readonly object Sync = new object();

        internal static Dictionary<string, string> Read(string name)
        {
            var path = Path.Combine(FileSystem.AppDataDirectory, name);
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        internal static void Write(string name, Dictionary<string, string> values) =>
            File.WriteAllText(Path.Combine(FileSystem.AppDataDirectory, name), JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));

        internal static string Get(string name, string key)
        {
            lock (Sync)
                return Read(name).TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>A null value removes the key. Returns whether the key was there before.</summary>
        internal static bool Set(string name, string key, string value)
        {
            lock (Sync)
            {
                var values = Read(name);
                var had = values.Remove(key);
                if (value != null)
                    values[key] = value;
                Write(name, values);
                return had;
            }
        }
    }
}
