using System;
using System.IO;
using System.Reflection;
using MobileFramework.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;

namespace MobileFramework.Configuration.Module
{
    /// <summary> Module configuration class </summary>
    public class AppModuleConfig
    {
        /// <summary> Get instance of module configuration </summary>
        /// <param name="assembly">Assembi</param>
        /// <param name="dafaultNamespace">Dafault namespace to check resource embedded</param>
        /// <param name="jsonName">Config file name</param>
        /// <returns>AppModuleConfig instance</returns>
        public static AppModuleConfig GetInstance(Assembly assembly, string dafaultNamespace, string jsonName)
        {
            // Always builds a new instance that reads and parses the resource again; nothing is
            // cached between calls.
            return new AppModuleConfig(assembly, dafaultNamespace, jsonName);
        }

        /// <summary> Construct </summary>
        /// <param name="assembly">Assembi</param>
        /// <param name="dafaultNamespace">Dafault namespace to check resource embedded</param>
        /// <param name="jsonName">Config file name</param>
        /// <param name="path">Config folder's path</param>
        private AppModuleConfig(Assembly assembly, string dafaultNamespace, string jsonName = null, string path = "Config")
        {
            // The logger is assigned first because every step after it, including the error paths,
            // logs through it.
            logger = Logger.Instance;
            logger.Debug(() => "Initialize custom module Config with assembly " + assembly.FullName);
            var jsonData = new JObject();

            // A null, empty or blank name falls back to "module", so the default resource is
            // "<namespace>.Config.module-config.json".
            if (string.IsNullOrWhiteSpace(jsonName))
            {
                jsonName = "module";
            }

            // Underscores become hyphens before the name is built, so "my_app" and "my-app" both
            // resolve to "my-app-config.json".
            jsonName = jsonName.Replace("_", "-");

            // The manifest resource name is namespace, folder and file joined by dots, e.g.
            // "App.Config.module-config.json".
            string jsonpath = dafaultNamespace + "." + path + "." + jsonName + "-config.json";

            Stream resourceStream = assembly.GetManifestResourceStream(jsonpath);
            // A missing resource is logged but does not throw: construction goes on with an empty
            // JObject, and every lookup then returns its default.
            if (resourceStream == null)
            {
                logger.Error(() => "\n------------------------------------------------------------------------------------------------------------------------------------\nNot found configuration file '" + jsonpath + "', check file properties => Build Action := Embedded resource\n------------------------------------------------------------------------------------------------------------------------------------", false);
                logger.Error(() => "Missing configuration file '" + jsonpath + "'", true);
                // Print embedded resource names
                Designer.Support.PrintResourceName(assembly);
            }
            if (resourceStream != null)
            {
                // A parse error, or a root that is not a JSON object (the cast fails), is caught
                // and logged, and jsonData keeps the empty JObject.
                try
                {
                    using (StreamReader file = new StreamReader(resourceStream))
                    using (JsonTextReader reader = new JsonTextReader(file))
                        jsonData = (JObject)JToken.ReadFrom(reader);
                }
                catch (Exception e)
                {
                    logger.Error(() => "Error parsing json file '" + jsonpath + "'", e, true);
                }
            }

            // jsonData is never null at this point, so ConfigData is always set, though its Module
            // may be null when the JSON has no "Module" section.
            if (jsonData != null)
            {
                ConfigData = jsonData.ToObject<ConfigData>();
                logger.Debug(() => "ModuleConfig inizialization with success!");
            }
        }

        /// <summary> Configuration data's </summary>
        public ConfigData ConfigData { get; private set; }

        /// <summary>Logger  </summary>
        private readonly ILogger logger;

        /// <summary> Get current description </summary>
        /// <param name="defaultValue">Default value</param>
        /// <param name="key">Key search</param>
        /// <param name="searchWithAppName">Search with app name</param>
        /// <returns>Value or default</returns>
        public string GetValueText(string key, string defaultValue = null, bool searchWithAppName = true)
        {
            // A null result, whether from a missing key or an explicit JSON null, returns the
            // default; any other value is converted to its string form.
            object value = GetValue(key, searchWithAppName);

            if (value == null)
            {
                return defaultValue;
            }

            else
            {
                return Convert.ToString(value);
            }
        }

        /// <summary> Get current as boolean </summary>
        /// <param name="defaultValue">Default value</param>
        /// <param name="key">Key search</param>
        /// <param name="searchWithAppName">Search with app name</param>
        /// <returns>Value or default</returns>
        public bool getValueBoolean(string key, bool defaultValue = false, bool searchWithAppName = true)
        {
            object value = GetValue(key, searchWithAppName);
            if (value == null)
            {
                return defaultValue;
            }
            {
                // Convert.ToBoolean throws on values it cannot read as a boolean, e.g. "yes" or a
                // nested object; only a missing key falls back to the default.
                return Convert.ToBoolean(value);
            }
        }

        /// <summary> Get current as integer </summary>
        /// <param name="defaultValue">Default value</param>
        /// <param name="key">Key search</param>
        /// <param name="searchWithAppName">Search with app name</param>
        /// <returns>Value or default</returns>
        public int GetValueInt(string key, int defaultValue = 0, bool searchWithAppName = true)
        {

            var value = GetValue(key, searchWithAppName);

            if (value == null)
            {
                return defaultValue;
            }

            else
            {
                // Convert.ToInt32 rounds a fractional value and throws on text that is not numeric
                // or on numbers outside the Int32 range.
                return Convert.ToInt32(value);
            }
        }

        /// <summary>Get configuration value with Key </summary>
        /// <param name="key">Key reference</param>
        /// <param name="searchWithAppName">Search with app name</param>
        /// <returns>Value or default null</returns>
        internal object GetValue(string key, bool searchWithAppName)
        {
            // The section named after the running app is tried first, so an app-specific value
            // overrides the same key under "Default".
            if (searchWithAppName)
            {
                object result = GetValue(key, AppInfo.Name);
                // An explicit null in the app section counts as not found, so lookup falls through
                // to "Default".
                if (result != default) return result;
            }

            return GetValue(key);
        }

        /// <summary>Get configuration value associate with Key </summary>
        /// <param name="key"></param>
        /// <param name="appName">Name of config key </param>
        /// <returns>Value or default null</returns>
        internal object GetValue(string key, string appName = null)
        {
            // A null key returns null instead of letting the dictionary lookup throw.
            if (key == null)
            {
                return null;
            }

            if (ConfigData?.Module == null)
            {
                return null;
            }

            // A null appName selects the shared "Default" section; section names must match
            // exactly, e.g. AppInfo.Name for the app section.
            string app = appName ?? "Default";

            if (!ConfigData.Module.ContainsKey(app))
            {
                return null;
            }

            // The result is true whenever the key exists, even if the value stored under it is
            // null.
            bool isConfigurationZero = ConfigData.Module[app].TryGetValue(key, out var valueResult);
            if (isConfigurationZero)
            {
                return valueResult;
            }
            return null;
        }
    }
}
