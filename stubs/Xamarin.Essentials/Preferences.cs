// Stands in for Xamarin.Essentials Preferences and SecureStorage: values kept in files of the app-data folder.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        const string FileName = "preferences.json";

        public static string Get(string key, string defaultValue) => DataFile.Get(FileName, key) ?? defaultValue;

        public static int Get(string key, int defaultValue) =>
            int.TryParse(DataFile.Get(FileName, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        public static bool Get(string key, bool defaultValue) => bool.TryParse(DataFile.Get(FileName, key), out var value) ? value : defaultValue;

        public static void Set(string key, string value) => DataFile.Set(FileName, key, value);

        public static void Set(string key, int value) => DataFile.Set(FileName, key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, bool value) => DataFile.Set(FileName, key, value.ToString());

        public static void Remove(string key) => DataFile.Set(FileName, key, null);
    }

    /// <summary>On the stand-in device the secure store is a file of its own in the app-data folder.</summary>
    public static class SecureStorage
    {
        const string FileName = "securestorage.json";

        /// <summary>
        /// Values sit in a plain JSON file here, where Xamarin.Essentials encrypts them with the
        /// platform keystore. A blank key is not checked here, while Xamarin.Essentials throws on
        /// it.
        /// </summary>
        public static Task<string> GetAsync(string key) => Task.FromResult(DataFile.Get(FileName, key));

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            DataFile.Set(FileName, key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => DataFile.Set(FileName, key, null);
    }
}
